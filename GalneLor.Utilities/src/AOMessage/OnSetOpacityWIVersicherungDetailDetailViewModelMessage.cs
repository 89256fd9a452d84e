/*
 * Carries one int Opacity from the constructor in a settable property, with no validation.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class OnSetOpacityWIVersicherungDetailDetailViewModelMessage
    {
        public OnSetOpacityWIVersicherungDetailDetailViewModelMessage(int pOpacity)
        {
            this.Opacity = pOpacity;
        }

        public int Opacity { get; set; }
    }
}
