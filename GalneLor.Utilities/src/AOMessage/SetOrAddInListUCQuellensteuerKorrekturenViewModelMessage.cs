/*
 * Message carrying an AMAMOLOQSTKorrektur, the list action to apply and the AufrufAusEinAustritt
 * flag. The using directive lets the entity type be named without its namespace. The constructor
 * stores each argument unchecked.
 */
using GalneLor.Model;

namespace GalneLor.Utilities.AOMessage
{
    public class SetOrAddInListUCQuellensteuerKorrekturenViewModelMessage
    {
        // Constructors
        public SetOrAddInListUCQuellensteuerKorrekturenViewModelMessage(AMAMOLOQSTKorrektur pQSTKorrektur, MessageEnumListAction pListAction, bool pAufrufAusEinAustritt)
        {
            QSTKorrektur = pQSTKorrektur;
            ListAction = pListAction;
            AufrufAusEinAustritt = pAufrufAusEinAustritt;
        }

        // Properties
        public AMAMOLOQSTKorrektur QSTKorrektur { get; set; }
        /// <summary>
        /// Aliases such as SetInList equal Update, and AddInList equals Add.
        /// </summary>
        public MessageEnumListAction ListAction { get; set; }
        public bool AufrufAusEinAustritt { get; set; }
    }
}
