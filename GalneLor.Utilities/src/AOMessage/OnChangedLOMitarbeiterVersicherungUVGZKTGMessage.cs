/*
 * Has no state; the parameterless constructor is empty and the type alone conveys meaning.
 */
namespace GalneLor.Utilities.AOMessage;

public class OnChangedLOMitarbeiterVersicherungUVGZKTGMessage
{
    public OnChangedLOMitarbeiterVersicherungUVGZKTGMessage()
    {

    }
}
