/*
 * Carries an AMAMOLOSprache with the list action to perform and the RowCursorSetzen flag. The
 * constructor stores every argument as passed, without checks.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetOrAddInListUCESpracheDetailViewModelMessage
    {
        // Constructors
        public SetOrAddInListUCESpracheDetailViewModelMessage(GalneLor.Model.AMAMOLOSprache pSprache, MessageEnumListAction pListAction, bool pRowCursorSetzen)
        {
            Sprache = pSprache;
            ListAction = pListAction;
            RowCursorSetzen = pRowCursorSetzen;
        }

        // Properties
        public GalneLor.Model.AMAMOLOSprache Sprache { get; set; }
        /// <summary>
        /// Holds Update (1), Add (2) or AddOrReplace (3); alias names map onto these three.
        /// </summary>
        public MessageEnumListAction ListAction { get; set; }
        public bool RowCursorSetzen { get; set; }

    }
  
}
