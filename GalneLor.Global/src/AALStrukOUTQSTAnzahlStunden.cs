namespace GalneLor.Global
{
    /// <summary>
    /// Übergabestruktur für die Ermittlung der Anzahl Stunden GalneLor.Framework.QST.AALicenseQSTAnzahlStunden
    /// </summary>
    public class AALStrukOUTQSTAnzahlStunden
    {
        /// <summary>
        /// All three outputs start as null, so null means "not determined", which is distinct from
        /// a value of zero hours.
        /// </summary>
        public AALStrukOUTQSTAnzahlStunden()
        {
            Stundenansatz = null;
            AnzahlStundenAktuelleLohnabrechnung = null;
            AnzahlStundenKum = null;
        }
        /// <summary>
        /// Das ist der im Lohnmonate ersichtliche Stundenansatz
        /// </summary>
        public decimal? Stundenansatz { get; set; }
        /// <summary>
        /// Anzahl Stunden im aktuellen Monat
        /// </summary>
        public decimal? AnzahlStundenAktuelleLohnabrechnung { get; set; }
        /// <summary>
        /// Dieser Betrag entspricht sich der QST-Code-Kategorie
        /// </summary>
        public decimal? AnzahlStundenKum { get; set; }
    }
}
