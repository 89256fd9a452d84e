/*
 * Stores one MessageEnumCloseAction from its constructor in Action; the class has no methods or
 * further fields.
 */
using System;

namespace GalneLor.Utilities.AOMessage
{
    public class CloseWIAuswLohnabrechnungViewMessage
    {
        public CloseWIAuswLohnabrechnungViewMessage(MessageEnumCloseAction pAction)
        {
            this.Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }

    }
}
