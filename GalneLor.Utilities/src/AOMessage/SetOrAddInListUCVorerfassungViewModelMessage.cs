/*
 * Carries one AALStrukVorerfassungZeile with the list action to apply and the AufrufAusEinAustritt
 * flag. It follows the same three-field shape as the other list messages, and its constructor
 * stores all arguments without checks.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetOrAddInListUCVorerfassungViewModelMessage
    {

        // Constructors
        public SetOrAddInListUCVorerfassungViewModelMessage(GalneLor.Global.AALStrukVorerfassungZeile pStrukVorerfassungZeile, MessageEnumListAction pListAction, bool pAufrufAusEinAustritt)
        {
            StrukVorerfassungZeile = pStrukVorerfassungZeile;
            ListAction = pListAction;
            AufrufAusEinAustritt = pAufrufAusEinAustritt;
        }

        // Properties
        public GalneLor.Global.AALStrukVorerfassungZeile StrukVorerfassungZeile { get; set; }
        /// <summary>
        /// Update (1), Add (2) or AddOrReplace (3); names such as Set_in_Messenger or
        /// Add_in_Messenger map onto the first two.
        /// </summary>
        public MessageEnumListAction ListAction { get; set; }
        public bool AufrufAusEinAustritt { get; set; }
    }
}
