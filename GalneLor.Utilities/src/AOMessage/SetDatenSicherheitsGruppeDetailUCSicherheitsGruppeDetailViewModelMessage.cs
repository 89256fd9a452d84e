/*
 * Holds one AAPMOSicherheitsGruppe passed to the constructor, exposed through a read-write
 * property; the value is kept as given, with no validation or null check.
 */
namespace GalneLor.Utilities.AOMessage
{
    using GalneLor.Model;

    public class SetDatenSicherheitsGruppeDetailUCSicherheitsGruppeDetailViewModelMessage
    {
        public SetDatenSicherheitsGruppeDetailUCSicherheitsGruppeDetailViewModelMessage(AAPMOSicherheitsGruppe pSicherheitsGruppe)
        {
            this.SicherheitsGruppe = pSicherheitsGruppe;
        }

        public AAPMOSicherheitsGruppe SicherheitsGruppe { get; set; }
    }
}
