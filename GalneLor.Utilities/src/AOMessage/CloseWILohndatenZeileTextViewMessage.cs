/*
 * Wraps a single MessageEnumCloseAction from the constructor; the Action setter lets holders
 * replace it later.
 */
using System;

namespace GalneLor.Utilities.AOMessage
{
    public class CloseWILohndatenZeileTextViewMessage
    {
        public CloseWILohndatenZeileTextViewMessage(MessageEnumCloseAction pAction)
        {
            Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }
    }
}
