namespace GalneLor.Global
{
    /// <summary>
    /// ABA-Struktur Vorerfassung Import Validieren.
    /// </summary>
    public class AALStrukVorerfassungImportValidierung
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="AALStrukVorerfassungImportValidierung" />-Klasse.
        /// </summary>
        public AALStrukVorerfassungImportValidierung()
        {
            // The constructor creates an error holder, but since a caller may set Error to null,
            // readers should still check it.
            Error = new AALStrukError();
            AbaListTransaction = new List<AALStrukVorerfassungImportTransaction>();
            // The three counts start at 0 but are nullable, so code that reads them should handle
            // null before summing them.
            ValidierungAnzahlOKRecords = 0;
            ValidierungAnzahlWarnungRecords = 0;
            ValidierungAnzahlFehlerRecords = 0;
        }

        /// <summary>
        /// Eigenes Error AAL-Struktur. Kann null sein
        /// </summary>
        public AALStrukError Error { get; set; }

        /// <summary>
        /// ABA-IListe.
        /// </summary>
        public List<AALStrukVorerfassungImportTransaction> AbaListTransaction { get; set; }

        /// <summary>
        /// Anzahl OK Recors.
        /// </summary>
        public int? ValidierungAnzahlOKRecords { get; set; }

        /// <summary>
        /// Anzahl Warnung Recors.
        /// </summary>
        public int? ValidierungAnzahlWarnungRecords { get; set; }

        /// <summary>
        /// Anzahl Fehler Recors.
        /// </summary>
        public int? ValidierungAnzahlFehlerRecords { get; set; }
    }
}
