/*
 * Message with no payload; its type is the only information it sends.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetActivateMitarbeiterAuswahlUCVorerfassungViewMessage
    {

        public SetActivateMitarbeiterAuswahlUCVorerfassungViewMessage()
        {
            
        }
    }
}
