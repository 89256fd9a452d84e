/*
 * Keeps one MessageEnumCloseAction from the constructor in a public read-write Action property.
 */
namespace GalneLor.Utilities.AOMessage;


public class CloseWILohnverarbeitungErstellungViewMessage
{
    public CloseWILohnverarbeitungErstellungViewMessage(MessageEnumCloseAction pAction)
    {
        Action = pAction;
    }

    public MessageEnumCloseAction Action { get; set; }
}
