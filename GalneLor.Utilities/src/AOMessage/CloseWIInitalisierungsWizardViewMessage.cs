/*
 * Stores one MessageEnumCloseAction passed at construction; the Action property can be reassigned
 * afterwards.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class CloseWIInitalisierungsWizardViewMessage
    {
        public CloseWIInitalisierungsWizardViewMessage(MessageEnumCloseAction pAction)
        {
            this.Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }
    }
}
