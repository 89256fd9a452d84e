/*
 * Holds the constructor's pField string as ControlName; null or empty strings are stored unchanged
 * since nothing checks them.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class LoadLockContentUCMainKonfigurationViewModelMessage
    {
        public LoadLockContentUCMainKonfigurationViewModelMessage(string pField)
        {
            this.ControlName = pField;
        }

        public string ControlName { get; set; }
    }
}
