/*
 * Stores the constructor's int as Opacity; negative or large values are accepted unchanged.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class OnSetOpacityWIArbeitsstaetteDetailViewModelMessage
    {
        public OnSetOpacityWIArbeitsstaetteDetailViewModelMessage(int pOpacity)
        {
            this.Opacity = pOpacity;
        }

        public int Opacity { get; set; }
    }
}
