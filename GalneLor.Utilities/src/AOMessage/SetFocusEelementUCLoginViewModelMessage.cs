/*
 * Stores the pField string from the constructor as ControlName, with no validation.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetFocusEelementUCLoginViewModelMessage
    {
        public SetFocusEelementUCLoginViewModelMessage(string pField)
        {
            this.ControlName = pField;
        }

        public string ControlName { get; set; }
    }
}
