/*
 * Stores one MessageEnumCloseAction passed to the constructor, exposed through a read-write Action
 * property.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class CloseWIMitarbeiterAufgabeDetailViewMessage
    {
        public CloseWIMitarbeiterAufgabeDetailViewMessage(MessageEnumCloseAction pAction)
        {
            this.Action = pAction;
        }

        public MessageEnumCloseAction Action { get; set; }
    }
}
