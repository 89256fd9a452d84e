/*
 * Carries one int Index from the constructor; nothing checks it against a list size, so negatives
 * are kept.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetFocusedOnGridRowUCBenutzerViewModelMessage
    {
        public SetFocusedOnGridRowUCBenutzerViewModelMessage(int pIndex)
        {
            this.Index = pIndex;
        }

        public int Index { get; set; }
    }
}
