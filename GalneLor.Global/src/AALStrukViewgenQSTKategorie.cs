namespace GalneLor.Global
{
    /// <summary>
    /// Prozedur: OELodharnAbrechnung.ViewgenQSTKategorieNEU
    /// </summary>
    public class AALStrukViewgenQSTKategorie
    {
        /// <summary>
        /// The category type and category stay null until they are chosen; which of
        /// QSTVordefinierteKategorie or QSTOffeneKategorie applies depends on QSTCodeKategorieTyp
        /// (3 or 4).
        /// </summary>
        public AALStrukViewgenQSTKategorie()
        {
            QSTCodeKategorieTyp = null;
            QSTCode = string.Empty;
            QSTVordefinierteKategorie = null;
            QSTOffeneKategorie = null;
        }

        /// <summary>
        /// Typ: 3: Vordefinierten Kategorie; 4: offenen, noch nicht im Savelohnverzeichnis definiertem Code
        /// </summary>
        public int? QSTCodeKategorieTyp { get; set; }
        /// <summary>
        /// AMAMOLOMitarbeiterQST.QSTCodePreselect_ID, sie ist aber auch der veränderter Code in den Mitarbeiterstammangaben
        /// </summary>
        public string QSTCode { get; set; }
        /// <summary>
        /// AMAMOLOMitarbeiterQST.QSTVordefinierteKategorie
        /// </summary>
        public int? QSTVordefinierteKategorie { get; set; }
        /// <summary>
        /// AMAMOLOMitarbeiterQST.QSTOffeneKategorie 
        /// </summary>
        public string QSTOffeneKategorie { get; set; }
    }
}
