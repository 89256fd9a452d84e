/*
 * Stores the constructor's int as Index; any value, negative included, is accepted.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetFocusedRowUCBenutzerViewModelMessage
    {
        public SetFocusedRowUCBenutzerViewModelMessage(int pIndex)
        {
            this.Index = pIndex;
        }

        public int Index { get; set; }
    }
}
