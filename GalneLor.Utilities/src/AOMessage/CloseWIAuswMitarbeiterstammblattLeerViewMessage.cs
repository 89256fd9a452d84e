/*
 * Stores the MessageEnumCloseAction handed to the constructor in a public Action property that
 * callers may overwrite.
 */
using System;

namespace GalneLor.Utilities.AOMessage
{
    public class CloseWIAuswMitarbeiterstammblattLeerViewMessage
    {
        public CloseWIAuswMitarbeiterstammblattLeerViewMessage(MessageEnumCloseAction pAction)
        {
            this.Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }

    }
}
