/*
 * Drives the database-system page of an initialisation wizard. The user picks a database type from
 * a list, and the page shows only the fields that type needs, fills its labels from localized
 * resources and validates each bound field through IDataErrorInfo. The indexer stores each field's
 * result in a dictionary keyed by name, combines the entries into the inherited AllPropertiesValid
 * and CanNext, and refreshes the connection-test command. The test dispatches on the selected
 * type's ID and builds a connection string. For SQLite, SQL Server Express and MySQL it proves
 * access by creating and then removing a test file or test database, and it reports through
 * message boxes and the global log. The constructor must run before any binding, because it
 * creates the commands and seeds the dictionary the indexer writes into.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DevExpress.Xpf.Dialogs;
using DevExpress.Xpf.WindowsUI;
using Microsoft.Data.Sqlite;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Diagnostics;
using System.Windows;

namespace GalneLor.BelnoLor.ViewModel
{

    /// <summary>
    /// Sets inherited wizard-page members such as MErstesMalLaden, ShowBack, Header, Description,
    /// NullText, AllPropertiesValid and CanNext. It supplies field errors to WPF bindings by
    /// implementing IDataErrorInfo.
    /// </summary>
    public class UCInitialisierungsWizardDatanbanksystemViewModel : WizardSeiteBaseInitialisierungsWizard, IDataErrorInfo
    {
        #region Constructors

        /// <summary>
        /// Wires every command to its handler and prepares the validation dictionary. Both must
        /// exist before the view binds, because the first indexer call writes into the dictionary
        /// and calls NotifyCanExecuteChanged on the test command.
        /// </summary>
        public UCInitialisierungsWizardDatanbanksystemViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            DurchsuchenCommand = new RelayCommand(DurchsuchenExecute, DurchsuchenCanExecute);
            // The test command gets a CanExecute delegate, so its button stays disabled until a
            // type is selected and every tracked field has passed validation.
            DatenbankVerbindungTestenCommand = new RelayCommand(DatenbankVerbindungTestenExecute, DatenbankVerbindungTestenCanExecute);

            // The press and release commands on the eye image switch between the masked password
            // box and a plain-text view while the mouse button is held.
            MouseDownKennwortImageCommand = new RelayCommand(MouseDownKennwortExecute);
            MouseUpKennwortImageCommand = new RelayCommand(MouseUpKennwortExecute);

            MouseDownKennwortBestaetigenImageCommand = new RelayCommand(MouseDownKennwortBestaetigenExecute);
            MouseUpKennwortBestaetigenImageCommand = new RelayCommand(MouseUpKennwortBestaetigenExecute);

            ValidProperties = new Dictionary<string, bool>();

            // Seeds the six tracked field names with false, so AllPropertiesValid cannot become
            // true before each of them has been validated at least once.
            InitValidateDictonary();
        }

        #endregion //Constructors

        #region Fields

        /// <summary>
        /// Maps a property name to whether its last validation returned no error, and
        /// ValidateProperties treats any false entry as an invalid page. Names not seeded by
        /// InitValidateDictonary, such as DatenbankVerzeichnis, are added by the indexer the first
        /// time they are validated.
        /// </summary>
        private Dictionary<string, bool> ValidProperties;

        #endregion // Fields

        #region Properties

        /// <summary>
        /// Die <see cref="WIInitialisierungsWizardViewModel" />.
        /// </summary>
        public WIInitialisierungsWizardViewModel ParentViewModel { get; set; }


        /// <summary>
        /// Liefert den Befehl <see cref="LoadedCommand" /> zurück.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }

        /// <summary>
        /// Liefert den Befehl <see cref="DurchsuchenCommand" /> zurück.
        /// </summary>
        public RelayCommand DurchsuchenCommand { get; private set; }

        /// <summary>
        /// Liefert den Befehl <see cref="DatenbankVerbindungTestenCommand" /> zurück.
        /// </summary>
        public RelayCommand DatenbankVerbindungTestenCommand { get; private set; }

        /// <summary>
        /// Liefert den Befehl <see cref="MouseDownKennwortImageCommand" /> zurück.
        /// </summary>
        public RelayCommand MouseDownKennwortImageCommand { get; private set; }

        /// <summary>
        /// Liefert den Befehl <see cref="MouseUpKennwortImageCommand" /> zurück.
        /// </summary>
        public RelayCommand MouseUpKennwortImageCommand { get; private set; }

        /// <summary>
        /// Liefert den Befehl <see cref="MouseDownKennwortBestaetigenImageCommand" /> zurück.
        /// </summary>
        public RelayCommand MouseDownKennwortBestaetigenImageCommand { get; private set; }

        /// <summary>
        /// Liefert den Befehl <see cref="MouseUpKennwortBestaetigenImageCommand" /> zurück.
        /// </summary>
        public RelayCommand MouseUpKennwortBestaetigenImageCommand { get; private set; }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Load-Methode für das UserControl.
        /// </summary>
        private void OnLoaded()
        {

            // The Loaded handler can run more than once as the control re-enters the visual tree,
            // so the inherited MErstesMalLaden flag limits this setup to the first run.
            if (MErstesMalLaden == false)
            {
                ShowBack = true;

                Header = GalneLor.Resources.Resources.AOResource.TXT_InitialisierungsWizrad_DatenbankSystem_Titel;
                Description = GalneLor.Resources.Resources.AOResource.TXT_InitialisierungsWizrad_DatenbankSystem_Bezeichnung;

                // The list is filled before the visibility update runs. Nothing is selected yet,
                // so SetVisibilityDatenbankFelder hides every database field here.
                ListDatenbankTyp = AALDatenbankTyp.GetListDatenbankTyp();
                SetVisibilityDatenbankFelder();

                MErstesMalLaden = true;
            }
        }

        /// <summary>
        /// Methode für die Befehlsausführung <see cref="DurchsuchenCommand" />.
        /// </summary>
        private void DurchsuchenExecute()
        {
            try
            {
                // The folder picker starts with an empty selected path. Only a confirmed dialog
                // overwrites DatenbankVerzeichnis, so cancelling keeps the previously chosen
                // directory.
                DXFolderBrowserDialog aFolderBrowserDialog = new DXFolderBrowserDialog();

                aFolderBrowserDialog.Description = GalneLor.Resources.Resources.AOResource.TXT_Selektieren_Verzeichnis;
                aFolderBrowserDialog.ShowNewFolderButton = true;
                aFolderBrowserDialog.SelectedPath = string.Empty;

                if (aFolderBrowserDialog.ShowDialog() == true)
                {
                    // Assigning through the property raises PropertyChanged. The binding then
                    // queries the indexer again and re-runs the directory checks for the new path.
                    DatenbankVerzeichnis = aFolderBrowserDialog.SelectedPath;
                }

            }
            catch (Exception ex)
            {
                //Log
                string aErrorMelung = ex.GetBaseException().ToString();

                // Errors from the dialog are only written to the global log. The user sees no
                // message and the directory stays unchanged.
                AALGlobalLog.Write(TraceLevel.Error, aErrorMelung, true, "");
            }
        }

        /// <summary>
        /// Methode für die Befehlsausführbarkeit <see cref="DurchsuchenCommand" />.
        /// </summary>
        /// <returns><c>true</c>, wenn der Befehl ausgeführt werden kann, sonst <c>false</c>.</returns>
        public bool DurchsuchenCanExecute()
        {
            // Browsing is never blocked, so this command needs no NotifyCanExecuteChanged call.
            return true;
        }

        /// <summary>
        /// Methode für die Befehlsausführung <see cref="DatenbankVerbindungTestenCommand" />.
        /// </summary>
        private void DatenbankVerbindungTestenExecute()
        {
            bool ashowOKMessageBox = true;

            // The result is discarded here. The button path always asks for the OK message, and
            // the test methods show their own error messages.
            bool aConnectionOK = DatenbankVerbindungTesten(ashowOKMessageBox);
        }

        /// <summary>
        /// Methode für die Befehlsausführbarkeit <see cref="DatenbankVerbindungTestenCommand" />.
        /// </summary>
        /// <returns><c>true</c>, wenn der Befehl ausgeführt werden kann, sonst <c>false</c>.</returns>
        public bool DatenbankVerbindungTestenCanExecute()
        {
            // Requires both a selected type and a fully valid field set. The indexer calls
            // NotifyCanExecuteChanged after each validation, and the SelectedDatenbankTyp setter
            // does so after a type change, so this is re-evaluated whenever either input may have
            // changed.
            if (SelectedDatenbankTyp != null)
            {
                if (AllPropertiesValid == true)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Methode für die Befehlsausführung <see cref="MouseDownKennwortImageCommand" />.
        /// </summary>
        private void MouseDownKennwortExecute()
        {
            // Reveals the password only when there is something to show. With an empty password
            // the press does nothing and the masked box stays visible.
            if (!string.IsNullOrEmpty(Kennwort) == true)
            {
                // Hides the masked box and shows the plain-text view of the same value until the
                // release command restores it.
                VisibilityKennwort = false;
                VisibilityKennwortText = true;
            }
        }

        /// <summary>
        /// Methode für die Befehlsausführung <see cref="MouseUpKennwortImageCommand" />.
        /// </summary>
        private void MouseUpKennwortExecute()
        {
            // Restores the masked view on release, using the same emptiness check as the press
            // handler.
            if (!string.IsNullOrEmpty(Kennwort) == true)
            {
                VisibilityKennwort = true;
                VisibilityKennwortText = false;
            }
        }

        /// <summary>
        /// Methode für die Befehlsausführung <see cref="MouseDownKennwortBestaetigenImageCommand" />.
        /// </summary>
        private void MouseDownKennwortBestaetigenExecute()
        {
            // Applies the same reveal-on-press behaviour as for Kennwort to the confirmation field
            // and its own pair of visibility flags.
            if (!string.IsNullOrEmpty(KennwortBestaetigen) == true)
            {
                VisibilityKennwortBestaetigen = false;
                VisibilityKennwortBestaetigenText = true;
            }
        }

        /// <summary>
        /// Methode für die Befehlsausführung <see cref="MouseUpKennwortBestaetigenImageCommand" />.
        /// </summary>
        private void MouseUpKennwortBestaetigenExecute()
        {
            // Restores the masked confirmation box on release, again only when the confirmation
            // field is not empty.
            if (!string.IsNullOrEmpty(KennwortBestaetigen) == true)
            {
                VisibilityKennwortBestaetigen = true;
                VisibilityKennwortBestaetigenText = false;
            }
        }


        #endregion // Methods

        #region Properties Datenbankfelder

        /// <summary>
        /// <see cref="DatenbankTyp"/> Id aus Tabelle
        /// </summary>
        public int DatenbankTyp
        {
            get { return _datenbankTyp; }
            set
            {
                // Every setter in this class follows this pattern. An unchanged value returns
                // early, so no PropertyChanged is raised and bindings do not re-validate
                // needlessly.
                if (_datenbankTyp == value)
                {
                    return;
                }
                _datenbankTyp = value;
                OnPropertyChanged(DatenbankTypPropertyName);
            }
        }
        /// <summary>
        /// Stays 0 until something assigns DatenbankTyp. ValidationDatenbankDetail reports the type
        /// as missing while it is 0, and the test methods pass this value to GetConnectionString to
        /// choose the string format.
        /// </summary>
        private int _datenbankTyp;
        public const string DatenbankTypPropertyName = "DatenbankTyp";


        /// <summary>
        /// <see cref="DatenbankVerzeichnis"/> Das Datenbank Verzeichnis
        /// </summary>
        public string DatenbankVerzeichnis
        {
            get { return _datenbankVerzeichnis; }
            set
            {
                if (_datenbankVerzeichnis == value)
                {
                    return;
                }
                _datenbankVerzeichnis = value;
                OnPropertyChanged(DatenbankVerzeichnisPropertyName);
            }
        }
        /// <summary>
        /// Starts as an empty string rather than null, so the string checks and the path
        /// concatenation in the tests see an empty string until a binding writes a value.
        /// </summary>
        private string _datenbankVerzeichnis = "";
        public const string DatenbankVerzeichnisPropertyName = "DatenbankVerzeichnis";

        /// <summary>
        /// <see cref="ListDatenbankTyp"/> Liste für die <see cref="DatenbankTyp"/> ComboBox
        /// </summary>
        public List<AALDatenbankTyp> ListDatenbankTyp
        {
            get { return _listDatenbankTyp; }
            set
            {
                if (_listDatenbankTyp == value)
                {
                    return;
                }

                _listDatenbankTyp = value;
                OnPropertyChanged(ListDatenbankTypPropertyName);
            }
        }

        /// <summary>
        /// Starts as an empty list, so a ComboBox bound before the first load sees no items rather
        /// than null.
        /// </summary>
        private List<AALDatenbankTyp> _listDatenbankTyp = new List<AALDatenbankTyp>();

        public const string ListDatenbankTypPropertyName = "ListDatenbankTyp";

        /// <summary>
        /// <see cref="SelectedDatenbankTyp"/> Das selektierte Item
        /// </summary>
        public AALDatenbankTyp SelectedDatenbankTyp
        {
            get
            {
                return _selectedDatenbankTyp;
            }

            set
            {
                // Reselecting the item already held returns early, so none of the notifications
                // below fire.
                if (_selectedDatenbankTyp == value)
                {
                    return;
                }

                _selectedDatenbankTyp = value;
                OnPropertyChanged(SelectedDatenbankTypPropertyName);
                // Raising PropertyChanged for every dependent field makes its binding query the
                // indexer again, because which checks apply depends on the selected type. For
                // example, switching from SQLite to MySQL makes an empty DatenbankServerPort fail
                // validation, and switching back makes it pass.
                OnPropertyChanged(DatenbankVerzeichnisPropertyName);
                OnPropertyChanged(DatenbankServerPropertyName);
                OnPropertyChanged(DatenbankServerPortPropertyName);
                OnPropertyChanged(DatenbankUserPropertyName);
                OnPropertyChanged(KennwortPropertyName);
                OnPropertyChanged(KennwortBestaetigenPropertyName);
                // Runs after the notifications and rebuilds all twelve visibility flags from
                // scratch for the new type.
                SetVisibilityDatenbankFelder();
                // CanExecute reads SelectedDatenbankTyp directly, so the button state is refreshed
                // here even if no field binding re-validates.
                DatenbankVerbindungTestenCommand.NotifyCanExecuteChanged();
            }
        }
        private AALDatenbankTyp _selectedDatenbankTyp;
        public const string SelectedDatenbankTypPropertyName = "SelectedDatenbankTyp";


        /// <summary>
        /// <see cref="DatenbankServer"/> Der Datenbankserver.
        /// </summary>
        public string DatenbankServer
        {
            get { return _datenbankServer; }
            set
            {
                if (_datenbankServer == value)
                {
                    return;
                }
                _datenbankServer = value;
                OnPropertyChanged(DatenbankServerPropertyName);
            }
        }
        private string _datenbankServer = "";
        public const string DatenbankServerPropertyName = "DatenbankServer";

        /// <summary>
        /// <see cref="DatenbankServerPort"/> Der Datenbankserver Port
        /// </summary>
        public string DatenbankServerPort
        {
            get { return _datenbankServerPort; }
            set
            {
                if (_datenbankServerPort == value)
                {
                    return;
                }
                _datenbankServerPort = value;
                OnPropertyChanged(DatenbankServerPortPropertyName);
            }
        }
        private string _datenbankServerPort = "";
        public const string DatenbankServerPortPropertyName = "DatenbankServerPort";

        /// <summary>
        /// <see cref="DatenbankUser"/> Der Datenbanksystem User
        /// </summary>
        public string DatenbankUser
        {
            get { return _datenbankUser; }
            set
            {
                if (_datenbankUser == value)
                {
                    return;
                }
                _datenbankUser = value;
                OnPropertyChanged(DatenbankUserPropertyName);
            }
        }
        private string _datenbankUser = "";
        public const string DatenbankUserPropertyName = "DatenbankUser";

        #endregion //Properties Datenbankfelder

        #region Properties Visibility Datenbankfelder

        /// <summary>
        /// <see cref="VisibilityDatenbankVerzeichnis"/> Sichtbarkeit DatenbankVerzeichnis
        /// </summary>
        public bool VisibilityDatenbankVerzeichnis
        {
            get { return _visibilityDatenbankVerzeichnis; }
            set
            {
                if (_visibilityDatenbankVerzeichnis == value)
                {
                    return;
                }

                _visibilityDatenbankVerzeichnis = value;
                OnPropertyChanged(VisibilityDatenbankVerzeichnisPropertyName);
            }
        }
        /// <summary>
        /// All visibility flags start false, so every database field is hidden until a type is
        /// chosen.
        /// </summary>
        private bool _visibilityDatenbankVerzeichnis;
        public const string VisibilityDatenbankVerzeichnisPropertyName = "VisibilityDatenbankVerzeichnis";

        /// <summary>
        /// <see cref="VisibilityDantenbankServer"/> Sichtbarkeit DatenbankServer
        /// </summary>
        public bool VisibilityDantenbankServer
        {
            get { return _visibilityDatenbankServer; }
            set
            {
                if (_visibilityDatenbankServer == value)
                {
                    return;
                }

                _visibilityDatenbankServer = value;
                OnPropertyChanged(VisibilityDantenbankServerPropertyName);
            }
        }
        private bool _visibilityDatenbankServer;
        public const string VisibilityDantenbankServerPropertyName = "VisibilityDantenbankServer";


        /// <summary>
        /// <see cref="VisibilityDatenbankPort"/> Sichtbarkeit DatenbankPort
        /// </summary>
        public bool VisibilityDatenbankPort
        {
            get { return _visibilityDatenbankPort; }
            set
            {
                if (_visibilityDatenbankPort == value)
                {
                    return;
                }

                _visibilityDatenbankPort = value;
                OnPropertyChanged(VisibilityDatenbankPortPropertyName);
            }
        }
        private bool _visibilityDatenbankPort;
        public const string VisibilityDatenbankPortPropertyName = "VisibilityDatenbankPort";

        /// <summary>
        /// <see cref="VisibilityDatenbankUser"/> Sichtbarkeit DatenbankUser
        /// </summary>
        public bool VisibilityDatenbankUser
        {
            get { return _visibilityDatenbankUser; }
            set
            {
                if (_visibilityDatenbankUser == value)
                {
                    return;
                }

                _visibilityDatenbankUser = value;
                OnPropertyChanged(VisibilityDatenbankUserPropertyName);
            }
        }
        private bool _visibilityDatenbankUser;
        public const string VisibilityDatenbankUserPropertyName = "VisibilityDatenbankUser";

        #endregion //Properties Visibility Datenbankfelder

        #region Properties Label Datenbankfelder

        /// <summary>
        /// <see cref="LabelDatenbankArt"/> Label DatenbankArt
        /// </summary>
        public string LabelDatenbankArt
        {
            get { return _datenbankArt; }
            set
            {
                if (_datenbankArt == value)
                {
                    return;
                }

                _datenbankArt = value;
                OnPropertyChanged(LabelDatenbankArtPropertyName);
            }
        }
        /// <summary>
        /// Label texts are read from the resources once, when the object is constructed.
        /// OnChangedSprachEinstellung reassigns them after a language switch.
        /// </summary>
        private string _datenbankArt = GalneLor.Resources.Resources.AOResource.TXT_Datenbank;
        public const string LabelDatenbankArtPropertyName = "LabelDatenbankArt";

        /// <summary>
        /// <see cref="LabelDatenbankVerzeichnis"/> Label DatenbankVerzeichnis
        /// </summary>
        public string LabelDatenbankVerzeichnis
        {
            get { return _labelDatenbankVerzeichnis; }
            set
            {
                if (_labelDatenbankVerzeichnis == value)
                {
                    return;
                }

                _labelDatenbankVerzeichnis = value;
                OnPropertyChanged(LabelDatenbankVerzeichnisPropertyName);
            }
        }
        private string _labelDatenbankVerzeichnis = GalneLor.Resources.Resources.AOResource.TXT_DatenbankVerzeichnis;
        public const string LabelDatenbankVerzeichnisPropertyName = "LabelDatenbankVerzeichnis";

        /// <summary>
        /// <see cref="LabelDatenbankServer"/> Label DatenbankServer
        /// </summary>
        public string LabelDatenbankServer
        {
            get { return _labelDatenbankServer; }
            set
            {
                if (_labelDatenbankServer == value)
                {
                    return;
                }

                _labelDatenbankServer = value;
                OnPropertyChanged(LabelDatenbankServerPropertyName);
            }
        }
        private string _labelDatenbankServer = GalneLor.Resources.Resources.AOResource.TXT_Server;
        public const string LabelDatenbankServerPropertyName = "LabelDatenbankServer";


        /// <summary>
        /// <see cref="LabelDatenbankServerPort"/> Label DatenbankServerPort
        /// </summary>
        public string LabelDatenbankServerPort
        {
            get { return _labelDatenbankServerPort; }
            set
            {
                if (_labelDatenbankServerPort == value)
                {
                    return;
                }

                _labelDatenbankServerPort = value;
                OnPropertyChanged(LabelDatenbankServerPortPropertyName);
            }
        }
        private string _labelDatenbankServerPort = GalneLor.Resources.Resources.AOResource.TXT_ServerPort;
        public const string LabelDatenbankServerPortPropertyName = "LabelDatenbankServerPort";

        /// <summary>
        /// <see cref="LabelDatenbankUser"/> Label DatenbankUser
        /// </summary>
        public string LabelDatenbankUser
        {
            get { return _labelDatenbankUser; }
            set
            {
                if (_labelDatenbankUser == value)
                {
                    return;
                }

                _labelDatenbankUser = value;
                OnPropertyChanged(LabelDatenbankUserPropertyName);
            }
        }
        private string _labelDatenbankUser = GalneLor.Resources.Resources.AOResource.TXT_DatenbankSystem_Label_User;
        public const string LabelDatenbankUserPropertyName = "LabelDatenbankUser";

        #endregion //Properties Label Datenbankfelder

        #region Properties Buttons

        /// <summary>
        /// <see cref="ButtonTestverbindung"/> ButtonTestverbindung
        /// </summary>
        public string ButtonTestverbindung
        {
            get { return _buttonTestverbindung; }
            set
            {
                if (_buttonTestverbindung == value)
                {
                    return;
                }

                _buttonTestverbindung = value;
                OnPropertyChanged(ButtonTestverbindungPropertyName);
            }
        }
        private string _buttonTestverbindung = GalneLor.Resources.Resources.AOResource.BUT_Testverbindung;
        public const string ButtonTestverbindungPropertyName = "ButtonTestverbindung";

        /// <summary>
        /// <see cref="ButtonDurchsuchen"/> ButtonDurchsuchen
        /// </summary>
        public string ButtonDurchsuchen
        {
            get { return _buttonDurchsuchen; }
            set
            {
                if (_buttonDurchsuchen == value)
                {
                    return;
                }

                _buttonDurchsuchen = value;
                OnPropertyChanged(ButtonDurchsuchenPropertyName);
            }
        }
        /// <summary>
        /// Unlike the other button text, this starts empty and is filled only by
        /// OnChangedSprachEinstellung.
        /// </summary>
        private string _buttonDurchsuchen = string.Empty;
        public const string ButtonDurchsuchenPropertyName = "ButtonDurchsuchen";

        /// <summary>
        /// <see cref="KennwortToolTipText"/> Passwort Anzeigen.
        /// </summary>
        public string KennwortToolTipText
        {
            get { return _kennwortToolTipText; }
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
        private string _kennwortToolTipText = GalneLor.Resources.Resources.AOResource.TXT_Passwort_Anzeigen;
        public const string KennwortToolTipTextPropertyName = "KennwortToolTipText";

        #endregion //Properties Buttons

        #region Properties Kennwort

        /// <summary>
        /// <see cref="LabelKennwort"/> Label Passwort
        /// </summary>
        public string LabelKennwort
        {
            get { return _labelKennwort; }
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
        private string _labelKennwort = GalneLor.Resources.Resources.AOResource.TXT_Passwort;
        public const string LabelKennwortPropertyName = "LabelKennwort";

        /// <summary>
        /// <see cref="Kennwort"/> Das Passwort.
        /// </summary>
        public string Kennwort
        {
            get { return _kennwort; }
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
        /// <summary>
        /// Both password fields start empty. The reveal commands treat empty as nothing to show,
        /// and validation treats empty or whitespace-only as not entered.
        /// </summary>
        private string _kennwort = "";
        public const string KennwortPropertyName = "Kennwort";

        /// <summary>
        /// <see cref="VisibilityKennwortLabel"/> Sichtbarkeit Kennwort.
        /// </summary>
        public bool VisibilityKennwortLabel
        {
            get { return _visibilityKennwortLabel; }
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
        private bool _visibilityKennwortLabel;
        public const string VisibilityKennwortLabelPropertyName = "VisibilityKennwortLabel";

        /// <summary>
        /// <see cref="VisibilityKennwort"/> Sichtbarkeit Kennwort.
        /// </summary>
        public bool VisibilityKennwort
        {
            get { return _visibilityKennwort; }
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
        private bool _visibilityKennwort;
        public const string VisiblityKennwortPropertyName = "VisibilityKennwort";

        /// <summary>
        /// <see cref="VisibilityKennwortText"/> Sichtbarkeit des KennwortText.
        /// </summary>
        public bool VisibilityKennwortText
        {
            get { return _visibilityKennwortText; }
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
        private bool _visibilityKennwortText;
        public const string VisibilityKennwortTextPropertyName = "VisibilityKennwortText";

        /// <summary>
        /// <see cref="VisibilityKennwortImage"/> Sichtbarkeit des Eye-Image.
        /// </summary>
        public bool VisibilityKennwortImage
        {
            get { return _VisibilityKennwortImage; }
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
        /// <summary>
        /// Set by ValidationDatenbankDetail, which turns it on only while the password has
        /// non-whitespace text. The eye image therefore appears only once there is something to
        /// reveal.
        /// </summary>
        private bool _VisibilityKennwortImage;
        public const string VisibilityKennwortImagePropertyName = "VisibilityKennwortImage";

        #endregion // Properties Kennwort

        #region Properties KennwortBestaetigen

        /// <summary>
        /// <see cref="LabelKennwortBestaetigen"/> Label Passwort.
        /// </summary>
        public string LabelKennwortBestaetigen
        {
            get { return _labelKennwortBestaetigen; }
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
        private string _labelKennwortBestaetigen = GalneLor.Resources.Resources.AOResource.TXT_ErneutNeuesKennwort;
        public const string LabelKennwortBestaetigenPropertyName = "LabelKennwortBestaetigen";

        /// <summary>
        /// <see cref="KennwortBestaetigen"/> Erneut Passwort.
        /// </summary>
        public string KennwortBestaetigen
        {
            get { return _kennwortBestaetigen; }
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
        private string _kennwortBestaetigen = "";
        public const string KennwortBestaetigenPropertyName = "KennwortBestaetigen";

        /// <summary>
        /// <see cref="VisibilityKennwortBestaetigenLabel"/> Sichtbarkeit Erneut Kennwort.
        /// </summary>
        public bool VisibilityKennwortBestaetigenLabel
        {
            get { return _visibilityKennwortBestaetigenLabel; }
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
        private bool _visibilityKennwortBestaetigenLabel;
        public const string VisibilityKennwortBestaetigenLabelPropertyName = "VisibilityKennwortBestaetigenLabel";

        /// <summary>
        /// <see cref="VisibilityKennwortBestaetigen"/> Sichtbarkeit des Erneut Kennwort.
        /// </summary>
        public bool VisibilityKennwortBestaetigen
        {
            get { return _visibilityKennwortBestaetigen; }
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
        private bool _visibilityKennwortBestaetigen;
        public const string VisibilityKennwortBestaetigenPropertyName = "VisibilityKennwortBestaetigen";

        /// <summary>
        /// <see cref="VisibilityKennwortBestaetigenText"/> Sichtbarkeit des Erneut KennwortText.
        /// </summary>
        public bool VisibilityKennwortBestaetigenText
        {
            get { return _visibilityKennwortBestaetigenText; }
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
        private bool _visibilityKennwortBestaetigenText;
        public const string VisibilityKennwortBestaetigenTextPropertyName = "VisibilityKennwortBestaetigenText";

        /// <summary>
        /// <see cref="VisibilityKennwortBestaetigenImage"/> Sichtbarkeit des Erneut Eye-Image.
        /// </summary>
        public bool VisibilityKennwortBestaetigenImage
        {
            get { return _visibilityKennwortBestaetigenImage; }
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
        private bool _visibilityKennwortBestaetigenImage;
        public const string VisibilityKennwortBestaetigenImagePropertyName = "VisibilityKennwortBestaetigenImage";

        #endregion // Properties KennwortBestaetigen

        #region Methods Datenbank

        /// <summary>
        /// Methode f"ur die Sprachenumschaltung in Me und in den ListDatenbankTyp
        /// </summary>
        public void OnChangedSprachEinstellung()
        {

            // Reassigns every visible text from the resources, which now resolve in the newly
            // chosen language. Each setter raises PropertyChanged only when its text actually
            // differs.
            Header = GalneLor.Resources.Resources.AOResource.TXT_InitialisierungsWizrad_DatenbankSystem_Titel;
            Description = GalneLor.Resources.Resources.AOResource.TXT_InitialisierungsWizrad_DatenbankSystem_Bezeichnung;

            // Fetches the type list again and replaces the previous list object.
            // SelectedDatenbankTyp is not reassigned here.
            ListDatenbankTyp = AALDatenbankTyp.GetListDatenbankTyp();

            LabelDatenbankArt = GalneLor.Resources.Resources.AOResource.TXT_Datenbank;
            LabelDatenbankVerzeichnis = GalneLor.Resources.Resources.AOResource.TXT_DatenbankVerzeichnis;
            LabelDatenbankServer = GalneLor.Resources.Resources.AOResource.TXT_Server;
            LabelDatenbankServerPort = GalneLor.Resources.Resources.AOResource.TXT_ServerPort;
            LabelDatenbankUser = GalneLor.Resources.Resources.AOResource.TXT_DatenbankSystem_Label_User;
            LabelKennwort = GalneLor.Resources.Resources.AOResource.TXT_Passwort;
            LabelKennwortBestaetigen = GalneLor.Resources.Resources.AOResource.TXT_ErneutNeuesKennwort;
            KennwortToolTipText = GalneLor.Resources.Resources.AOResource.TXT_Passwort_Anzeigen;

            ButtonTestverbindung = GalneLor.Resources.Resources.AOResource.BUT_Testverbindung;
            ButtonDurchsuchen = GalneLor.Resources.Resources.AOResource.BUT_Durchsuchen;

            // Refreshes the inherited NullText from the same resources, so it also follows the
            // language switch.
            NullText = GalneLor.Resources.Resources.AOResource.TXT_Pflichtfeld;

        }

        /// <summary>
        /// Methode Setzt die Sichtbarkeit der Textfelder für den jeweiligen Datenbanktyp
        /// </summary>
        private void SetVisibilityDatenbankFelder()
        {

            //Sicherheitshalber alles ausblenden
            VisibilityDatenbankVerzeichnis = false;
            VisibilityDantenbankServer = false;
            VisibilityDatenbankPort = false;
            VisibilityDatenbankUser = false;
            VisibilityKennwortLabel = false;
            VisibilityKennwort = false;
            VisibilityKennwortText = false;
            VisibilityKennwortImage = false;
            VisibilityKennwortBestaetigenLabel = false;
            VisibilityKennwortBestaetigen = false;
            VisibilityKennwortBestaetigenText = false;
            VisibilityKennwortBestaetigenImage = false;

            // Without a selection the reset above stands and no field is shown. The switch below
            // sets all twelve flags explicitly for each type, so each case is complete on its own.
            if (SelectedDatenbankTyp != null)
            {

                // Sichtbare Textfelder nach der Datenbank einblenden.

                switch (SelectedDatenbankTyp.ID)
                {
                    //SQLServerCompact
                    case (int)AALDatenbankTyp.EAALDatenbankTyp.SQLServerCompact:

                        // File-based types need only the directory field. The server, user and
                        // password fields and the eye images stay hidden.
                        VisibilityDatenbankVerzeichnis = true;
                        VisibilityDantenbankServer = false;
                        VisibilityDatenbankPort = false;
                        VisibilityDatenbankUser = false;
                        VisibilityKennwortLabel = false;
                        VisibilityKennwort = false;
                        VisibilityKennwortText = false;
                        VisibilityKennwortImage = false;
                        VisibilityKennwortBestaetigenLabel = false;
                        VisibilityKennwortBestaetigen = false;
                        VisibilityKennwortBestaetigenText = false;
                        VisibilityKennwortBestaetigenImage = false;
                        break;

                    // SQLite
                    case (int)AALDatenbankTyp.EAALDatenbankTyp.SQLite:

                        // SQLite shows the same single directory field as the SQLServerCompact
                        // case.
                        VisibilityDatenbankVerzeichnis = true;
                        VisibilityDantenbankServer = false;
                        VisibilityDatenbankPort = false;
                        VisibilityDatenbankUser = false;
                        VisibilityKennwortLabel = false;
                        VisibilityKennwort = false;
                        VisibilityKennwortText = false;
                        VisibilityKennwortImage = false;
                        VisibilityKennwortBestaetigenLabel = false;
                        VisibilityKennwortBestaetigen = false;
                        VisibilityKennwortBestaetigenText = false;
                        VisibilityKennwortBestaetigenImage = false;
                        break;

                    // SQL Server Express
                    case (int)AALDatenbankTyp.EAALDatenbankTyp.SQLServerExpress:

                        // SQL Server Express shows the server, user and both password boxes, but
                        // no port. The plain-text views start hidden and appear only while an eye
                        // image is pressed.
                        VisibilityDatenbankVerzeichnis = false;
                        VisibilityDantenbankServer = true;
                        VisibilityDatenbankPort = false;
                        VisibilityDatenbankUser = true;
                        VisibilityKennwortLabel = true;
                        VisibilityKennwort = true;
                        VisibilityKennwortText = false;
                        VisibilityKennwortImage = true;
                        VisibilityKennwortBestaetigenLabel = true;
                        VisibilityKennwortBestaetigen = true;
                        VisibilityKennwortBestaetigenText = false;
                        VisibilityKennwortBestaetigenImage = true;
                        break;

                    // MySql
                    case (int)AALDatenbankTyp.EAALDatenbankTyp.MySQL:

                        // MySQL differs from SQL Server Express only in also showing the port
                        // field, which matches the Port part of its connection string.
                        VisibilityDatenbankVerzeichnis = false;
                        VisibilityDantenbankServer = true;
                        VisibilityDatenbankPort = true;
                        VisibilityDatenbankUser = true;
                        VisibilityKennwortLabel = true;
                        VisibilityKennwort = true;
                        VisibilityKennwortText = false;
                        VisibilityKennwortImage = true;
                        VisibilityKennwortBestaetigenLabel = true;
                        VisibilityKennwortBestaetigen = true;
                        VisibilityKennwortBestaetigenText = false;
                        VisibilityKennwortBestaetigenImage = true;
                        break;

                    // An unknown ID keeps the all-hidden state from the reset.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Methode prüft die Datenbankverbindung abhängig vom <see cref="DatenbankTyp" />
        /// </summary>
        /// <param name="pShowOKMessageBox">Meldung "Verbindung OK" anzeigen</param>
        /// <returns><c>true</c>, wenn die Datenbankverbindung inO.K. ist, sonst <c>false</c>.</returns>
        public bool DatenbankVerbindungTesten(bool pShowOKMessageBox)
        {
            bool aReturn = false;
            // Sets the wait cursor before dispatching and clears it afterwards. The test methods
            // also clear it themselves before any message box, so dialogs are not shown under the
            // wait cursor.
            AALGlobal.SetMouseCursorToWait();

            // Datenbanksystem
            if (SelectedDatenbankTyp != null)
            {
                // Dispatches on the selected item's ID. Each test returns true only when its
                // open-and-clean-up sequence finished without an exception.
                switch (SelectedDatenbankTyp.ID)
                {
                    case (int)AALDatenbankTyp.EAALDatenbankTyp.SQLServerCompact:
                        aReturn = TestSQLServerCompact(pShowOKMessageBox);
                        break;

                    case (int)AALDatenbankTyp.EAALDatenbankTyp.SQLite:
                        aReturn = TestSQLite(pShowOKMessageBox);
                        break;

                    case (int)AALDatenbankTyp.EAALDatenbankTyp.SQLServerExpress:
                        aReturn = TestSQLServerExpress(pShowOKMessageBox);
                        break;

                    case (int)AALDatenbankTyp.EAALDatenbankTyp.MySQL:
                        aReturn = TestMySQL(pShowOKMessageBox);
                        break;

                    // An unknown ID, or a null selection, leaves the result false and shows no
                    // message.
                    default:
                        break;
                }
            }
            // Reached on every path, because each test catches its own exceptions and returns a
            // flag instead of throwing.
            AALGlobal.SetMouseCursorToNull();
            return aReturn;
        }

        /// <summary>
        /// Test der Datenbankverbindung SQLServerCompact
        /// </summary>
        /// <param name="pShowOKMessageBox">Meldung "Verbindung OK" anzeigen</param>
        /// <returns><c>true</c>, wenn die Datenbankverbindung in O.K. ist, sonst <c>false</c>.</returns>
        public bool TestSQLServerCompact(bool pShowOKMessageBox)
        {
            bool aConnectionOK = false;

            string aPath = DatenbankVerzeichnis + @"\" + "AO_ApplikationTEST.sdf";

            return aConnectionOK;
        }

        /// <summary>
        /// Test der SQLite Datenbankverbindung SQLite.
        /// </summary>
        /// <param name="pShowOKMessageBox">Meldung "Verbindung OK" anzeigen</param>
        /// <returns><c>true</c>, wenn die Datenbankverbindung in O.K. ist, sonst <c>false</c>.</returns>
        public bool TestSQLite(bool pShowOKMessageBox)
        {
            bool aConnectionOK = false;
            // This path must match the DataSource that GetConnectionString builds for SQLite,
            // because the same file is checked for beforehand and deleted afterwards. For the
            // directory C:\Data it is C:\Data\AO_ApplikationTEST.sqlite.
            string aDatabasePath = DatenbankVerzeichnis + @"\" + "AO_ApplikationTEST.sqlite";

            // GetConnectionString picks the format from DatenbankTyp. For the SQLite format it
            // uses only the directory argument and ignores the server, port, user and password.
            string aConnectionString = GetConnectionString(DatenbankTyp,
                                                           DatenbankVerzeichnis,
                                                           DatenbankServer,
                                                           DatenbankServerPort,
                                                           DatenbankUser,
                                                           Kennwort);

            SqliteConnection aConnection = new SqliteConnection();
            aConnection.ConnectionString = aConnectionString;

            try
            {

                // The test runs only when no file exists at the test path, so an existing file is
                // never opened or deleted. In that case the method returns false without any
                // message.
                if (!AALGlobal.FileExist(aDatabasePath))
                {

                    // Opening in ReadWriteCreate mode creates the test file, which shows that a
                    // new database can be created in the chosen directory.
                    aConnection.Open();

                    if (pShowOKMessageBox == true)
                    {
                        // OK Meldung
                        AALGlobal.SetMouseCursorToNull();
                        // The OK message is shown while the connection is still open. The file is
                        // closed and deleted only after the user dismisses the box.
                        _ = WinUIMessageBox.Show(Application.Current.MainWindow,
                                                 GalneLor.Resources.Resources.AOResource.MSG_Box_DatenbankVerbindungOK_Text, GalneLor.Resources.Resources.AOResource.MSG_Box_Titel_Information,
                                                 MessageBoxButton.OK, MessageBoxImage.Information);
                    }

                    aConnection.Close();

                    // Closing returns the connection to the Microsoft.Data.Sqlite pool, which can
                    // keep the file open. Clearing all pools releases it before the delete.
                    SqliteConnection.ClearAllPools();

                    //Test-DB löschen
                    AALGlobal.DateiLoeschen(aDatabasePath);

                    // Set last, so an exception from opening, closing, clearing the pools or
                    // deleting skips it and leaves the result false.
                    aConnectionOK = true;
                }
            }
            catch (Exception ex)
            {
                string aErrorMelung = "";
                // The full base-exception text, including its stack trace, goes to the log, while
                // the user sees only the shorter ex.Message.
                aErrorMelung = ex.GetBaseException().ToString();
                AALGlobal.SetMouseCursorToNull();
                _ = WinUIMessageBox.Show(Application.Current.MainWindow,
                                     ex.Message, GalneLor.Resources.Resources.AOResource.MSG_Box_Titel_Fehlermeldung,
                                     MessageBoxButton.OK, MessageBoxImage.Error);

                AALGlobalLog.Write(TraceLevel.Error, aErrorMelung, true, "");

                aConnectionOK = false;
                
            }

            return aConnectionOK;
        }
        
        /// <summary>
        /// Test der Datenbankverbindung SQL Server Express
        /// </summary>
        /// <param name="pShowOKMessageBox">Meldung "Verbindung OK" anzeigen</param>
        /// <returns><c>true</c>, wenn die Datenbankverbindung in O.K. ist, sonst <c>false</c>.</returns>
        public bool TestSQLServerExpress(bool pShowOKMessageBox)
        {
            bool aConnectionOK = false;

            // The connection string names no database, so the login's default database is used and
            // the test creates a separate one next to it.
            string aConnectionString = GetConnectionString(DatenbankTyp,
                                                           DatenbankVerzeichnis,
                                                           DatenbankServer,
                                                           DatenbankServerPort,
                                                           DatenbankUser,
                                                           Kennwort);

            SqlConnection aConnection = new SqlConnection();
            aConnection.ConnectionString = aConnectionString;

            // Test-Datenbank anlegen
            string aCreateDatabaseCommand = @"create database AO_ApplikationTEST";
            // Both commands share the one connection and run in order: create, then drop. Success
            // therefore shows that the login can reach the server and may create and drop
            // databases, not merely log in.
            SqlCommand aSqlCommandCreate = new SqlCommand(aCreateDatabaseCommand, aConnection);

            // Test-Datenbank löschen
            string aDeleteDatabaseCommand = @"drop database AO_ApplikationTEST";
            SqlCommand aSqlCommandDelete = new SqlCommand(aDeleteDatabaseCommand, aConnection);

            try
            {
                int aTimeout = aConnection.ConnectionTimeout;

                // Open throws for an unreachable server or a rejected login. ExecuteNonQuery
                // throws if a database named AO_ApplikationTEST already exists or the login lacks
                // the right to create one. Each case ends in the catch block.
                aConnection.Open();
                aSqlCommandCreate.ExecuteNonQuery();
                // If the create succeeds but the drop fails, the test database stays on the server
                // and the method returns false.
                aSqlCommandDelete.ExecuteNonQuery();

                if (pShowOKMessageBox == true)
                {
                    // OK Meldung
                    AALGlobal.SetMouseCursorToNull();
                    _ = WinUIMessageBox.Show(Application.Current.MainWindow,
                                             GalneLor.Resources.Resources.AOResource.MSG_Box_DatenbankVerbindungOK_Text, GalneLor.Resources.Resources.AOResource.MSG_Box_Titel_Information,
                                             MessageBoxButton.OK, MessageBoxImage.Information);
                }

                aConnection.Close();

                // True only after both statements have run and the connection has been closed.
                aConnectionOK = true;

            }
            catch (Exception ex)
            {
                string aErrorMelung = "";
                aErrorMelung = ex.GetBaseException().ToString();
                AALGlobal.SetMouseCursorToNull();
                _ = WinUIMessageBox.Show(Application.Current.MainWindow,
                                     ex.Message, GalneLor.Resources.Resources.AOResource.MSG_Box_Titel_Fehlermeldung,
                                     MessageBoxButton.OK, MessageBoxImage.Error);

                // The log receives the base-exception text only after the user has dismissed the
                // error box.
                AALGlobalLog.Write(TraceLevel.Error, aErrorMelung, true, "");

                aConnectionOK = false;

            }

            return aConnectionOK;
        }

        /// <summary>
        /// Test der Datenbankverbindung MySQL
        /// </summary>
        /// <param name="pShowOKMessageBox">Meldung "Verbindung OK" anzeigen</param>
        /// <returns><c>true</c>, wenn die Datenbankverbindung in O.K. ist, sonst <c>false</c>.</returns>
        private bool TestMySQL(bool pShowOKMessageBox)
        {
            bool aConnectionOK = false;

            // Uses the same create-and-drop check as SQL Server Express, but through the MySQL
            // client and with the port taken from DatenbankServerPort.
            string aConnectionString = GetConnectionString(DatenbankTyp,
                                                           DatenbankVerzeichnis,
                                                           DatenbankServer,
                                                           DatenbankServerPort,
                                                           DatenbankUser,
                                                           Kennwort);

            MySql.Data.MySqlClient.MySqlConnection aConnection = new();
            aConnection.ConnectionString = aConnectionString;

            // Test-Datenbank anlegen
            string aCreateDatabaseCommand = @"create database AO_ApplikationTEST";
            MySql.Data.MySqlClient.MySqlCommand aSqlCommandCreate = new(aCreateDatabaseCommand, aConnection);

            // Test-Datenbank löschen
            string aDeleteDatabaseCommand = @"drop database AO_ApplikationTEST";
            MySql.Data.MySqlClient.MySqlCommand aSqlCommandDelete = new(aDeleteDatabaseCommand, aConnection);

            try
            {
                aConnection.Open();
                // CREATE DATABASE fails if the schema already exists or the user lacks the
                // privilege. That ends in the catch block like any connection failure.
                aSqlCommandCreate.ExecuteNonQuery();
                aSqlCommandDelete.ExecuteNonQuery();

                if (pShowOKMessageBox == true)
                {
                    // OK Meldung
                    AALGlobal.SetMouseCursorToNull();
                    _ = WinUIMessageBox.Show(Application.Current.MainWindow,
                                             GalneLor.Resources.Resources.AOResource.MSG_Box_DatenbankVerbindungOK_Text, GalneLor.Resources.Resources.AOResource.MSG_Box_Titel_Information,
                                             MessageBoxButton.OK, MessageBoxImage.Information);
                }

                aConnection.Close();

                aConnectionOK = true;

            }
            catch (Exception ex)
            {
                string aErrorMelung = "";
                aErrorMelung = ex.GetBaseException().ToString();
                AALGlobal.SetMouseCursorToNull();
                _ = WinUIMessageBox.Show(Application.Current.MainWindow,
                                     ex.Message, GalneLor.Resources.Resources.AOResource.MSG_Box_Titel_Fehlermeldung,
                                     MessageBoxButton.OK, MessageBoxImage.Error);

                AALGlobalLog.Write(TraceLevel.Error, aErrorMelung, true, "");

                aConnectionOK = false;

            }

            return aConnectionOK;
        }
        
        /// <summary>
        /// Liefert den Datenbank-Connection-String abhängig von der Datenbank zurück.
        /// </summary>
        /// <param name="pDatenbanksystem">Das <see cref="DatenbankTyp"/></param>
        /// <param name="pDatenbankVerzeichnis">Das <see cref="DatenbankVerzeichnis"/></param>
        /// <param name="pDatenbankServer">Der <see cref="DatenbankServer"/></param>
        /// <param name="pDatenbankServerPort">Der <see cref="DatenbankServerPort"/></param>
        /// <param name="pDatenbankUser">Der <see cref="DatenbankUser"/></param>
        /// <param name="pDatenbankKennwort">Das <see cref="Kennwort"/></param>
        /// <returns>Der Connection-string für die entsprechende Datenbank.</returns>
        public static string GetConnectionString(int pDatenbanksystem, string pDatenbankVerzeichnis, string pDatenbankServer, string pDatenbankServerPort, string pDatenbankUser, string pDatenbankKennwort)
        {
            // Starts empty, so an unknown database system returns an empty connection string
            // rather than throwing.
            string aConnectionString = "";

            switch (pDatenbanksystem)
            {
                case (int)AALDatenbankTyp.EAALDatenbankTyp.SQLServerCompact:
                    // Points at the same test file name, inside the chosen directory, that
                    // TestSQLServerCompact uses.
                    aConnectionString = "Data Source=" + pDatenbankVerzeichnis + @"\" + "AO_ApplikationTEST.sdf;Max Database Size=4000;Password=<PASSWORD>;Persist Security Info=False;";
                    break;

                case (int)AALDatenbankTyp.EAALDatenbankTyp.SQLite:

                    // The builder escapes the values and produces the key=value form.
                    // ReadWriteCreate lets Open create the file if it is absent, and ForeignKeys
                    // turns on foreign-key enforcement for connections opened with this string.
                    var aConnectionStringBuilder = new SqliteConnectionStringBuilder
                    {
                        DataSource = pDatenbankVerzeichnis + @"\" + "AO_ApplikationTEST.sqlite",
                        Mode = SqliteOpenMode.ReadWriteCreate,
                        ForeignKeys = true
                    };

                    aConnectionString = aConnectionStringBuilder.ToString();

                    break;

                case (int)AALDatenbankTyp.EAALDatenbankTyp.SQLServerExpress:
                    // Values are inserted as typed. For server db01\SQLEXPRESS, user admin and
                    // password pw1 this yields Data Source=db01\SQLEXPRESS;User
                    // ID=admin;Password=pw1;Integrated Security=False;…, so the login uses SQL
                    // authentication with these credentials rather than the Windows account.
                    aConnectionString = "Data Source=" + pDatenbankServer + ";User ID=" + pDatenbankUser + ";Password=" + pDatenbankKennwort + ";Integrated Security=False;MultipleActiveResultSets=True;TrustServerCertificate=True;";
                    break;

                case (int)AALDatenbankTyp.EAALDatenbankTyp.MySQL:
                    // The port is inserted as typed from its text field. For server db01, port
                    // 3306, user admin and password pw1 the result is
                    // Server=db01;Port=3306;User=admin;password=pw1;.
                    aConnectionString = "Server=" + pDatenbankServer + ";Port=" + pDatenbankServerPort + ";User=" + pDatenbankUser + ";password=" + pDatenbankKennwort + ";";
                    break;
                default:
                    break;
            }

            return aConnectionString;
        }

        #endregion // Methods Datenbank
        
        #region Methods IDataErrorInfo Datenbank

        /// <summary>
        /// Initialisiert das DictonaryValidProperties.
        /// </summary>
        private void InitValidateDictonary()
        {
            // Clearing first keeps the Add calls below from throwing on duplicate keys if the
            // dictionary already holds entries.
            ValidProperties.Clear();

            // DatenbankVerzeichnis is not seeded here. It enters the dictionary only when the
            // indexer validates it.
            ValidProperties.Add(DatenbankTypPropertyName, false);
            ValidProperties.Add(DatenbankServerPropertyName, false);
            ValidProperties.Add(DatenbankServerPortPropertyName, false);
            ValidProperties.Add(DatenbankUserPropertyName, false);
            ValidProperties.Add(KennwortPropertyName, false);
            ValidProperties.Add(KennwortBestaetigenPropertyName, false);
        }

        /// <summary>
        /// Validierung des DictonaryValidProperties.
        /// </summary>
        private void ValidateProperties()
        {
            // prüfen ob alle properties gültig sind, wenn ja dann AllPropertiesValid setzen.
            foreach (bool aValid in ValidProperties.Values)
            {
                // A single false entry makes the whole page invalid. An empty dictionary would
                // count as valid, but the constructor seeds six entries.
                if (aValid == false)
                {
                    AllPropertiesValid = false;
                    return;
                }
            }

            AllPropertiesValid = true;
        }

        /// <summary>
        /// Aktuelles Datenbankfeld Validation.
        /// </summary>
        /// <param name="name">Das aktuelle Datenbankfeld.</param>
        /// <returns>Fehlermeldung oder NULL</returns>
        public string ValidationDatenbankDetail(string name)
        {
            // Returns null for a valid field or for a name it does not handle. Each region below
            // applies only to its own property name, and the first failing check returns its
            // message.
            string aErrorMsg = null;

            #region DatenbankTyp
            // The type counts as missing while DatenbankTyp is 0, whatever SelectedDatenbankTyp
            // holds.
            if (name == DatenbankTypPropertyName && _datenbankTyp == 0)
            {
                return GalneLor.Resources.Resources.AOResource.VAL_InitialisierungsWizard_DanbankTyp_Muss;
            }
            #endregion // DatenbankTyp

            #region DatenbankVerzeichnis
            // Directory checks apply only to the two file-based types. For server types, or with
            // no selection, the directory is valid.
            if (name == DatenbankVerzeichnisPropertyName && SelectedDatenbankTyp != null)
            {
                // prüfen ob Verzeichnis vorhanden ist
                if (SelectedDatenbankTyp.ID == (int)AALDatenbankTyp.EAALDatenbankTyp.SQLServerCompact
                    || SelectedDatenbankTyp.ID == (int)AALDatenbankTyp.EAALDatenbankTyp.SQLite)
                {
                    // Checks run in order: empty, then existence, then write access. A path that
                    // does not exist is never probed for writability.
                    if (string.IsNullOrWhiteSpace(_datenbankVerzeichnis))
                    {
                        return GalneLor.Resources.Resources.AOResource.VAL_InitialisierungsWizard_DanbankVerzeichnis_Muss;
                    }

                    if (!AALGlobal.PathExist(_datenbankVerzeichnis))
                    {
                        // The path is inserted into the resource text with string.Format, so the
                        // message names the rejected directory.
                        string aErrorMsgNotExist = string.Format(GalneLor.Resources.Resources.AOResource.VAL_Verzeichnis_nicht_Vorhanden, _datenbankVerzeichnis);
                        return aErrorMsgNotExist;
                    }

                    if (AALGlobal.IsDirectoryWritable(_datenbankVerzeichnis) == false)
                    {
                        string aErrorMsgHasNoAccess = string.Format(GalneLor.Resources.Resources.AOResource.VAL_Zugriff_Verzeichnis_verweigert, _datenbankVerzeichnis);
                        return aErrorMsgHasNoAccess;
                    }
                }
            }
            #endregion // DatenbankVerzeichnis

            #region DatenbankServer
            // A server name is required only for SQL Server Express and MySQL, and whitespace-only
            // input counts as empty.
            if (name == DatenbankServerPropertyName && SelectedDatenbankTyp != null)
            {
                // prüfen ob Datenbankserver nicht leer ist
                if (SelectedDatenbankTyp.ID == (int)AALDatenbankTyp.EAALDatenbankTyp.SQLServerExpress
                    || SelectedDatenbankTyp.ID == (int)AALDatenbankTyp.EAALDatenbankTyp.MySQL)
                {
                    if (string.IsNullOrWhiteSpace(_datenbankServer))
                    {
                            return GalneLor.Resources.Resources.AOResource.VAL_DanbankServer_Muss;
                    }
                }
            }
            #endregion // DatenbankServer

            #region DatenbankServerPort
            if (name == DatenbankServerPortPropertyName && SelectedDatenbankTyp != null)
            {
                // Only MySQL requires a port. For SQL Server Express the port field is neither
                // shown nor checked.
                if (SelectedDatenbankTyp.ID == (int)AALDatenbankTyp.EAALDatenbankTyp.MySQL
                    && string.IsNullOrWhiteSpace(_datenbankServerPort))
                {
                    return GalneLor.Resources.Resources.AOResource.VAL_DanbankServerPort_Muss;
                }
            }
            #endregion // DatenbankServerPort

            #region DatenbankUser
            // A user name is required for both server types, and whitespace-only input counts as
            // empty.
            if (name == DatenbankUserPropertyName && SelectedDatenbankTyp != null)
            {
                if (SelectedDatenbankTyp.ID == (int)AALDatenbankTyp.EAALDatenbankTyp.SQLServerExpress
                    || SelectedDatenbankTyp.ID == (int)AALDatenbankTyp.EAALDatenbankTyp.MySQL)
                {
                    if (string.IsNullOrWhiteSpace(_datenbankUser))
                    {
                        return GalneLor.Resources.Resources.AOResource.VAL_DanbankUser_Muss;
                    }
                }
            }
            #endregion // DatenbankUser

            #region Kennwort
            if (name == KennwortPropertyName && SelectedDatenbankTyp != null)
            {
                if (SelectedDatenbankTyp.ID == (int)AALDatenbankTyp.EAALDatenbankTyp.SQLServerExpress
                    || SelectedDatenbankTyp.ID == (int)AALDatenbankTyp.EAALDatenbankTyp.MySQL)
                {
                    // Validation also drives the eye image. It is hidden first and shown again
                    // only when the password has visible characters, so clearing the password
                    // hides the reveal control.
                    VisibilityKennwortImage = false;
                    if (!string.IsNullOrWhiteSpace(_kennwort))
                    {
                        // Passwort vorhanden
                        VisibilityKennwortImage = true;
                    }
                    else
                    {
                        // Returns before the confirmation check, so an empty password produces
                        // only its own error.
                        return GalneLor.Resources.Resources.AOResource.VAL_Login_Passwort_Muss;
                    }

                    // Reached whenever a password is present. If the confirmation already has
                    // text, raising PropertyChanged for it makes its binding re-query the indexer,
                    // so a mismatch is reported or cleared as soon as the first password changes.
                    if (string.IsNullOrEmpty(aErrorMsg))
                    {
                        // prüfen ob die Datenbankkennwörter (eingabe) gleich sind
                        if (string.IsNullOrWhiteSpace(_kennwortBestaetigen) == false)
                        {
                            // Tip: löst neue Validation auf KennwortBestaetigen aus
                            OnPropertyChanged(KennwortBestaetigenPropertyName);
                        }
                    }
                }
            }
            #endregion // Kennwort

            #region KennwortBestaetigen
            if (name == KennwortBestaetigenPropertyName && SelectedDatenbankTyp != null)
            {
                if (SelectedDatenbankTyp.ID == (int)AALDatenbankTyp.EAALDatenbankTyp.SQLServerExpress
                    || SelectedDatenbankTyp.ID == (int)AALDatenbankTyp.EAALDatenbankTyp.MySQL)
                {
                    // Handles the eye image as for Kennwort, using the confirmation field's own
                    // flag.
                    VisibilityKennwortBestaetigenImage = false;
                    if (!string.IsNullOrWhiteSpace(_kennwortBestaetigen))
                    {
                        // Passwort vorhanden
                        VisibilityKennwortBestaetigenImage = true;
                    }
                    else
                    {
                        return GalneLor.Resources.Resources.AOResource.VAL_Login_Passwort_Muss;
                    }

                    // A mismatch is reported only when the first password has text. Both values
                    // are trimmed and then compared case-sensitively: 'abc' and 'abc ' match,
                    // while 'abc' and 'Abc' do not.
                    if (string.IsNullOrEmpty(aErrorMsg))
                    {
                        // prüfen ob die Datenbankpasswörter gleich sind
                        if (string.IsNullOrWhiteSpace(_kennwort) == false
                        && string.Equals(_kennwort.Trim(), _kennwortBestaetigen.Trim()) == false)
                        {
                            return GalneLor.Resources.Resources.AOResource.MSG_Box_Login_PasswortAendern_ErneutPasswort_Fehler_Text;
                        }
                    }
                }
            }
            #endregion // KennwortBestaetigen

            // Reached with null when the name passed every check that applies to it.
            return aErrorMsg;
        }

        #endregion // Methods IDataErrorInfo Datenbank

        #region IDataErrorInfo Members

        // Kann die gesamte modele Validierung angezeigt werden
        public string Error
        {
            // Always null, because errors are reported per field through the indexer.
            get { return null; }
        }

        /// <summary>
        /// Ausführen des aktuellen Datenbankfeldes.
        /// </summary>
        /// <param name="name">Das aktuelle Datenbankfeld.</param>
        /// <returns>Fehlermeldung oder NULL</returns>
        public string this[string name]
        {
            get
            {
                string aErrorMsg = null;

                // Binding engines call this indexer for each binding that validates data errors,
                // when its value changes or PropertyChanged names it. Validation therefore runs
                // here, and the steps below keep the page state in step with every query.
                aErrorMsg = ValidationDatenbankDetail(name);

                // Assigning through the dictionary indexer adds unknown names and overwrites known
                // ones, so every validated name is tracked from its first query on.
                ValidProperties[name] = string.IsNullOrEmpty(aErrorMsg) ? true : false;

                // Alle Properties gültig?
                ValidateProperties();

                // Aktualisiert die Oberfläche
                DatenbankVerbindungTestenCommand.NotifyCanExecuteChanged();

                // CanNext mirrors AllPropertiesValid. Example: for MySQL, password abc with
                // confirmation abd returns the mismatch message and stores false for
                // KennwortBestaetigen. Both the Next step and the test button then stay disabled
                // until the values agree.
                if (AllPropertiesValid == true)
                {
                    CanNext = true;
                }
                else
                {
                    CanNext = false;
                }

                return aErrorMsg;
            }
        }

        #endregion IDataErrorInfo Members

    }
}
