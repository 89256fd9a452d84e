/*
 * Holds the MessageEnumCloseAction given at construction in Action, which stays settable
 * afterwards.
 */
namespace GalneLor.Utilities.AOMessage;

public class CloseWILohnverarbeitungFreigabeZahlungViewMessage
{
    public CloseWILohnverarbeitungFreigabeZahlungViewMessage(MessageEnumCloseAction pAction)
    {
        Action = pAction;
    }

    public MessageEnumCloseAction Action { get; set; }
}
