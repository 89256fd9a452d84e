/*
 * Passes an AMAMOLOReport to a list with the action to perform and the RowCursorSetzen flag. The
 * constructor stores all three as given, with no null check.
 */
using GalneLor.Model;

namespace GalneLor.Utilities.AOMessage
{
    public class SetOrAddInListUCReportsVerwaltungViewModelMessage
    {
        // Constructors
        public SetOrAddInListUCReportsVerwaltungViewModelMessage(AMAMOLOReport pReport, MessageEnumListAction pListAction, bool pRowCursorSetzen)
        {
            Report = pReport;
            ListAction = pListAction;
            RowCursorSetzen = pRowCursorSetzen;
        }

        // Properties
        public AMAMOLOReport Report { get; set; }
        /// <summary>
        /// Named values are 1, 2 or 3, whichever alias the sender wrote.
        /// </summary>
        public MessageEnumListAction ListAction { get; set; }
        public bool RowCursorSetzen { get; set; }

    }
}
