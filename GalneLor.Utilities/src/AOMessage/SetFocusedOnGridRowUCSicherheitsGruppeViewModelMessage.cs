/*
 * Holds an int Index given at construction, with no bounds check against any grid or list.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetFocusedOnGridRowUCSicherheitsGruppeViewModelMessage
    {
        public SetFocusedOnGridRowUCSicherheitsGruppeViewModelMessage(int pIndex)
        {
            this.Index = pIndex;
        }

        public int Index { get; set; }
    }
}
