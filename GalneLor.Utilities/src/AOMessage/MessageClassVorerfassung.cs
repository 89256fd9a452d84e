namespace GalneLor.Utilities.AOMessage
{
    /// <summary>
    /// Sendet die aktuell gewählte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedOnGridMitarbeiterRowUCVorerfassungViewMessage
    {
        /// <summary>
        /// Employee grid in pre-entry.
        /// </summary>
        public SetFocusedOnGridMitarbeiterRowUCVorerfassungViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// Sendet die aktuell gewählte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedOnGridVorerfassungLARowUCVorerfassungViewMessage
    {
        /// <summary>
        /// Pre-entry wage type row grid.
        /// </summary>
        public SetFocusedOnGridVorerfassungLARowUCVorerfassungViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// Sendet die aktuell gewählte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedOnGridLohnartRowUCVorerfassungViewMessage
    {
        /// <summary>
        /// Wage type grid in pre-entry; this is a different type from the Lohnart message of the
        /// employee wizard.
        /// </summary>
        public SetFocusedOnGridLohnartRowUCVorerfassungViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    /// Sendet die aktuell gewählte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedOnGridVorerfassungMitarbeiterRowUCVorerfassungViewMessage
    {
        /// <summary>
        /// Pre-entry employee grid; it is distinct from the plain Mitarbeiter grid message above.
        /// </summary>
        public SetFocusedOnGridVorerfassungMitarbeiterRowUCVorerfassungViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }    /// <summary>
         /// Sendet die aktuell gewählte Zeile im DataGridControl An die Ansicht
         /// </summary>
    public class SetFocusedOnGridLohnartRowUCVorerfassungUnternehmenLAViewMessage
    {
        /// <summary>
        /// Company-level wage type grid in pre-entry.
        /// </summary>
        public SetFocusedOnGridLohnartRowUCVorerfassungUnternehmenLAViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    /// <summary>
    ///  WIVorerfassungImportDetailView Focus out of Control to etc
    /// </summary>
    public class SetFocusEelementWIVorerfassungImportDetailViewMessage
    {
        /// <summary>
        /// The control is named by a string, so a name that does not match any control in the
        /// receiving view finds no target. Null is not rejected.
        /// </summary>
        public SetFocusEelementWIVorerfassungImportDetailViewMessage(string pField)
        {
            ControlName = pField;
        }
        public string ControlName { get; set; }
    }
}
