namespace GalneLor.Global
{
    /// <summary>
    /// ABA-Struktur für VorErfassung Import Parameter.
    /// </summary>
    public class AALStrukVorerfassungImportParameter
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="AALStrukVorerfassungImportParameter" />-Klasse.
        /// </summary>
        public AALStrukVorerfassungImportParameter()
        {
            // The text fields start empty, so an empty string means the value was not found in the
            // file.
            Application = string.Empty;
            Id = string.Empty;
            MapId = string.Empty;
            // Version stays null until a version is read, which keeps a missing version distinct
            // from 0.
            Version = null;
        }

        /// <summary>
        /// Applikation.
        /// </summary>
        public string Application { get; set; }

        /// <summary>
        /// Id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// MapId.
        /// </summary>
        public string MapId { get; set; }

        /// <summary>
        /// Version.
        /// </summary>
        public decimal? Version { get; set; }
    }
}
