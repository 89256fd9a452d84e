/*
 * Wraps the MessageEnumCloseAction passed to the constructor in a settable Action property and
 * nothing more.
 */
using System;

namespace GalneLor.Utilities.AOMessage
{
    public class CloseWIAuswLohnartenRekapViewMessage
    {
        public CloseWIAuswLohnartenRekapViewMessage(MessageEnumCloseAction pAction)
        {
            this.Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }

    }
}
