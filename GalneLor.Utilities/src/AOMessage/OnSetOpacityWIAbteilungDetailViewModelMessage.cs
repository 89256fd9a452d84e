/*
 * Holds an int Opacity given at construction, kept as passed, with no bounds check.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class OnSetOpacityWIAbteilungDetailViewModelMessage
    {
        public OnSetOpacityWIAbteilungDetailViewModelMessage(int pOpacity)
        {
            this.Opacity = pOpacity;
        }

        public int Opacity { get; set; }
    }
}
