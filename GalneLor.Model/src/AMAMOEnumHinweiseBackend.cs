namespace GalneLor.Model
{
    /// <summary>
    /// Numbers of the validation notes (AALValidierungsMeldung.MeldungsNr) the payroll screens ask
    /// for by name.
    /// </summary>
    public enum AMAMOEnumHinweiseBackend
    {
        /// <summary>No payroll run yet: the insurance rates are not checked.</summary>
        Hinweis_20050_VersSatz_kein_Lohnlauf_kontroll = 20050,

        /// <summary>QST correction: several corrections of one employee for the same period (VAL_Lohnlauf_Mitarbeiter_300000).</summary>
        WarnungMANichtEindeutig = 300000,

        /// <summary>QST correction: one for this period exists already (VAL_Lohnlauf_Mitarbeiter_300001).</summary>
        WarnungQSTKorrekturMitPeriodeVergleichExistiert = 300001,
    }
}
