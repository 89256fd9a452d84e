/*
 * No fields or logic, so an instance conveys nothing beyond its own type.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class OnChangedLOLohnlaufUCLohnverarbeitungViewModelMessage
    {
        public OnChangedLOLohnlaufUCLohnverarbeitungViewModelMessage()
        {
        }
    }
}
