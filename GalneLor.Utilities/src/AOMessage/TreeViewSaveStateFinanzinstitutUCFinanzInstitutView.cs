/*
 * Carries no data; the constructor is empty and only the type is informative.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class TreeViewSaveStateFinanzinstitutUCFinanzInstitutView
    {
        public TreeViewSaveStateFinanzinstitutUCFinanzInstitutView()
        {
        }
    }
}
