/*
 * Holds the int passed at construction in Opacity; nothing validates the value.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class OpacityChangedWIEMailVorlageDetailViewModelMessage
    {
        public OpacityChangedWIEMailVorlageDetailViewModelMessage(int pOpacity)
        {
            Opacity = pOpacity;
        }

        public int Opacity { get; set; }
    }
}
