/*
 * Shows the user's sender addresses and the outgoing mail server, and lets the user add, change or
 * delete addresses. Each change copies the bound list, writes the whole copy through
 * AOUKonfigurationsDateien.SetBenutzerKonfigurationAbsenderEMailAdresse and then runs
 * AktualisierenExecute. That method refills the list from AALGlobal.GLBenutzerKonfigurationen and
 * selects its first entry. The selection decides whether changing and deleting are enabled, and
 * StartNurAnzeigen disables adding, changing and deleting alike.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using GalneLor.Global;
using GalneLor.Utilities.AOMessage;
using System.Collections.ObjectModel;
using System.Windows;

namespace GalneLor.Utilities
{
    /// <summary>
    /// The user's mail configuration (WIBenutzerMailKonfigurationView): the sender addresses, kept in
    /// the user configuration file (AOUKonfigurationsDateien.SetBenutzerKonfigurationAbsenderEMailAdresse),
    /// and the outgoing mail server shown read-only: the central one of the application configuration
    /// when it is active, else the user's own.
    /// </summary>
    public class WIBenutzerMailKonfigurationViewModel : ObservableRecipient
    {
        /// <summary>
        /// Backing field of AbsenderSelectedItem; it is set only through the property so that the
        /// dependent commands get notified.
        /// </summary>
        private AALStrukBenutzerAbsenderEMailAdressen _absenderSelectedItem;

        public WIBenutzerMailKonfigurationViewModel()
        {
            ListAbsenderEMailAdresse = new ObservableCollection<AALStrukBenutzerAbsenderEMailAdressen>();
            LoadedCommand = new RelayCommand(AktualisierenExecute);
            AktualisierenCommand = new RelayCommand(AktualisierenExecute);
            // Null tells AbsenderBearbeiten to create a new address rather than change one.
            ErfassenCommand = new RelayCommand(() => AbsenderBearbeiten(null), () => !StartNurAnzeigen);
            AendernCommand = new RelayCommand(() => AbsenderBearbeiten(AbsenderSelectedItem), () => !StartNurAnzeigen && AbsenderSelectedItem != null);
            LoeschenCommand = new RelayCommand(LoeschenExecute, () => !StartNurAnzeigen && AbsenderSelectedItem != null);
            SchliessenCommand = new RelayCommand(() => Messenger.Send(new CloseWIBenutzerMailKonfigurationViewMessage(MessageEnumCloseAction.Close)));
        }

        public RelayCommand LoadedCommand { get; }
        public RelayCommand AktualisierenCommand { get; }
        public RelayCommand ErfassenCommand { get; }
        public RelayCommand AendernCommand { get; }
        public RelayCommand LoeschenCommand { get; }
        public RelayCommand SchliessenCommand { get; }

        public AGlobalEnumBenutzerMailKonfigurationAufruf StartAufrufAus { get; set; }
        /// <summary>
        /// A plain property without change notification: CanExecute reads it whenever WPF queries
        /// it, but changing it later does not re-raise CanExecuteChanged.
        /// </summary>
        public bool StartNurAnzeigen { get; set; }
        /// <summary>
        /// Chooses whether AktualisierenExecute shows the application's central server or the
        /// user's own.
        /// </summary>
        public bool StartMailZentraleKonfigurationAktiv { get; set; }
        public Window StartOwnerWindow { get; set; }

        public ObservableCollection<AALStrukBenutzerAbsenderEMailAdressen> ListAbsenderEMailAdresse { get; }

        public AALStrukBenutzerAbsenderEMailAdressen AbsenderSelectedItem
        {
            get => _absenderSelectedItem;
            set
            {
                // SetProperty returns true only when the value actually changed, so the commands
                // re-evaluate only then.
                if (SetProperty(ref _absenderSelectedItem, value))
                {
                    AendernCommand.NotifyCanExecuteChanged();
                    LoeschenCommand.NotifyCanExecuteChanged();
                }
            }
        }

        /// <summary>The outgoing mail server in use.</summary>
        public AALStrukBenutzerKonfigurationPostausgangsserver Postausgangsserver { get; private set; } = new AALStrukBenutzerKonfigurationPostausgangsserver();

        private void AktualisierenExecute()
        {
            // The collection is get-only and bound, so it is emptied and refilled rather than
            // replaced.
            ListAbsenderEMailAdresse.Clear();
            // Without a user configuration the loop runs over an empty list and the view shows no
            // addresses.
            foreach (AALStrukBenutzerAbsenderEMailAdressen lAbsender in AALGlobal.GLBenutzerKonfigurationen?.ListAbsenderEMailAdresse ?? new List<AALStrukBenutzerAbsenderEMailAdressen>())
            {
                ListAbsenderEMailAdresse.Add(lAbsender);
            }

            // If neither branch applies, Postausgangsserver keeps its previous value, at first the
            // empty instance it was initialised with.
            if (StartMailZentraleKonfigurationAktiv && AALGlobal.GLAppKonfigurationDB != null)
            {
                Postausgangsserver = new AALStrukBenutzerKonfigurationPostausgangsserver
                {
                    Server = AALGlobal.GLAppKonfigurationDB.AAPAKMailPostausgangsServer,
                    Port = AALGlobal.GLAppKonfigurationDB.AAPAKMailPort,
                    SSLAktiv = AALGlobal.GLAppKonfigurationDB.AAPAKMailSSLAktiv,
                    AuthentifizierungAktiv = AALGlobal.GLAppKonfigurationDB.AAPAKMailAuthentifizierungAktiv,
                    Benutzername = AALGlobal.GLAppKonfigurationDB.AAPAKMailBenutzername,
                };
            }
            else if (AALGlobal.GLBenutzerKonfigurationen?.KonfigurationPostausgangsserver != null)
            {
                Postausgangsserver = AALGlobal.GLBenutzerKonfigurationen.KonfigurationPostausgangsserver;
            }

            // The private setter raises no notification, so the change is announced here for both
            // branches.
            OnPropertyChanged(nameof(Postausgangsserver));
            // Null when the list is empty; going through the setter re-evaluates the change and
            // delete commands.
            AbsenderSelectedItem = ListAbsenderEMailAdresse.FirstOrDefault();
        }

        private void AbsenderBearbeiten(AALStrukBenutzerAbsenderEMailAdressen pAbsender)
        {
            WIBenutzerMailAbsenderDetailView lView = new WIBenutzerMailAbsenderDetailView();
            // Uses the view model the view created if it is of this type, otherwise a new one, and
            // sets it back as DataContext.
            WIBenutzerMailAbsenderDetailViewModel lViewModel = lView.DataContext as WIBenutzerMailAbsenderDetailViewModel ?? new WIBenutzerMailAbsenderDetailViewModel();
            lViewModel.StartAbsender = pAbsender;
            // The detail view model's owner is the detail window itself, not this dialog's window.
            lViewModel.StartOwnerWindow = lView;
            lView.DataContext = lViewModel;
            lView.Owner = StartOwnerWindow;
            lView.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            // Nothing is saved on cancel or when the detail dialog leaves Absender null.
            if (lView.ShowDialog() == true && lViewModel.Absender != null)
            {
                List<AALStrukBenutzerAbsenderEMailAdressen> lListe = new List<AALStrukBenutzerAbsenderEMailAdressen>(ListAbsenderEMailAdresse);
                // For an existing address nothing is added here and the copied list is written as
                // it stands.
                if (pAbsender == null)
                {
                    // A new address gets the next number from 10000 (templates and the payslip mail take IDs of 10000 and
                    // above from the user's list, lower ones from the client's addresses); the first one is the default.
                    lViewModel.Absender.AbsenderEMailAdresseID = Math.Max(10000, lListe.Count == 0 ? 0 : lListe.Max(m => m.AbsenderEMailAdresseID) + 1);
                    lViewModel.Absender.Default = lListe.Count == 0;
                    lListe.Add(lViewModel.Absender);
                }

                AOUKonfigurationsDateien.SetBenutzerKonfigurationAbsenderEMailAdresse(lListe);
                AktualisierenExecute();
            }

            // The detail view is cleaned up whether the dialog was confirmed or cancelled.
            lView.Cleanup();
        }

        private void LoeschenExecute()
        {
            // Remove drops the first entry equal to the selected one; the reduced list is written
            // and reloaded, which moves the selection to the new first entry.
            List<AALStrukBenutzerAbsenderEMailAdressen> lListe = new List<AALStrukBenutzerAbsenderEMailAdressen>(ListAbsenderEMailAdresse);
            lListe.Remove(AbsenderSelectedItem);
            AOUKonfigurationsDateien.SetBenutzerKonfigurationAbsenderEMailAdresse(lListe);
            AktualisierenExecute();
        }

        public void Cleanup()
        {
            // Removes every message registration of this view model from its Messenger.
            Messenger.UnregisterAll(this);
        }
    }
}
