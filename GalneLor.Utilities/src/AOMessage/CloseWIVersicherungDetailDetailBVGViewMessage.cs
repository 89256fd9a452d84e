/*
 * Carries the MessageEnumCloseAction given at construction in a public Action property that
 * remains settable.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class CloseWIVersicherungDetailDetailBVGViewMessage
    {
        public CloseWIVersicherungDetailDetailBVGViewMessage(MessageEnumCloseAction pAction)
        {
            this.Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }
    }
}
