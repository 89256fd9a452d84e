/*
 * Drives a modal dialog that lists the machines activated under one license and lets the user
 * activate another machine, rename one, or deactivate one. The opener sets the Start* properties;
 * when the view fires LoadedCommand, OnLoaded resets the state and loads the list through
 * KGTools.ListMaschinePageLoop. It then fills ListAktivierteMaschinen, selects the first entry and
 * sets AnzLizenzierteMaschinen, whose setter rebuilds the title text. Activating and renaming open
 * child dialogs modally with this window dimmed, and reload the list when the child returns true.
 * Deactivating asks for confirmation, calls KGTools.Deactivate_Machine, and, when the deactivated
 * machine has the current fingerprint, revalidates the license key and rewrites the licensing XML
 * before reloading.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities.AOMessage;
using GalneLor.Utilities.Lizenzierung;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1;
using NSToken = GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSToken;
using NSUser = GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSUser;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

namespace GalneLor.Utilities
{
    /// <summary>
    /// The Start* properties are inputs that must be set before the view loads. The remaining
    /// properties hold dialog state and raise PropertyChanged through OnPropertyChanged, using the
    /// matching *PropertyName constant.
    /// </summary>
    public class WIAktivierteMaschinenViewModel : ObservableRecipient
    {
        #region Eingabe/Ausgabe Parameter

        /// <summary>
        /// Owner Window
        /// </summary>
        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
        /// <summary>
        /// Starts as a fresh Window so it is never null, and is replaced by the opener. Message
        /// boxes use it as their owner, and the child dialogs use it as their Owner.
        /// </summary>
        private Window _startOwnerWindow = new Window();
        public Window StartOwnerWindow
        {
            get => _startOwnerWindow;
            set
            {
                if (_startOwnerWindow == value)
                    return;
                _startOwnerWindow = value;
                // The constant passed here must equal the property's name, or WPF bindings
                // listening for this name will not refresh.
                OnPropertyChanged(StartOwnerWindowPropertyName);
            }
        }

        /// <summary>
        /// Userdaten
        /// </summary>
        public const string StartKGUserTokenPropertyName = "StartKGUserToken";
        /// <summary>
        /// This token goes into every KGTools request and to both child dialogs. When it is null,
        /// the list load skips the request entirely, so the list stays null and the count stays 0.
        /// </summary>
        private NSToken.KGToken _startKGUserToken;
        public NSToken.KGToken StartKGUserToken
        {
            get => _startKGUserToken;
            set
            {
                if (_startKGUserToken == value) 
                    return;
                _startKGUserToken = value;
                OnPropertyChanged(StartKGUserTokenPropertyName);
            }
        }

        public const string StartKGUserPropertyName = "StartKGUser";
        /// <summary>
        /// Handed to the child dialogs and written into the licensing XML after the current machine
        /// is deactivated.
        /// </summary>
        private NSUser.KGUser _startKGUser;
        public NSUser.KGUser StartKGUser
        {
            get => _startKGUser;
            set
            {
                if (_startKGUser == value)
                    return;
                _startKGUser = value;
                OnPropertyChanged(StartKGUserPropertyName);
            }
        }

        /// <summary>
        /// Lizenzdaten
        /// </summary>
        public const string StartLizenzDisplayPropertyName = "StartLizenzDisplay";
        /// <summary>
        /// Supplies LizenzData.Id for the list request, LizenzData.Attributes.Key for key
        /// revalidation, and AnzMaxMaschinen for the activation limit and the title. The list
        /// request reads it without a null check, so it must be set whenever a token is present.
        /// </summary>
        private LizenzDisplay _startLizenzDisplay;
        public LizenzDisplay StartLizenzDisplay
        {
            get => _startLizenzDisplay;
            set
            {
                if (_startLizenzDisplay == value) 
                    return;
                _startLizenzDisplay = value;
                OnPropertyChanged(StartLizenzDisplayPropertyName);
            }
        }

        /// <summary>
        /// Infos zur aktuellen Maschine
        /// </summary>
        public const string StartFingerprintAktuelleMaschinePropertyName = "StartFingerprintAktuelleMaschine";
        /// <summary>
        /// Only its trimmed Fingerprint is used, to tell whether a deactivated machine is the
        /// machine running this program.
        /// </summary>
        private AALStrukAktuellerMaschinenFingerprint _startFingerprintAktuelleMaschine;
        public AALStrukAktuellerMaschinenFingerprint StartFingerprintAktuelleMaschine
        {
            get => _startFingerprintAktuelleMaschine;
            set
            {
                if (_startFingerprintAktuelleMaschine == value)
                    return;
                _startFingerprintAktuelleMaschine = value;
                OnPropertyChanged(StartFingerprintAktuelleMaschinePropertyName);
            }
        }

        /// <summary>
        /// Reset to false by InitData on every load, and set to true as soon as the user confirms a
        /// deactivation. That assignment happens before the server call, so it stays true even when
        /// the deactivation then reports an error.
        /// </summary>
        public const string DialogResultPropertyName = "DialogResult";
        private bool _dialogResult;
        public bool DialogResult
        {
            get => _dialogResult;
            set
            {
                if (_dialogResult == value)
                    return;
                _dialogResult = value;
                OnPropertyChanged(DialogResultPropertyName);
            }
        }

        /// <summary>
        /// Nur anzeigen
        /// </summary>
        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        private bool _nurAnzeigen;
        /// <summary>
        /// Kept opposite to NurAnzeigenInvers only by SetNurAnzeigen; setting one of the two does
        /// not update the other.
        /// </summary>
        public bool NurAnzeigen
        {
            get => _nurAnzeigen;
            set
            {
                if (_nurAnzeigen == value) 
                    return;
                _nurAnzeigen = value;
                OnPropertyChanged(NurAnzeigenPropertyName);
            }
        }

        /// <summary>
        /// Nur anzeigen
        /// </summary>
        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        private bool _nurAnzeigenInvers;
        /// <summary>
        /// Separate backing field rather than a computed !NurAnzeigen, so it changes only when
        /// assigned explicitly.
        /// </summary>
        public bool NurAnzeigenInvers
        {
            get => _nurAnzeigenInvers;
            set
            {
                if (_nurAnzeigenInvers == value) 
                    return;
                _nurAnzeigenInvers = value;
                OnPropertyChanged(NurAnzeigenInversPropertyName);
            }
        }

        /// <summary>
        /// Titel
        /// </summary>
        public const string TitelPropertyName = "Titel";
        private string _titel = string.Empty;
        public string Titel
        {
            get => _titel;
            set
            {
                if (_titel == value) 
                    return;
                _titel = value;
                OnPropertyChanged(TitelPropertyName);
            }
        }

        /// <summary>
        /// Text
        /// </summary>
        public const string TextPropertyName = "Text";
        private string _text = string.Empty;
        public string Text
        {
            get => _text;
            set
            {
                if (_text == value) 
                    return;
                _text = value;
                OnPropertyChanged(TextPropertyName);
            }
        }

        public const string FontFamilyPropertyName = "FontFamily";
        /// <summary>
        /// Read from the user configuration at construction. OnLoaded reads the same setting again,
        /// so a change made between construction and load still takes effect.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        public string FontFamily
        {
            get => _fontFamily;
            set
            {
                if (_fontFamily == value) 
                    return;
                _fontFamily = value;
                OnPropertyChanged(FontFamilyPropertyName);
            }
        }

        public const string ZoomValuePropertyName = "ZoomValue";
        /// <summary>
        /// Starts at 1.0 and is replaced with AALGlobal.GLAktuellerZoomValue in OnLoaded.
        /// </summary>
        private double _zoomValue = 1.0;
        public double ZoomValue
        {
            get => _zoomValue;
            set
            {
                if (_zoomValue == value)
                    return;
                _zoomValue = value;
                OnPropertyChanged(ZoomValuePropertyName);
            }
        }
        
        public const string OpacityPropertyName = "Opacity";
        /// <summary>
        /// Set only through SetOpacity. The window is dimmed while a child dialog or confirmation
        /// box is open and restored to OPCITY_MAX_PERCENT in each finally block.
        /// </summary>
        private double _opacity = 1.0;
        public double Opacity
        {
            get => _opacity;
            set
            {
                if (_opacity == value)
                    return;
                _opacity = value;
                OnPropertyChanged(OpacityPropertyName);
            }
        }

        public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";
        /// <summary>
        /// Initial value taken from the configuration flag TastaturSteuerungEnterAlsTabAktiv, and
        /// read again in OnLoaded.
        /// </summary>
        private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv; 
        public bool EnterKeyTraversal
        {
            get => _enterKeyTraversal;
            set
            {
                if (_enterKeyTraversal == value)
                    return;
                _enterKeyTraversal = value;
                OnPropertyChanged(EnterKeyTraversalPropertyName);
            }
        }

        public const string AnzLizenzierteMaschinenPropertyName = "AnzLizenzierteMaschinen";
        /// <summary>
        /// A successful list load sets this to the number of listed machines, and
        /// WeitereComputerAktivierenCanExecute compares it with AnzMaxMaschinen.
        /// </summary>
        private long _anzLizenzierteMaschinen = 0;
        public long AnzLizenzierteMaschinen
        {
            get => _anzLizenzierteMaschinen;
            set
            {
                if (_anzLizenzierteMaschinen == value)
                    return;
                _anzLizenzierteMaschinen = value;
                OnPropertyChanged(AnzLizenzierteMaschinenPropertyName);
                // The title is rebuilt only when the count actually changes, because the equality
                // guard returns first. A load that leaves the count at 0 therefore does not reach
                // this call, which is why OnLoaded calls SetTitel itself.
                SetTitel();
            }
        }

        public const string ListAktivierteMaschinenPropertyName = "ListAktivierteMaschinen";
        /// <summary>
        /// Starts as an empty collection, but InitData and every list load set it to null. It is
        /// only recreated when the server returns at least one machine, so code reading it must
        /// handle null. Items are added after the new collection is assigned, so the view sees
        /// PropertyChanged first and then one CollectionChanged for each item.
        /// </summary>
        private ObservableCollection<MaschineDisplay> _listAktivierteMaschinen = new ObservableCollection<MaschineDisplay>();
        public ObservableCollection<MaschineDisplay> ListAktivierteMaschinen
        {
            get => _listAktivierteMaschinen;
            set
            {
                if (_listAktivierteMaschinen == value)
                    return;
                _listAktivierteMaschinen = value;
                OnPropertyChanged(ListAktivierteMaschinenPropertyName);
            }
        }

        public const string AktuelleAktivierteMaschinePropertyName = "AktuelleAktivierteMaschine";
        /// <summary>
        /// Feeds the context menu commands. Changing it does not notify those commands; their
        /// CanExecute is re-evaluated only where NotifyCanExecuteChanged is called at the end of a
        /// list load.
        /// </summary>
        private MaschineDisplay _aktuelleAktivierteMaschine;
        public MaschineDisplay AktuelleAktivierteMaschine
        {
            get => _aktuelleAktivierteMaschine;
            set
            {
                if (_aktuelleAktivierteMaschine == value)
                    return;
                _aktuelleAktivierteMaschine = value;
                OnPropertyChanged(AktuelleAktivierteMaschinePropertyName);
            }
        }

        public const string VisibleColRegBenutzerPropertyName = "VisibleColRegBenutzer";
        /// <summary>
        /// Set by SetVisibilityCol after each list load.
        /// </summary>
        private bool _visibleColRegBenutzer;
        public bool VisibleColRegBenutzer
        {
            get => _visibleColRegBenutzer;
            set
            {
                if (_visibleColRegBenutzer == value)
                    return;
                _visibleColRegBenutzer = value;
                OnPropertyChanged(VisibleColRegBenutzerPropertyName);
            }
        }
        #endregion Eingabe/Ausgabe Parameter

        /// <summary>
        /// Each grid command takes the row's MaschineDisplay as its parameter. The matching context
        /// menu command runs the same method with AktuelleAktivierteMaschine instead.
        /// </summary>
        public WIAktivierteMaschinenViewModel()
        {
            // MVVM - Commands
            LoadedCommand = new RelayCommand(OnLoaded);
            // The second argument is the CanExecute check. It is re-queried only through
            // NotifyCanExecuteChanged, which the list load calls.
            WeitereComputerAktivierenCommand = new RelayCommand(WeitereComputerAktivierenExecute, WeitereComputerAktivierenCanExecute);

            LizenzenAktualisierenCommand = new RelayCommand(AktualisierenExecute, AktualisierenCanExecute);
            ComputerDeaktivierenContextMenuCommand = new RelayCommand(ComputerDeaktivierenContextMenuExecute, ComputerDeaktivierenContextMenuCanExecute);
            ComputerDeaktivierenCommand = new RelayCommand<MaschineDisplay>(ComputerDeaktivierenExecute);
            ComputerBezeichnungAnpassenContextMenuCommand = new RelayCommand(ComputerBezeichnungAnpassenContextMenuExecute, ComputerBezeichnungAnpassenContextMenuCanExecute);
            ComputerBezeichnungAnpassenCommand = new RelayCommand<MaschineDisplay>(ComputerBezeichnungAnpassenExecute);
            CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
            // Has no CanExecute, so cancelling is always possible.
            AbbruchCommand = new RelayCommand(AbbruchExecute); 
        }

        /// <summary>
        /// Weitere Computer aktivieren
        /// </summary>
        public RelayCommand WeitereComputerAktivierenCommand { get; private set; }

        /// <summary>
        /// Loaded des Views
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }

        /// <summary>
        /// Lizenzen aktualisieren
        /// </summary>
        public RelayCommand LizenzenAktualisierenCommand { get; private set; }

        /// <summary>
        /// Command Deaktiviert Computer im Contextmenü
        /// </summary>
        public RelayCommand ComputerDeaktivierenContextMenuCommand { get; private set; }

        /// <summary>
        /// Command Deaktiviert Computer in im Grid
        /// </summary>
        public RelayCommand<MaschineDisplay> ComputerDeaktivierenCommand { get; private set; }

        /// <summary>
        /// Command Bezeichnung anpassen im Contextmenü
        /// </summary>
        public RelayCommand ComputerBezeichnungAnpassenContextMenuCommand { get; private set; }

        /// <summary>
        /// Command Bezeichnung anpassen im Grid
        /// </summary>
        public RelayCommand<MaschineDisplay> ComputerBezeichnungAnpassenCommand { get; private set; }

        /// <summary>
        /// OnClose always sets Cancel to false, so this command never blocks the window from
        /// closing.
        /// </summary>
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }

        /// <summary>
        /// Closing is requested by sending a CloseWIAktivierteMaschinenViewMessage through
        /// Messenger instead of closing a window directly; the receiver of that message does the
        /// closing.
        /// </summary>
        public RelayCommand AbbruchCommand { get; private set; }

        /// <summary>
        /// Loaded des Views
        /// </summary>
        private void OnLoaded()
        {
            // Konfigurationen
            EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
            // Font and zoom are taken again at load time, so the view reflects the current global
            // settings rather than the ones present at construction.
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;


            // The order matters here. InitData clears the list, the selection and DialogResult
            // before the load refills them. SetTitel runs after the load so the text uses the
            // final count, even when the count setter skipped the refresh.
            InitData();
            GetAlleAktiviertenMaschinenEinerLizenz(StartKGUserToken);

            SetNurAnzeigen();
            SetTitel();
            SetFocus();
        }

        /// <summary>
        /// Opens the activation wizard modally and reloads the list if the wizard reports success.
        /// Nothing happens when no license is set, but the finally block still restores the cursor
        /// and opacity.
        /// </summary>
        private void WeitereComputerAktivierenExecute()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();

                if (StartLizenzDisplay != null)
                {
                    // Dims this dialog while the wizard is open. The finally block restores full
                    // opacity even when the wizard throws.
                    SetOpacity(AALGlobal.GLAktuellerOpacityValue);
                    WIMaschineAktivierenView wizMschinAkt = new WIMaschineAktivierenView();
                    WIMaschineAktivierenViewModel wizMschinAktVM = new WIMaschineAktivierenViewModel();
                    wizMschinAktVM.StartKGUserToken = StartKGUserToken;
                    wizMschinAktVM.StartKGUser = StartKGUser;
                    wizMschinAktVM.StartLizenzDisplay = StartLizenzDisplay;
                    // The wizard receives the global fingerprint
                    // AALGlobal.GLAOMaschinenFingerprint, not StartFingerprintAktuelleMaschine.
                    wizMschinAktVM.StartFingerprintAktuelleMaschine = AALGlobal.GLAOMaschinenFingerprint;
                    // Fenster Einstellungen
                    wizMschinAkt.Owner = StartOwnerWindow;
                    wizMschinAkt.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    // The child's StartOwnerWindow is its own view, so message boxes raised by the
                    // child are owned by the child.
                    wizMschinAktVM.StartOwnerWindow = wizMschinAkt;
                    wizMschinAkt.DataContext = wizMschinAktVM;
                    // Fenster öffnen
                    wizMschinAkt.ShowDialog();
                    // Window.DialogResult is a bool?, so only an explicit true triggers a reload;
                    // false and null (closed without a result) skip it.
                    if (wizMschinAkt.DialogResult == true)
                    {
                        AktualisierenExecute();
                    }

                    wizMschinAkt?.Cleanup();
                    wizMschinAkt = null;
                    wizMschinAktVM = null;
                }
            }
            catch (Exception exc)
            {
                // Exceptions are logged with their innermost cause and not rethrown, so the dialog
                // stays open after a failure.
                AALGlobalLog.Write(TraceLevel.Error, exc.GetBaseException().ToString(), true, "");
             }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
                SetOpacity(AALGlobal.OPCITY_MAX_PERCENT);
            }
        }

        /// <summary>
        /// Allows activation only while the count is below the license maximum. For example, with
        /// AnzMaxMaschinen 3, a count of 2 gives true and a count of 3 gives false. Without a
        /// license it returns false.
        /// </summary>
        public bool WeitereComputerAktivierenCanExecute()
        {
           if(StartLizenzDisplay != null && AnzLizenzierteMaschinen < StartLizenzDisplay.AnzMaxMaschinen)
                return true;
            return false;
        }

        /// <summary>
        /// Aktiviertenmaschinen aktualisieren
        /// </summary>
        private void AktualisierenExecute()
        {

            try
            {
                // The reload replaces the list and selects its first entry, so callers that want
                // to keep a selection must restore it afterwards, as
                // ComputerBezeichnungAnpassenExecute does.
                AALGlobal.SetMouseCursorToWait();
                GetAlleAktiviertenMaschinenEinerLizenz(StartKGUserToken);
            }
            catch (Exception exc)
            {
                AALGlobalLog.Write(TraceLevel.Error, exc.GetBaseException().ToString(), true, "");
            }
            finally 
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Always true, so the refresh command is never disabled.
        /// </summary>
        public bool AktualisierenCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Context menu path: it passes the current selection on, and a null selection does
        /// nothing. ComputerDeaktivierenExecute catches its own exceptions, so this catch only
        /// covers the check itself.
        /// </summary>
        private void ComputerDeaktivierenContextMenuExecute()
        {
            try
            {
                if (AktuelleAktivierteMaschine != null)
                {
                    ComputerDeaktivierenExecute(AktuelleAktivierteMaschine);
                }
            }
            catch (Exception exc)
            {
                AALGlobalLog.Write(TraceLevel.Error, exc.GetBaseException().ToString(), true, "");
            }
        }

        /// <summary>
        /// Enabled only while a row is selected, as of the last NotifyCanExecuteChanged call.
        /// </summary>
        public bool ComputerDeaktivierenContextMenuCanExecute()
        {
            if (AktuelleAktivierteMaschine != null)
                return true;
            return false;
        }

        /// <summary>
        /// Deactivates one machine on the server after the user confirms. If that machine has the
        /// current fingerprint, it also revalidates the license key and writes the licensing XML; a
        /// successful deactivation always ends with a list reload.
        /// </summary>
        private void ComputerDeaktivierenExecute(MaschineDisplay pMaschineDisplay)
        {
            try
            {
                if (pMaschineDisplay != null)
                {
                    // Dims the window before the confirmation box opens; answering No leaves
                    // opacity to the finally block.
                    SetOpacity(AALGlobal.GLAktuellerOpacityValue);

                    // Rückfrage
                    string strMessage = AOResource.MSG_Box_Lizenzierung_Maschine_wirklich_deaktivieren;
                    // Only Yes continues. No returns without any server call, and DialogResult
                    // stays unchanged.
                    if (MessageBox.Show(StartOwnerWindow, strMessage, AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        AALGlobal.SetMouseCursorToWait();
                        // Full opacity is restored as soon as the user confirms, so the window is
                        // no longer dimmed while the server call runs.
                        SetOpacity(AALGlobal.OPCITY_MAX_PERCENT);
                        DialogResult = true;
                        // Deactivate_Machine returns an AALStrukError. Its Error flag decides
                        // between showing the error and running the follow-up steps.
                        AALStrukError DeaktivateMaschine = KGTools.Deactivate_Machine(new KGStrukINDeactivateMaschine()
                        {
                            UserToken = StartKGUserToken,
                            MaschineData = pMaschineDisplay.MaschineData,
                        });
                        // On error, the message is shown and the list is not reloaded, so the grid
                        // still shows the machine.
                        if (DeaktivateMaschine.Error == true)
                        {
                            KGTools.ShowErrorMessage(StartOwnerWindow, DeaktivateMaschine);
                        }
                        else
                        {
                            // Compares trimmed fingerprints to detect that this very machine was
                            // deactivated. StartFingerprintAktuelleMaschine is read without a null
                            // check, so a null value ends in the catch block with a log entry and
                            // no reload.
                            if (StartFingerprintAktuelleMaschine.Fingerprint.Trim() == pMaschineDisplay.MaschineData.Attributes.Fingerprint.Trim())
                            {
                                // blError starts as false, so the key check always runs. The flag
                                // only decides whether the XML write that follows is reached.
                                bool blError = false;
                                KGStrukValidateKeyOUT ValidateKeyOUT = null;

                                // ggf. Key neu einlesen, da sich ggf. Fingerprint geändert hat. Da damals Key noch nicht ungültig war!
                                if (blError == false)
                                {
                                    // Revalidates the stored license key against the current
                                    // fingerprint. A result whose StrukError is null counts as
                                    // success, just like one whose Error flag is false.
                                    ValidateKeyOUT = KGTools.ValidateKey(StartLizenzDisplay.LizenzData.Attributes.Key, StartFingerprintAktuelleMaschine.Fingerprint.Trim());
                                    if (ValidateKeyOUT.StrukError != null)
                                    {
                                        if (ValidateKeyOUT.StrukError.Error == true)
                                        {
                                            blError = true;
                                            KGTools.ShowErrorMessage(StartOwnerWindow, ValidateKeyOUT.StrukError);
                                        }
                                    }
                                }

                                // Änderungen in XML schreiben
                                if (blError == false)
                                {
                                    // The XML receives the fresh validation result together with
                                    // the key, the trimmed fingerprint and the user, so the stored
                                    // licensing data matches the state after deactivation.
                                    StrukSetLizenzierungsXML st = new StrukSetLizenzierungsXML
                                    {
                                        ValidateKeyOUT = ValidateKeyOUT,
                                        LizenzKey = StartLizenzDisplay.LizenzData.Attributes.Key,
                                        FingerprintMaschine = StartFingerprintAktuelleMaschine.Fingerprint.Trim(),
                                        KGUser = StartKGUser
                                    };

                                    AOULizenzierungXML.SetAOLizenzierungXML(st);
                                }
                            }

                            // Runs after every successful deactivation, whether or not the
                            // deactivated machine was the current one.
                            AktualisierenExecute();
                                                }
                    }
                }
            }
            catch (Exception exc)
            {
                AALGlobalLog.Write(TraceLevel.Error, exc.GetBaseException().ToString(), true, "");
            }
            finally 
            {
                AALGlobal.SetMouseCursorToNull();
                SetOpacity(AALGlobal.OPCITY_MAX_PERCENT);
            }
        }

        /// <summary>
        /// Context menu path for renaming; the current selection is passed on, and a null selection
        /// does nothing.
        /// </summary>
        private void ComputerBezeichnungAnpassenContextMenuExecute()
        {
            try
            {
                if (AktuelleAktivierteMaschine != null)
                {
                    ComputerBezeichnungAnpassenExecute(AktuelleAktivierteMaschine);
                }
            }
            catch (Exception exc)
            {
                AALGlobalLog.Write(TraceLevel.Error, exc.GetBaseException().ToString(), true, "");
            }
        }

        /// <summary>
        /// Enabled only while a row is selected, as of the last NotifyCanExecuteChanged call.
        /// </summary>
        public bool ComputerBezeichnungAnpassenContextMenuCanExecute()
        {
            if (AktuelleAktivierteMaschine != null)
                return true;
            return false;
        }

        /// <summary>
        /// Opens the rename dialog for one machine. If the dialog reports success, it reloads the
        /// list and selects the same machine again by Id.
        /// </summary>
        private void ComputerBezeichnungAnpassenExecute(MaschineDisplay pMaschineDisplay)
        {
            try
            {
                // The wait cursor is set before the null check, so it is also reset in finally
                // when pMaschineDisplay is null.
                AALGlobal.SetMouseCursorToWait();
                if (pMaschineDisplay != null)
                {
                    SetOpacity(AALGlobal.GLAktuellerOpacityValue);
                    WIMaschineUebertragAnpassenView wizMschinUebTrAnpView = new WIMaschineUebertragAnpassenView();
                    WIMaschineUebertragAnpassenViewModel wizMschinUebTrAnpViewVM = new WIMaschineUebertragAnpassenViewModel();
                    wizMschinUebTrAnpViewVM.StartKGUserToken = StartKGUserToken;
                    wizMschinUebTrAnpViewVM.StartKGUser = StartKGUser;
                    wizMschinUebTrAnpViewVM.StartLizenzDisplay = StartLizenzDisplay;
                    // The child's StartLizenzDisplay is the object assigned on the line above.
                    // Setting its MaschineData to the chosen machine tells the child which entry
                    // to rename.
                    wizMschinUebTrAnpViewVM.StartLizenzDisplay.MaschineData = pMaschineDisplay.MaschineData;
                    wizMschinUebTrAnpViewVM.StartFingerprintAktuelleMaschine = StartFingerprintAktuelleMaschine;
                    // AnpassungBezeichnung runs the child dialog in its rename mode.
                    wizMschinUebTrAnpViewVM.StartAufrufTyp = WIMaschineUebertragAnpassenViewModel.EnumAufrufTyp.AnpassungBezeichnung;
                    // Fenster Einstellungen
                    wizMschinUebTrAnpView.Owner = StartOwnerWindow;
                    wizMschinUebTrAnpView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    wizMschinUebTrAnpViewVM.StartOwnerWindow = wizMschinUebTrAnpView;
                    wizMschinUebTrAnpView.DataContext = wizMschinUebTrAnpViewVM;
                    // Fenster öffnen
                    wizMschinUebTrAnpView.ShowDialog();
                    if (wizMschinUebTrAnpView.DialogResult == true)
                    {
                        // Keep the previous selection because the reload replaces the list and
                        // selects the first entry.
                        var aktuelleAktivierteMaschineALT = AktuelleAktivierteMaschine;
                        AktualisierenExecute();
                        // If the reload left the list null or empty, the selection stays null as
                        // the reload set it.
                        if (ListAktivierteMaschinen != null && ListAktivierteMaschinen.Count > 0)
                        {
                            // Matches by MaschineData.Id because the reload creates new
                            // MaschineDisplay objects, so reference equality would never match.
                            // For example, if the renamed machine with Id 7 sat in row 3, the new
                            // entry with Id 7 is selected again; if no entry has that Id, row 0 is
                            // selected.
                            MaschineDisplay wsIndex = ListAktivierteMaschinen.Where(w => w.MaschineData.Id == aktuelleAktivierteMaschineALT.MaschineData.Id).FirstOrDefault();
                            if (wsIndex != null)
                            {
                                AktuelleAktivierteMaschine = wsIndex;
                            }
                            else
                            {
                                AktuelleAktivierteMaschine = ListAktivierteMaschinen[0];
                            }
                        }

                    }

                    // Cleanup is called on the child view after it closes, whatever its result.
                    wizMschinUebTrAnpView?.Cleanup();
                    wizMschinUebTrAnpView = null;
                    wizMschinUebTrAnpViewVM = null;
                }
            }
            catch (Exception exc)
            {
                AALGlobalLog.Write(TraceLevel.Error, exc.GetBaseException().ToString(), true, "");
            }
            finally 
            {
                AALGlobal.SetMouseCursorToNull();
                SetOpacity(AALGlobal.OPCITY_MAX_PERCENT);
            }
        }

        /// <summary>
        /// Always allows the window to close.
        /// </summary>
        private void OnClose(CancelEventArgs e)
        {
            e.Cancel = false;
        }

        private void AbbruchExecute()
        {
            Messenger.Send(new CloseWIAktivierteMaschinenViewMessage(MessageEnumCloseAction.Close));
        }

        /// <summary>
        /// Resets the state before a load. The list becomes null rather than empty, which matches
        /// what a load with zero results leaves behind.
        /// </summary>
        private void InitData()
        {
            try
            {
                ListAktivierteMaschinen = null;
                AktuelleAktivierteMaschine = null;
                DialogResult = false;
            }
            catch (Exception exc)
            {
                AALGlobalLog.Write(TraceLevel.Error, exc.GetBaseException().ToString(), true, "");
            }
        }

        /// <summary>
        /// Takes a percentage and stores the double that AALGlobal.OpacityConvertPercentToDouble
        /// returns for it.
        /// </summary>
        private void SetOpacity(int pOpacityInProzent)
        {
            Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }

        /// <summary>
        /// Titel is a fixed resource. Text formats TXT_Computerverwaltung_Titel with the count and
        /// the maximum; for example, 2 of 5 passes "2" and 5 as arguments. Without a license, the
        /// resource text is used unformatted.
        /// </summary>
        private void SetTitel()
        {
            try
            {
                Titel = AOResource.TXT_Computerverwaltung;
                if (StartLizenzDisplay != null)
                {
                    Text = string.Format(AOResource.TXT_Computerverwaltung_Titel, AnzLizenzierteMaschinen.ToString(), StartLizenzDisplay.AnzMaxMaschinen);
                }
                else
                {
                    Text = AOResource.TXT_Computerverwaltung_Titel;
                }
            }
            catch (Exception exc)
            {
                AALGlobalLog.Write(TraceLevel.Error, exc.GetBaseException().ToString(), true, "");
            }
        }

        /// <summary>
        /// Despite its name, this only resets the mouse cursor.
        /// </summary>
        private void SetFocus()
        {
            AALGlobal.SetMouseCursorToNull();
        }

        /// <summary>
        /// Always sets the editable state: NurAnzeigen false and NurAnzeigenInvers true.
        /// </summary>
        private void SetNurAnzeigen()
        {
            NurAnzeigen = false;
            NurAnzeigenInvers = true;
        }
        
        /// <summary>
        /// Holt alle aktivierten Maschinen für ein Lizenz
        /// </summary>
        private void GetAlleAktiviertenMaschinenEinerLizenz(NSToken.KGToken pUserToken)
        {
            // Any exception, including a missing StartLizenzDisplay, is logged here and never
            // reaches the caller.
            try
            {
                // Reset before the token check, so a null token leaves a count of 0 and, through
                // the setter, an updated title.
                AnzLizenzierteMaschinen = 0;
                // The check is on the parameter, while the request below uses StartKGUserToken.
                // Both callers pass StartKGUserToken, so the two are the same.
                if (pUserToken != null)
                {
                    // Cleared before the request so that a failed or empty result leaves no stale
                    // rows or selection.
                    ListAktivierteMaschinen = null;
                    AktuelleAktivierteMaschine = null;
                    // Starts at page 1 with empty fingerprint and Modul filters, so every machine
                    // of this license is requested.
                    KGStrukListMaschinePage ListNeueMaschine = KGTools.ListMaschinePageLoop(new KGLStrukINListMaschine()
                    {
                        UserToken = StartKGUserToken,
                        LicenseID = StartLizenzDisplay.LizenzData.Id,
                        MaschinenFingerprint = string.Empty,
                        PageNumber = 1,
                        Modul = string.Empty,
                    });
                    bool blError = false;
                    // A null StrukError is treated as no error.
                    if (ListNeueMaschine.StrukError != null)
                    {
                        if (ListNeueMaschine.StrukError.Error == true)
                        {
                            blError = true;
                            KGTools.ShowErrorMessage(StartOwnerWindow, ListNeueMaschine.StrukError);
                        }
                    }
                    // Rows are built only without an error and with at least one machine.
                    // Otherwise the list stays null and the count stays 0.
                    if (blError == false && ListNeueMaschine != null && ListNeueMaschine.ListMaschine != null && ListNeueMaschine.ListMaschine.Count >= 1)
                    {
                        // Each server entry is wrapped in a new MaschineDisplay. The collection is
                        // created on the first item, so zero results never produce an empty
                        // collection.
                        foreach (var n in ListNeueMaschine.ListMaschine)
                        {
                            MaschineDisplay MschDispl = new MaschineDisplay();
                            MschDispl.MaschineData = n;
                            if (ListAktivierteMaschinen == null)
                            {
                                ListAktivierteMaschinen = new ObservableCollection<MaschineDisplay>();
                            }
                            ListAktivierteMaschinen.Add(MschDispl);
                        }

                        AktuelleAktivierteMaschine = ListAktivierteMaschinen[0];
                        // The count equals the number of rows; for example, 3 machines give 3, and
                        // the setter rebuilds the title from it.
                        AnzLizenzierteMaschinen = ListAktivierteMaschinen.Count();
                    }

                    // The command CanExecute checks read the count and the selection, which have
                    // just changed. These commands do not re-query on their own, so they must be
                    // notified here.
                    WeitereComputerAktivierenCommand.NotifyCanExecuteChanged();
                    ComputerDeaktivierenContextMenuCommand.NotifyCanExecuteChanged();
                    ComputerBezeichnungAnpassenContextMenuCommand.NotifyCanExecuteChanged();
                    // The column flag is refreshed only when a token was present, since this call
                    // sits inside that branch.
                    SetVisibilityCol();
                }

            }
            catch (Exception exc)
            {
                AALGlobalLog.Write(TraceLevel.Error, exc.GetBaseException().ToString(), true, "");
            }
        }

        /// <summary>
        /// Shows the extra column only when at least one listed machine is marked as a server.
        /// </summary>
        private void SetVisibilityCol()
        {
            try
            {
                VisibleColRegBenutzer = false;
                if(ListAktivierteMaschinen != null && ListAktivierteMaschinen.Count > 0)
                {
                    // An exact, case-sensitive string comparison: only "True" counts, so "true" or
                    // "1" do not.
                    var anzServer = ListAktivierteMaschinen.Where(w => w.MaschineData.Attributes.Metadata.Server == "True").Count();
                    if(anzServer > 0)
                    {
                        VisibleColRegBenutzer = true;
                    }
                }
            }
            catch (Exception exc)
            {
                AALGlobalLog.Write(TraceLevel.Error, exc.GetBaseException().ToString(), true, "");
            }
        }

        /// <summary>
        /// Removes every handler that Messenger holds for this recipient, then runs
        /// ObservableRecipient's OnDeactivated hook.
        /// </summary>
        public void Cleanup()
        {
            // Entferne, wenn im ViewModel registriert
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }
    }




}
