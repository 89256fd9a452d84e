using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using GalneLor.Global;
using GalneLor.Utilities.AOMessage;
using System.Windows;

namespace GalneLor.Utilities
{
    /// <summary>
    /// One sender address of the user (WIBenutzerMailAbsenderDetailView): display name and e-mail
    /// address. StartAbsender is the address to change, null for a new one; after Speichern the
    /// entered values stand in Absender and the window closes with DialogResult true.
    /// </summary>
    public class WIBenutzerMailAbsenderDetailViewModel : ObservableRecipient
    {
        private string _anzeigename = string.Empty;
        private string _eMailAdresse = string.Empty;

        public WIBenutzerMailAbsenderDetailViewModel()
        {
            LoadedCommand = new RelayCommand(LoadedExecute);
            SpeichernCommand = new RelayCommand(SpeichernExecute, () => !StartNurAnzeigen);
            AbbruchCommand = new RelayCommand(() => Messenger.Send(new CloseWIBenutzerMailAbsenderDetailViewMessage(MessageEnumCloseAction.Abbruch)));
        }

        public RelayCommand LoadedCommand { get; }
        public RelayCommand SpeichernCommand { get; }
        public RelayCommand AbbruchCommand { get; }

        public AALStrukBenutzerAbsenderEMailAdressen StartAbsender { get; set; }
        public bool StartNurAnzeigen { get; set; }
        public Window StartOwnerWindow { get; set; }

        /// <summary>The address as saved (a new entry or StartAbsender changed).</summary>
        public AALStrukBenutzerAbsenderEMailAdressen Absender { get; private set; }

        public string Anzeigename { get => _anzeigename; set => SetProperty(ref _anzeigename, value); }
        public string EMailAdresse { get => _eMailAdresse; set => SetProperty(ref _eMailAdresse, value); }

        private void LoadedExecute()
        {
            if (StartAbsender != null)
            {
                Anzeigename = StartAbsender.Anzeigename;
                EMailAdresse = StartAbsender.EMailAdresse;
            }

            Messenger.Send(new SetFocusWIBenutzerMailAbsenderDetailViewMessage("textEditAnzeigename"));
        }

        /// <summary>An address without "@" is not taken: the focus goes to the e-mail field.</summary>
        private void SpeichernExecute()
        {
            if (string.IsNullOrWhiteSpace(EMailAdresse) || !EMailAdresse.Contains('@'))
            {
                Messenger.Send(new SetFocusWIBenutzerMailAbsenderDetailViewMessage("textEditEMail"));
                return;
            }

            Absender = StartAbsender ?? new AALStrukBenutzerAbsenderEMailAdressen();
            Absender.Anzeigename = Anzeigename?.Trim() ?? string.Empty;
            Absender.EMailAdresse = EMailAdresse.Trim();
            Messenger.Send(new CloseWIBenutzerMailAbsenderDetailViewMessage(MessageEnumCloseAction.Close));
        }

        public void Cleanup()
        {
            Messenger.UnregisterAll(this);
        }
    }
}
