/*
 * Stores the constructor's pField string as ControlName; null or empty values are kept because
 * nothing checks them.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetFocusEelementUCApplikationsEinstellungenViewModelMessage
    {
        public SetFocusEelementUCApplikationsEinstellungenViewModelMessage(string pField)
        {
            this.ControlName = pField;
        }

        public string ControlName { get; set; }
    }
}
