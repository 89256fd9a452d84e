/*
 * Stores the constructor's pField string as ControlName; null or empty values are kept, since
 * nothing checks them.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class UnLoadLockContentUCMainKonfigurationViewModelMessage
    {
        public UnLoadLockContentUCMainKonfigurationViewModelMessage(string pField)
        {
            this.ControlName = pField;
        }

        public string ControlName { get; set; }
    }
}
