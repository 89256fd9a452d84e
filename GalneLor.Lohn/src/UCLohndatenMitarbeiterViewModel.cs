/*
 * Holds the state and command wiring of a WPF view model for an employee payroll screen, as one
 * part of a partial class whose properties and handler methods are declared elsewhere. Most stored
 * values follow one shape: a public const string carrying a property name, then the private
 * backing field behind that property. The constructor is the only method body here. It subscribes
 * to two messenger messages and hooks the change event of the wage-type selection collection. It
 * then builds the RelayCommands from handler methods and, as its last step, prepares the
 * validation dictionary. Grid and editor events reach those handlers as typed command parameters.
 */
using AOMessage = GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using GalneLor.Datenbank;
using GalneLor.Global;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using System.Windows.Controls;
using System.ComponentModel.DataAnnotations;

namespace GalneLor.Lohn
{
    public partial class UCLohndatenMitarbeiterViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        #region public properties

        #region WindowControl

        /// <summary>
        /// Public field with no change notification. The close-window message handler in the
        /// constructor passes its flag on to SetCloseWindowFromWindowControl rather than writing
        /// here directly.
        /// </summary>
        public bool MCloseWindowFromWindowControl;
        private bool MCloseWindow;
        /// <summary>
        /// Maps property names to validity flags. It stays null until the constructor creates it
        /// just before calling InitValidateDictonary, so any code that runs earlier in construction
        /// and touches it will fail.
        /// </summary>
        private Dictionary<String, Boolean> ValidProperties;

        #endregion

        #region Init

        /// <summary>
        /// Each const string names the matching property, so code can raise or compare change
        /// notifications against these constants instead of repeating literal strings.
        /// </summary>
        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
        /// <summary>
        /// Constructing a WPF Window requires an STA thread, so this initializer makes the whole
        /// view model creatable only on a UI thread.
        /// </summary>
        private Window _startOwnerWindow = new System.Windows.Window();

        public const string StartAufrufAusPropertyName = "StartAufrufAus";
        /// <summary>
        /// Holds the enum's zero value until a caller assigns how the screen was opened.
        /// </summary>
        private AMAMOEnumAufrufLohndatenMitarbeiterDetail _startAufrufAus;

        public const string StartLohndatenKopfPropertyName = "StartLohndatenKopf";
        /// <summary>
        /// Starts as an empty instance rather than null, so reads before a caller supplies the real
        /// header do not throw.
        /// </summary>
        private AMAMOLOLohndatenKopf _startLohndatenkopf = new AMAMOLOLohndatenKopf();

        public const string StartMitarbeiterIDPropertyName = "StartMitarbeiterID";
        /// <summary>
        /// new int() is simply 0, the same value an unassigned int field would have.
        /// </summary>
        private int _startMitarbeiterID = new int();

        public const string StartListMitarbeiterIDPropertyName = "StartListMitarbeiterID";
        /// <summary>
        /// Starts empty rather than null, so enumerating it before a caller fills it yields no IDs
        /// instead of throwing.
        /// </summary>
        private List<int> _startListMitarbeiterID = new List<int>();

        public const string TitelPropertyName = "Titel";
        private string _titel = string.Empty;

        public const string TextPropertyName = "Text";
        private string _text = string.Empty;

        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        private bool _nurAnzeigen;

        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        private bool _nurAnzeigenInvers;

        public const string NurAnzeigenOderNichtMutierbarPropertyName = "NurAnzeigenOderNichtMutierbar";
        private bool _nurAnzeigenOderNichtMutierbar;

        public const string IsVisibilityNichtMutierbarTextPropertyName = "IsVisibilityNichtMutierbarText";
        private bool _isVisibilityNichtMutierbarText;

        public const string NichtMutierbarTextPropertyName = "NichtMutierbarText";
        private string _nichtMutierbarText = string.Empty;


        public const string NeuModusPropertyName = "NeuModus";
        private bool _neuModus;

        public const string ButtonTextAendernAnzeigenPropertyName = "ButtonTextAendernAnzeigen";
        private string _ButtonTextAendernAnzeigen = string.Empty;

        public const string ButtonTextAendernAnzeigenShortcutPropertyName = "ButtonTextAendernAnzeigenShortcut";
        private string _buttonTextAendernAnzeigenShortcut = string.Empty;

        public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";
        /// <summary>
        /// Copied once from the global user configuration when the instance is created. A later
        /// change to that setting does not reach an existing view model unless the property is set
        /// again.
        /// </summary>
        private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;


        #endregion

        #region Main Daten Header

        public const string LohndatenKopfPropertyName = "LohndatenKopf";
        private AMAMOLOLohndatenKopf _lohndatenKopf = new AMAMOLOLohndatenKopf();

        public const string LohndatenMitarbeiterPropertyName = "LohndatenMitarbeiter";
        private AMAMOLOLohndatenMitarbeiter _lohndatenMitarbeiter = new AMAMOLOLohndatenMitarbeiter();

        public const string LaufNrPropertyName = "LaufNr";
        private string _laufNr = String.Empty;

        public const string AbrechnungsPeriodePropertyName = "AbrechnungsPeriode";
        /// <summary>
        /// Unlike the header fields above, this starts null, so readers must handle the case where
        /// no period has been assigned.
        /// </summary>
        private AMAMOLOAbrechnungsPeriode _abrechnungsPeriode;

        public const string AbrechungsPeriodeTextPropertyName = "AbrechungsPeriodeText";
        private string _abrechungsPeriodeText = string.Empty;

        public const string VisibilityFremdwaehrungPropertyName = "VisibilityFremdwaehrung";
        /// <summary>
        /// Collapsed removes the element from layout entirely, unlike the Hidden values used
        /// further down, which keep its space reserved.
        /// </summary>
        private Visibility _visibilityFremdwaehrung = Visibility.Collapsed;

        public const string ListFremdwaehrungsKursPropertyName = "ListFremdwaehrungsKurs";
        private ObservableCollection<AALStrukKursFW> _listFremdwaehrungsKurs =
            new ObservableCollection<AALStrukKursFW>();

        public const string SelectedFremdwaehrungsKursPropertyName = "SelectedFremdwaehrungsKurs";
        /// <summary>
        /// Null until a rate is chosen from ListFremdwaehrungsKurs.
        /// </summary>
        private AALStrukKursFW _selectedFremdwaehrungsKurs;
        public const string WaehrungISOCodePropertyName = "WaehrungISOCode";
        private string _waehrungISOCode = String.Empty;

        public const string KursPropertyName = "Kurs";
        /// <summary>
        /// Nullable, so null can be told apart from an entered rate of 0.
        /// </summary>
        private decimal? _kurs;

        public const string EingabeIstGesperrtPropertyName = "EingabeIstGesperrt";
        /// <summary>
        /// A three-state flag that starts at false rather than null, so a bound control begins in
        /// the definite unlocked state.
        /// </summary>
        private bool? _eingabeIstGesperrt = false;


        public const string MitarbeiterPropertyName = "Mitarbeiter";
        private AMAMOLOMitarbeiter _mitarbeiter = new AMAMOLOMitarbeiter();

        public const string MitarbeiterTextPropertyName = "MitarbeiterText";
        private string _mitarbeiterText = String.Empty;

        public const string MitarbeiterEinAustrittTextPropertyName = "MitarbeiterEinAustrittText";
        private string _mitarbeiterEinAustrittText = string.Empty;

        public const string VisibilityMitarbeiterEinAustrittTextPropertyName = "VisibilityMitarbeiterEinAustrittText";
        /// <summary>
        /// Starts collapsed, so the entry and exit text takes no space until something switches it
        /// on.
        /// </summary>
        private Visibility _visibilityMitarbeiterEinAustrittText = Visibility.Collapsed;


        /// <summary>
        /// Plain auto-property: setting it raises no PropertyChanged, so bindings to it will not
        /// refresh on their own.
        /// </summary>
        public bool MDataEditModus
        {
            get;
            set;
        }


        /// <summary>
        /// Aktuelle Mitarbeiter ID
        /// </summary>
        public const string AktuelleMitarbeiterIDPropertyName = "AktuelleMitarbeiterID";
        /// <summary>
        /// Defaults to 0 until an employee is loaded.
        /// </summary>
        private int _aktuelleMitarbeiterID;


        public const string IsVisibleLohnabrechnungKontrolliertPropertyName =
            "IsVisibleLohnabrechnungKontrolliert";
        private bool _isVisibleLohnabrechnungKontrolliert;

        public const string IsVisibleMehrfachzahlungPropertyName = "IsVisibleMehrfachzahlung";
        private bool _isVisibleMehrfachzahlung;

        public const string AbrechnungsDatumPropertyName = "AbrechnungsDatum";
        private DateTime? _abrechnungsDatum;

        public const string AuszahlungsDatumPropertyName = "AuszahlungsDatum";
        private DateTime? _auszahlungsDatum;

        public const string HinweistextLohnabrechnungPropertyName = "HinweistextLohnabrechnung";
        private string _hinweistextLohnabrechnung = string.Empty;

        public const string QSTAnzahlEffArbeitstageCHPropertyName = "QSTAnzahlEffArbeitstageCH";
        /// <summary>
        /// Null means no effective-day count is set, which is distinct from a count of 0.
        /// </summary>
        private int? _qstAnzahlEffArbeitstageCH;
        public const string QSTAnzahlEffArbeitstageCHTooltipPropertyName = "QSTAnzahlEffArbeitstageCHTooltip";
        /// <summary>
        /// No access modifier, so this field is private like the others.
        /// </summary>
        string _QSTAnzahlEffArbeitstageCHTooltip;

        /// <summary>
        /// Auto-property without notification, kept apart from the value field it sits next to.
        /// </summary>
        public bool MDataEditQSTAnzahlEffArbeitstage { get; set; }


        public const string QSTAnzahlMaxArbeitstageCHPropertyName = "QSTAnzahlMaxArbeitstageCH";
        private int? _qstAnzahlMaxArbeitstageCH;

        /// <summary>
        /// Same shape as MDataEditQSTAnzahlEffArbeitstage, but for the maximum-day count.
        /// </summary>
        public bool MDataEditQSTAnzahlMaxArbeitstage { get; set; }

        public const string VisibilityAnzahlTageCHPropertyName = "VisibilityAnzahlTageCH";
        /// <summary>
        /// Hidden keeps the layout slot reserved while the control is invisible.
        /// </summary>
        private Visibility _visibilityAnzahlTageCH = Visibility.Hidden;




        public const string IsEnabledAnzahlTageCHPropertyName = "IsEnabledAnzahlTageCH";
        private bool _isEnabledAnzahlTageCH;

        public const string OffeneVorschuessePropertyName = "OffeneVorschuesse";
        private string _offeneVorschuesse = string.Empty;

        public const string VisibilityOffeneVorschuessePropertyName = "VisibilityOffeneVorschuesse";
        /// <summary>
        /// No initializer, so it takes Visibility's zero value, which is Visible. Unlike the
        /// neighbouring visibility fields, this one starts shown.
        /// </summary>
        private Visibility _visibilityOffeneVorschuesse;

        public const string ArtDerLohnauszahlungPropertyName = "ArtDerLohnauszahlung";
        private string _artDerLohnauszahlung = String.Empty;

        public const string VisibilityArtDerLohnzahlungPropertyName = "VisibilityArtDerLohnzahlung";
        /// <summary>
        /// Starts hidden, with its layout space kept.
        /// </summary>
        private Visibility _visibilityArtDerLohnzahlung = Visibility.Hidden;

        public const string VisibilityColumnManuelleEingabePropertyName = "VisibilityColumnManuelleEingabe";
        /// <summary>
        /// Despite the name, this is a bool rather than a Visibility. It starts false.
        /// </summary>
        private bool _visibilityColumnManuelleEingabe;

        public const string VisibilityColumnBildTextPropertyName = "VisibilityColumnBildText";
        /// <summary>
        /// Explicitly false, which is also the default for a bool field.
        /// </summary>
        private bool _visibilityColumnBildText = false;


        #endregion

        #region Lohnartendaten

        public const string ListMitarbeiterLADetailPropertyName = "ListMitarbeiterLADetail";
        /// <summary>
        /// Observable, so a bound grid picks up rows as they are added or removed.
        /// </summary>
        private ObservableCollection<AMAMOLohndatenLADetail> _listMitarbeiterLADetail =
            new ObservableCollection<AMAMOLohndatenLADetail>();

        public const string ListMitarbeiterKinderPropertyName = "ListMitarbeiterKinder";
        /// <summary>
        /// The field name differs from the constant's property name, so searches by one name will
        /// not find the other.
        /// </summary>
        private ObservableCollection<AMAMOLOMitarbeiterKind> _listMitarbeitzerKinder =
            new ObservableCollection<AMAMOLOMitarbeiterKind>();



        public const string ListMitarbeiterLAPropertyName = "ListMitarbeiterLA";
        /// <summary>
        /// The observable list of wage-type rows. Its type matches ListMitarbeiterLAALT and
        /// ListMitarbeiterLAKopie, so rows can be held in all three.
        /// </summary>
        private ObservableCollection<AALStrukLohndatenZeile> _listMitarbeiterLA =
            new ObservableCollection<AALStrukLohndatenZeile>();

        public const string ListMitarbeiterLAALTPropertyName = "ListMitarbeiterLAALT";
        /// <summary>
        /// A plain List, unlike its neighbours, so it raises no collection-changed events and a
        /// direct binding will not see edits.
        /// </summary>
        private List<AALStrukLohndatenZeile> _listMitarbeiterLAALT = new List<AALStrukLohndatenZeile>();

        public const string ListMitarbeiterLAKopiePropertyName = "ListMitarbeiterLAKopie";
        private ObservableCollection<AALStrukLohndatenZeile> _listMitarbeiterLAKopie =
            new ObservableCollection<AALStrukLohndatenZeile>();

        public const string ListLohnartPropertyName = "ListLohnart";
        private ObservableCollection<AMAMOLOLohnart> _listLohnart = new ObservableCollection<AMAMOLOLohnart>();

        public const string SelectedMitarbeiterLAPropertyName = "SelectedMitarbeiterLA";
        /// <summary>
        /// Null until a row is focused. Handlers that read it must handle the empty case.
        /// </summary>
        private AALStrukLohndatenZeile _selectedMitarbeiterLA;

        /// <summary>
        /// The three column focus flags all start false, so none of these cells accepts focus until
        /// one is set.
        /// </summary>
        public const string AllowFocusMengeBasisPropertyName = "AllowFocusMengeBasis";
        private bool _allowFocusMengeBasis;
        public const string AllowFocusAnsatzPropertyName = "AllowFocusAnsatz";
        private bool _allowFocusAnsatz;
        public const string AllowFocusBetragPropertyName = "AllowFocusBetrag";
        private bool _allowFocusBetrag;

        public const string FocusedColumnPropertyName = "FocusedColumn";
        /// <summary>
        /// Holds a DevExpress grid column object itself, not just a column name.
        /// </summary>
        private GridColumn _focusedColumn;

        public const string ListSelectionLAPropertyName = "ListSelectionLA";
        /// <summary>
        /// The constructor attaches ListSelectionLA_CollectionChanged to this exact instance. If
        /// the field is replaced with another collection, that handler keeps listening to the old
        /// one.
        /// </summary>
        private ObservableCollection<AMAMOLOLohnart> _listSelectionLA =
            new ObservableCollection<AMAMOLOLohnart>();

        public const string AllowFocusBetragDetailPropertyName = "AllowFocusBetragDetail";
        private bool _allowFocusBetragDetail;

        public const string ListeMerkeExpandedPropertyName = "ListeMerkeExpanded";
        /// <summary>
        /// Same element type as ListExpandedItems but a separate collection, so changing one does
        /// not change the other.
        /// </summary>
        private ObservableCollection<AALStrukLohndatenZeile> _listeMerkeExpanded =
            new ObservableCollection<AALStrukLohndatenZeile>();

        public const string ListExpandedItemsPropertyName = "ListExpandedItems";
        private ObservableCollection<AALStrukLohndatenZeile> _listExpandedItems =
            new ObservableCollection<AALStrukLohndatenZeile>();

        public const string SelectedMitarbeiterLADetailPropertyName = "SelectedMitarbeiterLADetail";
        private AMAMOLohndatenLADetail _selectedMitarbeiterLADetail;

        public const string SelectedMitarbeiterLADetailQSTKorrekturPropertyName = "SelectedMitarbeiterLADetailQSTKorrektur";
        private AMAMOLohndatenLADetailQSTKorrktur _selectedMitarbeiterLADetailQSTKorrektur;

        public const string SelectedMitarbeiterLADetailQSTAbzugPropertyName = "SelectedMitarbeiterLADetailQSTAbzug";
        private AMAMOLohndatenLADetailQSTAbzug _selectedMitarbeiterLADetailQSTAbzug;

        public const string SelectedIndexPropertyName = "SelectedIndex";
        /// <summary>
        /// Defaults to 0, which in WPF selectors points at the first item rather than meaning no
        /// selection, which is -1.
        /// </summary>
        private int _selectedIndex;

        #endregion

        #region Lohndaten

        public const string ListMitarbeiterLohndatenBasenPropertyName = "ListMitarbeiterLohndatenBasen";
        /// <summary>
        /// Observable list of bases, paired with a second collection of the same type just below.
        /// </summary>
        private ObservableCollection<AMAMOLOLohndatenBasen> _listMitarbeiterLohndatenBasen = new ObservableCollection<AMAMOLOLohndatenBasen>();

        public const string ListMitarbeiterLohndatenBasenKopiePropertyName = "ListMitarbeiterLohndatenBasenKopie";
        private ObservableCollection<AMAMOLOLohndatenBasen> _listMitarbeiterLohndatenBasenKopie = new ObservableCollection<AMAMOLOLohndatenBasen>();


        public const string ListMitarbeiterLohndatenHLPropertyName = "ListMitarbeiterLohndatenHL";
        /// <summary>
        /// Observable list of insurance entries, also paired with a same-typed second collection
        /// below.
        /// </summary>
        private ObservableCollection<AMAMOLOLohndatenVersicherungHL> _listMitarbeiterLohndatenHL = new ObservableCollection<AMAMOLOLohndatenVersicherungHL>();

        public const string ListMitarbeiterLohndatenHLKopiePropertyName = "ListMitarbeiterLohndatenHLKopie";
        private ObservableCollection<AMAMOLOLohndatenVersicherungHL> _listMitarbeiterLohndatenHLKopie = new ObservableCollection<AMAMOLOLohndatenVersicherungHL>();


        public const string VisibilityTabQSTDetailPropertyName = "VisibilityTabQSTDetail";
        /// <summary>
        /// Starts hidden, with its layout space kept.
        /// </summary>
        private Visibility _visibilityTabQSTDetail = Visibility.Hidden;

        public const string ListMitarbeiterLohndatenQSTPropertyName = "ListMitarbeiterLohndatenQST";
        /// <summary>
        /// Observable list of QST rows, paired with the same-typed collection on the next
        /// declaration.
        /// </summary>
        private ObservableCollection<AALStrukLohndatenQST> _listMitarbeiterLohndatenQST = new ObservableCollection<AALStrukLohndatenQST>();

        public const string ListMitarbeiterLohndatenQSTKopiePropertyName = "ListMitarbeiterLohndatenQSTKopie";        
        private ObservableCollection<AALStrukLohndatenQST> _listMitarbeiterLohndatenQSTKopie = new ObservableCollection<AALStrukLohndatenQST>();


        public const string ListMitarbeiterLohndatenQSTDetailPropertyName = "ListMitarbeiterLohndatenQSTDetail";
        /// <summary>
        /// Detail rows whose selection is tracked in SelectedMitarbeiterLohndatenQSTDetail.
        /// </summary>
        private ObservableCollection<AALStrukLohndatenQSTDetail> _listMitarbeiterLohndatenQSTDetail = new ObservableCollection<AALStrukLohndatenQSTDetail>();

        public const string SelectedMitarbeiterLohndatenQSTDetailPropertyName = "SelectedMitarbeiterLohndatenQSTDetail";
        private AALStrukLohndatenQSTDetail _selectedMitarbeiterLohndatenQSTDetail;


        #endregion

        #region Auszahlungen

        public const string ListTreeViewAuszahlungPropertyName =
            "ListTreeViewAuszahlung";
        /// <summary>
        /// Holds the top level of the payout tree. AuszahlungLoeschenCommand takes an item of this
        /// same level as its parameter.
        /// </summary>
        private ObservableCollection<AuszahlungLevel1> _listTreeViewAuszahlung =
            new ObservableCollection<AuszahlungLevel1>();

        #endregion

        #region Für IDataErrorInfo

        public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
        /// <summary>
        /// Starts false, so the screen counts as not valid until validation has run.
        /// </summary>
        private bool _allPropertiesValid;
        public const string NullTextPropertyName = "NullText";
        /// <summary>
        /// Read from the resource once per instance, when it is constructed.
        /// </summary>
        private string _nullText = AOResource.TXT_Pflichtfeld;
        #endregion

        #region Help

        public const string HelpPlacementTargetPropertyName = "HelpPlacementTarget";
        /// <summary>
        /// The element that the help popup is positioned against.
        /// </summary>
        private UIElement _helpPlacementTarget;

        public const string HelpIsOpenPropertyName = "HelpIsOpen";
        private bool _helpIsOpen;

        public const string HelpStylePropertyName = "HelpStyle";
        private Style _helpStyle;

        public const string HelpContentPropertyName = "HelpContent";
        /// <summary>
        /// Object-typed, so it can hold any content, alongside the plain HelpText string below.
        /// </summary>
        private object _helpContent;
        public const string HelpTextPropertyName = "HelpText";
        private string _helpText = string.Empty;

        public const string HelpContentIsVisiblePropertyName = "HelpContentIsVisible";
        private bool _helpContentIsVisible;

        public const string HelpTextWrappingPropertyName = "HelpTextWrapping";
        /// <summary>
        /// NoWrap keeps help text on a single line until this is changed.
        /// </summary>
        private TextWrapping _helpTextWrappping = TextWrapping.NoWrap;

        #endregion

        #endregion

        #region Constructor
        /// <summary>
        /// Order matters here: the message handlers and the collection hook are registered first,
        /// the commands are built next, and the validation dictionary is created last, right before
        /// InitValidateDictonary fills it.
        /// </summary>
        public UCLohndatenMitarbeiterViewModel()
        {

            #region Messages


            // WeakReferenceMessenger holds this recipient weakly, so the registration does not
            // keep the view model alive. Registering the same message type twice for one recipient
            // throws, which is why this happens only once per instance.
            WeakReferenceMessenger.Default.Register<AOMessage.SetOrAddInListUCLohndatenMitarbeiterViewModelMessage>(
                this, (r, m) =>
                {
                    // Only the Add action is handled. Any other ListAction value in this message
                    // is ignored.
                    if (m.ListAction == AOMessage.MessageEnumListAction.Add)
                    {
                        // Passes the row carried by the message on to SetLohnadtenInInListe.
                        SetLohnadtenInInListe(m.StrukLohndatenZeile);
                    }
                });


            WeakReferenceMessenger.Default.Register<AOMessage.SetMCloseWindowFromWindowControlUCLohndatenMitarbeiterViewMessage>(
                this, (r, m) =>
                {

                    // Passes the message's flag to SetCloseWindowFromWindowControl unchanged.
                    SetCloseWindowFromWindowControl(m.CloseWindowFromWindowControl);
                });



            #endregion


            // Hooked before any command exists, so changes to the selection collection reach
            // ListSelectionLA_CollectionChanged from construction onward.
            ListSelectionLA.CollectionChanged += ListSelectionLA_CollectionChanged;

            // Built without a CanExecute delegate, so this command is always enabled.
            LoadedCommand = new RelayCommand(OnLoaded);

            AbbruchCommand = new RelayCommand(AbbruchExecute);


            // CommunityToolkit RelayCommand does not requery CanExecute by itself. Buttons bound
            // to these two commands only re-enable after NotifyCanExecuteChanged is called.
            MitarbeiterWeiterCommand = new RelayCommand(MitarbeiterWeiterExecute, MitarbeiterWeiterCanExecute);
            MitarbeiterZurueckCommand =
                new RelayCommand(MitarbeiterZurueckExecute, MitarbeiterZurueckCanExecute);

            // Typed commands receive the editor's event arguments as their parameter.
            // RelayCommand<T> accepts null or a value of T and rejects a parameter of any other
            // type.
            EditValueChangedLohndatenMitarbeiterAbrechungsdatumCommand =
                new RelayCommand<EditValueChangedEventArgs>(OnChangedLohndatenMitarbeiterAbrechungsdatum);
            EditValueChangedLohndatenMitarbeiterAuszahlungsdatumCommand =
                new RelayCommand<EditValueChangedEventArgs>(OnChangedLohndatenMitarbeiterAuszahlungsdatum);
            EditValueChangedLohndatenMitarbeiterHinweisTextCommand =
                new RelayCommand<EditValueChangedEventArgs>(OnChangedLohndatenMitarbeiterHinweisText);
            // The effective-day field is handled on each key press here and again when it loses
            // focus, on the next command.
            KeyDownLohndatenMitarbeiterQSTAnzahlEffArbeitstageCHCommand =
                new RelayCommand<KeyEventArgs>(OnChangedLohndatenMitarbeiterQSTAnzahlEffArbeitstage);
            LostFocusLohndatenMitarbeiterQSTAnzahlEffArbeitstageCHCommand =
               new RelayCommand<RoutedEventArgs>(LostFocusLohndatenMitarbeiterQSTAnzahlEffArbeitstage);
            // The maximum-day field follows the same key-press and lost-focus pattern as the
            // effective-day field.
            KeyDownLohndatenMitarbeiterQSTAnzahlMaxArbeitstageCHCommand =
                new RelayCommand<KeyEventArgs>(OnChangedLohndatenMitarbeiterQSTAnzahlMaxArbeitstage);
            LostFocusLohndatenMitarbeiterQSTAnzahlMaxArbeitstageCHCommand =
               new RelayCommand<RoutedEventArgs>(LostFocusLohndatenMitarbeiterQSTAnzahlMaxArbeitstage);
            // Enabled state comes from AuszahlungFWBetragBerechnenCanExecute and is rechecked only
            // on NotifyCanExecuteChanged.
            AuszahlungFWBetragBerechnenCommand =
                new RelayCommand(AuszahlungFWBetragBerechnenExecute, AuszahlungFWBetragBerechnenCanExecute);


            // Each of the following commands pairs an Execute method with a CanExecute method of
            // the same stem.
            LohnabrechungKontrolliertCommand = new RelayCommand(
                LohnabrechungKontrolliertExecute, LohnabrechungKontrolliertCanExecute);
            MehrfachzahlungErstellenCommand = new RelayCommand(
                MehrfachzahlungErstellenExecute, MehrfachzahlungErstellenCanExecute);

            MitarbeiterLohnartZuteilenCommand = new RelayCommand(
                MitarbeiterLohnartZuteilenExecute, MitarbeiterLohnartZuteilenCanExecute);
            MitarbeiterLohnartEntfernenCommand = new RelayCommand(
                MitarbeiterLohnartEntfernenExecute, MitarbeiterLohnartEntfernenCanExecute);
            MitarbeiterLohnartUebernehmenCommand = new RelayCommand(
                MitarbeiterLohnartUebernehmenExecute, MitarbeiterLohnartUebernehmenCanExecute);
            MitarbeiterZuruecksetzenCommand = new RelayCommand(
                MitarbeiterZuruecksetzenExecute, MitarbeiterZuruecksetzenCanExecute);
            MitarbeiterLohnabrechnungCommand = new RelayCommand(
                 MitarbeiterLohnabrechnungExecute, MitarbeiterLohnabrechnungCanExecute);


            // Receives CellValueChangedEventArgs even though it handles the value while it is
            // still changing.
            CellValueChangingCommand = new RelayCommand<CellValueChangedEventArgs>(OnCellValueChanging);
            // This command and CellValueChangedDetailCommand below share the OnCellValueChanged
            // handler, so the main grid and the detail grid go through the same code.
            CellValueChangedCommand =
                new RelayCommand<CellValueChangedEventArgs>(OnCellValueChanged);
            LohnzeileTextBearbeitenCommand = new RelayCommand<AALStrukLohndatenZeile>(LohnzeileTextBearbeitenExecute);
            CellValueChangedDetailCommand =
                new RelayCommand<CellValueChangedEventArgs>(OnCellValueChanged);
            // CanExecute gets the same AuszahlungLevel1 item as Execute, so the enabled state can
            // differ for each tree item.
            AuszahlungLoeschenCommand = new RelayCommand<AuszahlungLevel1>(AuszahlungLoeschenExecute, AuszahlungLoeschenCanExecute);
            // Row-focus changes are handled in two stages: a changing step with
            // AOLOCanceledEventArgs, then a changed step with the grid's
            // FocusedRowChangedEventArgs.
            FocusedRowChangingCommand = new RelayCommand<AOLOCanceledEventArgs>(OnFocusedRowChanging);
            FocusedRowChangedCommand = new RelayCommand<FocusedRowChangedEventArgs>(OnFocusedRowChanged);
            // Runs when a master row is expanded in the grid.
            MasterRowExpandedCommand = new RelayCommand<RowEventArgs>(OnMasterRowExpanded);


            // Supplies the values for grid columns that have no bound data field.
            GridCustomUnboundColumnDataCommand =
                new RelayCommand<GridColumnDataEventArgs>(CustomUnboundColumnData);


            // Receives the routed event arguments of the QST detail help click.
            HelpClickQSTDetailCommand = new RelayCommand<RoutedEventArgs>(HelpClickQSTDetailExecute);

            // Init ValidProperties for Validation
            ValidProperties = new Dictionary<String, Boolean>();
            // Runs last, after ValidProperties exists, so it can write into the dictionary.
            InitValidateDictonary();

        }

        #endregion


        #region Commands WindowControl

        /// <summary>
        /// Private setter: assigned once in the constructor, so bindings created afterwards always
        /// find the same instance.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }

        public RelayCommand AbbruchCommand { get; private set; }

        public RelayCommand ZurueckCommand { get; private set; }

        #endregion

        #region Commands

        /// <summary>
        /// The two employee navigation commands are enabled by their own CanExecute methods.
        /// </summary>
        public RelayCommand MitarbeiterWeiterCommand { get; private set; }

        public RelayCommand MitarbeiterZurueckCommand { get; private set; }

        /// <summary>
        /// Bound to editor change events. The event arguments arrive as the command parameter.
        /// </summary>
        public RelayCommand<EditValueChangedEventArgs> EditValueChangedLohndatenMitarbeiterAbrechungsdatumCommand
        { get; private set; }

        public RelayCommand<EditValueChangedEventArgs> EditValueChangedLohndatenMitarbeiterAuszahlungsdatumCommand
        { get; private set; }
        public RelayCommand<EditValueChangedEventArgs> EditValueChangedLohndatenMitarbeiterHinweisTextCommand
        { get; private set; }

        /// <summary>
        /// The key-down and lost-focus commands below come in pairs, one pair per day-count field.
        /// </summary>
        public RelayCommand<KeyEventArgs> KeyDownLohndatenMitarbeiterQSTAnzahlEffArbeitstageCHCommand
        { get; private set; }
        public RelayCommand<KeyEventArgs> KeyDownLohndatenMitarbeiterQSTAnzahlMaxArbeitstageCHCommand
        { get; private set; }

        public RelayCommand<RoutedEventArgs> LostFocusLohndatenMitarbeiterQSTAnzahlEffArbeitstageCHCommand
        { get; private set; }
        public RelayCommand<RoutedEventArgs> LostFocusLohndatenMitarbeiterQSTAnzahlMaxArbeitstageCHCommand
        { get; private set; }
        /// <summary>
        /// The only command in this group that has a CanExecute method.
        /// </summary>
        public RelayCommand AuszahlungFWBetragBerechnenCommand { get; private set; }
        public RelayCommand LohnabrechungKontrolliertCommand { get; private set; }
        public RelayCommand MehrfachzahlungErstellenCommand { get; private set; }

        public RelayCommand MitarbeiterLohnartZuteilenCommand { get; private set; }
        public RelayCommand MitarbeiterLohnartEntfernenCommand { get; private set; }
        public RelayCommand MitarbeiterLohnartUebernehmenCommand { get; private set; }
        public RelayCommand MitarbeiterZuruecksetzenCommand { get; private set; }
        public RelayCommand MitarbeiterLohnabrechnungCommand { get; private set; }

        /// <summary>
        /// The payout-tree item to delete arrives as the command parameter.
        /// </summary>
        public RelayCommand<AuszahlungLevel1> AuszahlungLoeschenCommand { get; private set; }
        
        /// <summary>
        /// These two typed commands are set in the constructor, from OnCellValueChanging and
        /// OnCellValueChanged.
        /// </summary>
        public RelayCommand<CellValueChangedEventArgs> CellValueChangingCommand { get; private set; }
        public RelayCommand<CellValueChangedEventArgs> CellValueChangedCommand { get; private set; }

        #endregion

    }
}
