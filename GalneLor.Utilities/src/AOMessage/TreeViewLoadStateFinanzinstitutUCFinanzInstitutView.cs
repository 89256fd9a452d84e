/*
 * Empty class with no fields, so an instance conveys meaning only by its type.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class TreeViewLoadStateFinanzinstitutUCFinanzInstitutView
    {
        public TreeViewLoadStateFinanzinstitutUCFinanzInstitutView()
        {
        }
    }
}
