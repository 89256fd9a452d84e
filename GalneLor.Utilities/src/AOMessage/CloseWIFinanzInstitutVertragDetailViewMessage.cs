/*
 * Wraps a single MessageEnumCloseAction from the constructor in a public Action property that
 * remains writable.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class CloseWIFinanzInstitutVertragDetailViewMessage
    {
        public CloseWIFinanzInstitutVertragDetailViewMessage(MessageEnumCloseAction pAction)
        {
            this.Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }
    }
}
