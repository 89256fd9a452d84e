namespace GalneLor.Global
{
    /// <summary>
    /// Struktur ZIP Datei mit Infofile.
    /// </summary>
    public class AALStrukZipFileMitInfoStream
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="AALStrukZipFileMitInfoStream" />-Klasse.
        /// </summary>
        public AALStrukZipFileMitInfoStream()
        {
            // Every name and the password start empty rather than null, so string checks need no
            // null guard.
            ZipDateiName = string.Empty;
            DateiNameInfoImZip = string.Empty;
            // Both streams start as null and are marked nullable, so callers must check them
            // before reading or writing the zip.
            FileStreamInfo = null;
            DateiNameDatenImZip = string.Empty;
            FileStreamDaten = null;
            Kommentar = string.Empty;
            // An empty password is the initial value.
            Passwort = string.Empty;
        }

        /// <summary>
        /// Dateiname der ZIP Datei
        /// </summary>
        public string ZipDateiName { get; set; }

        /// <summary>
        /// Dateiname der Info-Datei im ZIP
        /// </summary>
        public string DateiNameInfoImZip { get; set; }

        /// <summary>
        /// Dateistream der Info-Datei im ZIP
        /// </summary>
        public MemoryStream? FileStreamInfo { get; set; }

        /// <summary>
        /// Dateiname der Daten-Datei im ZIP
        /// </summary>
        public string DateiNameDatenImZip { get; set; }

        /// <summary>
        /// Dateistream der Daten-Datei im ZIP
        /// </summary>
        public MemoryStream? FileStreamDaten { get; set; }

        /// <summary>
        /// Kommentar in der ZIP Datei
        /// </summary>
        public string Kommentar { get; set; }

        /// <summary>
        /// Passwort zum ZIPen
        /// </summary>
        public string Passwort { get; set; }
    }
}
