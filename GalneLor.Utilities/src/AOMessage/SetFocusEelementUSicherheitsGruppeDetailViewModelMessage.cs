/*
 * Holds the constructor's pField string in ControlName; the value is stored exactly as passed.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetFocusEelementUSicherheitsGruppeDetailViewModelMessage
    {
        public SetFocusEelementUSicherheitsGruppeDetailViewModelMessage(string pField)
        {
            this.ControlName = pField;
        }

        public string ControlName { get; set; }
    }
}
