/*
 * Empty class whose parameterless constructor does nothing; only the type carries meaning.
 */
namespace GalneLor.Utilities.AOMessage;

public class OnChangedLOLohnabrechnung
{
    public OnChangedLOLohnabrechnung() { }
}
