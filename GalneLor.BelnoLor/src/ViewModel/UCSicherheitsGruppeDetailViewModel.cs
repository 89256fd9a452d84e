/*
 * Backs an edit form for a single security group, with an ID, a Bezeichnung and a Status. A
 * messenger message hands it a group, which SetDatenSicherheitsGruppeDetail reloads from the
 * database and copies into bindable properties and a snapshot. When the view loads, it sets
 * read-only mode from the logged-in user's permission and then the title. The view's
 * IDataErrorInfo lookups validate Bezeichnung, which decides whether saving is enabled. Saving
 * inserts or updates the record, closes the form and tells the list view model to add or update
 * the row, while AALGlobal.GLDatenGeaendert is set on load and cleared on close or save.
 */
using AOMessage = GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GalneLor.Model;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.Messaging;
using System.ComponentModel.DataAnnotations;
using GalneLor.Resources.Resources;
using System.Collections.Generic;

namespace GalneLor.BelnoLor.ViewModel
{
    /// <summary>
    /// Implements IDataErrorInfo so the indexer below runs whenever the view queries a property's
    /// validation state.
    /// </summary>
    public class UCSicherheitsGruppeDetailViewModel : ObservableRecipient, IAOCleanup, System.ComponentModel.IDataErrorInfo
    {
        /// <summary>
        /// Maps a property name to the result of its last validation; only Bezeichnung is seeded,
        /// and as false, so saving stays disabled until the view has validated a non-blank name.
        /// </summary>
        private Dictionary<string, bool> ValidProperties;
        /// <summary>
        /// Set by SpeichernExecute before writing; true when the record had ID 0, and it chooses
        /// Add or Update for the list message.
        /// </summary>
        private bool NeuModus;
        public UCSicherheitsGruppeDetailViewModel()
        {
            // Registered in the constructor as well as in OnLoaded so a data message sent before
            // the view has loaded still fills the form.
            WeakReferenceMessenger.Default.Register<AOMessage.SetDatenSicherheitsGruppeDetailUCSicherheitsGruppeDetailViewModelMessage>(this, (r, m) =>
            {
                SetDatenSicherheitsGruppeDetail(m.SicherheitsGruppe);
            });

            LoadedCommand = new RelayCommand(OnLoaded);
            AbbruchCommand = new RelayCommand(AbbruchExecute, AbbruchCanExecute);
            // SpeichernCanExecute reads NurAnzeigen and AllPropertiesValid, so every change to
            // either is followed by NotifyCanExecuteChanged.
            SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);

            ValidProperties = new Dictionary<string, bool>();
            InitValidateDictonary();
        }

        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }
        public RelayCommand SpeichernCommand { get; private set; }

        private void OnLoaded()
        {
            // WeakReferenceMessenger refuses a second registration of the same recipient for the
            // same message type, so the constructor's registration is removed before registering
            // again.
            WeakReferenceMessenger.Default.Unregister<AOMessage.SetDatenSicherheitsGruppeDetailUCSicherheitsGruppeDetailViewModelMessage>(this);
            WeakReferenceMessenger.Default.Register<AOMessage.SetDatenSicherheitsGruppeDetailUCSicherheitsGruppeDetailViewModelMessage>(this, (r, m) =>
            {
                SetDatenSicherheitsGruppeDetail(m.SicherheitsGruppe);
            });
            // Marks the form as holding pending data; AbbruchExecute and SpeichernExecute reset
            // the flag to false.
            AALGlobal.GLDatenGeaendert = true;
            EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;

            // SetNurAnzeigen must run before SetTitel, because the title for an existing group
            // depends on NurAnzeigen.
            SetNurAnzeigen();
            SetTitel();

            // Asks the view to move keyboard focus to the element named textEditBezeichnung.
            AOMessage.SetFocusEelementUSicherheitsGruppeDetailViewModelMessage CloseAFormNachricht = WeakReferenceMessenger.Default.Send<AOMessage.SetFocusEelementUSicherheitsGruppeDetailViewModelMessage>(new AOMessage.SetFocusEelementUSicherheitsGruppeDetailViewModelMessage("textEditBezeichnung"));
        }

        private void AbbruchExecute()
        {
            // Asks the main user view model to unload the locked detail content, identified by the
            // key unShowSicherheitsGruppeDetail, which closes this form.
            AOMessage.UnLoadLockContentUCMainBenutzerViewModelMessage CloseAFormNachricht = WeakReferenceMessenger.Default.Send<AOMessage.UnLoadLockContentUCMainBenutzerViewModelMessage>(new AOMessage.UnLoadLockContentUCMainBenutzerViewModelMessage("unShowSicherheitsGruppeDetail"));
            AALGlobal.GLDatenGeaendert = false;
        }

        /// <summary>
        /// Cancelling is never disabled, not even in read-only mode.
        /// </summary>
        public bool AbbruchCanExecute()
        {
            return true;
        }

        private void SpeichernExecute()
        {
            AALGlobal.SetMouseCursorToWait();

            // Builds a new model from the bound values rather than editing the snapshot, so
            // OldSicherheitsGruppe keeps the values as they were loaded.
            AAPMOSicherheitsGruppe _SicherheitsGruppe = new AAPMOSicherheitsGruppe();
            _SicherheitsGruppe.AAPSGSicherheitsGrID = SicherheitsGruppeID;
            _SicherheitsGruppe.AAPSGBezeichnung = Bezeichnung;
            _SicherheitsGruppe.AAPSGStatus = Status;

            NeuModus = false;
            // An ID of 0 marks a record not yet stored: ID 0 gives NeuModus true and an Add
            // message, and ID 7 gives an Update message.
            if (_SicherheitsGruppe.AAPSGSicherheitsGrID == 0)
            {
                NeuModus = true;
            }

            // A fresh context is opened for this one write and disposed right after SaveChanges.
            using (var _context = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
            {
                AOApplikationContextCore.CheckDbConnectionOpen(_context);

                AAPDBSicherheitsGruppe.InsertOderUpdate(_context, _SicherheitsGruppe);

                _context.SaveChanges();
            }

            // Closes the form, which also clears GLDatenGeaendert, before the list view model is
            // notified.
            AbbruchExecute();

            if (NeuModus == false)
            {
                // Passes the same model instance that was saved, so the list receives the values
                // as written.
                AOMessage.SetOrAddInListUCSicherheitsGruppeViewModelMessage nachrichtListe =
                    WeakReferenceMessenger.Default.Send<AOMessage.SetOrAddInListUCSicherheitsGruppeViewModelMessage>(
                        new AOMessage.SetOrAddInListUCSicherheitsGruppeViewModelMessage(
                            _SicherheitsGruppe, AOMessage.MessageEnumListAction.Update, true));
            }
            else
            {
                AOMessage.SetOrAddInListUCSicherheitsGruppeViewModelMessage messAendern =
                    WeakReferenceMessenger.Default.Send<AOMessage.SetOrAddInListUCSicherheitsGruppeViewModelMessage>(
                        new AOMessage.SetOrAddInListUCSicherheitsGruppeViewModelMessage(
                            _SicherheitsGruppe, AOMessage.MessageEnumListAction.Add, false));
            }

            AALGlobal.GLDatenGeaendert = false;

            AALGlobal.SetMouseCursorToNull();
        }

        public bool SpeichernCanExecute()
        {
            // Read-only users can never save, whatever the validation state.
            if (NurAnzeigen == true)
            {
                return false;
            }

            return AllPropertiesValid;
        }

        public const string SicherheitsGruppeIDPropertyName = "SicherheitsGruppeID";
        /// <summary>
        /// Stays 0 for a new group; SetTitel and SpeichernExecute both treat 0 as new.
        /// </summary>
        private int _sicherheitsGruppeID = 0;
        public int SicherheitsGruppeID
        {
            get
            {
                return _sicherheitsGruppeID;
            }

            set
            {	
                if (_sicherheitsGruppeID == value)
                {
                    return;
                }

                _sicherheitsGruppeID = value;

                OnPropertyChanged(SicherheitsGruppeIDPropertyName);
            }
        }

        /// <summary>
        /// Snapshot of the values after the last load; ObjektGeaendert compares the current
        /// properties against it.
        /// </summary>
        AAPMOSicherheitsGruppe OldSicherheitsGruppe = new AAPMOSicherheitsGruppe();

        public const string BezeichnungPropertyName = "Bezeichnung";
        private string _bezeichnung = "";
        public string Bezeichnung
        {
            get
            {
                return _bezeichnung;
            }

            set
            {
                if (_bezeichnung == value)
                {
                    return;
                }

                _bezeichnung = value;

                OnPropertyChanged(BezeichnungPropertyName);
            }
        }

        public const string StatusPropertyName = "Status";
        private bool _status = false;
        public bool Status
        {
            get
            {
                return _status;
            }

            set
            {
                if (_status == value)
                {
                    return;
                }

                _status = value;

                OnPropertyChanged(StatusPropertyName);
            }
        }

        public const string TitelPropertyName = "Titel";
        private string _titel = "";
        public string Titel
        {
            get
            {
                return _titel;
            }

            set
            {
                if (_titel == value)
                {
                    return;
                }

                _titel = value;

                OnPropertyChanged(TitelPropertyName);
            }
        }

        public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
        /// <summary>
        /// Starts false and is recomputed by ValidateProperties after each indexer lookup.
        /// </summary>
        private bool _allPropertiesValid = false;
        public bool AllPropertiesValid
        {
            get
            {
                return _allPropertiesValid;
            }

            set
            {
                if (_allPropertiesValid == value)
                {
                    return;
                }

                _allPropertiesValid = value;

                OnPropertyChanged(AllPropertiesValidPropertyName);
            }
        }

        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        private bool _nurAnzeigen = false;
        public bool NurAnzeigen
        {
            get
            {
                return _nurAnzeigen;
            }

            set
            {
                if (_nurAnzeigen == value)
                {
                    return;
                }

                _nurAnzeigen = value;

                OnPropertyChanged(NurAnzeigenPropertyName);
            }
        }

        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        /// <summary>
        /// Kept as the negation of NurAnzeigen by SetNurAnzeigen, for bindings that need the
        /// opposite value.
        /// </summary>
        private bool _nurAnzeigenInvers = false;
        public bool NurAnzeigenInvers
        {
            get
            {
                return _nurAnzeigenInvers;
            }

            set
            {
                if (_nurAnzeigenInvers == value)
                {
                    return;
                }

                _nurAnzeigenInvers = value;

                OnPropertyChanged(NurAnzeigenInversPropertyName);
            }
        }

        public const string CursorPropertyName = "Cursor";

        public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";
        /// <summary>
        /// Initialised from the user configuration when the object is built and read again in
        /// OnLoaded, so a configuration change takes effect on the next load.
        /// </summary>
        private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
        public bool EnterKeyTraversal
        {
            get
            {
                return _enterKeyTraversal;
            }

            set
            {
                if (_enterKeyTraversal == value)
                {
                    return;
                }

                _enterKeyTraversal = value;

                OnPropertyChanged(EnterKeyTraversalPropertyName);
            }
        }

        /// <summary>
        /// Resets to editable first, then queries the permission for the logged-in user's security
        /// group with the fixed arguments shown; only AnzeigenOhneAendern makes the form read-only,
        /// and every other code leaves it editable.
        /// </summary>
        private void SetNurAnzeigen()
        {
            NurAnzeigen = false;
            NurAnzeigenInvers = true;
            Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode Aktivitaet = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID, 10, 100000, 100010);
            if (Aktivitaet == Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.AnzeigenOhneAendern)
            {
                NurAnzeigen = true;
                NurAnzeigenInvers = false;
            }

            // Re-evaluates the save command because its enabled state depends on NurAnzeigen.
            SpeichernCommand.NotifyCanExecuteChanged();


        }

        /// <summary>
        /// An existing group (ID &gt; 0) gets the display or edit title depending on NurAnzeigen;
        /// ID 0 always gets the new title, even for a read-only user.
        /// </summary>
        private void SetTitel()
        {
            if (SicherheitsGruppeID > 0)
            {
                if (NurAnzeigen)
                {
                    Titel = AOResource.ACE_SicherheitsGruppeDetail_Titel_Anzeigen;
                }
                else
                {
                    Titel = AOResource.ACE_SicherheitsGruppeDetail_Titel_Aendern;
                }
            }
            else
            {
                Titel = AOResource.ACE_SicherheitsGruppeDetail_Titel_Neu;
            }
        }

        private void InitProperties()
        {
            SicherheitsGruppeID = 0;
            Bezeichnung = "";
            // A new group defaults to Status true.
            Status = true;
        }

        private void InitValidateDictonary()
        {
            // Clear comes first because Add fails on a key that already exists, and this runs
            // again on every data load.
            ValidProperties.Clear();
            ValidProperties.Add(BezeichnungPropertyName, false);
        }

        /// <summary>
        /// Combines all entries with AND and stops at the first false; an empty dictionary would
        /// count as valid.
        /// </summary>
        private void ValidateProperties()
        {
            foreach(var KeyValue in ValidProperties.Values)
            {
                if(!KeyValue)
                {
                    AllPropertiesValid = false;
                    return;
                }
            }
            AllPropertiesValid = true;
        }

        /// <summary>
        /// Clears the fields, then reloads the group from the database; if SelectOne returns null,
        /// the cleared values remain (ID 0, empty name, Status true) and the form behaves as a new
        /// group.
        /// </summary>
        public void SetDatenSicherheitsGruppeDetail(AAPMOSicherheitsGruppe SicherheitsGruppe)
        {
            InitProperties();
            // Marks Bezeichnung invalid again, so a loaded name must pass validation before saving
            // is enabled.
            InitValidateDictonary();

            AAPMOSicherheitsGruppe _SicherheitsGruppeNeu = new AAPMOSicherheitsGruppe();
            using (var _context = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
            {
                AOApplikationContextCore.CheckDbConnectionOpen(_context);

                _SicherheitsGruppeNeu = AAPDBSicherheitsGruppe.SelectOne(_context, SicherheitsGruppe);
            }

            if (_SicherheitsGruppeNeu is not null)
            {
                SicherheitsGruppeID = _SicherheitsGruppeNeu.AAPSGSicherheitsGrID;
                Bezeichnung = _SicherheitsGruppeNeu.AAPSGBezeichnung;
                Status = _SicherheitsGruppeNeu.AAPSGStatus;
            }

            // Takes the snapshot after loading, so it reflects either the database row or the
            // default values.
            OldSicherheitsGruppe.AAPSGSicherheitsGrID = SicherheitsGruppeID;
            OldSicherheitsGruppe.AAPSGBezeichnung = Bezeichnung;
            OldSicherheitsGruppe.AAPSGStatus = Status;

            _SicherheitsGruppeNeu = null;
        }

        /// <summary>
        /// Compares ID, Bezeichnung and Status against the snapshot in that order and returns true
        /// at the first difference, otherwise false.
        /// </summary>
        private bool ObjektGeaendert()
        {
            bool Geaendert = false;
            AAPMOSicherheitsGruppe _SicherheitsGruppe = new AAPMOSicherheitsGruppe();

            _SicherheitsGruppe.AAPSGSicherheitsGrID = SicherheitsGruppeID;
            _SicherheitsGruppe.AAPSGBezeichnung = Bezeichnung;
            _SicherheitsGruppe.AAPSGStatus = Status;
 
            if (_SicherheitsGruppe.AAPSGSicherheitsGrID != OldSicherheitsGruppe.AAPSGSicherheitsGrID)
            {
                return true;
            }
            if (_SicherheitsGruppe.AAPSGBezeichnung != OldSicherheitsGruppe.AAPSGBezeichnung)
            {
                return true;
            }
            if (_SicherheitsGruppe.AAPSGStatus != OldSicherheitsGruppe.AAPSGStatus)
            {
                return true;
            }
            return Geaendert;
        }

        /// <summary>
        /// Only Bezeichnung has a rule: null, empty or whitespace-only text returns the
        /// required-field message, and any other name returns null.
        /// </summary>
        public string ValidationSicherheitsGruppeDetail(string name)
        {
            string result = null;
            if (name == BezeichnungPropertyName && string.IsNullOrWhiteSpace(_bezeichnung))
            {
                return (AOResource.VAL_Bezeichnung_Muss);
            }
            return result;
        }

        public string Error
        {
            get
            {
                // Returns no object-level error, so only per-property messages reach the view.
                return null;
            }
        }

        /// <summary>
        /// Besides returning the message, each lookup records whether the property passed,
        /// recomputes AllPropertiesValid and refreshes the save command; for example, Bezeichnung "
        /// " stores false and disables saving.
        /// </summary>
        public string this[string name]
        {
            get
            {
                string result = null;
                result = ValidationSicherheitsGruppeDetail(name);
                // The indexer assignment adds an entry for any property name queried for the first
                // time; because such names have no rule, they are stored as true and never block
                // saving.
                ValidProperties[name] = string.IsNullOrEmpty(result) ? true : false;
                ValidateProperties();
                SpeichernCommand.NotifyCanExecuteChanged();

                return result;
            }
        }

        public void AOCleanup()
        {
            // Removes the registration made through the default messenger, then clears whatever
            // the recipient's own Messenger holds, before the base deactivation runs.
            WeakReferenceMessenger.Default.Unregister<AOMessage.SetDatenSicherheitsGruppeDetailUCSicherheitsGruppeDetailViewModelMessage>(this);

            Messenger.UnregisterAll(this);
            base.OnDeactivated();
        }
    }
}
