/*
 * Stores one MessageEnumCloseAction from the constructor in Action.
 */
namespace GalneLor.Utilities.AOMessage;

public class CloseWISpracheViewMessage
{
    public CloseWISpracheViewMessage(MessageEnumCloseAction pAction)
    {
        this.Action = pAction;
    }

    public MessageEnumCloseAction Action { get; set; }
}
