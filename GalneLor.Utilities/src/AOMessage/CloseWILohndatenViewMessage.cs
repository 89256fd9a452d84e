/*
 * Holds the MessageEnumCloseAction passed in at construction in a writable Action property.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class CloseWILohndatenViewMessage
    {
        public CloseWILohndatenViewMessage(MessageEnumCloseAction pAction)
        {
            Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }
    }
}
