using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using GalneLor.Datenbank;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using DevExpress.Xpf.Core;
using System.Linq;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Wizard page for the QST part of the monthly message; it derives from the wizard base page,
    /// which supplies Header, CanNext and CanBack, and reports validation through IDataErrorInfo so
    /// bound editors can show per-field errors.
    /// </summary>
    public class UCELMMonatsmeldungEMAQSTViewModel : WizardSeiteBase1, IDataErrorInfo
    {
        #region << Constructors >>
        /// <summary>
        /// Wires the two view commands and starts with an empty validation map, so
        /// AllPropertiesValid depends only on property names that the view has actually queried
        /// through the indexer.
        /// </summary>
        public UCELMMonatsmeldungEMAQSTViewModel() : base()
        {
            // Loaded runs OnLoaded each time the view loads, which refreshes the header and asks
            // the view to focus the first grid row.
            LoadedCommand = new RelayCommand(OnLoaded);
            // The grid raises this before a layout refresh or row change; BeforeRowChangedExecute
            // cancels it while any queried field is invalid, which keeps the user on the row that
            // holds the error.
            GridBeforeLayoutRefreshCommand = new RelayCommand<CancelRoutedEventArgs>(BeforeRowChangedExecute);
            ValidProperties = new Dictionary<string, bool>();
            // Clears the dictionary that was just created; at this point it only guarantees the
            // map is empty before the first validation.
            InitValidateDictonary();
        }
        #endregion

        #region << Overrides >>
        /// <summary>
        /// Owning wizard; its meldungsart page provides the selected billing period, its recipient
        /// page provides the list of cantons marked for transmission, and it supplies the shared
        /// header text. Most loading steps check it for null before use.
        /// </summary>
        public WIElektronischeMeldungErstellenViewModel ParentViewModel { get; set; }

        /// <summary>
        /// True while the page must read its employees again (first visit, or the recipients changed).
        /// </summary>
        public bool MDatenNeuLesen = true;

        /// <summary>
        /// Text the wizard shows for this page, taken from the resource file.
        /// </summary>
        public override string Description
        {
            get
            {
                return AOResource.TXT_Wizard_ELMErstellen_EMAQST;
            }
        }

        #endregion

        #region << Commands >>

        /// <summary>
        /// Bound to the view's Loaded event; private set keeps the command instance fixed after
        /// construction.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }
        /// <summary>
        /// Receives the grid's CancelRoutedEventArgs so the view model can veto the change by
        /// setting Cancel.
        /// </summary>
        public RelayCommand<CancelRoutedEventArgs> GridBeforeLayoutRefreshCommand { get; private set; }

        #endregion

        #region <<ViewProperties>>
        /// <summary>
        /// The <see cref="EnterKeyTraversal" /> property's name.
        /// </summary>
        public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";
        /// <summary>
        /// Starts from the user's global keyboard setting, so Enter moves focus like Tab when that
        /// option is active; the view can still change it through the property.
        /// </summary>
        private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
        /// <summary>
        /// Sets and gets the EnterKeyTraversal property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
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
        /// <summary>
        /// The <see cref="ListELMQST" /> property's name.
        /// </summary>
        public const string ListELMQSTPropertyName = "ListELMQST";
        /// <summary>
        /// Rows shown in the grid; null until the first load, then reused and cleared on later
        /// loads instead of being replaced, so existing bindings keep the same collection.
        /// </summary>
        private ObservableCollection<AALStrukTransELMQST> _listELMQST = null;
        /// <summary>
        /// Sets and gets the ListELMQST property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public ObservableCollection<AALStrukTransELMQST> ListELMQST
        {
            get
            {
                return _listELMQST;
            }

            set
            {
                if (_listELMQST == value)
                {
                    return;
                }

                _listELMQST = value;
                OnPropertyChanged(ListELMQSTPropertyName);
            }
        }
        /// <summary>
        /// The <see cref="AktuelleELMQST" /> property's name.
        /// </summary>
        public const string AktuelleELMQSTPropertyName = "AktuelleELMQST";
        /// <summary>
        /// Row the user has selected; all reason setters below write into this row's
        /// MitarbeiterQST, and they do nothing while it or its MitarbeiterQST is null.
        /// </summary>
        private AALStrukTransELMQST _aktuelleELMQST = null;
        /// <summary>
        /// Sets and gets the AktuelleELMQST property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public AALStrukTransELMQST AktuelleELMQST
        {
            get
            {
                return _aktuelleELMQST;
            }

            set
            {
                if (_aktuelleELMQST == value)
                {
                    return;
                }

                // The field is assigned before SetEMAGrundFelder runs, so the write-backs made by
                // the reason setters during that call land in the newly selected row, not the
                // previous one.
                _aktuelleELMQST = value;
                OnPropertyChanged(AktuelleELMQSTPropertyName);

                // Reloads every checkbox, date, label, list and panel visibility from the new row;
                // passing null hides all reason panels.
                SetEMAGrundFelder(AktuelleELMQST);
            }
        }
        /// <summary>
        /// The <see cref="ListEintrittsGrund" /> property's name.
        /// </summary>
        public const string ListEintrittsGrundPropertyName = "ListEintrittsGrund";
        /// <summary>
        /// Initial entry-reason list is the variant without canton change; SetEMAGrundFelder swaps
        /// it per row category, and other categories keep whatever list the previous row left.
        /// </summary>
        private List<AOLOQSTEMAEintrittsGrund> _listEintrittsGrund = AOLOQSTEMAEintrittsGrund.GetListQSTEMAEintrittsGrundOhneKantonswechsel();
        /// <summary>
        /// Sets and gets the ListEintrittsGrund property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public List<AOLOQSTEMAEintrittsGrund> ListEintrittsGrund
        {
            get
            {
                return _listEintrittsGrund;
            }

            set
            {
                if (_listEintrittsGrund == value)
                {
                    return;
                }

                _listEintrittsGrund = value;
                OnPropertyChanged(ListEintrittsGrundPropertyName);
            }
        }
        /// <summary>
        /// The <see cref="ListAustrittsGrund" /> property's name.
        /// </summary>
        public const string ListAustrittsGrundPropertyName = "ListAustrittsGrund";
        /// <summary>
        /// Same rule as the entry list: starts without canton change and is replaced only for the
        /// Austritt and canton-change branches of SetEMAGrundFelder.
        /// </summary>
        private List<AOLOQSTEMAAustrittsGrund> _listAustrittsGrund = AOLOQSTEMAAustrittsGrund.GetListQSTEMAAustrittsGrundOhneKantonswechsel();
        /// <summary>
        /// Sets and gets the ListAustrittsGrund property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public List<AOLOQSTEMAAustrittsGrund> ListAustrittsGrund
        {
            get
            {
                return _listAustrittsGrund;
            }

            set
            {
                if (_listAustrittsGrund == value)
                {
                    return;
                }

                _listAustrittsGrund = value;
                OnPropertyChanged(ListAustrittsGrundPropertyName);
            }
        }
        /// <summary>
        /// The <see cref="ValidateELMQSTMinEinMitarbeiterAktiv" /> property's name.
        /// </summary>
        public const string ValidateELMQSTMinEinMitarbeiterAktivPropertyName = "ValidateELMQSTMinEinMitarbeiterAktiv";
        /// <summary>
        /// Nullable, so the page starts in an undecided state until something assigns true or
        /// false.
        /// </summary>
        private bool? _validateELMqstMinEinMitarbeiterAktiv = null;
        public bool? ValidateELMQSTMinEinMitarbeiterAktiv
        {
            get
            {
                return _validateELMqstMinEinMitarbeiterAktiv;
            }
            set
            {
                if (_validateELMqstMinEinMitarbeiterAktiv == value)
                {
                    return;
                }
                _validateELMqstMinEinMitarbeiterAktiv = value;
                OnPropertyChanged(ValidateELMQSTMinEinMitarbeiterAktivPropertyName);

                // Only an explicit true enables Next; both false and null disable it. The
                // validation indexer also writes CanNext, so whichever runs last decides the
                // button state.
                if (_validateELMqstMinEinMitarbeiterAktiv == true)
                {
                    CanNext = true;
                }
                else
                {
                    CanNext = false;
                }
            }
        }
        /// <summary>
        /// The <see cref="VisibilityQSTEMAGruende" /> property's name.
        /// </summary>
        public const string VisibilityQSTEMAGruendePropertyName = "VisibilityQSTEMAGruende";
        /// <summary>
        /// Outer reason group; hidden until a load produces at least one row or a row with a QST
        /// record is selected.
        /// </summary>
        private Visibility _visibilityQSTEMAGruende = Visibility.Hidden;
        /// <summary>
        /// Sets and gets the VisibilityQSTEMAGruende property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public Visibility VisibilityQSTEMAGruende
        {
            get
            {
                return _visibilityQSTEMAGruende;
            }

            set
            {
                if (_visibilityQSTEMAGruende == value)
                {
                    return;
                }
                _visibilityQSTEMAGruende = value;
                OnPropertyChanged(VisibilityQSTEMAGruendePropertyName);
            }
        }
        /// <summary>
        /// The <see cref="VisibilityQSTEMAGruendeMutation" /> property's name.
        /// </summary>
        public const string VisibilityQSTEMAGruendeMutationPropertyName = "VisibilityQSTEMAGruendeMutation";
        /// <summary>
        /// Mutation checkbox panel; SetEMAGrundFelder shows it only for categories 200 and 400.
        /// </summary>
        private Visibility _visibilityQSTEMAGruendeMutation = Visibility.Hidden;
        /// <summary>
        /// Sets and gets the VisibilityQSTEMAGruendeMutation property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public Visibility VisibilityQSTEMAGruendeMutation
        {
            get
            {
                return _visibilityQSTEMAGruendeMutation;
            }

            set
            {
                if (_visibilityQSTEMAGruendeMutation == value)
                {
                    return;
                }
                _visibilityQSTEMAGruendeMutation = value;
                OnPropertyChanged(VisibilityQSTEMAGruendeMutationPropertyName);
            }
        }

        public const string VisibilityQSTEMAGruendeEinAustrittPropertyName = "VisibilityQSTEMAGruendeEinAustritt";
        /// <summary>
        /// Combined entry/exit area; shown for category 100, 300, and for the canton-change case of
        /// 200/400.
        /// </summary>
        private Visibility _visibilityQSTEMAGruendeEinAustritt = Visibility.Hidden;
        /// <summary>
        /// Sets and gets the VisibilityQSTEMAGruendeEinAustritt property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public Visibility VisibilityQSTEMAGruendeEinAustritt
        {
            get
            {
                return _visibilityQSTEMAGruendeEinAustritt;
            }

            set
            {
                if (_visibilityQSTEMAGruendeEinAustritt == value)
                {
                    return;
                }
                _visibilityQSTEMAGruendeEinAustritt = value;
                OnPropertyChanged(VisibilityQSTEMAGruendeEinAustrittPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="VisibilityQSTEMAGruendeEintritt" /> property's name.
        /// </summary>
        public const string VisibilityQSTEMAGruendeEintrittPropertyName = "VisibilityQSTEMAGruendeEintritt";
        /// <summary>
        /// Entry-reason part of the combined area; shown for category 100 and for canton changes.
        /// </summary>
        private Visibility _visibilityQSTEMAGruendeEintritt = Visibility.Hidden;
        /// <summary>
        /// Sets and gets the VisibilityQSTEMAGruendeEintritt property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public Visibility VisibilityQSTEMAGruendeEintritt
        {
            get
            {
                return _visibilityQSTEMAGruendeEintritt;
            }

            set
            {
                if (_visibilityQSTEMAGruendeEintritt == value)
                {
                    return;
                }
                _visibilityQSTEMAGruendeEintritt = value;
                OnPropertyChanged(VisibilityQSTEMAGruendeEintrittPropertyName);
            }
        }
        /// <summary>
        /// The <see cref="VisibilityQSTEMAGruendeAustritt" /> property's name.
        /// </summary>
        public const string VisibilityQSTEMAGruendeAustrittPropertyName = "VisibilityQSTEMAGruendeAustritt";
        /// <summary>
        /// Exit-reason part of the combined area; shown for category 300 and for canton changes.
        /// </summary>
        private Visibility _visibilityQSTEMAGruendeAustritt = Visibility.Hidden;
        /// <summary>
        /// Sets and gets the VisibilityQSTEMAGruendeAustritt property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public Visibility VisibilityQSTEMAGruendeAustritt
        {
            get
            {
                return _visibilityQSTEMAGruendeAustritt;
            }

            set
            {
                if (_visibilityQSTEMAGruendeAustritt == value)
                {
                    return;
                }
                _visibilityQSTEMAGruendeAustritt = value;
                OnPropertyChanged(VisibilityQSTEMAGruendeAustrittPropertyName);
            }
        }
        /// <summary>
        /// The <see cref="GroupBoxTitelEMAGruende" /> property's name.
        /// </summary>
        public const string GroupBoxTitelEMAGruendePropertyName = "GroupBoxTitelEMAGruende";
        /// <summary>
        /// Group title; reset to the general EMA title on each row selection and then replaced by
        /// the entry, mutation or exit title according to the row category.
        /// </summary>
        private string _groupBoxTitelEMAGruende = AOResource.TXT_EMA_Gruende;
        /// <summary>
        /// Sets and gets the GroupBoxTitelEMAGruende property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string GroupBoxTitelEMAGruende
        {
            get
            {
                return _groupBoxTitelEMAGruende;
            }

            set
            {
                if (_groupBoxTitelEMAGruende == value)
                {
                    return;
                }
                _groupBoxTitelEMAGruende = value;
                OnPropertyChanged(GroupBoxTitelEMAGruendePropertyName);
            }
        }
        /// <summary>
        /// The <see cref="MinWitdthEinAustritt" /> property's name.
        /// </summary>
        public const string MinWitdthEinAustrittPropertyName = "MinWitdthEinAustritt";
        /// <summary>
        /// Minimum label width for the entry/exit labels; 0 normally, 80 only in the canton-change
        /// layout, where the labels carry the canton codes.
        /// </summary>
        private double _minWitdthEinAustritt = 0;
        /// <summary>
        /// Sets and gets the MinWitdthEinAustritt property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public double MinWitdthEinAustritt
        {
            get
            {
                return _minWitdthEinAustritt;
            }

            set
            {
                if (_minWitdthEinAustritt == value)
                {
                    return;
                }
                _minWitdthEinAustritt = value;
                OnPropertyChanged(MinWitdthEinAustrittPropertyName);
            }
        }
        /// <summary>
        /// The <see cref="LabelEintrittText" /> property's name.
        /// </summary>
        public const string LabelEintrittTextPropertyName = "LabelEintrittText";
        /// <summary>
        /// Label beside the entry reason; empty except in the canton-change layout, where it reads
        /// the entry text followed by the new canton code.
        /// </summary>
        private string _labelEintrittText = string.Empty;
        /// <summary>
        /// Sets and gets the LabelEintrittText property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string LabelEintrittText
        {
            get
            {
                return _labelEintrittText;
            }

            set
            {
                if (_labelEintrittText == value)
                {
                    return;
                }
                _labelEintrittText = value;
                OnPropertyChanged(LabelEintrittTextPropertyName);
            }
        }
        /// <summary>
        /// The <see cref="QSTGrundEintritt" /> property's name.
        /// </summary>
        public const string QSTGrundEintrittPropertyName = "QSTGrundEintritt";
        /// <summary>
        /// Checkbox that marks the entry reason for reporting; its setter keeps the row's
        /// MitarbeiterQST in step.
        /// </summary>
        private bool _qstGrundEintritt = false;
        /// <summary>
        /// Sets and gets the QSTGrundEintritt property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public bool QSTGrundEintritt
        {
            get
            {
                return _qstGrundEintritt;
            }

            set
            {
                if (_qstGrundEintritt == value)
                {
                    return;
                }
                _qstGrundEintritt = value;
                OnPropertyChanged(QSTGrundEintrittPropertyName);

                // Unchecking clears the date; that assignment goes through the date setter, which
                // also writes null into the row's stored entry date.
                if (!_qstGrundEintritt) //CheckBox false
                {
                    QSTGrundEintrittGueltigAb = null;
                }
                // Raised even when the date did not change, so the view re-queries validation for
                // the date and type fields, whose rules depend on whether this box is checked.
                OnPropertyChanged(QSTGrundEintrittGueltigAbPropertyName);
                OnPropertyChanged(QSTGrundEintrittTypIDPropertyName);

                // Write-back is skipped while no row is selected, which is the case during
                // InitQSTEMAGruendeDaten when Weiter calls it.
                if ((AktuelleELMQST != null) && (AktuelleELMQST.MitarbeiterQST != null))
                {
                    AktuelleELMQST.MitarbeiterQST.AMAMQSTEMAEintrittsGrundMelden = QSTGrundEintritt;
                    // A selected reason object wins; its ID is stored as the row's entry reason.
                    if (QSTSelectedGrundEintrittTyp != null)
                    {
                        AktuelleELMQST.MitarbeiterQST.AMAMQSTEintrittsGrund = QSTSelectedGrundEintrittTyp.ID;
                    }
                    else //Setzen, falls QSTSelectedGrundEintrittTyp == null ist
                    {
                        // Without a selected reason, checking the box tries to preselect the
                        // reason the record had when it was loaded; the lookup needs a non-empty
                        // list and only runs for true.
                        if ((QSTGrundEintritt) && (ListEintrittsGrund != null) && (ListEintrittsGrund.Count > 0))
                        {
                            // Example: if EintrittsGrundIDUrsprung is 100 and the current list
                            // contains an item with ID 100, that item is selected; the
                            // QSTSelectedGrundEintrittTyp setter then stores its ID and rebuilds
                            // the text. If no list item has that ID, nothing is selected.
                            var _grundEintritt = ListEintrittsGrund.Where(w => w.ID == AktuelleELMQST.EintrittsGrundIDUrsprung).FirstOrDefault();
                            if (_grundEintritt != null)
                            {
                                QSTSelectedGrundEintrittTyp = _grundEintritt;
                            }
                        }
                    }
                    // Rebuilds the grid's summary text after every change, since the flag decides
                    // whether the entry reason appears in it.
                    AktuelleELMQST.QSTEMAGrundText = GetQSTMutationsGrund(AktuelleELMQST);
                }
            }
        }
        /// <summary>
        /// The <see cref="QSTGrundEintrittTypID" /> property's name.
        /// </summary>
        public const string QSTGrundEintrittTypIDPropertyName = "QSTGrundEintrittTypID";
        /// <summary>
        /// ID shown in the entry-reason editor; the setter does not write to the row, and
        /// validation treats null and 0 alike as missing when the entry box is checked.
        /// </summary>
        private int? _qstGrundEintrittTypID = null;
        /// <summary>
        /// Sets and gets the QSTGrundEintrittTypID property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public int? QSTGrundEintrittTypID
        {
            get
            {
                return _qstGrundEintrittTypID;
            }

            set
            {
                if (_qstGrundEintrittTypID == value)
                {
                    return;
                }
                _qstGrundEintrittTypID = value;
                OnPropertyChanged(QSTGrundEintrittTypIDPropertyName);
            }
        }
        /// <summary>
        /// The <see cref="QSTSelectedGrundEintrittTyp" /> property's name.
        /// </summary>
        public const string QSTSelectedGrundEintrittTypPropertyName = "QSTSelectedGrundEintrittTyp";
        /// <summary>
        /// Selected entry-reason item; it is the value that reaches the row's
        /// AMAMQSTEintrittsGrund.
        /// </summary>
        private AOLOQSTEMAEintrittsGrund _qstSelectedGrundEintrittTyp = null;
        /// <summary>
        /// Sets and gets the QSTSelectedGrundEintrittTyp property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public AOLOQSTEMAEintrittsGrund QSTSelectedGrundEintrittTyp
        {
            get
            {
                return _qstSelectedGrundEintrittTyp;
            }

            set
            {
                if (_qstSelectedGrundEintrittTyp == value)
                {
                    return;
                }
                _qstSelectedGrundEintrittTyp = value;
                OnPropertyChanged(QSTSelectedGrundEintrittTypPropertyName);

                // A null selection leaves the row's stored reason as it was; only a real item
                // overwrites it.
                if (( AktuelleELMQST != null) && (AktuelleELMQST.MitarbeiterQST != null) && (_qstSelectedGrundEintrittTyp != null))
                {
                    // Stores the chosen ID and refreshes the summary so the grid shows the new
                    // reason text immediately.
                    AktuelleELMQST.MitarbeiterQST.AMAMQSTEintrittsGrund = _qstSelectedGrundEintrittTyp.ID;
                    AktuelleELMQST.QSTEMAGrundText = GetQSTMutationsGrund(AktuelleELMQST);
                }
            }
        }
        /// <summary>
        /// The <see cref="QSTGrundEintrittGueltigAb" /> property's name.
        /// </summary>
        public const string QSTGrundEintrittGueltigAbPropertyName = "QSTGrundEintrittGueltigAb";
        /// <summary>
        /// Entry valid-from date; null is allowed while the entry box is unchecked but fails
        /// validation while it is checked.
        /// </summary>
        private DateTime? _qstGrundEintrittGueltigAb = null;
        /// <summary>
        /// Sets and gets the QSTGrundEintrittGueltigAb property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public DateTime? QSTGrundEintrittGueltigAb
        {
            get
            {
                return _qstGrundEintrittGueltigAb;
            }

            set
            {
                if (_qstGrundEintrittGueltigAb == value)
                {
                    return;
                }
                _qstGrundEintrittGueltigAb = value;
                OnPropertyChanged(QSTGrundEintrittGueltigAbPropertyName);

                // Copies the date into the row and rebuilds the summary, where a non-null date is
                // appended as a valid-from suffix.
                if ((AktuelleELMQST != null) && (AktuelleELMQST.MitarbeiterQST != null))
                {
                    AktuelleELMQST.MitarbeiterQST.AMAMQSTEMAEintrittsGrundGueltigAb = QSTGrundEintrittGueltigAb;
                    AktuelleELMQST.QSTEMAGrundText = GetQSTMutationsGrund(AktuelleELMQST);
                }
            }
        }
        /// <summary>
        /// The <see cref="LabelAustrittText" /> property's name.
        /// </summary>
        public const string LabelAustrittTextPropertyName = "LabelAustrittText";
        /// <summary>
        /// Label beside the exit reason; filled only in the canton-change layout, with the exit
        /// text and the old canton code.
        /// </summary>
        private string _labelAustrittText = string.Empty;
        /// <summary>
        /// Sets and gets the LabelAustrittText property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string LabelAustrittText
        {
            get
            {
                return _labelAustrittText;
            }

            set
            {
                if (_labelAustrittText == value)
                {
                    return;
                }
                _labelAustrittText = value;
                OnPropertyChanged(LabelAustrittTextPropertyName);
            }
        }
        /// <summary>
        /// The <see cref="QSTGrundAustritt" /> property's name.
        /// </summary>
        public const string QSTGrundAustrittPropertyName = "QSTGrundAustritt";
        /// <summary>
        /// Checkbox that marks the exit reason for reporting; mirrors the entry checkbox with the
        /// exit fields.
        /// </summary>
        private bool _qstGrundAustritt = false;
        /// <summary>
        /// Sets and gets the QSTGrundAustritt property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public bool QSTGrundAustritt
        {
            get
            {
                return _qstGrundAustritt;
            }

            set
            {
                if (_qstGrundAustritt == value)
                {
                    return;
                }
                _qstGrundAustritt = value;
                OnPropertyChanged(QSTGrundAustrittPropertyName);

                // Unchecking nulls the exit date through its setter, so the stored exit date is
                // cleared too.
                if (!_qstGrundAustritt) //CheckBox false
                {
                    QSTGrundAustrittGueltigAb = null;
                }
                // Forces the view to re-run validation for the date and type, whose required rules
                // depend on this checkbox.
                OnPropertyChanged(QSTGrundAustrittGueltigAbPropertyName);
                OnPropertyChanged(QSTGrundAustrittTypIDPropertyName);

                // No row selected means no write-back; the local properties still change.
                if ((AktuelleELMQST != null) && (AktuelleELMQST.MitarbeiterQST != null))
                {
                    AktuelleELMQST.MitarbeiterQST.AMAMQSTEMAAustrittsGrundMelden = QSTGrundAustritt;
                    if (QSTSelectedGrundAustrittTyp != null)
                    {
                        AktuelleELMQST.MitarbeiterQST.AMAMQSTAustrittsGrund = QSTSelectedGrundAustrittTyp.ID;
                    }
                    else //Setzen, falls QSTSelectedGrundAustrittTyp == null ist
                    {
                        // Fallback preselection uses the exit reason read at load time
                        // (AustrittsGrundIDUrsprung); after the 315-to-325 remap in
                        // GetMitarbeiterEMAQST that value is 325 for such rows.
                        if ((QSTGrundAustritt) && (ListAustrittsGrund != null) && (ListAustrittsGrund.Count > 0))
                        {
                            // First list item whose ID equals the original exit reason; null when
                            // the current list does not contain it, in which case the stored
                            // reason stays untouched.
                            var _grundAustritt = ListAustrittsGrund.Where(w => w.ID == AktuelleELMQST.AustrittsGrundIDUrsprung).FirstOrDefault();
                            if (_grundAustritt != null)
                            {
                                QSTSelectedGrundAustrittTyp = _grundAustritt;
                            }
                        }
                    }
                    // The summary is rebuilt whether or not a reason was found, because the
                    // reporting flag itself changed.
                    AktuelleELMQST.QSTEMAGrundText = GetQSTMutationsGrund(AktuelleELMQST);
                }
            }
        }
        /// <summary>
        /// The <see cref="QSTGrundAustrittTypID" /> property's name.
        /// </summary>
        public const string QSTGrundAustrittTypIDPropertyName = "QSTGrundAustrittTypID";
        /// <summary>
        /// ID bound to the exit-reason editor; like the entry ID it is not written to the row and
        /// is only checked for null or 0 by validation.
        /// </summary>
        private int? _qstGrundAustrittTypID = null;
        /// <summary>
        /// Sets and gets the QSTGrundAustrittTypID property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public int? QSTGrundAustrittTypID
        {
            get
            {
                return _qstGrundAustrittTypID;
            }

            set
            {
                if (_qstGrundAustrittTypID == value)
                {
                    return;
                }
                _qstGrundAustrittTypID = value;
                OnPropertyChanged(QSTGrundAustrittTypIDPropertyName);
            }
        }
        /// <summary>
        /// The <see cref="QSTSelectedGrundAustrittTyp" /> property's name.
        /// </summary>
        public const string QSTSelectedGrundAustrittTypPropertyName = "QSTSelectedGrundAustrittTyp";
        /// <summary>
        /// Selected exit-reason item whose ID is stored in the row's AMAMQSTAustrittsGrund.
        /// </summary>
        private AOLOQSTEMAAustrittsGrund _qstSelectedGrundAustrittTyp = null;
        /// <summary>
        /// Sets and gets the QSTSelectedGrundAustrittTyp property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public AOLOQSTEMAAustrittsGrund QSTSelectedGrundAustrittTyp
        {
            get
            {
                return _qstSelectedGrundAustrittTyp;
            }

            set
            {
                if (_qstSelectedGrundAustrittTyp == value)
                {
                    return;
                }
                _qstSelectedGrundAustrittTyp = value;
                OnPropertyChanged(QSTSelectedGrundAustrittTypPropertyName);

                // Both a selected row and a non-null item are required; clearing the selection
                // does not clear the stored exit reason.
                if ((AktuelleELMQST != null) && (AktuelleELMQST.MitarbeiterQST != null) && (_qstSelectedGrundAustrittTyp != null))
                {
                    AktuelleELMQST.MitarbeiterQST.AMAMQSTAustrittsGrund = _qstSelectedGrundAustrittTyp.ID;
                    AktuelleELMQST.QSTEMAGrundText = GetQSTMutationsGrund(AktuelleELMQST);
                }
            }
        }
        /// <summary>
        /// The <see cref="QSTGrundAustrittGueltigAb" /> property's name.
        /// </summary>
        public const string QSTGrundAustrittGueltigAbPropertyName = "QSTGrundAustrittGueltigAb";
        /// <summary>
        /// Exit valid-from date; required and checked by AOUValidate while the exit box is checked.
        /// </summary>
        private DateTime? _qstGrundAustrittGueltigAb = null;
        /// <summary>
        /// Sets and gets the QSTGrundAustrittGueltigAb property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public DateTime? QSTGrundAustrittGueltigAb
        {
            get
            {
                return _qstGrundAustrittGueltigAb;
            }

            set
            {
                if (_qstGrundAustrittGueltigAb == value)
                {
                    return;
                }
                _qstGrundAustrittGueltigAb = value;
                OnPropertyChanged(QSTGrundAustrittGueltigAbPropertyName);

                // Keeps the row's exit date and summary text in step with the editor.
                if ((AktuelleELMQST != null) && (AktuelleELMQST.MitarbeiterQST != null))
                {
                    AktuelleELMQST.MitarbeiterQST.AMAMQSTEMAAustrittsGrundGueltigAb = QSTGrundAustrittGueltigAb;
                    AktuelleELMQST.QSTEMAGrundText = GetQSTMutationsGrund(AktuelleELMQST);
                }
            }
        }
        /// <summary>
        /// The <see cref="QSTGrundZivilstand" /> property's name.
        /// </summary>
        public const string QSTGrundZivilstandPropertyName = "QSTGrundZivilstand";
        /// <summary>
        /// Mutation flag paired with code 200 in GetQSTMutationsGrund; there is no reason list for
        /// mutations, only the flag and its date.
        /// </summary>
        private bool _qstGrundZivilstand = false;
        /// <summary>
        /// Sets and gets the QSTGrundZivilstand property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public bool QSTGrundZivilstand
        {
            get
            {
                return _qstGrundZivilstand;
            }

            set
            {
                if (_qstGrundZivilstand == value)
                {
                    return;
                }
                _qstGrundZivilstand = value;
                OnPropertyChanged(QSTGrundZivilstandPropertyName);

                // Clearing the flag also clears the date, which writes null to
                // AMAMQSTEMAMutZivilstandGueltigAb via the date setter.
                if (!_qstGrundZivilstand) //CheckBox false
                {
                    QSTGrundZivilstandGueltigAb = null;
                }
                OnPropertyChanged(QSTGrundZivilstandGueltigAbPropertyName);
                // Stores the flag in AMAMQSTEMAMutZivilstandMelden and rebuilds the summary text.
                if ((AktuelleELMQST != null) && (AktuelleELMQST.MitarbeiterQST != null))
                {
                    AktuelleELMQST.MitarbeiterQST.AMAMQSTEMAMutZivilstandMelden = QSTGrundZivilstand;
                    AktuelleELMQST.QSTEMAGrundText = GetQSTMutationsGrund(AktuelleELMQST);
                }
            }
        }
        /// <summary>
        /// The <see cref="QSTGrundZivilstandGueltigAb" /> property's name.
        /// </summary>
        public const string QSTGrundZivilstandGueltigAbPropertyName = "QSTGrundZivilstandGueltigAb";
        /// <summary>
        /// Date paired with QSTGrundZivilstand; required while that flag is set.
        /// </summary>
        private DateTime? _qstGrundZivilstandGueltigAb = null;
        /// <summary>
        /// Sets and gets the QSTGrundZivilstandGueltigAb property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public DateTime? QSTGrundZivilstandGueltigAb
        {
            get
            {
                return _qstGrundZivilstandGueltigAb;
            }

            set
            {
                if (_qstGrundZivilstandGueltigAb == value)
                {
                    return;
                }
                _qstGrundZivilstandGueltigAb = value;
                OnPropertyChanged(QSTGrundZivilstandGueltigAbPropertyName);

                // Copies the date into the record so it survives row changes, since the properties
                // are reloaded from the record on every selection.
                if ((AktuelleELMQST != null) && (AktuelleELMQST.MitarbeiterQST != null))
                {
                    AktuelleELMQST.MitarbeiterQST.AMAMQSTEMAMutZivilstandGueltigAb = QSTGrundZivilstandGueltigAb;
                    AktuelleELMQST.QSTEMAGrundText = GetQSTMutationsGrund(AktuelleELMQST);
                }
            }
        }
        /// <summary>
        /// The <see cref="QSTGrundArbeitPartner" /> property's name.
        /// </summary>
        public const string QSTGrundArbeitPartnerPropertyName = "QSTGrundArbeitPartner";
        /// <summary>
        /// Mutation flag that GetQSTMutationsGrund renders with code 205.
        /// </summary>
        private bool _qstGrundArbeitPartner = false;
        /// <summary>
        /// Sets and gets the QSTGrundArbeitPartner property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public bool QSTGrundArbeitPartner
        {
            get
            {
                return _qstGrundArbeitPartner;
            }

            set
            {
                if (_qstGrundArbeitPartner == value)
                {
                    return;
                }
                _qstGrundArbeitPartner = value;
                OnPropertyChanged(QSTGrundArbeitPartnerPropertyName);

                // Unchecking drops the date so that no stale valid-from date stays in the record.
                if (!_qstGrundArbeitPartner) //CheckBox false
                {
                    QSTGrundArbeitPartnerGueltigAb = null;
                }
                OnPropertyChanged(QSTGrundArbeitPartnerGueltigAbPropertyName);

                // Stores the flag in AMAMQSTEMAMutArbeitPartnerMelden and refreshes the summary.
                if ((AktuelleELMQST != null) && (AktuelleELMQST.MitarbeiterQST != null))
                {
                    AktuelleELMQST.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerMelden = QSTGrundArbeitPartner;
                    AktuelleELMQST.QSTEMAGrundText = GetQSTMutationsGrund(AktuelleELMQST);
                }
            }
        }
        /// <summary>
        /// The <see cref="QSTGrundArbeitPartnerGueltigAb" /> property's name.
        /// </summary>
        public const string QSTGrundArbeitPartnerGueltigAbPropertyName = "QSTGrundArbeitPartnerGueltigAb";
        /// <summary>
        /// Date paired with QSTGrundArbeitPartner.
        /// </summary>
        private DateTime? _qstGrundArbeitPartnerGueltigAb = null;
        /// <summary>
        /// Sets and gets the QSTGrundArbeitPartnerGueltigAb property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public DateTime? QSTGrundArbeitPartnerGueltigAb
        {
            get
            {
                return _qstGrundArbeitPartnerGueltigAb;
            }

            set
            {
                if (_qstGrundArbeitPartnerGueltigAb == value)
                {
                    return;
                }
                _qstGrundArbeitPartnerGueltigAb = value;
                OnPropertyChanged(QSTGrundArbeitPartnerGueltigAbPropertyName);

                // Written to AMAMQSTEMAMutArbeitPartnerGueltigAb; the summary then shows it after
                // the code 205 text.
                if ((AktuelleELMQST != null) && (AktuelleELMQST.MitarbeiterQST != null))
                {
                    AktuelleELMQST.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerGueltigAb = QSTGrundArbeitPartnerGueltigAb;
                    AktuelleELMQST.QSTEMAGrundText = GetQSTMutationsGrund(AktuelleELMQST);
                }
            }
        }
        /// <summary>
        /// The <see cref="QSTGrundArbeitPartnerItalien" /> property's name.
        /// </summary>
        public const string QSTGrundArbeitPartnerItalienPropertyName = "QSTGrundArbeitPartnerItalien";
        /// <summary>
        /// Mutation flag rendered with code 215; stored in the record's ITMelden field.
        /// </summary>
        private bool _qstGrundArbeitPartnerItalien = false;
        /// <summary>
        /// Sets and gets the QSTGrundArbeitPartnerItalien property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public bool QSTGrundArbeitPartnerItalien
        {
            get
            {
                return _qstGrundArbeitPartnerItalien;
            }

            set
            {
                if (_qstGrundArbeitPartnerItalien == value)
                {
                    return;
                }
                _qstGrundArbeitPartnerItalien = value;
                OnPropertyChanged(QSTGrundArbeitPartnerItalienPropertyName);

                // Same clear-on-uncheck rule as the other mutation flags.
                if (!_qstGrundArbeitPartnerItalien) //CheckBox false
                {
                    QSTGrundArbeitPartnerItalienGueltigAb = null;
                }
                OnPropertyChanged(QSTGrundArbeitPartnerItalienGueltigAbPropertyName);

                // Stores the flag in AMAMQSTEMAMutArbeitPartnerITMelden and refreshes the summary.
                if ((AktuelleELMQST != null) && (AktuelleELMQST.MitarbeiterQST != null))
                {
                    AktuelleELMQST.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerITMelden = QSTGrundArbeitPartnerItalien;
                    AktuelleELMQST.QSTEMAGrundText = GetQSTMutationsGrund(AktuelleELMQST);
                }
            }
        }
        /// <summary>
        /// The <see cref="QSTGrundArbeitPartnerItalienGueltigAb" /> property's name.
        /// </summary>
        public const string QSTGrundArbeitPartnerItalienGueltigAbPropertyName = "QSTGrundArbeitPartnerItalienGueltigAb";
        /// <summary>
        /// Date paired with QSTGrundArbeitPartnerItalien.
        /// </summary>
        private DateTime? _qstGrundArbeitPartnerItalienGueltigAb = null;
        /// <summary>
        /// Sets and gets the QSTGrundArbeitPartnerItalienGueltigAb property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public DateTime? QSTGrundArbeitPartnerItalienGueltigAb
        {
            get
            {
                return _qstGrundArbeitPartnerItalienGueltigAb;
            }

            set
            {
                if (_qstGrundArbeitPartnerItalienGueltigAb == value)
                {
                    return;
                }
                _qstGrundArbeitPartnerItalienGueltigAb = value;
                OnPropertyChanged(QSTGrundArbeitPartnerItalienGueltigAbPropertyName);

                // Written to AMAMQSTEMAMutArbeitPartnerITGueltigAb.
                if ((AktuelleELMQST != null) && (AktuelleELMQST.MitarbeiterQST != null))
                {
                    AktuelleELMQST.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerITGueltigAb = QSTGrundArbeitPartnerItalienGueltigAb;
                    AktuelleELMQST.QSTEMAGrundText = GetQSTMutationsGrund(AktuelleELMQST);
                }
            }
        }
        /// <summary>
        /// The <see cref="QSTGrundNebenerwerb" /> property's name.
        /// </summary>
        public const string QSTGrundNebenerwerbPropertyName = "QSTGrundNebenerwerb";
        /// <summary>
        /// Mutation flag rendered with code 210 in the summary.
        /// </summary>
        private bool _qstGrundNebenerwerb = false;
        /// <summary>
        /// Sets and gets the QSTGrundNebenerwerb property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public bool QSTGrundNebenerwerb
        {
            get
            {
                return _qstGrundNebenerwerb;
            }

            set
            {
                if (_qstGrundNebenerwerb == value)
                {
                    return;
                }
                _qstGrundNebenerwerb = value;
                OnPropertyChanged(QSTGrundNebenerwerbPropertyName);

                // Unchecking clears the paired date and, through its setter, the record's date.
                if (!_qstGrundNebenerwerb) //CheckBox false
                {
                    QSTGrundNebenerwerbGueltigAb = null;
                }
                OnPropertyChanged(QSTGrundNebenerwerbGueltigAbPropertyName);

                // Stores the flag in AMAMQSTEMAMutNebenerwerbMelden and rebuilds the summary.
                if ((AktuelleELMQST != null) && (AktuelleELMQST.MitarbeiterQST != null))
                {
                    AktuelleELMQST.MitarbeiterQST.AMAMQSTEMAMutNebenerwerbMelden = QSTGrundNebenerwerb;
                    AktuelleELMQST.QSTEMAGrundText = GetQSTMutationsGrund(AktuelleELMQST);
                }
            }
        }
        /// <summary>
        /// The <see cref="QSTGrundNebenerwerbGueltigAb" /> property's name.
        /// </summary>
        public const string QSTGrundNebenerwerbGueltigAbPropertyName = "QSTGrundNebenerwerbGueltigAb";
        /// <summary>
        /// Date paired with QSTGrundNebenerwerb; required while that flag is set.
        /// </summary>
        private DateTime? _qstGrundNebenerwerbGueltigAb = null;
        /// <summary>
        /// Sets and gets the QSTGrundNebenerwerbGueltigAb property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public DateTime? QSTGrundNebenerwerbGueltigAb
        {
            get
            {
                return _qstGrundNebenerwerbGueltigAb;
            }

            set
            {
                if (_qstGrundNebenerwerbGueltigAb == value)
                {
                    return;
                }
                _qstGrundNebenerwerbGueltigAb = value;
                OnPropertyChanged(QSTGrundNebenerwerbGueltigAbPropertyName);

                // Written to AMAMQSTEMAMutNebenerwerbGueltigAb.
                if ((AktuelleELMQST != null) && (AktuelleELMQST.MitarbeiterQST != null))
                {
                    AktuelleELMQST.MitarbeiterQST.AMAMQSTEMAMutNebenerwerbGueltigAb = QSTGrundNebenerwerbGueltigAb;
                    AktuelleELMQST.QSTEMAGrundText = GetQSTMutationsGrund(AktuelleELMQST);
                }
            }
        }
        /// <summary>
        /// The <see cref="QSTGrundWohnadresse" /> property's name.
        /// </summary>
        public const string QSTGrundWohnadressePropertyName = "QSTGrundWohnadresse";
        /// <summary>
        /// Mutation flag rendered with code 220 in the summary.
        /// </summary>
        private bool _qstGrundWohnadresse = false;
        /// <summary>
        /// Sets and gets the QSTGrundWohnadresse property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public bool QSTGrundWohnadresse
        {
            get
            {
                return _qstGrundWohnadresse;
            }

            set
            {
                if (_qstGrundWohnadresse == value)
                {
                    return;
                }
                _qstGrundWohnadresse = value;
                OnPropertyChanged(QSTGrundWohnadressePropertyName);

                // Clears the paired date when unchecked.
                if (!_qstGrundWohnadresse) //CheckBox false
                {
                    QSTGrundWohnadresseGueltigAb = null;
                }
                OnPropertyChanged(QSTGrundWohnadresseGueltigAbPropertyName);

                // Stores the flag in AMAMQSTEMAMutWohnadresseMelden and rebuilds the summary.
                if ((AktuelleELMQST != null) && (AktuelleELMQST.MitarbeiterQST != null))
                {
                    AktuelleELMQST.MitarbeiterQST.AMAMQSTEMAMutWohnadresseMelden = QSTGrundWohnadresse;
                    AktuelleELMQST.QSTEMAGrundText = GetQSTMutationsGrund(AktuelleELMQST);
                }
            }
        }
        /// <summary>
        /// The <see cref="QSTGrundWohnadresseGueltigAb" /> property's name.
        /// </summary>
        public const string QSTGrundWohnadresseGueltigAbPropertyName = "QSTGrundWohnadresseGueltigAb";
        /// <summary>
        /// Backing field for QSTGrundWohnadresseGueltigAb.
        /// </summary>
        private DateTime? _astGrundWohnadresseGueltigAb = null;
        /// <summary>
        /// Sets and gets the QSTGrundWohnadresseGueltigAb property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public DateTime? QSTGrundWohnadresseGueltigAb
        {
            get
            {
                return _astGrundWohnadresseGueltigAb;
            }

            set
            {
                if (_astGrundWohnadresseGueltigAb == value)
                {
                    return;
                }
                _astGrundWohnadresseGueltigAb = value;
                OnPropertyChanged(QSTGrundWohnadresseGueltigAbPropertyName);

                // Written to AMAMQSTEMAMutWohnadresseGueltigAb.
                if ((AktuelleELMQST != null) && (AktuelleELMQST.MitarbeiterQST != null))
                {
                    AktuelleELMQST.MitarbeiterQST.AMAMQSTEMAMutWohnadresseGueltigAb = QSTGrundWohnadresseGueltigAb;
                    AktuelleELMQST.QSTEMAGrundText = GetQSTMutationsGrund(AktuelleELMQST);
                }
            }
        }
        /// <summary>
        /// The <see cref="QSTGrundKinderabzug" /> property's name.
        /// </summary>
        public const string QSTGrundKinderabzugPropertyName = "QSTGrundKinderabzug";
        /// <summary>
        /// Mutation flag rendered with code 225 in the summary.
        /// </summary>
        private bool _qstGrundKinderabzug = false;
        /// <summary>
        /// Sets and gets the QSTGrundKinderabzug property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public bool QSTGrundKinderabzug
        {
            get
            {
                return _qstGrundKinderabzug;
            }

            set
            {
                if (_qstGrundKinderabzug == value)
                {
                    return;
                }
                _qstGrundKinderabzug = value;
                OnPropertyChanged(QSTGrundKinderabzugPropertyName);

                // Clears the paired date when unchecked.
                if (!_qstGrundKinderabzug) //CheckBox false
                {
                    QSTGrundKinderabzugGueltigAb = null;
                }
                OnPropertyChanged(QSTGrundKinderabzugGueltigAbPropertyName);

                // Stores the flag in AMAMQSTEMAMutKinderabzugMelden and rebuilds the summary.
                if ((AktuelleELMQST != null) && (AktuelleELMQST.MitarbeiterQST != null))
                {
                    AktuelleELMQST.MitarbeiterQST.AMAMQSTEMAMutKinderabzugMelden = QSTGrundKinderabzug;
                    AktuelleELMQST.QSTEMAGrundText = GetQSTMutationsGrund(AktuelleELMQST);
                }
            }
        }
        /// <summary>
        /// The <see cref="QSTGrundKinderabzugGueltigAb" /> property's name.
        /// </summary>
        public const string QSTGrundKinderabzugGueltigAbPropertyName = "QSTGrundKinderabzugGueltigAb";
        /// <summary>
        /// Date paired with QSTGrundKinderabzug.
        /// </summary>
        private DateTime? _qstGrundKinderabzugGueltigAb = null;
        /// <summary>
        /// Sets and gets the QSTGrundKinderabzugGueltigAb property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public DateTime? QSTGrundKinderabzugGueltigAb
        {
            get
            {
                return _qstGrundKinderabzugGueltigAb;
            }

            set
            {
                if (_qstGrundKinderabzugGueltigAb == value)
                {
                    return;
                }
                _qstGrundKinderabzugGueltigAb = value;
                OnPropertyChanged(QSTGrundKinderabzugGueltigAbPropertyName);

                // Written to AMAMQSTEMAMutKinderabzugGueltigAb.
                if ((AktuelleELMQST != null) && (AktuelleELMQST.MitarbeiterQST != null))
                {
                    AktuelleELMQST.MitarbeiterQST.AMAMQSTEMAMutKinderabzugGueltigAb = QSTGrundKinderabzugGueltigAb;
                    AktuelleELMQST.QSTEMAGrundText = GetQSTMutationsGrund(AktuelleELMQST);
                }
            }
        }
        /// <summary>
        /// The <see cref="QSTGrundKirchensteuer" /> property's name.
        /// </summary>
        public const string QSTGrundKirchensteuerPropertyName = "QSTGrundKirchensteuer";
        /// <summary>
        /// Mutation flag rendered with code 230 in the summary.
        /// </summary>
        private bool _qstGrundKirchensteuer = false;
        /// <summary>
        /// Sets and gets the QSTGrundKirchensteuer property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public bool QSTGrundKirchensteuer
        {
            get
            {
                return _qstGrundKirchensteuer;
            }

            set
            {
                if (_qstGrundKirchensteuer == value)
                {
                    return;
                }
                _qstGrundKirchensteuer = value;
                OnPropertyChanged(QSTGrundKirchensteuerPropertyName);

                // Clears the paired date when unchecked.
                if (!_qstGrundKirchensteuer) //CheckBox false
                {
                    QSTGrundKirchensteuerGueltigAb = null;
                }
                OnPropertyChanged(QSTGrundKirchensteuerGueltigAbPropertyName);

                // Stores the flag in AMAMQSTEMAMutKirchensteuerMelden and rebuilds the summary.
                if ((AktuelleELMQST != null) && (AktuelleELMQST.MitarbeiterQST != null))
                {
                    AktuelleELMQST.MitarbeiterQST.AMAMQSTEMAMutKirchensteuerMelden = QSTGrundKirchensteuer;
                    AktuelleELMQST.QSTEMAGrundText = GetQSTMutationsGrund(AktuelleELMQST);
                }
            }
        }
        /// <summary>
        /// The <see cref="QSTGrundKirchensteuerGueltigAb" /> property's name.
        /// </summary>
        public const string QSTGrundKirchensteuerGueltigAbPropertyName = "QSTGrundKirchensteuerGueltigAb";
        /// <summary>
        /// Date paired with QSTGrundKirchensteuer.
        /// </summary>
        private DateTime? _qstGrundKirchensteuerGueltigAb = null;
        /// <summary>
        /// Sets and gets the QSTGrundKirchensteuerGueltigAb property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public DateTime? QSTGrundKirchensteuerGueltigAb
        {
            get
            {
                return _qstGrundKirchensteuerGueltigAb;
            }

            set
            {
                if (_qstGrundKirchensteuerGueltigAb == value)
                {
                    return;
                }
                _qstGrundKirchensteuerGueltigAb = value;
                OnPropertyChanged(QSTGrundKirchensteuerGueltigAbPropertyName);

                // Written to AMAMQSTEMAMutKirchensteuerGueltigAb.
                if ((AktuelleELMQST != null) && (AktuelleELMQST.MitarbeiterQST != null))
                {
                    AktuelleELMQST.MitarbeiterQST.AMAMQSTEMAMutKirchensteuerGueltigAb = QSTGrundKirchensteuerGueltigAb;
                    AktuelleELMQST.QSTEMAGrundText = GetQSTMutationsGrund(AktuelleELMQST);
                }
            }
        }
        /// <summary>
        /// The <see cref="QSTGrundBeschaeftigungsGrad" /> property's name.
        /// </summary>
        public const string QSTGrundBeschaeftigungsGradPropertyName = "QSTGrundBeschaeftigungsGrad";
        /// <summary>
        /// Mutation flag rendered with code 235 in the summary.
        /// </summary>
        private bool _qstGrundBeschaeftigungsGrad = false;
        /// <summary>
        /// Sets and gets the QSTGrundBeschaeftigungsGrad property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public bool QSTGrundBeschaeftigungsGrad
        {
            get
            {
                return _qstGrundBeschaeftigungsGrad;
            }

            set
            {
                if (_qstGrundBeschaeftigungsGrad == value)
                {
                    return;
                }
                _qstGrundBeschaeftigungsGrad = value;
                OnPropertyChanged(QSTGrundBeschaeftigungsGradPropertyName);

                // Clears the paired date when unchecked.
                if (!_qstGrundBeschaeftigungsGrad) //CheckBox false
                {
                    QSTGrundBeschaeftigungsGradGueltigAb = null;
                }
                OnPropertyChanged(QSTGrundBeschaeftigungsGradGueltigAbPropertyName);

                // Stores the flag in AMAMQSTEMAMutBeschaeftigungsgradMelden and rebuilds the
                // summary.
                if ((AktuelleELMQST != null) && (AktuelleELMQST.MitarbeiterQST != null))
                {
                    AktuelleELMQST.MitarbeiterQST.AMAMQSTEMAMutBeschaeftigungsgradMelden = QSTGrundBeschaeftigungsGrad;
                    AktuelleELMQST.QSTEMAGrundText = GetQSTMutationsGrund(AktuelleELMQST);
                }
            }
        }
        /// <summary>
        /// The <see cref="QSTGrundBeschaeftigungsGradGueltigAb" /> property's name.
        /// </summary>
        public const string QSTGrundBeschaeftigungsGradGueltigAbPropertyName = "QSTGrundBeschaeftigungsGradGueltigAb";
        /// <summary>
        /// Date paired with QSTGrundBeschaeftigungsGrad.
        /// </summary>
        private DateTime? _qstGrundBeschaeftigungsGradGueltigAb = null;
        /// <summary>
        /// Sets and gets the QSTGrundBeschaeftigungsGradGueltigAb property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public DateTime? QSTGrundBeschaeftigungsGradGueltigAb
        {
            get
            {
                return _qstGrundBeschaeftigungsGradGueltigAb;
            }

            set
            {
                if (_qstGrundBeschaeftigungsGradGueltigAb == value)
                {
                    return;
                }
                _qstGrundBeschaeftigungsGradGueltigAb = value;
                OnPropertyChanged(QSTGrundBeschaeftigungsGradGueltigAbPropertyName);

                // Written to AMAMQSTEMAMutBeschaeftigungsgradGueltigAb.
                if ((AktuelleELMQST != null) && (AktuelleELMQST.MitarbeiterQST != null))
                {
                    AktuelleELMQST.MitarbeiterQST.AMAMQSTEMAMutBeschaeftigungsgradGueltigAb= QSTGrundBeschaeftigungsGradGueltigAb;
                    AktuelleELMQST.QSTEMAGrundText = GetQSTMutationsGrund(AktuelleELMQST);
                }
            }
        }
        /// <summary>
        /// The <see cref="QSTGrundAndere" /> property's name.
        /// </summary>
        public const string QSTGrundAnderePropertyName = "QSTGrundAndere";
        /// <summary>
        /// Mutation flag rendered with code 240; it is the last item GetQSTMutationsGrund appends.
        /// </summary>
        private bool _qstGrundAndere = false;
        /// <summary>
        /// Sets and gets the QSTGrundAndere property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public bool QSTGrundAndere
        {
            get
            {
                return _qstGrundAndere;
            }

            set
            {
                if (_qstGrundAndere == value)
                {
                    return;
                }
                _qstGrundAndere = value;
                OnPropertyChanged(QSTGrundAnderePropertyName);

                // Clears the paired date when unchecked.
                if (!_qstGrundAndere) //CheckBox false
                {
                    QSTGrundAndereGueltigAb = null;
                }
                OnPropertyChanged(QSTGrundAndereGueltigAbPropertyName);

                // Stores the flag in AMAMQSTEMAMutAndereMelden and rebuilds the summary.
                if ((AktuelleELMQST != null) && (AktuelleELMQST.MitarbeiterQST != null))
                {
                    AktuelleELMQST.MitarbeiterQST.AMAMQSTEMAMutAndereMelden = QSTGrundAndere;
                    AktuelleELMQST.QSTEMAGrundText = GetQSTMutationsGrund(AktuelleELMQST);
                }
            }
        }
        /// <summary>
        /// The <see cref="QSTGrundAndereGueltigAb" /> property's name.
        /// </summary>
        public const string QSTGrundAndereGueltigAbPropertyName = "QSTGrundAndereGueltigAb";
        /// <summary>
        /// Date paired with QSTGrundAndere.
        /// </summary>
        private DateTime? _qstGrundAndereGueltigAb = null;
        /// <summary>
        /// Sets and gets the QSTGrundAndereGueltigAb property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public DateTime? QSTGrundAndereGueltigAb
        {
            get
            {
                return _qstGrundAndereGueltigAb;
            }

            set
            {
                if (_qstGrundAndereGueltigAb == value)
                {
                    return;
                }
                _qstGrundAndereGueltigAb = value;
                OnPropertyChanged(QSTGrundAndereGueltigAbPropertyName);

                // Written to AMAMQSTEMAMutAndereGueltigAb.
                if ((AktuelleELMQST != null) && (AktuelleELMQST.MitarbeiterQST != null))
                {
                    AktuelleELMQST.MitarbeiterQST.AMAMQSTEMAMutAndereGueltigAb = QSTGrundAndereGueltigAb;
                    AktuelleELMQST.QSTEMAGrundText = GetQSTMutationsGrund(AktuelleELMQST);
                }
            }
        }
        /// <summary>
        /// The <see cref="AllPropertiesValid" /> property's name.
        /// </summary>
        public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
        /// <summary>
        /// Result of ValidateProperties; starts false and becomes true once the indexer runs and
        /// finds no failed entry. BeforeRowChangedExecute reads it to block row changes.
        /// </summary>
        private bool _allPropertiesValid;
        public bool AllPropertiesValid
        {
            get
            {
                return _allPropertiesValid;
            }
            set
            {
                if (_allPropertiesValid == value)
                    return;
                _allPropertiesValid = value;
                OnPropertyChanged(AllPropertiesValidPropertyName);
            }
        }

        public const string NullTextPropertyName = "NullText";
        /// <summary>
        /// Text from the TXT_Pflichtfeld resource, exposed for binding; the setter raises a change
        /// only when the value differs.
        /// </summary>
        private string _nullText = AOResource.TXT_Pflichtfeld;
        public string NullText
        {
            get { return _nullText; }
            set
            {
                if (_nullText == value)
                    return;
                _nullText = value;
                OnPropertyChanged(NullTextPropertyName);
            }
        }
        #endregion

        #region << Commands >>
        /// <summary>
        /// Runs on every load of the view, so the header follows any change the parent made since
        /// the last visit.
        /// </summary>
        private void OnLoaded()
        {
            try
            {
                // SetHeader combines the parent's common header with the QST title.
                Header = SetHeader();

                // The focus message is only sent when there is a row, since index 0 would not
                // exist in an empty grid.
                if ((ListELMQST != null) && (ListELMQST.Count > 0))
                {
                    // Sent through the default weak-reference messenger; the receiving view
                    // selects grid row 0, which sets AktuelleELMQST and fills the reason fields.
                    WeakReferenceMessenger.Default.Send(new SetFocusedOnGridRowWIElektronischeMeldungErstellenViewMessage(0));
                }
            }
            catch (Exception eUC)
            {
                // Errors are logged with the innermost exception and not rethrown, so a failed
                // load leaves the page usable.
                AALGlobalLog.Write(TraceLevel.Error, eUC.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Any invalid field blocks the grid change; with an empty validation map
        /// AllPropertiesValid is still false until the indexer first runs.
        /// </summary>
        private void BeforeRowChangedExecute(CancelRoutedEventArgs e)
        {
            if (!AllPropertiesValid)
            {
                e.Cancel = true;
            }
        }
        #endregion

        #region << Logik >>

        /// <summary>
        /// Initialisierung Property für ELM Monatsmeldung
        /// </summary>
        public void InitMonatsmeldungEMAQST()
        {
            //QST
            ListELMQST = null;
            // Setting the selection to null makes SetEMAGrundFelder hide all reason panels and
            // ensures later resets write into no row.
            AktuelleELMQST = null;
        }
        /// <summary>
        /// Message Daten für Quellensteuer Abmeldung
        /// </summary>
        public void InitQSTEMAGruendeDaten()
        {
            // Resets every reason field to unchecked with no date; because no row is selected at
            // this point when called from Weiter, none of these setters change a record.
            try
            {
                LabelEintrittText = string.Empty;
                // Unchecking through the property also nulls the date and raises the
                // validation-related notifications.
                QSTGrundEintritt = false;
                QSTGrundEintrittTypID = null;
                // Clearing the selected item does not touch any record, since the setter only
                // writes non-null items.
                QSTSelectedGrundEintrittTyp = null;
                QSTGrundEintrittGueltigAb = null;

                LabelAustrittText = string.Empty;
                QSTGrundAustritt = false;
                QSTGrundAustrittTypID = null;
                QSTSelectedGrundAustrittTyp = null;
                QSTGrundAustrittGueltigAb = null;
                QSTGrundZivilstand = false;
                QSTGrundZivilstandGueltigAb = null;

                QSTGrundArbeitPartner = false;
                QSTGrundArbeitPartnerGueltigAb = null;

                QSTGrundArbeitPartnerItalien = false;
                QSTGrundArbeitPartnerItalienGueltigAb = null;

                QSTGrundNebenerwerb = false;
                QSTGrundNebenerwerbGueltigAb = null;

                QSTGrundWohnadresse = false;
                QSTGrundWohnadresseGueltigAb = null;

                QSTGrundKinderabzug = false;
                QSTGrundKinderabzugGueltigAb = null;

                QSTGrundKirchensteuer = false;
                QSTGrundKirchensteuerGueltigAb = null;

                QSTGrundBeschaeftigungsGrad = false;
                QSTGrundBeschaeftigungsGradGueltigAb = null;

                QSTGrundAndere = false;
                QSTGrundAndereGueltigAb = null;
            }
            catch (Exception f)
            {
                AALGlobalLog.Write(TraceLevel.Error, f.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Step forward into this page; the expensive load runs only when MDatenNeuLesen asks for
        /// it, so moving back and forth keeps the user's edits.
        /// </summary>
        public void Weiter()
        {
            try
            {
                // True on the first visit and whenever other code sets it again; otherwise the
                // existing rows and their edits are kept.
                if (MDatenNeuLesen==true)
                {
                    //Alte Daten löschen
                    InitMonatsmeldungEMAQST(); //AMAK
                    // Runs after the selection was cleared, so resetting the fields cannot
                    // overwrite a row's stored reasons.
                    InitQSTEMAGruendeDaten();

                    // Fills ListELMQST from the database; it catches and logs its own errors, so
                    // the flag below is still reset after a failed query.
                    GetMitarbeiterEMAQST();

                    // Later visits reuse the loaded rows until the flag is set to true again.
                    MDatenNeuLesen = false;
                }
            }
            catch (Exception uc)
            {
                AALGlobalLog.Write(TraceLevel.Error, uc.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Example: if the parent returns "X", the header is "X - " followed by the QST title; if
        /// there is no parent or it returns null or empty, the QST title stands alone.
        /// </summary>
        public string SetHeader()
        {
            string _return = string.Empty;

            if (ParentViewModel != null)
            {
                _return = ParentViewModel.SetHeaderAllgemein();
            }
            
            // IsNullOrEmpty covers both a missing parent and an empty parent header.
            if (string.IsNullOrEmpty(_return))
            {
                return AOResource.TXT_Quellensteuer;
            }
            else
            {
                return _return + " - " + AOResource.TXT_Quellensteuer;
            }
        }

        /// <summary>
        /// Auslesen Mitarbeiterdaten Quellensteuer
        /// </summary>
        private void GetMitarbeiterEMAQST()
        {
            // Set to true when the inputs needed for the query are missing; the database part then
            // runs not at all and the list stays empty.
            bool _check = false;
            // Collects all QST records to show; stays null if neither query returns anything, and
            // every later step checks for that.
            List<AMAMOLOMitarbeiterQST> listMitarbeiterQSTAustritte=null;
            try
            {
                // Wait cursor for the duration of the queries; the finally block restores it even
                // after an error.
                AALGlobal.SetMouseCursorToWait();

                // The collection is created once and cleared afterwards, so the grid stays bound
                // to the same instance across reloads.
                if (ListELMQST== null)
                {
                    ListELMQST = new ObservableCollection<AALStrukTransELMQST>();
                }
                else
                {
                    ListELMQST.Clear();
                }

                // Either a missing parent or a missing meldungsart page marks the load as skipped.
                if ((ParentViewModel == null) || (ParentViewModel.MELMMeldungsArtViewModel == null))
                {
                    _check = true;
                }

                // Without a selected billing period there is no year or period to query, so the
                // load is skipped as well.
                if (ParentViewModel.MELMMeldungsArtViewModel.SelectedAbrechnungsPeriode == null)
                {
                    _check = true;
                }

                if (_check==false)
                {
                    // The context lives only for this load; all records read here are used after
                    // it is disposed.
                    using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        // Opens the connection if needed before the first query.
                        AOMandantLohnContextCore.CheckDbConnectionOpen(context);

                        //Mitarbeiter mit vorhanden Lohndaten
                        List<AMAMOLOMitarbeiter> mitarbeiterList = new List<AMAMOLOMitarbeiter>(AMADBLOMitarbeiter.SelectAllMitLohndatenUndQSTRelevant(context, ParentViewModel.MELMMeldungsArtViewModel.SelectedAbrechnungsPeriode.AMAKJJahr,
                            ParentViewModel.MELMMeldungsArtViewModel.SelectedAbrechnungsPeriode.AMAAPPeriodeID, ParentViewModel.MELMMeldungsArtViewModel.SelectedAbrechnungsPeriode.AMAAPPeriodeID));

                        // For each employee with payroll data in the selected period, that
                        // employee's QST records for the period are gathered; an empty employee
                        // list adds nothing.
                        if (mitarbeiterList != null && mitarbeiterList.Count > 0)
                        {
                            foreach (AMAMOLOMitarbeiter _itemMA in mitarbeiterList)
                            {
                                // Per-employee overload of SelectAll, given the employee ID and
                                // the full period object.
                                var _listMitarbeiterQST = new List<AMAMOLOMitarbeiterQST>(AMADBLOMitarbeiterQST.SelectAll(context, _itemMA.AMAMIMitarbeiterID, ParentViewModel.MELMMeldungsArtViewModel.SelectedAbrechnungsPeriode));
                                if (_listMitarbeiterQST != null && _listMitarbeiterQST.Count > 0)
                                {
                                    foreach (AMAMOLOMitarbeiterQST _itemMitarbeiterQST in _listMitarbeiterQST)
                                    {
                                        if (_itemMitarbeiterQST != null)
                                        {
                                            // Created on first use, so the list remains null when
                                            // no employee has any record.
                                            if (listMitarbeiterQSTAustritte == null)
                                            {
                                                listMitarbeiterQSTAustritte = new List<AMAMOLOMitarbeiterQST>();
                                            }
                                            listMitarbeiterQSTAustritte.Add(_itemMitarbeiterQST);
                                        }
                                    }
                                }
                            }
                        }

                        // Period-wide overload of SelectAll; it adds records that may not belong
                        // to an employee with payroll data in the period.
                        List<AMAMOLOMitarbeiterQST> listMitarbeiterQST_EA = new List<AMAMOLOMitarbeiterQST>(AMADBLOMitarbeiterQST.SelectAll(context, ParentViewModel.MELMMeldungsArtViewModel.SelectedAbrechnungsPeriode));
                        if (listMitarbeiterQST_EA != null && listMitarbeiterQST_EA.Count > 0)
                        {
                            foreach (var _itemMitarbeiterQSTAustritt in listMitarbeiterQST_EA)
                            {
                                // Merge step: a period-wide record is added only if no collected
                                // record has the same employee ID and QST ID.
                                if (listMitarbeiterQSTAustritte != null && listMitarbeiterQSTAustritte.Count > 0)
                                {
                                    // Example: records (employee 7, QST 3) and (employee 7, QST 4)
                                    // already collected; a period-wide (7, 3) is skipped, while
                                    // (7, 5) or (8, 3) is added.
                                    var _eintrag = listMitarbeiterQSTAustritte.Where(w => w.AMAMIMitarbeiterID == _itemMitarbeiterQSTAustritt.AMAMIMitarbeiterID && w.AMAMQQSTID == _itemMitarbeiterQSTAustritt.AMAMQQSTID).FirstOrDefault();
                                    if (_eintrag == null)
                                    {
                                        //Eintrag kommt aus Lohndaten und ist nicht in ELM-QST Liste
                                        listMitarbeiterQSTAustritte.Add(_itemMitarbeiterQSTAustritt);
                                    }
                                }
                                else
                                {
                                    // When the list is missing or still empty the record is added
                                    // without a duplicate check; from the second record on, the
                                    // Count > 0 branch applies.
                                    if (listMitarbeiterQSTAustritte == null)
                                    {
                                        listMitarbeiterQSTAustritte = new List<AMAMOLOMitarbeiterQST>();
                                    }
                                    listMitarbeiterQSTAustritte.Add(_itemMitarbeiterQSTAustritt);
                                }
                            }
                        }

                        //Umschlüsseln falls im EMA QST nur UNTERNEHMEN vorhanden ist, aber ELM nicht annimmt
                        if (listMitarbeiterQSTAustritte != null)
                        {
                            // Runs over the merged list before the rows are built, so both the
                            // stored record and AustrittsGrundIDUrsprung carry the remapped value.
                            foreach (var _itemMitarbeiterQST in listMitarbeiterQSTAustritte)
                            {
                                // Only records whose declaration category equals the Austritt enum
                                // value are remapped; other categories keep reason 315.
                                if (_itemMitarbeiterQST.AMAMQSTDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Austritt)
                                {
                                    // The change is made on the record object itself and is not
                                    // written back to the database here.
                                    if (_itemMitarbeiterQST.AMAMQSTAustrittsGrund == 315)
                                    {
                                        //315 muss für AA Melungen umgeschlüsselt werden
                                        _itemMitarbeiterQST.AMAMQSTAustrittsGrund = 325;
                                    }
                                }
                            }
                        }

                        if (listMitarbeiterQSTAustritte != null)
                        {
                            // Rows appear in the grid ordered by the employee's personnel number.
                            listMitarbeiterQSTAustritte = new List<AMAMOLOMitarbeiterQST>(listMitarbeiterQSTAustritte.OrderBy(o => o.Mitarbeiter.AMAMIPersonalnummer));

                            foreach (var _itemMitarbeiterQST in listMitarbeiterQSTAustritte)
                            {
                                // One grid row per QST record; a row starts unselected and keeps a
                                // reference to both the employee and the record it edits.
                                AALStrukTransELMQST _newRowELMQST = new AALStrukTransELMQST();
                                _newRowELMQST.Selektiert = false;
                                _newRowELMQST.Mitarbeiter = _itemMitarbeiterQST.Mitarbeiter;
                                _newRowELMQST.MitarbeiterQST = _itemMitarbeiterQST;

                                // Original reasons at load time; the entry and exit checkboxes use
                                // them to preselect a reason when the box is checked and no item
                                // is selected.
                                _newRowELMQST.AustrittsGrundIDUrsprung = _itemMitarbeiterQST.AMAMQSTAustrittsGrund;
                                _newRowELMQST.EintrittsGrundIDUrsprung = _itemMitarbeiterQST.AMAMQSTEintrittsGrund;

                                // Display name as surname, a space, then first name.
                                _newRowELMQST.NameVorname = _itemMitarbeiterQST.Mitarbeiter.AMAMIName + " " + _itemMitarbeiterQST.Mitarbeiter.AMAMIVorname;
                                _newRowELMQST.DeklarationsKategorieID = _itemMitarbeiterQST.AMAMQSTDeklarationsKategorie;
                                // Category text for the grid, derived from the record by
                                // AOLOTools.
                                _newRowELMQST.DeklarationsKategorieText = AOLOTools.GetMitarbeiterQSTTyp(_itemMitarbeiterQST);

                                _newRowELMQST.QSTKantonCD = _itemMitarbeiterQST.AMAMQSTKantonCD;
                                // Only the two mutation categories can carry a canton change; for
                                // them the old canton is looked up.
                                if ((_itemMitarbeiterQST.AMAMQSTDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Mutation) || (_itemMitarbeiterQST.AMAMQSTDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.MutationNachAustritt))
                                {
                                    // Both an entry reason and an exit reason on a mutation is
                                    // taken as a canton change, the same test SetEMAGrundFelder
                                    // uses to show the canton-change layout.
                                    if ((_itemMitarbeiterQST.AMAMQSTEintrittsGrund != null) && (_itemMitarbeiterQST.AMAMQSTAustrittsGrund != null))
                                    {
                                        // Null year or period become 0 through GetValueOrDefault;
                                        // the found record's canton becomes the old canton. If
                                        // nothing is found the old canton stays empty and the row
                                        // is treated as having no canton change.
                                        var _itemMitarbeiterQST_Austritt = AMADBLOMitarbeiterQST.SelectOne(context, _itemMitarbeiterQST.AMAMQJJahr.GetValueOrDefault(), _itemMitarbeiterQST.AMAMQPeriodeID.GetValueOrDefault(),
                                            _itemMitarbeiterQST.AMAMIMitarbeiterID);
                                        if(_itemMitarbeiterQST_Austritt!=null)
                                        {
                                            _newRowELMQST.QSTKantonCDAltKantonswechsel = _itemMitarbeiterQST_Austritt.AMAMQSTKantonCD;
                                        }
                                    }
                                }

                                // True only if a recipient detail for this canton is marked for
                                // transmission; a canton with no matching detail gives false.
                                _newRowELMQST.QSTKantonCDUebermitteln = CheckQSTKantonZurUebermittlungGekennzeichnet(_newRowELMQST.QSTKantonCD);
                                // Defaults to true so that, when there is no old canton,
                                // GetQSTMutationsGrund does not suppress an exit reason 320
                                // because of a missing old-canton flag.
                                _newRowELMQST.QSTKantonCDAltUebermitteln = true;
                                // With an old canton the row is shown if either canton is marked
                                // for transmission.
                                if (string.IsNullOrEmpty(_newRowELMQST.QSTKantonCDAltKantonswechsel)==false)
                                {
                                    _newRowELMQST.QSTKantonCDAltUebermitteln = CheckQSTKantonZurUebermittlungGekennzeichnet(_newRowELMQST.QSTKantonCDAltKantonswechsel);
                                    // Example: new canton flagged false, old canton flagged true,
                                    // so the row is added; the summary then omits an entry reason
                                    // 105 because the new canton is not flagged.
                                    if ((_newRowELMQST.QSTKantonCDUebermitteln == true) || (_newRowELMQST.QSTKantonCDAltUebermitteln==true))
                                    {
                                        _newRowELMQST.QSTEMAGrundText = GetQSTMutationsGrund(_newRowELMQST);
                                        //Der Eintrag wird angezeigt
                                        ListELMQST.Add(_newRowELMQST);
                                    }
                                }
                                else
                                {
                                    // Without an old canton the row is shown only when its own
                                    // canton is marked for transmission.
                                    if (_newRowELMQST.QSTKantonCDUebermitteln == true)
                                    {
                                        _newRowELMQST.QSTEMAGrundText = GetQSTMutationsGrund(_newRowELMQST);

                                        //Der Eintrag wird angezeigt
                                        ListELMQST.Add(_newRowELMQST);
                                    }
                                }
                            }
                        }
                    }
                }

                // Starts hidden and becomes visible only when at least one row passed the filters;
                // a skipped or failed load leaves it hidden.
                VisibilityQSTEMAGruende = Visibility.Hidden;
                if ((ListELMQST != null) && (ListELMQST.Count > 0))
                {
                    VisibilityQSTEMAGruende = Visibility.Visible;
                }
            }
            catch (Exception x)
            {
                AALGlobalLog.Write(TraceLevel.Error, x.GetBaseException().ToString(), true);
            }
            finally
            {
                // Restores the normal cursor whatever happened above.
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Sets the reason panels from the row's declaration category and then copies every
        /// reporting flag and date from the record into the bound properties. Each property setter
        /// also writes back into AktuelleELMQST and rebuilds its summary text, so this call reads
        /// and rewrites the same values on the selected row.
        /// </summary>
        private void SetEMAGrundFelder(AALStrukTransELMQST pStrukTransELMQST)
        {
            try
            {
                // A row without a QST record is treated like no selection: the else branch hides
                // everything.
                if ((pStrukTransELMQST != null) && (pStrukTransELMQST.MitarbeiterQST != null))
                {
                    // Clears labels and width first so values from a previously selected
                    // canton-change row do not remain.
                    LabelEintrittText = string.Empty;
                    LabelAustrittText = string.Empty;
                    MinWitdthEinAustritt = 0;

                    // All sub-panels start hidden, and only the branch for the row's category
                    // turns its panels on.
                    VisibilityQSTEMAGruende = Visibility.Visible;
                    VisibilityQSTEMAGruendeEinAustritt = Visibility.Hidden;
                    VisibilityQSTEMAGruendeEintritt = Visibility.Hidden;
                    VisibilityQSTEMAGruendeMutation = Visibility.Hidden;
                    VisibilityQSTEMAGruendeAustritt = Visibility.Hidden;

                    GroupBoxTitelEMAGruende = AOResource.TXT_EMA_Gruende;

                    // For categories other than 100, 200, 300 and 400 no branch runs: the outer
                    // group stays visible with the general title, all sub-panels stay hidden and
                    // both reason lists keep their previous contents.
                    if (pStrukTransELMQST.DeklarationsKategorieID == 100) //Nur Eintritt
                    {
                        GroupBoxTitelEMAGruende = AOResource.TXT_Titel_EMA_Grund_Eintritt;
                        // The entry list depends on the original entry reason: 100 gets the
                        // company-only list, any other value the list of the other reasons.
                        if (pStrukTransELMQST.EintrittsGrundIDUrsprung == 100)
                        {
                            ListEintrittsGrund = AOLOQSTEMAEintrittsGrund.GetListQSTEMAEintrittsGrundNurUnternehmen();
                        }
                        else
                        {
                            ListEintrittsGrund = AOLOQSTEMAEintrittsGrund.GetListQSTEMAEintrittsGrundNurAndere();
                        }

                        // Category 100 shows the combined area with only the entry part.
                        VisibilityQSTEMAGruendeEinAustritt = Visibility.Visible;
                        VisibilityQSTEMAGruendeEintritt = Visibility.Visible;
                    }
                    else if ((pStrukTransELMQST.DeklarationsKategorieID == 200) || (pStrukTransELMQST.DeklarationsKategorieID == 400)) //Mutation bzw. Mutation Quellensteuer
                    {
                        // Mutation categories always get the mutation checkboxes; the entry/exit
                        // part is only added for canton changes.
                        GroupBoxTitelEMAGruende = AOResource.TXT_Titel_EMA_Grund_Mutation;
                        VisibilityQSTEMAGruendeMutation = Visibility.Visible;

                        // Both reasons set marks a canton change, matching the old-canton lookup
                        // during loading.
                        if ((pStrukTransELMQST.MitarbeiterQST.AMAMQSTEintrittsGrund != null) && (pStrukTransELMQST.MitarbeiterQST.AMAMQSTAustrittsGrund != null))
                        {
                            //Kantonswechsel
                            LabelEintrittText = AOResource.TXT_Eintritt + " " + pStrukTransELMQST.QSTKantonCD;
                            LabelAustrittText = AOResource.TXT_Austritt + " " + pStrukTransELMQST.QSTKantonCDAltKantonswechsel;
                            // Wider labels here because they carry canton codes in addition to the
                            // entry and exit words.
                            MinWitdthEinAustritt = 80;

                            VisibilityQSTEMAGruendeEintritt = Visibility.Visible;
                            VisibilityQSTEMAGruendeAustritt = Visibility.Visible;
                            VisibilityQSTEMAGruendeEinAustritt = Visibility.Visible;

                            // Canton changes use dedicated entry and exit lists instead of the
                            // lists without canton change.
                            ListEintrittsGrund = AOLOQSTEMAEintrittsGrund.GetListQSTEMAEintrittsGrundNurKantonswechsel();
                            ListAustrittsGrund = AOLOQSTEMAAustrittsGrund.GetListQSTEMAAustrittsGrundNurKantonswechsel();
                        }
                    }
                    else if (pStrukTransELMQST.DeklarationsKategorieID == 300) //Austritt
                    {
                        // Category 300 shows the exit part; its list depends on the original exit
                        // reason.
                        GroupBoxTitelEMAGruende = AOResource.TXT_Titel_EMA_Grund_Austritt;
                        // Original exit reason 300 selects the list limited to leaving the
                        // company; any other value selects the list without those reasons.
                        if (pStrukTransELMQST.AustrittsGrundIDUrsprung == 300)
                        {
                            ListAustrittsGrund = AOLOQSTEMAAustrittsGrund.GetListQSTEMAAustrittsGrundNurAusUnternehmen();
                        }
                        else
                        {
                            ListAustrittsGrund = AOLOQSTEMAAustrittsGrund.GetListQSTEMAAustrittsGrundOhneUnternehmen();
                        }

                       
                        // Shows the combined area with only the exit part.
                        VisibilityQSTEMAGruendeEinAustritt = Visibility.Visible;
                        VisibilityQSTEMAGruendeAustritt = Visibility.Visible;
                    }

                    //BackendWert ELM-QST in UI String verschlüsseln
                    if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAEintrittsGrundMelden == true)
                    {
                        // Type and date are set before the flag, so when the flag setter runs it
                        // stores the flag alongside the date already present on the record.
                        QSTGrundEintrittTypID = pStrukTransELMQST.MitarbeiterQST.AMAMQSTEintrittsGrund;
                        QSTGrundEintrittGueltigAb = pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAEintrittsGrundGueltigAb;
                        // Going from false to true runs the checkbox setter, which may preselect
                        // the original reason when no reason item is currently selected.
                        QSTGrundEintritt = true;
                    }
                    else
                    {
                        // Clearing the flag first also nulls the date through the setter; the type
                        // ID is still shown so the editor keeps the record's reason.
                        QSTGrundEintritt = false;
                        QSTGrundEintrittTypID = pStrukTransELMQST.MitarbeiterQST.AMAMQSTEintrittsGrund;
                        QSTGrundEintrittGueltigAb = null;
                    }

                    //BackendWert ELM-QST in UI String verschlüsseln
                    if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAAustrittsGrundMelden == true)
                    {
                        // Same order as for the entry reason: ID and date first, then the flag.
                        QSTGrundAustrittTypID = pStrukTransELMQST.MitarbeiterQST.AMAMQSTAustrittsGrund;
                        QSTGrundAustrittGueltigAb = pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAAustrittsGrundGueltigAb;
                        // Turning the flag on can trigger the fallback preselection from
                        // AustrittsGrundIDUrsprung.
                        QSTGrundAustritt = true;
                    }
                    else
                    {
                        // Unchecked exit reason keeps its ID visible but drops the date.
                        QSTGrundAustritt = false;
                        QSTGrundAustrittTypID = pStrukTransELMQST.MitarbeiterQST.AMAMQSTAustrittsGrund;
                        QSTGrundAustrittGueltigAb = null;
                    }

                    // Each mutation flag is copied with its date only when the record says to
                    // report it; otherwise the flag and date are reset, which also clears the
                    // record's date.
                    if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutZivilstandMelden == true)
                    {
                        QSTGrundZivilstand = true;
                        QSTGrundZivilstandGueltigAb = pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutZivilstandGueltigAb;
                    }
                    else
                    {
                        QSTGrundZivilstand = false;
                        QSTGrundZivilstandGueltigAb = null;
                    }

                    if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerMelden == true)
                    {
                        QSTGrundArbeitPartner = true;
                        QSTGrundArbeitPartnerGueltigAb = pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerGueltigAb;
                    }
                    else
                    {
                        QSTGrundArbeitPartner = false;
                        QSTGrundArbeitPartnerGueltigAb = null;
                    }

                    if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerITMelden == true)
                    {
                        QSTGrundArbeitPartnerItalien = true;
                        QSTGrundArbeitPartnerItalienGueltigAb = pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerITGueltigAb;
                    }
                    else
                    {
                        QSTGrundArbeitPartnerItalien = false;
                        QSTGrundArbeitPartnerItalienGueltigAb = null;
                    }

                    if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutNebenerwerbMelden == true)
                    {
                        QSTGrundNebenerwerb = true;
                        QSTGrundNebenerwerbGueltigAb = pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutNebenerwerbGueltigAb;
                    }
                    else
                    {
                        QSTGrundNebenerwerb = false;
                        QSTGrundNebenerwerbGueltigAb = null;
                    }

                    if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutWohnadresseMelden == true)
                    {
                        QSTGrundWohnadresse = true;
                        QSTGrundWohnadresseGueltigAb = pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutWohnadresseGueltigAb;
                    }
                    else
                    {
                        QSTGrundWohnadresse = false;
                        QSTGrundWohnadresseGueltigAb = null;
                    }

                    if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutKinderabzugMelden == true)
                    {
                        QSTGrundKinderabzug = true;
                        QSTGrundKinderabzugGueltigAb = pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutKinderabzugGueltigAb;
                    }
                    else
                    {
                        QSTGrundKinderabzug = false;
                        QSTGrundKinderabzugGueltigAb = null;
                    }

                    if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutKirchensteuerMelden == true)
                    {
                        QSTGrundKirchensteuer = true;
                        QSTGrundKirchensteuerGueltigAb = pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutKirchensteuerGueltigAb;
                    }
                    else
                    {
                        QSTGrundKirchensteuer = false;
                        QSTGrundKirchensteuerGueltigAb = null;
                    }

                    if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutBeschaeftigungsgradMelden == true)
                    {
                        QSTGrundBeschaeftigungsGrad = true;
                        QSTGrundBeschaeftigungsGradGueltigAb = pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutBeschaeftigungsgradGueltigAb;
                    }
                    else
                    {
                        QSTGrundBeschaeftigungsGrad = false;
                        QSTGrundBeschaeftigungsGradGueltigAb = null;
                    }

                    if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutAndereMelden == true)
                    {
                        QSTGrundAndere = true;
                        QSTGrundAndereGueltigAb = pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutAndereGueltigAb;
                    }
                    else
                    {
                        QSTGrundAndere = false;
                        QSTGrundAndereGueltigAb = null;
                    }
                }
                else
                {
                    // A null row or a row without a QST record hides every reason panel and the
                    // group itself.
                    VisibilityQSTEMAGruendeEinAustritt = Visibility.Hidden;
                    VisibilityQSTEMAGruendeEintritt = Visibility.Hidden;
                    VisibilityQSTEMAGruendeMutation = Visibility.Hidden;
                    VisibilityQSTEMAGruendeAustritt = Visibility.Hidden;

                    VisibilityQSTEMAGruende = Visibility.Hidden;
                }
            }
            catch (Exception x)
            {
                AALGlobalLog.Write(TraceLevel.Error, x.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Builds the comma-separated summary shown in the grid: entry reason, exit reason, then
        /// each flagged mutation in a fixed order, each optionally followed by a valid-from suffix.
        /// Returns an empty string for a null row or record and when nothing is flagged.
        /// </summary>
        private string GetQSTMutationsGrund(AALStrukTransELMQST pStrukTransELMQST)
        {
            string _return = string.Empty;
            string _eintrag = string.Empty;

            try
            {
                // Errors are logged and the method then returns whatever _return holds, which is
                // empty unless the whole text was built.
                if ((pStrukTransELMQST != null) && (pStrukTransELMQST.MitarbeiterQST != null))
                {
                    // An entry reason appears only when its report flag is true and a reason ID is
                    // present.
                    if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAEintrittsGrundMelden == true)
                    {
                        bool _flag = true;
                        // A null entry reason contributes nothing even if the flag is set.
                        if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEintrittsGrund!=null)
                        {
                            //Falls Wert in Property 105 (MisZustErloschAusAnstMVG) ist und es ein Kantonswechsel - Eintritt ist und der 
                            //Abmeldung-Kanton nicht zur Übermittlung freigeschaltet wurde, dann Wert im QST-EMA Wert nicht anzeigen!
                            if ((pStrukTransELMQST.MitarbeiterQST.AMAMQSTEintrittsGrund==105) && (pStrukTransELMQST.QSTKantonCDUebermitteln==false))
                            {
                                _flag = false;
                            }

                            if (_flag == true)
                            {
                                // The first item is added without a separator; later items are
                                // preceded by ", ".
                                if (string.IsNullOrEmpty(_eintrag))
                                {
                                    // A fresh converter instance turns the reason code into its
                                    // display text using the current culture.
                                    _eintrag = Convert.ToString(new AOLOQSTEMAEintritsGrundCodeToStringConverter().Convert(pStrukTransELMQST.MitarbeiterQST.AMAMQSTEintrittsGrund, typeof(int), null, CultureInfo.CurrentCulture));
                                }
                                else
                                {
                                    _eintrag = _eintrag + ", " + Convert.ToString(new AOLOQSTEMAEintritsGrundCodeToStringConverter().Convert(pStrukTransELMQST.MitarbeiterQST.AMAMQSTEintrittsGrund, typeof(int), null, CultureInfo.CurrentCulture));
                                }

                                // Example: reason text "R" and a stored date give "R (" +
                                // TXT_gueltig_ab + " dd.MM.yyyy)"; no date gives just "R".
                                if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAEintrittsGrundGueltigAb != null)
                                {
                                    // The dots in this custom format are literal, so the date
                                    // reads day.month.year regardless of culture.
                                    string _gueltigAb = pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAEintrittsGrundGueltigAb.GetValueOrDefault().ToString("dd.MM.yyyy");
                                    _eintrag = _eintrag + " (" + AOResource.TXT_gueltig_ab + " " + _gueltigAb + ")";
                                }
                            }
                        }
                    }
                    
                    // Exit reason follows the same rules as the entry reason, with its own flag,
                    // code and date.
                    if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAAustrittsGrundMelden == true)
                    {
                        bool _flag = true;
                        if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTAustrittsGrund != null)
                        {
                            // An exit reason 320 is left out when the old canton is not marked for
                            // transmission; rows without a canton change have that flag set to
                            // true during loading.
                            if ((pStrukTransELMQST.MitarbeiterQST.AMAMQSTAustrittsGrund == 320) && (pStrukTransELMQST.QSTKantonCDAltUebermitteln == false))
                            {
                                _flag = false;
                            }

                            if (_flag == true)
                            {
                                if (string.IsNullOrEmpty(_eintrag))
                                {
                                    _eintrag = Convert.ToString(new AOLOQSTEMAAustrittsGrundCodeToStringConverter().Convert(pStrukTransELMQST.MitarbeiterQST.AMAMQSTAustrittsGrund, typeof(int), null, CultureInfo.CurrentCulture));
                                }
                                else
                                {
                                    _eintrag = _eintrag + ", " + Convert.ToString(new AOLOQSTEMAAustrittsGrundCodeToStringConverter().Convert(pStrukTransELMQST.MitarbeiterQST.AMAMQSTAustrittsGrund, typeof(int), null, CultureInfo.CurrentCulture));
                                }

                                if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAAustrittsGrundGueltigAb != null)
                                {
                                    string _gueltigAb = pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAAustrittsGrundGueltigAb.GetValueOrDefault().ToString("dd.MM.yyyy");
                                    _eintrag = _eintrag + " (" + AOResource.TXT_gueltig_ab + " " + _gueltigAb + ")";
                                }
                            }
                        }
                    }

                    // From here each mutation flag adds the mutation converter's text for a fixed
                    // code: Zivilstand 200, ArbeitPartner 205, Nebenerwerb 210, ArbeitPartnerIT
                    // 215, Wohnadresse 220, Kinderabzug 225, Kirchensteuer 230,
                    // Beschaeftigungsgrad 235, Andere 240.
                    if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutZivilstandMelden == true)
                    {
                        if (string.IsNullOrEmpty(_eintrag))
                        {
                            // Code 200 is passed as the value to convert for the Zivilstand flag.
                            _eintrag = Convert.ToString(new AOLOQSTEMAMutationsGrundCodeToStringConverter().Convert(200, typeof(int), null, CultureInfo.CurrentCulture));
                        }
                        else
                        {
                            _eintrag = _eintrag + ", " + Convert.ToString(new AOLOQSTEMAMutationsGrundCodeToStringConverter().Convert(200, typeof(int), null, CultureInfo.CurrentCulture));
                        }

                        // The date suffix is appended directly after this mutation's text and
                        // before any following comma.
                        if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutZivilstandGueltigAb != null)
                        {
                            string _gueltigAb = pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutZivilstandGueltigAb.GetValueOrDefault().ToString("dd.MM.yyyy");
                            _eintrag = _eintrag + " (" + AOResource.TXT_gueltig_ab + " " + _gueltigAb + ")";
                        }
                    }

                    // Appended after any entry, exit or Zivilstand text already present.
                    if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerMelden == true)
                    {
                        if (string.IsNullOrEmpty(_eintrag))
                        {
                            _eintrag = Convert.ToString(new AOLOQSTEMAMutationsGrundCodeToStringConverter().Convert(205, typeof(int), null, CultureInfo.CurrentCulture));
                        }
                        else
                        {
                            _eintrag = _eintrag + ", " + Convert.ToString(new AOLOQSTEMAMutationsGrundCodeToStringConverter().Convert(205, typeof(int), null, CultureInfo.CurrentCulture));
                        }

                        if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerGueltigAb != null)
                        {
                            string _gueltigAb = pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerGueltigAb.GetValueOrDefault().ToString("dd.MM.yyyy");
                            _eintrag = _eintrag + " (" + AOResource.TXT_gueltig_ab + " " + _gueltigAb + ")";
                        }
                    }

                    // The ITMelden flag is rendered with code 215, after the ArbeitPartner text.
                    if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerITMelden == true)
                    {
                        if (string.IsNullOrEmpty(_eintrag))
                        {
                            _eintrag = Convert.ToString(new AOLOQSTEMAMutationsGrundCodeToStringConverter().Convert(215, typeof(int), null, CultureInfo.CurrentCulture));
                        }
                        else
                        {
                            _eintrag = _eintrag + ", " + Convert.ToString(new AOLOQSTEMAMutationsGrundCodeToStringConverter().Convert(215, typeof(int), null, CultureInfo.CurrentCulture));
                        }

                        if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerITGueltigAb != null)
                        {
                            string _gueltigAb = pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerITGueltigAb.GetValueOrDefault().ToString("dd.MM.yyyy");
                            _eintrag = _eintrag + " (" + AOResource.TXT_gueltig_ab + " " + _gueltigAb + ")";
                        }
                    }

                    // Code 210 for Nebenerwerb; placed after the 215 item, so output order follows
                    // this code order rather than the numeric codes.
                    if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutNebenerwerbMelden == true)
                    {
                        if (string.IsNullOrEmpty(_eintrag))
                        {
                            _eintrag = Convert.ToString(new AOLOQSTEMAMutationsGrundCodeToStringConverter().Convert(210, typeof(int), null, CultureInfo.CurrentCulture));
                        }
                        else
                        {
                            _eintrag = _eintrag + ", " + Convert.ToString(new AOLOQSTEMAMutationsGrundCodeToStringConverter().Convert(210, typeof(int), null, CultureInfo.CurrentCulture));
                        }

                        if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutNebenerwerbGueltigAb != null)
                        {
                            string _gueltigAb = pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutNebenerwerbGueltigAb.GetValueOrDefault().ToString("dd.MM.yyyy");
                            _eintrag = _eintrag + " (" + AOResource.TXT_gueltig_ab + " " + _gueltigAb + ")";
                        }
                    }

                    // Code 220 for Wohnadresse.
                    if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutWohnadresseMelden == true)
                    {
                        if (string.IsNullOrEmpty(_eintrag))
                        {
                            _eintrag = Convert.ToString(new AOLOQSTEMAMutationsGrundCodeToStringConverter().Convert(220, typeof(int), null, CultureInfo.CurrentCulture));
                        }
                        else
                        {
                            _eintrag = _eintrag + ", " + Convert.ToString(new AOLOQSTEMAMutationsGrundCodeToStringConverter().Convert(220, typeof(int), null, CultureInfo.CurrentCulture));
                        }

                        if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutWohnadresseGueltigAb != null)
                        {
                            string _gueltigAb = pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutWohnadresseGueltigAb.GetValueOrDefault().ToString("dd.MM.yyyy");
                            _eintrag = _eintrag + " (" + AOResource.TXT_gueltig_ab + " " + _gueltigAb + ")";
                        }
                    }

                    // Code 225 for Kinderabzug.
                    if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutKinderabzugMelden == true)
                    {
                        if (string.IsNullOrEmpty(_eintrag))
                        {
                            _eintrag = Convert.ToString(new AOLOQSTEMAMutationsGrundCodeToStringConverter().Convert(225, typeof(int), null, CultureInfo.CurrentCulture));
                        }
                        else
                        {
                            _eintrag = _eintrag + ", " + Convert.ToString(new AOLOQSTEMAMutationsGrundCodeToStringConverter().Convert(225, typeof(int), null, CultureInfo.CurrentCulture));
                        }

                        if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutKinderabzugGueltigAb != null)
                        {
                            string _gueltigAb = pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutKinderabzugGueltigAb.GetValueOrDefault().ToString("dd.MM.yyyy");
                            _eintrag = _eintrag + " (" + AOResource.TXT_gueltig_ab + " " + _gueltigAb + ")";
                        }
                    }

                    // Code 230 for Kirchensteuer.
                    if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutKirchensteuerMelden == true)
                    {
                        if (string.IsNullOrEmpty(_eintrag))
                        {
                            _eintrag = Convert.ToString(new AOLOQSTEMAMutationsGrundCodeToStringConverter().Convert(230, typeof(int), null, CultureInfo.CurrentCulture));
                        }
                        else
                        {
                            _eintrag = _eintrag + ", " + Convert.ToString(new AOLOQSTEMAMutationsGrundCodeToStringConverter().Convert(230, typeof(int), null, CultureInfo.CurrentCulture));
                        }

                        if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutKirchensteuerGueltigAb != null)
                        {
                            string _gueltigAb = pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutKirchensteuerGueltigAb.GetValueOrDefault().ToString("dd.MM.yyyy");
                            _eintrag = _eintrag + " (" + AOResource.TXT_gueltig_ab + " " + _gueltigAb + ")";
                        }
                    }

                    // Code 235 for Beschaeftigungsgrad.
                    if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutBeschaeftigungsgradMelden == true)
                    {
                        if (string.IsNullOrEmpty(_eintrag))
                        {
                            _eintrag = Convert.ToString(new AOLOQSTEMAMutationsGrundCodeToStringConverter().Convert(235, typeof(int), null, CultureInfo.CurrentCulture));
                        }
                        else
                        {
                            _eintrag = _eintrag + ", " + Convert.ToString(new AOLOQSTEMAMutationsGrundCodeToStringConverter().Convert(235, typeof(int), null, CultureInfo.CurrentCulture));
                        }

                        if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutBeschaeftigungsgradGueltigAb != null)
                        {
                            string _gueltigAb = pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutBeschaeftigungsgradGueltigAb.GetValueOrDefault().ToString("dd.MM.yyyy");
                            _eintrag = _eintrag + " (" + AOResource.TXT_gueltig_ab + " " + _gueltigAb + ")";
                        }
                    }

                    // Code 240 for Andere, the last item.
                    if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutAndereMelden == true)
                    {
                        if (string.IsNullOrEmpty(_eintrag))
                        {
                            _eintrag = Convert.ToString(new AOLOQSTEMAMutationsGrundCodeToStringConverter().Convert(240, typeof(int), null, CultureInfo.CurrentCulture));
                        }
                        else
                        {
                            _eintrag = _eintrag + ", " + Convert.ToString(new AOLOQSTEMAMutationsGrundCodeToStringConverter().Convert(240, typeof(int), null, CultureInfo.CurrentCulture));
                        }

                        if (pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutAndereGueltigAb != null)
                        {
                            string _gueltigAb = pStrukTransELMQST.MitarbeiterQST.AMAMQSTEMAMutAndereGueltigAb.GetValueOrDefault().ToString("dd.MM.yyyy");
                            _eintrag = _eintrag + " (" + AOResource.TXT_gueltig_ab + " " + _gueltigAb + ")";
                        }
                    }
                    // Example: entry reason "E" with a date plus Wohnadresse without a date gives
                    // "E (" + TXT_gueltig_ab + " dd.MM.yyyy), " followed by the code 220 text.
                    _return = _eintrag;
                }
            }
            catch (Exception x)
            {
                AALGlobalLog.Write(TraceLevel.Error, x.GetBaseException().ToString(), true);
            }

            return _return;
        }

        /// <summary>
        /// Suchen ob der QST Kanton zur Übermittlung in den Firmenlogins freigeschaltet wurde
        /// </summary>
        /// <param name="pKantonCD"></param>
        /// <returns></returns>
        private bool CheckQSTKantonZurUebermittlungGekennzeichnet(string pKantonCD)
        {
            // False unless a matching recipient detail is found; missing parent, recipient page or
            // recipient list all yield false.
            bool _return = false;
            try
            {
                // Reads the current recipient selection of the parent's recipient page, so the
                // result reflects the user's choices at the time of the load.
                if ((ParentViewModel != null) && (ParentViewModel.MELMAuswahlEmpfaengerViewModel!=null) && (ParentViewModel.MELMAuswahlEmpfaengerViewModel.ListEmpfaenger != null))
                {
                    foreach (AALStrukEmpfaengerInstitution _itemEmpfaenger in ParentViewModel.MELMAuswahlEmpfaengerViewModel.ListEmpfaenger)
                    {
                        if (_itemEmpfaenger.ListEmpfaengerDetail != null)
                        {
                            foreach (AALStrukEmpfaengerInstitutionDetail _itemEmpfaengerDetail in _itemEmpfaenger.ListEmpfaengerDetail)
                            {
                                // Only details with VersicherungArt 9 and a QST client entry are
                                // considered; the canton codes are compared with ordinary string
                                // equality.
                                if ((_itemEmpfaengerDetail.VersicherungArt==9) && (_itemEmpfaengerDetail.MandantQST != null) && (_itemEmpfaengerDetail.MandantQST.AMAMQQSTKantonCD == pKantonCD))
                                {
                                    // The first matching detail decides, and its Uebermitteln
                                    // value is returned at once; later details for the same canton
                                    // are not consulted.
                                    _return = _itemEmpfaengerDetail.Uebermitteln;
                                    return _return;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception x)
            {
                AALGlobalLog.Write(TraceLevel.Error, x.GetBaseException().ToString(), true);
            }

            // Reached when nothing matched or an error was logged; both cases give false and hide
            // rows that depend only on this canton.
            return _return;
        }
        #endregion

        #region << Validation >>
        /// <summary>
        /// Map from property name to the outcome of its last validation; the indexer fills it as
        /// the view queries properties, and ValidateProperties folds it into AllPropertiesValid.
        /// </summary>
        private Dictionary<string, bool> ValidProperties;

        /// <summary>
        /// Empties the map so that no earlier results affect AllPropertiesValid.
        /// </summary>
        private void InitValidateDictonary()
        {
            ValidProperties.Clear();
        }
        /// <summary>
        /// AllPropertiesValid becomes false at the first failed entry and true otherwise, including
        /// when the map is empty.
        /// </summary>
        private void ValidateProperties()
        {
            foreach (bool _isValid in ValidProperties.Values)
            {
                if (!_isValid)
                {
                    AllPropertiesValid = false;
                    return;
                }
            }
            // Reached only when every recorded entry is true.
            AllPropertiesValid = true;
        }
        /// <summary>
        /// Returns the error text for one property name, or null when it is valid or has no rule.
        /// Rules exist only for the entry and exit type IDs and for each valid-from date, and each
        /// applies only while its checkbox is set.
        /// </summary>
        public string ValidationDetail(string name)
        {
            string result = null;

            if (name == QSTGrundEintrittTypIDPropertyName)
            {
                if (QSTGrundEintritt==true)
                {
                    // Null and 0 both count as no reason chosen.
                    if ((QSTGrundEintrittTypID == null) || (QSTGrundEintrittTypID == 0))
                    {
                        result = AOResource.VAL_QSTEintrittsgrund_Muss;
                        return result;
                    }
                }
            }

            if (name == QSTGrundEintrittGueltigAbPropertyName)
            {
                if(QSTGrundEintritt==true)
                {
                    if (QSTGrundEintrittGueltigAb == null)
                    {
                        result = AOResource.VAL_GueltigAbDatum_Muss;
                        return result;
                    }
                    else
                    {
                        // A present date is passed to AOUValidate.IsDateGreaterThan; a false Flag
                        // returns that result's Message as the error.
                        var _valResult = AOUValidate.IsDateGreaterThan(QSTGrundEintrittGueltigAb.GetValueOrDefault());
                        if (_valResult.Flag == false)
                        {
                            result = _valResult.Message;
                            return result;
                        }
                    }
                }
            }

            // Same required-type rule for the exit reason, active only while its checkbox is set.
            if (name == QSTGrundAustrittTypIDPropertyName)
            {
                if (QSTGrundAustritt == true)
                {
                    if ((QSTGrundAustrittTypID == null) || (QSTGrundAustrittTypID == 0))
                    {
                        result = AOResource.VAL_QSTAustrittsgrund_Muss;
                        return result;
                    }
                }
            }

            // Exit date: required while checked, and then checked through AOUValidate like the
            // entry date.
            if (name == QSTGrundAustrittGueltigAbPropertyName)
            {
                if (QSTGrundAustritt == true)
                {
                    if (QSTGrundAustrittGueltigAb == null)
                    {
                        result = AOResource.VAL_GueltigAbDatum_Muss;
                        return result;
                    }
                    else
                    {
                        var _errorResult = AOUValidate.IsDateGreaterThan(QSTGrundAustrittGueltigAb.GetValueOrDefault());
                        if (_errorResult.Flag == false)
                        {
                            result = _errorResult.Message;
                            return result;
                        }
                    }
                }
            }

            // Each mutation date below follows the same two-step rule: null while the flag is set
            // gives the required-date message, a present date must pass
            // AOUValidate.IsDateGreaterThan.
            if (name == QSTGrundZivilstandGueltigAbPropertyName)
            {
                if (QSTGrundZivilstand == true)
                {
                    if (QSTGrundZivilstandGueltigAb == null)
                    {
                        result = AOResource.VAL_GueltigAbDatum_Muss;
                        return result;
                    }
                    else
                    {
                        var _errorResult = AOUValidate.IsDateGreaterThan(QSTGrundZivilstandGueltigAb.GetValueOrDefault());
                        if (_errorResult.Flag == false)
                        {
                            result = _errorResult.Message;
                            return result;
                        }
                    }
                }
            }

            if (name == QSTGrundArbeitPartnerGueltigAbPropertyName)
            {
                if (QSTGrundArbeitPartner == true)
                {
                    if (QSTGrundArbeitPartnerGueltigAb == null)
                    {
                        result = AOResource.VAL_GueltigAbDatum_Muss;
                        return result;
                    }
                    else
                    {
                        var _errorResult = AOUValidate.IsDateGreaterThan(QSTGrundArbeitPartnerGueltigAb.GetValueOrDefault());
                        if (_errorResult.Flag == false)
                        {
                            result = _errorResult.Message;
                            return result;
                        }
                    }
                }
            }

            if (name == QSTGrundArbeitPartnerItalienGueltigAbPropertyName)
            {
                if (QSTGrundArbeitPartnerItalien == true)
                {
                    if (QSTGrundArbeitPartnerItalienGueltigAb == null)
                    {
                        result = AOResource.VAL_GueltigAbDatum_Muss;
                        return result;
                    }
                    else
                    {
                        var _errorResult = AOUValidate.IsDateGreaterThan(QSTGrundArbeitPartnerItalienGueltigAb.GetValueOrDefault());
                        if (_errorResult.Flag == false)
                        {
                            result = _errorResult.Message;
                            return result;
                        }
                    }
                }
            }

            if (name == QSTGrundNebenerwerbGueltigAbPropertyName)
            {
                if (QSTGrundNebenerwerb == true)
                {
                    if (QSTGrundNebenerwerbGueltigAb == null)
                    {
                        result = AOResource.VAL_GueltigAbDatum_Muss;
                        return result;
                    }
                    else
                    {
                        var _errorResult = AOUValidate.IsDateGreaterThan(QSTGrundNebenerwerbGueltigAb.GetValueOrDefault());
                        if (_errorResult.Flag == false)
                        {
                            result = _errorResult.Message;
                            return result;
                        }
                    }
                }
            }

            if (name == QSTGrundWohnadresseGueltigAbPropertyName)
            {
                if (QSTGrundWohnadresse == true)
                {
                    if (QSTGrundWohnadresseGueltigAb == null)
                    {
                        result = AOResource.VAL_GueltigAbDatum_Muss;
                        return result;
                    }
                    else
                    {
                        var _errorResult = AOUValidate.IsDateGreaterThan(QSTGrundWohnadresseGueltigAb.GetValueOrDefault());
                        if (_errorResult.Flag == false)
                        {
                            result = _errorResult.Message;
                            return result;
                        }
                    }
                }
            }

            if (name == QSTGrundKinderabzugGueltigAbPropertyName)
            {
                if (QSTGrundKinderabzug == true)
                {
                    if (QSTGrundKinderabzugGueltigAb == null)
                    {
                        result = AOResource.VAL_GueltigAbDatum_Muss;
                        return result;
                    }
                    else
                    {
                        var _errorResult = AOUValidate.IsDateGreaterThan(QSTGrundKinderabzugGueltigAb.GetValueOrDefault());
                        if (_errorResult.Flag == false)
                        {
                            result = _errorResult.Message;
                            return result;
                        }
                    }
                }
            }

            if (name == QSTGrundKirchensteuerGueltigAbPropertyName)
            {
                if (QSTGrundKirchensteuer == true)
                {
                    if (QSTGrundKirchensteuerGueltigAb == null)
                    {
                        result = AOResource.VAL_GueltigAbDatum_Muss;
                        return result;
                    }
                    else
                    {
                        var _errorResult = AOUValidate.IsDateGreaterThan(QSTGrundKirchensteuerGueltigAb.GetValueOrDefault());
                        if (_errorResult.Flag == false)
                        {
                            result = _errorResult.Message;
                            return result;
                        }
                    }
                }
            }

            if (name == QSTGrundBeschaeftigungsGradGueltigAbPropertyName)
            {
                if (QSTGrundBeschaeftigungsGrad == true)
                {
                    if (QSTGrundBeschaeftigungsGradGueltigAb == null)
                    {
                        result = AOResource.VAL_GueltigAbDatum_Muss;
                        return result;
                    }
                    else
                    {
                        var _errorResult = AOUValidate.IsDateGreaterThan(QSTGrundBeschaeftigungsGradGueltigAb.GetValueOrDefault());
                        if (_errorResult.Flag == false)
                        {
                            result = _errorResult.Message;
                            return result;
                        }
                    }
                }
            }

            if (name == QSTGrundAndereGueltigAbPropertyName)
            {
                if (QSTGrundAndere == true)
                {
                    if (QSTGrundAndereGueltigAb == null)
                    {
                        result = AOResource.VAL_GueltigAbDatum_Muss;
                        return result;
                    }
                    else
                    {
                        var _errorResult = AOUValidate.IsDateGreaterThan(QSTGrundAndereGueltigAb.GetValueOrDefault());
                        if (_errorResult.Flag == false)
                        {
                            result = _errorResult.Message;
                            return result;
                        }
                    }
                }
            }
            // Null for every other name and whenever the checks above pass.
            return result;
        }

        /// <summary>
        /// Object-level error is never reported; all validation goes through the per-property
        /// indexer.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Called by bindings that validate through IDataErrorInfo with the bound property's name;
        /// besides returning the error text it updates the validation map and the wizard buttons.
        /// </summary>
        public string this[string name]
        {
            get
            {
                string result = null;

                result = ValidationDetail(name);
                // Records the outcome under the queried name; a repeated query overwrites the
                // earlier result, so a corrected field turns its entry back to true.
                ValidProperties[name] = string.IsNullOrEmpty(result) ? true : false;

                // Re-evaluates all recorded names, so one invalid field keeps the page invalid
                // even while other fields are being queried.
                ValidateProperties();
                // Next and Back are enabled or disabled together; this overrides CanNext as set by
                // ValidateELMQSTMinEinMitarbeiterAktiv whenever the indexer runs later.
                if (AllPropertiesValid)
                {
                    CanNext = true;
                    CanBack = true;
                }
                else
                {
                    CanNext = false;
                    CanBack = false;
                }

                return result;
            }
        }
        #endregion
    }
}
