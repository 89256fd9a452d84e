/*
 * Carries the constructor's pField string in ControlName; any string, null included, is stored
 * unchanged.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetFocusEelementUCBenutzerPasswortAendernViewModelMessage
    {
        public SetFocusEelementUCBenutzerPasswortAendernViewModelMessage(string pField)
        {
            this.ControlName = pField;
        }

        public string ControlName { get; set; }
    }
}
