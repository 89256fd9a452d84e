/*
 * Holds the constructor's MessageEnumCloseAction in Action, open to later reassignment.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class CloseWISpracheDetailViewMessage
    {
        public CloseWISpracheDetailViewMessage(MessageEnumCloseAction pAction)
        {
            Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }
    }
}
