/*
 * Holds a single bool, Closing, taken from the constructor and exposed as a settable property.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class OnClosingUCMainCenterViewMessage
    {
        public OnClosingUCMainCenterViewMessage(bool pClosing)
        {
            this.Closing = pClosing;
        }

        public bool Closing { get; set; }
    }
}
