/*
 * Holds the MessageEnumCloseAction passed to its constructor in Action, with a public setter and
 * no checks.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class CloseWIAuswahlVersicherungenMessage
    {
        public CloseWIAuswahlVersicherungenMessage(MessageEnumCloseAction pAction)
        {
            this.Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }
    }
}
