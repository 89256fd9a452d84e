/*
 * Holds a single MessageEnumCloseAction assigned in the constructor and writable through Action.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class CloseWIMitarbeiterDetailNeuViewMessage
    {
        public CloseWIMitarbeiterDetailNeuViewMessage(MessageEnumCloseAction pAction)
        {
            this.Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }
    }
}
