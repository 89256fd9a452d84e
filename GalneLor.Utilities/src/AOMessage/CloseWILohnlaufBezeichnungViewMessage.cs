/*
 * Stores the MessageEnumCloseAction handed to the constructor in Action, without checks or extra
 * state.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class CloseWILohnlaufBezeichnungViewMessage
    {
        public CloseWILohnlaufBezeichnungViewMessage(MessageEnumCloseAction pAction)
        {
            Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }
    }
}
