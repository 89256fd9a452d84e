/*
 * Keeps the MessageEnumCloseAction given at construction in a settable Action property.
 */
namespace GalneLor.Utilities.AOMessage;

public class CloseWILohnabrechungDruckMailViewMessage
{
    public CloseWILohnabrechungDruckMailViewMessage(MessageEnumCloseAction pAction)
    {
        this.Action = pAction;
    }

    public MessageEnumCloseAction Action { get; set; }
}
