/*
 * Holds a single bool, Visibility, set by the constructor and writable through its public setter.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetWindowsVisibilityMessage
    {
        public SetWindowsVisibilityMessage(bool pVisibility)
        {
            this.Visibility = pVisibility;
        }

        public bool Visibility { get; set; }
    }
}
