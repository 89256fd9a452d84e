/*
 * Carries one bool, DataChanged, set by the constructor and writable afterwards through its public
 * setter.
 */
namespace GalneLor.Utilities.AOMessage
{
    public class OnChangedMehrsprachigkeitBezeichnungViewModel
    {
        public OnChangedMehrsprachigkeitBezeichnungViewModel(bool pDataChanged)
        {
            this.DataChanged = pDataChanged;
        }

        public bool DataChanged { get; set; }
    }
}
