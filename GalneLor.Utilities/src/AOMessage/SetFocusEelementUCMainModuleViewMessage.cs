/*
 * Stores the string given as pField in a settable ControlName property.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetFocusEelementUCMainModuleViewMessage
    {
        public SetFocusEelementUCMainModuleViewMessage(string pField)
        {
            this.ControlName = pField;
        }

        public string ControlName { get; set; }
    }
}
