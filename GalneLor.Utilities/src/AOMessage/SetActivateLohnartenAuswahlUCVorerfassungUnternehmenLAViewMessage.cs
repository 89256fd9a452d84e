/*
 * Message with no data; receivers act on its type, and an instance carries nothing more.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetActivateLohnartenAuswahlUCVorerfassungUnternehmenLAViewMessage
    {

        public SetActivateLohnartenAuswahlUCVorerfassungUnternehmenLAViewMessage()
        {
            
        }
    }
}
