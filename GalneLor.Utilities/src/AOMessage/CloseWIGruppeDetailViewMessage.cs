/*
 * Holds the constructor's MessageEnumCloseAction in Action, with no further fields or logic.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class CloseWIGruppeDetailViewMessage
    {
        public CloseWIGruppeDetailViewMessage(MessageEnumCloseAction pAction)
        {
            Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }
    }
}
