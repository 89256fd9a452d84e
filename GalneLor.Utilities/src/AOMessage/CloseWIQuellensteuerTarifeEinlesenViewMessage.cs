/*
 * Stores the MessageEnumCloseAction supplied at construction in Action; the value is kept exactly
 * as passed.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class CloseWIQuellensteuerTarifeEinlesenViewMessage
    {
        public CloseWIQuellensteuerTarifeEinlesenViewMessage(MessageEnumCloseAction pAction)
        {
            Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }
    }
}
