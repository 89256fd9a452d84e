/*
 * Carries no data, only the type of an instance, since the constructor sets nothing.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class OnChangedLOUCQuellensteuerKorrekturenViewModelMessage
    {
        public OnChangedLOUCQuellensteuerKorrekturenViewModelMessage()
        {
        }
    }
}
