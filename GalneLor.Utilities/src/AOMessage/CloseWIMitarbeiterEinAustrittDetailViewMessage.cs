/*
 * Keeps the MessageEnumCloseAction handed to its constructor in a public Action property that
 * callers may change.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class CloseWIMitarbeiterEinAustrittDetailViewMessage
    {
        public CloseWIMitarbeiterEinAustrittDetailViewMessage(MessageEnumCloseAction pAction)
        {
            this.Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }
    }
}
