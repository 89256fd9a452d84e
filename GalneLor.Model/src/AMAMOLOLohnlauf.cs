namespace GalneLor.Model
{
    /// <summary>
    /// Payroll run kinds under the name the data upgrade reads. The first members are those of
    /// AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp (stored in AMALKLohnlaufTyp); this model has no
    /// withholding-tax-only run, so no header carries Quellensteuer and the step that looks for
    /// it changes nothing.
    /// </summary>
    public static class AMAMOLOLohnlauf
    {
        public enum AMAMOEnumLohnlaufTyp
        {
            NichtDefiniert = AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.NichtDefiniert,
            Normal = AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.Normal,
            LohnzahlungNachAustritt = AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt,
            Quellensteuer = 30,
        }
    }
}
