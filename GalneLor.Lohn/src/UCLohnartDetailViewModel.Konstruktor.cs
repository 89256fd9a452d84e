/*
 * Holds the constructor and the bindable state of a view model for editing one Lohnart. The
 * constructor first wires each command to its handler. It then creates ValidProperties, calls
 * InitValidateDictonary and finally GetMandantLohnEinstellungen. Nearly every property uses one
 * pattern: compare the new value with the backing field, return early when they are equal,
 * otherwise store it and raise OnPropertyChanged with the matching name constant. Edits to
 * LohnartNr and Bezeichnung also set MDataChanged, whose setter makes SpeichernCommand re-query
 * its CanExecute, so the commands must exist before any of those setters runs.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;

namespace GalneLor.Lohn
{
    public partial class UCLohnartDetailViewModel : ObservableRecipient, IDataErrorInfo, IAOCleanup
    {
        /// <summary>
        /// Starts as true and is kept apart from _neuModus behind NeuModus; assigning NeuModus
        /// leaves this field unchanged.
        /// </summary>
        private bool MNeuModus = true;
        /// <summary>
        /// Both error fields start as empty strings rather than null, so reading them before any
        /// assignment never yields null.
        /// </summary>
        private string MErrorElement = string.Empty;
        private string MErrorText = string.Empty;
        /// <summary>
        /// Commands are created before anything else because the MDataChanged setter calls
        /// SpeichernCommand.NotifyCanExecuteChanged; a setter that ran while SpeichernCommand was
        /// still null would throw a NullReferenceException.
        /// </summary>
        public UCLohnartDetailViewModel()
        {
            LoadedCommand = new(OnLoaded);
            // SpeichernCanExecute is the predicate for the save command; controls bound to it are
            // enabled only while it returns true, and it is evaluated again whenever
            // NotifyCanExecuteChanged is called, as the MDataChanged setter does.
            SpeichernCommand = new(SpeichernExecute, SpeichernCanExecute);
            // A RelayCommand built without a predicate can always execute, so the cancel command
            // and the commands after it that take no predicate are never disabled by the command
            // itself.
            AbbruchCommand = new(AbbruchExecute);
            // Like the save command, the language command is guarded by its own predicate,
            // SprachenCanExecute.
            SprachenCommand = new(SprachenExecute, SprachenCanExecute);
            SprachenCellValueChangedCommand = new(SprachenCellValueChangedExecute);
            // The four help commands are generic over RoutedEventArgs, so each handler receives
            // the routed event arguments passed as the command parameter from the view.
            HelpClickFibuKontoAufwandCommand = new(HelpFibuKontoExecute);
            HelpClickVorerfassungCommand = new(HelpEintrittsdatumExecute);
            HelpClicSatzbestimmungCommand = new(HelpSatzbestimmungExecute);
            HelpClicArbeitstageCHCommand = new(HelpArbeitstageCHExecute);


            // A fresh, empty dictionary is assigned before InitValidateDictonary is called, so
            // that call always starts from a new instance.
            ValidProperties = new Dictionary<string, bool>();
            //alle Eigenschaften von diesem Objekt sind gültig
            InitValidateDictonary();

            //Hier die Einstellung des Mandanten für die Löhne holen
            GetMandantLohnEinstellungen();
        }

        #region "Properties"

        #region Commands

        /// <summary>
        /// The private setters mean command instances are assigned only inside this class, so
        /// bindings keep using the instances created in the constructor.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand SpeichernCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }
        public RelayCommand SprachenCommand { get; private set; }
        public RelayCommand SprachenCellValueChangedCommand { get; private set; }
        public RelayCommand<RoutedEventArgs> HelpClickFibuKontoAufwandCommand
        {
            get; private set;
        }
        public RelayCommand<RoutedEventArgs> HelpClickVorerfassungCommand
        {
            get; private set;
        }
        public RelayCommand<RoutedEventArgs> HelpClicSatzbestimmungCommand
        {
            get; private set;
        }
        public RelayCommand<RoutedEventArgs> HelpClicArbeitstageCHCommand
        {
            get; private set;
        }
        #endregion

        #region xaml properties

        /// <summary>
        /// Initializing with new() constructs a WPF Window as soon as the view model is created;
        /// WPF requires that on an STA thread, so the view model has to be constructed on the UI
        /// thread.
        /// </summary>
        private Window _startOwnerWindow = new();

        public Window StartOwnerWindow
        {
            get
            {
                return _startOwnerWindow;
            }

            set
            {
                // Window does not overload ==, so this is a reference comparison; assigning the
                // same window again raises no notification.
                if (_startOwnerWindow == value)
                {
                    return;
                }

                _startOwnerWindow = value;
                OnPropertyChanged(StartOwnerWindowPropertyName);
            }
        }

        //Hier die Lohnart wo Kopiert werden soll
        private AMAMOLOLohnart _startLohnart = new();

        /// <summary>
        /// Follows the same early-return pattern; a notification is raised only when the stored
        /// reference or value actually differs.
        /// </summary>
        public AMAMOLOLohnart StartLohnart
        {
            get
            {
                return _startLohnart;
            }
            set
            {
                if (_startLohnart == value)
                {
                    return;
                }

                _startLohnart = value;
                OnPropertyChanged(StartLohnartPropertyName);
            }
        }

        /// <summary>
        /// Assigning the current value again does nothing, so bindings see a change notification
        /// only on a real switch between true and false.
        /// </summary>
        public bool StartKopierModus
        {
            get { return _startKopierModus; }
            set
            {
                if (_startKopierModus == value)
                {
                    return;
                }

                _startKopierModus = value;
                OnPropertyChanged(StartKopierModusPropertyName);
            }
        }

        /// <summary>
        /// Only a real change raises the notification and re-queries the save command. Setting true
        /// while it is already true does neither, so repeated edits cost nothing after the first.
        /// </summary>
        public bool MDataChanged
        {
            get { return _mDataChanged; }
            set
            {
                if (_mDataChanged == value)
                {
                    return;
                }

                _mDataChanged = value;
                OnPropertyChanged(MDataChangedPropertyName);
                // Without this call, controls bound to SpeichernCommand would keep their old
                // enabled state, because RelayCommand does not re-evaluate SpeichernCanExecute on
                // its own when this flag changes.
                SpeichernCommand.NotifyCanExecuteChanged();
            }
        }

        private string _titel = string.Empty;

        /// <summary>
        /// String equality is by value, so assigning an equal string with a different reference
        /// still returns early.
        /// </summary>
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

        /// <summary>
        /// Setting this flag does not touch NurAnzeigenInvers; the two are stored independently,
        /// and whoever sets one must set the other to keep them opposite.
        /// </summary>
        public bool NurAnzeigen
        {
            get { return _nurAnzeigen; }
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

        /// <summary>
        /// Independent of NurAnzeigen; no setter here derives one flag from the other.
        /// </summary>
        public bool NurAnzeigenInvers
        {
            get { return _nurAnzeigenInvers; }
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

        /// <summary>
        /// Backed by _neuModus and not by MNeuModus, so the two can hold different values.
        /// </summary>
        public bool NeuModus
        {
            get { return _neuModus; }
            set
            {
                if (_neuModus == value)
                {
                    return;
                }

                _neuModus = value;
                OnPropertyChanged(NeuModusPropertyName);
            }
        }

        #region "Command xaml Button alle Mandanten für diese Lohnart zeigen"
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
        #endregion

        /// <summary>
        /// The global setting is copied once, when the view model is created; a later change to
        /// that configuration does not reach this instance unless EnterKeyTraversal is assigned
        /// again.
        /// </summary>
        private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;

        public bool EnterKeyTraversal
        {
            get
            {
                return _enterKeyTraversal;
            }
            set
            {
                if (_enterKeyTraversal == value)
                {
                    return;
                }
                _enterKeyTraversal = value;
                OnPropertyChanged(EnterKeyTraversalPropertyName);
            }
        }

        //Hier die Object für die gewählte Lohnart vom Grid
        private AMAMOLOLohnart _lohnart = new();

        /// <summary>
        /// Replacing the object raises LohnartPropertyName. Changing fields inside the same
        /// instance does not go through this setter and raises nothing here.
        /// </summary>
        public AMAMOLOLohnart Lohnart
        {
            get
            {
                return _lohnart;
            }
            set
            {
                if (_lohnart == value)
                {
                    return;
                }

                _lohnart = value;
                OnPropertyChanged(LohnartPropertyName);
            }
        }

        //-------------------------- Xaml-Listen

        #region "------ Grid"

        //List Lohnart Sprachen
        private ObservableCollection<AMAMOLOLohnartSprache> _listLohnartSprachen = new();

        /// <summary>
        /// Only assigning a different collection raises ListLohnartSprachenPropertyName. Adding or
        /// removing rows in the existing collection is reported by ObservableCollection through
        /// CollectionChanged instead.
        /// </summary>
        public ObservableCollection<AMAMOLOLohnartSprache> ListLohnartSprachen
        {
            get
            {
                return _listLohnartSprachen;
            }
            set
            {
                if (_listLohnartSprachen == value)
                {
                    return;
                }

                _listLohnartSprachen = value;
                OnPropertyChanged(ListLohnartSprachenPropertyName);
            }
        }
        #endregion

        #region "------ Detail"

        #region "Lohnartnr"

        /// <summary>
        /// A worked case: starting from a clean state, setting 0 to 5 raises LohnartNrPropertyName
        /// and then flips MDataChanged to true, which notifies and re-queries save. Setting 5 to 7
        /// raises only LohnartNrPropertyName, because MDataChanged is already true.
        /// </summary>
        public int LohnartNr
        {
            get
            {
                return _lohnartNr;
            }
            set
            {
                if (_lohnartNr == value)
                {
                    return;
                }
                _lohnartNr = value;
                OnPropertyChanged(LohnartNrPropertyName);
                // Runs after the property notification, so bindings see the new number before the
                // save command's enabled state is re-evaluated.
                MDataChanged = true;
            }
        }
        #endregion

        private string _bezeichnung = string.Empty;

        /// <summary>
        /// Marks the data as changed just like LohnartNr, but only for a value that differs by
        /// string equality; re-entering the same text leaves MDataChanged alone.
        /// </summary>
        public string Bezeichnung
        {
            get
            {
                return _bezeichnung;
            }
            set
            {
                if (_bezeichnung == value)
                {
                    return;
                }

                _bezeichnung = value;
                OnPropertyChanged(BezeichnungPropertyName);
                MDataChanged = true;
            }
        }

        /// <summary>
        /// This is a plain List, so items added or removed in place give the view no notification;
        /// only assigning a new list does.
        /// </summary>
        public List<AOLOLohnartTyp> ListLohnartTyp
        {
            get
            {
                return _listLohnartTyp;
            }
            set
            {
                if (_listLohnartTyp == value)
                {
                    return;
                }

                _listLohnartTyp = value;
                OnPropertyChanged(ListLohnartTypPropertyName);
            }
        }

        #region "Command für Hilfetext"

        /// <summary>
        /// Declared nullable but initialized to empty strings, so they hold null only if later
        /// assigned null.
        /// </summary>
        private string? _autoGenQSTDetail = string.Empty;

        private string? _qSTDetailSonstigeAbzuege = string.Empty;
        #endregion

        #endregion

        #region xaml Listen

        //List Lohnbasis
        private ObservableCollection<AMAMOLOLohnart> _listBasisLohnart = new();

        //List Lohnbasis
        private ObservableCollection<AMAMOLOLohnart> _listLohnLohnart = new();

        //List ObservableCollection<AMAMOLOLohnart> _listNichtPflichtigLohnart
        private ObservableCollection<AMAMOLOLohnart> _listNichtPflichtigLohnart = new();

        //List ObservableCollection<AMAMOLOLohnart>  - _listQSTSBLohnPeriodischLohnart
        private ObservableCollection<AMAMOLOLohnart> _listQSTSBLohnPeriodischLohnart = new();

        //List ObservableCollection<AMAMOLOLohnart>  -_listQSTSBLohnAperiodischLohnart
        private ObservableCollection<AMAMOLOLohnart> _listQSTSBLohnAperiodischLohnart = new();

        //List ObservableCollection<AMAMOLOLohnart> - _listQSTSatzbestimmendesEinkommenLohnart
        private ObservableCollection<AMAMOLOLohnart> _listQSTSatzbestimmendesEinkommenLohnart = new();

        //List ObservableCollection<AMAMOLOLohnart> - _listFerienentschaedigungLohnart
        private ObservableCollection<AMAMOLOLohnart> _listFerienentschaedigungLohnart = new();

        //List ObservableCollection<AMAMOLOLohnart> - _listFeiertagsentschaedigungLohnart
        private ObservableCollection<AMAMOLOLohnart> _listFeiertagsentschaedigungLohnart = new();

        //List ObservableCollection<AMAMOLOLohnart> - _listAnteil13MonatslohnLohnart
        private ObservableCollection<AMAMOLOLohnart> _listAnteil13MonatslohnLohnart = new();
        #endregion

        #region "Lohnart Typ"

        #region "Lohnart Default Property"

        /// <summary>
        /// New entries start active (true) while _vorerfassung starts false, not null.
        /// </summary>
        private bool _status = true;

        private bool? _vorerfassung = false;
        #endregion

        #region "Lohnart Typs Properties"

        /// <summary>
        /// The nullable unit, reference and value fields start at empty or zero rather than null.
        /// </summary>
        private string? _mengeneinheit = string.Empty;

        private int? _berechnungsProzentReferenz = 0;

        //List Berechnungs Liste - Aufbau Liste für Berechnungstyp Prozent Referenz
        private List<AOLOLohnartProzentGeschaeftsfall> _listBerechnungsProzentReferenz = new();

        private double? _berechnungsProzentWert = 0;
        #endregion

        #region "LohnartTyp - Pflichtig Autogen"

        #region "BSV Pflichtig Parameter"

        /// <summary>
        /// Each nullable flag in this group starts as false, not null; null becomes possible only
        /// if something assigns it later.
        /// </summary>
        private bool? _aHVALVPflichtig = false;

        private bool? _uVGPflichtig = false;

        private bool? _uVGZPflichtig = false;

        private bool? _kTGPflichtig = false;

        private bool? _qSTPflichtig = false;
        #endregion

        /// <summary>
        /// Unlike the nullable fields around it, this string is not nullable and starts empty.
        /// </summary>
        private string _qSTDetail = string.Empty;
        #endregion

        #region "Berechnung Prozent"

        /// <summary>
        /// Starts as an empty collection, so a binding to it shows no entries until items are added
        /// or the field is replaced.
        /// </summary>
        private ObservableCollection<AMAMOLOLohnart> _listBerechnungsProzentLohnart = new();
        #endregion

        #region "Auswirkung auf Lohnbasen"

        /// <summary>
        /// Starts false like the other nullable flags.
        /// </summary>
        private bool? _monatslohn13Pflichtig = false;
        #endregion

        #region "Brutto-Netto"
        /// <summary>
        /// Starts empty like the other AMAMOLOLohnart collections.
        /// </summary>
        private ObservableCollection<AMAMOLOLohnart> _listBruttoNettoLohnkomponenteLohnart = new();
        #endregion

        #region "Periodizität"

        /// <summary>
        /// There are twelve month flags, Jan through Dez, and each one starts false.
        /// </summary>
        private bool? _periodizitaetJan = false;

        private bool? _periodizitaetFeb = false;

        private bool? _periodizitaetMar = false;

        private bool? _periodizitaetApr = false;

        private bool? _periodizitaetMai = false;

        private bool? _periodizitaetJun = false;

        private bool? _periodizitaetJul = false;

        private bool? _periodizitaetAug = false;

        private bool? _periodizitaetSep = false;

        private bool? _periodizitaetOkt = false;

        private bool? _periodizitaetNov = false;

        private bool? _periodizitaetDez = false;
        #endregion

        #region "Statistik"

        /// <summary>
        /// The ziffer-15 flag starts false. The four description strings with the DE, FR, IT and EN
        /// suffixes each start empty.
        /// </summary>
        private bool? _lohnAusweisZiffer15Aktiv = false;

        private string _lohnAusweisZiffer15BezDE = string.Empty;
        private string _lohnAusweisZiffer15BezFR = string.Empty;
        private string _lohnAusweisZiffer15BezIT = string.Empty;
        private string _lohnAusweisZiffer15BezEN = string.Empty;

        //8.2 Canton Freiburg Statistik Arbeitszeit der U- Branche
        private string _statistikArbeitszeit = string.Empty;
        #endregion

        #region "Auszahlung"

        /// <summary>
        /// Begins empty like the other AMAMOLOLohnart collections in this class.
        /// </summary>
        private ObservableCollection<AMAMOLOLohnart> _listAuszahlungsrelevantLohnart = new();
        #endregion

        #region "Berechnung Individuell"
        //Aufbau Liste für Subtyp

        private List<AOLOLohnartBerechnungsIndividuellSubTyp> _listBerechnungsIndividuellSubTyp = AOLOLohnartBerechnungsIndividuellSubTyp.GetListLohnartBerechnungsIndividuellSubTyp();

        //Aufbau List für Berechnung Individuell - Ansatz
        private List<AOLOLohnartBerechIndivAnsatzTyp> _listBerechIndivAnsatzTyp = AOLOLohnartBerechIndivAnsatzTyp.GetListLohnartBerechIndivAnsatzTyp();

        //Aufbau List für Berechnung Individuell - Basis Menge
        private List<AOLOBerechIndivMengeBasisTyp> _listBerechIndivMengeBasisTyp = AOLOBerechIndivMengeBasisTyp.GetListLohnartBerechIndivMengeBasisTyp();
        #endregion

        #region "Berechnung Individuell - Visibility Property"

        /// <summary>
        /// Collapsed hides an element and also removes it from layout, unlike Hidden, which keeps
        /// its space. Every section controlled by these fields starts out invisible.
        /// </summary>
        private Visibility _visibilityBerechnungsIndividuellDetail = Visibility.Collapsed;
        private Visibility _visibilityBerechnungsIndividuellSubTypMengeAnsatz = Visibility.Collapsed;
        private Visibility _visibilityBerechnungsIndividuellSubTypInProzent = Visibility.Collapsed;
        private Visibility _visibilityBerechnungsIndividuellFixerProzentWert = Visibility.Collapsed;

        private Visibility _visibilityBerechIndivMengeBasisTypInProzent = Visibility.Collapsed;

        private Visibility _visibilityBerechIndivVordefinierteProgrammVariable = Visibility.Collapsed;

        private Visibility _visibilityBerechIndivGlobaleLohnbasis = Visibility.Collapsed;
        #endregion

        #region "Fibustruktur & Fibubuchungstext"

        //Liste mit Konten zum auswählen für die Lohnart
        private ObservableCollection<AALStrukFibuKonto> _listFibuKonten = new();

        //wird automatisch vom Lohnartentexte programm befüllt
        private string _fibuBuchungstext = string.Empty;


        #endregion

        #region "Visibility Arbeitgeber&Detail"

        /// <summary>
        /// Also starts Collapsed, so this tab and the pro-rata method part begin hidden.
        /// </summary>
        private Visibility _visibilityFibuTabArbeitgeber = Visibility.Collapsed;

        private Visibility _visibilityLAProRataMethode = Visibility.Collapsed;

        /// <summary>
        /// Filled by a static factory call for each new view model, so every instance gets its own
        /// list reference.
        /// </summary>
        private List<AOLOLohnartProRataMethode> _listLAProRataMethode = AOLOLohnartProRataMethode.GetListLAProRataMethode(); //Lohnart Proration Liste mit den Typen
        #endregion
        #endregion

        #region "Enabled"

        /// <summary>
        /// Every group flag in this region starts true, so all groups begin enabled.
        /// </summary>
        private bool _enabledGroupLohnartTyp = true;

        private bool _enabledGroupBerechnungsTyp = true;

        private bool _enabledGroupPlusMinus = true;

        private bool _enabledGroupAuswirkungLohnbasen = true;

        private bool _enabledMonatslohn13Pflichtig = true;

        private bool _enabledGroupBruttoNetto = true;

        private bool _enabledGroupAuszahlungsRelevant = true;

        private bool _enabledGroupPeriodizitaet = true;

        private bool _enabledGroupStatistik = true;

        private bool _enabledGroupLohnausweisZiffer = true;
        #endregion

        #region "Visibility"

        /// <summary>
        /// These sections start Collapsed, hidden and taking no layout space.
        /// </summary>
        private Visibility _visibilityFAKZulageVorerfassung = Visibility.Collapsed;

        private Visibility _visibilityLohnausweisZiffer15 = Visibility.Collapsed;

        private Visibility _visibilityQSTHarmonisierung = Visibility.Collapsed;
        private Visibility _visibilityQSTVorHarmonisierung = Visibility.Collapsed;
        #endregion

        #region "HelpText"

        /// <summary>
        /// The help text starts empty.
        /// </summary>
        private string _helpText = string.Empty;

        /// <summary>
        /// Wrap is the starting wrapping mode for the help text.
        /// </summary>
        private TextWrapping _helpTextWrappping = TextWrapping.Wrap;
        #endregion

        #endregion

        #region "Event-Handler"

        #region "Event Command 'Data is changed'"

        //Command falls Daten in einem Control geändert wird, kontrolle für speichern
        private string _nullText = AOResource.TXT_Pflichtfeld; //hier das WildCard für alle leeren Eingaben

        #endregion
        #endregion

        #endregion
    }
}
