/*
 * Holds one bool, Valid, assigned in the constructor and writable through its public setter.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class OnValidateUCEMailVorlagenDetailViewModelMessage
    {
        public OnValidateUCEMailVorlagenDetailViewModelMessage(bool pValid)
        {
            Valid = pValid;
        }

        public bool Valid { get; set; }
    }
}
