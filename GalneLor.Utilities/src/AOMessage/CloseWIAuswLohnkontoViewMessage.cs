/*
 * Keeps the constructor's MessageEnumCloseAction in Action; no other data or behaviour is
 * attached.
 */
using System;

namespace GalneLor.Utilities.AOMessage
{
    public class CloseWIAuswLohnkontoViewMessage
    {
        public CloseWIAuswLohnkontoViewMessage(MessageEnumCloseAction pAction)
        {
            this.Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }

    }
}
