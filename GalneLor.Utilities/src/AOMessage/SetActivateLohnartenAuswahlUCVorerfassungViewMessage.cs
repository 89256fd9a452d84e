/*
 * Field-free message whose type alone serves as the signal.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetActivateLohnartenAuswahlUCVorerfassungViewMessage
    {
        public SetActivateLohnartenAuswahlUCVorerfassungViewMessage()
        {
            
        }
    }
}
