/*
 * Carries the MessageEnumCloseAction given to the constructor in a public, settable Action
 * property.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class CloseWIKalenderjahrDetailViewMessage
    {
        public CloseWIKalenderjahrDetailViewMessage(MessageEnumCloseAction pAction)
        {
            this.Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }
    }
}
