/*
 * Backs a panel that shows the client stored as last opened in the user configuration: its number,
 * its type name and a formatted address, plus an icon that tells whether an internal memo exists.
 * The view runs LoadedCommand, whose OnLoaded resets the display fields, reads the user's memo
 * permission to pick the icon tooltip, loads the client from the database and then applies the
 * stored address display style. The three context-menu commands write a new style into the shared
 * global user configuration and apply it again, so the check marks, the inline address visibility
 * and the address tooltip always change together. Two messenger registrations keep the panel
 * current: a user-settings change re-reads every localized label and header, and a saved memo
 * window refreshes the icon. NotizWindowCommand checks the permission, then opens a memo window
 * for the client or brings forward the one already open.
 */
using GalneLor.BelnoLor.View;
using GalneLor.Center;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.WindowsUI;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
namespace GalneLor.BelnoLor.ViewModel
{
    /// <summary>
    /// View model for the last-opened client: number, type and address shown in the chosen style,
    /// plus a note icon that opens the internal-memo window. Opening the window depends on the
    /// user's permission.
    /// </summary>
    public class UCMandantLetzterLadenViewModel : ObservableRecipient
    {
        #region Properties

        #region Member Variablen
        /// <summary>
        /// Icon shown when an internal memo exists for the client. The second icon is shown when
        /// none exists. Both are loaded once per instance.
        /// </summary>
        private ImageSource cImageInterneBemerkungenVorhanden = new BitmapImage(new Uri("pack://application:,,,/GalneLor.Resources;component/Images/Paperclip.png"));
        /// <summary>
        /// Both pack URIs resolve against the GalneLor.Resources assembly, so the two images must
        /// be built into that assembly as resources or the BitmapImage constructor fails when the
        /// view model is created.
        /// </summary>
        private ImageSource cImageInterneBemerkungenNichtVorhanden = new BitmapImage(new Uri("pack://application:,,,/GalneLor.Resources;component/Images/Align-justify.png"));
        #endregion //Member Variablen

        #region Property Definitions
        /// <summary>
        /// Each PropertyName constant is passed to OnPropertyChanged in its matching setter. If a
        /// constant's text stops matching its property's name, the notification goes out under a
        /// name the bindings do not watch, and the view stops updating for that property.
        /// </summary>
        public const string MandantLetzterPropertyName = "MandantLetzter";
        /// <summary>
        /// Starts as an empty model rather than null. NotizWindowCanExecute is therefore true even
        /// before any client is loaded.
        /// </summary>
        private AAPMOMandant _mandantLetzter = new AAPMOMandant();

        public const string LabelMandantIDPropertyName = "LabelMandantID";
        /// <summary>
        /// The three labels start as the resource text plus a colon. OnChangedBenutzerEinstellung
        /// rebuilds them the same way when the user settings change.
        /// </summary>
        private string _labelMandantID = AOResource.TXT_Nr + ":";

        public const string LabelMandantTypPropertyName = "LabelMandantTyp";
        private string _labelMandantTyp = AOResource.TXT_Typ + ":";

        public const string LabelMandantNamePropertyName = "LabelMandantName";
        private string _labelMandantName = AOResource.TXT_Name + ":";

        public const string MandantIDPropertyName = "MandantID";
        /// <summary>
        /// Zero is the value InitProperties restores before every load, and OnSaveMandantMemo
        /// compares incoming message ids against it. While no client is loaded, this value stays 0.
        /// </summary>
        private int _mandantID = 0;

        public const string MandantTypPropertyName = "MandantTyp";
        private string _mandantTyp = "";

        public const string MandantAngabenPropertyName = "MandantAngaben";
        private string _mandantAngaben = "";

        public const string ImageInterneBemerkungenPropertyName = "ImageInterneBemerkungen";
        /// <summary>
        /// Stays null until SetImageInterneBemerkungen assigns one of the two cached icons for a
        /// client with an id above 0.
        /// </summary>
        private ImageSource _imageInterneBemerkungen;

        public const string ToolTipNotizPropertyName = "ToolTipNotiz";
        private string _toolTipNotiz = "";

        public const string ToolTipMandantenAdressePropertyName = "ToolTipMandantenAdresse";
        private string _toolTipMandantenAdresse = "";

        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        /// <summary>
        /// Set only by SetNurAnzeigen from the memo permission. Within this class it is read only
        /// by SetToolTipText, to choose the tooltip wording.
        /// </summary>
        private bool _nurAnzeigen = false;

        public const string VisibilityMandantenAngabenPropertyName = "VisibilityMandantenAngaben";
        /// <summary>
        /// True when the address is shown inline in the panel. Within this class it is written only
        /// by SetValueForContextMenuLetzterMandant, as part of each display style.
        /// </summary>
        private bool _VisibilityMandantenAngaben = false;

        public const string ContextMenuItemAdresseAnzeigenPropertyName = "ContextMenuItemAdresseAnzeigen";
        /// <summary>
        /// The three check flags are read by their matching Checked commands.
        /// SetValueForContextMenuLetzterMandant rewrites all three together, and after each call
        /// exactly one of them is true.
        /// </summary>
        private bool _contextMenuItemAdresseAnzeigen = false;

        public const string ContextMenuItemHintAnzeigenPropertyName = "ContextMenuItemHintAnzeigen";
        private bool _contextMenuItemHintAnzeigen = false;

        public const string ContextMenuItemAdresseNichtAnzeigenPropertyName = "ContextMenuItemAdresseNichtAnzeigen";
        private bool _contextMenuItemAdresseNichtAnzeigen = false;

        public const string ContextMenuItemHeaderAdressePropertyName = "ContextMenuItemHeaderAdresse";
        /// <summary>
        /// Menu headers start from the resource texts. OnChangedBenutzerEinstellung re-reads them
        /// from the same resources when the settings change.
        /// </summary>
        private string _contextMenuItemHeaderAdresse = AOResource.ACE_MandantLetzterLaden_ContextMenuHeader_MandantLetzter;

        public const string ContextMenuItemHeaderAdresseAnzeigenPropertyName = "ContextMenuItemHeaderAdresseAnzeigen";
        private string _contextMenuItemHeaderAdresseAnzeigen = AOResource.ACE_MandantLetzterLaden_ContextMenuHeader_MandantLetzter_AdresseAnzeigen;

        public const string ContextMenuItemHeaderHintAnzeigenPropertyName = "ContextMenuItemHeaderHintAnzeigen";
        private string _contextMenuItemHeaderHintAnzeigen = AOResource.ACE_MandantLetzterLaden_ContextMenuHeader_MandantLetzter_HintAnzeigen;

        public const string ContextMenuItemHeaderAdresseNichtAnzeigenPropertyName = "ContextMenuItemHeaderAdresseNichtAnzeigen";
        private string _contextMenuItemHeaderAdresseNichtAnzeigen = AOResource.ACE_MandantLetzterLaden_ContextMenuHeader_MandantLetzter_AdresseNichtAnzeigen;
        #endregion //Property Definitions

        #region Property Deklaration
        /// <summary>
        /// Static mirror of MandantLetzter, updated by its setter, for code without a reference to
        /// this instance.
        /// </summary>
        public static AAPMOMandant MMandantLetzter { get; set; }
        #endregion //Property Deklaration

        #region Commands
        /// <summary>
        /// All five commands are created once in the constructor. Their private setters keep the
        /// bound command instances from being replaced later.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }
        /// <summary>
        /// Its CanExecute is re-queried only when the MandantLetzter setter calls
        /// NotifyCanExecuteChanged.
        /// </summary>
        public RelayCommand NotizWindowCommand { get; private set; }
        public RelayCommand ContextMenuItemAdresseAnzeigenCheckedCommand { get; private set; }
        public RelayCommand ContextMenuItemHintAnzeigenCheckedCommand { get; private set; }
        public RelayCommand ContextMenuItemAdresseNichtAnzeigenCheckedCommand { get; private set; }
        #endregion //Commands
        #endregion //Properties

        #region constructor

        ///<summary>
        /// Konstructor
        ///</summary>
        public UCMandantLetzterLadenViewModel()
        {
            #region register Commands message
            // WeakReferenceMessenger holds this recipient weakly, so the registration alone does
            // not keep the view model alive. The handler ignores the message content and
            // recomputes every localized text.
            WeakReferenceMessenger.Default.Register<OnChangedUCBenutzerEinstellungenViewModelMessage>(this, (r, m) =>
            {
                OnChangedBenutzerEinstellung();
            });
            // After a memo window saves, the icon is refreshed, but only if that window belongs to
            // the client shown here.
            WeakReferenceMessenger.Default.Register<OnSaveWIMandantMemoWindowMessage>(this, (r, m) =>
            {
                OnSaveMandantMemo(m.MandantID);
            });
            #endregion // register Commands message

            #region register Commands execute
            // LoadedCommand is the only path that fills the client data. Until the view runs it,
            // the panel shows just the initial labels, empty values and no memo icon.
            LoadedCommand = new RelayCommand(OnLoaded);
            NotizWindowCommand = new RelayCommand(NotizWindowExecute, NotizWindowCanExecute);
            ContextMenuItemAdresseAnzeigenCheckedCommand = new RelayCommand(ContextMenuItemAdresseAnzeigenCheckedExecute);
            ContextMenuItemHintAnzeigenCheckedCommand = new RelayCommand(ContextMenuItemHintAnzeigenCheckedExecute);
            ContextMenuItemAdresseNichtAnzeigenCheckedCommand = new RelayCommand(ContextMenuItemAdresseNichtAnzeigenCheckedExecute);

            #endregion // register Commands execute

        }
        #endregion // constructor

        #region Property Events

        #region MandantLetzter
        /// <summary>
        /// Within this class it is assigned only by MandantDatenLaden, with a model freshly
        /// selected from the database.
        /// </summary>
        public AAPMOMandant MandantLetzter
        {
            get
            {
                return _mandantLetzter;
            }
            set
            {
                // Assigning the instance already held returns here. In that case no notification
                // is raised, the static mirror is not written and the command's CanExecute is not
                // refreshed.
                if (_mandantLetzter == value)
                {
                    return;
                }

                _mandantLetzter = value;
                OnPropertyChanged(MandantLetzterPropertyName);
                // The static mirror is written after the notification. If several instances exist,
                // the static property holds whichever client any of them assigned last.
                MMandantLetzter = _mandantLetzter;
                // CommunityToolkit's RelayCommand does not re-query CanExecute by itself, so
                // buttons bound to NotizWindowCommand re-evaluate NotizWindowCanExecute only
                // because of this call.
                NotizWindowCommand.NotifyCanExecuteChanged();
            }
        }
        #endregion MandantLetzter

        #region LabelMandantID
        public string LabelMandantID
        {
            get
            {
                return _labelMandantID;
            }
            set
            {
                // Every setter in this class uses the same guard. For strings, == compares
                // content, so assigning an equal text raises no PropertyChanged.
                if (_labelMandantID == value)
                {
                    return;
                }

                _labelMandantID = value;
                OnPropertyChanged(LabelMandantIDPropertyName);
            }
        }
        #endregion //LabelMandantID

        #region LabelMandantTyp
        public string LabelMandantTyp
        {
            get
            {
                return _labelMandantTyp;
            }
            set
            {
                if (_labelMandantTyp == value)
                {
                    return;
                }

                _labelMandantTyp = value;
                OnPropertyChanged(LabelMandantTypPropertyName);
            }
        }
        #endregion //LabelMandantTyp

        #region LabelMandantName
        public string LabelMandantName
        {
            get
            {
                return _labelMandantName;
            }
            set
            {
                if (_labelMandantName == value)
                {
                    return;
                }

                _labelMandantName = value;
                OnPropertyChanged(LabelMandantNamePropertyName);
            }
        }
        #endregion //LabelMandantName

        #region MandantID
        public int MandantID
        {
            get
            {
                return _mandantID;
            }
            set
            {
                // With the int guard, InitProperties setting 0 again after a failed load raises no
                // notification.
                if (_mandantID == value)
                {
                    return;
                }

                _mandantID = value;
                OnPropertyChanged(MandantIDPropertyName);
            }
        }
        #endregion // MandantID

        #region MandantTyp
        public string MandantTyp
        {
            get
            {
                return _mandantTyp;
            }
            set
            {
                if (_mandantTyp == value)
                {
                    return;
                }

                _mandantTyp = value;
                OnPropertyChanged(MandantTypPropertyName);
            }
        }
        #endregion //MandantTyp

        #region MandantAngaben
        public string MandantAngaben
        {
            get
            {
                return _mandantAngaben;
            }
            set
            {
                if (_mandantAngaben == value)
                {
                    return;
                }

                _mandantAngaben = value;
                OnPropertyChanged(MandantAngabenPropertyName);
            }
        }
        #endregion //MandantAngaben

        #region ImageInterneBemerkungen
        public ImageSource ImageInterneBemerkungen
        {
            get
            {
                return _imageInterneBemerkungen;
            }
            set
            {
                // ImageSource has no overloaded ==, so this compares references. Assigning the
                // same cached icon again after a memo save therefore raises no notification.
                if (_imageInterneBemerkungen == value)
                {
                    return;
                }

                _imageInterneBemerkungen = value;
                OnPropertyChanged(ImageInterneBemerkungenPropertyName);
            }
        }
        #endregion //ImageInterneBemerkungen

        #region ToolTipNotiz
        public string ToolTipNotiz
        {
            get
            {
                return _toolTipNotiz;
            }
            set
            {
                if (_toolTipNotiz == value)
                {
                    return;
                }

                _toolTipNotiz = value;
                OnPropertyChanged(ToolTipNotizPropertyName);
            }
        }
        #endregion //ToolTipNotiz

        #region ToolTipMandantenAdresse
        public string ToolTipMandantenAdresse
        {
            get
            {
                return _toolTipMandantenAdresse;
            }
            set
            {
                if (_toolTipMandantenAdresse == value)
                {
                    return;
                }

                _toolTipMandantenAdresse = value;
                OnPropertyChanged(ToolTipMandantenAdressePropertyName);
            }
        }
        #endregion //ToolTipMandantenAdresse

        #region NurAnzeigen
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
        #endregion //NurAnzeigen

        #region VisibilityMandantenAngaben
        public bool VisibilityMandantenAngaben
        {
            get
            {
                return _VisibilityMandantenAngaben;
            }
            set
            {
                if (_VisibilityMandantenAngaben == value)
                {
                    return;
                }

                // Controls whether the address is visible inline. The hint style and the hidden
                // style both set it to false, and only the tooltip differs between them.
                _VisibilityMandantenAngaben = value;
                OnPropertyChanged(VisibilityMandantenAngabenPropertyName);
            }
        }
        #endregion //VisibilityMandantenAngaben

        #region ContextMenuItemAdresseAnzeigen
        public bool ContextMenuItemAdresseAnzeigen
        {
            get
            {
                return _contextMenuItemAdresseAnzeigen;
            }
            set
            {
                if (_contextMenuItemAdresseAnzeigen == value)
                {
                    return;
                }

                // This flag is also read right after it changes, by
                // ContextMenuItemAdresseAnzeigenCheckedExecute, to decide whether the style is
                // stored.
                _contextMenuItemAdresseAnzeigen = value;
                OnPropertyChanged(ContextMenuItemAdresseAnzeigenPropertyName);
            }
        }
        #endregion //ContextMenuItemAdresseAnzeigen

        #region ContextMenuItemHintAnzeigen
        public bool ContextMenuItemHintAnzeigen
        {
            get
            {
                return _contextMenuItemHintAnzeigen;
            }
            set
            {
                if (_contextMenuItemHintAnzeigen == value)
                {
                    return;
                }

                _contextMenuItemHintAnzeigen = value;
                OnPropertyChanged(ContextMenuItemHintAnzeigenPropertyName);
            }
        }
        #endregion ContextMenuItemHintAnzeigen

        #region ContextMenuItemAdresseNichtAnzeigen
        public bool ContextMenuItemAdresseNichtAnzeigen
        {
            get
            {
                return _contextMenuItemAdresseNichtAnzeigen;
            }
            set
            {
                if (_contextMenuItemAdresseNichtAnzeigen == value)
                {
                    return;
                }

                _contextMenuItemAdresseNichtAnzeigen = value;
                OnPropertyChanged(ContextMenuItemAdresseNichtAnzeigenPropertyName);
            }
        }
        #endregion ContextMenuItemAdresseNichtAnzeigen

        #region ContextMenuItemHeaderAdresse
        public string ContextMenuItemHeaderAdresse
        {
            get
            {
                return _contextMenuItemHeaderAdresse;
            }
            set
            {
                if (_contextMenuItemHeaderAdresse == value)
                {
                    return;
                }

                _contextMenuItemHeaderAdresse = value;
                OnPropertyChanged(ContextMenuItemHeaderAdressePropertyName);
            }
        }
        #endregion ContextMenuItemHeaderAdresse

        #region ContextMenuItemHeaderAdresseAnzeigen
        public string ContextMenuItemHeaderAdresseAnzeigen
        {
            get
            {
                return _contextMenuItemHeaderAdresseAnzeigen;
            }
            set
            {
                if (_contextMenuItemHeaderAdresseAnzeigen == value)
                {
                    return;
                }

                _contextMenuItemHeaderAdresseAnzeigen = value;
                OnPropertyChanged(ContextMenuItemHeaderAdresseAnzeigenPropertyName);
            }
        }
        #endregion ContextMenuItemHeaderAdresseAnzeigen

        #region ContextMenuItemHeaderHintAnzeigen
        public string ContextMenuItemHeaderHintAnzeigen
        {
            get
            {
                return _contextMenuItemHeaderHintAnzeigen;
            }
            set
            {
                if (_contextMenuItemHeaderHintAnzeigen == value)
                {
                    return;
                }

                _contextMenuItemHeaderHintAnzeigen = value;
                OnPropertyChanged(ContextMenuItemHeaderHintAnzeigenPropertyName);
            }
        }
        #endregion ContextMenuItemHeaderHintAnzeigen

        #region ContextMenuItemHeaderAdresseNichtAnzeigen
        public string ContextMenuItemHeaderAdresseNichtAnzeigen
        {
            get
            {
                return _contextMenuItemHeaderAdresseNichtAnzeigen;
            }
            set
            {
                if (_contextMenuItemHeaderAdresseNichtAnzeigen == value)
                {
                    return;
                }

                _contextMenuItemHeaderAdresseNichtAnzeigen = value;
                OnPropertyChanged(ContextMenuItemHeaderAdresseNichtAnzeigenPropertyName);
            }
        }
        #endregion ContextMenuItemHeaderAdresseNichtAnzeigen
        #endregion // Property Events

        #region Methods

        #region OnLoaded()
        /// <summary>
        /// The order matters. NurAnzeigen must be set before SetToolTipText reads it. The client
        /// must be loaded before the address display style is applied, because the tooltip style
        /// formats MandantLetzter.
        /// </summary>
        private void OnLoaded()
        {
            // Resets the fields first, so a stored id that no longer loads leaves empty number,
            // type and address fields rather than values from an earlier load.
            InitProperties();
            // Queries the database for the user's memo permission. This must run before
            // SetToolTipText, which reads the resulting flag.
            SetNurAnzeigen();
            SetToolTipText();
            // Loads the client from the database. It must run before the style is applied, because
            // the hint style formats MandantLetzter into the tooltip.
            MandantDatenLaden();
            // Applies the style read from the global user configuration. For example, a stored
            // HintAnzeigen with a loaded client checks only the hint item, hides the inline
            // address and puts the formatted address into the tooltip.
            SetValueForContextMenuLetzterMandant(AALGlobal.GLBenutzerKonfigurationen.LetzteMandantenAdresseAnzeigeArt);
        }
        #endregion //OnLoaded()

        #region NotizWindowExecute()
        /// <summary>
        /// Opens the internal-memo window for the current client, or brings forward the one already
        /// open for it, so each client never gets two memo windows. It is blocked with a warning
        /// when the user has no permission for the memo.
        /// </summary>
        private void NotizWindowExecute()
        {
            // This is the same permission lookup as in SetNurAnzeigen, but it is queried again on
            // each click instead of using NurAnzeigen, so the current database state decides.
            // AAPSGSicherheitsGrID.Value throws if the logged-in user has no security group id.
            AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode lBerechtigungsCode = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, (int)AOAccessTyp.CE, (int)AOVermoegen.CE.MandantenStammdaten, (int)AOKonten.CE.MandantenStammdaten.MandantenStammdatenMandantenMemo);
            // Only nichtAusgefuehrt blocks the window. An anzeigen code and any other code still
            // reach the window-opening code below.
            if (lBerechtigungsCode == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.nichtAusgefuehrt)
            {
                // Resets the cursor before the modal box, so the user does not see a wait cursor
                // while the message is shown.
                AALGlobal.SetMouseCursorToNull();
                // Passing the main window as owner makes the message box appear over it.
                WinUIMessageBox.Show(Application.Current.MainWindow,
                                                        AOResource.MSG_Box_KeineBerechtigung_Text,
                                                        AOResource.MSG_Box_KeineBerechtigung_Titel,
                                                        MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            // The open-window lookup and the list entry both use the pair of client id and window
            // type, so memo windows of different clients can be open side by side.
            if (MandantLetzter != null)
            {
                // Set before the search, so the wait cursor covers both the lookup and the
                // construction of a new window.
                AALGlobal.SetMouseCursorToWait();

                //suche, ob ein Fenster mit der MandantenID schon offen ist
                if (!AALKlassen.AALWindow.FensterSuchenUndAktivieren(MandantLetzter.AAPMAMandantID, AALKlassen.AALWindow.WindowTyp.MandantInterneBemerkung))
                {
                    //Fenster für die interne Bemerkung aufmachen
                    WIMandantMemoWindow wiMandantMemoWindow = new WIMandantMemoWindow(MandantLetzter.AAPMAMandantID);

                    // The window title is the client's address, built with both flags false.
                    wiMandantMemoWindow.Title = AAPDBMandant.AdresseToString(MandantLetzter, false, false);
                    // The window is shown modelessly, so the method continues straight to
                    // registering it and resetting the cursor while the window stays open.
                    wiMandantMemoWindow.Show();

                    //Fenster in die Liste eintragen
                    AALKlassen.AALWindow.FensterInListeEintragen(MandantLetzter.AAPMAMandantID,
                                                                AALKlassen.AALWindow.WindowTyp.MandantInterneBemerkung,
                                                                wiMandantMemoWindow);
                }
                // Restores the cursor whether a new window was opened or an existing one was
                // activated.
                AALGlobal.SetMouseCursorToNull();
            }
        }
        #endregion //NotizWindowExecute()

        #region NotizWindowCanExecute()
        /// <summary>
        /// NotizWindowExecute checks MandantLetzter for null again itself, so calling Execute
        /// directly with no client does nothing after the permission check.
        /// </summary>
        public bool NotizWindowCanExecute()
        {
            return MandantLetzter != null;
        }
        #endregion //NotizWindowCanExecute()

        #region ContextMenuItemAdresseAnzeigenCheckedExecute()
        /// <summary>
        /// Runs when the menu item's checked state changes. Acting only on true means unchecking an
        /// item does not change the setting. The items stay mutually exclusive because
        /// SetValueForContextMenuLetzterMandant rewrites all three.
        /// </summary>
        private void ContextMenuItemAdresseAnzeigenCheckedExecute()
        {
            // The comparison with true reads the flag after the view has changed it. If the user
            // unchecks the item, the flag is false, and neither the stored style nor the other
            // items change.
            if (ContextMenuItemAdresseAnzeigen == true)
            {
                // Stored in the global user configuration, so the choice is also used the next
                // time the view loads.
                AALGlobal.GLBenutzerKonfigurationen.LetzteMandantenAdresseAnzeigeArt = (int)AALMandantenAdresseAnzeigeArt.MandantenAdresse;
                SetValueForContextMenuLetzterMandant(AALGlobal.GLBenutzerKonfigurationen.LetzteMandantenAdresseAnzeigeArt);
            }
        }
        #endregion //ContextMenuItemAdresseAnzeigenCheckedExecute()

        #region ContextMenuItemHintAnzeigenCheckedExecute()
        /// <summary>
        /// Works like ContextMenuItemAdresseAnzeigenCheckedExecute, but for the hint style. It
        /// stores HintAnzeigen, which moves the address from the panel into the tooltip.
        /// </summary>
        private void ContextMenuItemHintAnzeigenCheckedExecute()
        {
            if (ContextMenuItemHintAnzeigen == true)
            {
                AALGlobal.GLBenutzerKonfigurationen.LetzteMandantenAdresseAnzeigeArt = (int)AALMandantenAdresseAnzeigeArt.HintAnzeigen;
                SetValueForContextMenuLetzterMandant(AALGlobal.GLBenutzerKonfigurationen.LetzteMandantenAdresseAnzeigeArt);
            }
        }
        #endregion //ContextMenuItemHintAnzeigenCheckedExecute()

        #region ContextMenuItemAdresseNichtAnzeigenCheckedExecute()
        /// <summary>
        /// Works the same way for the hidden style. It stores MandantenAdresseNichtAnzeigen, which
        /// hides the inline address and leaves the tooltip empty.
        /// </summary>
        private void ContextMenuItemAdresseNichtAnzeigenCheckedExecute()
        {
            if (ContextMenuItemAdresseNichtAnzeigen == true)
            {
                AALGlobal.GLBenutzerKonfigurationen.LetzteMandantenAdresseAnzeigeArt = (int)AALMandantenAdresseAnzeigeArt.MandantenAdresseNichtAnzeigen;
                SetValueForContextMenuLetzterMandant(AALGlobal.GLBenutzerKonfigurationen.LetzteMandantenAdresseAnzeigeArt);
            }
        }
        #endregion //ContextMenuItemAdresseNichtAnzeigenCheckedExecute()

        #region InitProperties()
        /// <summary>
        /// Resets only the three display fields. The memo icon is left as it was, so after a failed
        /// reload it still shows the state of the previously loaded client.
        /// </summary>
        private void InitProperties()
        {
            MandantID = 0;
            MandantTyp = "";
            MandantAngaben = "";
        }
        #endregion // InitProperties()

        #region SetNurAnzeigen()
        /// <summary>
        /// Read-only mode applies only when the permission code is exactly "anzeigen". Any other
        /// code, including no permission, leaves NurAnzeigen false.
        /// </summary>
        private void SetNurAnzeigen()
        {
            // Reset first, so repeating the load after the permission dropped from anzeigen to any
            // other code clears the read-only flag again.
            NurAnzeigen = false;
            // Same lookup as in NotizWindowExecute. Here it runs once per load, and it also
            // requires the logged-in user to have a security group id.
            AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode lBerechtigungsCode = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, (int)AOAccessTyp.CE, (int)AOVermoegen.CE.MandantenStammdaten, (int)AOKonten.CE.MandantenStammdaten.MandantenStammdatenMandantenMemo);

            if (lBerechtigungsCode == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.anzeigen)
            {
                NurAnzeigen = true;
            }
        }
        #endregion //SetNurAnzeigen()

        #region SetToolTipText()
        private void SetToolTipText()
        {
            // Read-only users get the show-memo wording. Everyone else gets the change-memo
            // wording, including users whose click will be refused for lack of permission.
            if (NurAnzeigen)
            {
                ToolTipNotiz = AOResource.TXT_Mandanten_Interne_Bemerkung_Anzeigen;
            }
            else
            {
                ToolTipNotiz = AOResource.TXT_Interne_Bemerkung_Aendern;
            }
        }
        #endregion //SetToolTipText()

        #region SetValueForContextMenuLetzterMandant()
        /// <summary>
        /// Applies one address display style. It sets exactly one of the three menu items to
        /// checked and decides whether the address is shown inline. The tooltip is cleared first,
        /// so only the hint style leaves a tooltip.
        /// </summary>
        private void SetValueForContextMenuLetzterMandant(int pAdressAnzeigeArt)
        {
            this.ToolTipMandantenAdresse = "";
            // The parameter is the stored int, compared against int casts of
            // AALMandantenAdresseAnzeigeArt, so any number outside those three values reaches the
            // default branch.
            switch (pAdressAnzeigeArt)
            {
                case (int)AALMandantenAdresseAnzeigeArt.MandantenAdresse:
                    // Each assignment raises PropertyChanged only if the value actually changes.
                    // The item the user just checked is already true, so only the other two items
                    // and the visibility notify.
                    this.ContextMenuItemAdresseAnzeigen = true;
                    this.ContextMenuItemHintAnzeigen = false;
                    this.ContextMenuItemAdresseNichtAnzeigen = false;
                    this.VisibilityMandantenAngaben = true;
                    break;
                case (int)AALMandantenAdresseAnzeigeArt.HintAnzeigen:
                    this.ContextMenuItemAdresseAnzeigen = false;
                    this.ContextMenuItemHintAnzeigen = true;
                    this.ContextMenuItemAdresseNichtAnzeigen = false;
                    this.VisibilityMandantenAngaben = false;
                    // Checked before formatting, because the formatter receives MandantLetzter
                    // directly. If it were null, the hint style would end with an empty tooltip.
                    if (MandantLetzter != null)
                    {
                        // In the hint style the address moves from the panel into the tooltip.
                        this.ToolTipMandantenAdresse = AAPDBMandant.MandantenAdresseFormatiert(MandantLetzter, true);
                    }
                    break;
                case (int)AALMandantenAdresseAnzeigeArt.MandantenAdresseNichtAnzeigen:
                    this.ContextMenuItemAdresseAnzeigen = false;
                    this.ContextMenuItemHintAnzeigen = false;
                    this.ContextMenuItemAdresseNichtAnzeigen = true;
                    this.VisibilityMandantenAngaben = false;
                    break;
                // An unknown or unset stored value falls back to showing the address, the same as
                // the MandantenAdresse style.
                default:
                    this.ContextMenuItemAdresseAnzeigen = true;
                    this.ContextMenuItemHintAnzeigen = false;
                    this.ContextMenuItemAdresseNichtAnzeigen = false;
                    this.VisibilityMandantenAngaben = true;
                    break;
            }
        }
        #endregion //SetValueForContextMenuLetzterMandant()

        #region MandantDatenLaden()
        /// <summary>
        /// Loads the client stored as last opened in the user configuration. An id of 0 or less, or
        /// a client that no longer exists, leaves the reset values from InitProperties in place,
        /// and MandantLetzter keeps its previous value.
        /// </summary>
        private void MandantDatenLaden()
        {
            // A stored id of 0 or less skips the database entirely, leaving the fields as
            // InitProperties reset them.
            if (AALGlobal.GLBenutzerKonfigurationen.LetzteMandantenID > 0)
            {
                // Each load uses its own context, and the using block disposes it even if the
                // connection check or the query throws.
                using (AOApplikationContextCore appContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                {
                    AOApplikationContextCore.CheckDbConnectionOpen(appContext);
                    // A model holding only the stored id is passed as the lookup argument. A null
                    // result means no client with that id was found.
                    AAPMOMandant lModelMandant = AAPDBMandant.SelectOne(appContext, new AAPMOMandant() { AAPMAMandantID = AALGlobal.GLBenutzerKonfigurationen.LetzteMandantenID });
                    if (lModelMandant != null)
                    {
                        // MandantLetzter is assigned before the display fields, so the static
                        // mirror and the CanExecute refresh already refer to the new client.
                        MandantLetzter = lModelMandant;
                        MandantID = lModelMandant.AAPMAMandantID;
                        // A missing client type is treated as the type's default value.
                        MandantTyp = AALMandantenTyp.GetMandantTypBezeichnung(lModelMandant.AAPMAMandantTyp.GetValueOrDefault());
                        // Uses the same formatter and the same flag as the hint-style tooltip, so
                        // the inline panel and the tooltip show the same address text.
                        MandantAngaben = AAPDBMandant.MandantenAdresseFormatiert(lModelMandant, true);

                        // Passes the MandantID just assigned, so the memo icon query runs for the
                        // newly loaded client.
                        SetImageInterneBemerkungen(MandantID);
                    }
                }
            }
        }
        #endregion //MandantDatenLaden()

        #region OnSaveMandantMemo(int pMandantID)
        private void OnSaveMandantMemo(int pMandantID)
        {
            // Messages from memo windows of other clients are ignored. With no client loaded
            // MandantID is 0, and a message id of 0 would pass this check but is then stopped by
            // the id check in SetImageInterneBemerkungen.
            if (MandantID == pMandantID)
            {
                SetImageInterneBemerkungen(pMandantID);
            }
        }
        #endregion //OnSaveMandantMemo(int pMandantID)

        #region SetImageInterneBemerkungen(int pMandantID)
        /// <summary>
        /// Chooses the paperclip icon when a memo exists and the other icon when none does. For an
        /// id of 0 or less the image is left unchanged, which can be null before any client has
        /// loaded.
        /// </summary>
        private void SetImageInterneBemerkungen(int pMandantID)
        {
            if (pMandantID > 0)
            {
                using (AOApplikationContextCore appContext = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                {
                    AOApplikationContextCore.CheckDbConnectionOpen(appContext);
                    // Each call opens a separate database context, so every matching memo save
                    // costs one connection and one existence query.
                    Boolean lExist = AAPDBMandantMemo.Exist(appContext, pMandantID);
                    if (lExist == true)
                    {
                        // Both icons are the instances created once in the field initializers, so
                        // switching between them never loads the images again.
                        ImageInterneBemerkungen = cImageInterneBemerkungenVorhanden;
                    }
                    else
                    {
                        ImageInterneBemerkungen = cImageInterneBemerkungenNichtVorhanden;
                    }
                }
            }
        }
        #endregion //SetImageInterneBemerkungen(int pMandantID)
        #endregion //Methods

        #region OnChangedBenutzerEinstellung()
        private void OnChangedBenutzerEinstellung()
        {
            // The labels are rebuilt with the same colon suffix as the field initializers, so
            // after a settings change they read the same as they did when first created.
            LabelMandantID = AOResource.TXT_Nr + ":";
            LabelMandantTyp = AOResource.TXT_Typ + ":";
            LabelMandantName = AOResource.TXT_Name + ":";
            // The tooltip text is re-read too, because its resource text depends on the language
            // and on NurAnzeigen.
            SetToolTipText();

            // Only the menu header texts are re-read here. The checked state, the inline
            // visibility and the address tooltip are left as they are until a style is applied
            // again.
            ContextMenuItemHeaderAdresse = AOResource.ACE_MandantLetzterLaden_ContextMenuHeader_MandantLetzter;
            ContextMenuItemHeaderAdresseAnzeigen = AOResource.ACE_MandantLetzterLaden_ContextMenuHeader_MandantLetzter_AdresseAnzeigen;
            ContextMenuItemHeaderHintAnzeigen = AOResource.ACE_MandantLetzterLaden_ContextMenuHeader_MandantLetzter_HintAnzeigen;
            ContextMenuItemHeaderAdresseNichtAnzeigen = AOResource.ACE_MandantLetzterLaden_ContextMenuHeader_MandantLetzter_AdresseNichtAnzeigen;
        }
        #endregion //OnChangedBenutzerEinstellung()
    }
}
