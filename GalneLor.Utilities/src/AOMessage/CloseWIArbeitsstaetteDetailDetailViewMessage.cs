/*
 * Keeps one MessageEnumCloseAction, set by the constructor and writable afterwards through the
 * public Action setter.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class CloseWIArbeitsstaetteDetailDetailViewMessage
    {
        public CloseWIArbeitsstaetteDetailDetailViewMessage(MessageEnumCloseAction pAction)
        {
            this.Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }
    }
}
