namespace GalneLor.Global
{
    /// <summary>
    /// Struktur Datensicherung zurückholen Info.
    /// </summary>
    public class AALStrukDatensicherungZurueckHolenInfo
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="AALStrukDatensicherungZurueckHolenInfo" />-Klasse.
        /// </summary>
        public AALStrukDatensicherungZurueckHolenInfo()
        {
            // The date stays null until the backup info has been read.
            SicherungsDatum = null;
            ProgrammVersion = string.Empty;
            ApplikationDatenbankVersion = string.Empty;
            SystemDatenbankVersion = string.Empty;
            // Like the other holders, 0 stands for an undefined backup kind.
            DatenSicherungsArt = 0;
            ListAuswahlMandant = new List<AALStrukDatensicherungZurueckHolenInfoMandant>();
            // The error holder always exists, so a failed read can be reported on the same object.
            StrukError = new AALStrukError();
        }

        /// <summary>
        /// Datensicherung Datum.
        /// </summary>
        public DateTime? SicherungsDatum { get; set; }

        /// <summary>
        /// Programm Version, von welchem die Sicherung erstellt wurde.
        /// </summary>
        public string ProgrammVersion { get; set; }

        /// <summary>
        /// Version Applikationsdatenbank, worauf die Sicherung erstellt wurde.
        /// </summary>
        public string ApplikationDatenbankVersion { get; set; }

        /// <summary>
        /// Version Systemdatenbank.
        /// </summary>
        public string SystemDatenbankVersion { get; set; }

        /// <summary>
        /// Datensicherung Art.
        /// </summary>
        public int DatenSicherungsArt { get; set; }

        /// <summary>
        /// Liste auswahl Mandant
        /// </summary>
        public List<AALStrukDatensicherungZurueckHolenInfoMandant> ListAuswahlMandant { get; set; }

        /// <summary>
        /// Error report.
        /// </summary>
        public AALStrukError StrukError { get; set; }
    }
}
