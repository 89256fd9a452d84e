/*
 * Empty class with no fields, so an instance says nothing beyond its type.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class OnChangedLOUnternehmenEinstellungen
    {
        public OnChangedLOUnternehmenEinstellungen()
        {
        }
    }
}
