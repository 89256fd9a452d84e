/*
 * Empty class with no fields or constructor logic, so only the type of an instance carries
 * meaning.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class AktualisierenUCQuellensteuerKorrekturenELMViewModelMessage
    {
        public AktualisierenUCQuellensteuerKorrekturenELMViewModelMessage()
        {
        }
    }
}
