/*
 * Holds the single MessageEnumCloseAction given to the constructor; the public setter lets any
 * holder replace it later.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class CloseLohnartenAuswahlUCLohndatenMitarbeiterViewMessage
    {
        public CloseLohnartenAuswahlUCLohndatenMitarbeiterViewMessage(MessageEnumCloseAction pAction)
        {
            this.Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }
    }
}
