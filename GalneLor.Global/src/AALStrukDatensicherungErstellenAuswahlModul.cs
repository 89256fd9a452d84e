namespace GalneLor.Global
{
    /// <summary>
    /// Datensicherung erstellen: Auswahl Modul.
    /// </summary>
    public class AALStrukDatensicherungErstellenAuswahlModul
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="AALStrukDatensicherungErstellenAuswahlModul" />-Klasse.
        /// </summary>
        public AALStrukDatensicherungErstellenAuswahlModul()
        {
            // Selektion starts as false. Being nullable, it can also represent a partial selection
            // of its periods.
            Selektion = false;
            Bezeichnung = string.Empty;
            // The module starts as NichtDefiniert until a real module is assigned.
            Modul = AALGlobal.AALModul.NichtDefiniert;
            // The period list starts empty. Modules without accounting periods simply leave it
            // that way.
            ListFibuPeriode = new List<AALStrukDatensicherungErstellenAuswahlFibuPeriode>();
        }

        /// <summary>
        /// Modul wird sichern.
        /// </summary>
        public bool? Selektion { get; set; }

        /// <summary>
        /// Modulbezeichnung.
        /// </summary>
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Modul.
        /// </summary>
        public AALGlobal.AALModul Modul { get; set; }

        /// <summary>
        /// Liste Fibu Perioden.
        /// </summary>
        public List<AALStrukDatensicherungErstellenAuswahlFibuPeriode> ListFibuPeriode { get; set; }
    }
}
