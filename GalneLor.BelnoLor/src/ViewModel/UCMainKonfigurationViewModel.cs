/*
 * Drives a configuration screen whose bound view shows resource-based texts, a theme name and
 * buttons for application settings, user settings and database settings. The application and user
 * settings buttons first pass a permission check in LoadContent. They then open a modal-like
 * overlay through LoadLockContent, which disables the data grid and shows a freshly created
 * settings view. The database settings button only reveals two further buttons, which open backup
 * and restore dialogs. Messenger messages let other components open or close the overlay and
 * refresh all texts after user settings change, and AOCleanup must be called to drop those
 * registrations.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.WindowsUI;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GalneLor.BelnoLor.ViewModel
{
    /// <summary>
    /// Holds the state of one configuration screen: the overlay view and its visibility, the grid's
    /// enabled flag and the bound texts; IAOCleanup lets owners release its messenger
    /// registrations.
    /// </summary>
    public class UCMainKonfigurationViewModel : ObservableRecipient, IAOCleanup
    {
        /// <summary>
        /// Registers the message handlers directly here rather than in OnActivated, so they receive
        /// messages from construction onward until AOCleanup unregisters them.
        /// </summary>
        public UCMainKonfigurationViewModel()
        {
            // Any change of user settings re-reads the theme and every bound text; the message
            // content itself is not used.
            Messenger.Register<OnChangedUCBenutzerEinstellungenViewModelMessage>(this, (r, m) =>
            {
                OnChangedBenutzerEinstellung();
            });

            // The message's ControlName is used as the action key of LoadLockContent, so only
            // "showApplikationsEinstellungen" and "showBenutzerEinstellungen" have an effect; this
            // path goes straight to the overlay and does not pass through the permission check in
            // LoadContent.
            Messenger.Register<LoadLockContentUCMainKonfigurationViewModelMessage>(this, (r, m) =>
            {
                LoadLockContent(m.ControlName);
            });

            // Every ControlName closes the overlay; the name only decides which button gets focus
            // afterwards.
            Messenger.Register<UnLoadLockContentUCMainKonfigurationViewModelMessage>(this, (r, m) =>
            {
                UnLoadLockContent(m.ControlName);
            });

            // LoadedCommand is meant to be bound to the view's Loaded event, so OnLoaded runs each
            // time the view is loaded, not just once.
            LoadedCommand = new RelayCommand(OnLoaded);
            ZurueckCommand = new RelayCommand(ZurueckExecute);
            // Each CanExecute delegate returns true, so these buttons are never disabled through
            // their commands; disabling happens only through EnabledDatenGrid and
            // VisibilitySystemDBButtons.
            ButtonApplikationsEinstellungenCommand = new RelayCommand(ButtonApplikationsEinstellungenExecute, ButtonApplikationsEinstellungenCanExecute);
            ButtonBenutzerEinstellungenCommand = new RelayCommand(ButtonBenutzerEinstellungenExecute, ButtonBenutzerEinstellungenCanExecute);
            ButtonDatenbankEinstellungenCommand = new RelayCommand(ButtonDatenbankEinstellungenExecute, ButtonDatenbankEinstellungenCanExecute);
            ButtonSystemDBSichernCommand = new RelayCommand(ButtonSystemDBSichernExecute, ButtonSystemDBSichernCanExecute);
            ButtonSystemDBZurueckholenCommand = new RelayCommand(ButtonSystemDBZurueckholenExecute, ButtonSystemDBZurueckholenCanExecute);
        }

        #region Commands

        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand ZurueckCommand { get; private set; }
        public RelayCommand ButtonApplikationsEinstellungenCommand { get; private set; }
        public RelayCommand ButtonBenutzerEinstellungenCommand { get; private set; }
        public RelayCommand ButtonDatenbankEinstellungenCommand { get; private set; }
        public RelayCommand ButtonSystemDBSichernCommand { get; private set; }
        public RelayCommand ButtonSystemDBZurueckholenCommand { get; private set; }

        #endregion Commands

        #region Properties

        /// <summary>
        /// The *PropertyName constants are the strings passed to OnPropertyChanged, so each must
        /// match its property name exactly or bindings will not refresh.
        /// </summary>
        public const string BackgroundColorPropertyName = "BackgroundColor";
        /// <summary>
        /// Starts transparent and is not changed anywhere in this class.
        /// </summary>
        private SolidColorBrush _backgroundColor = new SolidColorBrush(Colors.Transparent);

        public SolidColorBrush BackgroundColor
        {
            get
            {
                return _backgroundColor;
            }

            set
            {
                // Brushes are compared by reference, so assigning a new brush with the same color
                // still raises PropertyChanged.
                if (_backgroundColor == value)
                {
                    return;
                }

                _backgroundColor = value;
                OnPropertyChanged(BackgroundColorPropertyName);
            }
        }

        public const string AktuellerContentPropertyName = "AktuellerContent";
        /// <summary>
        /// This class only ever assigns null to AktuellerContent; the settings views are shown
        /// through AktuellerLockContent instead.
        /// </summary>
        private UserControl _aktuellerContent;

        public UserControl AktuellerContent
        {
            get
            {
                return _aktuellerContent;
            }

            set
            {
                if (_aktuellerContent == value)
                {
                    return;
                }

                _aktuellerContent = value;
                OnPropertyChanged(AktuellerContentPropertyName);
            }
        }

        public const string AktuellerLockContentPropertyName = "AktuellerLockContent";
        /// <summary>
        /// Holds the settings view currently shown in the overlay, or null when no overlay is open;
        /// UnLoadLockContent reads it to decide whether cleanup is needed.
        /// </summary>
        private UserControl _aktuellerLockContent;

        public UserControl AktuellerLockContent
        {
            get
            {
                return _aktuellerLockContent;
            }

            set
            {
                if (_aktuellerLockContent == value)
                {
                    return;
                }

                _aktuellerLockContent = value;
                OnPropertyChanged(AktuellerLockContentPropertyName);
            }
        }

        public const string EnabledDatenGridPropertyName = "EnabledDatenGrid";
        /// <summary>
        /// True while no overlay is open; LoadLockContent sets it to false and UnLoadLockContent
        /// sets it back to true.
        /// </summary>
        private Boolean _enabledDatenGrid = true;

        public Boolean EnabledDatenGrid
        {
            get
            {
                return _enabledDatenGrid;
            }

            set
            {
                if (_enabledDatenGrid == value)
                {
                    return;
                }

                _enabledDatenGrid = value;
                OnPropertyChanged(EnabledDatenGridPropertyName);
            }
        }


        public const string VisibilityLockContentPropertyName = "VisibilityLockContent";
        /// <summary>
        /// Hidden rather than Collapsed, so the overlay area keeps its layout space when not shown.
        /// </summary>
        private Visibility _visibilityLockContent = Visibility.Hidden;

        public Visibility VisibilityLockContent
        {
            get
            {
                return _visibilityLockContent;
            }

            set
            {
                if (_visibilityLockContent == value)
                {
                    return;
                }

                _visibilityLockContent = value;
                OnPropertyChanged(VisibilityLockContentPropertyName);
            }
        }

        public const string TitelPropertyName = "Titel";
        /// <summary>
        /// Texts start with the current resource values and are only refreshed when a user settings
        /// change message arrives.
        /// </summary>
        private string _titel = Resources.Resources.AOResource.ACE_KonfigurationsVerwaltung_Titel;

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

        public const string ButtonHeaderApplikationsEinstellungPropertyName = "ButtonHeaderApplikationsEinstellung";
        private string _buttonHeaderApplikationsEinstellung = Resources.Resources.AOResource.ACE_Konfiguration_ButtonHeader_ApplikationsEinstellungen;

        public string ButtonHeaderApplikationsEinstellung
        {
            get
            {
                return _buttonHeaderApplikationsEinstellung;
            }

            set
            {
                if (_buttonHeaderApplikationsEinstellung == value)
                {
                    return;
                }

                _buttonHeaderApplikationsEinstellung = value;
                OnPropertyChanged(ButtonHeaderApplikationsEinstellungPropertyName);
            }
        }

        public const string ButtonTextApplikationsEinstellungPropertyName = "ButtonTextApplikationsEinstellung";
        private string _buttonTextApplikationsEinstellung = Resources.Resources.AOResource.ACE_Konfiguration_ButtonText_ApplikationsEinstellungen;

        public string ButtonTextApplikationsEinstellung
        {
            get
            {
                return _buttonTextApplikationsEinstellung;
            }

            set
            {
                if (_buttonTextApplikationsEinstellung == value)
                {
                    return;
                }

                _buttonTextApplikationsEinstellung = value;
                OnPropertyChanged(ButtonTextApplikationsEinstellungPropertyName);
            }
        }

        public const string ButtonHeaderBenutzerEinstellungPropertyName = "ButtonHeaderBenutzerEinstellung";
        private string _buttonHeaderBenutzerEinstellung = Resources.Resources.AOResource.ACE_Konfiguration_ButtonHeader_BenutzerEinstellungen;

        public string ButtonHeaderBenutzerEinstellung
        {
            get
            {
                return _buttonHeaderBenutzerEinstellung;
            }

            set
            {
                if (_buttonHeaderBenutzerEinstellung == value)
                {
                    return;
                }

                _buttonHeaderBenutzerEinstellung = value;
                OnPropertyChanged(ButtonHeaderBenutzerEinstellungPropertyName);
            }
        }

        public const string ButtonTextBenutzerEinstellungPropertyName = "ButtonTextBenutzerEinstellung";
        private string _buttonTextBenutzerEinstellung = Resources.Resources.AOResource.ACE_Konfiguration_ButtonText_BenutzerEinstellungen;

        public string ButtonTextBenutzerEinstellung
        {
            get
            {
                return _buttonTextBenutzerEinstellung;
            }

            set
            {
                if (_buttonTextBenutzerEinstellung == value)
                {
                    return;
                }

                _buttonTextBenutzerEinstellung = value;
                OnPropertyChanged(ButtonTextBenutzerEinstellungPropertyName);
            }
        }

        public const string ButtonHeaderDatenbankEinstellungPropertyName = "ButtonHeaderDatenbankEinstellung";
        private string _buttonHeaderDatenbankEinstellung = Resources.Resources.AOResource.TXT_DatenbankEinstellungen;

        public string ButtonHeaderDatenbankEinstellung
        {
            get
            {
                return _buttonHeaderDatenbankEinstellung;
            }

            set
            {
                if (_buttonHeaderDatenbankEinstellung == value)
                {
                    return;
                }

                _buttonHeaderDatenbankEinstellung = value;
                OnPropertyChanged(ButtonHeaderDatenbankEinstellungPropertyName);
            }
        }

        public const string ButtonTextDatenbankEinstellungPropertyName = "ButtonTextDatenbankEinstellung";
        private string _buttonTextDatenbankEinstellung = Resources.Resources.AOResource.BUT_DatenbankEinstellungen;

        public string ButtonTextDatenbankEinstellung
        {
            get
            {
                return _buttonTextDatenbankEinstellung;
            }

            set
            {
                if (_buttonTextDatenbankEinstellung == value)
                {
                    return;
                }

                _buttonTextDatenbankEinstellung = value;
                OnPropertyChanged(ButtonTextDatenbankEinstellungPropertyName);
            }
        }

        public const string ToolTipZurueckPropertyName = "ToolTipZurueck";
        private string _toolTipZurueck = Resources.Resources.AOResource.TXT_Zurueck;

        public string ToolTipZurueck
        {
            get
            {
                return _toolTipZurueck;
            }

            set
            {
                if (_toolTipZurueck == value)
                {
                    return;
                }

                _toolTipZurueck = value;
                OnPropertyChanged(ToolTipZurueckPropertyName);
            }
        }

        public const string ThemeNamePropertyName = "ThemeName";
        /// <summary>
        /// Stays empty until the first user settings change message copies the user's configured
        /// theme.
        /// </summary>
        private string _themeName = "";

        public string ThemeName
        {
            get
            {
                return _themeName;
            }

            set
            {
                if (_themeName == value)
                {
                    return;
                }

                _themeName = value;
                OnPropertyChanged(ThemeNamePropertyName);
            }
        }

        public const string VisibilitySystemDBButtonsPropertyName = "VisibilitySystemDBButtons";
        /// <summary>
        /// The backup and restore buttons start collapsed and are shown only after the database
        /// settings button is pressed.
        /// </summary>
        private Visibility _visibilitySystemDBButtons = Visibility.Collapsed;

        public Visibility VisibilitySystemDBButtons
        {
            get
            {
                return _visibilitySystemDBButtons;
            }

            set
            {
                if (_visibilitySystemDBButtons == value)
                {
                    return;
                }

                _visibilitySystemDBButtons = value;
                OnPropertyChanged(VisibilitySystemDBButtonsPropertyName);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Collapses the backup and restore buttons on every load, so a view that is loaded again
        /// always starts with the main buttons only.
        /// </summary>
        private void OnLoaded()
        {
            VisibilitySystemDBButtons = Visibility.Collapsed;

            // Asks the view, through the messenger, to focus the element named
            // "buttonApplikationsEinstellung"; the returned message is not used.
            SetFocusEelementUCMainKonfigurationViewMessage message = Messenger.Send(new SetFocusEelementUCMainKonfigurationViewMessage("buttonApplikationsEinstellung"));
        }

        /// <summary>
        /// Navigation back is delegated by sending "center" to the tile center; this view model
        /// does not change its own state here.
        /// </summary>
        private void ZurueckExecute()
        {
            ActionTileCenterMainCenterModelMessage message = Messenger.Send(new ActionTileCenterMainCenterModelMessage("center"));
        }

        private Boolean ButtonApplikationsEinstellungenCanExecute()
        {
            Boolean returnValue = true;

            return returnValue;
        }

        /// <summary>
        /// Hides the database buttons before opening the overlay, so they do not stay visible
        /// behind it.
        /// </summary>
        private void ButtonApplikationsEinstellungenExecute()
        {
            VisibilitySystemDBButtons = Visibility.Collapsed;

            LoadContent("applikationsEinstellungen");
        }

        private Boolean ButtonBenutzerEinstellungenCanExecute()
        {
            Boolean returnValue = true;

            return returnValue;
        }

        private void ButtonBenutzerEinstellungenExecute()
        {
            VisibilitySystemDBButtons = Visibility.Collapsed;

            LoadContent("benutzerEinstellungen");
        }

        private Boolean ButtonDatenbankEinstellungenCanExecute()
        {
            Boolean returnValue = true;

            return returnValue;
        }

        /// <summary>
        /// Only reveals the backup and restore buttons; no content or overlay is loaded.
        /// </summary>
        private void ButtonDatenbankEinstellungenExecute()
        {
            VisibilitySystemDBButtons = Visibility.Visible;
        }

        private Boolean ButtonSystemDBSichernCanExecute()
        {
            Boolean returnValue = true;

            return returnValue;
        }

        /// <summary>
        /// Opens the backup dialog for the multiple-Mandant kind; any exception is logged and
        /// swallowed, so the command never throws into the UI.
        /// </summary>
        private void ButtonSystemDBSichernExecute()
        {
            try
            {
                AOUDatensicherung.MandantDatensicherungErstellenDialog(AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.MehrereMandant);
            }
            catch (Exception ex)
            {
                // GetBaseException records the innermost exception, so a wrapped failure is logged
                // by its root cause.
                AALGlobalLog.Write(TraceLevel.Error, $"{ex.GetBaseException()}", true, "");
            }
        }

        private Boolean ButtonSystemDBZurueckholenCanExecute()
        {
            Boolean returnValue = true;

            return returnValue;
        }

        /// <summary>
        /// Mirrors the backup command for restore: same multiple-Mandant kind, same log-and-swallow
        /// handling.
        /// </summary>
        private void ButtonSystemDBZurueckholenExecute()
        {
            try
            {
                AOUDatensicherung.MandantDatensicherungZurueckHolenDialog(AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.MehrereMandant);   
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, $"{ex.GetBaseException()}", true, "");
            }
        }

        /// <summary>
        /// Checks the user's right for the requested settings area before opening it; the two cases
        /// differ only in the last code passed to GetBenutzerBerechtigung and in the overlay they
        /// request. An unknown action falls through the switch and does nothing.
        /// </summary>
        private void LoadContent(String action)
        {
            switch (action)
            {
                case "applikationsEinstellungen":
                    // Zugriff überprüfen
                    AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode aktivitaetsCodeA = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 10, 102000, 102010);
                    // Only the BEWD_Anzeigen result refuses access; any other returned code lets
                    // the overlay open.
                    if (aktivitaetsCodeA == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.BEWD_Anzeigen)
                    {
                        // The cursor is reset before the message box appears, so the user is not
                        // left with a busy cursor while the warning is shown.
                        AALGlobal.SetMouseCursorToNull();

                        DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, Resources.Resources.AOResource.MSG_Box_KeineBerechtigung_Text, Resources.Resources.AOResource.MSG_Box_KeineBerechtigung_Titel, MessageBoxButton.OK, MessageBoxImage.Warning);

                        // On refusal the main content is cleared and no overlay is opened, so
                        // EnabledDatenGrid stays true.
                        AktuellerContent = null;

                        return;
                    }

                    // The main content is cleared before the overlay opens, so nothing remains
                    // under it.
                    AktuellerContent = null;

                    LoadLockContent("showApplikationsEinstellungen");

                    return;

                case "benutzerEinstellungen":
                    // Zugriff überprüfen
                    AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode aktivitaetsCodeB = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 10, 102000, 102020);
                    if (aktivitaetsCodeB == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.BEWD_Anzeigen)
                    {
                        AALGlobal.SetMouseCursorToNull();

                        DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, Resources.Resources.AOResource.MSG_Box_KeineBerechtigung_Text, Resources.Resources.AOResource.MSG_Box_KeineBerechtigung_Titel, MessageBoxButton.OK, MessageBoxImage.Warning);

                        AktuellerContent = null;

                        return;
                    }

                    AktuellerContent = null;

                    LoadLockContent("showBenutzerEinstellungen");

                    return;
            }
        }

        /// <summary>
        /// Locks the screen before setting the view: the grid is disabled and the overlay made
        /// visible, then a new view instance is assigned. Each call creates a new view; calling
        /// again while an overlay is open replaces it, and AOCleanup is run only by
        /// UnLoadLockContent.
        /// </summary>
        private void LoadLockContent(String action)
        {
            switch (action)
            {
                case "showApplikationsEinstellungen":
                    EnabledDatenGrid = false;

                    VisibilityLockContent = Visibility.Visible;

                    View.UCApplikationsEinstellungView applikationsEinstellungView = new View.UCApplikationsEinstellungView();
                    AktuellerLockContent = applikationsEinstellungView;

                    return;

                case "showBenutzerEinstellungen":
                    EnabledDatenGrid = false; 

                    VisibilityLockContent = Visibility.Visible;

                    View.UCBenutzerEinstellungenView benutzerEinstellungenView = new View.UCBenutzerEinstellungenView();
                    AktuellerLockContent = benutzerEinstellungenView;

                    return;
            }

        }

        /// <summary>
        /// Closes the overlay for any action value: the view is cleaned up and dropped, then the
        /// grid and visibility are restored in reverse of LoadLockContent.
        /// </summary>
        private void UnLoadLockContent(String action)
        {
            // The cast is to the view object itself, so cleanup runs only if that UserControl
            // implements IAOCleanup; otherwise the step is skipped.
            IAOCleanup aoViewModel = AktuellerLockContent as IAOCleanup;
            if (aoViewModel != null)
            {
                aoViewModel.AOCleanup();
            }

            // Cleared only after cleanup, so AOCleanup still runs on a live view.
            AktuellerLockContent = null;

            EnabledDatenGrid = true;

            VisibilityLockContent = Visibility.Hidden;

            // Focus goes back to the button that opened the overlay; any other action leaves focus
            // unchanged.
            switch (action)
            {
                case "unShowApplikationsEinstellungen":
                    SetFocusEelementUCMainKonfigurationViewMessage messageA = Messenger.Send(new SetFocusEelementUCMainKonfigurationViewMessage("buttonApplikationsEinstellung"));

                    return;

                case "unShowBenutzerEinstellungen":
                    SetFocusEelementUCMainKonfigurationViewMessage messageOrgEinheit = Messenger.Send(new SetFocusEelementUCMainKonfigurationViewMessage("buttonBenutzerEinstellung"));

                    return;
            }
        }

        /// <summary>
        /// Re-reads the theme and each resource text, so bound labels show the current resource
        /// values; setters raise PropertyChanged only for values that actually changed.
        /// </summary>
        private void OnChangedBenutzerEinstellung()
        {
            ThemeName = AALGlobal.GLBenutzerKonfigurationen.Theme;

            Titel = Resources.Resources.AOResource.ACE_KonfigurationsVerwaltung_Titel;
            ToolTipZurueck = Resources.Resources.AOResource.TXT_Zurueck;
            ButtonHeaderApplikationsEinstellung = Resources.Resources.AOResource.ACE_Konfiguration_ButtonHeader_ApplikationsEinstellungen;
            ButtonTextApplikationsEinstellung = Resources.Resources.AOResource.ACE_Konfiguration_ButtonText_ApplikationsEinstellungen;

            ButtonHeaderBenutzerEinstellung = Resources.Resources.AOResource.ACE_Konfiguration_ButtonHeader_BenutzerEinstellungen;
            ButtonTextBenutzerEinstellung = Resources.Resources.AOResource.ACE_Konfiguration_ButtonText_BenutzerEinstellungen;

            ButtonHeaderDatenbankEinstellung = Resources.Resources.AOResource.TXT_DatenbankEinstellungen;
            ButtonTextDatenbankEinstellung = Resources.Resources.AOResource.BUT_DatenbankEinstellungen;
        }

        /// <summary>
        /// Removes the three typed registrations, then UnregisterAll removes any others held for
        /// this instance, so after this call the object receives no further messages through them.
        /// </summary>
        public void AOCleanup()
        {
            Messenger.Unregister<OnChangedUCBenutzerEinstellungenViewModelMessage>(this);
            Messenger.Unregister<LoadLockContentUCMainKonfigurationViewModelMessage>(this);
            Messenger.Unregister<UnLoadLockContentUCMainKonfigurationViewModelMessage>(this);

            this.Messenger.UnregisterAll(this);
            // OnDeactivated is ObservableRecipient's deactivation hook, called so any
            // activation-related teardown in this class or a subclass also runs.
            this.OnDeactivated();
        }
        #endregion Methods
    }


}
