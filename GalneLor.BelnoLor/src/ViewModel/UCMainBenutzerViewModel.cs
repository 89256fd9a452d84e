/*
 * Drives the user administration screen. Three tile commands either swap the main content area
 * between a security-group view and a user view, or open a password-change dialog in an overlay.
 * Each of these steps first runs a permission lookup for the logged-in user's security group.
 * Other view models can also open and close the overlay through messages, and the data grid is
 * disabled while the overlay is shown. Brush properties mark which tile is active, and string
 * properties hold resource texts that are read again when a settings-changed message arrives.
 * AOCleanup must be called to drop the messenger registrations made in the constructor.
 */
using GalneLor.BelnoLor.View;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using AOResource = GalneLor.Resources.Resources.AOResource;
using AOGlobal = GalneLor.Global.AALGlobal;
using AODB = GalneLor.Datenbank;
using DevExpress.Xpf.WindowsUI;

namespace GalneLor.BelnoLor.ViewModel
{
    /// <summary>
    /// View model behind the main user administration view. ObservableRecipient supplies property
    /// change notification and a messenger, and IAOCleanup lets the owner release this instance's
    /// registrations.
    /// </summary>
    public class UCMainBenutzerViewModel : ObservableRecipient, IAOCleanup
    {
        /// <summary>
        /// Cached view instances for the two main tiles. LoadContent assigns these same objects to
        /// AktuellerContent, so their state survives switching between tiles until
        /// OnChangedBenutzerEinstellung replaces them.
        /// </summary>
        public UCBenutzerView BenutzerMain { get; set; }
        public UCSicherheitsGruppeView SicherheitsGruppeMain { get; set; }

        /// <summary>
        /// Initial tile state: both backgrounds are transparent and both foregrounds use the accent
        /// brush parsed from the hex string, so neither tile looks selected until a tile command
        /// runs.
        /// </summary>
        private SolidColorBrush _backgroundColor1 = new SolidColorBrush(Colors.Transparent);
        private SolidColorBrush _backgroundColor2 = new SolidColorBrush(Colors.Transparent);
        private SolidColorBrush _foregroundColor1 = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF6CBD45");
        private SolidColorBrush _foregroundColor2 = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF6CBD45");
        /// <summary>
        /// The overlay starts hidden and the data grid enabled. LoadLockContent and
        /// UnLoadLockContent always change these two values together.
        /// </summary>
        private Visibility _visibilityLockContent = Visibility.Collapsed;
        private bool _enabledDatenGrid = true;
        /// <summary>
        /// These texts are read from the resource class when the instance is built.
        /// OnChangedBenutzerEinstellung reads the same entries again, so a new text must be added
        /// in both places.
        /// </summary>
        private string _titel = AOResource.ACE_BenutzerVerwaltung_Titel;
        private string _buttonHeaderSicherheitsGruppe = AOResource.TXT_SicherheitsGruppe;
        private string _buttonTextSicherheitsGruppe = AOResource.ACE_BenutzerVerwaltung_ButtonText_SicherheitsGruppe;
        private string _buttonHeaderBenutzer = AOResource.ACE_BenutzerVerwaltung_ButtonHeader_Benutzer;
        private string _buttonTextBenutzer = AOResource.ACE_BenutzerVerwaltung_ButtonText_Benutzer;
        private string _buttonHeaderBenutzerPasswort = AOResource.ACE_BenutzerVerwaltung_ButtonHeader_BenutzerPasswort;
        private string _buttonTextBenutzerPasswort = AOResource.ACE_BenutzerVerwaltung_ButtonText_BenutzerPasswort;
        private string _toolTipZurueck = AOResource.TXT_Zurueck;

        /// <summary>
        /// The setters pass these names to OnPropertyChanged. Each value must equal its property's
        /// name exactly, or bound controls never see the change.
        /// </summary>
        public const string BackgroundColor1PropertyName = "BackgroundColor1";
        public const string BackgroundColor2PropertyName = "BackgroundColor2";
        public const string ForegroundColor1PropertyName = "ForegroundColor1";
        public const string ForegroundColor2PropertyName = "ForegroundColor2";
        public const string AktuellerContentPropertyName = "AktuellerContent";
        /// <summary>
        /// Null means the main content area shows nothing. This is the state at start, after a
        /// denied permission check, after opening the password dialog and after a language change.
        /// </summary>
        private UserControl _aktuellerContent = null;
        public const string AktuellerLockContentPropertyName = "AktuellerLockContent";
        private UserControl _aktuellerLockContent = null;
        public const string VisibilityLockContentPropertyName = "VisibilityLockContent";
        public const string EnabledDatenGridPropertyName = "EnabledDatenGrid";
        public const string TitelPropertyName = "Titel";
        public const string ButtonHeaderSicherheitsGruppePropertyName = "ButtonHeaderSicherheitsGruppe";
        public const string ButtonTextSicheheitsGruppePropertyName = "ButtonTextSicherheitsGruppe";
        public const string ButtonHeaderBenutzerPropertyName = "ButtonHeaderBenutzer";
        public const string ButtonTextBenutzerPropertyName = "ButtonTextBenutzer";
        public const string ButtonHeaderBenutzerPasswortPropertyName = "ButtonHeaderBenutzerPasswort";
        public const string ButtonTextBenutzerPasswortPropertyName = "ButtonTextBenutzerPasswort";
        public const string ToolTipZurueckPropertyName = "ToolTipZurueck";

        /// <summary>
        /// Registers the four message handlers, then creates the cached views and the commands. The
        /// handlers let other view models load content, open or close the overlay and trigger
        /// re-translation without holding a reference to this instance.
        /// </summary>
        public UCMainBenutzerViewModel()
        {
            #region Messenger aufrufen
            // WeakReferenceMessenger throws if one recipient registers twice for the same message
            // type. Unregistering each type first keeps every Register call from failing.
            WeakReferenceMessenger.Default.Unregister<OnChangedUCBenutzerEinstellungenViewModelMessage>(this);
            WeakReferenceMessenger.Default.Register<OnChangedUCBenutzerEinstellungenViewModelMessage>(this, (r, m) =>
            {
                // The message content is ignored; any arrival re-reads the texts and rebuilds the
                // views.
                OnChangedBenutzerEinstellung();
            });

            WeakReferenceMessenger.Default.Unregister<ActionContentUCMainBenutzerViewModelMessage>(this);
            WeakReferenceMessenger.Default.Register<ActionContentUCMainBenutzerViewModelMessage>(this, (r, m) =>
            {
                // The message carries the action key that LoadContent switches on, e.g.
                // sicherheitsgruppe, benutzer or benutzerPasswort.
                this.LoadContent(m.Action);
            });

            WeakReferenceMessenger.Default.Unregister<LoadLockContentUCMainBenutzerViewModelMessage>(this);
            WeakReferenceMessenger.Default.Register<LoadLockContentUCMainBenutzerViewModelMessage>(this, (r, m) =>
            {
                // The action must be one of the show keys handled in LoadLockContent; any other
                // key leaves the overlay unchanged.
                this.LoadLockContent(m.Action);
            });

            WeakReferenceMessenger.Default.Unregister<UnLoadLockContentUCMainBenutzerViewModelMessage>(this);
            WeakReferenceMessenger.Default.Register<UnLoadLockContentUCMainBenutzerViewModelMessage>(this, (r, m) =>
            {
                // Any action closes the overlay; the key only decides which element is asked to
                // take focus afterwards.
                this.UnLoadLockContent(m.Action);
            });
            #endregion

            // Created once here, so the tile commands reuse the same instances instead of
            // rebuilding the views on every click.
            this.BenutzerMain = new UCBenutzerView();
            this.SicherheitsGruppeMain = new UCSicherheitsGruppeView();

            this.LoadedCommand = new RelayCommand(this.OnLoaded);
            this.ZurueckCommand = new RelayCommand(this.ZurueckExecute);
            // All three can-execute callbacks return true, so the tile buttons stay enabled.
            // Permissions are checked only when a command runs, inside LoadContent.
            this.ButtonSicherheitsGruppeCommand = new RelayCommand(this.ButtonSicherheitsGruppeExecute, this.TileSicherheitsGruppeCanExecute);
            this.ButtonBenutzerCommand = new RelayCommand(this.ButtonBenutzerExecute, this.ButtonBenutzerCanExecute);
            this.ButtonBenutzerPasswortCommand = new RelayCommand(this.ButtonBenutzerPasswortExecute, this.ButonBenutzerPasswortCanExecute);
        }

        #region Commands
        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand ZurueckCommand { get; private set; }
        public RelayCommand ButtonSicherheitsGruppeCommand { get; private set; }
        public RelayCommand ButtonBenutzerCommand { get; private set; }
        public RelayCommand ButtonBenutzerPasswortCommand { get; private set; }
        #endregion //Commands

        #region Commandmethoden
        /// <summary>
        /// Run by LoadedCommand. It sends a focus request naming buttonBenutzerEinstellung, and the
        /// element gets focus only if some recipient handles that message.
        /// </summary>
        private void OnLoaded()
        {
            //Focus setzen
            SetFocusEelementUCMainBenutzerViewMessage msg = WeakReferenceMessenger.Default.Send(new SetFocusEelementUCMainBenutzerViewMessage("buttonBenutzerEinstellung"));
        }

        /// <summary>
        /// Navigation back is left to whichever recipient handles
        /// ActionTileCenterMainCenterModelMessage; the key center is passed to it unchanged.
        /// </summary>
        public void ZurueckExecute()
        {
            //Messag verschicken
            ActionTileCenterMainCenterModelMessage msg = WeakReferenceMessenger.Default.Send(new ActionTileCenterMainCenterModelMessage("center"));
        }

        /// <summary>
        /// RelayCommand queries this to enable the button. The result is not queried again unless
        /// NotifyCanExecuteChanged is called on the command.
        /// </summary>
        public bool TileSicherheitsGruppeCanExecute()
        {
            bool output = true;
            return output;
        }

        /// <summary>
        /// Loads the security-group view and marks tile 1 as active: its background takes the
        /// accent brush and its text turns white, while tile 2 shows the inverse. The colors are
        /// set after LoadContent returns, whether or not access was granted.
        /// </summary>
        private void ButtonSicherheitsGruppeExecute()
        {
            this.LoadContent("sicherheitsgruppe");

            // New brush instances are created on each call, so the reference comparison in the
            // setters does not suppress the change notification.
            this.BackgroundColor1 = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF6CBD45");
            this.ForegroundColor1 = new SolidColorBrush(Colors.White);
            this.BackgroundColor2 = new SolidColorBrush(Colors.White);
            this.ForegroundColor2 = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF6CBD45");
        }

        public bool ButtonBenutzerCanExecute()
        {
            bool output = true;

            return output;
        }

        /// <summary>
        /// Mirror of ButtonSicherheitsGruppeExecute: tile 1 gets a white background with accent
        /// text, and tile 2 becomes the active accent tile with white text.
        /// </summary>
        private void ButtonBenutzerExecute()
        {
            this.LoadContent("benutzer");
            this.BackgroundColor1 = new SolidColorBrush(Colors.White);
            this.ForegroundColor1 = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF6CBD45");
            this.BackgroundColor2 = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF6CBD45");
            this.ForegroundColor2 = new SolidColorBrush(Colors.White);
        }

        public bool ButonBenutzerPasswortCanExecute()
        {
            bool output = true;

            return output;
        }

        /// <summary>
        /// The password view opens in the overlay, not in the main area, so both tiles are set to
        /// the unselected style with a white background and accent text.
        /// </summary>
        private void ButtonBenutzerPasswortExecute()
        {
            this.LoadContent("benutzerPasswort");
            this.BackgroundColor1 = new SolidColorBrush(Colors.White);
            this.ForegroundColor1 = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF6CBD45");
            this.BackgroundColor2 = new SolidColorBrush(Colors.White);
            this.ForegroundColor2 = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF6CBD45");
        }
        #endregion //Commandmethoden

        #region Properties
        /// <summary>
        /// BackgroundColor1_PROP für die
        /// StyleTrigger Funktionalität
        /// </summary>
        public SolidColorBrush BackgroundColor1
        {
            get
            {
                return _backgroundColor1;
            }
            set
            {
                // SolidColorBrush does not overload ==, so this compares references. A different
                // brush object with an equal color still raises PropertyChanged.
                if (_backgroundColor1 == value) return;
                _backgroundColor1 = value;
                OnPropertyChanged(BackgroundColor1PropertyName);
            }
        }

        /// <summary>
        /// BackgroundColor2_PROP für die
        /// StyleTrigger Funktionalität
        /// </summary>
        public SolidColorBrush BackgroundColor2
        {
            get
            {
                return _backgroundColor2;
            }
            set
            {
                if (_backgroundColor2 == value) return;
                _backgroundColor2 = value;
                OnPropertyChanged(BackgroundColor2PropertyName);
            }
        }

        /// <summary>
        /// ForegroundColor1_PROP für die
        /// StyleTrigger Funktionalität
        /// </summary>
        public SolidColorBrush ForegroundColor1
        {
            get
            {
                return _foregroundColor1;
            }
            set
            {
                if (_foregroundColor1 == value) return;
                _foregroundColor1 = value;
                OnPropertyChanged(ForegroundColor1PropertyName);
            }
        }

        /// <summary>
        /// ForegroundColor2_PROP für die
        /// StyleTrigger Funktionalität
        /// </summary>
        public SolidColorBrush ForegroundColor2
        {
            get
            {
                return _foregroundColor2;
            }
            set
            {
                if (_foregroundColor2 == value) return;
                _foregroundColor2 = value;
                OnPropertyChanged(ForegroundColor2PropertyName);
            }
        }

        /// <summary>
        /// AktuellerContent_PROP für den
        /// UserControl Content
        /// </summary>
        public UserControl AktuellerContent
        {
            get
            {
                return _aktuellerContent;
            }
            set
            {
                // Reference comparison: assigning the cached view that is already shown raises no
                // notification, so clicking the active tile again does not reload that view.
                if (_aktuellerContent == value) return;
                _aktuellerContent = value;
                OnPropertyChanged(AktuellerContentPropertyName);
            }
        }

        /// <summary>
        /// AktuellerLockContent_PROP für den
        /// Content im Lockcontent
        /// </summary>
        public UserControl AktuellerLockContent
        {
            get
            {
                return _aktuellerLockContent;
            }
            set
            {
                // LoadLockContent always assigns a newly created view, so opening a dialog always
                // notifies. UnLoadLockContent sets null to empty the overlay.
                if (_aktuellerLockContent == value) return;
                _aktuellerLockContent = value;
                OnPropertyChanged(AktuellerLockContentPropertyName);
            }
        }

        /// <summary>
        /// VisibilityLockContent_PROP für die
        /// HMI Funktionalität
        /// </summary>
        public Visibility VisibilityLockContent
        {
            get
            {
                return _visibilityLockContent;
            }
            set
            {
                // This setter and EnabledDatenGrid are independent of each other, so callers that
                // open or close the overlay set both.
                if (_visibilityLockContent == value)
                    return;
                _visibilityLockContent = value;
                OnPropertyChanged(VisibilityLockContentPropertyName);
            }
        }

        /// <summary>
        /// EnabledDatenGrid_PROP für die
        /// HMI Funktionalität
        /// </summary>
        public bool EnabledDatenGrid
        {
            get
            {
                return _enabledDatenGrid;
            }
            set
            {
                if (_enabledDatenGrid == value)
                    return;
                _enabledDatenGrid = value;
                OnPropertyChanged(EnabledDatenGridPropertyName);
            }
        }

        /// <summary>
        /// Titel_PROP für das Label im Page
        /// </summary>
        public string Titel
        {
            get
            {
                return _titel;
            }
            set
            {
                // String == compares contents, so setting the same translated text again, e.g.
                // when the selected language did not change, raises no notification. The same
                // holds for the text properties below.
                if (_titel == value)
                    return;
                _titel = value;
                OnPropertyChanged(TitelPropertyName);
            }
        }

        /// <summary>
        /// ButtonHeaderSicherheitsGruppe_PROP für den Header
        /// in den Button für die SicherheitsGruppe Ansicht
        /// </summary>
        public string ButtonHeaderSicherheitsGruppe
        {
            get
            {
                return _buttonHeaderSicherheitsGruppe;
            }
            set
            {
                if (_buttonHeaderSicherheitsGruppe == value)
                    return;
                _buttonHeaderSicherheitsGruppe = value;
                OnPropertyChanged(ButtonHeaderSicherheitsGruppePropertyName);
            }
        }

        /// <summary>
        /// ButtonTextSicherheitsGruppe_PROP für den Text
        /// in den Button für die SicherheitGruppen Ansicht
        /// </summary>
        public string ButtonTextSicherheitsGruppe
        {
            get
            {
                return _buttonTextSicherheitsGruppe;
            }
            set
            {
                if (_buttonTextSicherheitsGruppe == value)
                    return;
                _buttonTextSicherheitsGruppe = value;
                // The constant passed here holds the value ButtonTextSicherheitsGruppe, which
                // matches this property's name.
                OnPropertyChanged(ButtonTextSicheheitsGruppePropertyName);
            }
        }

        /// <summary>
        /// ButtonHeaderBenutzer_PROP für den Header
        /// in den Button für die Benutzer Ansicht
        /// </summary>
        public string ButtonHeaderBenutzer
        {
            get
            {
                return _buttonHeaderBenutzer;
            }
            set
            {
                if (_buttonHeaderBenutzer == value)
                    return;
                _buttonHeaderBenutzer = value;
                OnPropertyChanged(ButtonHeaderBenutzerPropertyName);
            }
        }

        /// <summary>
        /// ButtonTextBenutzer_PROP für den Text
        /// in den Button für die Benutzer Ansicht
        /// </summary>
        public string ButtonTextBenutzer
        {
            get
            {
                return _buttonTextBenutzer;
            }
            set
            {
                if (_buttonTextBenutzer == value)
                    return;
                _buttonTextBenutzer = value;
                OnPropertyChanged(ButtonTextBenutzerPropertyName);
            }
        }

        /// <summary>
        /// ButtonHeaderBenutzerPasswort_PROP für den Header
        /// in den Button für die BenutzerPasswort Ansicht
        /// </summary>
        public string ButtonHeaderBenutzerPasswort
        {
            get
            {
                return _buttonHeaderBenutzerPasswort;
            }
            set
            {
                if (_buttonHeaderBenutzerPasswort == value)
                    return;
                _buttonHeaderBenutzerPasswort = value;
                OnPropertyChanged(ButtonHeaderBenutzerPasswortPropertyName);
            }
        }

        /// <summary>
        /// ButtonTextBenutzerPasswort_PROP für den Text
        /// in den Button für die BenutzerPasswort Ansicht
        /// </summary>
        public string ButtonTextBenutzerPasswort
        {
            get
            {
                return _buttonTextBenutzerPasswort;
            }
            set
            {
                if (_buttonTextBenutzerPasswort == value)
                    return;
                _buttonTextBenutzerPasswort = value;
                OnPropertyChanged(ButtonTextBenutzerPasswortPropertyName);
            }
        }

        /// <summary>
        /// ToolTipZurueck_PROP für den ToolTip
        /// am Button Zurueck
        /// </summary>
        public string ToolTipZurueck
        {
            get
            {
                return _toolTipZurueck;
            }
            set
            {
                if (_toolTipZurueck == value)
                    return;
                _toolTipZurueck = value;
                OnPropertyChanged(ToolTipZurueckPropertyName);
            }
        }

        #endregion //Properties

        #region Propertymethoden
        /// <summary>
        /// Methode um das gewollte Child
        /// in den UserControl zu laden
        /// </summary>
        private void LoadContent(string action)
        {
            // The wait cursor is shown before the permission lookup and reset after the switch.
            // That reset is reached on every path, including an action key that matches no case
            // and leaves the content unchanged.
            AOGlobal.SetMouseCursorToWait();

            switch (action)
            {
                case "sicherheitsgruppe":
                    {
                        // The first three arguments are the same for all three tiles, and only the
                        // last one differs between them. Any result other than KeineBerechtigung,
                        // at whatever level, shows the view.
                        AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode checkBer = AODB.AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AOGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 10, 100000, 100010);
                        if (checkBer != AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeineBerechtigung)
                        {
                            AktuellerContent = this.SicherheitsGruppeMain;
                        }
                        else
                        {
                            // The cursor is reset before the modal message box, so no wait cursor
                            // shows while the box waits for OK. Clearing the content afterwards
                            // keeps a previously shown view from staying visible.
                            AOGlobal.SetMouseCursorToNull();
                            WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_KeineBerechtigung_Text, AOResource.MSG_Box_KeineBerechtigung_Titel, MessageBoxButton.OK, MessageBoxImage.Warning);
                            this.AktuellerContent = null;
                        }
                    }
                    break;
                case "benutzer":
                    {
                        // Same check as the security-group case, with the last argument selecting
                        // the user view.
                        AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode checkBer = AODB.AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AOGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 10, 100000, 100020);
                        if (checkBer != AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeineBerechtigung)
                        {
                            AktuellerContent = this.BenutzerMain;
                        }
                        else
                        {
                            AOGlobal.SetMouseCursorToNull();
                            WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_KeineBerechtigung_Text, AOResource.MSG_Box_KeineBerechtigung_Titel, MessageBoxButton.OK, MessageBoxImage.Warning);
                            this.AktuellerContent = null;
                        }
                    }
                    break;
                case "benutzerPasswort":
                    {
                        // Same check again, with the last argument selecting the password change.
                        AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode checkBer = AODB.AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AOGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 10, 100000, 100030);
                        if (checkBer != AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeineBerechtigung)
                        {
                            // The main area is emptied first. The dialog then opens through
                            // LoadLockContent, which disables the data grid and shows the overlay.
                            this.AktuellerContent = null;
                            this.LoadLockContent("showBenutzerPasswortAendern");
                        }
                        else
                        {
                            AOGlobal.SetMouseCursorToNull();
                            WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_KeineBerechtigung_Text, AOResource.MSG_Box_KeineBerechtigung_Titel, MessageBoxButton.OK, MessageBoxImage.Warning);
                            this.AktuellerContent = null;
                        }
                    }
                    break;
            }

            AOGlobal.SetMouseCursorToNull();
        }

        /// <summary>
        /// Methode um das gewollte Child
        /// in den UserControl Content zu laden
        /// </summary>
        private void LoadLockContent(string action)
        {
            // Each case disables the data grid, makes the overlay visible and assigns a newly
            // created view, so a dialog never keeps state from an earlier opening. An action that
            // matches no case changes nothing.
            switch (action)
            {
                case "showSicherheitsGruppeDetail":
                    this.EnabledDatenGrid = false;
                    this.VisibilityLockContent = System.Windows.Visibility.Visible;
                    var ucLockContentSG = new UCSicherheitsGruppeDetailView();
                    AktuellerLockContent = ucLockContentSG;
                    break;
                case "showBenutzerDetail":
                    this.EnabledDatenGrid = false;
                    this.VisibilityLockContent = System.Windows.Visibility.Visible;
                    var ucLockContentB = new UCBenutzerDetailView();
                    AktuellerLockContent = ucLockContentB;
                    break;
                case "showBerechtigungsDetail":
                    this.EnabledDatenGrid = false;
                    this.VisibilityLockContent = System.Windows.Visibility.Visible;
                    var ucLockContentBer = new UCBerechtigungView();
                    AktuellerLockContent = ucLockContentBer;
                    break;
                case "showBenutzerPasswortAendern":
                    this.EnabledDatenGrid = false;
                    this.VisibilityLockContent = System.Windows.Visibility.Visible;
                    var ucLockContentBenPw = new UCBenutzerPasswortAendernView();
                    AktuellerLockContent = ucLockContentBenPw;
                    break;
            }
        }

        /// <summary>
        /// Methode damit der Content im
        /// LockcontentBereich wieder
        /// entladen werden kann
        /// </summary>
        private void UnLoadLockContent(string action)
        {
            // The overlay view is cleaned up before it is dropped, but only if the view object
            // itself implements IAOCleanup; otherwise it is just released.
            IAOCleanup cleanupInLockContent = AktuellerLockContent as IAOCleanup;
            if (cleanupInLockContent != null)
                cleanupInLockContent.AOCleanup();

            // The overlay is closed and the grid re-enabled for every action, even one that
            // matches no case below.
            this.AktuellerLockContent = null;
            this.EnabledDatenGrid = true;
            this.VisibilityLockContent = Visibility.Collapsed;

            switch (action)
            {
                // Closing either the security-group detail or the permission detail returns focus
                // to the security-group table, e.g. unShowBerechtigungsDetail sends the request
                // for tableViewSicherheitsGruppe.
                case "unShowSicherheitsGruppeDetail":
                case "unShowBerechtigungsDetail":
                    {
                        SetFocusEelementUCSicherheitsGruppeViewModelMessage msg = WeakReferenceMessenger.Default.Send(new SetFocusEelementUCSicherheitsGruppeViewModelMessage("tableViewSicherheitsGruppe"));
                    }
                    break;
                // Closing the user detail returns focus to the user table.
                case "unShowBenutzerDetail":
                    {
                        SetFocusEelementUCBenutzerViewModelMessage msg = WeakReferenceMessenger.Default.Send(new SetFocusEelementUCBenutzerViewModelMessage("tableViewBenutzer"));
                    }
                    break;
                // Closing the password dialog asks this screen's view to focus the password tile
                // button again.
                case "unShowBenutzerPasswortAendern":
                    {
                        SetFocusEelementUCMainBenutzerViewMessage msg = WeakReferenceMessenger.Default.Send(new SetFocusEelementUCMainBenutzerViewMessage("buttonBenutzerPasswort"));
                    }
                    break;
            }
        }

        /// <summary>
        /// Methode um Inhalte bei der ändern
        /// der Sprache zu übersetzen
        /// </summary>
        private void OnChangedBenutzerEinstellung()
        {
            // Reads every displayed text again from the resources; this is the same set of entries
            // that the field initializers read.
            this.Titel = AOResource.ACE_BenutzerVerwaltung_Titel;
            this.ToolTipZurueck = AOResource.TXT_Zurueck;
            this.ButtonHeaderSicherheitsGruppe = AOResource.TXT_SicherheitsGruppe;
            this.ButtonTextSicherheitsGruppe = AOResource.ACE_BenutzerVerwaltung_ButtonText_SicherheitsGruppe;
            this.ButtonHeaderBenutzer = AOResource.ACE_BenutzerVerwaltung_ButtonHeader_Benutzer;
            this.ButtonTextBenutzer = AOResource.ACE_BenutzerVerwaltung_ButtonText_Benutzer;
            this.ButtonHeaderBenutzerPasswort = AOResource.ACE_BenutzerVerwaltung_ButtonHeader_BenutzerPasswort;
            this.ButtonTextBenutzerPasswort = AOResource.ACE_BenutzerVerwaltung_ButtonText_BenutzerPasswort;

            // The main area is cleared and both cached views are rebuilt, so the next tile click
            // shows views created after the change.
            this.AktuellerContent = null;

            this.BenutzerMain = new UCBenutzerView();
            this.SicherheitsGruppeMain = new UCSicherheitsGruppeView();
        }
        #endregion Propertymethoden

        /// <summary>
        /// Methode um die Events sauber
        /// frei zu geben
        /// </summary>
        public void AOCleanup()
        {
            //IMPORTANT: Bitte unregister aller Messengers hier machen
            WeakReferenceMessenger.Default.Unregister<OnChangedUCBenutzerEinstellungenViewModelMessage>(this);
            // Removes each of the four registrations made in the constructor, then clears any
            // remaining registrations of this recipient on the base class messenger.
            WeakReferenceMessenger.Default.Unregister<ActionContentUCMainBenutzerViewModelMessage>(this);
            WeakReferenceMessenger.Default.Unregister<LoadLockContentUCMainBenutzerViewModelMessage>(this);
            WeakReferenceMessenger.Default.Unregister<UnLoadLockContentUCMainBenutzerViewModelMessage>(this);
            this.Messenger.UnregisterAll(this);
            // Runs the ObservableRecipient deactivation hook, including its default handling and
            // any override of it.
            this.OnDeactivated();
        }
    }
}
