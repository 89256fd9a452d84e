/*
 * Has no fields and an empty constructor, so an instance conveys meaning only by its type.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class OnChangedLOAlleDatenUCMainModulViewModelMessage
    {
        public OnChangedLOAlleDatenUCMainModulViewModelMessage()
        {
        }
    }
}
