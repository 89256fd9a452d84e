namespace GalneLor.Global
{
    /// <summary>
    /// ABA-Struktur für alle Vorerfassungs Import Daten.
    /// </summary>
    public class AALStrukVorerfassungImport
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="AALStrukVorerfassungImport" />-Klasse.
        /// </summary>
        public AALStrukVorerfassungImport()
        {
            // The count stays null until an import has run, which lets callers tell "no import
            // yet" apart from zero records.
            AnzahlRecords = null;
            // The constructor creates an error holder, although the property comment says Error
            // may be null once a caller replaces it.
            Error = new AALStrukError();
            AbaParameter = new AALStrukVorerfassungImportParameter();
            // The transaction list starts empty, so a new instance holds no records.
            AbaListTransaction = new List<AALStrukVorerfassungImportTransaction>();
        }

        /// <summary>
        /// Anzahl importierte Records.
        /// </summary>
        public int? AnzahlRecords { get; set; }

        /// <summary>
        /// Eigenes Error AAL-Struktur. Kann null sein
        /// </summary>
        public AALStrukError Error { get; set; }

        /// <summary>
        /// ABA-Parameter.
        /// </summary>
        public AALStrukVorerfassungImportParameter AbaParameter { get; set; }

        /// <summary>
        /// ABA-IListe.
        /// </summary>
        public List<AALStrukVorerfassungImportTransaction> AbaListTransaction { get; set; }
    }
}
