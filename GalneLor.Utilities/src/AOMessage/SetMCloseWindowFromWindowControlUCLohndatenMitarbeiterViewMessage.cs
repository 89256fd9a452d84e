/*
 * Message carrying the single CloseWindowFromWindowControl flag, taken from the constructor. The
 * property stays settable, so a receiver reads whatever value was assigned last.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetMCloseWindowFromWindowControlUCLohndatenMitarbeiterViewMessage
    {

        // Constructors
        public SetMCloseWindowFromWindowControlUCLohndatenMitarbeiterViewMessage(bool pCloseWindowFromWindowControl)
        {
            CloseWindowFromWindowControl = pCloseWindowFromWindowControl;
        }

        // Properties
        public bool CloseWindowFromWindowControl { get; set; }

    }
}
