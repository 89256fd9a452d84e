/*
 * Carries one close action from sender to receiver. Aliases such as OK or Save arrive as Close,
 * and Cancel arrives as Abbruch.
 */
using System;

namespace GalneLor.Utilities.AOMessage
{
    public class CloseWIKontenImportierenMessage
    {

        // Constructors
        public CloseWIKontenImportierenMessage(MessageEnumCloseAction pAction)
        {
            Action = pAction;
        }

        // Properties
        public MessageEnumCloseAction Action { get; set; }
    }
}
