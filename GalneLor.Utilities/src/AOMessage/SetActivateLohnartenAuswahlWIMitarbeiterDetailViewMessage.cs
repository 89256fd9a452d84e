/*
 * Empty message type; the receiver learns everything it needs from the type.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetActivateLohnartenAuswahlWIMitarbeiterDetailViewMessage
    {
        public SetActivateLohnartenAuswahlWIMitarbeiterDetailViewMessage()
        {
            
        }
    }
}
