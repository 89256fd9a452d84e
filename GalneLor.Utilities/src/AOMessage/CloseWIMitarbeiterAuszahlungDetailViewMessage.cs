/*
 * Wraps the MessageEnumCloseAction given at construction in Action; any enum value is stored
 * unchanged.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class CloseWIMitarbeiterAuszahlungDetailViewMessage
    {
        public CloseWIMitarbeiterAuszahlungDetailViewMessage(MessageEnumCloseAction pAction)
        {
            this.Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }
    }
}
