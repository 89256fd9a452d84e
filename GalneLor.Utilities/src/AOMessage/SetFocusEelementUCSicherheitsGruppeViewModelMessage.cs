/*
 * Carries the pField string from the constructor as ControlName, without any checks.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetFocusEelementUCSicherheitsGruppeViewModelMessage
    {
        public SetFocusEelementUCSicherheitsGruppeViewModelMessage(string pField)
        {
            this.ControlName = pField;
        }

        public string ControlName { get; set; }
    }
}
