/*
 * No fields and an empty constructor, so an instance conveys only its type.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class OnZurueckWILohnverarbeitungErstellungViewModelMessage
    {
        public OnZurueckWILohnverarbeitungErstellungViewModelMessage()
        {
        }
    }
}
