/*
 * Empty class: the parameterless constructor sets nothing and there is no state to read.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class OnChangedLOAuszahlungenUCLohnAuszahlungMainViewModelMessage
    {
        public OnChangedLOAuszahlungenUCLohnAuszahlungMainViewModelMessage()
        {
        }
    }
}
