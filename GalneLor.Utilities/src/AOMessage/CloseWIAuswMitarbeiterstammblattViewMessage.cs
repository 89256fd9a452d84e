/*
 * Wraps one MessageEnumCloseAction given at construction, exposed through the read-write Action
 * property.
 */
using System;

namespace GalneLor.Utilities.AOMessage
{
    public class CloseWIAuswMitarbeiterstammblattViewMessage
    {
        public CloseWIAuswMitarbeiterstammblattViewMessage(MessageEnumCloseAction pAction)
        {
            this.Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }

    }
}
