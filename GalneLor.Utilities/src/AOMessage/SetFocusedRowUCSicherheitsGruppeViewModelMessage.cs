/*
 * Carries one int Index from the constructor, kept without checking it against any row count.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetFocusedRowUCSicherheitsGruppeViewModelMessage
    {
        public SetFocusedRowUCSicherheitsGruppeViewModelMessage(int pIndex)
        {
            this.Index = pIndex;
        }

        public int Index { get; set; }
    }
}
