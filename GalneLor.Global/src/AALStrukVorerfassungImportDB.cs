namespace GalneLor.Global
{
    /// <summary>
    /// ABA-Struktur Vorerfassung Import in DB.
    /// </summary>
    public class AALStrukVorerfassungImportDB
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="AALStrukVorerfassungImportDB" />-Klasse.
        /// </summary>
        public AALStrukVorerfassungImportDB()
        {
            // The constructor creates an error holder, but since Error may be set to null, check
            // it before use.
            Error = new AALStrukError();
            AbaListTransaction = new List<AALStrukVorerfassungImportTransaction>();
        }

        /// <summary>
        /// Eigenes Error AAL-Struktur. Kann null sein
        /// </summary>
        public AALStrukError Error { get; set; }

        /// <summary>
        /// ABA-IListe.
        /// </summary>
        public List<AALStrukVorerfassungImportTransaction> AbaListTransaction { get; set; }
    }
}
