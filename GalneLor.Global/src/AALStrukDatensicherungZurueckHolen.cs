namespace GalneLor.Global
{
    /// <summary>
    /// Struktur Datensicherung zurückholen.
    /// </summary>
    public class AALStrukDatensicherungZurueckHolen
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="AALStrukDatensicherungZurueckHolen" />-Klasse.
        /// </summary>
        public AALStrukDatensicherungZurueckHolen()
        {
            DatenSicherungsPfadUndDateiName = string.Empty;
            // The kind is stored as an int and uses the AALEnumDatensicherungArt values; 0 means
            // not defined.
            DatenSicherungsArt = 0;
            SystemDatenbankVersion = string.Empty;
            // The list uses the Info client type, not the Erstellen one, because it carries the
            // address data read from the backup.
            ListAuswahlMandant = new List<AALStrukDatensicherungZurueckHolenInfoMandant>();
        }

        /// <summary>
        /// Datensicherung Pfad und Dateiname.
        /// </summary>
        public string DatenSicherungsPfadUndDateiName { get; set; }

        /// <summary>
        /// Datensicherung Art. AALEnumDatensicherungArt.
        /// </summary>
        public int DatenSicherungsArt { get; set; }

        /// <summary>
        /// Version Systemdatenbank.
        /// </summary>
        public string SystemDatenbankVersion { get; set; }

        /// <summary>
        /// Liste auswahl Mandant
        /// </summary>
        public List<AALStrukDatensicherungZurueckHolenInfoMandant> ListAuswahlMandant { get; set; }
    }
}
