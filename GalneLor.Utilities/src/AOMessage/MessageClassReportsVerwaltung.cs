/*
 * Holds two index-only message types for the reports view; each constructor stores the int
 * unchanged without range checks, so -1 or out-of-range values pass through.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class SetFocusedRowUCReportsVerwaltungViewMessage
    {
        public SetFocusedRowUCReportsVerwaltungViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
    public class SetFocusOnGridUCReportsVerwaltungViewMessage
    {
        public SetFocusOnGridUCReportsVerwaltungViewMessage(int pIndex)
        {
            Index = pIndex; ;
        }
        public int Index { get; set; }
    }
}
