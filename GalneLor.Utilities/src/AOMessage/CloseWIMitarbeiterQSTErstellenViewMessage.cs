/*
 * Carries one MessageEnumCloseAction from the constructor in a settable Action property, without
 * validation.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class CloseWIMitarbeiterQSTErstellenViewMessage
    {
        public CloseWIMitarbeiterQSTErstellenViewMessage(MessageEnumCloseAction pAction)
        {
            this.Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }
    }
}
