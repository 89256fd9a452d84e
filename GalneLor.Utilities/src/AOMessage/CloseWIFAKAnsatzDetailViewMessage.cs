/*
 * Stores one MessageEnumCloseAction from the constructor in a settable Action property.
 */
namespace GalneLor.Utilities.AOMessage;

public class CloseWIFAKAnsatzDetailViewMessage
{
    public CloseWIFAKAnsatzDetailViewMessage(MessageEnumCloseAction pAction)
    {
        this.Action = pAction;
    }

    public MessageEnumCloseAction Action { get; set; }
}
