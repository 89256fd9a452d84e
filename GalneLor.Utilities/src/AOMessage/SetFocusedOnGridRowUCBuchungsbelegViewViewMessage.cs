/*
 * A single message type carrying one row index, stored as given without range checks.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetFocusedOnGridRowUCBuchungsbelegViewViewMessage
    {
        public SetFocusedOnGridRowUCBuchungsbelegViewViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
}
