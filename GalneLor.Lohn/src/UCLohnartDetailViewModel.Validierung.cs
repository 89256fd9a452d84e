using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;

using CommunityToolkit.Mvvm.Messaging;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Validation (IDataErrorInfo) and clean-up of the wage type detail: the number and the
    /// description are mandatory, a new number must be free in the year; each result is recorded in ValidProperties.
    /// </summary>
    public partial class UCLohnartDetailViewModel
    {
        public string ValidationDetail(string name)
        {
            if (name == LohnartNrPropertyName && LohnartNr <= 0)
            {
                return AOResource.VAL_Lohnart_Muss;
            }
            // A new wage type (also a copy) needs a number that is free in the year.
            if (name == LohnartNrPropertyName && MNeuModus)
            {
                using AOMandantLohnContextCore context = new(AALGlobal.GLDatenbankMandantConnectionString);
                if (AMADBLOLohnart.SelectOne(context, new AMAMOLOLohnart { AMAKJJahr = AALGlobal.GLLOKalenderJahr, AMALALohnartNr = LohnartNr }) != null)
                {
                    return AOResource.VAL_Lohnartnummer_Eindeutig;
                }
            }
            if (name == BezeichnungPropertyName && string.IsNullOrWhiteSpace(Bezeichnung))
            {
                return AOResource.VAL_Bezeichnung_Muss;
            }
            return null;
        }

        public string Error => null;

        public string this[string name]
        {
            get
            {
                string msg = ValidationDetail(name);
                ValidProperties[name] = string.IsNullOrEmpty(msg);
                ValidateProperties();
                SpeichernCommand.NotifyCanExecuteChanged();
                return msg;
            }
        }

        public void AOCleanup()
        {
            WeakReferenceMessenger.Default.UnregisterAll(this);
            OnDeactivated();
        }
    }
}
