namespace GalneLor.Global
{
    /// <summary>
    /// Struktur Datensicherung erstellen.
    /// </summary>
    public class AALStrukDatensicherungErstellen
    {
        /// <summary>
        /// Datensicherung Enumeration Art
        /// </summary>
        public enum AALEnumDatensicherungArt
        {
            /// <summary>
            /// Zero means no backup kind has been chosen. A freshly built
            /// AALStrukDatensicherungErstellen reports this value because the constructor sets
            /// DatenSicherungsArt to 0.
            /// </summary>
            NichtDefiniert = 0,

            /// <summary>
            /// Datensicherung ein Mandant.
            /// </summary>
            EinMandant = 10,

            /// <summary>
            /// Datensicherung mehrere Mandanten.
            /// </summary>
            MehrereMandant = 20,

            /// <summary>
            /// Datensicherung Fibu Datenaustausch.
            /// </summary>
            FibuDatenaustausch = 30,

            /// <summary>
            /// Datensicherung ganze Systemdatenbank.
            /// </summary>
            SystemDatenbank = 40,

            /// <summary>
            /// Fibu data exchange of a business year (shown as such in the backup info).
            /// </summary>
            MandantGeschaeftsjahr = FibuDatenaustausch,

            /// <summary>
            /// Restore from the migration XML file: it carries client records and is restored like
            /// a backup of several clients.
            /// </summary>
            XMLBrirelio = MehrereMandant
        }

        /// <summary>
        /// Datensicherung Enumeration ZielTyp
        /// </summary>
        public enum AALEnumDatensicherungZielTyp
        {
            /// <summary>
            /// Zero means no target type has been chosen. Callers should treat it as unset rather
            /// than as a drive or a folder.
            /// </summary>
            NichtDefiniert = 0,

            /// <summary>
            /// DatenSicherung auf ein Laufwerk.
            /// </summary>
            Laufwerk = 10,

            /// <summary>
            /// DatenSicherung in einem individuellen Ordner.
            /// </summary>
            IndividuellerOrdner = 20
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="AALStrukDatensicherungErstellen" />-Klasse.
        /// </summary>
        public AALStrukDatensicherungErstellen()
        {
            // The date stays null until a backup is actually dated, so readers must check HasValue
            // before using it.
            DatenSicherungsDatum = null;
            DatenSicherungsPfad = string.Empty;
            DatenSicherungsDateiName = string.Empty;
            // The kind is stored as an int, not as the enum. Compare it against
            // (int)AALEnumDatensicherungArt values; 0 equals NichtDefiniert.
            DatenSicherungsArt = 0;
            // The list starts empty rather than null, so callers can add clients or iterate
            // without a null check.
            ListAuswahlMandant = new List<AALStrukDatensicherungErstellenAuswahlMandant>();
        }

        /// <summary>
        /// Datensicherung Datum.
        /// </summary>
        public DateTime? DatenSicherungsDatum { get; set; }

        /// <summary>
        /// Datensicherung Pfad.
        /// </summary>
        public string DatenSicherungsPfad { get; set; }

        /// <summary>
        /// Datensicherung Dateiname.
        /// </summary>
        public string DatenSicherungsDateiName { get; set; }

        /// <summary>
        /// Datensicherung Art. AALEnumDatensicherungArt.
        /// </summary>
        public int DatenSicherungsArt { get; set; }

        /// <summary>
        /// Liste auswahl Mandant
        /// </summary>
        public List<AALStrukDatensicherungErstellenAuswahlMandant> ListAuswahlMandant { get; set; }
    }
}
