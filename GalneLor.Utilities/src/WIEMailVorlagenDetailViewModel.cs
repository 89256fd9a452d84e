using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities.AOMessage;
using System.Collections.ObjectModel;
using System.Windows;

namespace GalneLor.Utilities
{
    /// <summary>
    /// One mail template of the client (WIEMailVorlagenDetailView, opened from UCEMailVorlageMandantViewModel):
    /// name, sender, copy addresses, subject, text and attachment name. StartEMailVorlage is the template
    /// to change (a copy), null for a new one. Speichern writes it to the client DB and hands it to the
    /// template list (SetOrAddInListUCEMailVorlageMandantViewModelMessage).
    /// </summary>
    public class WIEMailVorlagenDetailViewModel : ObservableRecipient
    {
        private AMAMOMandantEMailVorlage _eMailVorlage = new AMAMOMandantEMailVorlage();

        public WIEMailVorlagenDetailViewModel()
        {
            ListAbsender = new ObservableCollection<AALStrukBenutzerAbsenderEMailAdressen>();
            LoadedCommand = new RelayCommand(LoadedExecute);
            SpeichernCommand = new RelayCommand(SpeichernExecute);
            AbbruchCommand = new RelayCommand(() => Messenger.Send(new CloseWIEMailVorlagenDetailViewMessage(MessageEnumCloseAction.Abbruch)));
        }

        public RelayCommand LoadedCommand { get; }
        public RelayCommand SpeichernCommand { get; }
        public RelayCommand AbbruchCommand { get; }

        public AOUGlobalDefition.GLUEnumEMailVorlageAufruf StartAufrufAus { get; set; }
        public int StartModulID { get; set; }
        public AMAMOLOLohndatenKopf StartLohndatenKopf { get; set; }
        public List<AMAMOLOLohndatenMitarbeiter> StartListLohndatenMitarbeiter { get; set; }
        public AMAMOMandantEMailVorlage StartEMailVorlage { get; set; }
        public Window StartOwnerWindow { get; set; }

        /// <summary>The template being edited (bound field by field).</summary>
        public AMAMOMandantEMailVorlage EMailVorlage { get => _eMailVorlage; private set => SetProperty(ref _eMailVorlage, value); }

        /// <summary>The user's sender addresses to choose from (AMAMEVAbsenderID).</summary>
        public ObservableCollection<AALStrukBenutzerAbsenderEMailAdressen> ListAbsender { get; }

        private void LoadedExecute()
        {
            ListAbsender.Clear();
            foreach (AALStrukBenutzerAbsenderEMailAdressen lAbsender in AALGlobal.GLBenutzerKonfigurationen?.ListAbsenderEMailAdresse ?? new List<AALStrukBenutzerAbsenderEMailAdressen>())
            {
                ListAbsender.Add(lAbsender);
            }

            EMailVorlage = StartEMailVorlage ?? NeueVorlage();
        }

        /// <summary>The template shown when StartEMailVorlage is null: here a new, empty one.</summary>
        protected virtual AMAMOMandantEMailVorlage NeueVorlage()
        {
            return new AMAMOMandantEMailVorlage
            {
                AMAMEVModulID = StartModulID,
                AMAMEVVorlagenTyp = (int)AMAMOMandantEMailVorlage.AMAMOMandantEMailVorlagenTyp.LOLohnabrechnung,
            };
        }

        /// <summary>A template needs a name; without one nothing is saved.</summary>
        private void SpeichernExecute()
        {
            if (string.IsNullOrWhiteSpace(EMailVorlage.AMAMEVBezeichnung))
            {
                return;
            }

            bool lNeu = StartEMailVorlage == null;
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
                AMADBMandantEMailVorlage.InsertOderUpdate(lContext, EMailVorlage, lNeu);
                lContext.SaveChanges();
            }

            EMailVorlage.DisplayTextAbsenderEmailAdresse = ListAbsender.FirstOrDefault(f => f.AbsenderEMailAdresseID == EMailVorlage.AMAMEVAbsenderID)?.EMailAdresse ?? string.Empty;
            WeakReferenceMessenger.Default.Send(new SetOrAddInListUCEMailVorlageMandantViewModelMessage(EMailVorlage, lNeu ? MessageEnumListAction.Add : MessageEnumListAction.Update, true));
            Messenger.Send(new CloseWIEMailVorlagenDetailViewMessage(MessageEnumCloseAction.Close));
        }
    }
}
