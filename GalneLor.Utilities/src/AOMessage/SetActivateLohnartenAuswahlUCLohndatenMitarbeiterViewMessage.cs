/*
 * Empty message class; only its type tells the receiver what to do.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetActivateLohnartenAuswahlUCLohndatenMitarbeiterViewMessage
    {
        public SetActivateLohnartenAuswahlUCLohndatenMitarbeiterViewMessage()
        {
            
        }
    }
}
