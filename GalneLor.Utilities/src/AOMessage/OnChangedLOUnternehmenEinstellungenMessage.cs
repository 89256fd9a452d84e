/*
 * No state and an empty constructor, leaving the type as its only information.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class OnChangedLOUnternehmenEinstellungenMessage
    {
        public OnChangedLOUnternehmenEinstellungenMessage()
        {
        }
    }
}
