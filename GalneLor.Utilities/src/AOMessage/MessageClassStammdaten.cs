using GalneLor.Datenbank;

namespace GalneLor.Utilities.AOMessage
{

    /// <summary>
    /// Sendet die aktuell gewählte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedRowAbteilungUCCodeTabellenViewMessage
    {
        /// <summary>
        /// Each code table (department, group, language) has its own pair of types, so one tab
        /// never moves another.
        /// </summary>
        public SetFocusedRowAbteilungUCCodeTabellenViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }

        public int Index { get; set; }
    }
    /// <summary>
    /// Sendet die aktuell gewählte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedOnGridAbteilungUCCodeTabellenViewMessage
    {
        /// <summary>
        /// Department grid, focus-on-grid counterpart.
        /// </summary>
        public SetFocusedOnGridAbteilungUCCodeTabellenViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }

        public int Index { get; set; }
    }
    /// <summary>
    /// Sendet die aktuell gewählte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedRowGruppeUCCodeTabellenViewMessage
    {
        /// <summary>
        /// Group code table row.
        /// </summary>
        public SetFocusedRowGruppeUCCodeTabellenViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }

        public int Index { get; set; }
    }
    /// <summary>
    /// Sendet die aktuell gewählte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedOnGridGruppeUCCodeTabellenViewMessage
    {
        /// <summary>
        /// Group grid, focus-on-grid counterpart.
        /// </summary>
        public SetFocusedOnGridGruppeUCCodeTabellenViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }

        public int Index { get; set; }
    }
    /// <summary>
    /// Sendet die aktuell gewählte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedRowSpracheUCCodeTabellenViewMessage
    {
        /// <summary>
        /// Language code table row.
        /// </summary>
        public SetFocusedRowSpracheUCCodeTabellenViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }

        public int Index { get; set; }
    }
    /// <summary>
    /// Sendet die aktuell gewählte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedOnGridSpracheUCCodeTabellenViewMessage
    {
        /// <summary>
        /// Language grid, focus-on-grid counterpart.
        /// </summary>
        public SetFocusedOnGridSpracheUCCodeTabellenViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }

        public int Index { get; set; }
    }
    /// <summary>
    /// Sendet die aktuell gewählte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedOnGridRowUCQuellensteuerKantoneViewMessage
    {
        /// <summary>
        /// Withholding tax canton grid.
        /// </summary>
        public SetFocusedOnGridRowUCQuellensteuerKantoneViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }

        public int Index { get; set; }
    }
    /// <summary>
    /// Sendet die aktuell gewählte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedRowUCQuellensteuerKantoneViewMessage
    {
        /// <summary>
        /// Row-focus message for the canton grid.
        /// </summary>
        public SetFocusedRowUCQuellensteuerKantoneViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }

        public int Index { get; set; }
    }
    /// <summary>
    /// Sendet die aktuell gewählte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedOnGridRowUCQuellensteuerKorrekturenViewMessage
    {
        /// <summary>
        /// Withholding tax corrections grid.
        /// </summary>
        public SetFocusedOnGridRowUCQuellensteuerKorrekturenViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }

        public int Index { get; set; }
    }
    /// <summary>
    /// Sendet die aktuell gewählte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedRowUCQuellensteuerKorrekturenViewMessage
    {
        /// <summary>
        /// Row-focus message for the corrections grid.
        /// </summary>
        public SetFocusedRowUCQuellensteuerKorrekturenViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }

        public int Index { get; set; }
    }    /// <summary>
         /// Sendet die aktuell gewählte Zeile im DataGridControl An die Ansicht
         /// </summary>
    public class SetFocusedOnGridRowUCQuellensteuerKorrekturenELMViewMessage
    {
        /// <summary>
        /// The ELM corrections grid is separate from the plain corrections grid.
        /// </summary>
        public SetFocusedOnGridRowUCQuellensteuerKorrekturenELMViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }

        public int Index { get; set; }
    }
}
