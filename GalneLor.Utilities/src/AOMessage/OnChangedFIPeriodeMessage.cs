/*
 * Empty message class that carries no fields, only its type as the signal.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class OnChangedFIPeriodeMessage
    {
        public OnChangedFIPeriodeMessage()
        {
            
        }
    }
}
