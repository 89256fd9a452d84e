/*
 * Drives the access-control page of an initialisation wizard. The user picks an access mode from a
 * list and, depending on that mode, enters a login name and a password twice. Choosing a mode
 * through SelectedApplikationsZugriffsArt switches the visibility flags of the name and password
 * controls, sets the help text, and re-raises change notifications for both password fields so
 * that a bound view asks the IDataErrorInfo indexer to validate them again. Each indexer call
 * validates one property, stores the outcome in ValidProperties, recomputes AllPropertiesValid
 * over all stored outcomes and sets CanFinish from it. Mouse-down and mouse-up commands on the
 * password images swap between the masked and the plain-text flags, and OnChangedSprachEinstellung
 * reloads all language-dependent texts.
 */
using GalneLor.Center;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.Input;
using System.Collections.Generic;
using System.ComponentModel;

namespace GalneLor.BelnoLor.ViewModel
{
    /// <summary>
    /// Header, Description, ShowNext, ShowFinish, NullText, AllPropertiesValid, CanFinish,
    /// MErstesMalLaden and OnPropertyChanged are not declared here and come from the base class;
    /// every property change below is announced through OnPropertyChanged using the name constants.
    /// </summary>
    public class UCInitialisierungsWizardZugriffskontrolleViewModel : WizardSeiteBaseInitialisierungsWizard, IDataErrorInfo
    {
        #region Member
        /// <summary>
        /// Maps a property name to whether its last validation returned no message;
        /// ValidateProperties treats any false entry as the page being incomplete.
        /// InitValidateDictonary seeds it with three names set to false, and the indexer writes
        /// whatever name it is asked about, so a name outside those three that a binding validates
        /// becomes an extra entry as well.
        /// </summary>
        private Dictionary<string, bool> ValidProperties;

        /// <summary>
        /// Each constant holds the string passed to OnPropertyChanged for its property, so
        /// notifications and the name comparisons in ValidationZugriffskontrolleDetail use the same
        /// values.
        /// </summary>
        public const string KennwortMaxAnzahlZeichenPropertyName = "KennwortMaxAnzahlZeichen";
        /// <summary>
        /// Starts at 12; this class only exposes the value through its property and does not change
        /// it itself.
        /// </summary>
        private int _kennwortMaxAnzahlZeichen = 12;

        public const string KennwortToolTipTextPropertyName = "KennwortToolTipText";
        /// <summary>
        /// Label and tooltip texts start from the current resource strings and are read again by
        /// OnChangedSprachEinstellung after a language switch.
        /// </summary>
        private string _kennwortToolTipText = Resources.Resources.AOResource.TXT_Passwort_Anzeigen;

        public const string LabelKennwortPropertyName = "LabelKennwort";
        private string _labelKennwort = Resources.Resources.AOResource.TXT_Passwort;

        public const string KennwortPropertyName = "Kennwort";
        private string _kennwort = "";

        public const string VisibilityKennwortLabelPropertyName = "VisibilityKennwortLabel";
        /// <summary>
        /// All visibility flags start false; a control becomes visible only after a mode is
        /// selected and SetVisibilityZugriffsVerwaltungFelder turns on what that mode needs.
        /// </summary>
        private bool _visibilityKennwortLabel = false;

        public const string VisiblityKennwortPropertyName = "VisibilityKennwort";
        private bool _visibilityKennwort = false;

        public const string VisibilityKennwortTextPropertyName = "VisibilityKennwortText";
        private bool _visibilityKennwortText = false;

        public const string VisibilityKennwortImagePropertyName = "VisibilityKennwortImage";
        private bool _VisibilityKennwortImage = false;

        public const string LabelKennwortBestaetigenPropertyName = "LabelKennwortBestaetigen";
        private string _labelKennwortBestaetigen = Resources.Resources.AOResource.TXT_ErneutNeuesKennwort;

        public const string KennwortBestaetigenPropertyName = "KennwortBestaetigen";
        private string _kennwortBestaetigen = "";

        public const string VisibilityKennwortBestaetigenLabelPropertyName = "VisibilityKennwortBestaetigenLabel";
        private bool _visibilityKennwortBestaetigenLabel = false;

        public const string VisibilityKennwortBestaetigenPropertyName = "VisibilityKennwortBestaetigen";
        private bool _visibilityKennwortBestaetigen = false;

        public const string VisibilityKennwortBestaetigenTextPropertyName = "VisibilityKennwortBestaetigenText";
        private bool _visibilityKennwortBestaetigenText = false;

        public const string VisibilityKennwortBestaetigenImagePropertyName = "VisibilityKennwortBestaetigenImage";
        private bool _visibilityKennwortBestaetigenImage = false;

        public const string LabelAnmeldenamePropertyName = "LabelAnmeldename";
        private string _labelAnmeldename = Resources.Resources.AOResource.TXT_Anmeldename;

        public const string AnmeldenamePropertyName = "Anmeldename";
        /// <summary>
        /// The login name starts as ADMIN and is not checked by the validation in this class.
        /// </summary>
        private string _anmeldename = "ADMIN";

        public const string VisibilityAnmeldenamePropertyName = "VisibilityAnmeldename";
        private bool _visibilityAnmeldename = false;

        public const string ApplikationsZugriffsArtPropertyName = "ApplikationsZugriffsArt";
        /// <summary>
        /// Zero is rejected by the validation of this property with the must-choose message; any
        /// other value passes that check.
        /// </summary>
        private int _applikationsZugriffsArt = 0;

        public const string ListApplikationsZugriffsArtPropertyName = "ListApplikationsZugriffsArt";
        private List<AALApplikationsZugriffsArt> _listApplikationsZugriffsArt = new List<AALApplikationsZugriffsArt>();

        public const string SelectedApplikationsZugriffsArtPropertyName = "SelectedApplikationsZugriffsArt";
        /// <summary>
        /// Null until a mode is chosen; while null, both password checks are skipped and
        /// SetHilfeText leaves the help text unchanged.
        /// </summary>
        private AALApplikationsZugriffsArt _selectedApplikationsZugriffsArt;

        public const string LabelHilfeTextPropertyName = "LabelHilfeText";
        private string _labelHilfeText = "";

        public const string LabelApplikationsZugriffsArtPropertyName = "LabelApplikationsZugriffsArt";
        private string _labelApplikationsZugriffsArt = Resources.Resources.AOResource.ACE_InitialisierungsWizard_SchrittZugriffsverwaltung_Label_ZugriffsArt;

        public const string VisibilityHilfeTextPropertyName = "VisibilityHilfeText";
        private bool _visibilityHilfeText = false;

        #endregion

        #region Construktor
        /// <summary>
        /// The commands are created first, then the mode list is loaded, then ValidProperties is
        /// created and seeded. The seeding must happen before the indexer runs, because the indexer
        /// writes into the dictionary and ValidateProperties iterates it; the three false entries
        /// keep CanFinish false until each of those names has validated successfully.
        /// </summary>
        public UCInitialisierungsWizardZugriffskontrolleViewModel()
        {
            LoadedCommand = new RelayCommand(() => OnLoaded());
            MouseDownKennwortImageCommand = new RelayCommand(() => MouseDownKennwortExecute());
            MouseUpKennwortImageCommand = new RelayCommand(() => MouseUpKennwortExecute());
            MouseDownKennwortBestaetigenImageCommand = new RelayCommand(() => MouseDownKennwortBestaetigenExecute());
            MouseUpKennwortBestaetigenImageCommand = new RelayCommand(() => MouseUpKennwortBestaetigenExecute());
            ListApplikationsZugriffsArt = AALApplikationsZugriffsArt.GetListApplikationsZugriffsArt();
            ValidProperties = new Dictionary<string, bool>();
            InitValidateDictonary();
        }
        #endregion

        #region Property Viewmodel
        public WIInitialisierungsWizardViewModel ParentViewModel { get; set; }
        #endregion

        #region Propertys Commands
        /// <summary>
        /// Each command is bound by the view and forwards to a private handler below; none has a
        /// CanExecute condition, so they can always run.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand MouseDownKennwortImageCommand { get; private set; }
        public RelayCommand MouseUpKennwortImageCommand { get; private set; }
        public RelayCommand MouseDownKennwortBestaetigenImageCommand { get; private set; }
        public RelayCommand MouseUpKennwortBestaetigenImageCommand { get; private set; }
        #endregion

        #region Properties
        public int KennwortMaxAnzahlZeichen
        {
            get
            {
                return _kennwortMaxAnzahlZeichen;
            }
            set
            {
                // Like every setter in this class, it returns early on an equal value, so a no-op
                // assignment raises no change notification and so no re-validation by the view.
                if (_kennwortMaxAnzahlZeichen == value)
                {
                    return;
                }

                _kennwortMaxAnzahlZeichen = value;
                OnPropertyChanged(KennwortMaxAnzahlZeichenPropertyName);
            }
        }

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
        /// The setter does not validate; the check runs when the view queries the indexer after the
        /// change notification.
        /// </summary>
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

        public string LabelAnmeldename
        {
            get
            {
                return _labelAnmeldename;
            }
            set
            {
                if (_labelAnmeldename == value)
                {
                    return;
                }

                _labelAnmeldename = value;
                OnPropertyChanged(LabelAnmeldenamePropertyName);
            }
        }

        public string Anmeldename
        {
            get
            {
                return _anmeldename;
            }
            set
            {
                if (_anmeldename == value)
                {
                    return;
                }

                _anmeldename = value;
                OnPropertyChanged(AnmeldenamePropertyName);
            }
        }

        public bool VisibilityAnmeldename
        {
            get
            {
                return _visibilityAnmeldename;
            }
            set
            {
                if (_visibilityAnmeldename == value)
                {
                    return;
                }

                _visibilityAnmeldename = value;
                OnPropertyChanged(VisibilityAnmeldenamePropertyName);
            }
        }

        /// <summary>
        /// Validated through the indexer under its own name; the SelectedApplikationsZugriffsArt
        /// setter neither reads nor writes this value.
        /// </summary>
        public int ApplikationsZugriffsArt
        {
            get
            {
                return _applikationsZugriffsArt;
            }
            set
            {
                if (_applikationsZugriffsArt == value)
                {
                    return;
                }

                _applikationsZugriffsArt = value;
                OnPropertyChanged(ApplikationsZugriffsArtPropertyName);
            }
        }

        /// <summary>
        /// Replacing the list notifies the view; the current selection is not touched here.
        /// </summary>
        public List<AALApplikationsZugriffsArt> ListApplikationsZugriffsArt
        {
            get
            {
                return _listApplikationsZugriffsArt;
            }
            set
            {
                if (_listApplikationsZugriffsArt == value)
                {
                    return;
                }

                _listApplikationsZugriffsArt = value;
                OnPropertyChanged(ListApplikationsZugriffsArtPropertyName);
            }
        }

        public AALApplikationsZugriffsArt SelectedApplikationsZugriffsArt
        {
            get
            {
                return _selectedApplikationsZugriffsArt;
            }
            set
            {
                if (_selectedApplikationsZugriffsArt == value)
                {
                    return;
                }

                _selectedApplikationsZugriffsArt = value;
                OnPropertyChanged(SelectedApplikationsZugriffsArtPropertyName); // BoundPropert
                // Re-raising both password names makes a bound view query the indexer again, so
                // their errors follow the new mode. Example: after switching to
                // ohne_kennwort_und_benutzer both checks are skipped, return null and are recorded
                // as valid.
                OnPropertyChanged(KennwortPropertyName); // für Validierung
                OnPropertyChanged(KennwortBestaetigenPropertyName); // für Validierung

                // Visibility is set before the help text; both read the selection stored just
                // above.
                SetVisibilityZugriffsVerwaltungFelder();
                SetHilfeText();
            }
        }

        public string LabelHilfeText
        {
            get
            {
                return _labelHilfeText;
            }
            set
            {
                if (_labelHilfeText == value)
                {
                    return;
                }

                _labelHilfeText = value;
                OnPropertyChanged(LabelHilfeTextPropertyName);
            }
        }

        public string LabelApplikationsZugriffsArt
        {
            get
            {
                return _labelApplikationsZugriffsArt;
            }
            set
            {
                if (_labelApplikationsZugriffsArt == value)
                {
                    return;
                }

                _labelApplikationsZugriffsArt = value;
                OnPropertyChanged(LabelApplikationsZugriffsArtPropertyName);
            }
        }

        public bool VisibilityHilfeText
        {
            get
            {
                return _visibilityHilfeText;
            }
            set
            {
                if (_visibilityHilfeText == value)
                {
                    return;
                }

                _visibilityHilfeText = value;
                OnPropertyChanged(VisibilityHilfeTextPropertyName);
            }
        }
        #endregion

        #region Methods
        private void OnLoaded()
        {
            // Runs on every load, but sets header, description and buttons only the first time,
            // guarded by MErstesMalLaden, so returning to the page does not reset them.
            if (MErstesMalLaden == false)
            {
                Header = Resources.Resources.AOResource.TXT_InitialisierungsWizrad_Zugriffskontrolle_Titel;
                Description = Resources.Resources.AOResource.TXT_InitialisierungsWizrad_Zugriffskontrolle_Beschreibung;
                MErstesMalLaden = true;

                // With ShowNext false and ShowFinish true this page offers Finish instead of Next;
                // whether Finish is enabled is decided by CanFinish in the indexer.
                ShowNext = false;
                ShowFinish = true;
            }
        }

        private void MouseDownKennwortExecute()
        {
            // Pressing the password image turns the masked flag off and the plain-text flag on;
            // with an empty password nothing changes, so the masked field stays.
            if (!string.IsNullOrEmpty(Kennwort))
            {
                VisibilityKennwort = false;
                VisibilityKennwortText = true;
            }
        }

        private void MouseUpKennwortExecute()
        {
            // Releasing restores the masked flag; together with the press handler the password is
            // shown only while the image is held down.
            if (!string.IsNullOrEmpty(Kennwort))
            {
                VisibilityKennwort = true;
                VisibilityKennwortText = false;
            }
        }

        private void MouseDownKennwortBestaetigenExecute()
        {
            // Same press behaviour as for the first password, applied to the confirmation field
            // and its own flags.
            if (!string.IsNullOrEmpty(KennwortBestaetigen))
            {
                VisibilityKennwortBestaetigen = false;
                VisibilityKennwortBestaetigenText = true;
            }
        }

        private void MouseUpKennwortBestaetigenExecute()
        {
            // Restores the masked confirmation field on release, mirroring MouseUpKennwortExecute.
            if (!string.IsNullOrEmpty(KennwortBestaetigen))
            {
                VisibilityKennwortBestaetigen = true;
                VisibilityKennwortBestaetigenText = false;
            }
        }

        /// <summary>
        /// Picks the help text by mode ID: empty for ohne_kennwort_und_benutzer, the password text
        /// for ohne_benutzer and the user-management text for benutzer_kennwort. A null selection
        /// or an ID outside these three leaves LabelHilfeText as it was.
        /// </summary>
        private void SetHilfeText()
        {
            if (SelectedApplikationsZugriffsArt != null)
            {
                switch (SelectedApplikationsZugriffsArt.ID)
                {
                    case (int)AALApplikationsZugriffsArt.AALApplikationsZugriffsArtEnum.ohne_kennwort_und_benutzer:
                        LabelHilfeText = "";
                        break;
                    case (int)AALApplikationsZugriffsArt.AALApplikationsZugriffsArtEnum.ohne_benutzer:
                        LabelHilfeText = Resources.Resources.AOResource.ACE_InitialisierungsWizard_SchrittZugriffsverwaltung_Label_Hilfetext_Kennwort;
                        break;
                    case (int)AALApplikationsZugriffsArt.AALApplikationsZugriffsArtEnum.benutzer_kennwort:
                        {
                            LabelHilfeText = Resources.Resources.AOResource.ACE_InitialisierungsWizard_SchrittZugriffsverwaltung_Label_Hilfetext_Benutzerverwaltung;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Hides all password and help controls first, so each case only has to turn on what its
        /// mode needs. For a null selection or an unknown ID everything stays hidden except the
        /// login name, because VisibilityAnmeldename is not part of this reset and keeps its last
        /// value.
        /// </summary>
        private void SetVisibilityZugriffsVerwaltungFelder()
        {
            // initialisieren
            VisibilityKennwortLabel = false;
            VisibilityKennwort = false;
            VisibilityKennwortText = false;
            VisibilityKennwortImage = false;

            VisibilityKennwortBestaetigenLabel = false;
            VisibilityKennwortBestaetigen = false;
            VisibilityKennwortBestaetigenText = false;
            VisibilityKennwortBestaetigenImage = false;

            VisibilityHilfeText = false;

            if (SelectedApplikationsZugriffsArt != null)
            {
                switch (SelectedApplikationsZugriffsArt.ID)
                {
                    case (int)AALApplikationsZugriffsArt.AALApplikationsZugriffsArtEnum.ohne_kennwort_und_benutzer:
                        {

                            // Repeats the reset and also hides the login name, so in this mode
                            // every field this class controls is hidden.
                            VisibilityHilfeText = false;

                            VisibilityAnmeldename = false;

                            VisibilityKennwortLabel = false;
                            VisibilityKennwort = false;
                            VisibilityKennwortText = false;
                            VisibilityKennwortImage = false;

                            VisibilityKennwortBestaetigenLabel = false;
                            VisibilityKennwortBestaetigen = false;
                            VisibilityKennwortBestaetigenText = false;
                            VisibilityKennwortBestaetigenImage = false;
                        }
                        break;
                    case (int)AALApplikationsZugriffsArt.AALApplikationsZugriffsArtEnum.ohne_benutzer:
                        {
                            // Shows the help text, both password fields in masked form and their
                            // images, but no login name.
                            VisibilityHilfeText = true;

                            VisibilityAnmeldename = false;

                            VisibilityKennwortLabel = true;
                            VisibilityKennwort = true;
                            // The plain-text flags start false so each password field opens
                            // masked; only the press handlers switch them.
                            VisibilityKennwortText = false;
                            VisibilityKennwortImage = true;

                            VisibilityKennwortBestaetigenLabel = true;
                            VisibilityKennwortBestaetigen = true;
                            VisibilityKennwortBestaetigenText = false;
                            VisibilityKennwortBestaetigenImage = true;
                        }
                        break;
                    case (int)AALApplikationsZugriffsArt.AALApplikationsZugriffsArtEnum.benutzer_kennwort:
                        {
                            // Same layout as ohne_benutzer, plus the login name.
                            VisibilityHilfeText = true;

                            VisibilityAnmeldename = true;

                            VisibilityKennwortLabel = true;
                            VisibilityKennwort = true;
                            VisibilityKennwortText = false;
                            VisibilityKennwortImage = true;

                            VisibilityKennwortBestaetigenLabel = true;
                            VisibilityKennwortBestaetigen = true;
                            VisibilityKennwortBestaetigenText = false;
                            VisibilityKennwortBestaetigenImage = true;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Called from outside after a language change. Reloads every resource-based text,
        /// including the inherited Header, Description and NullText, and reloads the mode list the
        /// same way the constructor does. SetHilfeText runs again because the help text is a
        /// resource string chosen by the current selection; visibility is not recomputed since it
        /// does not depend on language, and the selection is not reassigned.
        /// </summary>
        public void OnChangedSprachEinstellung()
        {
            Header = Resources.Resources.AOResource.TXT_InitialisierungsWizrad_Zugriffskontrolle_Titel;
            Description = Resources.Resources.AOResource.TXT_InitialisierungsWizrad_Zugriffskontrolle_Beschreibung;
            ListApplikationsZugriffsArt = AALApplikationsZugriffsArt.GetListApplikationsZugriffsArt();
            LabelApplikationsZugriffsArt = Resources.Resources.AOResource.ACE_InitialisierungsWizard_SchrittZugriffsverwaltung_Label_ZugriffsArt;
            LabelAnmeldename = Resources.Resources.AOResource.TXT_Anmeldename;
            LabelKennwort = Resources.Resources.AOResource.TXT_Passwort;
            LabelKennwortBestaetigen = Resources.Resources.AOResource.TXT_ErneutNeuesKennwort;
            KennwortToolTipText = Resources.Resources.AOResource.TXT_Passwort_Anzeigen;
            NullText = Resources.Resources.AOResource.TXT_Pflichtfeld;
            SetHilfeText();
        }

        /// <summary>
        /// Clear comes first so the method can run again without Add throwing on a key that already
        /// exists.
        /// </summary>
        private void InitValidateDictonary()
        {
            ValidProperties.Clear();

            ValidProperties.Add(ApplikationsZugriffsArtPropertyName, false);
            ValidProperties.Add(KennwortPropertyName, false);
            ValidProperties.Add(KennwortBestaetigenPropertyName, false);
        }

        /// <summary>
        /// Sets AllPropertiesValid to false at the first false entry and to true only when no entry
        /// is false; an empty dictionary would therefore count as valid.
        /// </summary>
        private void ValidateProperties()
        {
            foreach (bool validPropertie in ValidProperties.Values)
            {
                if (validPropertie == false)
                {
                    AllPropertiesValid = false;
                    return;
                }
            }
            AllPropertiesValid = true;
        }

        /// <summary>
        /// Returns the error message for one property name, or null when it is valid; the indexer
        /// treats null and empty alike. Several branches also change visibility flags or field
        /// values, so the method acts as part of validation and not as a pure query.
        /// </summary>
        public string ValidationZugriffskontrolleDetail(string name)
        {
            string? retVal = null;

            if (name == ApplikationsZugriffsArtPropertyName)
            {
                // Validating the mode clears both password fields. Each clear raises a change
                // notification when the field held text, and that notification lets the view
                // validate the passwords again.
                Kennwort = "";
                KennwortBestaetigen = "";

                // Zero means no mode was chosen, and the must-choose message is returned at once.
                // For any other value the method falls through, and retVal stays null because the
                // later branches test other names.
                if (_applikationsZugriffsArt == 0)
                {
                    return Resources.Resources.AOResource.VAL_InitialisierungsWizard_ApplikationsZugriffsArt_Muss;
                }
            }

            // Skipped when no mode is selected or the mode is ohne_kennwort_und_benutzer, so the
            // password then counts as valid whatever it contains.
            if (name == KennwortPropertyName && SelectedApplikationsZugriffsArt != null && SelectedApplikationsZugriffsArt.ID != (int)AALApplikationsZugriffsArt.AALApplikationsZugriffsArtEnum.ohne_kennwort_und_benutzer)
            {
                // The image flag follows the content: it is hidden for an empty or whitespace-only
                // password and shown otherwise, so the reveal image appears only when there is
                // something to reveal.
                VisibilityKennwortImage = false;

                if (!string.IsNullOrWhiteSpace(_kennwort))
                {
                    VisibilityKennwortImage = true;
                }

                // AOUValidate.ValidateKennwort decides the password rules, and its message is
                // passed on unchanged.
                retVal = AOUValidate.ValidateKennwort(_kennwort);

                // When the password passes and a confirmation is already typed, the confirmation
                // is announced again so the view rechecks the match. Example: confirmation abc was
                // flagged against password abcd; changing the password to abc reaches this line,
                // and the confirmation error clears if abc passes ValidateKennwort.
                if (string.IsNullOrEmpty(retVal) && !string.IsNullOrWhiteSpace(_kennwortBestaetigen))
                {
                    OnPropertyChanged(KennwortBestaetigenPropertyName);
                }
            }

            // Same skip rule as the password branch: no selection or ohne_kennwort_und_benutzer
            // leaves retVal null.
            if (name == KennwortBestaetigenPropertyName && SelectedApplikationsZugriffsArt != null && SelectedApplikationsZugriffsArt.ID != (int)AALApplikationsZugriffsArt.AALApplikationsZugriffsArtEnum.ohne_kennwort_und_benutzer)
            {
                // Same content-driven image flag as for the first password, applied to the
                // confirmation field.
                VisibilityKennwortBestaetigenImage = false;

                if (!string.IsNullOrWhiteSpace(_kennwortBestaetigen))
                {
                    VisibilityKennwortBestaetigenImage = true;
                }

                retVal = AOUValidate.ValidateKennwort(_kennwortBestaetigen);

                // The match check runs only after the confirmation passes its own rules and a
                // non-blank password exists. It compares trimmed values, so " abc" and "abc"
                // match, and a mismatch returns its own message instead of the null retVal.
                if (string.IsNullOrEmpty(retVal) && !string.IsNullOrWhiteSpace(_kennwort) && !string.Equals(_kennwort.Trim(), _kennwortBestaetigen.Trim()))
                {
                    return Resources.Resources.AOResource.MSG_Box_Login_PasswortAendern_ErneutPasswort_Fehler_Text;
                }
            }

            return retVal;
        }
        #endregion

        #region IErrorInfo Member
        /// <summary>
        /// No object-level error is reported; all messages come per property from the indexer.
        /// </summary>
        public string Error { get { return null; } }
        /// <summary>
        /// Called by a bound view for each property it validates. Example: mode ohne_benutzer with
        /// a non-zero ApplikationsZugriffsArt, a valid password and a mismatching confirmation
        /// records true, true and false, so CanFinish stays false until the confirmation matches.
        /// </summary>
        public string this[string name]
        {
            get
            {
                string? retVal = null;

                retVal = ValidationZugriffskontrolleDetail(name);

                // Indexer assignment adds the name as a new key if it is not in the dictionary
                // yet, so any validated name takes part in the overall result.
                ValidProperties[name] = string.IsNullOrEmpty(retVal) ? true : false;
                ValidateProperties();

                // CanFinish is set on every indexer call, so it follows whichever property was
                // validated most recently together with all earlier stored outcomes.
                if (AllPropertiesValid)
                    CanFinish = true;
                else
                    CanFinish = false;

                return retVal;
            }
        }
        #endregion

    }
}
