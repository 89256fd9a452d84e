using System.ComponentModel;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Raised by AOLOTableView before the focused row changes; setting Cancel keeps the old row.
    /// </summary>
    public delegate void CanceledEventHandler(object sender, AOLOCanceledEventArgs e);

    public class AOLOCanceledEventArgs : CancelEventArgs
    {
        public AOLOCanceledEventArgs(object pOldRow, object pNewRow)
        {
            OldRow = pOldRow;
            NewRow = pNewRow;
        }

        public object OldRow { get; }
        public object NewRow { get; }
    }
}
