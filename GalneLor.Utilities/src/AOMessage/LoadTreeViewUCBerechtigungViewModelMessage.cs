/*
 * Wraps one AAPMOSicherheitsGruppe passed to the constructor in a public read-write property; the
 * value is stored as given, with no null check.
 */
namespace GalneLor.Utilities.AOMessage
{
    using GalneLor.Model;

    public class LoadTreeViewUCBerechtigungViewModelMessage
    {
        public LoadTreeViewUCBerechtigungViewModelMessage(AAPMOSicherheitsGruppe pSicherheitsGruppe)
        {
            this.SicherheitsGruppe = pSicherheitsGruppe;
        }

        public AAPMOSicherheitsGruppe SicherheitsGruppe { get; set; }
    }
}
