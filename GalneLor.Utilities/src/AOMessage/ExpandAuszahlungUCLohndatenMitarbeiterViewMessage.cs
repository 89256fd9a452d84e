/*
 * Empty message whose type alone is the signal; it holds no data.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class ExpandAuszahlungUCLohndatenMitarbeiterViewMessage
    {
        public ExpandAuszahlungUCLohndatenMitarbeiterViewMessage()
        {
            
        }
    }
}
