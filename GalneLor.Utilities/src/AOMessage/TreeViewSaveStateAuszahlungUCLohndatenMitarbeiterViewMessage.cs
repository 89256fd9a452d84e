/*
 * Message with no payload; its type alone tells the receiver what to do.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class TreeViewSaveStateAuszahlungUCLohndatenMitarbeiterViewMessage
    {
        public TreeViewSaveStateAuszahlungUCLohndatenMitarbeiterViewMessage()
        {
            
        }
    }
}
