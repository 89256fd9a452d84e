/*
 * Carries no data at all; the parameterless constructor does nothing, and only the type of an
 * instance is informative.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class ClearValidationErrorUCLoginViewModelMessage
    {
        public ClearValidationErrorUCLoginViewModelMessage()
        {
        }
    }
}
