/*
 * Carries one int Opacity from the constructor, stored without clamping to any range.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class OpacityChangedUCMainModuleViewModelMessage
    {
        public OpacityChangedUCMainModuleViewModelMessage(int pOpacity)
        {
            this.Opacity = pOpacity;
        }

        public int Opacity { get; set; }
    }
}
