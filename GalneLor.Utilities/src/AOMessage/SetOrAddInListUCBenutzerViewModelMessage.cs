/*
 * Bundles three values from one constructor, an AAPMOBenutzer, a MessageEnumListAction and the
 * RowCursorSetzen flag, each assigned in parameter order to its own settable property, with no
 * checks on any of them.
 */
namespace GalneLor.Utilities.AOMessage
{
    using GalneLor.Model;

    public class SetOrAddInListUCBenutzerViewModelMessage
    {
        public SetOrAddInListUCBenutzerViewModelMessage(AAPMOBenutzer pBenutzer, MessageEnumListAction pListAction, bool pRowCursorSetzen)
        {
            this.Benutzer = pBenutzer;
            this.ListAction = pListAction;
            this.RowCursorSetzen = pRowCursorSetzen;
        }

        public AAPMOBenutzer Benutzer { get; set; }

        public MessageEnumListAction ListAction { get; set; }

        public bool RowCursorSetzen { get; set; }
    }
}
