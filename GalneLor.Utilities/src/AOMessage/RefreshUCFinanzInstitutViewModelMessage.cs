/*
 * Message with no fields; sending an instance is the whole signal.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class RefreshUCFinanzInstitutViewModelMessage
    {
        // Constructors
        public RefreshUCFinanzInstitutViewModelMessage()
        {
           
        }
      
    }
}
