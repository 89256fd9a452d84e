/*
 * Holds the MessageEnumCloseAction given at construction in a read-write Action property.
 */
namespace GalneLor.Utilities.AOMessage;

public class CloseWIMitarbeiterVorschussDetailViewMessage
{
    public CloseWIMitarbeiterVorschussDetailViewMessage(MessageEnumCloseAction pAction)
    {
        this.Action = pAction;
    }

    public MessageEnumCloseAction Action { get; set; }
}
