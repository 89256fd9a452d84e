/*
 * Message carrying an AMAMOLOLohndatenKopf, the list action for it and the AufrufAusEinAustritt
 * flag. The constructor assigns each argument directly and accepts a null entity without
 * complaint.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetOrAddInListUCLohnverarbeitungViewModelMessage
    {

        // Constructors
        public SetOrAddInListUCLohnverarbeitungViewModelMessage(GalneLor.Model.AMAMOLOLohndatenKopf pLohndatenKopf, MessageEnumListAction pListAction, bool pAufrufAusEinAustritt)
        {
            LohndatenKopf = pLohndatenKopf;
            ListAction = pListAction;
            AufrufAusEinAustritt = pAufrufAusEinAustritt;
        }

        // Properties
        public GalneLor.Model.AMAMOLOLohndatenKopf LohndatenKopf { get; set; }
        /// <summary>
        /// Alias names compile to Update or Add, so a receiver compares against 1, 2 or 3.
        /// </summary>
        public MessageEnumListAction ListAction { get; set; }
        public bool AufrufAusEinAustritt { get; set; }

    }
}
