/*
 * Carries the constructor's MessageEnumCloseAction in a public Action property; no other data is
 * held.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class CloseWIMandantDatenbankWaitViewMessage
    {
        public CloseWIMandantDatenbankWaitViewMessage(MessageEnumCloseAction pAction)
        {
            Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }
    }
}
