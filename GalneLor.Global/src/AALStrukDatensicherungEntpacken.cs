namespace GalneLor.Global
{
    /// <summary>
    /// Struktur Datensicherung entpacken.
    /// </summary>
    public class AALStrukDatensicherungEntpacken
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="AALStrukDatensicherungEntpacken" />-Klasse.
        /// </summary>
        public AALStrukDatensicherungEntpacken()
        {
            // The file name is expected to include the full path.
            DatenSicherungsDateiName = string.Empty;
            DatenSicherungsPasswort = string.Empty;
            // The stream stays null until unpacking fills it, so readers must check for null. Its
            // owner is responsible for disposing it.
            XMLStream = null;
            // An error holder is always present, so results can be reported without a null check.
            StrukError = new AALStrukError();
        }

        /// <summary>
        /// Datei Name mit Pfad.
        /// </summary>
        public string DatenSicherungsDateiName { get; set; }

        /// <summary>
        /// DatenSicherungsPasswort.
        /// </summary>
        public string DatenSicherungsPasswort { get; set; }

        /// <summary>
        /// XML Memory Stream.
        /// </summary>
        public MemoryStream XMLStream { get; set; }

        /// <summary>
        /// Error report.
        /// </summary>
        public AALStrukError StrukError { get; set; }
    }
}
