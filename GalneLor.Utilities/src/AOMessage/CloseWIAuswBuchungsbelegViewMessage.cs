/*
 * Carries only the MessageEnumCloseAction given to the constructor, kept in a public Action
 * property that stays settable.
 */
using System;

namespace GalneLor.Utilities.AOMessage
{
    public class CloseWIAuswBuchungsbelegViewMessage
    {
        public CloseWIAuswBuchungsbelegViewMessage(MessageEnumCloseAction pAction)
        {
            this.Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }

    }
}
