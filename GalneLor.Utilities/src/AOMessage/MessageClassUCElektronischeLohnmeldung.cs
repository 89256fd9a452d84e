using GalneLor.Datenbank;

namespace GalneLor.Utilities.AOMessage
{
    /// <summary>
    /// Sendet die aktuell gewählte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedRowUCElektronischeLohnmeldungViewMessage
    {
        /// <summary>
        /// Electronic wage report grid.
        /// </summary>
        public SetFocusedRowUCElektronischeLohnmeldungViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }

        public int Index { get; set; }
    }
    public class SetFocusedRowUCElektronischeLohnmeldungLogfileViewMessage
    {
        /// <summary>
        /// Log file grid of the electronic wage report; it has its own type so the main grid is not
        /// moved.
        /// </summary>
        public SetFocusedRowUCElektronischeLohnmeldungLogfileViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }

        public int Index { get; set; }
    }

    /// <summary>
    /// Sendet die aktuell gewählte Zeile im DataGridControl An die Ansicht
    /// </summary>
    public class SetFocusedOnGridRowWIElektronischeMeldungErstellenViewMessage
    {
        /// <summary>
        /// Grid in the wizard that creates the report.
        /// </summary>
        public SetFocusedOnGridRowWIElektronischeMeldungErstellenViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }

        public int Index { get; set; }
    }
}
