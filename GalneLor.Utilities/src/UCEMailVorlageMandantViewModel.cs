/*
 * Declares the bindable state of the mail-template list and wires up its commands. The constructor
 * registers for list-update messages and creates one RelayCommand per user action, each bound to
 * Execute and CanExecute methods in the other part of the class. Every property follows the same
 * pattern: a name constant, a backing field and a setter that returns early on an equal value and
 * otherwise raises PropertyChanged under that name. The selection property also recomputes which
 * default button is visible and makes the selection-dependent commands re-query CanExecute.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.WindowsUI;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.Windows;

namespace GalneLor.Utilities
{
    public partial class UCEMailVorlageMandantViewModel : ObservableRecipient, IAOCleanup
    {
        public UCEMailVorlageMandantViewModel()
        {
            // Unlike the two registrations in OnLoaded, this one is made once per instance and is
            // removed only by AOCleanup. Update replaces the row at the selection's position and
            // focuses it, Add appends a row and focuses it, and any other ListAction is ignored.
            WeakReferenceMessenger.Default.Register<SetOrAddInListUCEMailVorlageMandantViewModelMessage>(this, (r, m) =>
            {
                if (m.ListAction == MessageEnumListAction.Update)
                {
                    SetEMailVorlageInListe(m.MandantEMailVorlage, true);
                }
                else if (m.ListAction == MessageEnumListAction.Add)
                {
                    AddEMailVorlageInListe(m.MandantEMailVorlage);
                }
            });

            // OnLoaded runs each time the view raises this command, not only the first time.
            LoadedCommand = new RelayCommand(OnLoaded);
            EMailVorlageAktualisierenCommand = new RelayCommand(EMailVorlageAktualisierenExecute, EMailVorlageAktualisierenCanExecute);
            EMailVorlageNeuCommand = new RelayCommand(EMailVorlageNeuExecute, EMailVorlageNeuCanExecute);
            EMailVorlageAendernCommand = new RelayCommand(EMailVorlageAendernExecute, EMailVorlageAendernCanExecute);
            EMailVorlageLoeschenCommand = new RelayCommand(EMailVorlageLoeschenExecute, EMailVorlageLoeschenCanExecute);
            // Double-click has no CanExecute, so it also fires without a selection;
            // EMailVorlageAendernExecute then does nothing because of its null check.
            EMailVorlageGridMouseDoubleClickCommand = new RelayCommand(EMailVorlageAendernExecute);
            // The "Mailvorlage" button opens the selected template like the change button.
            EMailVorlageCommand = new RelayCommand(EMailVorlageAendernExecute, EMailVorlageAendernCanExecute);
            // Both default commands are always executable; the visibility of their buttons is what
            // limits when they can be used.
            EMailVorlageDefaultAktivCommand = new RelayCommand(EMailVorlageDefaulAktivSetzenExecute, EMailVorlageDefaulAktivSetzenCanExecute);
            EMailVorlageDefaultInaktivCommand = new RelayCommand(EMailVorlageDefaulInaktivSetzenExecute, EMailVorlageDefaulInaktivSetzenCanExecute);
        }

        #region Start PreaccessList for FocusedOnGrid

        /// <summary>
        /// Raises no PropertyChanged, unlike the other properties.
        /// </summary>
        public bool MDataChanged { get; set; }

        #endregion Start PreaccessList for FocusedOnGrid

        #region EMailVorlage

        public RelayCommand LoadedCommand { get; private set; }

        public RelayCommand EMailVorlageAktualisierenCommand { get; private set; }

        public RelayCommand EMailVorlageGridMouseDoubleClickCommand { get; private set; }

        public RelayCommand EMailVorlageNeuCommand { get; private set; }

        public RelayCommand EMailVorlageLoeschenCommand { get; private set; }

        public RelayCommand EMailVorlageAendernCommand { get; private set; }

        public RelayCommand EMailVorlageDefaultAktivCommand { get; private set; }

        public RelayCommand EMailVorlageDefaultInaktivCommand { get; private set; }

        public RelayCommand EMailVorlageCommand { get; private set; }

        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
        /// <summary>
        /// Constructing a WPF Window needs an STA thread, so this view model has to be created on
        /// the UI thread.
        /// </summary>
        private Window _startOwnerWindow = new Window();

        public Window StartOwnerWindow
        {
            get
            {
                return _startOwnerWindow;
            }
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

        public const string StartModulIDPropertyName = "StartModulID";
        /// <summary>
        /// AlleEMailVorlagenLesen passes this value to SelectAll as the module filter. The methods
        /// shown here only read it, so it has to be set before the first load; otherwise 0 is used.
        /// </summary>
        private int _startModulID = 0;

        public int StartModulID
        {
            get
            {
                return _startModulID;
            }
            set
            {
                if (_startModulID == value)
                {
                    return;
                }

                _startModulID = value;
                OnPropertyChanged(StartModulIDPropertyName);
            }
        }

        public const string DialogResultPropertyName = "DialogResult";
        private bool _dialogResult = false;

        public bool DialogResult
        {
            get
            {
                return _dialogResult;
            }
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

        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        /// <summary>
        /// Set by SetNurAnzeigen. It is read by the CanExecute checks for creating and deleting, by
        /// SetToolTipText and by the AktuelleEMailVorlage setter, which hides both default buttons
        /// while it is true.
        /// </summary>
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
        /// Only SetNurAnzeigen keeps this in step with NurAnzeigen; setting either property
        /// directly does not update the other.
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

        public const string TextPropertyName = "Text";
        private string _text = string.Empty;

        public string Text
        {
            get
            {
                return _text;
            }

            set
            {
                if (_text == value)
                {
                    return;
                }

                _text = value;
                OnPropertyChanged(TextPropertyName);
            }
        }

        public const string ButtonTextAendernAnzeigenPropertyName = "ButtonTextAendernAnzeigen";
        private string _ButtonTextAendernAnzeigen = string.Empty;

        public string ButtonTextAendernAnzeigen
        {
            get
            {
                return _ButtonTextAendernAnzeigen;
            }
            set
            {
                if (_ButtonTextAendernAnzeigen == value)
                {
                    return;
                }

                _ButtonTextAendernAnzeigen = value;
                OnPropertyChanged(ButtonTextAendernAnzeigenPropertyName);
            }
        }

        public const string ButtonTextAendernAnzeigenShortcutPropertyName = "ButtonTextAendernAnzeigenShortcut";
        private string _buttonTextAendernAnzeigenShortcut = string.Empty;

        public string ButtonTextAendernAnzeigenShortcut
        {
            get
            {
                return _buttonTextAendernAnzeigenShortcut;
            }
            set
            {
                if (_buttonTextAendernAnzeigenShortcut == value)
                {
                    return;
                }

                _buttonTextAendernAnzeigenShortcut = value;
                OnPropertyChanged(ButtonTextAendernAnzeigenShortcutPropertyName);
            }
        }

        public const string FontFamilyPropertyName = "FontFamily";
        /// <summary>
        /// Read once at construction; OnLoaded reads the configuration again on every load.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        public string FontFamily
        {
            get
            {
                return _fontFamily;
            }
            set
            {
                if (_fontFamily == value)
                {
                    return;
                }

                _fontFamily = value;
                OnPropertyChanged(FontFamilyPropertyName);
            }
        }

        public const string OpacityPropertyName = "Opacity";
        /// <summary>
        /// 1.0 means fully opaque; SetOpacity replaces it with a value converted from a percentage.
        /// </summary>
        private double _opacity = 1.0;

        public double Opacity
        {
            get
            {
                return _opacity;
            }
            set
            {
                if (_opacity == value)
                {
                    return;
                }

                _opacity = value;
                OnPropertyChanged(OpacityPropertyName);
            }
        }

        public const string ListEMailVorlagePropertyName = "ListEMailVorlage";
        /// <summary>
        /// Starts non-null, and the methods call Clear, Add and IndexOf on it without null checks,
        /// so it must never be set to null. AlleEMailVorlagenLesen replaces it wholesale, which
        /// raises PropertyChanged; edits made in place raise collection-change events instead.
        /// </summary>
        private ObservableCollection<AMAMOMandantEMailVorlage> _listEMailVorlage = new ObservableCollection<AMAMOMandantEMailVorlage>();

        public ObservableCollection<AMAMOMandantEMailVorlage> ListEMailVorlage
        {
            get
            {
                return _listEMailVorlage;
            }
            set
            {
                if (_listEMailVorlage == value)
                {
                    return;
                }

                _listEMailVorlage = value;
                OnPropertyChanged(ListEMailVorlagePropertyName);
            }
        }

        public const string AktuelleEMailVorlagePropertyName = "AktuelleEMailVorlage";
        private AMAMOMandantEMailVorlage? _aktuelleEMailVorlage = default;

        public AMAMOMandantEMailVorlage? AktuelleEMailVorlage
        {
            get
            {
                return _aktuelleEMailVorlage;
            }
            set
            {
                if (_aktuelleEMailVorlage == value)
                {
                    return;
                }

                _aktuelleEMailVorlage = value;
                OnPropertyChanged(AktuelleEMailVorlagePropertyName);

                // Both buttons are collapsed first, so they stay hidden when nothing is selected
                // or the screen is read-only. For example, a selected template whose DefaultAktiv
                // is true shows only the Inaktiv button, and one whose flag is false shows only
                // the Aktiv button.
                VisibilityButtonVorlageInaktiv = Visibility.Collapsed;
                VisibilityButtonVorlageAktiv = Visibility.Collapsed;
                if (AktuelleEMailVorlage != null && !NurAnzeigen)
                {
                    if (AktuelleEMailVorlage.AMAAUVDefaultAktiv == true)
                    {
                        VisibilityButtonVorlageInaktiv = Visibility.Visible;
                        VisibilityButtonVorlageAktiv = Visibility.Collapsed;
                    }
                    else if (AktuelleEMailVorlage.AMAAUVDefaultAktiv == false)
                    {
                        VisibilityButtonVorlageInaktiv = Visibility.Collapsed;
                        VisibilityButtonVorlageAktiv = Visibility.Visible;
                    }
                }

                // Only these commands depend on the selection; the others keep their state.
                EMailVorlageAendernCommand.NotifyCanExecuteChanged();
                EMailVorlageLoeschenCommand.NotifyCanExecuteChanged();
                EMailVorlageCommand.NotifyCanExecuteChanged();
            }
        }

        public const string VisibilityButtonVorlageAktivPropertyName = "VisibilityButtonVorlageAktiv";
        /// <summary>
        /// Collapsed until a selection sets it through the AktuelleEMailVorlage setter.
        /// </summary>
        private Visibility _visibilityButtonVorlageAktiv = System.Windows.Visibility.Collapsed;

        public Visibility VisibilityButtonVorlageAktiv
        {
            get
            {
                return _visibilityButtonVorlageAktiv;
            }
            set
            {
                if (_visibilityButtonVorlageAktiv == value)
                {
                    return;
                }

                _visibilityButtonVorlageAktiv = value;
                OnPropertyChanged(VisibilityButtonVorlageAktivPropertyName);
            }
        }

        public const string VisibilityButtonVorlageInaktivPropertyName = "VisibilityButtonVorlageInaktiv";
        /// <summary>
        /// Like the Aktiv button, collapsed until the AktuelleEMailVorlage setter sets it.
        /// </summary>
        private Visibility _visibilityButtonVorlageInaktiv = System.Windows.Visibility.Collapsed;

        public Visibility VisibilityButtonVorlageInaktiv
        {
            get
            {
                return _visibilityButtonVorlageInaktiv;
            }
            set
            {
                if (_visibilityButtonVorlageInaktiv == value)
                {
                    return;
                }

                _visibilityButtonVorlageInaktiv = value;
                OnPropertyChanged(VisibilityButtonVorlageInaktivPropertyName);
            }
        }

        #endregion EMailVorlage
    }
}
