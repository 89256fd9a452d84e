/*
 * Holds the bindable state for a detail form that edits one AMAMOLOQSTKorrektur entry. It keeps
 * paired Abgerechnet and Neu values (code, canton, wage, rate-determining wage, tax rate, amount),
 * a flag and nullable valid-from date for each correction reason, and Visibility and IsEnabled
 * flags that show or lock parts of the form. Every property setter here uses the same pattern:
 * return early when the value is unchanged, otherwise store it and raise PropertyChanged with its
 * name constant, so the view only refreshes on real changes. Two setters do more. MDataChanged
 * makes SpeichernCommand re-check whether saving is allowed. QSTKorrekturMeldungsTypSelectedItem
 * marks the entry as changed and switches which correction sections are shown. The constructor
 * creates the four commands first and then sets up the validation dictionary.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DevExpress.Xpf.Dialogs;
using DevExpress.XtraReports.UI;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    public partial class UCQuellensteuerKorrekturDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        #region Eigenschaften und Commands
        /// <summary>
        /// Eigenschaften der Klasse
        /// </summary>
        #region Eigenschaften der Klasse
        private bool MNeuModus = true;
        /// <summary>
        /// Starts false. It is a plain field with no notifying property, so the view is never told
        /// when it changes; bound state such as NurAnzeigen has to be set on its own.
        /// </summary>
        private bool MNurAnzeigeAusBerechtigung = false;
        /// <summary>
        /// Starts false and has no notifying property, so nothing bound to the view reacts when
        /// this flag flips.
        /// </summary>
        private bool MFelderInitalisierungBeendet = false;

        /// <summary>
        /// Both error strings start empty rather than null, so code that reads them before any
        /// error is recorded can compare or concatenate them without a null check.
        /// </summary>
        private string MErrorElement = string.Empty;
        private string MErrorText = string.Empty;

        /// <summary>
        /// Starts false. Like the other M-prefixed fields, setting it raises no PropertyChanged.
        /// </summary>
        private bool MCloseWindow = false;
        #endregion


        #region Validprovider ValidProperties to banned the Save Command
        /// <summary>
        /// Maps a property name to a bool flag. It is allocated in the constructor, not at
        /// declaration, so it is null until the constructor body runs. Keys are unique: Add with a
        /// name that already exists throws, while the indexer overwrites the stored flag.
        /// </summary>
        private Dictionary<string, bool> ValidProperties;
        #endregion

        #region Properties mit Callback

        // StartOwnerWindow
        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
        /// <summary>
        /// Starts as a fresh WPF Window rather than null, so StartOwnerWindow is only null if a
        /// caller assigns null. Creating a Window needs an STA thread, so this view model has to be
        /// constructed on a UI thread.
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
                // Window defines no equality operator, so this compares references. Assigning the
                // same window instance again raises no notification.
                if (_startOwnerWindow == value)
                {
                    return;
                }
                _startOwnerWindow = value;
                // The name constant must match the property name exactly. WPF bindings match by
                // string, and a mismatch leaves the view showing the old value without any error.
                OnPropertyChanged(StartOwnerWindowPropertyName);
            }
        }

        // StartQSTKorrektur
        public const string StartQSTKorrekturPropertyName = "StartQSTKorrektur";
        /// <summary>
        /// Has no initializer, so it stays null until a caller assigns it. Unlike StartOwnerWindow
        /// there is no default object.
        /// </summary>
        private AMAMOLOQSTKorrektur _startQSTKorrektur;
        public AMAMOLOQSTKorrektur StartQSTKorrektur
        {
            get
            {
                return _startQSTKorrektur;
            }

            set
            {
                if (_startQSTKorrektur == value)
                {
                    return;
                }
                _startQSTKorrektur = value;
                OnPropertyChanged(StartQSTKorrekturPropertyName);
            }
        }

        // StartAufrufArt
        public const string StartAufrufArtPropertyName = "StartAufrufArt";
        /// <summary>
        /// Defaults to 0 when never set. Assigning 0 to a fresh instance counts as no change and
        /// raises nothing.
        /// </summary>
        private int _startAufrufArt;
        public int StartAufrufArt
        {
            get
            {
                return _startAufrufArt;
            }

            set
            {
                if (_startAufrufArt == value)
                {
                    return;
                }
                _startAufrufArt = value;
                OnPropertyChanged(StartAufrufArtPropertyName);
            }
        }
        // StartListMitarbeiter
        public const string StartListMitarbeiterPropertyName = "StartListMitarbeiter";
        /// <summary>
        /// Stores the caller's list reference, not a copy. The check compares references, so adding
        /// items to the same list and assigning it again raises no notification.
        /// </summary>
        private List<AMAMOLOMitarbeiter> _startListMitarbeiter;
        public List<AMAMOLOMitarbeiter> StartListMitarbeiter
        {
            get
            {
                return _startListMitarbeiter;
            }

            set
            {
                if (_startListMitarbeiter == value)
                {
                    return;
                }
                _startListMitarbeiter = value;
                OnPropertyChanged(StartListMitarbeiterPropertyName);
            }
        }

        // MDataChanged
        public const string MDataChangedPropertyName = "MDataChanged";
        /// <summary>
        /// Starts false, so a fresh instance counts as unchanged.
        /// </summary>
        private bool _mDataChanged = false;
        public bool MDataChanged
        {
            get
            {
                return _mDataChanged;
            }

            set
            {
                if (_mDataChanged == value)
                {
                    return;
                }
                _mDataChanged = value;
                OnPropertyChanged(MDataChangedPropertyName);
                // Runs only when the flag actually flips, for example false to true on the first
                // edit. Repeated true assignments stop at the early return. It makes the bound
                // save button call SpeichernCanExecute again. SpeichernCommand is created in the
                // constructor, so this line depends on the constructor having run before the value
                // changes.
                SpeichernCommand.NotifyCanExecuteChanged();
            }
        }

        // Titel
        public const string TitelPropertyName = "Titel";
        /// <summary>
        /// String equality compares content, so assigning an equal string built elsewhere raises no
        /// notification.
        /// </summary>
        private string _titel = string.Empty;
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

        // Text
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

        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        private bool _nurAnzeigen;
        /// <summary>
        /// Starts false. Its setter does not touch NurAnzeigenInvers.
        /// </summary>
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
        /// <summary>
        /// Kept in its own field instead of being computed from NurAnzeigen. Neither setter updates
        /// the other, so code that sets one has to set the other to keep them opposite. Both start
        /// false, so on a fresh instance they are equal, not opposite.
        /// </summary>
        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        private bool _nurAnzeigenInvers;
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

        // NeuModus
        public const string NeuModusPropertyName = "NeuModus";
        /// <summary>
        /// Starts false, while the private MNeuModus field starts true. They are separate fields,
        /// and setting one does not change the other.
        /// </summary>
        private bool _neuModus;
        public bool NeuModus
        {
            get
            {
                return _neuModus;
            }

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


        // ButtonTextAendernAnzeigen
        public const string ButtonTextAendernAnzeigenPropertyName = "ButtonTextAendernAnzeigen";
        /// <summary>
        /// Starts empty. The setter only notifies, so the button label stays blank until code
        /// assigns it.
        /// </summary>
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

        // EnterKeyTraversal
        public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";
        /// <summary>
        /// Copied once from the global user configuration when the instance is created. A later
        /// change to that setting does not reach an existing view model unless EnterKeyTraversal is
        /// assigned again.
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
        #region Model Klasse

        // QSTKorrektur
        public const string QSTKorrekturPropertyName = "QSTKorrektur";
        /// <summary>
        /// The entity being edited. It stays null until assigned. Replacing it with another object
        /// raises a change for QSTKorrektur, but edits to properties inside the same object raise
        /// nothing from this setter.
        /// </summary>
        private AMAMOLOQSTKorrektur _qstKorrektur;

        public AMAMOLOQSTKorrektur QSTKorrektur
        {
            get
            {
                return _qstKorrektur;
            }

            set
            {
                if (_qstKorrektur == value)
                {
                    return;
                }
                _qstKorrektur = value;
                OnPropertyChanged(QSTKorrekturPropertyName);
            }
        }
        #endregion
        #region Statustext

        // StatusText
        public const string StatusTextPropertyName = "StatusText";
        /// <summary>
        /// Starts empty. Like the other string properties, it only notifies when the content
        /// actually differs.
        /// </summary>
        private string _statusText = string.Empty;
        public string StatusText
        {
            get
            {
                return _statusText;
            }

            set
            {
                if (_statusText == value)
                {
                    return;
                }
                _statusText = value;
                OnPropertyChanged(StatusTextPropertyName);
            }
        }
        #endregion

        #region QSTKorrekturMeldungsTyp
        // ListQSTKorrekturMeldungsTyp
        public const string ListQSTKorrekturMeldungsTypPropertyName = "ListQSTKorrekturMeldungsTyp";
        /// <summary>
        /// Filled from the static AOLOQSTKorrekturMeldungsTyp factory during field initialization,
        /// before the constructor body runs. The list is ready when the commands are created.
        /// </summary>
        private List<AOLOQSTKorrekturMeldungsTyp> _listQSTKorrekturMeldungsTyp = AOLOQSTKorrekturMeldungsTyp.GetListQSTKorrekturMeldungsTyp();

        public List<AOLOQSTKorrekturMeldungsTyp> ListQSTKorrekturMeldungsTyp
        {
            get
            {
                return _listQSTKorrekturMeldungsTyp;
            }

            set
            {
                if (_listQSTKorrekturMeldungsTyp == value)
                {
                    return;
                }
                _listQSTKorrekturMeldungsTyp = value;
                OnPropertyChanged(ListQSTKorrekturMeldungsTypPropertyName);
            }
        }

        // QSTKorrekturMeldungsTypSelectedItem
        public const string QSTKorrekturMeldungsTypSelectedItemPropertyName = "QSTKorrekturMeldungsTypSelectedItem";
        /// <summary>
        /// There is no initial selection. It stays null until the view or code assigns an item, so
        /// the visibility switch in the setter does not run when the instance is created.
        /// </summary>
        private AOLOQSTKorrekturMeldungsTyp _qstKorrekturMeldungsTypSelectedItem;

        public AOLOQSTKorrekturMeldungsTyp QSTKorrekturMeldungsTypSelectedItem
        {
            get
            {
                return _qstKorrekturMeldungsTypSelectedItem;
            }

            set
            {
                if (_qstKorrekturMeldungsTypSelectedItem == value)
                {
                    return;
                }
                _qstKorrekturMeldungsTypSelectedItem = value;
                OnPropertyChanged(QSTKorrekturMeldungsTypSelectedItemPropertyName);
                // Any real change of the message type, including clearing it to null, marks the
                // entry as changed. Through the MDataChanged setter this also refreshes the save
                // command's enabled state. Assigning the same item again stops at the early return
                // and changes nothing.
                MDataChanged = true;

                // 10 ist Korrektur
                if (_qstKorrekturMeldungsTypSelectedItem != null)
                {
                    // Matches on the numeric ID, not on the object. When the selection is cleared
                    // to null, neither branch runs and the three sections keep their previous
                    // visibility. Example: switching from ID 10 to another ID hides all three
                    // sections.
                    if (_qstKorrekturMeldungsTypSelectedItem.ID == 10)
                    {
                        // These three sections are shown only together, so the reason fields and
                        // both tax-rate sections always appear or disappear as one group when a
                        // non-null type is chosen.
                        VisibilityQSTKorrekturGruende = Visibility.Visible;
                        VisibilityQSTSteuersatzAbgerechnet = Visibility.Visible;
                        VisibilityQSTSteuersatzNeu = Visibility.Visible;
                    }
                    else
                    {
                        VisibilityQSTKorrekturGruende = Visibility.Collapsed;
                        VisibilityQSTSteuersatzAbgerechnet = Visibility.Collapsed;
                        VisibilityQSTSteuersatzNeu = Visibility.Collapsed;

                        // Called only on the non-10 path, after the three sections are collapsed.
                        // Choosing ID 10 never calls it, so reason data entered earlier stays in
                        // place when that section is shown again.
                        InitDataKorrekturGruende();
                    }
                }
            }
        }
        #endregion

        // QSTMeldungstypText
        public const string QSTMeldungstypTextPropertyName = "QSTMeldungstypText";
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        private string _qstMeldungstypText = string.Empty;


        #endregion

        #region Mitarbeiter und die Abrechnungsperiode
        // SelectedMitarbeiter
        public const string SelectedMitarbeiterPropertyName = "SelectedMitarbeiter";
        /// <summary>
        /// Unlike the message type selection, changing the employee does not set MDataChanged.
        /// </summary>
        private AMAMOLOMitarbeiter _selectedMitarbeiter;

        public AMAMOLOMitarbeiter SelectedMitarbeiter
        {
            get
            {
                return _selectedMitarbeiter;
            }

            set
            {
                if (_selectedMitarbeiter == value)
                {
                    return;
                }
                _selectedMitarbeiter = value;
                OnPropertyChanged(SelectedMitarbeiterPropertyName);
            }
        }

        // MitarbeiterID

        public const string MitarbeiterIDPropertyName = "MitarbeiterID";
        /// <summary>
        /// A plain int, so 0 stands for "not set", unlike the nullable period IDs further down.
        /// </summary>
        private int _mitarbeiterID;

        // MitarbeiterText
        public const string MitarbeiterTextPropertyName = "MitarbeiterText";
        private string _mitarbeiterText = string.Empty;

        // SelectedAbrechnungsPeriode
        public const string SelectedAbrechnungsPeriodePropertyName = "SelectedAbrechnungsPeriode";
        /// <summary>
        /// Has no initializer, so it is null until a period is assigned.
        /// </summary>
        private AMAMOLOAbrechnungsPeriode _selectedAbrechnungsPeriode;


        // QSTAbrechnungsPeriodeJahrMonateID
        public const string QSTAbrechnungsPeriodeJahrMonatIDPropertyName = "QSTAbrechnungsPeriodeJahrMonatID";
        /// <summary>
        /// The period ID is nullable, so "no period chosen" is stored as null rather than 0.
        /// The value is nullable, so a period can stay unset. Setting it raises a change notice but
        /// does not mark the entry as changed.
        /// </summary>
        private int? _qstAbrechnungsPeriodeJahrMonatID;

        // ZuKorrigierendeAbrechnungsperiodeText
        public const string ZuKorrigierendeAbrechnungsperiodeTextPropertyName = "ZuKorrigierendeAbrechnungsperiodeText";
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        private string _zuKorrigierendeAbrechnungsperiodeText = string.Empty;

        #endregion


        #region Neue Abrechnung

        // QSTKorrekturJahr
        public const string QSTKorrekturJahrPropertyName = "QSTKorrekturJahr";
        /// <summary>
        /// Nullable, so an empty year can be told apart from 0.
        /// </summary>
        private int? _qstKorrekturJahr;

        // QSTKorrekturPeriodeID
        public const string QSTKorrekturPeriodeIDPropertyName = "QSTKorrekturPeriodeID";
        /// <summary>
        /// Nullable for the same reason as the year above. Null and 0 are different states.
        /// </summary>
        private int? _qstKorrekturPeriodeID;

        // ListQSTKorrekturTyp Liste
        public const string ListQSTKorrekturTypPropertyName = "ListQSTKorrekturTyp";
        /// <summary>
        /// Filled from the static factory during field initialization.
        /// </summary>
        private List<AOLOQSTKorrekturTyp> _listQSTKorrekturTyp = AOLOQSTKorrekturTyp.GetListQSTKorrekturTyp();

        // QSTKorrekturTypSelectedItem
        public const string QSTKorrekturTypSelectedItemPropertyName = "QSTKorrekturTypSelectedItem";
        /// <summary>
        /// Starts null, so no correction type is preselected.
        /// </summary>
        private AOLOQSTKorrekturTyp _qstKorrekturTypSelectedItem;

        // ListKanton 
        public const string ListKantonPropertyName = "ListKanton";
        /// <summary>
        /// Created empty as an ObservableCollection, so items added later appear in bound lists
        /// without replacing the collection. It is the only canton collection declared here, while
        /// there are two canton selections, one Abgerechnet and one Neu.
        /// </summary>
        private ObservableCollection<ASYMOKantone> _listKanton = new();

        // QSTAnzahlEffArbeitstageAbgerechnert
        public const string QSTAnzahlEffArbeitstageAbgerechnertPropertyName = "QSTAnzahlEffArbeitstageAbgerechnert";
        /// <summary>
        /// Nullable, so an empty count can be told apart from zero days.
        /// </summary>
        private int? _qstAnzahlEffArbeitstageAbgerechnert;


        #endregion

        #region QST Steuersatz Bestimmung
        // ListQSTSteuersatzBestimmungAbgerechnet 
        public const string ListQSTSteuersatzBestimmungAbgerechnetPropertyName = "ListQSTSteuersatzBestimmungAbgerechnet";
        /// <summary>
        /// Built by its own call to the factory with the arguments (true, true). The Neu list below
        /// comes from a separate call with the same arguments.
        /// </summary>
        private List<AOLOQSTSteuersatzBestimmungTyp> _listQSTSteuersatzBestimmungAbgerechnet = AOLOQSTSteuersatzBestimmungTyp.GetListQSTSteuersatzBestimmungTyp(true, true);

        // SelectedQSTSteuersatzBestimmungAbgerechnet
        public const string SelectedQSTSteuersatzBestimmungAbgerechnetPropertyName = "SelectedQSTSteuersatzBestimmungAbgerechnet";
        /// <summary>
        /// Starts null, so no rate-determination type is preselected on the Abgerechnet side.
        /// </summary>
        private AOLOQSTSteuersatzBestimmungTyp _selectedQSTSteuersatzBestimmungAbgerechnet;


        // QSTSteuersatzBestimmungIDAbgerechnet
        public const string QSTSteuersatzBestimmungAbgerechnetIDPropertyName = "QSTSteuersatzBestimmungAbgerechnetID";
        /// <summary>
        /// Nullable but starts at 0 instead of null, so HasValue is already true on a fresh
        /// instance.
        /// </summary>
        private int? _qstSteuersatzBestimmungAbgerechnetID = 0;

        // QSTCodeAbgerechnet
        public const string QSTCodeAbgerechnetPropertyName = "QSTCodeAbgerechnet";
        /// <summary>
        /// The three Abgerechnet code strings start empty rather than null.
        /// </summary>
        private string _qstCodeAbgerechnet = string.Empty;

        // QSTCodeVordefiniertAbgerechnet
        public const string QSTCodeVordefiniertAbgerechnetPropertyName = "QSTCodeVordefiniertAbgerechnet";
        private string _qstCodeVordefiniertAbgerechnet = string.Empty;

        // QSTOffeneKategorieAbgerechnet
        public const string QSTOffeneKategorieAbgerechnetPropertyName = "QSTOffeneKategorieAbgerechnet";
        private string _qstOffeneKategorieAbgerechnet = string.Empty;

        // Kantone Datei

        // QSTKantonCDAbgerechnet
        public const string QSTKantonCDAbgerechnetPropertyName = "QSTKantonCDAbgerechnet";
        /// <summary>
        /// Has no initializer, so it starts as null, unlike the code strings above.
        /// </summary>
        private string _qstKantonCDAbgerechnet;

        // SelectedQSTKantonAbgerechnet
        public const string SelectedQSTKantonAbgerechnetPropertyName = "SelectedQSTKantonAbgerechnet";
        /// <summary>
        /// Starts null until a canton is chosen.
        /// </summary>
        private ASYMOKantone _selectedQSTKantonAbgerechnet;

        // QSTLohnAbgerechnet
        public const string QSTLohnAbgerechnetPropertyName = "QSTLohnAbgerechnet";
        /// <summary>
        /// Amounts are decimal? and tax rates are double?. C# has no implicit conversion between
        /// the two, so combining a rate with an amount needs an explicit cast, for example
        /// (decimal)rate.
        /// </summary>
        private decimal? _qstLohnAbgerechnet;

        // QSTLohnAbgerechnetIstGleichSatzbestimmend
        public const string QSTLohnAbgerechnetIstGleichSatzbestimmendPropertyName = "QSTLohnAbgerechnetIstGleichSatzbestimmend";

        // QSTSatzbestimmenderLohnAbgerechnet
        public const string QSTSatzbestimmenderLohnAbgerechnetPropertyName = "QSTSatzbestimmenderLohnAbgerechnet";
        /// <summary>
        /// Nullable, so an empty field can be told apart from 0.
        /// </summary>
        private decimal? _qstSatzbestimmenderLohnAbgerechnet;

        // QSTSteuersatzAbgerechnetNullText
        public const string QSTSteuersatzAbgerechnetNullTextPropertyName = "QSTSteuersatzAbgerechnetNullText";
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        private string _qstSteuersatzAbgerechnetNullText = string.Empty;

        // QSTSteuersatzAbgerechnet
        public const string QSTSteuersatzAbgerechnetPropertyName = "QSTSteuersatzAbgerechnet";
        /// <summary>
        /// double? rather than decimal?, so calculations with the decimal amounts need an explicit
        /// conversion.
        /// </summary>
        private double? _qstSteuersatzAbgerechnet;

        // QSTBetragAbgerechnet
        public const string QSTBetragAbgerechnetPropertyName = "QSTBetragAbgerechnet";
        /// <summary>
        /// Nullable like the other amounts, so an empty amount differs from 0.
        /// </summary>
        private decimal? _qstBetragAbgerechnet;

        // QSTAnzahlEffArbeitstageNeu
        public const string QSTAnzahlEffArbeitstageNeuPropertyName = "QSTAnzahlEffArbeitstageNeu";
        /// <summary>
        /// Nullable, so an empty count can be told apart from zero days.
        /// </summary>
        private int? _qstAnzahlEffArbeitstageNeu;

        // --------------------------
        // ListQSTSteuersatzBestimmungNeu 
        public const string ListQSTSteuersatzBestimmungNeuPropertyName = "ListQSTSteuersatzBestimmungNeu";
        /// <summary>
        /// A separate list from the Abgerechnet one, created with the same factory arguments (true,
        /// true).
        /// </summary>
        private List<AOLOQSTSteuersatzBestimmungTyp> _listQSTSteuersatzBestimmungNeu = AOLOQSTSteuersatzBestimmungTyp.GetListQSTSteuersatzBestimmungTyp(true, true);
        // SelectedQSTSteuersatzBestimmungNeu
        public const string SelectedQSTSteuersatzBestimmungNeuPropertyName = "SelectedQSTSteuersatzBestimmungNeu";
        private AOLOQSTSteuersatzBestimmungTyp _selectedQSTSteuersatzBestimmungNeu;


        // QSTSteuersatzBestimmungNeuID
        public const string QSTSteuersatzBestimmungNeuIDPropertyName = "QSTSteuersatzBestimmungNeuID";
        /// <summary>
        /// Like the Abgerechnet ID, it starts at 0 rather than null, so HasValue is true on a fresh
        /// instance.
        /// </summary>
        private int? _qstSteuersatzBestimmungNeuID = 0;

        // QSTCodeNeu
        public const string QSTCodeNeuPropertyName = "QSTCodeNeu";
        private string _qstCodeNeu = string.Empty;

        // QSTCodeVordefiniertNeu
        public const string QSTCodeVordefiniertNeuPropertyName = "QSTCodeVordefiniertNeu";
        private string _qstCodeVordefiniertNeu = string.Empty;

        // QSTOffeneKategorieNeu
        public const string QSTOffeneKategorieNeuPropertyName = "QSTOffeneKategorieNeu";
        private string _qstOffeneKategorieNeu = string.Empty;

        // QSTKantonCDNeu
        public const string QSTKantonCDNeuPropertyName = "QSTKantonCDNeu";
        /// <summary>
        /// Starts as null, unlike the Neu code strings, which start empty.
        /// </summary>
        private string _qstKantonCDNeu;

        // SelectedQSTKantonNeu
        public const string SelectedQSTKantonNeuPropertyName = "SelectedQSTKantonNeu";
        private ASYMOKantone _selectedQSTKantonNeu;

        // QSTLohnNeu
        public const string QSTLohnNeuPropertyName = "QSTLohnNeu";
        private decimal? _qstLohnNeu;

        // QSTLohnNeuIstGleichSatzbestimmend
        public const string QSTLohnNeuIstGleichSatzbestimmendPropertyName = "QSTLohnNeuIstGleichSatzbestimmend";
        /// <summary>
        /// bool? allows a third, unset state besides true and false. It starts null.
        /// </summary>
        private bool? _qstLohnNeuIstGleichSatzbestimmend;

        // QSTSatzbestimmenderLohnNeu
        public const string QSTSatzbestimmenderLohnNeuPropertyName = "QSTSatzbestimmenderLohnNeu";
        /// <summary>
        /// Nullable, so an empty field can be told apart from 0.
        /// </summary>
        private decimal? _qstSatzbestimmenderLohnNeu;

        // QSTSteuersatzNeu
        public const string QSTSteuersatzNeuPropertyName = "QSTSteuersatzNeu";
        /// <summary>
        /// double?, matching the Abgerechnet rate.
        /// </summary>
        private double? _qstSteuersatzNeu;

        // QSTBetragNeu
        public const string QSTBetragNeuPropertyName = "QSTBetragNeu";
        /// <summary>
        /// Nullable decimal, matching the Abgerechnet amount.
        /// </summary>
        private decimal? _qstBetragNeu;


        // Differenzen berechnen
        // QSTLohnDifferenz
        public const string QSTLohnDifferenzPropertyName = "QSTLohnDifferenz";
        /// <summary>
        /// The differences are held as strings, not numbers, so arithmetic on them needs parsing
        /// first. This one starts empty.
        /// </summary>
        private string _qstLohnDifferenz = string.Empty;

        // QSTSatzbestimmenderLohnDifferenz
        public const string QSTSatzbestimmenderLohnDifferenzPropertyName = "QSTSatzbestimmenderLohnDifferenz";
        /// <summary>
        /// Starts empty, like the wage difference.
        /// </summary>
        private string _qstSatzbestimmenderLohnDifferenz = string.Empty;

        // QSTBetragDifferenz
        public const string QSTBetragDifferenzPropertyName = "QSTBetragDifferenz";
        /// <summary>
        /// Has no initializer, so it starts as null, unlike the other two difference strings.
        /// </summary>
        private string _qstBetragDifferenz;
        #endregion

        #region Korrektur Gründe
        // ListEintrittsGrund 
        public const string ListEintrittsGrundPropertyName = "ListEintrittsGrund";
        /// <summary>
        /// Both reason lists are filled from static factories during field initialization.
        /// </summary>
        private List<AOLOQSTEMAEintrittsGrund> _listEintrittsGrund = AOLOQSTEMAEintrittsGrund.GetListQSTEMAEintrittsGrund();

        // ListAustrittsGrund 
        public const string ListAustrittsGrundPropertyName = "ListAustrittsGrund";
        private List<AOLOQSTEMAAustrittsGrund> _listAustrittsGrund = AOLOQSTEMAAustrittsGrund.GetListQSTEMAAustrittsGrund();

        // QSTGrundEintritt
        public const string QSTGrundEintrittPropertyName = "QSTGrundEintritt";
        /// <summary>
        /// Each correction reason is a bool flag plus a DateTime? valid-from date. The nullable
        /// date lets a reason be present with no date. All flags start false and all dates start
        /// null.
        /// </summary>
        private bool _qstGrundEintritt;

        // QSTGrundEintrittsTypID
        public const string QSTGrundEintrittTypIDPropertyName = "QSTGrundEintrittTypID";
        /// <summary>
        /// The ID and the selected entry object are separate fields. Nothing here keeps them in
        /// step.
        /// </summary>
        private int? _qstGrundEintrittTypID;

        // QSTSelectedGrundEintrittTyp
        public const string QSTSelectedGrundEintrittTypPropertyName = "QSTSelectedGrundEintrittTyp";
        private AOLOQSTEMAEintrittsGrund _qstSelectedGrundEintrittTyp;

        // Gültig von QSTGrundEintrittGueltigAb
        public const string QSTGrundEintrittGueltigAbPropertyName = "QSTGrundEintrittGueltigAb";
        private DateTime? _qstGrundEintrittGueltigAb;

        // QSTGrundAustritt
        public const string QSTGrundAustrittPropertyName = "QSTGrundAustritt";
        private bool _qstGrundAustritt;

        // QSTGrundAustrittTypID
        public const string QSTGrundAustrittTypIDPropertyName = "QSTGrundAustrittTypID";
        /// <summary>
        /// As with entry, the ID and the selected exit reason are stored separately.
        /// </summary>
        private int? _qstGrundAustrittTypID;

        // QSTSelectedGrundAustrittTyp
        public const string QSTSelectedGrundAustrittTypPropertyName = "QSTSelectedGrundAustrittTyp";
        private AOLOQSTEMAAustrittsGrund _qstSelectedGrundAustrittTyp;

        // Gültig von QSTGrundAustrittGueltigAb
        public const string QSTGrundAustrittGueltigAbPropertyName = "QSTGrundAustrittGueltigAb";
        private DateTime? _qstGrundAustrittGueltigAb;

        // QSTGrundZivilstand
        public const string QSTGrundZivilstandPropertyName = "QSTGrundZivilstand";
        private bool _qstGrundZivilstand;

        // Gültig von QSTGrundZivilstandGueltigAb
        public const string QSTGrundZivilstandGueltigAbPropertyName = "QSTGrundZivilstandGueltigAb";
        private DateTime? _qstGrundZivilstandGueltigAb;

        // QSTGrundArbeitPartner
        public const string QSTGrundArbeitPartnerPropertyName = "QSTGrundArbeitPartner";
        private bool _qstGrundArbeitPartner;

        // Gültig von QSTGrundArbeitPartnerGueltigAb
        public const string QSTGrundArbeitPartnerGueltigAbPropertyName = "QSTGrundArbeitPartnerGueltigAb";
        private DateTime? _qstGrundArbeitPartnerGueltigAb;

        // QSTGrundArbeitPartnerItalien
        public const string QSTGrundArbeitPartnerItalienPropertyName = "QSTGrundArbeitPartnerItalien";
        private bool _qstGrundArbeitPartnerItalien;

        // Gültig von QSTGrundArbeitPartnerItalienGueltigAb
        public const string QSTGrundArbeitPartnerItalienGueltigAbPropertyName = "QSTGrundArbeitPartnerItalienGueltigAb";
        private DateTime? _qstGrundArbeitPartnerItalienGueltigAb;

        // QSTGrundNebenerwerb
        public const string QSTGrundNebenerwerbPropertyName = "QSTGrundNebenerwerb";
        private bool _qstGrundNebenerwerb;

        // Gültig von QSTGrundNebenerwerbGueltigAb
        public const string QSTGrundNebenerwerbGueltigAbPropertyName = "QSTGrundNebenerwerbGueltigAb";
        private DateTime? _qstGrundNebenerwerbGueltigAb;

        // QSTGrundWohnadrresse
        public const string QSTGrundWohnadressePropertyName = "QSTGrundWohnadresse";
        private bool _qstGrundWohnadresse;

        // Gültig von ASTGrundWohnadresseGueltigAb
        public const string QSTGrundWohnadresseGueltigAbPropertyName = "QSTGrundWohnadresseGueltigAb";
        /// <summary>
        /// The backing field for the Wohnadresse date uses an ast prefix, so a search for
        /// _qstGrundWohnadresse finds only the flag above.
        /// </summary>
        private DateTime? _astGrundWohnadresseGueltigAb;

        // QSTGrundKinderabzug
        public const string QSTGrundKinderabzugPropertyName = "QSTGrundKinderabzug";
        private bool _qstGrundKinderabzug;

        // Gültig von QSTGrundKinderabzugGueltigAb
        public const string QSTGrundKinderabzugGueltigAbPropertyName = "QSTGrundKinderabzugGueltigAb";
        private DateTime? _qstGrundKinderabzugGueltigAb;

        // QSTGrundKirchensteuer
        public const string QSTGrundKirchensteuerPropertyName = "QSTGrundKirchensteuer";
        private bool _qstGrundKirchensteuer;

        // Gültig von QSTGrundKirchensteuerGueltigAb
        public const string QSTGrundKirchensteuerGueltigAbPropertyName = "QSTGrundKirchensteuerGueltigAb";
        private DateTime? _qstGrundKirchensteuerGueltigAb;

        // QSTGrundBeschaeftigungsGrad
        public const string QSTGrundBeschaeftigungsGradPropertyName = "QSTGrundBeschaeftigungsGrad";
        private bool _qstGrundBeschaeftigungsGrad;

        // Gültig von QSTGrundBeschaeftigungsGradGueltigAb
        public const string QSTGrundBeschaeftigungsGradGueltigAbPropertyName = "QSTGrundBeschaeftigungsGradGueltigAb";
        private DateTime? _qstGrundBeschaeftigungsGradGueltigAb;

        // QSTGrundAndere
        public const string QSTGrundAnderePropertyName = "QSTGrundAndere";
        private bool _qstGrundAndere;

        // Gültig von QSTGrundAndereGueltigAb
        public const string QSTGrundAndereGueltigAbPropertyName = "QSTGrundAndereGueltigAb";
        private DateTime? _qstGrundAndereGueltigAb;
        #endregion

        #region Visibilitys für Steuerungen
        // VisibilityWarnungIcon
        public const string VisibilityWarnungIconPropertyName = "VisibilityWarnungIcon";
        /// <summary>
        /// Every visibility field starts Collapsed, and Collapsed takes no layout space. A fresh
        /// instance therefore shows none of these parts until code sets them Visible.
        /// </summary>
        private Visibility _visibilityWarnungIcon = Visibility.Collapsed;
        // VisibilityWerteAktualisierenButton
        public const string VisibilityWerteAktualisierenButtonPropertyName = "VisibilityWerteAktualisierenButton";
        /// <summary>
        /// Starts Collapsed like the warning icon.
        /// </summary>
        private Visibility _visibilityWerteAktualisierenButton = Visibility.Collapsed;

        // VisibilityQSTKorrekturGruende
        public const string VisibilityQSTKorrekturGruendePropertyName = "VisibilityQSTKorrekturGruende";
        /// <summary>
        /// Switched together with the two tax-rate sections by the message-type setter: Visible for
        /// ID 10, Collapsed for any other non-null type.
        /// </summary>
        private Visibility _visibilityQSTKorrekturGruende = Visibility.Collapsed;

        // VisibilityQSTSatzbestimmenderLohnLabel
        public const string VisibilityQSTSatzbestimmenderLohnLabelPropertyName = "VisibilityQSTSatzbestimmenderLohnLabel";
        private Visibility _visibilityQSTSatzbestimmenderLohnLabel = Visibility.Collapsed;

        // VisibilityQSTSatzbestimmenderLohnAbgerechnet
        public const string VisibilityQSTSatzbestimmenderLohnAbgerechnetPropertyName = "VisibilityQSTSatzbestimmenderLohnAbgerechnet";
        private Visibility _visibilityQSTSatzbestimmenderLohnAbgerechnet = Visibility.Collapsed;

        // VisibilityQSTSatzbestimmenderLohnNeu
        public const string VisibilityQSTSatzbestimmenderLohnNeuPropertyName = "VisibilityQSTSatzbestimmenderLohnNeu";
        private Visibility _visibilityQSTSatzbestimmenderLohnNeu = Visibility.Collapsed;

        // VisibilityQSTSteuersatz
        public const string VisibilityQSTSteuersatzPropertyName = "VisibilityQSTSteuersatz";
        private Visibility _visibilityQSTSteuersatz = Visibility.Collapsed;

        // VisibilityQSTSteuersatzAbgerechnet
        public const string VisibilityQSTSteuersatzAbgerechnetPropertyName = "VisibilityQSTSteuersatzAbgerechnet";
        /// <summary>
        /// Shown for ID 10 and collapsed for other non-null types, in step with the reason section.
        /// </summary>
        private Visibility _visibilityQSTSteuersatzAbgerechnet = Visibility.Collapsed;

        // VisibilityQSTSteuersatzNeu
        public const string VisibilityQSTSteuersatzNeuPropertyName = "VisibilityQSTSteuersatzNeu";
        /// <summary>
        /// Shown for ID 10 and collapsed for other non-null types, in step with the reason section.
        /// </summary>
        private Visibility _visibilityQSTSteuersatzNeu = Visibility.Collapsed;

        // VisibilityQSTBetragAbgerechnet
        public const string VisibilityQSTBetragAbgerechnetPropertyName = "VisibilityQSTBetragAbgerechnet";
        private Visibility _visibilityQSTBetragAbgerechnet = Visibility.Collapsed;

        // VisibilityQSTBetragNeu
        public const string VisibilityQSTBetragNeuPropertyName = "VisibilityQSTBetragNeu";
        private Visibility _visibilityQSTBetragNeu = Visibility.Collapsed;

        // VisibilityQSTCodeAbgerechnet
        public const string VisibilityQSTCodeAbgerechnetPropertyName = "VisibilityQSTCodeAbgerechnet";
        private Visibility _visibilityQSTCodeAbgerechnet = Visibility.Collapsed;

        // VisibilityQSTCodeVordefiniertAbgerechnet
        public const string VisibilityQSTCodeVordefiniertAbgerechnetPropertyName = "VisibilityQSTCodeVordefiniertAbgerechnet";
        private Visibility _visibilityQSTCodeVordefiniertAbgerechnet = Visibility.Collapsed;

        // VisibilityQSTOffeneKategorieAbgerechnet
        public const string VisibilityQSTOffeneKategorieAbgerechnetPropertyName = "VisibilityQSTOffeneKategorieAbgerechnet";
        private Visibility _visibilityQSTOffeneKategorieAbgerechnet = Visibility.Collapsed;

        // VisibilityQSTLohnAbgerechnet
        public const string VisibilityQSTLohnAbgerechnetPropertyName = "VisibilityQSTLohnAbgerechnet";
        private Visibility _visibilityQSTLohnAbgerechnet = Visibility.Collapsed;

        // VisibilityQSTLohnNeu
        public const string VisibilityQSTLohnNeuPropertyName = "VisibilityQSTLohnNeu";
        private Visibility _visibilityQSTLohnNeu = Visibility.Collapsed;

        // VisibilityQSTLohnAbgerechnetGleichSatzbestimmend
        public const string VisibilityQSTLohnAbgerechnetGleichSatzbestimmendPropertyName = "VisibilityQSTLohnAbgerechnetGleichSatzbestimmend";
        private Visibility _visibilityQSTLohnAbgerechnetGleichSatzbestimmend = Visibility.Collapsed;

        // VisibilityQSTKantonAbgerechnet
        public const string VisibilityQSTKantonAbgerechnetPropertyName = "VisibilityQSTKantonAbgerechnet";
        private Visibility _visibilityQSTKantonAbgerechnet = Visibility.Collapsed;

        // VisibilityQSTCodeNeu
        public const string VisibilityQSTCodeNeuPropertyName = "VisibilityQSTCodeNeu";
        private Visibility _visibilityQSTCodeNeu = Visibility.Collapsed;

        // VisibilityQSTCodeVordefiniertNeu
        public const string VisibilityQSTCodeVordefiniertNeuPropertyName = "VisibilityQSTCodeVordefiniertNeu";
        private Visibility _visibilityQSTCodeVordefiniertNeu = Visibility.Collapsed;

        // VisibilityQSTOffeneKategorieNeu
        public const string VisibilityQSTOffeneKategorieNeuPropertyName = "VisibilityQSTOffeneKategorieNeu";
        private Visibility _visibilityQSTOffeneKategorieNeu = Visibility.Collapsed;

        // VisibilityQSTLohnNeuGleichSatzbestimmend
        public const string VisibilityQSTLohnNeuGleichSatzbestimmendPropertyName = "VisibilityQSTLohnNeuGleichSatzbestimmend";
        private Visibility _visibilityQSTLohnNeuGleichSatzbestimmend = Visibility.Collapsed;

        // VisibilityQSTKantonNeu
        public const string VisibilityQSTKantonNeuPropertyName = "VisibilityQSTKantonNeu";
        private Visibility _visibilityQSTKantonNeu = Visibility.Collapsed;
        #endregion


        #region Verfügbarkeiten für die Properties
        // IsEnabledDatenAusLohnabrechnung
        public const string IsEnabledDatenAusLohnabrechnungPropertyName = "IsEnabledDatenAusLohnabrechnung";
        /// <summary>
        /// Every IsEnabled flag defaults to false, so the bound inputs start disabled until code
        /// enables them.
        /// </summary>
        private bool _isEnabledDatenAusLohnabrechnung;
        // IsEnabledQSTLohnAbgerechnet
        public const string IsEnabledQSTLohnAbgerechnetPropertyName = "IsEnabledQSTLohnAbgerechnet";
        private bool _isEnabledQSTLohnAbgerechnet;
        // IsEnabledQSTLohnAbgerechnetGleichSatzbestimmend
        public const string IsEnabledQSTLohnAbgerechnetGleichSatzbestimmendPropertyName = "IsEnabledQSTLohnAbgerechnetGleichSatzbestimmend";
        private bool _isEnabledQSTLohnAbgerechnetGleichSatzbestimmend;
        // IsEnabledQSTSatzbestimmenderLohnAbgerechnet
        public const string IsEnabledQSTSatzbestimmenderLohnAbgerechnetPropertyName = "IsEnabledQSTSatzbestimmenderLohnAbgerechnet";
        private bool _isEnabledQSTSatzbestimmenderLohnAbgerechnet;
        // IsEnabledQSTSteuersatzAbgerechnet
        public const string IsEnabledQSTSteuersatzAbgerechnetPropertyName = "IsEnabledQSTSteuersatzAbgerechnet";
        private bool _isEnabledQSTSteuersatzAbgerechnet;
        // IsEnabledQSTAbzugAbgerechnet
        public const string IsEnabledQSTAbzugAbgerechnetPropertyName = "IsEnabledQSTAbzugAbgerechnet";
        private bool _isEnabledQSTAbzugAbgerechnet;
        // IsEnabledQSTLohnNeuGleichSatzbestimmend
        public const string IsEnabledQSTLohnNeuGleichSatzbestimmendPropertyName = "IsEnabledQSTLohnNeuGleichSatzbestimmend";
        private bool _isEnabledQSTLohnNeuGleichSatzbestimmend;
        // IsEnabledQSTSatzbestimmenderLohnNeu
        public const string IsEnabledQSTSatzbestimmenderLohnNeuPropertyName = "IsEnabledQSTSatzbestimmenderLohnNeu";
        private bool _isEnabledQSTSatzbestimmenderLohnNeu;
        // IsEnabledQSTSteuersatzNeu
        public const string IsEnabledQSTSteuersatzNeuPropertyName = "IsEnabledQSTSteuersatzNeu";
        private bool _isEnabledQSTSteuersatzNeu;
        // IsEnabledQSTAbzugNeu
        public const string IsEnabledQSTAbzugNeuPropertyName = "IsEnabledQSTAbzugNeu";
        private bool _isEnabledQSTAbzugNeu;
        #endregion


        #region Validierung

        // AllPropertiesValid
        public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
        /// <summary>
        /// Defaults to false, so the form counts as not valid until validation sets it.
        /// </summary>
        private bool _allPropertiesValid;


        // NullText is used in the binding to set the Text of the validationRule NotNullOrEmptyRule
        public const string NullTextPropertyName = "NullText";
        /// <summary>
        /// Read from the resource class once per instance, when the field is initialized.
        /// </summary>
        private string _nullText = AOResource.TXT_Pflichtfeld;
        #endregion

        #endregion

        #region Contructor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public UCQuellensteuerKorrekturDetailViewModel()
        {
            // The commands are created first because the MDataChanged setter calls
            // SpeichernCommand. LoadedCommand and AbbruchCommand get no CanExecute delegate, so
            // they are always executable.
            LoadedCommand = new RelayCommand(OnLoaded);
            // The toolkit asks WerteAktualisierenCanExecute when the command is bound and again
            // only after NotifyCanExecuteChanged is called on this command.
            WerteAktualisierenCommand = new RelayCommand(WerteAktualisierenExecute, WerteAktualisierenCanExecute);
            // The enabled state is checked again each time MDataChanged actually changes.
            SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
            AbbruchCommand = new RelayCommand(AbbruchExecute);

            #region Eigenschaften initalisieren
            // Allocated before InitValidateDictonary is called, so that call finds a dictionary
            // that is not null.
            ValidProperties = new Dictionary<string, bool>();
            #endregion

            // Runs last, after the commands and the dictionary exist.
            InitValidateDictonary();
        }
        #endregion

        #region Commands
        /// <summary>
        /// The setters are private, so each command object is fixed after construction and bindings
        /// never need to read these properties again.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand WerteAktualisierenCommand { get; private set; }
        public RelayCommand SpeichernCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }
        #endregion
    }
}
