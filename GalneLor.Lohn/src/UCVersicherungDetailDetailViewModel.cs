/*
 * Holds the bindable state and the commands of a WPF editing view. The constructor sets the
 * internal mode flags and builds every RelayCommand, pairing an execute handler with an optional
 * CanExecute predicate. It then allocates and initialises the validation dictionary. Every
 * notifying property here follows one pattern: a public constant carries the notification name,
 * and the setter returns early when the new value equals the stored one; otherwise it stores the
 * value and raises PropertyChanged with that constant, which ObservableRecipient supplies.
 * MDataChanged is the only setter here that also affects a command, re-evaluating whether
 * SpeichernCommand may run. Implementing IDataErrorInfo lets WPF bindings ask this object for
 * error text per property.
 */
#region Usings

using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DevExpress.Xpf.Editors;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;

#endregion

namespace GalneLor.Lohn
{
    public partial class UCVersicherungDetailDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        /// <summary>
        /// These are plain auto-properties: unlike the properties further down they raise no
        /// PropertyChanged, so a binding that reads them will not see values changed later in code.
        /// </summary>
        public bool MDataEditModus { get; set; }
        public bool MDataChangedJahresWert { get; set; }
        public bool MDataChangedMonatsWert { get; set; }


        /// <summary>
        /// Both string fields start as string.Empty rather than null, so instance calls such as
        /// Equals or Length on them cannot throw NullReferenceException before a real value is
        /// stored.
        /// </summary>
        private string MOldBetriebsteil;
        private string MOldUVGZKTGCode;
        /// <summary>
        /// Unlike the two string fields above, this nullable int is left at null by the
        /// constructor, so any code that reads it must handle the no-value case.
        /// </summary>
        private int? MOldBVGAnteilANVomTotal;
        /// <summary>
        /// Both internal new-mode flags are set to true in the constructor. The public NeuModus and
        /// StartVersicherungDetailNeuModus properties start false, and their setters do not touch
        /// these fields, so the two sets of flags move independently.
        /// </summary>
        private bool MVersicherungDeatilBVGNeuModus;
        private bool MCloseWindow;
        private bool MNeuModus;
        /// <summary>
        /// String-keyed map of bool flags. It is allocated in the constructor and the field is not
        /// readonly, so it is non-null after construction unless it is reassigned.
        /// </summary>
        private Dictionary<string, bool> ValidProperties;
        private string mFirstHelpButton;

        /// <summary>
        /// Commands are built before InitValidateDictonary is called. If that call ends up setting
        /// MDataChanged, whose setter calls SpeichernCommand, the command already exists instead of
        /// being null.
        /// </summary>
        public UCVersicherungDetailDetailViewModel()
        {
            MOldBetriebsteil = string.Empty;
            MOldUVGZKTGCode = string.Empty;
            MVersicherungDeatilBVGNeuModus = true;
            MNeuModus = true;
            mFirstHelpButton = string.Empty;


            // A RelayCommand built with only an execute delegate has no predicate, so the toolkit
            // always reports it as executable. That applies to LoadedCommand, AbbruchCommand and
            // both double-click commands below.
            LoadedCommand = new RelayCommand(OnLoaded);
            // SpeichernCanExecute is asked again only when NotifyCanExecuteChanged is raised. The
            // CommunityToolkit RelayCommand does not hook WPF's CommandManager requery, which is
            // why the MDataChanged setter calls it explicitly.
            SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
            AbbruchCommand = new RelayCommand(AbbruchExecute);
            // BVGDetailImportCanExecute follows the same rule: its result is refreshed only when
            // something calls NotifyCanExecuteChanged on this command.
            BVGDetailImportCommand = new RelayCommand(BVGDetailImportExecute, BVGDetailImportCanExecute);

            // The generic form hands the command parameter to the handler as RoutedEventArgs. Null
            // is accepted because the type is a reference type, but a parameter of an incompatible
            // type makes RelayCommand<T> throw when the command is executed.
            HelpClickUVGZKTGCodeCommand = new RelayCommand<RoutedEventArgs>(HelpClickUVGZKTGCodeExecute);
            HelpClickUVGBetriebsteilCommand = new RelayCommand<RoutedEventArgs>(HelpClickBetriebsteilExecute);
            HelpClickBVGCodeCommand = new RelayCommand<RoutedEventArgs>(HelpClickBVGCodeExecute);
            HelpClickBVGBerechnungsformelCommand = new RelayCommand<RoutedEventArgs>(HelpClickBVGBerechnungsformelExecute);
            HelpClickBVGProRataMethodeCommand = new RelayCommand<RoutedEventArgs>(HelpClickBVGProRataMethodeExecute);

            // Each of the five Mann commands pairs a handler with its own predicate. The Frau
            // block below mirrors them one for one, so keep the two blocks parallel when adding or
            // changing a command.
            BVGNeuMannCommand = new RelayCommand(BVGNeuMannExecute, BVGNeuMannCanExecute);
            BVGAendernMannCommand = new RelayCommand(BVGAendernMannExecute, BVGAendernMannCanExecute);
            BVGLoeschenMannCommand = new RelayCommand(BVGLoeschenMannExecute, BVGLoeschenMannCanExecute);
            BVGAktualisierenMannCommand = new RelayCommand(BVGAktualisierenMannExecute, BVGAktualisierenMannCanExecute);
            BVGKopierenMannCommand = new RelayCommand(BVGKopierenMannExecute, BVGKopierenMannCanExecute);
            // Double-click reuses BVGAendernMannExecute but is created without
            // BVGAendernMannCanExecute. The toolkit therefore treats this command as always
            // executable, and any guard has to live inside the handler itself.
            BVGGridMouseDoubleClickMannCommand = new RelayCommand(BVGAendernMannExecute);

            // Same five-command layout as the Mann block, each handler paired with its own Frau
            // predicate.
            BVGNeuFrauCommand = new RelayCommand(BVGNeuFrauExecute, BVGNeuFrauCanExecute);
            BVGAendernFrauCommand = new RelayCommand(BVGAendernFrauExecute, BVGAendernFrauCanExecute);
            BVGLoeschenFrauCommand = new RelayCommand(BVGLoeschenFrauExecute, BVGLoeschenFrauCanExecute);
            BVGAktualisierenFrauCommand = new RelayCommand(BVGAktualisierenFrauExecute, BVGAktualisierenFrauCanExecute);
            BVGKopierenFrauCommand = new RelayCommand(BVGKopierenFrauExecute, BVGKopierenFrauCanExecute);
            // As with the Mann grid, this reuses the Aendern handler without its predicate, so the
            // command itself never reports that it cannot execute.
            BVGGridMouseDoubleClickFrauCommand = new RelayCommand(BVGAendernFrauExecute);


            // Allocated immediately before the call below, so InitValidateDictonary always starts
            // from an empty dictionary.
            ValidProperties = new Dictionary<string, bool>();
            InitValidateDictonary();
        }

        #region Commands
        /// <summary>
        /// All command properties have private setters and raise no notification. If one were
        /// replaced inside the class, controls already bound to it would keep using the old
        /// instance.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand SpeichernCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }
        public RelayCommand BVGDetailImportCommand { get; private set; }

        public RelayCommand<RoutedEventArgs> HelpClickUVGZKTGCodeCommand { get; private set; }
        public RelayCommand<RoutedEventArgs> HelpClickUVGBetriebsteilCommand { get; private set; }
        public RelayCommand<RoutedEventArgs> HelpClickBVGCodeCommand { get; private set; }
        public RelayCommand<RoutedEventArgs> HelpClickBVGBerechnungsformelCommand { get; private set; }
        public RelayCommand<RoutedEventArgs> HelpClickBVGProRataMethodeCommand { get; private set; }

        public RelayCommand BVGNeuMannCommand { get; private set; }
        public RelayCommand BVGAendernMannCommand { get; private set; }
        public RelayCommand BVGLoeschenMannCommand { get; private set; }
        public RelayCommand BVGAktualisierenMannCommand { get; private set; }
        public RelayCommand BVGKopierenMannCommand { get; private set; }
        public RelayCommand BVGGridMouseDoubleClickMannCommand { get; private set; }

        public RelayCommand BVGNeuFrauCommand { get; private set; }
        public RelayCommand BVGAendernFrauCommand { get; private set; }
        public RelayCommand BVGLoeschenFrauCommand { get; private set; }
        public RelayCommand BVGAktualisierenFrauCommand { get; private set; }
        public RelayCommand BVGKopierenFrauCommand { get; private set; }
        public RelayCommand BVGGridMouseDoubleClickFrauCommand { get; private set; }

        #endregion


        #region Properties

        /// <summary>
        /// This constant is the exact string passed to OnPropertyChanged. Code handling
        /// PropertyChanged can compare the event's name against it instead of repeating the
        /// literal.
        /// </summary>
        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
        /// <summary>
        /// The field initialiser creates a WPF Window during construction, so the view model must
        /// be created on an STA thread. The getter returns this fresh instance until the setter
        /// replaces it.
        /// </summary>
        private Window _startOwnerWindow = new();
        public Window StartOwnerWindow
        {
            get => _startOwnerWindow;
            set
            {
                // Window does not overload ==, so this is a reference check. Assigning the same
                // window again raises nothing, while any different instance raises
                // PropertyChanged.
                if (_startOwnerWindow == value) return;
                _startOwnerWindow = value;
                OnPropertyChanged(StartOwnerWindowPropertyName);
            }
        }

        public const string StartVersicherungsArtPropertyName = "StartVersicherungsArt";
        /// <summary>
        /// Not initialised, so it holds the enum's zero value until set; after that the setter
        /// raises a notification only for a different member.
        /// </summary>
        private AMAMOLOVersicherung.AMAMOEnumVersicherungsArt _startVersicherungsArt;
        public AMAMOLOVersicherung.AMAMOEnumVersicherungsArt StartVersicherungsArt
        {
            get => _startVersicherungsArt;
            set
            {
                if (_startVersicherungsArt == value) return;
                _startVersicherungsArt = value;
                OnPropertyChanged(StartVersicherungsArtPropertyName);
            }
        }

        public const string StartVersicherungPropertyName = "StartVersicherung";
        /// <summary>
        /// StartVersicherung and StartVersicherungDetail both begin as fresh instances rather than
        /// null, so code that reads their members before a caller assigns them does not meet null.
        /// </summary>
        private AMAMOLOVersicherung _startVersicherung = new();
        public AMAMOLOVersicherung StartVersicherung
        {
            get => _startVersicherung;
            set
            {
                if (_startVersicherung == value) return;
                _startVersicherung = value;
                OnPropertyChanged(StartVersicherungPropertyName);
            }
        }

        public const string StartVersicherungDetailPropertyName = "StartVersicherungDetail";
        private AMAMOLOVersicherungDetail _startVersicherungDetail = new();
        public AMAMOLOVersicherungDetail StartVersicherungDetail
        {
            get => _startVersicherungDetail;
            set
            {
                if (_startVersicherungDetail == value) return;
                _startVersicherungDetail = value;
                OnPropertyChanged(StartVersicherungDetailPropertyName);
            }
        }

        public const string StartVersicherungNeuModusPropertyName = "StartVersicherungNeuModus";
        private bool _startVersicherungNeuModus;
        public bool StartVersicherungNeuModus
        {
            get => _startVersicherungNeuModus;
            set
            {
                if (_startVersicherungNeuModus == value) return;
                _startVersicherungNeuModus = value;
                OnPropertyChanged(StartVersicherungNeuModusPropertyName);
            }
        }

        public const string StartVersicherungDetailNeuModusPropertyName = "StartVersicherungDetailNeuModus";
        private bool _startVersicherungDetailNeuModus;
        public bool StartVersicherungDetailNeuModus
        {
            get => _startVersicherungDetailNeuModus;
            set
            {
                if (_startVersicherungDetailNeuModus == value) return;
                _startVersicherungDetailNeuModus = value;
                OnPropertyChanged(StartVersicherungDetailNeuModusPropertyName);
            }
        }

        public const string StartListVersicherungDetailPropertyName = "StartListVersicherungDetail";
        /// <summary>
        /// Unlike the detail objects above, this list starts as null, so readers must check it
        /// before enumerating or counting.
        /// </summary>
        private List<AMAMOLOVersicherungDetail> _startListVersicherungDetail;
        public List<AMAMOLOVersicherungDetail> StartListVersicherungDetail
        {
            get => _startListVersicherungDetail;
            set
            {
                if (_startListVersicherungDetail == value) return;
                _startListVersicherungDetail = value;
                OnPropertyChanged(StartListVersicherungDetailPropertyName);
            }
        }

        /// <summary>
        /// VisibilityUVG, VisibilityUVGZKTG and VisibilityBVG are bools that start false, while the
        /// Visibility-typed properties below start Collapsed. The two kinds are separate fields and
        /// are set independently.
        /// </summary>
        public const string VisibilityUVGPropertyName = "VisibilityUVG";
        private bool _visibilityUVG;
        public bool VisibilityUVG
        {
            get => _visibilityUVG;
            set
            {
                if (_visibilityUVG == value) return;
                _visibilityUVG = value;
                OnPropertyChanged(VisibilityUVGPropertyName);
            }
        }

        public const string VisibilityUVGZKTGPropertyName = "VisibilityUVGZKTG";
        private bool _visibilityUVGZKTG;
        public bool VisibilityUVGZKTG
        {
            get => _visibilityUVGZKTG;
            set
            {
                if (_visibilityUVGZKTG == value) return;
                _visibilityUVGZKTG = value;
                OnPropertyChanged(VisibilityUVGZKTGPropertyName);
            }
        }

        public const string VisibilityBVGPropertyName = "VisibilityBVG";
        private bool _visibilityBVG;
        public bool VisibilityBVG
        {
            get => _visibilityBVG;
            set
            {
                if (_visibilityBVG == value) return;
                _visibilityBVG = value;
                OnPropertyChanged(VisibilityBVGPropertyName);
            }
        }

        public const string VisibilityNichtVersichertPropertyName = "VisibilityNichtVersichert";
        /// <summary>
        /// Collapsed both hides the element and removes its layout space, so the surrounding layout
        /// shifts when this is switched to Visible.
        /// </summary>
        private Visibility _visibilityNichtVersichert = Visibility.Collapsed;
        public Visibility VisibilityNichtVersichert
        {
            get => _visibilityNichtVersichert;
            set
            {
                if (_visibilityNichtVersichert == value) return;
                _visibilityNichtVersichert = value;
                OnPropertyChanged(VisibilityNichtVersichertPropertyName);
            }
        }


        public const string VisibilityUVGZKTGBerechnungsmethodePropertyName = "VisibilityUVGZKTGBerechnungsmethode";
        private Visibility _visibilityUVGZKTGBerechnungsmethode = Visibility.Collapsed;
        public Visibility VisibilityUVGZKTGBerechnungsmethode
        {
            get => _visibilityUVGZKTGBerechnungsmethode;
            set
            {
                if (_visibilityUVGZKTGBerechnungsmethode == value) return;
                _visibilityUVGZKTGBerechnungsmethode = value;
                OnPropertyChanged(VisibilityUVGZKTGBerechnungsmethodePropertyName);
            }
        }

        public const string VisibilityLohnAbBisPropertyName = "VisibilityLohnAbBis";
        private Visibility _visibilityLohnAbBis = Visibility.Collapsed;
        public Visibility VisibilityLohnAbBis
        {
            get => _visibilityLohnAbBis;
            set
            {
                if (_visibilityLohnAbBis == value) return;
                _visibilityLohnAbBis = value;
                OnPropertyChanged(VisibilityLohnAbBisPropertyName);
            }
        }

        public const string MDataChangedPropertyName = "MDataChanged";
        private bool _mDataChanged;
        public bool MDataChanged
        {
            get => _mDataChanged;
            set
            {
                // The guard keeps the command refresh below from repeating on redundant
                // assignments: setting true twice in a row refreshes the save command once.
                if (_mDataChanged == value) return;
                _mDataChanged = value;
                OnPropertyChanged(MDataChangedPropertyName);
                // SpeichernCommand is assigned in the constructor, so it is non-null whenever a
                // caller can reach this setter. The call makes bound save controls run
                // SpeichernCanExecute again.
                SpeichernCommand.NotifyCanExecuteChanged();
            }
        }

        public const string TitelPropertyName = "Titel";
        private string _titel = string.Empty;
        public string Titel
        {
            get => _titel;
            set
            {
                // For strings, == compares contents, so assigning an equal but separate string
                // instance raises no notification.
                if (_titel == value) return;
                _titel = value;
                OnPropertyChanged(TitelPropertyName);
            }
        }
        public const string TextPropertyName = "Text";
        private string _text = string.Empty;
        public string Text
        {
            get => _text;
            set
            {
                if (_text == value) return;
                _text = value;
                OnPropertyChanged(TextPropertyName);
            }
        }

        /// <summary>
        /// NurAnzeigen and NurAnzeigenInvers both start false, and each setter writes only its own
        /// field. Nothing here keeps the second as the negation of the first, so a caller that
        /// needs them opposite must set both.
        /// </summary>
        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        private bool _nurAnzeigen;
        public bool NurAnzeigen
        {
            get => _nurAnzeigen;
            set
            {
                if (_nurAnzeigen == value) return;
                _nurAnzeigen = value;
                OnPropertyChanged(NurAnzeigenPropertyName);
            }
        }

        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        private bool _nurAnzeigenInvers;
        public bool NurAnzeigenInvers
        {
            get => _nurAnzeigenInvers;
            set
            {
                if (_nurAnzeigenInvers == value) return;
                _nurAnzeigenInvers = value;
                OnPropertyChanged(NurAnzeigenInversPropertyName);
            }
        }

        public const string NeuModusPropertyName = "NeuModus";
        private bool _neuModus;
        public bool NeuModus
        {
            get => _neuModus;
            set
            {
                if (_neuModus == value) return;
                _neuModus = value;
                OnPropertyChanged(NeuModusPropertyName);
            }
        }


        public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal"; //Tastatureingaben, the Enter works also for Tab
        /// <summary>
        /// Read once from the global user configuration when the instance is built. The bool is
        /// copied, so later changes to that setting reach this view model only through the setter.
        /// </summary>
        private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
        public bool EnterKeyTraversal
        {
            get => _enterKeyTraversal;
            set
            {
                if (_enterKeyTraversal == value) return;
                _enterKeyTraversal = value;
                OnPropertyChanged(EnterKeyTraversalPropertyName);
            }
        }


        public const string ButtonTextAendernAnzeigenPropertyName = "ButtonTextAendernAnzeigen";
        /// <summary>
        /// Both button texts start empty, so a bound button shows no caption until one of these
        /// setters assigns text.
        /// </summary>
        private string _ButtonTextAendernAnzeigen = string.Empty;
        public string ButtonTextAendernAnzeigen
        {
            get => _ButtonTextAendernAnzeigen;
            set
            {
                if (_ButtonTextAendernAnzeigen == value) return;
                _ButtonTextAendernAnzeigen = value;
                OnPropertyChanged(ButtonTextAendernAnzeigenPropertyName);
            }
        }

        public const string ButtonTextAendernAnzeigenShortcutPropertyName = "ButtonTextAendernAnzeigenShortcut";
        private string _buttonTextAendernAnzeigenShortcut = string.Empty;
        public string ButtonTextAendernAnzeigenShortcut
        {
            get => _buttonTextAendernAnzeigenShortcut;
            set
            {
                if (_buttonTextAendernAnzeigenShortcut == value) return;
                _buttonTextAendernAnzeigenShortcut = value;
                OnPropertyChanged(ButtonTextAendernAnzeigenShortcutPropertyName);
            }
        }



        public const string UVGZKTGTextPropertyName = "UVGZKTGText";
        private string _uvgZKTGText = string.Empty;
        public string UVGZKTGText
        {
            get => _uvgZKTGText;
            set
            {
                if (_uvgZKTGText == value) return;
                _uvgZKTGText = value;
                OnPropertyChanged(UVGZKTGTextPropertyName);
            }
        }

        public const string TextLabelUVHZKTGCodePropertyName = "TextLabelUVHZKTGCode";
        private string _textLabelUVHZKTGCode = string.Empty;
        public string TextLabelUVHZKTGCode
        {
            get => _textLabelUVHZKTGCode;
            set
            {
                if (_textLabelUVHZKTGCode == value) return;
                _textLabelUVHZKTGCode = value;
                OnPropertyChanged(TextLabelUVHZKTGCodePropertyName);
            }
        }



        public const string VersicherungDetailPropertyName = "VersicherungDetail";
        /// <summary>
        /// This is a separate detail instance from StartVersicherungDetail, and both start as
        /// different objects. Edits made through one do not appear in the other unless a caller
        /// assigns the same object to both.
        /// </summary>
        private AMAMOLOVersicherungDetail _versicherungDetail = new();
        public AMAMOLOVersicherungDetail VersicherungDetail
        {
            get => _versicherungDetail;
            set
            {
                if (_versicherungDetail == value) return;
                _versicherungDetail = value;
                OnPropertyChanged(VersicherungDetailPropertyName);
            }
        }


        public const string BetriebsteilPropertyName = "Betriebsteil";
        private string _betriebsteil = string.Empty;

        public const string UVGBUVAnsatzAGPropertyName = "UVGBUVAnsatzAG";
        /// <summary>
        /// Several rate fields start at 0 while _uVGNBUVAnsatzTotal starts null, so a reader gets 0
        /// from the former and null from the latter before anything is assigned.
        /// </summary>
        private double? _uVGBUVAnsatzAG = 0;

        public const string UVGNBUVAnsatzTotalPropertyName = "UVGNBUVAnsatzTotal";
        private double? _uVGNBUVAnsatzTotal;
        public double? UVGNBUVAnsatzTotal
        {
            get => _uVGNBUVAnsatzTotal;
            set
            {
                // Nullable comparison: null equals null, so clearing the value twice raises once.
                // NaN never equals NaN, so assigning double.NaN raises a notification every time.
                if (_uVGNBUVAnsatzTotal == value) return;
                _uVGNBUVAnsatzTotal = value;
                OnPropertyChanged(UVGNBUVAnsatzTotalPropertyName);
            }
        }

        public const string UVGNBUVAnsatzAGPropertyName = "UVGNBUVAnsatzAG";
        private double? _uVGNBUVAnsatzAG = 0;

        public const string UVGNBUVAnsatzAGAktivPropertyName = "UVGNBUVAnsatzAGAktiv";
        private bool _uVGNBUVAnsatzAGAktiv = false;

        public const string UVGNBUVAnsatzANPropertyName = "UVGNBUVAnsatzAN";
        private double? _uVGNBUVAnsatzAN = 0;

        public const string CodePropertyName = "Code";
        private string _code = string.Empty;

        public const string BeschreibungPropertyName = "Beschreibung";
        private string _beschreibung = string.Empty;

        public const string NichtVersichertPropertyName = "NichtVersichert";
        /// <summary>
        /// bool? starts as null, a third state distinct from false, so code that tests it must
        /// handle null explicitly.
        /// </summary>
        private bool? _nichtVersichert;

        public const string LohnAbPropertyName = "LohnAb";
        /// <summary>
        /// LohnAb and LohnBis start at 0, not null, so a check for "no value" by null will not
        /// match their initial state.
        /// </summary>
        private decimal? _lohnAb = 0;

        public const string LohnBisPropertyName = "LohnBis";
        private decimal? _lohnBis = 0;

        public const string BeitragMannANPropertyName = "BeitragMannAN";
        private double? _beitragMannAN = 0;

        public const string BeitragFrauANPropertyName = "BeitragFrauAN";
        private double? _beitragFrauAN = 0;

        public const string BeitragMannAGPropertyName = "BeitragMannAG";
        private double? _beitragMannAG = 0;

        public const string BeitragFrauAGPropertyName = "BeitragFrauAG";
        private double? _beitragFrauAG = 0;

        public const string LANrPropertyName = "LANr";
        /// <summary>
        /// _laNr starts as null while LANrIsEnabled starts true, so the field begins empty but
        /// editable.
        /// </summary>
        private int? _laNr;

        public const string LANrIsEnabledPropertyName = "LANrIsEnabled";
        private bool _laNrIsEnabled = true;
        public bool LANrIsEnabled
        {
            get => _laNrIsEnabled;
            set
            {
                if (_laNrIsEnabled == value) return;
                _laNrIsEnabled = value;
                OnPropertyChanged(LANrIsEnabledPropertyName);
            }
        }


        public const string ListLohnartPropertyName = "ListLohnart";
        /// <summary>
        /// ObservableCollection reports Add, Remove and Clear to bound lists. Replacing the whole
        /// collection object is not seen that way and needs a property notification instead.
        /// </summary>
        private ObservableCollection<AMAMOLOLohnart> _listLohnart = new();



        public const string LohnartSelectedItemPropertyName = "LohnartSelectedItem";
        /// <summary>
        /// Starts as null, with no item selected, until the view or code assigns one.
        /// </summary>
        private AMAMOLOLohnart _lohnartSelectedItem;
        public AMAMOLOLohnart LohnartSelectedItem
        {
            get => _lohnartSelectedItem;
            set
            {
                if (_lohnartSelectedItem == value) return;
                _lohnartSelectedItem = value;
                OnPropertyChanged(LohnartSelectedItemPropertyName);
            }
        }

        public const string ListUVGZKTGBeitragsartPropertyName = "ListUVGZKTGBeitragsart";
        /// <summary>
        /// Each instance fills its own list field by calling the static factory at construction.
        /// The other list fields in this class follow the same pattern.
        /// </summary>
        private List<AOLOUVGZKTGBeitragsart> _listUVGZKTGBeitragsart = AOLOUVGZKTGBeitragsart.GetListUVGZKTGBeitragsart();

        public const string UVGZKTGBeitragartSelectedItemPropertyName = "UVGZKTGBeitragartSelectedItem";
        private AOLOUVGZKTGBeitragsart _uvgzKTGBeitragartSelectedItem;

        

        public const string ListUVGZKTGBerechnungsmethodePropertyName = "ListUVGZKTGBerechnungsmethode";
        /// <summary>
        /// This UVGZKTG list and _listBVGBerechnungsmethode are separate fields, but both are
        /// filled by calls to GetListBVGDetailBerechnungsmethode.
        /// </summary>
        private List<AOLOBVGDetailBerechnungsmethode> _listUVGZKTGBerechnungsmethode = AOLOBVGDetailBerechnungsmethode.GetListBVGDetailBerechnungsmethode();

        public const string UVGZKTGBerechnungsmethodeIDPropertyName = "UVGZKTGBerechnungsmethodeID";
        /// <summary>
        /// Starts as null; VisibilityUVGZKTGBerechnungsmethode starts Collapsed alongside it, and
        /// the two setters do not affect each other.
        /// </summary>
        private int? _uvgzKTGBerechnungsmethodeID;
        public int? UVGZKTGBerechnungsmethodeID
        {
            get => _uvgzKTGBerechnungsmethodeID;
            set
            {
                if (_uvgzKTGBerechnungsmethodeID == value) return;
                _uvgzKTGBerechnungsmethodeID = value;
                OnPropertyChanged(UVGZKTGBerechnungsmethodeIDPropertyName);
            }
        }


        public const string SelectedUVGZKTGBerechnungsmethodePropertyName = "SelectedUVGZKTGBerechnungsmethode";
        private AOLOBVGDetailBerechnungsmethode _selectedUVGZKTGBerechnungsmethode;







        public const string ListBVGBeitragsartPropertyName = "ListBVGBeitragsart";
        private List<AOLOBVGBeitragsart> _listBVGBeitragsart = AOLOBVGBeitragsart.GetListBVGBeitragsart();

        public const string BVGBeitragartSelectedItemPropertyName = "BVGBeitragartSelectedItem";
        private AOLOBVGBeitragsart _bvgBeitragartSelectedItem;




        public const string BVGAnteilANVomTotalPropertyName = "BVGAnteilANVomTotal";
        /// <summary>
        /// Both shares start at 50, making 50 + 50 = 100 initially. The BVGAnteilAGVomTotal setter
        /// writes only its own field, so moving it from 50 to 60 leaves _bvgAnteilANVomTotal at 50
        /// unless other code changes it.
        /// </summary>
        private int _bvgAnteilANVomTotal = 50;


        public const string BVGAnteilAGVomTotalPropertyName = "BVGAnteilAGVomTotal";
        private int _bvgAnteilAGVomTotal = 50;
        public int BVGAnteilAGVomTotal
        {
            get => _bvgAnteilAGVomTotal;
            set
            {
                if (_bvgAnteilAGVomTotal == value) return;
                _bvgAnteilAGVomTotal = value;
                OnPropertyChanged(BVGAnteilAGVomTotalPropertyName);
            }
        }


        public const string ListBVGBerechnungsmethodePropertyName = "ListBVGBerechnungsmethode";
        private List<AOLOBVGDetailBerechnungsmethode> _listBVGBerechnungsmethode = AOLOBVGDetailBerechnungsmethode.GetListBVGDetailBerechnungsmethode();

        public const string BVGBerechnungsmethodeIDPropertyName = "BVGBerechnungsmethodeID";
        private int? _bvgBerechnungsmethodeID;
        public int? BVGBerechnungsmethodeID
        {
            get => _bvgBerechnungsmethodeID;
            set
            {
                if (_bvgBerechnungsmethodeID == value) return;
                _bvgBerechnungsmethodeID = value;
                OnPropertyChanged(BVGBerechnungsmethodeIDPropertyName);
            }
        }


        public const string SelectedBVGBerechnungsmethodePropertyName = "SelectedBVGBerechnungsmethode";
        private AOLOBVGDetailBerechnungsmethode _selectedBVGBerechnungsmethode;




        public const string ListBVGProRataMethodePropertyName = "ListBVGProRataMethode";
        /// <summary>
        /// Like the other selector lists, this is loaded once per instance by its static factory
        /// when the field is initialised.
        /// </summary>
        private List<AOLOBVGDetailProRataMmethode> _listBVGProRataMethode = AOLOBVGDetailProRataMmethode.GetListBVGDetailProRataMethode();

        public const string BVGProRataMethodeIDPropertyName = "BVGProRataMethodeID";
        private int? _bvgProRataMethodeID;
        public int? BVGProRataMethodeID
        {
            get => _bvgProRataMethodeID;
            set
            {
                if (_bvgProRataMethodeID == value) return;
                _bvgProRataMethodeID = value;
                OnPropertyChanged(BVGProRataMethodeIDPropertyName);
            }
        }


        public const string SelectedBVGProRataMethodePropertyName = "SelectedBVGProRataMethode";
        private AOLOBVGDetailProRataMmethode _selectedBVGProRataMethode;





        public const string VisibilityBeitragsartBerechnetPropertyName = "VisibilityBeitragsartBerechnet";
        /// <summary>
        /// Both Beitragsart visibility fields start Collapsed, so neither block is visible until
        /// one of them is switched.
        /// </summary>
        private Visibility _visibilityBeitragsartBerechnet = Visibility.Collapsed;

        public const string VisibilityBeitragsartFixerBeitragPropertyName = "VisibilityBeitragsartFixerBeitrag";
        private Visibility _visibilityBeitragsartFixerBeitrag = Visibility.Collapsed;
        public Visibility VisibilityBeitragsartFixerBeitrag
        {
            get => _visibilityBeitragsartFixerBeitrag;
            set
            {
                if (_visibilityBeitragsartFixerBeitrag == value) return;
                _visibilityBeitragsartFixerBeitrag = value;
                OnPropertyChanged(VisibilityBeitragsartFixerBeitragPropertyName);
            }
        }


        public const string BVGEintrittsschwellePJPropertyName = "BVGEintrittsschwellePJ";
        /// <summary>
        /// The PJ and PM fields come in pairs, one pair per name, and all start null. No code here
        /// derives a PM value from its PJ partner or the other way round.
        /// </summary>
        private decimal? _bvgEintrittsschwellePJ;

        public const string BVGEintrittsschwellePMPropertyName = "BVGEintrittsschwellePM";
        private decimal? _bvgEintrittsschwellePM;

        public const string BVGKoordinationsabzugPJPropertyName = "BVGKoordinationsabzugPJ";
        private decimal? _bvgKoordinationsabzugPJ;

        public const string BVGKoordinationsabzugPMPropertyName = "BVGKoordinationsabzugPM";
        private decimal? _bvgKoordinationsabzugPM;

        public const string BVGMinVersicherterLohnPJPropertyName = "BVGMinVersicherterLohnPJ";
        private decimal? _bvgMinVersicherterLohnPJ;

        public const string BVGMinVersicherterLohnPMPropertyName = "BVGMinVersicherterLohnPM";
        private decimal? _bvgMinVersicherterLohnPM;

        public const string BVGMaxLohnPJPropertyName = "BVGMaxLohnPJ";
        private decimal? _bvgMaxLohnPJ;

        public const string BVGMaxLohnPMPropertyName = "BVGMaxLohnPM";
        private decimal? _bvgMaxLohnPM;

        public const string BVGMaxLohnSicherheitsfondsPJPropertyName = "BVGMaxLohnSicherheitsfondsPJ";
        private decimal? _bvgMaxLohnSicherheitsfondsPJ;

        public const string BVGMaxLohnSicherheitsfondsPMPropertyName = "BVGMaxLohnSicherheitsfondsPM";
        private decimal? _bvgMaxLohnSicherheitsfondsPM;

        public const string BVGMaxHoeheVerwaltungskostenPJPropertyName = "BVGMaxHoeheVerwaltungskostenPJ";
        private decimal? _bvgMaxHoeheVerwaltungskostenPJ;

        public const string BVGMaxHoeheVerwaltungskostenPMPropertyName = "BVGMaxHoeheVerwaltungskostenPM";
        private decimal? _bvgMaxHoeheVerwaltungskostenPM;

        public const string ListBVGMaennerPropertyName = "ListBVGMaenner";
        /// <summary>
        /// Two separate collections, one for each of the Mann and Frau command sets. Each is paired
        /// with its own current-item field, which starts null.
        /// </summary>
        private ObservableCollection<AALStrukVersicherungBVGKoordinierterLohn> _listBVGMaenner = new();


        public const string AktuellerBVGMannPropertyName = "AktuellerBVGMann";
        private AALStrukVersicherungBVGKoordinierterLohn _aktuellerBVGMann;


        public const string ListBVGFrauenPropertyName = "ListBVGFrauen";
        private ObservableCollection<AALStrukVersicherungBVGKoordinierterLohn> _listBVGFrauen = new();

        public const string AktuelleBVGFrauPropertyName = "AktuelleBVGFrau";
        private AALStrukVersicherungBVGKoordinierterLohn _aktuelleBVGFrau;

        public const string HelpPlacementTargetPropertyName = "HelpPlacementTarget";
        private UIElement _helpPlacementTarget;
        public UIElement HelpPlacementTarget
        {
            get => _helpPlacementTarget;
            set
            {
                if (_helpPlacementTarget == value) return;
                _helpPlacementTarget = value;
                OnPropertyChanged(HelpPlacementTargetPropertyName);
            }
        }

        /// <summary>
        /// The help properties are independent: each setter notifies only its own name, so code
        /// opening help must assign every one it relies on.
        /// </summary>
        public const string HelpIsOpenPropertyName = "HelpIsOpen";
        private bool _helpIsOpen;
        public bool HelpIsOpen
        {
            get => _helpIsOpen;
            set
            {
                if (_helpIsOpen == value) return;
                _helpIsOpen = value;
                OnPropertyChanged(HelpIsOpenPropertyName);
            }
        }

        public const string HelpStylePropertyName = "HelpStyle";
        private Style _helpStyle;
        public Style HelpStyle
        {
            get => _helpStyle;
            set
            {
                if (_helpStyle == value) return;
                _helpStyle = value;
                OnPropertyChanged(HelpStylePropertyName);
            }
        }

        public const string HelpContentPropertyName = "HelpContent";
        private Object _helpContent;
        /// <summary>
        /// Typed as object, so == here is always a reference check. Two equal strings held in
        /// different instances still count as different and raise a notification.
        /// </summary>
        public Object HelpContent
        {
            get => _helpContent;
            set
            {
                if (_helpContent == value) return;
                _helpContent = value;
                OnPropertyChanged(HelpContentPropertyName);
            }
        }

        public const string HelpTextPropertyName = "HelpText";
        private string _helpText = string.Empty;
        public string HelpText
        {
            get => _helpText;
            set
            {
                if (_helpText == value) return;
                _helpText = value;
                OnPropertyChanged(HelpTextPropertyName);
            }
        }

        public const string HelpContentIsVisiblePropertyName = "HelpContentIsVisible";
        private bool _helpContentIsVisible;
        public bool HelpContentIsVisible
        {
            get => _helpContentIsVisible;
            set
            {
                if (_helpContentIsVisible == value) return;
                _helpContentIsVisible = value;
                OnPropertyChanged(HelpContentIsVisiblePropertyName);
            }
        }

        public const string HelpTextWrappingPropertyName = "HelpTextWrapping";
        private TextWrapping _helpTextWrappping = TextWrapping.NoWrap;
        /// <summary>
        /// Starts as NoWrap, so long help text stays on one line until wrapping is switched on.
        /// </summary>
        public TextWrapping HelpTextWrappping
        {
            get => _helpTextWrappping;
            set
            {
                if (_helpTextWrappping == value) return;
                _helpTextWrappping = value;
                OnPropertyChanged(HelpTextWrappingPropertyName);
            }
        }

        public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
        private bool _allPropertiesValid;


        public const string NullTextPropertyName = "NullText";
        /// <summary>
        /// The resource text is read once at construction, so a later change of UI culture does not
        /// update it unless the setter is called.
        /// </summary>
        private string _nullText = AOResource.TXT_Pflichtfeld;
        public string NullText
        {
            get => _nullText;
            set
            {
                if (_nullText == value) return;
                _nullText = value;
                OnPropertyChanged(NullTextPropertyName);
            }
        }

        #endregion
    }
}
