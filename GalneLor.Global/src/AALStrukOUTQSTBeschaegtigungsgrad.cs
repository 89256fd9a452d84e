namespace GalneLor.Global
{
    /// <summary>
    /// Übergabestruktur für die Ermittlung der Anzahl Stunden GalneLor.Framework.QST.AALicenseQSTBeschaeftigungsgrad
    /// </summary>
    public class AALStrukOUTQSTBeschaegtigungsgrad
    {
        /// <summary>
        /// The nested hours structure is created eagerly, so callers can write into
        /// StrukOUTQSTAnzahlStunden without a null check; the two decimals stay null until they are
        /// calculated.
        /// </summary>
        public AALStrukOUTQSTBeschaegtigungsgrad()
        {
            StrukOUTQSTAnzahlStunden = new AALStrukOUTQSTAnzahlStunden();
            MonatsArbeitszeit = null;
            BeschaeftigungsGradAktuell = null;
        }
        /// <summary>
        /// Anzahl Stunden Details, die in der Berechnung ermittelt wurden
        /// </summary>
        public AALStrukOUTQSTAnzahlStunden StrukOUTQSTAnzahlStunden { get; set; }
        /// <summary>
        /// Monatsarbeitzeit des ausenzahlten Monats: letzte verfügbare Jahresarbeitszeit mit Performance dividiert durch 12
        /// gerundet auf 2 Stellen
        /// </summary>
        public decimal? MonatsArbeitszeit { get; set; }
        /// <summary>
        /// Beschäftigungsgrad im aktuellen Monat
        /// </summary>
        public decimal? BeschaeftigungsGradAktuell { get; set; }
    }
}
