/*
 * Stores the MessageEnumCloseAction passed in at construction in a settable Action property, with
 * no other state.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class CloseWIAbteilungDetailViewMessage
    {
        public CloseWIAbteilungDetailViewMessage(MessageEnumCloseAction pAction)
        {
            Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }
    }
}
