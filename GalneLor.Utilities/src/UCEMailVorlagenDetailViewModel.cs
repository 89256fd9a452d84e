using CommunityToolkit.Mvvm.Messaging;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Utilities
{
    /// <summary>
    /// The mail template shown inside the e-mail page of the payslip mail wizard (UCLohnabrechnungMailViewModel,
    /// UCEMailVorlagenDetailView): the template editor of WIEMailVorlagenDetailViewModel, starting from the
    /// client's standard payslip template. It tells the page whether the mail can be sent (a subject is given).
    /// </summary>
    public class UCEMailVorlagenDetailViewModel : WIEMailVorlagenDetailViewModel
    {
        public UCEMailVorlagenDetailViewModel()
        {
            PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(EMailVorlage))
                {
                    WeakReferenceMessenger.Default.Send(new OnValidateUCEMailVorlagenDetailViewModelMessage(!string.IsNullOrWhiteSpace(EMailVorlage?.AMAMEVBetreffzeile)));
                }
            };
        }

        protected override AMAMOMandantEMailVorlage NeueVorlage()
        {
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
                List<AMAMOMandantEMailVorlage> lVorlagen = AMADBMandantEMailVorlage.SelectAll(lContext, StartModulID, (int)AMAMOMandantEMailVorlage.AMAMOMandantEMailVorlagenTyp.LOLohnabrechnung).ToList();
                return lVorlagen.FirstOrDefault(f => f.AMAAUVDefaultAktiv) ?? lVorlagen.FirstOrDefault() ?? base.NeueVorlage();
            }
        }
    }
}
