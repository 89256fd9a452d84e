/*
 * Keeps a single MessageEnumCloseAction from the constructor in a writable Action property and
 * nothing else.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class CloseWIQuellensteuerTarifeLoeschenViewMessage
    {
        public CloseWIQuellensteuerTarifeLoeschenViewMessage(MessageEnumCloseAction pAction)
        {
            Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }
    }
}
