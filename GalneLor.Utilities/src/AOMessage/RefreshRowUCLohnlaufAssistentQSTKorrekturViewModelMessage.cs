/*
 * Wraps one AMAMOLOQSTKorrektur from the constructor in a public settable property, storing it as
 * given with no null check.
 */
namespace GalneLor.Utilities.AOMessage
{
    using GalneLor.Model;

    public class RefreshRowUCLohnlaufAssistentQSTKorrekturViewModelMessage
    {
        public RefreshRowUCLohnlaufAssistentQSTKorrekturViewModelMessage(AMAMOLOQSTKorrektur pQSTKorrektur)
        {
            this.QSTKorrektur = pQSTKorrektur;
        }

        public AMAMOLOQSTKorrektur QSTKorrektur { get; set; }
    }
}
