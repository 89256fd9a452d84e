/*
 * Stores the constructor's MessageEnumCloseAction in Action, with no methods or other fields.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class CloseWIMitarbeiterKindDetailViewMessage
    {
        public CloseWIMitarbeiterKindDetailViewMessage(MessageEnumCloseAction pAction)
        {
            this.Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }
    }
}
