/*
 * Carries no data; only the type of an instance tells a receiver anything.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class OnChangedLOBuchungsbelegUCBuchungsbelegMainViewModelMessage
    {
        public OnChangedLOBuchungsbelegUCBuchungsbelegMainViewModelMessage()
        {
        }
    }
}
