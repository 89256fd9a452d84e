using DevExpress.Xpf.Grid.LookUp;

namespace GalneLor.Utilities
{
    /// <summary>
    /// The lookup edit the views place for their code-table and address choices; it is the grid
    /// lookup edit as it stands, named for the views.
    /// </summary>
    public class AOULookUpEdit : LookUpEdit
    {
    }
}
