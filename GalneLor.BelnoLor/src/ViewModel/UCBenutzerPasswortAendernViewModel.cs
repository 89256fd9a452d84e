/*
 * Backs a WPF dialog in which the logged-in user changes their own password by entering the old
 * password, the new one and a repeat of it. WPF queries the IDataErrorInfo indexer for each bound
 * property, and that indexer records a pass or fail per property name in ValidProperties;
 * ValidateProperties folds these into AllPropertiesValid, which gates the save command. OnLoaded
 * resets the dialog from the global logged-in user each time it is shown and reads the user's
 * permission to decide whether saving is allowed at all. Saving checks the old password against
 * the login again, compares both new entries exactly, writes a clone of the global user to the
 * database and hides the input fields. Focus changes and closing the dialog are requested through
 * Messenger messages rather than direct calls.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.ComponentModel;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using GalneLor.Model;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.WindowsUI;
using System.Windows;
using GalneLor.Global;
using System.Collections.Generic;
using GalneLor.Datenbank;
using GalneLor.Resources.Resources;

namespace GalneLor.BelnoLor.ViewModel
{
    /// <summary>
    /// Holds the state of the three password fields (masked editor, plain-text twin, label and
    /// reveal image each), the title and the save gate, and also acts as its own validator through
    /// IDataErrorInfo.
    /// </summary>
    public class UCBenutzerPasswortAendernViewModel : ObservableRecipient, IDataErrorInfo, IAOCleanup
    {
        #region Felder ViewModel

        /// <summary>
        /// Maps a property name to whether its last validation passed; AllPropertiesValid is true
        /// only when every entry is true, so the save button stays disabled until all three
        /// password fields have been validated successfully.
        /// </summary>
        private Dictionary<string, bool> ValidProperties;

        /// <summary>
        /// Bound to the view's loaded event; OnLoaded runs on each load, so the dialog is fully
        /// reset whenever it is shown again.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }
        /// <summary>
        /// The six mouse commands come in down/up pairs, one pair per password field, so that plain
        /// text is shown only while the image is held down.
        /// </summary>
        public RelayCommand MouseDownKennwortAltImageCommand { get; private set; }
        public RelayCommand MouseUpKennwortAltImageCommand { get; private set; }
        public RelayCommand MouseDownKennwortImageCommand { get; private set; }
        public RelayCommand MouseUpKennwortImageCommand { get; private set; }
        public RelayCommand MouseDownKennwortBestaetigenImageCommand { get; private set; }
        public RelayCommand MouseUpKennwortBestaetigenImageCommand { get; private set; }
        /// <summary>
        /// Closes the dialog by message; its CanExecute is always true, so cancel works even for
        /// users who may only view.
        /// </summary>
        public RelayCommand AbbruchCommand { get; private set; }
        /// <summary>
        /// Enabled only when the user may edit and all password fields passed validation; it is
        /// refreshed explicitly through NotifyCanExecuteChanged rather than automatically.
        /// </summary>
        public RelayCommand SpeichernCommand { get; private set; }

        #endregion
        #region Properties ViewModel

        /// <summary>
        /// The const string values match the property names and are passed to OnPropertyChanged,
        /// used as ValidProperties keys and compared in the validation method, so renaming a
        /// property means renaming its constant's value too.
        /// </summary>
        public const string KennwortMaxAnzahlZeichenPropertyName = "KennwortMaxAnzahlZeichen";
        /// <summary>
        /// Exposed for binding only; nothing in this class reads it, so the limit of 12 is applied
        /// only wherever the view uses it.
        /// </summary>
        private int _kennwortMaxAnzahlZeichen = 12;
        public int KennwortMaxAnzahlZeichen
        {
            get
            {
                return _kennwortMaxAnzahlZeichen;
            }

            set
            {
                if (_kennwortMaxAnzahlZeichen == value)
                {
                    return;
                }

                _kennwortMaxAnzahlZeichen = value;
                OnPropertyChanged(KennwortMaxAnzahlZeichenPropertyName);
            }
        }

        public const string LabelKennwortAltPropertyName = "LabelKennwortAlt";
        /// <summary>
        /// Label texts start from localized resources and are not changed anywhere in this class.
        /// </summary>
        private string _labelKennwortAlt = AOResource.TXT_AltesKennwort;
        public string LabelKennwortAlt
        {
            get
            {
                return _labelKennwortAlt;
            }

            set
            {
                if (_labelKennwortAlt == value)
                {
                    return;
                }

                _labelKennwortAlt = value;
                OnPropertyChanged(LabelKennwortAltPropertyName);
            }
        }

        public const string KennwortAltPropertyName = "KennwortAlt";
        /// <summary>
        /// Old password; starts empty and is cleared again by InitProperties on each load.
        /// </summary>
        private string _kennwortAlt = "";
        public string KennwortAlt
        {
            get
            {
                return _kennwortAlt;
            }

            set
            {
                if (_kennwortAlt == value)
                {
                    return;
                }

                _kennwortAlt = value;
                OnPropertyChanged(KennwortAltPropertyName);
            }
        }


        /// <summary>
        /// Each field has four visibility flags: its label, the masked editor, a plain-text twin
        /// and the reveal image; the mouse commands swap editor and twin, while validation switches
        /// the image.
        /// </summary>
        public const string VisibilityKennwortAltLabelPropertyName = "VisibilityKennwortAltLabel";
        private bool _visibilityKennwortAltLabel = true;
        public bool VisibilityKennwortAltLabel
        {
            get
            {
                return _visibilityKennwortAltLabel;
            }

            set
            {
                if (_visibilityKennwortAltLabel == value)
                {
                    return;
                }

                _visibilityKennwortAltLabel = value;
                OnPropertyChanged(VisibilityKennwortAltLabelPropertyName);
            }
        }

        public const string VisiblityKennwortAltPropertyName = "VisibilityKennwortAlt";
        private bool _visibilityKennwortAlt = true;
        public bool VisibilityKennwortAlt
        {
            get
            {
                return _visibilityKennwortAlt;
            }

            set
            {
                if (_visibilityKennwortAlt == value)
                {
                    return;
                }

                _visibilityKennwortAlt = value;
                OnPropertyChanged(VisiblityKennwortAltPropertyName);
            }
        }


        /// <summary>
        /// Plain-text twin of the old password, visible only while its reveal image is held down.
        /// </summary>
        public const string VisibilityKennwortAltTextPropertyName = "VisibilityKennwortAltText";
        private bool _visibilityKennwortAltText = false;
        public bool VisibilityKennwortAltText
        {
            get
            {
                return _visibilityKennwortAltText;
            }

            set
            {
                if (_visibilityKennwortAltText == value)
                {
                    return;
                }

                _visibilityKennwortAltText = value;
                OnPropertyChanged(VisibilityKennwortAltTextPropertyName);
            }
        }


        /// <summary>
        /// Reveal image for the old password, switched on by validation whenever the field holds
        /// more than whitespace.
        /// </summary>
        public const string VisibilityKennwortAltImagePropertyName = "VisibilityKennwortAltImage";
        private bool _VisibilityKennwortAltImage = false;
        public bool VisibilityKennwortAltImage
        {
            get
            {
                return _VisibilityKennwortAltImage;
            }

            set
            {
                if (_VisibilityKennwortAltImage == value)
                {
                    return;
                }

                _VisibilityKennwortAltImage = value;
                OnPropertyChanged(VisibilityKennwortAltImagePropertyName);
            }
        }


        /// <summary>
        /// Tooltip text for the reveal images, taken from a resource and not changed here.
        /// </summary>
        public const string KennwortToolTipTextPropertyName = "KennwortToolTipText";
        private string _kennwortToolTipText = AOResource.TXT_Passwort_Anzeigen;
        public string KennwortToolTipText
        {
            get
            {
                return _kennwortToolTipText;
            }

            set
            {
                if (_kennwortToolTipText == value)
                {
                    return;
                }

                _kennwortToolTipText = value;
                OnPropertyChanged(KennwortToolTipTextPropertyName);
            }
        }


        public const string LabelKennwortPropertyName = "LabelKennwort";
        private string _labelKennwort = AOResource.TXT_Passwort;
        public string LabelKennwort
        {
            get
            {
                return _labelKennwort;
            }

            set
            {
                if (_labelKennwort == value)
                {
                    return;
                }

                _labelKennwort = value;
                OnPropertyChanged(LabelKennwortPropertyName);
            }
        }

        /// <summary>
        /// New password; this exact, untrimmed value is what SpeichernExecute stores.
        /// </summary>
        public const string KennwortPropertyName = "Kennwort";
        private string _kennwort = "";
        public string Kennwort
        {
            get
            {
                return _kennwort;
            }

            set
            {
                if (_kennwort == value)
                {
                    return;
                }

                _kennwort = value;
                OnPropertyChanged(KennwortPropertyName);
            }
        }


        public const string VisibilityKennwortLabelPropertyName = "VisibilityKennwortLabel";
        private bool _visibilityKennwortLabel = true;
        public bool VisibilityKennwortLabel
        {
            get
            {
                return _visibilityKennwortLabel;
            }

            set
            {
                if (_visibilityKennwortLabel == value)
                {
                    return;
                }

                _visibilityKennwortLabel = value;
                OnPropertyChanged(VisibilityKennwortLabelPropertyName);
            }
        }

        public const string VisiblityKennwortPropertyName = "VisibilityKennwort";
        private bool _visibilityKennwort = true;
        public bool VisibilityKennwort
        {
            get
            {
                return _visibilityKennwort;
            }

            set
            {
                if (_visibilityKennwort == value)
                {
                    return;
                }

                _visibilityKennwort = value;
                OnPropertyChanged(VisiblityKennwortPropertyName);
            }
        }
        public const string VisibilityKennwortTextPropertyName = "VisibilityKennwortText";
        private bool _visibilityKennwortText = false;
        public bool VisibilityKennwortText
        {
            get
            {
                return _visibilityKennwortText;
            }

            set
            {
                if (_visibilityKennwortText == value)
                {
                    return;
                }

                _visibilityKennwortText = value;
                OnPropertyChanged(VisibilityKennwortTextPropertyName);
            }
        }

        public const string VisibilityKennwortImagePropertyName = "VisibilityKennwortImage";
        private bool _VisibilityKennwortImage = false;
        public bool VisibilityKennwortImage
        {
            get
            {
                return _VisibilityKennwortImage;
            }

            set
            {
                if (_VisibilityKennwortImage == value)
                {
                    return;
                }

                _VisibilityKennwortImage = value;
                OnPropertyChanged(VisibilityKennwortImagePropertyName);
            }
        }


        public const string LabelKennwortBestaetigenPropertyName = "LabelKennwortBestaetigen";
        private string _labelKennwortBestaetigen = AOResource.TXT_ErneutNeuesKennwort;
        public string LabelKennwortBestaetigen
        {
            get
            {
                return _labelKennwortBestaetigen;
            }

            set
            {
                if (_labelKennwortBestaetigen == value)
                {
                    return;
                }

                _labelKennwortBestaetigen = value;
                OnPropertyChanged(LabelKennwortBestaetigenPropertyName);
            }
        }

        /// <summary>
        /// Repeat of the new password; it is validated against Kennwort trimmed while typing and
        /// untrimmed on save.
        /// </summary>
        public const string KennwortBestaetigenPropertyName = "KennwortBestaetigen";
        private string _kennwortBestaetigen = "";
        public string KennwortBestaetigen
        {
            get
            {
                return _kennwortBestaetigen;
            }

            set
            {
                if (_kennwortBestaetigen == value)
                {
                    return;
                }

                _kennwortBestaetigen = value;
                OnPropertyChanged(KennwortBestaetigenPropertyName);
            }
        }


        public const string VisibilityKennwortBestaetigenLabelPropertyName = "VisibilityKennwortBestaetigenLabel";
        private bool _visibilityKennwortBestaetigenLabel = true;
        public bool VisibilityKennwortBestaetigenLabel
        {
            get
            {
                return _visibilityKennwortBestaetigenLabel;
            }

            set
            {
                if (_visibilityKennwortBestaetigenLabel == value)
                {
                    return;
                }

                _visibilityKennwortBestaetigenLabel = value;
                OnPropertyChanged(VisibilityKennwortBestaetigenLabelPropertyName);
            }
        }

        public const string VisibilityKennwortBestaetigenPropertyName = "VisibilityKennwortBestaetigen";
        private bool _visibilityKennwortBestaetigen = true;
        public bool VisibilityKennwortBestaetigen
        {
            get
            {
                return _visibilityKennwortBestaetigen;
            }

            set
            {
                if (_visibilityKennwortBestaetigen == value)
                {
                    return;
                }

                _visibilityKennwortBestaetigen = value;
                OnPropertyChanged(VisibilityKennwortBestaetigenPropertyName);
            }
        }

        public const string VisibilityKennwortBestaetigenTextPropertyName = "VisibilityKennwortBestaetigenText";
        private bool _visibilityKennwortBestaetigenText = false;
        public bool VisibilityKennwortBestaetigenText
        {
            get
            {
                return _visibilityKennwortBestaetigenText;
            }

            set
            {
                if (_visibilityKennwortBestaetigenText == value)
                {
                    return;
                }

                _visibilityKennwortBestaetigenText = value;
                OnPropertyChanged(VisibilityKennwortBestaetigenTextPropertyName);
            }
        }

        public const string VisibilityKennwortBestaetigenImagePropertyName = "VisibilityKennwortBestaetigenImage";
        private bool _visibilityKennwortBestaetigenImage = false;
        public bool VisibilityKennwortBestaetigenImage
        {
            get
            {
                return _visibilityKennwortBestaetigenImage;
            }

            set
            {
                if (_visibilityKennwortBestaetigenImage == value)
                {
                    return;
                }

                _visibilityKennwortBestaetigenImage = value;
                OnPropertyChanged(VisibilityKennwortBestaetigenImagePropertyName);
            }
        }


        /// <summary>
        /// Set by SetTitel on load and replaced with a success text after saving.
        /// </summary>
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


        /// <summary>
        /// Derived by ValidateProperties from ValidProperties; it is not reset by
        /// InitValidateDictonary, so it keeps its old value until the indexer runs again.
        /// </summary>
        public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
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


        /// <summary>
        /// True when the user's permission is view-only; SpeichernCanExecute then returns false
        /// whatever the validation state.
        /// </summary>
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


        /// <summary>
        /// Kept as the opposite of NurAnzeigen only by SetNurAnzeigen; the two setters are
        /// independent, so setting one alone breaks the pairing.
        /// </summary>
        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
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

        public const string AngemeldeterBenutzerPropertyName = "AngemeldeterBenutzer";
        /// <summary>
        /// Starts as an empty placeholder and is replaced in OnLoaded with the global logged-in
        /// user object itself.
        /// </summary>
        private AAPMOBenutzer _angemeldeterBenutzer = new AAPMOBenutzer();
        public AAPMOBenutzer AngemeldeterBenutzer
        {
            get
            {
                return _angemeldeterBenutzer;
            }

            set
            {
                if (_angemeldeterBenutzer == value)
                {
                    return;
                }

                _angemeldeterBenutzer = value;
                OnPropertyChanged(AngemeldeterBenutzerPropertyName);
            }
        }

        public const string AngemeldeterBenutzerAnmeldeNamePropertyName = "AngemeldeterBenutzerAnmeldeName";
        private string _angemeldeterBenutzerAnmeldeName = "";
        public string AngemeldeterBenutzerAnmeldeName
        {
            get
            {
                return _angemeldeterBenutzerAnmeldeName;
            }

            set
            {
                if (_angemeldeterBenutzerAnmeldeName == value)
                {
                    return;
                }

                _angemeldeterBenutzerAnmeldeName = value;
                OnPropertyChanged(AngemeldeterBenutzerAnmeldeNamePropertyName);
            }
        }


        public const string AngemeldeterBenutzerVornameNamePropertyName = "AngemeldeterBenutzerVornameName";
        private string _angemeldeterBenutzerVornameName = "";
        public string AngemeldeterBenutzerVornameName
        {
            get
            {
                return _angemeldeterBenutzerVornameName;
            }

            set
            {
                if (_angemeldeterBenutzerVornameName == value)
                {
                    return;
                }

                _angemeldeterBenutzerVornameName = value;
                OnPropertyChanged(AngemeldeterBenutzerVornameNamePropertyName);
            }
        }


        /// <summary>
        /// Shown on load by InitProperties and hidden after a successful save, together with the
        /// password fields.
        /// </summary>
        public const string VisibilityDetailPropertyName = "VisibilityDetail";
        private bool _visibilityDetail = false;
        public bool VisibilityDetail
        {
            get
            {
                return _visibilityDetail;
            }

            set
            {
                if (_visibilityDetail == value)
                {
                    return;
                }

                _visibilityDetail = value;
                OnPropertyChanged(VisibilityDetailPropertyName);
            }
        }



        public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";
        /// <summary>
        /// Read from the global user configuration when the object is built and read again in
        /// OnLoaded, so a changed setting takes effect the next time the dialog loads.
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


        #endregion
        /// <summary>
        /// Only wires the commands and seeds ValidProperties; user data, permissions and title are
        /// filled in later by OnLoaded.
        /// </summary>
        public UCBenutzerPasswortAendernViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            MouseDownKennwortAltImageCommand = new RelayCommand(MouseDownKennwortAltExecute);
            MouseUpKennwortAltImageCommand = new RelayCommand(MouseUpKennwortAltExecute);
            MouseDownKennwortImageCommand = new RelayCommand(MouseDownKennwortExecute);
            MouseUpKennwortImageCommand = new RelayCommand(MouseUpKennwortExecute);
            MouseDownKennwortBestaetigenImageCommand = new RelayCommand(MouseDownKennwortBestaetigenExecute);
            MouseUpKennwortBestaetigenImageCommand = new RelayCommand(MouseUpKennwortBestaetigenExecute);
            AbbruchCommand = new RelayCommand(AbbruchExecute, AbbruchCanExecute);
            SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
            // The dictionary must exist before InitValidateDictonary and before any indexer call,
            // because both read and write it.
            ValidProperties = new Dictionary<string, bool>();
            InitValidateDictonary();
        }

        #region Methoden ViewModel

        //**************************
        //Methoden zu den Aktionen
        //**************************

        private void OnLoaded()
        {
            // Set here and reset to false by AbbruchExecute; a successful save leaves it true.
            AALGlobal.GLDatenGeaendert = true;
            EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;

            // Takes the reference to the global user, so changes made to AngemeldeterBenutzer also
            // change the global object.
            AngemeldeterBenutzer = AALGlobal.GLAngemeldeterBenutzer;
            // Concatenation turns null parts into empty text, so a first name "X" and last name
            // "Y" give "X Y", and two null parts give a single space.
            AngemeldeterBenutzerVornameName = AngemeldeterBenutzer.AAPBEVorname + " " + AngemeldeterBenutzer.AAPBEName;
            AngemeldeterBenutzerAnmeldeName = AngemeldeterBenutzer.AAPBEBenutzer;
            // Fields are emptied before the validation map is reset to all false, so a new visit
            // starts with save disabled.
            InitProperties();
            InitValidateDictonary();
            // Shows every label and masked editor again and hides the plain-text twins and images,
            // undoing the hiding done after a previous save.
            SetVisibilityKennwortFelder(true);
            // The permission must be known before SetTitel reads NurAnzeigen.
            SetNurAnzeigen();
            SetTitel();
            // The message carries the name of the old-password editor, so the cursor starts in the
            // first field.
            SetFocusEelementUCBenutzerPasswortAendernViewModelMessage focusEelement = new SetFocusEelementUCBenutzerPasswortAendernViewModelMessage("textEditAltesPasswort");
            Messenger.Send(focusEelement);
        }

        private void AbbruchExecute()
        {
            // The dialog does not close itself; it asks the receiver of this message to unload it,
            // identified by the text in the message.
            UnLoadLockContentUCMainBenutzerViewModelMessage lockMessage = new UnLoadLockContentUCMainBenutzerViewModelMessage("unShowBenutzerPasswortAendern");
            Messenger.Send(lockMessage);
            // Reset after the message is sent, so the receiver runs while the flag is still true.
            AALGlobal.GLDatenGeaendert = false;
        }

        /// <summary>
        /// Always true, so the cancel button is never disabled.
        /// </summary>
        public bool AbbruchCanExecute()
        {
            return true;
        }

        private void SpeichernExecute()
        {
            // ValidierungEingabe resets the cursor itself before showing a message box, and it is
            // reset again at the end in every path that returns normally.
            AALGlobal.SetMouseCursorToWait();
            // Repeats the old-password check and compares the new entries untrimmed; on failure
            // nothing is written and the fields stay as they are.
            bool valid = ValidierungEingabe();
            if (valid)
            {
                // The global user gets the new password before the clone is made, so the clone
                // written to the database carries it; if the database step throws, the in-memory
                // user already holds the new password and the cursor reset below is skipped.
                AALGlobal.GLAngemeldeterBenutzer.AAPBEPasswort = Kennwort;
                // A deep clone is written, so the database context works on its own copy rather
                // than on the global user object.
                AAPMOBenutzer uBenutzer = AALGlobal.GLAngemeldeterBenutzer.DeepClone<AAPMOBenutzer>();

                using (AOApplikationContextCore db = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                {
                    // The connection is checked open before Update, and SaveChanges must follow
                    // Update for the change to be stored; the using block disposes the context
                    // afterwards.
                    AOApplikationContextCore.CheckDbConnectionOpen(db);
                    AAPDBBenutzer.Update(db, uBenutzer);
                    db.SaveChanges();
                }
                // After success the inputs are hidden but not cleared; the next OnLoaded empties
                // them.
                VisibilityDetail = false;
                SetVisibilityKennwortFelder(false);
                Titel = AOResource.ACE_BenutzerPasswortAendern_Erfolgreich_Titel;
            }
            // Runs after both the success and the validation-failure path.
            AALGlobal.SetMouseCursorToNull();
        }

        public bool SpeichernCanExecute()
        {
            // View-only permission wins over a valid form.
            if(NurAnzeigen == true)
            {
                return false;
            }

            return AllPropertiesValid;
        }

        //**************************
        //Methoden zu den Images
        //**************************
        private void MouseDownKennwortAltExecute()
        {
            // With an empty field nothing is swapped, so pressing the image on an empty field has
            // no effect.
            if( !string.IsNullOrEmpty(KennwortAlt))
            {
                VisibilityKennwortAlt = false;
                VisibilityKennwortAltText = true;
            }
        }
        /// <summary>
        /// Mirrors the mouse-down case, but checks the current text again; if the field was emptied
        /// while held, the plain-text twin stays visible until the next load or save.
        /// </summary>
        private void MouseUpKennwortAltExecute()
        {
            if (!string.IsNullOrEmpty(KennwortAlt))
            {
                VisibilityKennwortAlt = true;
                VisibilityKennwortAltText = false;
            }
        }

        private void MouseDownKennwortExecute()
        {
            if (!string.IsNullOrEmpty(Kennwort))
            {
                VisibilityKennwort = false;
                VisibilityKennwortText = true;
            }
        }
        private void MouseUpKennwortExecute()
        {
            if (!string.IsNullOrEmpty(Kennwort))
            {
                VisibilityKennwort = true;
                VisibilityKennwortText = false;
            }
        }

        private void MouseDownKennwortBestaetigenExecute()
        {
            if (!string.IsNullOrEmpty(KennwortBestaetigen))
            {
                VisibilityKennwortBestaetigen = false;
                VisibilityKennwortBestaetigenText = true;
            }
        }
        private void MouseUpKennwortBestaetigenExecute()
        {
            if (!string.IsNullOrEmpty(KennwortBestaetigen))
            {
                VisibilityKennwortBestaetigen = true;
                VisibilityKennwortBestaetigenText = false;
            }
        }

        //**************************
        //Methode die den NurAnzeigen setzt
        //**************************
        private void SetNurAnzeigen()
        {
            // Starts from editable and switches to view-only only for the one matching permission
            // code; any other code leaves editing allowed.
            NurAnzeigen = false;
            NurAnzeigenInvers = true;
            // Reads Value of the user's nullable security group id, so a user without a group
            // makes this throw InvalidOperationException.
            AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode berechtigung = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 10, 100000, 100030);
            if (berechtigung == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen)
            {
                NurAnzeigen = true;
                NurAnzeigenInvers = false;
            }
            // Needed because NurAnzeigen changes the result of SpeichernCanExecute and the command
            // does not track it by itself.
            SpeichernCommand.NotifyCanExecuteChanged();
        }

        /// <summary>
        /// Both branches assign the same resource text, so the title after loading is the same for
        /// view-only and editable users.
        /// </summary>
        private void SetTitel()
        {
            if (NurAnzeigen == true)
            {
                Titel = AOResource.ACE_BenutzerPasswortAendern_Titel;
                return;
            }

            Titel = AOResource.ACE_BenutzerPasswortAendern_Titel;
        }

        /// <summary>
        /// Each setter raises PropertyChanged only if the value actually changes, so fields that
        /// were already empty are not re-validated here.
        /// </summary>
        private void InitProperties()
        {
            KennwortAlt = "";
            Kennwort = "";
            KennwortBestaetigen = "";
            VisibilityDetail = true;
        }

        /// <summary>
        /// Keeps exactly the three password fields as keys, all failing; keys added later by the
        /// indexer for other names are removed by the Clear.
        /// </summary>
        private void InitValidateDictonary()
        {
            // Clear comes before Add because Add throws on a key that already exists, which would
            // happen on the second load.
            ValidProperties.Clear();
            ValidProperties.Add(KennwortAltPropertyName, false);
            ValidProperties.Add(KennwortPropertyName, false);
            ValidProperties.Add(KennwortBestaetigenPropertyName, false);
        }

        /// <summary>
        /// Final check run only on save; unlike the indexer it shows a message box and moves focus
        /// instead of returning an error text, and it returns false at the first failure.
        /// </summary>
        private bool ValidierungEingabe()
        {
            bool ret = false;

            // The old password is checked against the stored login again, even if the indexer
            // already accepted it while typing.
            bool pwCheck = AAPDBBenutzer.CheckLogin(AALGlobal.GLAngemeldeterBenutzer.AAPBEBenutzer, KennwortAlt);
            if (pwCheck == false)
            {
                // The wait cursor set by SpeichernExecute is reset before the modal box so the
                // user can interact with it.
                AALGlobal.SetMouseCursorToNull();
                WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Login_PasswortAendern_AltesPasswort_Fehler_Text, AOResource.MSG_Box_Login_Fehler_Titel, MessageBoxButton.OK, MessageBoxImage.Warning);
                SetFocusEelementUCBenutzerPasswortAendernViewModelMessage focusEelement = new SetFocusEelementUCBenutzerPasswortAendernViewModelMessage("textEditAltesPasswort");
                Messenger.Send(focusEelement);
                return ret;
            }

            // The comparison uses the untrimmed values, the same Kennwort that gets saved.
            // Leading or trailing spaces must match in both fields and are kept in the stored password.
            if (Kennwort != KennwortBestaetigen)
            {
                AALGlobal.SetMouseCursorToNull();
                WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Login_PasswortAendern_ErneutPasswort_Fehler_Text, AOResource.MSG_Box_Login_Fehler_Titel, MessageBoxButton.OK, MessageBoxImage.Warning);
                // Focus goes to the new-password editor, not the repeat field, so the user
                // re-enters both values.
                SetFocusEelementUCBenutzerPasswortAendernViewModelMessage focusEelement = new SetFocusEelementUCBenutzerPasswortAendernViewModelMessage("textEditNeuesPasswort");
                Messenger.Send(focusEelement);
                return ret;
            }

            // Reached only when the old password matches the login and both new entries are
            // identical character for character.
            ret = true;
            return ret;
        }

        /// <summary>
        /// Stops at the first false entry; if the dictionary were empty, AllPropertiesValid would
        /// become true.
        /// </summary>
        private void ValidateProperties()
        {
            foreach (bool valid in ValidProperties.Values)
            {
                if (!valid)
                {
                    AllPropertiesValid = false;
                    return;
                }
            }
            AllPropertiesValid = true;
        }


        /// <summary>
        /// The plain-text twins and reveal images are always hidden here whatever pVisibility is;
        /// only labels and masked editors follow the argument.
        /// </summary>
        private void SetVisibilityKennwortFelder(bool pVisibility)
        {
            VisibilityKennwortAltLabel = pVisibility;
            VisibilityKennwortAlt = pVisibility;
            // Resets any reveal that was still active, so the form does not show a plain password
            // when it reappears.
            VisibilityKennwortAltText = false;
            VisibilityKennwortAltImage = false;

            VisibilityKennwortLabel = pVisibility;
            VisibilityKennwort = pVisibility;
            VisibilityKennwortText = false;
            VisibilityKennwortImage = false;


            VisibilityKennwortBestaetigenLabel = pVisibility;
            VisibilityKennwortBestaetigen = pVisibility;
            VisibilityKennwortBestaetigenText = false;
            VisibilityKennwortBestaetigenImage = false;

        }
        #endregion

        #region IDataErrorInfo Madders

        /// <summary>
        /// Returns null or empty for a valid value and an error text otherwise; names other than
        /// the three password fields fall through and return null, so they count as valid.
        /// </summary>
        public string ValidationBenutzerPasswortAendern(string name)
        {
            string validationResult = null;

            if (name == KennwortAltPropertyName)
            {
                // The reveal image is shown only when the field holds more than whitespace; this
                // visibility is a side effect of validation.
                VisibilityKennwortAltImage = false;
                if (string.IsNullOrWhiteSpace(_kennwortAlt) == false)
                {
                    VisibilityKennwortAltImage = true;
                }

                // The format check from AOUValidate runs first; an empty result means the format
                // is acceptable.
                validationResult = AOUValidate.ValidateKennwort(_kennwortAlt);
                if (string.IsNullOrEmpty(validationResult))
                {
                    // Only a correctly formatted value is tested against the login, so every
                    // indexer query for this field with a valid format checks the database login
                    // once more.
                    bool pwCheck = AAPDBBenutzer.CheckLogin(AALGlobal.GLAngemeldeterBenutzer.AAPBEBenutzer, _kennwortAlt);
                    if (pwCheck == false)
                    {
                        // Returned directly, so this text replaces the empty result of the format
                        // check.
                        return AOResource.MSG_Box_Login_PasswortAendern_AltesPasswort_Fehler_Text;
                    }
                }
            }

            if (name == KennwortPropertyName)
            {
                VisibilityKennwortImage = false;
                if (string.IsNullOrWhiteSpace(_kennwort) == false)
                {
                    VisibilityKennwortImage = true;
                }

                // Checks the new password's format on its own; matching with the repeat field is
                // left to the repeat field's validation.
                validationResult = AOUValidate.ValidateKennwort(_kennwort);
                if (string.IsNullOrEmpty(validationResult))
                {
                    // Raising PropertyChanged for the repeat field makes WPF query the indexer for
                    // it again, so a mismatch message there updates when the new password changes;
                    // it is skipped while the repeat field is blank.
                    if (string.IsNullOrWhiteSpace(_kennwortBestaetigen) == false)
                    {
                        OnPropertyChanged(KennwortBestaetigenPropertyName);
                    }
                }
            }

            if (name == KennwortBestaetigenPropertyName)
            {
                // Same image rule as the other two fields: non-whitespace content shows the reveal
                // image.
                VisibilityKennwortBestaetigenImage = false;
                if (string.IsNullOrWhiteSpace(_kennwortBestaetigen) == false)
                {
                    VisibilityKennwortBestaetigenImage = true;
                }

                validationResult = AOUValidate.ValidateKennwort(_kennwortBestaetigen);
                if (string.IsNullOrEmpty(validationResult))
                {
                    // The mismatch is only reported once the new password holds more than
                    // whitespace, and both sides are trimmed first. For example "abc " and "abc"
                    // count as equal here, while ValidierungEingabe compares them exactly at save time.
                    if ((string.IsNullOrWhiteSpace(_kennwort) == false) && (string.Equals(_kennwort.Trim(), _kennwortBestaetigen.Trim()) == false))
                    {
                        return AOResource.MSG_Box_Login_PasswortAendern_ErneutPasswort_Fehler_Text;
                    }
                }
            }
            // For names other than the three fields this is still null.
            return validationResult;
        }


        /// <summary>
        /// No form-wide error text is reported; all errors are given per property through the
        /// indexer.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Each query validates the property, stores the outcome, recomputes AllPropertiesValid and
        /// refreshes the save command, so every validation pass by WPF can enable or disable
        /// saving.
        /// </summary>
        public string this[string name]
        {
            get
            {
                string validationResult = null;
                validationResult = ValidationBenutzerPasswortAendern(name);
                // The dictionary's indexer adds a key that does not exist yet, so any property
                // name WPF queries gets an entry; non-password names always store true.
                ValidProperties[name] = string.IsNullOrEmpty(validationResult) ? true : false;
                // Must follow the store so AllPropertiesValid reflects the value just checked.
                ValidateProperties();
                // Called on every query so the save button follows AllPropertiesValid without
                // waiting for a command requery.
                SpeichernCommand.NotifyCanExecuteChanged();
                return validationResult;
            }
        }


        #endregion

        #region IAOCleanup Madders

        /// <summary>
        /// Ends messenger use for this instance when the dialog is disposed of, so later messages
        /// no longer reach it.
        /// </summary>
        public void AOCleanup()
        {
            Messenger.UnregisterAll(this);
            // Runs ObservableRecipient's deactivation hook after the explicit unregister.
            OnDeactivated();
        }

        #endregion
    }
}
