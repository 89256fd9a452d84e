/*
 * Backs a dialog that activates a license either for the running computer or for another computer
 * identified by a typed fingerprint. OnLoaded pulls the user settings, selects this-computer mode
 * and requests focus. The two mode flags decide which inputs ValidationDetail checks and which
 * machine data ComputerAktivierenExecute sends. Each query of the IDataErrorInfo indexer records
 * pass or fail in ValidProperties, recomputes AllPropertiesValid and refreshes the activate
 * command. A successful activation is followed, for this computer only, by key validation and a
 * local save, and then by a close message.
 */
using GalneLor.Utilities.AOMessage;
using GalneLor.Global;
using DevExpress.Mvvm;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using GalneLor.Resources.Resources;
using System.ComponentModel;
using GalneLor.Utilities.Lizenzierung;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1;
using NSToken = GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSToken;
using NSUser = GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSUser;
using Newtonsoft.Json;

namespace GalneLor.Utilities
{
    public class WIMaschineAktivierenViewModel : ObservableRecipient, IDataErrorInfo
    {
        #region ValidateDictionary

        /// <summary>
        /// Maps a property name to whether its last validation passed. The indexer adds an entry
        /// for every name the view asks about, and AllPropertiesValid is true only when every entry
        /// is true.
        /// </summary>
        Dictionary<string, bool> ValidProperties;

        #endregion ValidateDictionary

        #region Commands

        /// <summary>
        /// Runs OnLoaded, the only place that sets up the settings, mode flags, title and focus.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }
        /// <summary>
        /// Enabled only while AllPropertiesValid is true. The indexer calls NotifyCanExecuteChanged
        /// after every validation, so the enabled state stays current.
        /// </summary>
        public RelayCommand ComputerAktivierenCommand { get; private set; }
        /// <summary>
        /// Runs OnClose, which always clears Cancel, so closing is never blocked here.
        /// </summary>
        public RelayCommand<System.ComponentModel.CancelEventArgs> CloseCommand { get; private set; }
        /// <summary>
        /// Sends a close message with the Abbruch action instead of closing a window directly.
        /// </summary>
        public RelayCommand AbbruchCommand { get; private set; }

        #endregion Commands

        #region Propperty
        /// <summary>
        /// Each property setter below compares the new value with the current one and returns early
        /// when they are equal, so PropertyChanged is raised only on a real change.
        /// </summary>
        public const string StartOwnerWindowPropertyName = nameof(StartOwnerWindow);
        /// <summary>
        /// Starts as a fresh Window, and message boxes use it as their owner until the caller
        /// replaces it.
        /// </summary>
        private Window _startOwnerWindow = new Window();
        public Window StartOwnerWindow
        {
            get => _startOwnerWindow;

            set
            {
                if (_startOwnerWindow == value)
                {
                    return;
                }

                _startOwnerWindow = value;
                OnPropertyChanged(StartOwnerWindowPropertyName);
            }
        }

        public const string StartKGUserTokenPropertyName = nameof(StartKGUserToken);
        /// <summary>
        /// None of StartKGUserToken, StartKGUser, StartLizenzDisplay and
        /// StartFingerprintAktuelleMaschine is assigned in this class. The caller must set them to
        /// non-null values before activation. StartFingerprintAktuelleMaschine must also be set
        /// before validation runs in other-computer mode.
        /// </summary>
        private NSToken.KGToken _startKGUserToken;
        public NSToken.KGToken StartKGUserToken
        {
            get => _startKGUserToken;

            set
            {
                if (_startKGUserToken == value)
                {
                    return;
                }

                _startKGUserToken= value;
                OnPropertyChanged(StartKGUserTokenPropertyName);
            }
        }

        public const string StartKGUserPropertyName = nameof(StartKGUser);
        private NSUser.KGUser _startKGUser;
        public NSUser.KGUser StartKGUser
        {
            get => _startKGUser;

            set
            {
                if (_startKGUser == value)
                {
                    return;
                }

                _startKGUser= value;
                OnPropertyChanged(StartKGUserPropertyName);
            }
        }

        public const string StartLizenzDisplayPropertyName = nameof(StartLizenzDisplay);
        /// <summary>
        /// Its LizenzData supplies the license for the module check and for activation. Its
        /// AnzMaxMaschinen decides whether a fingerprint history is written.
        /// </summary>
        private LizenzDisplay _startLizenzDisplay;
        public LizenzDisplay StartLizenzDisplay
        {
            get => _startLizenzDisplay;

            set
            {
                if (_startLizenzDisplay == value)
                {
                    return;
                }

                _startLizenzDisplay = value;
                OnPropertyChanged(StartLizenzDisplayPropertyName);
            }
        }

        public const string StartFingerprintAktuelleMaschinePropertyName = nameof(StartFingerprintAktuelleMaschine);
        /// <summary>
        /// Used for this-computer activation and key validation. In other-computer mode it is used
        /// to reject a typed fingerprint that equals the current machine's.
        /// </summary>
        private AALStrukAktuellerMaschinenFingerprint _startFingerprintAktuelleMaschine;
        public AALStrukAktuellerMaschinenFingerprint StartFingerprintAktuelleMaschine
        {
            get => _startFingerprintAktuelleMaschine;

            set
            {
                if (_startFingerprintAktuelleMaschine == value)
                {
                    return;
                }

                _startFingerprintAktuelleMaschine = value;
                OnPropertyChanged(StartFingerprintAktuelleMaschinePropertyName);
            }
        }

        public const string DialogResultPropertyName = nameof(DialogResult);
        private bool _dialogResult = false;
        public bool DialogResult
        {
            get => _dialogResult;

            set
            {
                if (_dialogResult == value)
                {
                    return;
                }

                _dialogResult = value;
                OnPropertyChanged(DialogResultPropertyName);
            }
        }

        public const string NurAnzeigenPropertyName = nameof(NurAnzeigen);
        /// <summary>
        /// The NurAnzeigen and NurAnzeigenInvers fields are independent; only SetNurAnzeigen keeps
        /// them opposite.
        /// </summary>
        private bool _nurAnzeigen;
        public bool NurAnzeigen
        {
            get => _nurAnzeigen;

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

        public const string NurAnzeigenInversPropertyName = nameof(NurAnzeigenInvers);
        private bool _nurAnzeigenInvers;
        public bool NurAnzeigenInvers
        {
            get => _nurAnzeigenInvers;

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

        public const string TitelPropertyName = nameof(Titel);
        /// <summary>
        /// SetTitel fills Titel and Text with the same resource text.
        /// </summary>
        private string _titel = string.Empty;
        public string Titel
        {
            set
            {
                if (_titel == value)
                {
                    return;
                }

                _titel = value;
                OnPropertyChanged(TitelPropertyName);
            }

            get
            {
                return _titel;
            }
        }

        public const string TextPropertyName = nameof(Text);
        private string _text = string.Empty;
        public string Text
        {
            set
            {
                if (_text == value)
                {
                    return;
                }

                _text = value;
                OnPropertyChanged(TextPropertyName);
            }

            get
            {
                return _text;
            }
        }

        public const string FontFamilyPropertyName = nameof(FontFamily);
        /// <summary>
        /// Read from the user configuration at construction and again in OnLoaded, so a change made
        /// in between is picked up.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        public string FontFamily
        {
            set
            {
                if (_fontFamily == value)
                {
                    return;
                }

                _fontFamily = value;
                OnPropertyChanged(FontFamilyPropertyName);
            }

            get
            {
                return _fontFamily;
            }
        }

        public const string ZoomValuePropertyName = nameof(ZoomValue);
        /// <summary>
        /// Starts at 1 and is replaced in OnLoaded by the global current zoom value.
        /// </summary>
        private double _zoomValue = 1;
        public double ZoomValue
        {
            set
            {
                if (_zoomValue == value)
                {
                    return;
                }

                _zoomValue = value;
                OnPropertyChanged(ZoomValuePropertyName);
            }

            get
            {
                return _zoomValue;
            }
        }

        public const string OpacityPropertyName = nameof(Opacity);
        /// <summary>
        /// Stored as a double; SetOpacity converts a percent value into it.
        /// </summary>
        private double _opacity = 1;
        public double Opacity
        {
            set
            {
                if (_opacity == value)
                {
                    return;
                }

                _opacity = value;
                OnPropertyChanged(OpacityPropertyName);
            }

            get
            {
                return _opacity;
            }
        }

        public const string EnterKeyTraversalPropertyName = nameof(EnterKeyTraversal);
        /// <summary>
        /// Read at construction and refreshed in OnLoaded, the same way as FontFamily.
        /// </summary>
        private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
        public bool EnterKeyTraversal
        {
            set
            {
                if (_enterKeyTraversal == value)
                {
                    return;
                }

                _enterKeyTraversal = value;
                OnPropertyChanged(EnterKeyTraversalPropertyName);
            }

            get
            {
                return _enterKeyTraversal;
            }
        }

        public const string IsEnabledComputerAktivierenPropertyName = nameof(IsEnabledComputerAktivieren);
        /// <summary>
        /// Turned off at the start of ComputerAktivierenExecute and back on in its finally block,
        /// which also runs after an early return or an exception.
        /// </summary>
        private bool _isEnabledComputerAktivieren = true;
        public bool IsEnabledComputerAktivieren
        {
            get => _isEnabledComputerAktivieren;

            set
            {
                if (_isEnabledComputerAktivieren == value)
                {
                    return;
                }

                _isEnabledComputerAktivieren = value;
                OnPropertyChanged(IsEnabledComputerAktivierenPropertyName);
            }
        }

        public const string IsCheckDiesenComputerRegistrierenPropertyName = nameof(IsCheckDiesenComputerRegistrieren);
        private bool _isCheckDiesenComputerRegistrieren;
        public bool IsCheckDiesenComputerRegistrieren
        {
            get => _isCheckDiesenComputerRegistrieren;

            set
            {
                if (_isCheckDiesenComputerRegistrieren == value)
                {
                    return;
                }

                _isCheckDiesenComputerRegistrieren = value;
                OnPropertyChanged(IsCheckDiesenComputerRegistrierenPropertyName);
                // Leaving this mode clears the typed name, so selecting the mode again starts from
                // an empty field.
                if (_isCheckDiesenComputerRegistrieren == false)
                {
                    this.DieserComputerName = string.Empty;
                }
                // These notifications fire even when the values did not change, so bindings
                // re-read them. A re-read through the IDataErrorInfo indexer re-runs
                // ValidationDetail, whose rules depend on the mode flags just changed.
                OnPropertyChanged(DieserComputerNamePropertyName);
                OnPropertyChanged(AndererComputerFingerprintPropertyName);
                OnPropertyChanged(AndererComputerNamePropertyName);
                // Moves focus to the input of whichever mode is now checked; nothing is sent when
                // neither mode is checked.
                SetFocus();
            }
        }

        public const string DieserComputerNamePropertyName = nameof(DieserComputerName);
        private string _dieserComputerName = string.Empty;
        public string DieserComputerName
        {
            set
            {
                if (_dieserComputerName == value)
                {
                    return;
                }

                _dieserComputerName = value;
                OnPropertyChanged(DieserComputerNamePropertyName);
            }

            get
            {
                return _dieserComputerName;
            }
        }

        public const string IsCheckAnderenComputerRegistrierenPropertyName = nameof(IsCheckAnderenComputerRegistrieren);
        private bool _isCheckAnderenComputerRegistrieren;
        public bool IsCheckAnderenComputerRegistrieren
        {
            get => _isCheckAnderenComputerRegistrieren;

            set
            {
                if (_isCheckAnderenComputerRegistrieren == value)
                {
                    return;
                }

                _isCheckAnderenComputerRegistrieren = value;
                OnPropertyChanged(IsCheckAnderenComputerRegistrierenPropertyName);

                // Leaving other-computer mode clears all three values typed for that mode.
                if (_isCheckAnderenComputerRegistrieren == false)
                {
                    this.AndererComputerFingerprint = string.Empty;
                    this.AndererComputerName = string.Empty;
                    this.AndererComputerPlatform = string.Empty;
                }
                // Re-notifies the inputs of both modes, as the other mode setter does, so they are
                // validated against the new mode.
                OnPropertyChanged(DieserComputerNamePropertyName);
                OnPropertyChanged(AndererComputerFingerprintPropertyName);
                OnPropertyChanged(AndererComputerNamePropertyName);
                SetFocus();
            }
        }

        public const string AndererComputerFingerprintPropertyName = nameof(AndererComputerFingerprint);
        private string _andererComputerFingerprint = string.Empty;
        public string AndererComputerFingerprint
        {
            set
            {
                if (_andererComputerFingerprint == value)
                {
                    return;
                }

                _andererComputerFingerprint = value;
                OnPropertyChanged(AndererComputerFingerprintPropertyName);
            }

            get
            {
                return _andererComputerFingerprint;
            }
        }

        public const string AndererComputerNamePropertyName = nameof(AndererComputerName);
        private string _andererComputerName = string.Empty;
        public string AndererComputerName
        {
            set
            {
                if (_andererComputerName == value)
                {
                    return;
                }

                _andererComputerName = value;
                OnPropertyChanged(AndererComputerNamePropertyName);
            }

            get
            {
                return _andererComputerName;
            }
        }


        public const string AndererComputerPlatformPropertyName = nameof(AndererComputerPlatform);
        private string _andererComputerPlatform = string.Empty;
        public string AndererComputerPlatform
        {
            set
            {
                if (_andererComputerPlatform == value)
                {
                    return;
                }

                _andererComputerPlatform = value;
                OnPropertyChanged(AndererComputerPlatformPropertyName);
            }

            get
            {
                return _andererComputerPlatform;
            }
        }

        public const string AllPropertiesValidPropertyName = nameof(AllPropertiesValid);
        private bool _allPropertiesValid;
        /// <summary>
        /// Set only by ValidateProperties and false at start, so the activate command stays
        /// disabled until the indexer has run and every recorded entry passes.
        /// </summary>
        public bool AllPropertiesValid
        {
            set
            {
                if (_allPropertiesValid == value)
                {
                    return;
                }

                _allPropertiesValid = value;
                OnPropertyChanged(AllPropertiesValidPropertyName);
            }

            get
            {
                return _allPropertiesValid;
            }
        }

        public const string NullTextPropertyName = nameof(NullText);
        /// <summary>
        /// Defaults to the Pflichtfeld resource text.
        /// </summary>
        private string _nullText = AOResource.TXT_Pflichtfeld;
        public string NullText
        {
            set
            {
                if (_nullText == value)
                {
                    return;
                }

                _nullText = value;
                OnPropertyChanged(NullTextPropertyName);
            }

            get
            {
                return _nullText;
            }
        }

        #endregion Properrty

        public WIMaschineAktivierenViewModel()
        {
            this.LoadedCommand = new RelayCommand(OnLoaded);
            this.CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
            this.ComputerAktivierenCommand = new RelayCommand(ComputerAktivierenExecute, ComputerAktivierenCanExecute);
            this.AbbruchCommand = new RelayCommand(AbbruchExecute);

            ValidProperties = new Dictionary<string, bool>();
            // Runs while both mode flags are still false, so ValidProperties starts empty and
            // gains entries only as the indexer is queried.
            InitValidateDictonary();
        }

        /// <summary>
        /// Order matters: user settings first, then InitData switches to this-computer mode, which
        /// already sends a focus message. The title is set next, and SetFocus runs last, once all
        /// state is in place.
        /// </summary>
        void OnLoaded()
        {
            this.EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
            this.FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            this.ZoomValue = AALGlobal.GLAktuellerZoomValue;
            InitData();
            SetNurAnzeigen();
            SetTitel();
            SetFocus();
        }

        void OnClose(System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = false;
        }

        void AbbruchExecute()
        {
            Messenger.Send(new CloseWIMaschineAktivierenMessage(MessageEnumCloseAction.Abbruch));
        }

        /// <summary>
        /// Performs the optional module check, builds the machine attributes for the chosen mode
        /// and calls the activation. For this computer it then validates the key and saves the
        /// result. A failure in the module check or in the activation shows a message and leaves
        /// the dialog open.
        /// </summary>
        void ComputerAktivierenExecute()
        {
            bool blnFehler = false;
            DateTime? dtAktuell = null;
            List<FingerprintHistorie> lFingerprintHistorie = null;
            try
            {
                AALGlobal.SetMouseCursorToWait();
                this.IsEnabledComputerAktivieren = false;

                #region Lokale Definitionen

                AALStrukError tmpStrukErrorLocal;

                #endregion Lokale Definitionen


                #region Prüfung

                //Abfrage, wenn es sich bei der aktuellen Lizenz um ein 1er Modul handelt, ob es dieses Modul auf einer anderen Maschine schon gibt?
                if (this.IsCheckDiesenComputerRegistrieren == true)
                {
                    // Runs only in this-computer mode and asks whether the license's module
                    // already exists on another machine. An error result stops the activation
                    // before anything is sent.
                    tmpStrukErrorLocal = AOULizenzierungXML.CheckModulBereitsVorhanden(StartLizenzDisplay.LizenzData);
                    if (tmpStrukErrorLocal.Error == true)
                    {
                        // The dialog takes the global current opacity while the message box is
                        // open and goes back to 100 percent afterwards.
                        SetOpacity(AALGlobal.GLAktuellerOpacityValue);
                        blnFehler = true;
                        AALGlobal.SetMouseCursorToNull();
                        string strMessageBoxMaldung = string.Format(AOResource.MSG_Box_Fehler_Aktivierung_Lizenz, tmpStrukErrorLocal.Message);
                        MessageBox.Show(StartOwnerWindow, strMessageBoxMaldung, AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
                        SetOpacity(100);
                    }
                }
                #endregion Prüfung


                #region Aktivierung(Start)

                // Skipped entirely after a failed module check; the finally block still restores
                // the cursor and the button.
                if (blnFehler == false)
                {
                    #region Lokale Definitionen

                    KGStrukINActivateMaschine tmpKGActivateMaschine = new KGStrukINActivateMaschine();
                    // Keeps only the date part, which later becomes the history date in
                    // day.month.year form with literal dots.
                    dtAktuell = DateTime.Now.Date;

                    #endregion Lokale Definitionen

                    //Datenaufbereitung 
                    tmpKGActivateMaschine.UserToken = StartKGUserToken;
                    tmpKGActivateMaschine.LizenzData = StartLizenzDisplay.LizenzData;

                    // Starts from the data that KGTools.GetMaschinenData returns; if neither mode
                    // flag is set, that data is sent unchanged.
                    NSMaschine.Attributes tmpMaschinenDataActivate = KGTools.GetMaschinenData();

                    if (IsCheckDiesenComputerRegistrieren == true)
                    {
                        tmpMaschinenDataActivate.Fingerprint = StartFingerprintAktuelleMaschine.Fingerprint;
                        // The name is trimmed, e.g. "  PC1 " is sent as "PC1"; validation has
                        // already rejected empty or whitespace-only names.
                        tmpMaschinenDataActivate.Name = DieserComputerName.Trim();
                        tmpMaschinenDataActivate.Platform = tmpMaschinenDataActivate.Platform;
                        tmpMaschinenDataActivate.Ip = tmpMaschinenDataActivate.Ip;
                        tmpMaschinenDataActivate.Hostname = tmpMaschinenDataActivate.Hostname;
                        if (tmpMaschinenDataActivate.Metadata == null)
                        {
                            tmpMaschinenDataActivate.Metadata = new NSMaschine.Metadata();
                        }
                        //Hole Modelldaten
                        tmpMaschinenDataActivate.Metadata = KGTools.GetMaschinenMetaData(StartFingerprintAktuelleMaschine);
                        // The metadata comes from KGTools.GetMaschinenMetaData for the current
                        // fingerprint, and Module is then sent empty.
                        tmpMaschinenDataActivate.Metadata.Module = string.Empty;

                        // A fingerprint history is written only when the license allows exactly
                        // one machine; otherwise the field is sent as an empty string.
                        if (StartLizenzDisplay.AnzMaxMaschinen == 1)
                        {
                            FingerprintHistorie tmpFingerprintHistorie = new FingerprintHistorie();
                            tmpFingerprintHistorie.Fingerprint = tmpMaschinenDataActivate.Fingerprint;
                            tmpFingerprintHistorie.Erstelldatum = dtAktuell.GetValueOrDefault().ToString("dd.MM.yyyy");
                            if (lFingerprintHistorie == null)
                            {
                                lFingerprintHistorie = new List<FingerprintHistorie>();
                            }
                            // The list is always null when this branch starts, so the serialized
                            // history holds exactly one entry, e.g.
                            // [{"fp":"<fingerprint>","ed":"<dd.MM.yyyy>"}].
                            lFingerprintHistorie.Add(tmpFingerprintHistorie);
                            tmpMaschinenDataActivate.Metadata.FingerprintHistorie  = Newtonsoft.Json.JsonConvert.SerializeObject(lFingerprintHistorie);
                        }
                        else
                        {
                            tmpMaschinenDataActivate.Metadata.FingerprintHistorie = string.Empty;
                        }
                    }
                    else if (IsCheckAnderenComputerRegistrieren == true)
                    {
                        // Sends only the typed fingerprint, name and platform, all trimmed. IP,
                        // host name and the device metadata fields are sent empty, while Server
                        // and ServerRegistriertDurchUser come from the current machine's
                        // fingerprint data.
                        tmpMaschinenDataActivate.Fingerprint = AndererComputerFingerprint.Trim();
                        tmpMaschinenDataActivate.Name = AndererComputerName.Trim();
                        tmpMaschinenDataActivate.Platform = AndererComputerPlatform.Trim(); 
                        tmpMaschinenDataActivate.Ip = string.Empty;
                        tmpMaschinenDataActivate.Hostname = string.Empty;
                        tmpMaschinenDataActivate.Metadata = new NSMaschine.Metadata();
                        tmpMaschinenDataActivate.Metadata.Name = string.Empty;
                        tmpMaschinenDataActivate.Metadata.GeraeteTyp = string.Empty;
                        tmpMaschinenDataActivate.Metadata.Hersteller = string.Empty;
                        tmpMaschinenDataActivate.Metadata.Modell = string.Empty;
                        tmpMaschinenDataActivate.Metadata.Seriennummer = string.Empty;
                        tmpMaschinenDataActivate.Metadata.BetriebssystemVersion = string.Empty;
                        tmpMaschinenDataActivate.Metadata.Server = StartFingerprintAktuelleMaschine.Server.ToString();
                        tmpMaschinenDataActivate.Metadata.ServerRegistriertDurchUser = StartFingerprintAktuelleMaschine.ServerRegistiertDurchBenutzer;
                        tmpMaschinenDataActivate.Metadata.Module = string.Empty;
                        // Applies the same one-machine history rule as this-computer mode, using
                        // the typed fingerprint.
                        if (StartLizenzDisplay.AnzMaxMaschinen == 1)
                        {
                            FingerprintHistorie tmpFingerprintHistorie = new FingerprintHistorie();
                            tmpFingerprintHistorie.Fingerprint = tmpMaschinenDataActivate.Fingerprint;
                            tmpFingerprintHistorie.Erstelldatum = dtAktuell.GetValueOrDefault().ToString("dd.MM.yyyy");

                            if (lFingerprintHistorie == null)
                            {
                                lFingerprintHistorie = new List<FingerprintHistorie>();
                            }
                            lFingerprintHistorie.Add(tmpFingerprintHistorie);
                            tmpMaschinenDataActivate.Metadata.FingerprintHistorie = Newtonsoft.Json.JsonConvert.SerializeObject(lFingerprintHistorie);
                        }
                        else
                        {
                            tmpMaschinenDataActivate.Metadata.FingerprintHistorie = string.Empty;
                        }
                    }

                    tmpKGActivateMaschine.AttributesMaschine = tmpMaschinenDataActivate;

                    //Aktivierung der Maschine
                    KGStrukMaschine tmpKGStrukMaschine = KGTools.Activate_Machine(tmpKGActivateMaschine);
                    // A missing StrukError counts as success. On an error the method returns
                    // early, which skips validation and the close message, and the finally block
                    // re-enables the button.
                    if ((tmpKGStrukMaschine.StrukError != null) && (tmpKGStrukMaschine.StrukError.Error == true))
                    {
                        KGTools.ShowErrorMessage(StartOwnerWindow, tmpKGStrukMaschine.StrukError);
                        return;
                    }
                    #region Hole Validierungsdaten

                    // Validation and the local save happen only for this computer; activating
                    // another computer stores nothing locally.
                    if (IsCheckDiesenComputerRegistrieren == true)
                    {
                        blnFehler = false;
                        KGStrukValidateKeyOUT tmpStrukValidateKeyOut = null;

                        if (blnFehler == false)
                        {
                            //Hole Validation
                            tmpStrukValidateKeyOut = KGTools.ValidateKey(StartLizenzDisplay.LizenzData.Attributes.Key, StartFingerprintAktuelleMaschine.Fingerprint);
                            // Checks the result of validating the license key together with the
                            // current fingerprint. On an error the message is shown and the save
                            // below is skipped.
                            if ((tmpStrukValidateKeyOut.StrukError != null) && (tmpStrukValidateKeyOut.StrukError.Error == true))
                            {
                                blnFehler = true;
                                KGTools.ShowErrorMessage(StartOwnerWindow, tmpStrukValidateKeyOut.StrukError);
                            }
                        }

                        if (blnFehler == false)
                        {
                            //Speichern der Validierungsdatem
                            StrukSetLizenzierungsXML tmpStrukSetLizenzierungsXml = new StrukSetLizenzierungsXML();
                            // Stores the validation result together with the key, the fingerprint
                            // and the user through AOULizenzierungXML.SetAOLizenzierungXML.
                            tmpStrukSetLizenzierungsXml.ValidateKeyOUT = tmpStrukValidateKeyOut;

                            tmpStrukSetLizenzierungsXml.LizenzKey = StartLizenzDisplay.LizenzData.Attributes.Key;

                            tmpStrukSetLizenzierungsXml.FingerprintMaschine = StartFingerprintAktuelleMaschine.Fingerprint;

                            tmpStrukSetLizenzierungsXml.KGUser = this.StartKGUser;

                            AOULizenzierungXML.SetAOLizenzierungXML(tmpStrukSetLizenzierungsXml);
                        }
                    }
                    

                    // Reached after every successful activation, including when key validation
                    // failed, and asks the view to close with the Close action.
                    Messenger.Send(new CloseWIMaschineAktivierenMessage(MessageEnumCloseAction.Close));
                    #endregion
                }
                #endregion Aktivierung(Ende)
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, with the base exception text and the method name; no
                // message is shown.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
                this.IsEnabledComputerAktivieren = true;
            }
        }

        public bool ComputerAktivierenCanExecute()
        {
            // Returns the cached flag; the validation itself runs in the indexer.
            return AllPropertiesValid;
        }

        /// <summary>
        /// Puts the dialog into this-computer mode with all inputs empty. Each assignment goes
        /// through its setter, so the mode setters' notifications and focus messages fire just as
        /// they do on user input.
        /// </summary>
        private void InitData()
        {
            try
            {
                this.IsCheckDiesenComputerRegistrieren = true;
                this.IsCheckAnderenComputerRegistrieren = false;
                this.DieserComputerName = string.Empty;
                this.AndererComputerFingerprint = string.Empty;
                this.AndererComputerName = string.Empty;
                this.AndererComputerPlatform = string.Empty;
                this.DialogResult = false;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        private void SetTitel()
        {
            try
            {
                this.Titel = AOResource.TXT_Computer_aktivieren;
                this.Text = AOResource.TXT_Computer_aktivieren;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Takes a percent value, e.g. 100, and converts it with
        /// AALGlobal.OpacityConvertPercentToDouble into the double that Opacity holds.
        /// </summary>
        private void SetOpacity(int pOpacityInProzent)
        {
            this.Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }

        /// <summary>
        /// Requests focus by sending a control name in a message. The finally block also resets the
        /// mouse cursor, including when this runs from a mode setter.
        /// </summary>
        private void SetFocus()
        {
            try
            {
                if (IsCheckDiesenComputerRegistrieren == true) 
                {
                    WeakReferenceMessenger.Default.Send(new SetFocusWIMaschineAktivierenViewMessage("textEditDieserComputerName"));
                }
                else if (IsCheckAnderenComputerRegistrieren == true) 
                {
                    WeakReferenceMessenger.Default.Send(new SetFocusWIMaschineAktivierenViewMessage("textEditAndererComputerFingerprint"));
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        private void SetNurAnzeigen()
        {
            this.NurAnzeigen = false;
            this.NurAnzeigenInvers= true;
        }

        private void GetStartParameter()
        {
        }

        private bool IsValidateOK()
        {
            bool blnOK = true;
            string strInformation = string.Empty;

            return blnOK;
        }

        /// <summary>
        /// Expects one entry in this-computer mode, three in other-computer mode and none when
        /// neither flag is set. Only the constructor calls it.
        /// </summary>
        private void InitValidateDictonary()
        {
            ValidProperties.Clear();

            if (this.IsCheckDiesenComputerRegistrieren == true) 
            {
                ValidProperties.Add(DieserComputerNamePropertyName, false);
                return;
            }

            if (this.IsCheckAnderenComputerRegistrieren == true) 
            {
                ValidProperties.Add(AndererComputerFingerprintPropertyName, false);
                ValidProperties.Add(AndererComputerNamePropertyName, false);
                ValidProperties.Add(AndererComputerPlatformPropertyName, false);
            }

            return;
        }

        /// <summary>
        /// Any false entry makes AllPropertiesValid false; an empty dictionary counts as valid.
        /// </summary>
        private void ValidateProperties()
        {
            foreach (bool blnValue in ValidProperties.Values)
            {
                if (blnValue == false)
                {
                    this.AllPropertiesValid = false;
                    return;
                }
            }

            this.AllPropertiesValid = true;
        }

        #region Methods IDataErrorInfo

        /// <summary>
        /// Returns the error text for one property, or null if it passes. Only the inputs of the
        /// checked mode are tested, and AndererComputerPlatform is never tested.
        /// </summary>
        public string ValidationDetail(string name)
        {
            string strDetail = null;

            if (this.IsCheckDiesenComputerRegistrieren == true)
            {
                #region IsCheckDiesenComputerRegistrieren == true

                if ((name == DieserComputerNamePropertyName) && (string.IsNullOrWhiteSpace(this._dieserComputerName)))
                {
                    return AOResource.VAL_Bezeichnung_Muss;
                }

                #endregion
            }
            else if (this.IsCheckAnderenComputerRegistrieren == true)
            {
                #region IsCheckAnderenComputerRegistrieren == true

                if (name == AndererComputerFingerprintPropertyName)
                {
                    if (string.IsNullOrWhiteSpace(this._andererComputerFingerprint))
                    {
                        return AOResource.VAL_Fingerprint_Muss;
                    }
                    else 
                    { 
                        // Both sides are trimmed, so " ABC" and "ABC " count as equal and are
                        // rejected.
                        if (this.StartFingerprintAktuelleMaschine.Fingerprint.Trim() == this._andererComputerFingerprint.Trim()) 
                        {
                            return AOResource.VAL_Lizenzierung_Fingerprint_entspricht_AktuelleMaschine;
                        }
                    }
                }

                if ((name == AndererComputerNamePropertyName) && (string.IsNullOrWhiteSpace(this._andererComputerName)))
                {
                    return AOResource.VAL_Bezeichnung_Muss;
                }
                #endregion
            }

            return strDetail;
        }

        public string Error
        {
            // The object-level error is always null, so only per-property errors reach the view.
            get { return null; }
        }

        /// <summary>
        /// Besides returning the error text, each query records the result, recomputes
        /// AllPropertiesValid and refreshes the command, so every validation also updates the
        /// button state.
        /// </summary>
        public string this[string name]
        {
            get
            {
                string strDetail = null;

                strDetail = ValidationDetail(name);

                // Adds or overwrites the entry, so every queried name joins ValidProperties. For
                // example, an empty DieserComputerName returns VAL_Bezeichnung_Muss, the entry
                // becomes false and AllPropertiesValid becomes false; after typing "PC1" the text
                // is null and the entry becomes true.
                ValidProperties[name] = ((string.IsNullOrEmpty(strDetail)) ? true : false);
                ValidateProperties();
                ComputerAktivierenCommand.NotifyCanExecuteChanged();

                return strDetail;
            }
        }

        #endregion Methods IDataErrorInfo

        public void Cleanup()
        {
            // Removes this recipient from every message registration on its messenger, then calls
            // OnDeactivated.
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }
    }
}
