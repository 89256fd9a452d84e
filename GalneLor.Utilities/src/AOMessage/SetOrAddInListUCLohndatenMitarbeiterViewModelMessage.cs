/*
 * Passes one AALStrukLohndatenZeile to a list with the action to apply and the
 * AufrufAusEinAustritt flag. Unlike the RowCursorSetzen messages, the third value here is that
 * flag. The constructor stores all arguments unchecked.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetOrAddInListUCLohndatenMitarbeiterViewModelMessage
    {

        // Constructors
        public SetOrAddInListUCLohndatenMitarbeiterViewModelMessage(GalneLor.Global.AALStrukLohndatenZeile pStrukLohndatenZeile, MessageEnumListAction pListAction, bool pAufrufAusEinAustritt)
        {
            StrukLohndatenZeile = pStrukLohndatenZeile;
            ListAction = pListAction;
            AufrufAusEinAustritt = pAufrufAusEinAustritt;
        }

        // Properties
        public GalneLor.Global.AALStrukLohndatenZeile StrukLohndatenZeile { get; set; }
        /// <summary>
        /// Set, SET, set and similar aliases all equal Update (1), and ADD and add equal Add (2).
        /// </summary>
        public MessageEnumListAction ListAction { get; set; }
        public bool AufrufAusEinAustritt { get; set; }
    }


}
