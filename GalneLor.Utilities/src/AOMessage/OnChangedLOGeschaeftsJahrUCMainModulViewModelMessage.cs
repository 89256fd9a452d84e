/*
 * Holds no state; the empty constructor makes each instance indistinguishable from another.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage
    {
        public OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage()
        {
        }
    }
}
