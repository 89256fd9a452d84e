/*
 * Carries one int Opacity from the constructor; it is stored without clamping to any range.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class OnSetOpacityUCCenterViewModelMessage
    {
        public OnSetOpacityUCCenterViewModelMessage(int pOpacity)
        {
            this.Opacity = pOpacity;
        }

        public int Opacity { get; set; }
    }
}
