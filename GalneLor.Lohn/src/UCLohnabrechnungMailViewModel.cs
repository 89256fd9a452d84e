/*
 * Wizard page for entering e-mail details: on each forward step it creates or reuses an e-mail
 * template detail view, configures that view's model from the parent wizard's payroll header, and
 * passes along the employees chosen on the selection page. Validation messages from the detail
 * view model drive CanNext. ParentViewModel must be set before Description or Weiter are used.
 * AOCleanup removes the message registrations when the page is no longer needed.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    public class UCLohnabrechnungMailViewModel : WizardSeiteBaseDruckMail
    {
        #region Fields
        /// <summary>
        /// Taken from the DataContext of the view that Weiter creates and then configured there, so
        /// it is only populated after the first Weiter call.
        /// </summary>
        public UCEMailVorlagenDetailViewModel MUCEMailVorlagenDetailViewModel;

        /// <summary>
        /// Name passed to OnPropertyChanged when ContentLohnabrechnungEMail changes.
        /// </summary>
        public const string ContentLohnabrechnungEMailPropertyName = "ContentLohnabrechnungEMail";
        private UserControl _contentLohnabrechnungEMail;
        #endregion

        #region Constructor
        public UCLohnabrechnungMailViewModel()
        {
            // Unregistering first keeps Register from throwing: WeakReferenceMessenger allows one
            // handler per recipient and message type.
            WeakReferenceMessenger.Default.Unregister<OnValidateUCEMailVorlagenDetailViewModelMessage>(this);
            WeakReferenceMessenger.Default.Register<OnValidateUCEMailVorlagenDetailViewModelMessage>(this, (r, m) =>
            {
                OnValidateEMailAngaben(m.Valid);
            });


            LoadedCommand = new RelayCommand(OnLoaded);
        }
        #endregion

        #region Properties      
        public WILohnabrechungDruckMailViewModel ParentViewModel { get; set; }

        public override string Description
        {
            // Builds the resource text, a space, the period name, a slash and the run number, so
            // period "Mai" with run 2 gives "<text> Mai/2".
            get { return AOResource.TXT_Lohnlauf + " " + ParentViewModel.StartLohndatenKopf.Periode.Bezeichnung + "/" + ParentViewModel.StartLohndatenKopf.AMALKLaufNr; }
        }

        public override string Header
        {
            get { return AOResource.TXT_LohlaufDruckMailWizard_Header_EMail_Angaben; }
        }

        public RelayCommand LoadedCommand { get; private set; }

        /// <summary>
        /// Gets and sets the content property
        /// </summary>

        public UserControl ContentLohnabrechnungEMail
        {
            get
            {
                return _contentLohnabrechnungEMail;
            }

            set
            {
                // Assigning the same instance again raises no change notification.
                if (_contentLohnabrechnungEMail == value)
                {
                    return;
                }

                _contentLohnabrechnungEMail = value;
                OnPropertyChanged(ContentLohnabrechnungEMailPropertyName);
            }
        }
        #endregion

        #region Commands and Methods
        private void OnLoaded()
        {
        }

        /// <summary>
        /// The first call creates the detail view and sets its fixed start values; later calls
        /// reuse it and only rebuild the employee list.
        /// </summary>
        public void Weiter()
        {
            // E-Mail-Ansicht holen

            if (ContentLohnabrechnungEMail == null)
            {
                AALGlobal.SetMouseCursorToWait();
                ContentLohnabrechnungEMail = new UCEMailVorlagenDetailView();

                // The exact type is compared, so a DataContext of a derived type falls into the
                // else branch.
                if (ContentLohnabrechnungEMail.DataContext != null && ContentLohnabrechnungEMail.DataContext.GetType() == typeof(UCEMailVorlagenDetailViewModel))
                {
                    MUCEMailVorlagenDetailViewModel = (UCEMailVorlagenDetailViewModel)ContentLohnabrechnungEMail.DataContext;
                }
                else
                {
                    ContentLohnabrechnungEMail.DataContext = MUCEMailVorlagenDetailViewModel;
                }

                MUCEMailVorlagenDetailViewModel.StartAufrufAus = AOUGlobalDefition.GLUEnumEMailVorlageAufruf.Lohnabrechnung;
                MUCEMailVorlagenDetailViewModel.StartEMailVorlage = null;
                MUCEMailVorlagenDetailViewModel.StartModulID = 60;
                MUCEMailVorlagenDetailViewModel.StartLohndatenKopf = ParentViewModel.StartLohndatenKopf;

            }

            // Resetting to null first means the list stays null when no branch below assigns it,
            // for example when the single selected employee has MailAktiv not true.
            MUCEMailVorlagenDetailViewModel.StartListLohndatenMitarbeiter = null;
            if (ParentViewModel.MLohnabrechnungDruckMailSelektionViewModel.IsCheckedAlleMitarbeiter == true)
            {
                if (ParentViewModel.MLohnabrechnungDruckMailSelektionViewModel.ListMitarbeiter != null)
                {
                    // Only employees whose MailAktiv is true are kept, so three listed employees
                    // with two active give a list of two.
                    List<AMAMOLOLohndatenMitarbeiter> listMitarbeiter = new(ParentViewModel
                        .MLohnabrechnungDruckMailSelektionViewModel.ListMitarbeiter
                        .Where(w => w.MailAktiv == true)
                        .Select(s => s.LohndatenMitarbeiter));
                    MUCEMailVorlagenDetailViewModel.StartListLohndatenMitarbeiter = listMitarbeiter;
                }
            }
            else
            {
                if (ParentViewModel.MLohnabrechnungDruckMailSelektionViewModel.IsCheckedEinMitarbeiter == true && ParentViewModel.MLohnabrechnungDruckMailSelektionViewModel.SelectedMitarbeiter != null)
                {
                    if (ParentViewModel.MLohnabrechnungDruckMailSelektionViewModel.SelectedMitarbeiter.MailAktiv == true)
                    {
                        List<AMAMOLOLohndatenMitarbeiter> listMitarbeiter = new();
                        listMitarbeiter.Add(ParentViewModel.MLohnabrechnungDruckMailSelektionViewModel.SelectedMitarbeiter.LohndatenMitarbeiter);
                        // This branch stores the list through the parent's reference to the mail
                        // page view model.
                        ParentViewModel.MLohnabrechnungMailViewModel.MUCEMailVorlagenDetailViewModel.StartListLohndatenMitarbeiter = listMitarbeiter;
                    }
                }
            }
        }

        private void OnValidateEMailAngaben(bool pAllPropertiesValid)
        {
            // CanNext mirrors the flag reported by the detail view model, so forward navigation is
            // blocked while its fields are invalid.
            if (pAllPropertiesValid)
            {
                CanNext = true;
            }
            else
            {
                CanNext = false;
            }
        }

        public void AOCleanup()
        {
            // Both the default messenger registration and the registrations on this object's
            // Messenger are removed before OnDeactivated runs.
            WeakReferenceMessenger.Default.Unregister<OnValidateUCEMailVorlagenDetailViewModelMessage>(this);
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }

        #endregion

    }
}
