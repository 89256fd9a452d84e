/*
 * Empty message class; receivers react to its type, as it carries nothing.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class TreeViewLoadStateAuszahlungUCLohndatenMitarbeiterViewMessage
    {
        public TreeViewLoadStateAuszahlungUCLohndatenMitarbeiterViewMessage()
        {
            
        }
    }
}
