/*
 * Holds the constructor's pField in ControlName; null or empty strings pass through unchanged.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetFocusEelementUCMainKonfigurationViewMessage
    {
        public SetFocusEelementUCMainKonfigurationViewMessage(string pField)
        {
            this.ControlName = pField;
        }

        public string ControlName { get; set; }
    }
}
