/*
 * Carries one int Opacity from the constructor, stored as given with no range check.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class onSetOpacityWIReportDetailViewModelMessage
    {
        public onSetOpacityWIReportDetailViewModelMessage(int pOpacity)
        {
            this.Opacity = pOpacity;
        }

        public int Opacity { get; set; }
    }
}
