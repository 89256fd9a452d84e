/*
 * Wraps one AMAMOLOQSTKorrektur passed to the constructor in a public read-write property; nothing
 * checks the value, so null is stored as given.
 */
namespace GalneLor.Utilities.AOMessage
{
    using GalneLor.Model;

    public class AddRowUCLohnlaufAssistentQSTKorrekturViewModelMessage
    {
        public AddRowUCLohnlaufAssistentQSTKorrekturViewModelMessage(AMAMOLOQSTKorrektur pQSTKorrektur)
        {
            this.QSTKorrektur = pQSTKorrektur;
        }

        public AMAMOLOQSTKorrektur QSTKorrektur { get; set; }
    }
}
