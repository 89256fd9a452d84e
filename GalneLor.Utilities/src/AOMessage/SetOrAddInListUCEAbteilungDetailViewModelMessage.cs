/*
 * Hands an AMAMOLOAbteilung to a list together with the list action to apply and the
 * RowCursorSetzen flag. The constructor stores all three as given, with no null check.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetOrAddInListUCEAbteilungDetailViewModelMessage
    {
        // Constructors
        public SetOrAddInListUCEAbteilungDetailViewModelMessage(GalneLor.Model.AMAMOLOAbteilung pAbteilung, MessageEnumListAction pListAction, bool pRowCursorSetzen)
        {
            Abteilung = pAbteilung;
            ListAction = pListAction;
            RowCursorSetzen = pRowCursorSetzen;
        }

        // Properties
        public GalneLor.Model.AMAMOLOAbteilung Abteilung { get; set; }
        /// <summary>
        /// Named members give 1, 2 or 3; aliases such as Set or ADD compile to Update or Add.
        /// </summary>
        public MessageEnumListAction ListAction { get; set; }
        public bool RowCursorSetzen { get; set; }

    }

}
