/*
 * Carries one MessageEnumCloseAction set by the constructor and exposed through a public Action
 * property with a setter.
 */
using System;

namespace GalneLor.Utilities.AOMessage
{
    public class CloseWILohndatenMitarbeiterViewMessage
    {
        public CloseWILohndatenMitarbeiterViewMessage(MessageEnumCloseAction pAction)
        {
            Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }
    }
}
