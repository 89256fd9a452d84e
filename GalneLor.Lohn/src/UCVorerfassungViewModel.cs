/*
 * Drives a WPF Vorerfassung screen for one accounting period of the current calendar year. It has
 * two views: per employee when the selected view has ID 1, and per wage type otherwise. Choosing a
 * period, view, employee or wage type runs property setters that open short-lived
 * AOMandantLohnContextCore instances. They rebuild the detail rows from saved Vorerfassung
 * records, MitarbeiterLA rows and Mandant presets, and recheck which commands are available. Grid
 * edits are posted at once, recalculated through AOLOTools and saved per row, with Zeilentyp
 * choosing update or insert. Focus, totals, dialogs and closing go through messenger messages, and
 * MPanelGeladen holds back filter-driven reloads until OnLoaded has finished.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;

using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
#endregion

namespace GalneLor.Lohn
{
    /// <summary>
    /// ObservableRecipient supplies the Messenger used for view messages and the OnDeactivated
    /// called in AOCleanup, which also serves IAOCleanup. Almost every public property follows one
    /// pattern: compare with the backing field, return on equality, otherwise store and raise
    /// PropertyChanged with the matching PropertyName constant, so bindings see only real changes.
    /// Collections are compared by reference, so replacing a list with another instance always
    /// notifies, while Clear and Add on the same instance do not run the setter. Setters that do
    /// more than this are commented where they differ.
    /// </summary>
    public class UCVorerfassungViewModel : ObservableRecipient, IAOCleanup
    {
        #region "Variablen"
        /// <summary>
        /// Stays false until OnLoaded has run to its end. The setters of MitarbeiterAuswahlPerDatum
        /// and MitarbeiterAuswahlStatusSelectedItem check it before calling AktualisierenExecute.
        /// As a result, the defaults assigned during the first load do not start extra reloads. On
        /// that first load the data is read when the view selection is set instead.
        /// </summary>
        private bool MPanelGeladen;

        /// <summary>
        /// Each PropertyName constant holds exactly its property's name and is what the setter
        /// passes to OnPropertyChanged. If a property is renamed but the constant's value is not,
        /// bindings listening for the new name stop updating.
        /// </summary>
        public const string EingabeIstGesperrtPropertyName = "EingabeIstGesperrt";
        /// <summary>
        /// Nullable, but in this class only SetNurAnzeigen writes it, always with the value of
        /// NurAnzeigen, so in practice it holds true or false after loading.
        /// </summary>
        private bool? _eingabeIstGesperrt = false;

        public const string AktuellesKalenderjahrVorhandenPropertyName = "AktuellesKalenderjahrVorhanden";
        private bool _aktuellesKalenderjahrVorhanden = true;

        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        private bool _nurAnzeigen;

        /// <summary>
        /// Stored rather than computed so it can be bound directly. SetNurAnzeigen is the only
        /// place in this class that writes NurAnzeigen and NurAnzeigenInvers, and it sets them
        /// together, so they stay opposite.
        /// </summary>
        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        private bool _nurAnzeigenInvers;

        public const string TextPropertyName = "Text";
        private string _text = string.Empty;

        public const string ButtonTextAendernAnzeigenPropertyName = "ButtonTextAendernAnzeigen";
        private string _ButtonTextAendernAnzeigen = string.Empty;

        public const string ButtonTextAendernAnzeigenShortcutPropertyName = "ButtonTextAendernAnzeigenShortcut";
        private string _buttonTextAendernAnzeigenShortcut = string.Empty;

        public const string ButtonTextEntfernenZuruecksetzenPropertyName = "ButtonTextEntfernenZuruecksetzen";
        private string _buttonTextEntfernenZuruecksetzen = string.Empty;

        public const string ButtonTextEntfernenZuruecksetzenShortcutPropertyName = "ButtonTextEntfernenZuruecksetzenShortcut";
        private string _buttonTextEntfernenZuruecksetzenShortcut = string.Empty;

        public const string FontFamilyPropertyName = "FontFamily";
        /// <summary>
        /// Initialised from the user configuration at construction and read again in OnLoaded, so a
        /// font change made between construction and loading is still applied.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        public const string VisibilityColumnBildTextPropertyName = "VisibilityColumnBildText";
        /// <summary>
        /// Starts false and is set in OnLoaded: true when a GLMandantLohn exists and its
        /// AMAMLTextZuLohnabrechungsZeile is not 1; false when no Mandant is loaded.
        /// </summary>
        private bool _visibilityColumnBildText;

        public const string ListAbrechnungsPeriodePropertyName = "ListAbrechnungsPeriode";
        private ObservableCollection<AMAMOLOAbrechnungsPeriode> _listAbrechnungsPeriode = new ObservableCollection<AMAMOLOAbrechnungsPeriode>();

        public const string SelectedAbrechnungsPeriodePropertyName = "SelectedAbrechnungsPeriode";
        private AMAMOLOAbrechnungsPeriode _selectedAbrechnungsPeriode;

        public const string AbrechnungsPeriodePropertyName = "AbrechnungsPeriode";
        private int _abrechnungsPeriode;

        public const string ListVorerfassungAuswahlSichtPropertyName = "ListVorerfassungAuswahlSicht";
        /// <summary>
        /// Comes from a static factory. Most of the code treats the entry with ID 1 as the
        /// per-employee view and every other ID as the per-wage-type view. SetVorerfassungInInListe
        /// is the exception and acts only on IDs 1 and 2.
        /// </summary>
        private List<AOLOVorerfassungAuswahlSicht> _listVorerfassungAuswahlSicht = AOLOVorerfassungAuswahlSicht.GetListVorerfassungAuswahlSicht();

        public const string VorerfassungAuswahlSichtSelectedItemPropertyName = "VorerfassungAuswahlSichtSelectedItem";
        private AOLOVorerfassungAuswahlSicht _vorerfassungAuswahlSichtSelectedItem;

        public const string VisibilityMitarbeiterSichtPropertyName = "VisibilityMitarbeiterSicht";
        /// <summary>
        /// Starts true to match the view with ID 1, which OnLoaded selects on the first load.
        /// </summary>
        private bool _visibilityMitarbeiterSicht = true;

        public const string ListMitarbeiterAuswahlStatusPropertyName = "ListMitarbeiterAuswahlStatus";
        /// <summary>
        /// Filled once at construction; OnLoaded and AlleMitarbeiterLesen pick the AlleAktiven
        /// entry from it when no status is selected yet.
        /// </summary>
        private List<AOLOMitarbeiterAuswahlStatus> _listMitarbeiterAuswahlStatus = AOLOMitarbeiterAuswahlStatus.GetListMitarbeiterAuswahlStatus(false);

        public const string MitarbeiterAuswahlStatusSelectedItemPropertyName = "MitarbeiterAuswahlStatusSelectedItem";
        private AOLOMitarbeiterAuswahlStatus _mitarbeiterAuswahlStatusSelectedItem;

        public const string MitarbeiterAuswahlPerDatumPropertyName = "MitarbeiterAuswahlPerDatum";
        /// <summary>
        /// Passed unchanged to every employee query of both views together with the status ID. It
        /// is null while the status with ID 1 is selected; otherwise it defaults to the selected
        /// period's AMAAPDatumBis or today.
        /// </summary>
        private DateTime? _mitarbeiterAuswahlPerDatum;

        public const string VisibilityAuswahlPerDatumPropertyName = "VisibilityAuswahlPerDatum";
        private bool _visibilityAuswahlPerDatum = true;

        public const string ListMitarbeiterPropertyName = "ListMitarbeiter";
        /// <summary>
        /// Master grid of the per-employee view; AlleMitarbeiterLesen clears it and then replaces
        /// it with a new collection.
        /// </summary>
        private ObservableCollection<AMAMOLOMitarbeiter> _listMitarbeiter = new ObservableCollection<AMAMOLOMitarbeiter>();

        public const string SelectedMitarbeiterPropertyName = "SelectedMitarbeiter";
        private AMAMOLOMitarbeiter _selectedMitarbeiter;

        public const string ListVorerfassungLAPropertyName = "ListVorerfassungLA";
        /// <summary>
        /// Detail rows of the per-employee view. VorerfassungLohnartenLesenSicht1 fills this
        /// instance in place with Clear and Add, so the setter, and the command notification inside
        /// it, does not run for those changes.
        /// </summary>
        private ObservableCollection<AALStrukVorerfassungZeile> _listVorerfassungLA = new ObservableCollection<AALStrukVorerfassungZeile>();

        public const string VorerfassungLASelectedItemPropertyName = "VorerfassungLASelectedItem";
        /// <summary>
        /// The selected detail row in whichever view is active. Focus flags, recalculation, saving,
        /// removal and the SetItem message all act on this one row, and the view is told which list
        /// to search by VorerfassungAuswahlSichtSelectedItem.
        /// </summary>
        private AALStrukVorerfassungZeile _vorerfassungLASelectedItem;

        public const string AllowFocusMengeBasisPropertyName = "AllowFocusMengeBasis";
        private bool _allowFocusMengeBasis;

        public const string AllowFocusAnsatzPropertyName = "AllowFocusAnsatz";
        private bool _allowFocusAnsatz;

        public const string AllowFocusBetragPropertyName = "AllowFocusBetrag";
        private bool _allowFocusBetrag;

        public const string ListLohnartPropertyName = "ListLohnart";
        /// <summary>
        /// Wage types still offered for the selected employee in the assign panel. ListSelectionLA
        /// holds the user's picks from it, and VorerfassungLohnartUebernehmenExecute moves picked
        /// entries out of it.
        /// </summary>
        private ObservableCollection<AMAMOLOLohnart> _listLohnart = new ObservableCollection<AMAMOLOLohnart>();

        public const string ListSelectionLAPropertyName = "ListSelectionLA";
        private ObservableCollection<AMAMOLOLohnart> _listSelectionLA = new ObservableCollection<AMAMOLOLohnart>();

        public const string ListLohnartAuswahlPropertyName = "ListLohnartAuswahl";
        /// <summary>
        /// Master grid of the per-wage-type view, replaced by AlleLohnartenLesen.
        /// </summary>
        private ObservableCollection<AMAMOLOLohnart> _listLohnartAuswahl = new ObservableCollection<AMAMOLOLohnart>();

        public const string SelectedLohnartPropertyName = "SelectedLohnart";
        private AMAMOLOLohnart _selectedLohnart;

        public const string ListVorerfassungMitarbeiterPropertyName = "ListVorerfassungMitarbeiter";
        /// <summary>
        /// Detail rows of the per-wage-type view. VorerfassungMitarbeiterLesenSicht2 replaces it
        /// through the setter, so VorerfassungLohnartZurueckSetzenCommand rechecks after each full
        /// read.
        /// </summary>
        private ObservableCollection<AALStrukVorerfassungZeile> _listVorerfassungMitarbeiter = new ObservableCollection<AALStrukVorerfassungZeile>();

        public const string ListMitarbeiterZuteilungPropertyName = "ListMitarbeiterZuteilung";
        /// <summary>
        /// Employees still offered for the selected wage type. ListSelectionMitarbeiter holds the
        /// picks, and VorerfassungMitarbeiterUebernehmenExecute removes taken employees from it.
        /// </summary>
        private ObservableCollection<AMAMOLOMitarbeiter> _listMitarbeiterZuteilung = new ObservableCollection<AMAMOLOMitarbeiter>();

        public const string ListSelectionMitarbeiterPropertyName = "ListSelectionMitarbeiter";
        private ObservableCollection<AMAMOLOMitarbeiter> _listSelectionMitarbeiter = new ObservableCollection<AMAMOLOMitarbeiter>();
        #endregion
        #region "Konstruktor"
        /// <summary>
        /// The SetItem handler is registered at construction, so row updates sent by other view
        /// models reach this instance before and after loading. WeakReferenceMessenger holds the
        /// recipient weakly, and AOCleanup removes the registration. Commands with a CanExecute
        /// method only recheck when NotifyCanExecuteChanged is called, which the setters and
        /// collection handlers of this class do wherever their inputs change.
        /// </summary>
        public UCVorerfassungViewModel()
        {
            WeakReferenceMessenger.Default.Register<SetOrAddInListUCVorerfassungViewModelMessage>(this, (r, m) =>
            {
                // Only SetItem is handled; any other list action carried by this message is
                // ignored by this view model.
                if (m.ListAction == MessageEnumListAction.SetItem)
                {
                    SetVorerfassungInInListe(m.StrukVorerfassungZeile);
                }
            });

            LoadedCommand = new RelayCommand(OnLoaded);
            AbbruchCommand = new RelayCommand(AbbruchExecute);
            MitarbeiterAktualisierenCommand = new RelayCommand(AktualisierenExecute, AktualisierenCanExecute);

            VorerfassungImportCommand = new RelayCommand(VorerfassungImportExecute);
            LohnartenUnternehmenCommand = new RelayCommand(LohnartenUnternehmenExecute);

            VorerfassungZurueckSetzenCommand = new RelayCommand(VorerfassungZurueckSetzenExecute, VorerfassungZurueckSetzenCanExecute);

            // CellValueChanging and CellValueChanged both take the DevExpress
            // CellValueChangedEventArgs. Together with RowUpdated they form the edit, recalculate
            // and save cycle of a detail row.
            CellValueChangingCommand = new RelayCommand<CellValueChangedEventArgs>(OnCellValueChanging);
            CellValueChangedCommand = new RelayCommand<CellValueChangedEventArgs>(OnCellValueChanged);
            RowUpdatedCommand = new RelayCommand<RowEventArgs>(OnRowUpdated);

            // The setters of ListSelectionLA and ListSelectionMitarbeiter notify only when the
            // whole collection is replaced. These handlers cover items added to or removed from
            // the instances created by the field initializers, so the two Übernehmen commands
            // follow the current selection.
            ListSelectionLA.CollectionChanged += ListSelectionLA_CollectionChanged;
            ListSelectionMitarbeiter.CollectionChanged += ListSelectionMitarbeiter_CollectionChanged;
            #region "Befehle Vorerfassung Sicht 1"
            // Commands for the per-employee view: assign wage types, remove a row, reset the
            // employee and reload the detail rows.
            VorerfassungLohnartZuteilenCommand = new RelayCommand(VorerfassungLohnartZuteilenExecute, VorerfassungLohnartZuteilenCanExecute);
            VorerfassungLohnartEntfernenCommand = new RelayCommand(VorerfassungLohnartEntfernenExecute, VorerfassungLohnartEntfernenCanExecute);
            VorerfassungMitarbeiterZurueckSetzenCommand = new RelayCommand(VorerfassungMitarbeiterZurueckSetzenExecute, VorerfassungMitarbeiterZurueckSetzenCanExecute);
            VorerfassungMitarbeiterRefreshCommand = new RelayCommand(VorerfassungMitarbeiterAktualisierenExecute, VorerfassungMitarbeiterAktualisierenCanExecute);
            #endregion
            #region "Befehle Vorerfassung Sicht 2"
            // VorerfassungLohnartUebernehmenCommand works on SelectedMitarbeiter and
            // ListSelectionLA, so it belongs to the per-employee flow even though it is created
            // here.
            VorerfassungLohnartUebernehmenCommand = new RelayCommand(VorerfassungLohnartUebernehmenExecute, VorerfassungLohnartUebernehmenCanExecute);
            AuswahlMitarbeiterRefreshCommand = new RelayCommand(AuswahlMitarbeiterAktualisierenExecute, AuswahlMitarbeiterAktualisierenCanExecute);

            VorerfassungSicht1TextBearbeitenCommand = new RelayCommand<AALStrukVorerfassungZeile>(VorerfassungTextBearbeitenExecute);
            #endregion

            // Commands for the per-wage-type view, the mirror of the per-employee set: assign
            // employees, reset the wage type, reload the details, take the picked employees and
            // reload the wage type list.
            VorerfassungMitarbeiterZuteilenCommand = new RelayCommand(VorerfassungMitarbeiterZuteilenExecute, VorerfassungMitarbeiterZuteilenCanExecute);
            VorerfassungLohnartZurueckSetzenCommand = new RelayCommand(VorerfassungLohnartZurueckSetzenExecute, VorerfassungLohnartZurueckSetzenCanExecute);
            VorerfassungLohnartRefreshCommand = new RelayCommand(VorerfassungLohnartAktualisierenExecute, VorerfassungLohnartAktualisierenCanExecute);
            VorerfassungMitarbeiterUebernehmenCommand = new RelayCommand(VorerfassungMitarbeiterUebernehmenExecute, VorerfassungMitarbeiterUebernehmenCanExecute);
            AuswahlLohnartRefreshCommand = new RelayCommand(AuswahlLohnartAktualisierenExecute, AuswahlLohnartAktualisierenCanExecute);
        }
        #endregion
        #region "Properties"
        #region "Commands"
        /// <summary>
        /// All commands are created once in the constructor; the private setters keep views from
        /// swapping them after bindings are made.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }
        public RelayCommand MitarbeiterAktualisierenCommand { get; private set; }

        public RelayCommand VorerfassungImportCommand { get; private set; }
        public RelayCommand LohnartenUnternehmenCommand { get; private set; }

        public RelayCommand<AALStrukVorerfassungZeile> VorerfassungSicht1TextBearbeitenCommand { get; private set; }
        public RelayCommand<AALStrukVorerfassungZeile> VorerfassungSicht2TextBearbeitenCommand { get; private set; }

        public RelayCommand VorerfassungLohnartZuteilenCommand { get; private set; }
        public RelayCommand VorerfassungMitarbeiterZuteilenCommand { get; private set; }
        public RelayCommand VorerfassungLohnartEntfernenCommand { get; private set; }
        public RelayCommand VorerfassungMitarbeiterZurueckSetzenCommand { get; private set; }
        public RelayCommand VorerfassungLohnartZurueckSetzenCommand { get; private set; }
        public RelayCommand VorerfassungZurueckSetzenCommand { get; private set; }
        public RelayCommand VorerfassungMitarbeiterRefreshCommand { get; private set; }
        public RelayCommand VorerfassungLohnartRefreshCommand { get; private set; }
        public RelayCommand VorerfassungLohnartUebernehmenCommand { get; private set; }
        public RelayCommand VorerfassungMitarbeiterUebernehmenCommand { get; private set; }
        public RelayCommand AuswahlMitarbeiterRefreshCommand { get; private set; }
        public RelayCommand AuswahlLohnartRefreshCommand { get; private set; }
        #endregion
        #region "Events"
        /// <summary>
        /// These carry DevExpress grid event arguments into the view model so the grid's edit
        /// events can run recalculation and saving without code-behind.
        /// </summary>
        public RelayCommand<CellValueChangedEventArgs> CellValueChangingCommand { get; private set; }
        public RelayCommand<CellValueChangedEventArgs> CellValueChangedCommand { get; private set; }
        public RelayCommand<RowEventArgs> RowUpdatedCommand { get; private set; }
        #endregion
        #region "Eigenschaften"
        public bool? EingabeIstGesperrt
        {
            get
            {
                return _eingabeIstGesperrt;
            }
            set
            {
                if (_eingabeIstGesperrt == value)
                {
                    return;
                }
                _eingabeIstGesperrt = value;
                OnPropertyChanged(EingabeIstGesperrtPropertyName);
            }
        }
        public bool AktuellesKalenderjahrVorhanden
        {
            get
            {
                return _aktuellesKalenderjahrVorhanden;
            }
            set
            {
                if (_aktuellesKalenderjahrVorhanden == value)
                {
                    return;
                }
                _aktuellesKalenderjahrVorhanden = value;
                OnPropertyChanged(AktuellesKalenderjahrVorhandenPropertyName);
            }
        }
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
        public string ButtonTextEntfernenZuruecksetzen
        {
            get
            {
                return _buttonTextEntfernenZuruecksetzen;
            }
            set
            {
                if (_buttonTextEntfernenZuruecksetzen == value)
                {
                    return;
                }
                _buttonTextEntfernenZuruecksetzen = value;
                OnPropertyChanged(ButtonTextEntfernenZuruecksetzenPropertyName);
            }
        }
        public string ButtonTextEntfernenZuruecksetzenShortcut
        {
            get
            {
                return _buttonTextEntfernenZuruecksetzenShortcut;
            }
            set
            {
                if (_buttonTextEntfernenZuruecksetzenShortcut == value)
                {
                    return;
                }
                _buttonTextEntfernenZuruecksetzenShortcut = value;
                OnPropertyChanged(ButtonTextEntfernenZuruecksetzenShortcutPropertyName);
            }
        }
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
        public bool VisibilityColumnBildText
        {
            get
            {
                return _visibilityColumnBildText;
            }
            set
            {
                if (_visibilityColumnBildText == value)
                {
                    return;
                }
                _visibilityColumnBildText = value;
                OnPropertyChanged(VisibilityColumnBildTextPropertyName);
            }
        }
        public ObservableCollection<AMAMOLOAbrechnungsPeriode> ListAbrechnungsPeriode
        {
            get
            {
                return _listAbrechnungsPeriode;
            }
            set
            {
                if (_listAbrechnungsPeriode == value)
                {
                    return;
                }
                _listAbrechnungsPeriode = value;
                OnPropertyChanged(ListAbrechnungsPeriodePropertyName);
            }
        }
        public AMAMOLOAbrechnungsPeriode SelectedAbrechnungsPeriode
        {
            get
            {
                return _selectedAbrechnungsPeriode;
            }
            set
            {
                if (_selectedAbrechnungsPeriode == value)
                {
                    return;
                }
                _selectedAbrechnungsPeriode = value;
                OnPropertyChanged(SelectedAbrechnungsPeriodePropertyName);
                // When a period is chosen and the status is anything but Alle, the date filter
                // follows the period: it becomes the new period's AMAAPDatumBis. Once the panel
                // has loaded, the date setter then reloads the master list of the current view.
                if (SelectedAbrechnungsPeriode != null && MitarbeiterAuswahlStatusSelectedItem != null && MitarbeiterAuswahlStatusSelectedItem.ID != (int)AMAMOLOMitarbeiter.AMAMOEnumMitarbeiterAuswahlStatus.Alle)
                {
                    MitarbeiterAuswahlPerDatum = SelectedAbrechnungsPeriode.AMAAPDatumBis;
                }
                // Re-applies the selected employee or wage type so that its detail rows and
                // assignable lists are read again for the new period. The three reset commands
                // then recheck, because each depends on the selected period.
                AktuellerMitarbeiterLohnartSetzen();
                VorerfassungZurueckSetzenCommand.NotifyCanExecuteChanged();
                VorerfassungMitarbeiterZurueckSetzenCommand.NotifyCanExecuteChanged();
                VorerfassungLohnartZurueckSetzenCommand.NotifyCanExecuteChanged();
            }
        }
        public int AbrechnungsPeriode
        {
            get
            {
                return _abrechnungsPeriode;
            }
            set
            {
                if (_abrechnungsPeriode == value)
                {
                    return;
                }
                _abrechnungsPeriode = value;
                OnPropertyChanged(AbrechnungsPeriodePropertyName);
            }
        }
        public List<AOLOVorerfassungAuswahlSicht> ListVorerfassungAuswahlSicht
        {
            get
            {
                return _listVorerfassungAuswahlSicht;
            }
            set
            {
                if (_listVorerfassungAuswahlSicht == value)
                {
                    return;
                }
                _listVorerfassungAuswahlSicht = value;
                OnPropertyChanged(ListVorerfassungAuswahlSichtPropertyName);
            }
        }
        public AOLOVorerfassungAuswahlSicht VorerfassungAuswahlSichtSelectedItem
        {
            get
            {
                return _vorerfassungAuswahlSichtSelectedItem;
            }
            set
            {
                if (_vorerfassungAuswahlSichtSelectedItem == value)
                {
                    return;
                }
                _vorerfassungAuswahlSichtSelectedItem = value;
                OnPropertyChanged(VorerfassungAuswahlSichtSelectedItemPropertyName);
                // The view with ID 1 shows the employee-oriented parts and every other ID hides
                // them. AlleDatenJeNachSichtLesen then clears the other view's selection and reads
                // the master list for the chosen view. Assigning null only raises PropertyChanged
                // and reads nothing.
                if (_vorerfassungAuswahlSichtSelectedItem != null)
                {
                    if (_vorerfassungAuswahlSichtSelectedItem.ID == 1)
                    {
                        VisibilityMitarbeiterSicht = true;
                    }
                    else
                    {
                        VisibilityMitarbeiterSicht = false;
                    }
                    AlleDatenJeNachSichtLesen();
                }
            }
        }
        public bool VisibilityMitarbeiterSicht
        {
            get
            {
                return _visibilityMitarbeiterSicht;
            }
            set
            {
                if (_visibilityMitarbeiterSicht == value)
                {
                    return;
                }
                _visibilityMitarbeiterSicht = value;
                OnPropertyChanged(VisibilityMitarbeiterSichtPropertyName);
            }
        }
        public List<AOLOMitarbeiterAuswahlStatus> ListMitarbeiterAuswahlStatus
        {
            get
            {
                return _listMitarbeiterAuswahlStatus;
            }
            set
            {
                if (_listMitarbeiterAuswahlStatus == value)
                {
                    return;
                }
                _listMitarbeiterAuswahlStatus = value;
                OnPropertyChanged(ListMitarbeiterAuswahlStatusPropertyName);
            }
        }
        public AOLOMitarbeiterAuswahlStatus MitarbeiterAuswahlStatusSelectedItem
        {
            get
            {
                return _mitarbeiterAuswahlStatusSelectedItem;
            }
            set
            {
                if (_mitarbeiterAuswahlStatusSelectedItem == value)
                {
                    return;
                }
                _mitarbeiterAuswahlStatusSelectedItem = value;
                OnPropertyChanged(MitarbeiterAuswahlStatusSelectedItemPropertyName);
                if (_mitarbeiterAuswahlStatusSelectedItem != null)
                {
                    // Status ID 1 drops the date filter and hides the date picker. If a date was
                    // set and the panel has loaded, clearing it triggers a reload through the date
                    // setter.
                    if (_mitarbeiterAuswahlStatusSelectedItem.ID == 1) //Anzeigen 
                    {
                        MitarbeiterAuswahlPerDatum = null;
                        VisibilityAuswahlPerDatum = false;
                    }
                    else
                    {
                        // A missing date gets a default, and the date setter turns that assignment
                        // into a reload. If a date is already set it does not change, so the date
                        // setter would not fire. The explicit AktualisierenExecute then supplies
                        // the reload for the new status, again only after loading.
                        if (MitarbeiterAuswahlPerDatum == null)
                        {
                            if (SelectedAbrechnungsPeriode != null)
                            {
                                MitarbeiterAuswahlPerDatum = SelectedAbrechnungsPeriode.AMAAPDatumBis;
                            }
                            else
                            {
                                MitarbeiterAuswahlPerDatum = DateTime.Now.Date;
                            }
                        }
                        else
                        {
                            if (MPanelGeladen)
                            {
                                AktualisierenExecute();
                            }
                        }
                        // Every status other than ID 1 shows the date picker, including when the
                        // date was just defaulted above.
                        VisibilityAuswahlPerDatum = true;
                    }
                }
            }
        }
        public DateTime? MitarbeiterAuswahlPerDatum
        {
            get
            {
                return _mitarbeiterAuswahlPerDatum;
            }
            set
            {
                if (_mitarbeiterAuswahlPerDatum == value)
                {
                    return;
                }
                _mitarbeiterAuswahlPerDatum = value;
                OnPropertyChanged(MitarbeiterAuswahlPerDatumPropertyName);
                // Reloads the master list of the current view for the new date, but only after
                // OnLoaded finished, so default dates set during the first load cause no query.
                if (MPanelGeladen)
                {
                    AktualisierenExecute();
                }
            }
        }
        public bool VisibilityAuswahlPerDatum
        {
            get
            {
                return _visibilityAuswahlPerDatum;
            }
            set
            {
                if (_visibilityAuswahlPerDatum == value)
                {
                    return;
                }
                _visibilityAuswahlPerDatum = value;
                OnPropertyChanged(VisibilityAuswahlPerDatumPropertyName);
            }
        }
        public ObservableCollection<AMAMOLOMitarbeiter> ListMitarbeiter
        {
            get
            {
                return _listMitarbeiter;
            }
            set
            {
                if (_listMitarbeiter == value)
                {
                    return;
                }
                _listMitarbeiter = value;
                OnPropertyChanged(ListMitarbeiterPropertyName);
            }
        }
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
                // Every change, including to null, opens its own context and rebuilds the detail
                // rows. With null, VorerfassungLohnartenLesenSicht1 only empties both detail
                // lists. ListLohnart is reread only when a period is selected.
                _selectedMitarbeiter = value;
                OnPropertyChanged(SelectedMitarbeiterPropertyName);

                using (AOMandantLohnContextCore lAoMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lAoMandantLohnContextCore);
                    VorerfassungLohnartenLesenSicht1(lAoMandantLohnContextCore);
                    if (SelectedAbrechnungsPeriode != null)
                    {
                        ListLohnart = AMADBLOLohnart.SelectAllNotInVorerfassung(lAoMandantLohnContextCore, SelectedMitarbeiter, AALGlobal.GLLOKalenderJahr, SelectedAbrechnungsPeriode.AMAAPPeriodeID);
                    }
                }
                // Both commands depend on SelectedMitarbeiter, so they recheck on every change of
                // it.
                VorerfassungLohnartZuteilenCommand.NotifyCanExecuteChanged();
                VorerfassungMitarbeiterZurueckSetzenCommand.NotifyCanExecuteChanged();
            }
        }

        public ObservableCollection<AALStrukVorerfassungZeile> ListVorerfassungLA
        {
            get
            {
                return _listVorerfassungLA;
            }
            set
            {
                if (_listVorerfassungLA == value)
                {
                    return;
                }
                _listVorerfassungLA = value;
                OnPropertyChanged(ListVorerfassungLAPropertyName);
                // Replacing the detail list changes what the employee reset can act on.
                VorerfassungMitarbeiterZurueckSetzenCommand.NotifyCanExecuteChanged();
            }
        }
        public AALStrukVorerfassungZeile VorerfassungLASelectedItem
        {
            get
            {
                return _vorerfassungLASelectedItem;
            }
            set
            {
                if (_vorerfassungLASelectedItem == value)
                {
                    return;
                }
                _vorerfassungLASelectedItem = value;
                OnPropertyChanged(VorerfassungLASelectedItemPropertyName);
                // For a row whose Lohnart AOUTools.EingabeGesperrt reports with only the Betrag
                // locked, Menge/Basis and Ansatz can take focus and Betrag cannot. In read-only
                // mode all three are blocked regardless of the Lohnart. When the new item is null
                // or has no VorerfassungLA or Lohnart, the three flags keep their previous values.
                if (_vorerfassungLASelectedItem != null && _vorerfassungLASelectedItem.VorerfassungLA != null && _vorerfassungLASelectedItem.VorerfassungLA.Lohnart != null)
                {
                    if (NurAnzeigen)
                    {
                        AllowFocusMengeBasis = false;
                        AllowFocusAnsatz = false;
                        AllowFocusBetrag = false;
                    }
                    else
                    {
                        AALStrukLohnartzeile lAALStrukLohnartzeile = AOUTools.EingabeGesperrt(_vorerfassungLASelectedItem.VorerfassungLA.Lohnart);
                        AllowFocusMengeBasis = !lAALStrukLohnartzeile.IsBasisMengeGesperrt;
                        AllowFocusAnsatz = !lAALStrukLohnartzeile.IsAnsatzGesperrt;
                        AllowFocusBetrag = !lAALStrukLohnartzeile.IsBetragGesperrt;
                    }
                }
                // Entfernen depends on the selected row's Zeilentyp, so it rechecks whenever the
                // row selection changes.
                VorerfassungLohnartEntfernenCommand.NotifyCanExecuteChanged();
            }
        }
        public bool AllowFocusMengeBasis
        {
            get
            {
                return _allowFocusMengeBasis;
            }
            set
            {
                if (_allowFocusMengeBasis == value)
                {
                    return;
                }
                _allowFocusMengeBasis = value;
                OnPropertyChanged(AllowFocusMengeBasisPropertyName);
            }
        }
        public bool AllowFocusAnsatz
        {
            get
            {
                return _allowFocusAnsatz;
            }
            set
            {
                if (_allowFocusAnsatz == value)
                {
                    return;
                }
                _allowFocusAnsatz = value;
                OnPropertyChanged(AllowFocusAnsatzPropertyName);
            }
        }
        public bool AllowFocusBetrag
        {
            get
            {
                return _allowFocusBetrag;
            }
            set
            {
                if (_allowFocusBetrag == value)
                {
                    return;
                }
                _allowFocusBetrag = value;
                OnPropertyChanged(AllowFocusBetragPropertyName);
            }
        }
        public ObservableCollection<AMAMOLOLohnart> ListLohnart
        {
            get
            {
                return _listLohnart;
            }
            set
            {
                if (_listLohnart == value)
                {
                    return;
                }
                _listLohnart = value;
                OnPropertyChanged(ListLohnartPropertyName);
            }
        }
        public ObservableCollection<AMAMOLOLohnart> ListSelectionLA
        {
            get
            {
                return _listSelectionLA;
            }
            set
            {
                if (_listSelectionLA == value)
                {
                    return;
                }
                _listSelectionLA = value;
                OnPropertyChanged(ListSelectionLAPropertyName);
                // Replacing the selection collection rechecks Übernehmen. Changes inside the
                // collection are covered by ListSelectionLA_CollectionChanged.
                VorerfassungLohnartUebernehmenCommand.NotifyCanExecuteChanged();
            }
        }
        public ObservableCollection<AMAMOLOLohnart> ListLohnartAuswahl
        {
            get
            {
                return _listLohnartAuswahl;
            }
            set
            {
                if (_listLohnartAuswahl == value)
                {
                    return;
                }
                _listLohnartAuswahl = value;
                OnPropertyChanged(ListLohnartAuswahlPropertyName);
            }
        }
        public AMAMOLOLohnart SelectedLohnart
        {
            get
            {
                return _selectedLohnart;
            }
            set
            {
                if (_selectedLohnart == value)
                {
                    return;
                }
                _selectedLohnart = value;
                OnPropertyChanged(SelectedLohnartPropertyName);
                // This mirrors SelectedMitarbeiter for the per-wage-type view: it rebuilds the
                // detail rows and, when a period is selected, rereads the employees still
                // assignable to this wage type. The query reads
                // MitarbeiterAuswahlStatusSelectedItem.ID, and OnLoaded sets a status before any
                // view is chosen.
                using (AOMandantLohnContextCore lAoMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lAoMandantLohnContextCore);
                    VorerfassungMitarbeiterLesenSicht2(lAoMandantLohnContextCore);
                    if (SelectedAbrechnungsPeriode != null)
                    {
                        ListMitarbeiterZuteilung = AMADBLOMitarbeiter.SelectAllNotInVorerfassungNEU(lAoMandantLohnContextCore, SelectedLohnart, AALGlobal.GLLOKalenderJahr, SelectedAbrechnungsPeriode, MitarbeiterAuswahlStatusSelectedItem.ID, MitarbeiterAuswahlPerDatum);
                    }
                }
                // Both commands depend on SelectedLohnart.
                VorerfassungMitarbeiterZuteilenCommand.NotifyCanExecuteChanged();
                VorerfassungLohnartZurueckSetzenCommand.NotifyCanExecuteChanged();
            }
        }
        public ObservableCollection<AALStrukVorerfassungZeile> ListVorerfassungMitarbeiter
        {
            get
            {
                return _listVorerfassungMitarbeiter;
            }
            set
            {
                if (_listVorerfassungMitarbeiter == value)
                {
                    return;
                }
                _listVorerfassungMitarbeiter = value;
                OnPropertyChanged(ListVorerfassungMitarbeiterPropertyName);
                // Rechecks the wage type reset, which counts the type 1 rows in this list.
                VorerfassungLohnartZurueckSetzenCommand.NotifyCanExecuteChanged();
            }
        }
        public ObservableCollection<AMAMOLOMitarbeiter> ListMitarbeiterZuteilung
        {
            get
            {
                return _listMitarbeiterZuteilung;
            }
            set
            {
                if (_listMitarbeiterZuteilung == value)
                {
                    return;
                }
                _listMitarbeiterZuteilung = value;
                OnPropertyChanged(ListMitarbeiterZuteilungPropertyName);
            }
        }
        public ObservableCollection<AMAMOLOMitarbeiter> ListSelectionMitarbeiter
        {
            get
            {
                return _listSelectionMitarbeiter;
            }
            set
            {
                if (_listSelectionMitarbeiter == value)
                {
                    return;
                }
                _listSelectionMitarbeiter = value;
                OnPropertyChanged(ListSelectionMitarbeiterPropertyName);
                // Same as ListSelectionLA: the replacement case is handled here, and in-place
                // changes are handled by ListSelectionMitarbeiter_CollectionChanged.
                VorerfassungMitarbeiterUebernehmenCommand.NotifyCanExecuteChanged();
            }
        }
        #endregion "Eigenschaften"
        #endregion "Properties"
        #region "Aktionen"
        /// <summary>
        /// Closing is not done here: CloseFenster asks the main module to close this function's
        /// window.
        /// </summary>
        private void AbbruchExecute()
        {
            CloseFenster();
        }
        /// <summary>
        /// Shared reload entry for MitarbeiterAktualisierenCommand and the date and status setters.
        /// It clears the other view's selection and rereads the master list of the current view.
        /// </summary>
        private void AktualisierenExecute()
        {
            AlleDatenJeNachSichtLesen();
        }
        public bool AktualisierenCanExecute()
        {
            return true;
        }
        /// <summary>
        /// Opens the import dialog modally over the main window with the selected period as its
        /// start value. The main module is dimmed through an opacity message for the duration.
        /// Errors are logged, not rethrown. The finally block restores the cursor and sends opacity
        /// 100 whether or not the dialog opened.
        /// </summary>
        private void VorerfassungImportExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
                WIVorerfassungImportDetailView lWIVorerfassungImportDetailView = new WIVorerfassungImportDetailView();
                WIVorerfassungImportDetailViewModel lWIVorerfassungImportDetailViewModel = null;
                // The view may bring its own DataContext. It is reused only when its runtime type
                // is exactly WIVorerfassungImportDetailViewModel; a derived type would not match
                // GetType() and gets replaced by a new instance.
                if (lWIVorerfassungImportDetailView.DataContext != null
                    && lWIVorerfassungImportDetailView.DataContext.GetType() == typeof(WIVorerfassungImportDetailViewModel))
                {
                    lWIVorerfassungImportDetailViewModel = (WIVorerfassungImportDetailViewModel)lWIVorerfassungImportDetailView.DataContext;
                }
                else
                {
                    lWIVorerfassungImportDetailViewModel = new WIVorerfassungImportDetailViewModel();
                    lWIVorerfassungImportDetailView.DataContext = lWIVorerfassungImportDetailViewModel;
                }
                lWIVorerfassungImportDetailView.Owner = Application.Current.MainWindow;
                lWIVorerfassungImportDetailView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                lWIVorerfassungImportDetailViewModel.StartOwnerWindow = lWIVorerfassungImportDetailView;
                lWIVorerfassungImportDetailViewModel.StartAbrechnungsperiode = SelectedAbrechnungsPeriode;
                lWIVorerfassungImportDetailView.ShowDialog();
                // After a confirmed import the master list of the current view is reread. Because
                // the master-list reads restore the previous selection, the detail rows are
                // refreshed too whenever the restored instance differs from the one selected
                // before.
                if (lWIVorerfassungImportDetailViewModel.DialogResult && VorerfassungAuswahlSichtSelectedItem != null)
                {
                    if (VorerfassungAuswahlSichtSelectedItem.ID == 1)
                    {
                        AuswahlMitarbeiterAktualisierenExecute();
                    }
                    else
                    {
                        AuswahlLohnartAktualisierenExecute();
                    }
                }
                // AOCleanup on the dialog view runs after ShowDialog has returned, so the dialog
                // is closed by then.
                if (lWIVorerfassungImportDetailView != null)
                {
                    lWIVorerfassungImportDetailView.AOCleanup();
                }
                lWIVorerfassungImportDetailView = null;
                lWIVorerfassungImportDetailViewModel = null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
            }
        }
        /// <summary>
        /// Same dialog pattern as the import, without a start period and without a reload
        /// afterwards. Preset changes made in the dialog therefore show in the detail rows only on
        /// the next detail read, for example after another employee or wage type is selected.
        /// </summary>
        private void LohnartenUnternehmenExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
                WIVorerfassungUnternehmenLAView lWIVorerfassungUnternehmenLAView = new WIVorerfassungUnternehmenLAView();
                WIVorerfassungUnternehmenLAViewModel lWIVorerfassungUnternehmenLAViewModel = null;
                if (lWIVorerfassungUnternehmenLAView.DataContext != null
                    && lWIVorerfassungUnternehmenLAView.DataContext.GetType() == typeof(WIVorerfassungUnternehmenLAViewModel))
                {
                    lWIVorerfassungUnternehmenLAViewModel = (WIVorerfassungUnternehmenLAViewModel)lWIVorerfassungUnternehmenLAView.DataContext;
                }
                else
                {
                    lWIVorerfassungUnternehmenLAViewModel = new WIVorerfassungUnternehmenLAViewModel();
                    lWIVorerfassungUnternehmenLAView.DataContext = lWIVorerfassungUnternehmenLAViewModel;
                }
                lWIVorerfassungUnternehmenLAView.Owner = Application.Current.MainWindow;
                lWIVorerfassungUnternehmenLAView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                lWIVorerfassungUnternehmenLAViewModel.StartOwnerWindow = lWIVorerfassungUnternehmenLAView;
                lWIVorerfassungUnternehmenLAView.ShowDialog();
                if (lWIVorerfassungUnternehmenLAView != null)
                {
                    lWIVorerfassungUnternehmenLAView.AOCleanup();
                }
                lWIVorerfassungUnternehmenLAViewModel = null;
                lWIVorerfassungUnternehmenLAView = null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
            }
        }
        /// <summary>
        /// Can run on every Loaded event. The parts that must happen once sit behind the check on
        /// an empty period list, and the rest is safe to repeat.
        /// </summary>
        private void OnLoaded()
        {
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            // WeakReferenceMessenger throws when the same recipient registers twice for one
            // message type, so the old registration is removed before registering again on a
            // repeated load.
            WeakReferenceMessenger.Default.Unregister<OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage>(this);
            WeakReferenceMessenger.Default.Register<OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage>(this, (r, m) =>
            {
                OnChangedLOGeschaeftsJahr();
            });

            SetNurAnzeigen();
            // The period list is empty only on the first load, or after AOCleanup cleared it. In
            // that case the periods are read and a period is selected, the status AlleAktiven is
            // preset, and the view with ID 1 is chosen, which reads the data. Because
            // MPanelGeladen is still false, the status and date setters do not reload on their own
            // here.
            if (ListAbrechnungsPeriode.Count == 0)
            {
                AbrechnungsPeriodenLesen();
                if (ListMitarbeiterAuswahlStatus != null)
                {
                    MitarbeiterAuswahlStatusSelectedItem = ListMitarbeiterAuswahlStatus.Find(f => f.ID == (int)AMAMOLOMitarbeiter.AMAMOEnumMitarbeiterAuswahlStatus.AlleAktiven);
                }
                if (ListVorerfassungAuswahlSicht != null)
                {
                    VorerfassungAuswahlSichtSelectedItem = ListVorerfassungAuswahlSicht.Find(f => f.ID == 1);
                }
                SetFocus();
            }

            //Eventuelle Referenz muss nach Mandant setzung erfolgen!
            VisibilityColumnBildText = false;
            // The text column is shown for any Mandant whose AMAMLTextZuLohnabrechungsZeile is not
            // 1. Without a loaded Mandant it stays hidden.
            if (AALGlobal.GLMandantLohn != null)
            {
                if (AALGlobal.GLMandantLohn.AMAMLTextZuLohnabrechungsZeile != 1)
                {
                    VisibilityColumnBildText = true;
                }
            }
            CheckAktuellesKalenderjahrVorhanden();
            SetTitel();
            SetToolTipText();
            // From here on, status and date changes reload data directly.
            MPanelGeladen = true;
            AALGlobal.SetMouseCursorToNull();
        }
        /// <summary>
        /// Handler for the year-change message registered in OnLoaded. Rereading the periods sets a
        /// new SelectedAbrechnungsPeriode when a matching period exists, and its setter reloads the
        /// selected details.
        /// </summary>
        private void OnChangedLOGeschaeftsJahr()
        {
            CheckAktuellesKalenderjahrVorhanden();
            AbrechnungsPeriodenLesen();
            SetTitel();
        }
        /// <summary>
        /// A calendar year of 0 means none is selected. For example, 0 sets
        /// AktuellesKalenderjahrVorhanden to false, and any other value sets it to true.
        /// </summary>
        private void CheckAktuellesKalenderjahrVorhanden()
        {
            if (AALGlobal.GLLOKalenderJahr == 0)
            {
                AktuellesKalenderjahrVorhanden = false;
            }
            else
            {
                AktuellesKalenderjahrVorhanden = true;
            }
        }
        private void CloseFenster()
        {
            // The main module content view receives the function identifier and closes the
            // matching window.
            WeakReferenceMessenger.Default.Send(new AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOVorerfassungWindow));
        }
        private void SetFocus()
        {
            // The view resolves the element by this name and focuses the period combo box.
            WeakReferenceMessenger.Default.Send(new SetFocusEelementUCVorerfassungViewMessage("comboBoxEditAbrechnungsperiode"));
        }
        /// <summary>
        /// NurAnzeigen becomes true only when the permission lookup for the logged-in user's
        /// security group and these fixed object identifiers returns the NurAnzeigen code; any
        /// other code leaves full editing. EingabeIstGesperrt and NurAnzeigenInvers are then
        /// derived from it. For example, a NurAnzeigen result gives true, true and false.
        /// </summary>
        private void SetNurAnzeigen()
        {
            NurAnzeigen = false;
            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 602000, 602010) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.NurAnzeigen)
            {
                NurAnzeigen = true;
            }
            EingabeIstGesperrt = NurAnzeigen;
            NurAnzeigenInvers = !NurAnzeigen;
        }
        /// <summary>
        /// Joins the resource title and the calendar year text with " - " when a year exists.
        /// Otherwise it shows only the text from AOUTools, which covers the no-year case.
        /// Exceptions are logged and leave the previous title.
        /// </summary>
        private void SetTitel()
        {
            try
            {
                AALStrukKalenderjahr lAALStrukKalenderjahr = AOUTools.SetKalenderjahrText();
                if (lAALStrukKalenderjahr.KalenderjahrVorhanden == true)
                {
                    Text = AOResource.TXT_Vorerfassung + " - " + lAALStrukKalenderjahr.KalenderjahrText;
                }
                else
                {
                    Text = lAALStrukKalenderjahr.KalenderjahrText;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }
        /// <summary>
        /// The button caption and shortcut follow the mode: the Anzeigen texts in read-only mode
        /// and the Aendern texts otherwise.
        /// </summary>
        private void SetToolTipText()
        {
            if (NurAnzeigen == true)
            {
                ButtonTextAendernAnzeigen = AOResource.BUT_Anzeigen;
                ButtonTextAendernAnzeigenShortcut = AOResource.BUT_Anzeigen_Shortcut;
            }
            else
            {
                ButtonTextAendernAnzeigen = AOResource.BUT_Aendern;
                ButtonTextAendernAnzeigenShortcut = AOResource.BUT_Aendern_Shortcut;
            }
        }
        private void SetToolTipTextButtonEntfernenZuruecksetzten()
        {
            ButtonTextEntfernenZuruecksetzen = AOResource.BUT_Zuruecksetzen;
            if (VorerfassungLASelectedItem != null && VorerfassungLASelectedItem.Zeilentyp == 1) //Gleich wie Mitarbeiter zuteilen, darf entfernen.
            {
                ButtonTextEntfernenZuruecksetzen = AOResource.BUT_Entfernen;
            }
        }
        #endregion "Aktionen"

        #region "Abrechnungsperiode"
        /// <summary>
        /// Reads the year's periods and picks the one to preselect from the first payroll head
        /// returned. With heads and the current year, periods 1 to 11 advance by one: a head at
        /// period 4 selects period 5, period 12 stays 12, and in other years the head's period is
        /// used unchanged. Without heads it uses the current month in the current year and period 1
        /// in other years.
        /// </summary>
        private void AbrechnungsPeriodenLesen()
        {
            int _tmpAbrechnungsPeriode = 0;
            try
            {
                using (AOMandantLohnContextCore lAoMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    ListAbrechnungsPeriode = AMADBLOAbrechnungsPeriode.SelectAllIncludeNoTracking(lAoMandantLohnContextCore, AALGlobal.GLLOKalenderJahr, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                    List<AMAMOLOLohndatenKopf> lListLohndatenKopf = new List<AMAMOLOLohndatenKopf>(AMADBLOLohndatenKopf.SelectAll(lAoMandantLohnContextCore, AALGlobal.GLLOKalenderJahr));
                    if (lListLohndatenKopf != null && lListLohndatenKopf.Count > 0)
                    {
                        _tmpAbrechnungsPeriode = lListLohndatenKopf[0].AMAAPPeriodeID;
                        if (_tmpAbrechnungsPeriode > 0 && _tmpAbrechnungsPeriode < 12)
                        {
                            if (AALGlobal.GLLOKalenderJahr == DateTime.Now.Year)
                            {
                                _tmpAbrechnungsPeriode += 1;
                            }
                        }
                    }
                    else if (AALGlobal.GLLOKalenderJahr == DateTime.Now.Year)
                    {
                        _tmpAbrechnungsPeriode = DateTime.Now.Month;    //Aktuelle Periode vorerfassen.
                    }
                    else
                    {
                        _tmpAbrechnungsPeriode = 1;                 //Erste Periode vorerfassen
                    }
                }
                if (ListAbrechnungsPeriode != null)
                {
                    // The selection is set after the context has been disposed, so the setter's
                    // reloads open their own contexts. If no period has the computed ID, the
                    // previous selection stays as it was.
                    AMAMOLOAbrechnungsPeriode lAbrechnungsPeriodeTmp = ListAbrechnungsPeriode.Where(w => w.AMAAPPeriodeID == _tmpAbrechnungsPeriode).FirstOrDefault();
                    if (lAbrechnungsPeriodeTmp != null)
                    {
                        SelectedAbrechnungsPeriode = lAbrechnungsPeriodeTmp;
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        #endregion "Abrechnungsperiode"

        #region "Daten lesen"
        private void AlleDatenJeNachSichtLesen()
        {
            try
            {
                // The other view's selection is reset first. Its setter runs with null, which
                // empties both detail lists, so no rows of the previous view stay visible. The
                // master list of the chosen view is read afterwards.
                if (VorerfassungAuswahlSichtSelectedItem != null)
                {
                    if (VorerfassungAuswahlSichtSelectedItem.ID == 1)   //Mitarbeiter
                    {
                        //Details zurücksetzen.
                        SelectedLohnart = null;
                        //Mitarbeiter lesen
                        AlleMitarbeiterLesen();
                    }
                    else   //Lohnarten
                    {
                        //Details zurücksetzen.
                        SelectedMitarbeiter = null;
                        //Lohnarten lesen.
                        AlleLohnartenLesen();
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Setting null and then the same instance passes the setter's equality check twice, so the
        /// detail rows are read again for the current period. Assigning the same instance directly
        /// would return early and skip the reload. Nothing happens while no view or no item is
        /// selected.
        /// </summary>
        private void AktuellerMitarbeiterLohnartSetzen()
        {
            try
            {
                if (VorerfassungAuswahlSichtSelectedItem != null)
                {
                    if (VorerfassungAuswahlSichtSelectedItem.ID == 1)   //Mitarbeiter
                    {
                        if (SelectedMitarbeiter != null)
                        {
                            AMAMOLOMitarbeiter lSelectedMitarbeiterTmp = SelectedMitarbeiter;
                            SelectedMitarbeiter = null;
                            SelectedMitarbeiter = lSelectedMitarbeiterTmp;
                        }
                    }
                    else   //Lohnarten
                    {
                        if (SelectedLohnart != null)
                        {
                            AMAMOLOLohnart lSelectedLohnartTmp = SelectedLohnart;
                            SelectedLohnart = null;
                            SelectedLohnart = lSelectedLohnartTmp;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        #region "Sicht 1: Für jeden Mitarbeiter"
        /// <summary>
        /// Reads the employee master list for the selected status and date and restores the
        /// previous selection by MitarbeiterID. If that employee is gone, the view is asked to
        /// focus the first row instead. The restore sits in finally, so it also runs after a logged
        /// read error.
        /// </summary>
        private void AlleMitarbeiterLesen()
        {
            AALGlobal.SetMouseCursorToWait();
            AMAMOLOMitarbeiter _altMitarbeiter = null;
            List<AMAMOLOMitarbeiter> lListMitarbeiter = new List<AMAMOLOMitarbeiter>();

            try
            {
                // The old selection is kept only as a key. The comparison below is by
                // AMAMIMitarbeiterID, not by reference.
                _altMitarbeiter = SelectedMitarbeiter;
                if (ListMitarbeiter != null)
                {
                    ListMitarbeiter.Clear();
                }

                // Assigning the status runs its setter. After loading, that setter can set the
                // date and start a reload of its own before this read continues.
                if (MitarbeiterAuswahlStatusSelectedItem == null && ListMitarbeiterAuswahlStatus != null)
                {
                    MitarbeiterAuswahlStatusSelectedItem = ListMitarbeiterAuswahlStatus.Find(f => f.ID == (int)AMAMOLOMitarbeiter.AMAMOEnumMitarbeiterAuswahlStatus.AlleAktiven);
                }

                // Without a period or status the list stays empty after the Clear above.
                if (SelectedAbrechnungsPeriode != null && MitarbeiterAuswahlStatusSelectedItem != null)
                {
                    using (AOMandantLohnContextCore lAoMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(lAoMandantLohnContextCore);
                        lListMitarbeiter = new List<AMAMOLOMitarbeiter>(AMADBLOMitarbeiter.SelectAllMitAuswahlStatus(lAoMandantLohnContextCore, MitarbeiterAuswahlStatusSelectedItem.ID, MitarbeiterAuswahlPerDatum, null, null));
                        if (lListMitarbeiter != null && lListMitarbeiter.Count > 0)
                        {
                            // Employees are sorted by name and then first name. When the Mandant's
                            // standard sort is PersonalNr, they are reordered by Personalnummer.
                            // Enumerable.OrderBy is stable, so employees sharing a number keep the
                            // name order. Any other configured value keeps the name order.
                            lListMitarbeiter = new List<AMAMOLOMitarbeiter>(lListMitarbeiter.OrderBy(o => o.AMAMIName).ThenBy(o => o.AMAMIVorname));
                            if (AALGlobal.GLMandantLohn != null)
                            {
                                if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung != null &&
                                    AALGlobal.GLMandantLohn.AMAMLStandardSortierung != (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.NichtDefiniert)
                                {
                                    if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.PersonalNr)
                                    {
                                        lListMitarbeiter = new List<AMAMOLOMitarbeiter>(lListMitarbeiter.OrderBy(o => o.AMAMIPersonalnummer));
                                    }
                                }
                            }
                        }
                        // A new collection goes through the setter so the grid rebinds once
                        // instead of receiving one change per item.
                        ListMitarbeiter = new ObservableCollection<AMAMOLOMitarbeiter>(lListMitarbeiter);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                // A found match is assigned through the setter. When that instance differs from
                // the one selected before, the setter reads its detail rows. With no previous
                // selection, or no match, the first row is focused instead and the view's focus
                // change is what selects it.
                if (ListMitarbeiter != null && _altMitarbeiter != null)
                {
                    AMAMOLOMitarbeiter lMitarbeiterTmp = ListMitarbeiter.Where(w => w.AMAMIMitarbeiterID == _altMitarbeiter.AMAMIMitarbeiterID).FirstOrDefault();
                    if (lMitarbeiterTmp != null)
                    {
                        SelectedMitarbeiter = lMitarbeiterTmp;
                    }
                    else
                    {
                        SetSelektierungAufErsteZeileMitarbeiter();
                    }
                }
                else
                {
                    SetSelektierungAufErsteZeileMitarbeiter();
                }
                AALGlobal.SetMouseCursorToNull();
            }
        }
        private void SetSelektierungAufErsteZeileMitarbeiter()
        {
            // No message is sent for an empty list, so the view never gets a row index that does
            // not exist.
            if (ListMitarbeiter != null && ListMitarbeiter.Count > 0)
            {
                WeakReferenceMessenger.Default.Send(new SetFocusedOnGridMitarbeiterRowUCVorerfassungViewMessage(0)); //Erste Zeile selektieren.
            }
        }

        private void ListSelectionLA_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Rechecks Übernehmen whenever the picked wage types change, so it is enabled only
            // with at least one pick.
            VorerfassungLohnartUebernehmenCommand.NotifyCanExecuteChanged();
        }
        /// <summary>
        /// Builds the per-employee detail rows in three passes, each skipping a LohnartNr already
        /// present, so the earlier source wins. For example, saved 100, MitarbeiterLA 100 and 200,
        /// and active presets 200 and 300 give 100 as type 1, 200 as type 2 and 300 as type 3. Only
        /// type 1 rows exist in the database; types 2 and 3 are inserted when edited.
        /// </summary>
        private void VorerfassungLohnartenLesenSicht1(AOMandantLohnContextCore pContextMandantLohn)
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();
                ObservableCollection<AMAMOLOMitarbeiterLA> lListMitarbeiterLATmp = new ObservableCollection<AMAMOLOMitarbeiterLA>();
                ObservableCollection<AMAMOLOMandantVorerfassungLA> lListMandantVorerfassungLATmp = new ObservableCollection<AMAMOLOMandantVorerfassungLA>();

                // Both detail lists are cleared before the checks below, so without a period or
                // employee both grids end up empty.
                ListVorerfassungLA.Clear();
                ListVorerfassungMitarbeiter.Clear();

                if (SelectedAbrechnungsPeriode != null && SelectedMitarbeiter != null)
                {
                    #region "Vorerfasste Lohnarten lesen. Tabelle: AMOLOVorerfassung'S'LA"
                    // Saved records for this employee and period become type 1 rows using the
                    // loaded objects themselves, so edits change the same VorerfassungLA instance
                    // that Update later saves.
                    List<AMAMOLOVorerfassungLA> lAMOLOVorerfassungLA = new List<AMAMOLOVorerfassungLA>(AMADBLOVorerfassungLA.SelectAllByMitarbeiterInclude(pContextMandantLohn, AALGlobal.GLLOKalenderJahr, SelectedAbrechnungsPeriode.AMAAPPeriodeID, SelectedMitarbeiter.AMAMIMitarbeiterID));
                    if (lAMOLOVorerfassungLA != null)
                    {
                        foreach (AMAMOLOVorerfassungLA item in lAMOLOVorerfassungLA)
                        {
                            AALStrukVorerfassungZeile lVorerfassungZeile = new AALStrukVorerfassungZeile();
                            lVorerfassungZeile.Zeilentyp = 1; //Mitarbeiter zugeteilt
                            lVorerfassungZeile.VorerfassungLA = item;
                            lVorerfassungZeile.Lohnart = item.Lohnart;
                            lVorerfassungZeile.Mitarbeiter = item.Mitarbeiter;
                            ListVorerfassungLA.Add(lVorerfassungZeile);
                        }
                    }
                    #endregion

                    #region "Schon gelöhnte Lohnarten lesen! Tabelle: AMOLO'S'MitarbeiterLA"
                    lListMitarbeiterLATmp.Clear();
                    lListMitarbeiterLATmp = AMADBLOMitarbeiterLA.SelectAllIncludeVorerfassung(pContextMandantLohn, SelectedMitarbeiter, AALGlobal.GLLOKalenderJahr, SelectedAbrechnungsPeriode.AMAAPPeriodeID);
                    foreach (AMAMOLOMitarbeiterLA _item in lListMitarbeiterLATmp)
                    {
                        // One employee is shown, so matching by AMALALohnartNr alone is enough to
                        // detect a wage type that is already listed.
                        if (new List<AALStrukVorerfassungZeile>(ListVorerfassungLA.Where(la => la.VorerfassungLA.AMALALohnartNr == _item.AMALALohnartNr)).Count() == 0)
                        {
                            AMAMOLOVorerfassungLA lVorerfassungLATmp = new AMAMOLOVorerfassungLA();
                            AALStrukVorerfassungZeile lVorerfassungZeile = new AALStrukVorerfassungZeile();
                            lVorerfassungZeile.Zeilentyp = 2; //bereits gelöhnnt-Korrekturen
                            lVorerfassungLATmp.AMAKJJahr = _item.AMAKJJahr;
                            // Year, LohnartNr and amounts come from the MitarbeiterLA row, while
                            // the period and employee come from the current selection. The result
                            // is a row ready to be inserted for this period once it is edited.
                            lVorerfassungLATmp.AMAAPPeriodeID = SelectedAbrechnungsPeriode.AMAAPPeriodeID;
                            lVorerfassungLATmp.AMAMIMitarbeiterID = SelectedMitarbeiter.AMAMIMitarbeiterID;
                            lVorerfassungLATmp.AMALALohnartNr = _item.AMALALohnartNr;
                            lVorerfassungLATmp.Lohnart = _item.Lohnart;
                            lVorerfassungLATmp.Mitarbeiter = SelectedMitarbeiter;
                            lVorerfassungZeile.Lohnart = _item.Lohnart;
                            lVorerfassungZeile.Mitarbeiter = SelectedMitarbeiter;
                            lVorerfassungLATmp.AMAVLMengeBasis = _item.AMAMLMengeBasis;
                            lVorerfassungLATmp.AMAVLAnsatz = _item.AMAMLAnsatz;
                            lVorerfassungLATmp.AMAVLBetrag = _item.AMAMLBetrag;
                            lVorerfassungLATmp.DisplayBetrag = _item.DisplayBetrag;
                            lVorerfassungZeile.VorerfassungLA = lVorerfassungLATmp;
                            ListVorerfassungLA.Add(lVorerfassungZeile);
                        }
                    }
                    #endregion

                    #region "Lohnartentabelle voreinstellen. Tabelle. AMOLO'S'UnternehmenVorerfassungLA"
                    lListMandantVorerfassungLATmp.Clear();
                    // Only presets marked active are read here. Their Menge/Basis and Ansatz are
                    // copied and Betrag stays null until OnCellValueChanged recalculates it.
                    lListMandantVorerfassungLATmp = AMADBLOMandantVorerfassungLA.SelectAllNurAktivInclude(pContextMandantLohn, AALGlobal.GLLOKalenderJahr, SelectedAbrechnungsPeriode.AMAAPPeriodeID);
                    foreach (AMAMOLOMandantVorerfassungLA _item in lListMandantVorerfassungLATmp)
                    {
                        if (new List<AALStrukVorerfassungZeile>(ListVorerfassungLA.Where(la => la.VorerfassungLA.AMALALohnartNr == _item.AMALALohnartNr)).Count() == 0)
                        {
                            AMAMOLOVorerfassungLA lVorerfassungLATmp = new AMAMOLOVorerfassungLA();
                            AALStrukVorerfassungZeile lVorerfassungZeile = new AALStrukVorerfassungZeile();
                            lVorerfassungZeile.Zeilentyp = 3; //Allgemeine. Fix bei Mitarbeiter Selektiert.
                            lVorerfassungLATmp.AMAKJJahr = _item.AMAKJJahr;
                            lVorerfassungLATmp.AMAAPPeriodeID = SelectedAbrechnungsPeriode.AMAAPPeriodeID;
                            lVorerfassungLATmp.AMAMIMitarbeiterID = SelectedMitarbeiter.AMAMIMitarbeiterID;
                            lVorerfassungLATmp.AMALALohnartNr = _item.AMALALohnartNr;
                            lVorerfassungLATmp.Lohnart = _item.Lohnart;
                            lVorerfassungLATmp.Mitarbeiter = SelectedMitarbeiter;
                            lVorerfassungZeile.Lohnart = _item.Lohnart;
                            lVorerfassungZeile.Mitarbeiter = SelectedMitarbeiter;
                            lVorerfassungLATmp.AMAVLMengeBasis = _item.AMAULMengeBasis;
                            lVorerfassungLATmp.AMAVLAnsatz = _item.AMAULAnsatz;
                            lVorerfassungLATmp.AMAVLBetrag = null;
                            lVorerfassungZeile.VorerfassungLA = lVorerfassungLATmp;
                            ListVorerfassungLA.Add(lVorerfassungZeile);
                        }
                    }

                    #endregion

                    #region "Referenz abfüllen"
                    // The icon shows whether a memo text exists: an empty text gets the new-text
                    // image and tooltip, and any text gets the change image.
                    if (ListVorerfassungLA != null && ListVorerfassungLA.Count > 0)
                    {
                        foreach (AALStrukVorerfassungZeile item in ListVorerfassungLA)
                        {
                            item.BildText = null;
                            item.BildTextVisibility = System.Windows.Visibility.Collapsed;
                            item.BildTextTooltip = string.Empty;

                            if (String.IsNullOrEmpty(item.VorerfassungLA.AMAVLMemoText))
                            {
                                item.BildText = AOUImgResources.ImgTextNeu;
                                item.BildTextVisibility = System.Windows.Visibility.Visible;
                                item.BildTextTooltip = AOResource.TXT_Lohnzeile_Text_neu;
                            }
                            else
                            {

                                item.BildText = AOUImgResources.ImgReportAendern;
                                item.BildTextVisibility = System.Windows.Visibility.Visible;
                                item.BildTextTooltip = AOResource.TXT_Lohnzeile_Text_aendern;
                            }
                        }
                    }
                    #endregion

                    // Focusing the first row lets the view select it, which sets
                    // VorerfassungLASelectedItem and its focus flags.
                    SetSelektierungAufErsteZeileVorerfassungLA();
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Handler target for the SetItem message. It copies Zeilentyp, icon, tooltip and memo text
        /// from the sent row into the selected row of the active view's list. BildTextVisibility
        /// and the amounts are not copied. Nothing happens if no row is selected, the sent row is
        /// null, the selected row is not found in that list, or the view ID is neither 1 nor 2.
        /// </summary>
        public void SetVorerfassungInInListe(AALStrukVorerfassungZeile pStrukVorerfassungZeile)
        {
            if (VorerfassungAuswahlSichtSelectedItem != null)
            {
                if (VorerfassungAuswahlSichtSelectedItem.ID == 1)
                {
                    if (VorerfassungLASelectedItem != null && pStrukVorerfassungZeile != null)
                    {
                        int _index = ListVorerfassungLA.IndexOf(VorerfassungLASelectedItem);
                        if (_index >= 0)
                        {
                            ListVorerfassungLA[_index].Zeilentyp = pStrukVorerfassungZeile.Zeilentyp;
                            ListVorerfassungLA[_index].BildText = pStrukVorerfassungZeile.BildText;
                            ListVorerfassungLA[_index].BildTextTooltip = pStrukVorerfassungZeile.BildTextTooltip;
                            ListVorerfassungLA[_index].VorerfassungLA.AMAVLMemoText = pStrukVorerfassungZeile.VorerfassungLA.AMAVLMemoText;
                        }
                    }

                }
                else if (VorerfassungAuswahlSichtSelectedItem.ID == 2)
                {
                    if (VorerfassungLASelectedItem != null && pStrukVorerfassungZeile != null)
                    {
                        int _index = ListVorerfassungMitarbeiter.IndexOf(VorerfassungLASelectedItem);
                        if (_index >= 0)
                        {
                            ListVorerfassungMitarbeiter[_index].Zeilentyp = pStrukVorerfassungZeile.Zeilentyp;
                            ListVorerfassungMitarbeiter[_index].BildText = pStrukVorerfassungZeile.BildText;
                            ListVorerfassungMitarbeiter[_index].BildTextTooltip = pStrukVorerfassungZeile.BildTextTooltip;
                            ListVorerfassungMitarbeiter[_index].VorerfassungLA.AMAVLMemoText = pStrukVorerfassungZeile.VorerfassungLA.AMAVLMemoText;
                        }
                    }
                }
            }
        }
        private void SetSelektierungAufErsteZeileVorerfassungLA()
        {
            if (ListVorerfassungLA != null && ListVorerfassungLA.Count > 0)
            {
                WeakReferenceMessenger.Default.Send(new SetFocusedOnGridVorerfassungLARowUCVorerfassungViewMessage(0)); //Erste Zeile selektieren.
            }
        }
        /// <summary>
        /// Persists one detail row in its own context. A type 1 row is updated. A type 2 or 3 row
        /// is inserted as a clone and becomes type 1, so the next edit of the same row updates
        /// instead of inserting a second record. For example, editing a type 3 preset row twice
        /// gives one insert and then one update. Exceptions reach the caller.
        /// </summary>
        private void VorerfassungsZeileSpeichern(AALStrukVorerfassungZeile pStrukVorerfassungZeile)
        {
            if (pStrukVorerfassungZeile != null && pStrukVorerfassungZeile.VorerfassungLA != null)
            {
                using (AOMandantLohnContextCore lAoMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lAoMandantLohnContextCore);
                    switch (pStrukVorerfassungZeile.Zeilentyp)
                    {
                        case 1: //Editieren
                            AMADBLOVorerfassungLA.Update(lAoMandantLohnContextCore, pStrukVorerfassungZeile.VorerfassungLA);
                            break;
                        case 2: //Erstellen
                            AMADBLOVorerfassungLA.Insert(lAoMandantLohnContextCore, pStrukVorerfassungZeile.VorerfassungLA.Clone<AMAMOLOVorerfassungLA>());
                            pStrukVorerfassungZeile.Zeilentyp = 1;
                            break;
                        case 3: //Erstellen
                            AMADBLOVorerfassungLA.Insert(lAoMandantLohnContextCore, pStrukVorerfassungZeile.VorerfassungLA.Clone<AMAMOLOVorerfassungLA>());
                            pStrukVorerfassungZeile.Zeilentyp = 1;
                            break;
                        default:
                            break;
                    }
                    // SaveChanges runs for every Zeilentyp, including unknown ones, where it has
                    // nothing of this call to store.
                    lAoMandantLohnContextCore.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Opens the memo text dialog for the given row and hands it the row itself. Read-only mode
        /// is passed on, so the dialog knows whether the text may be changed. A null parameter
        /// opens nothing, but the opacity is still reset below.
        /// </summary>
        private void VorerfassungTextBearbeitenExecute(AALStrukVorerfassungZeile pParameter)
        {
            try
            {
                if (pParameter != null)
                {
                    WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
                    WILohndatenZeileTextView lWILohndatenZeileTextView = new WILohndatenZeileTextView();
                    WILohndatenZeileTextViewModel lWILohndatenZeileTextViewModel = null;
                    if (lWILohndatenZeileTextView.DataContext != null
                        && lWILohndatenZeileTextView.DataContext.GetType() == typeof(WILohndatenZeileTextViewModel))
                    {
                        lWILohndatenZeileTextViewModel = (WILohndatenZeileTextViewModel)lWILohndatenZeileTextView.DataContext;
                    }
                    else
                    {
                        lWILohndatenZeileTextViewModel = new WILohndatenZeileTextViewModel();
                        lWILohndatenZeileTextView.DataContext = lWILohndatenZeileTextViewModel;
                    }
                    lWILohndatenZeileTextView.Owner = Application.Current.MainWindow;
                    lWILohndatenZeileTextView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    lWILohndatenZeileTextViewModel.StartOwnerWindow = lWILohndatenZeileTextView;
                    lWILohndatenZeileTextViewModel.StartLohndatenLA = null;
                    lWILohndatenZeileTextViewModel.StartVorerfassungLA = new AALStrukVorerfassungZeile();
                    lWILohndatenZeileTextViewModel.StartVorerfassungLA = pParameter;

                    // The dialog receives NurAnzeigen as its read-only flag, so in read-only mode
                    // the text cannot be changed there either.
                    lWILohndatenZeileTextViewModel.StartNurAnzeigenOderNichtMutierbar = NurAnzeigen;
                    lWILohndatenZeileTextView.ShowDialog();
                    if (lWILohndatenZeileTextView != null)
                    {
                        lWILohndatenZeileTextView.AOCleanup();
                    }
                    lWILohndatenZeileTextView = null;
                    lWILohndatenZeileTextViewModel = null;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            // This reset sits after the try/catch instead of a finally; because the catch swallows
            // errors, it still runs after a logged exception.
            WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
        }
        /// <summary>
        /// Assigning wage types needs an employee and edit rights.
        /// </summary>
        private bool VorerfassungLohnartZuteilenCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }

            if (SelectedMitarbeiter != null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only asks the view to activate its wage type assignment panel. The actual insert happens
        /// in VorerfassungLohnartUebernehmenExecute.
        /// </summary>
        private void VorerfassungLohnartZuteilenExecute()
        {
            Messenger.Send(new SetActivateLohnartenAuswahlUCVorerfassungViewMessage());
        }
        /// <summary>
        /// Only type 1 rows, which exist in the database, can be removed, and never in read-only
        /// mode.
        /// </summary>
        private bool VorerfassungLohnartEntfernenCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }
            if (VorerfassungLASelectedItem != null)
            {
                if (VorerfassungLASelectedItem.Zeilentyp == 1) //Gleich wie Mitarbeiter zuteilen, darf entfernen.
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Deletes the selected record and replaces the row in the active list with what the other
        /// sources would give. A MitarbeiterLA row whose Lohnart has AMALAVorerfassung set gives a
        /// type 2 row. Otherwise, if no usable MitarbeiterLA row is found, a Mandant preset gives a
        /// type 3 row. If neither applies, the row is dropped and its wage type or employee goes
        /// back to the assignable list. Replacement keeps the row's position.
        /// </summary>
        private void VorerfassungLohnartEntfernenExecute()
        {
            int lListItemIndex = 0;
            try
            {
                AALGlobal.SetMouseCursorToWait();
                AMAMOLOMitarbeiterLA lMitarbeiterLA = null;
                AMAMOLOMandantVorerfassungLA lMandantVorerfassungLA = null;
                if (VorerfassungLASelectedItem != null)
                {
                    using (AOMandantLohnContextCore lAoMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(lAoMandantLohnContextCore);
                        // The delete and its SaveChanges come first, so the lookups below see the
                        // state without this record.
                        AMADBLOVorerfassungLA.Loeschen(lAoMandantLohnContextCore, VorerfassungLASelectedItem.VorerfassungLA.Clone<AMAMOLOVorerfassungLA>());
                        lAoMandantLohnContextCore.SaveChanges();

                        // The lookup key is year, the row's employee and its LohnartNr, so in both
                        // views it finds the same employee's MitarbeiterLA entry.
                        lMitarbeiterLA = AMADBLOMitarbeiterLA.SelectOne(lAoMandantLohnContextCore, new AMAMOLOMitarbeiterLA() { AMAKJJahr = AALGlobal.GLLOKalenderJahr, AMAMIMitarbeiterID = VorerfassungLASelectedItem.VorerfassungLA.AMAMIMitarbeiterID, AMALALohnartNr = VorerfassungLASelectedItem.VorerfassungLA.AMALALohnartNr });
                        if (lMitarbeiterLA != null && lMitarbeiterLA.Lohnart != null)
                        {
                            // A MitarbeiterLA row counts only if its Lohnart has AMALAVorerfassung
                            // set. Otherwise it is discarded below, and because the preset lookup
                            // sits in the other branch, the row ends up being removed.
                            if (lMitarbeiterLA.Lohnart.AMALAVorerfassung == true)
                            {
                                if (VorerfassungAuswahlSichtSelectedItem.ID == 1)   //Mitarbeiter
                                {
                                    lListItemIndex = ListVorerfassungLA.IndexOf(VorerfassungLASelectedItem);
                                    if (lListItemIndex != -1)
                                    {
                                        AMAMOLOVorerfassungLA lVorerfassungLATmp = new AMAMOLOVorerfassungLA();
                                        AALStrukVorerfassungZeile lVorerfassungZeile = new AALStrukVorerfassungZeile();
                                        lVorerfassungZeile.BildText = AOUImgResources.ImgTextNeu;
                                        lVorerfassungZeile.BildTextVisibility = System.Windows.Visibility.Visible;
                                        lVorerfassungZeile.BildTextTooltip = AOResource.TXT_Lohnzeile_Text_neu;
                                        lVorerfassungZeile.Zeilentyp = 2; //bereits gelöhnnt-Korrekturen
                                        lVorerfassungLATmp.AMAKJJahr = lMitarbeiterLA.AMAKJJahr;
                                        lVorerfassungLATmp.AMAAPPeriodeID = SelectedAbrechnungsPeriode.AMAAPPeriodeID;
                                        lVorerfassungLATmp.AMAMIMitarbeiterID = SelectedMitarbeiter.AMAMIMitarbeiterID;
                                        lVorerfassungLATmp.AMALALohnartNr = lMitarbeiterLA.AMALALohnartNr;
                                        lVorerfassungLATmp.Lohnart = lMitarbeiterLA.Lohnart;
                                        lVorerfassungLATmp.Mitarbeiter = SelectedMitarbeiter;
                                        lVorerfassungZeile.Lohnart = lMitarbeiterLA.Lohnart;
                                        lVorerfassungZeile.Mitarbeiter = SelectedMitarbeiter;
                                        lVorerfassungLATmp.AMAVLMengeBasis = lMitarbeiterLA.AMAMLMengeBasis;
                                        lVorerfassungLATmp.AMAVLAnsatz = lMitarbeiterLA.AMAMLAnsatz;
                                        lVorerfassungLATmp.AMAVLBetrag = lMitarbeiterLA.AMAMLBetrag;
                                        lVorerfassungLATmp.DisplayBetrag = lMitarbeiterLA.DisplayBetrag;
                                        lVorerfassungZeile.VorerfassungLA = lVorerfassungLATmp;
                                        // RemoveAt then Insert at the same index keeps the row's
                                        // position in the grid while replacing the object with a
                                        // type 2 row carrying the MitarbeiterLA amounts.
                                        ListVorerfassungLA.RemoveAt(lListItemIndex);
                                        ListVorerfassungLA.Insert(lListItemIndex, lVorerfassungZeile);
                                    }
                                }
                                else  //Lohnart
                                {
                                    // In the per-wage-type view the wage type comes from
                                    // SelectedLohnart and the employee from the MitarbeiterLA row.
                                    lListItemIndex = ListVorerfassungMitarbeiter.IndexOf(VorerfassungLASelectedItem);
                                    if (lListItemIndex != -1)
                                    {
                                        AMAMOLOVorerfassungLA lVorerfassungLATmp = new AMAMOLOVorerfassungLA();
                                        AALStrukVorerfassungZeile lVorerfassungZeile = new AALStrukVorerfassungZeile();
                                        lVorerfassungZeile.BildText = AOUImgResources.ImgTextNeu;
                                        lVorerfassungZeile.BildTextVisibility = System.Windows.Visibility.Visible;
                                        lVorerfassungZeile.BildTextTooltip = AOResource.TXT_Lohnzeile_Text_neu;
                                        lVorerfassungZeile.Zeilentyp = 2; //bereits gelöhnnt-Korrekturen
                                        lVorerfassungLATmp.AMAKJJahr = lMitarbeiterLA.AMAKJJahr;
                                        lVorerfassungLATmp.AMAAPPeriodeID = SelectedAbrechnungsPeriode.AMAAPPeriodeID;
                                        lVorerfassungLATmp.AMAMIMitarbeiterID = lMitarbeiterLA.AMAMIMitarbeiterID;
                                        lVorerfassungLATmp.AMALALohnartNr = SelectedLohnart.AMALALohnartNr;
                                        lVorerfassungLATmp.Lohnart = SelectedLohnart;
                                        lVorerfassungLATmp.Mitarbeiter = lMitarbeiterLA.Mitarbeiter;
                                        lVorerfassungZeile.Lohnart = SelectedLohnart;
                                        lVorerfassungZeile.Mitarbeiter = lMitarbeiterLA.Mitarbeiter;
                                        lVorerfassungLATmp.AMAVLMengeBasis = lMitarbeiterLA.AMAMLMengeBasis;
                                        lVorerfassungLATmp.AMAVLAnsatz = lMitarbeiterLA.AMAMLAnsatz;
                                        lVorerfassungLATmp.AMAVLBetrag = lMitarbeiterLA.AMAMLBetrag;
                                        lVorerfassungLATmp.DisplayBetrag = lMitarbeiterLA.DisplayBetrag;
                                        lVorerfassungZeile.VorerfassungLA = lVorerfassungLATmp;
                                        ListVorerfassungMitarbeiter.RemoveAt(lListItemIndex);
                                        ListVorerfassungMitarbeiter.Insert(lListItemIndex, lVorerfassungZeile);
                                    }
                                }
                            }
                            else
                            {
                                // Clearing it lets the final check treat this case like a missing
                                // MitarbeiterLA entry.
                                lMitarbeiterLA = null;
                            }
                        }
                        else
                        {
                            //Mandant Voreinstellung lesen falls nicht mehr vorhanden ist.
                            lMandantVorerfassungLA = AMADBLOMandantVorerfassungLA.SelectOne(lAoMandantLohnContextCore, new AMAMOLOMandantVorerfassungLA() { AMAKJJahr = AALGlobal.GLLOKalenderJahr, AMALALohnartNr = VorerfassungLASelectedItem.VorerfassungLA.AMALALohnartNr });
                            // The preset is looked up by year and LohnartNr only. When one exists,
                            // the row turns into a type 3 row with the preset's Menge/Basis and
                            // Ansatz and an empty Betrag.
                            if (lMandantVorerfassungLA != null)
                            {
                                if (VorerfassungAuswahlSichtSelectedItem.ID == 1)   //Mitarbeiter
                                {
                                    lListItemIndex = ListVorerfassungLA.IndexOf(VorerfassungLASelectedItem);
                                    if (lListItemIndex != -1)
                                    {
                                        AMAMOLOVorerfassungLA lVorerfassungLATmp = new AMAMOLOVorerfassungLA();
                                        AALStrukVorerfassungZeile lVorerfassungZeile = new AALStrukVorerfassungZeile();
                                        lVorerfassungZeile.BildText = AOUImgResources.ImgTextNeu;
                                        lVorerfassungZeile.BildTextVisibility = System.Windows.Visibility.Visible;
                                        lVorerfassungZeile.BildTextTooltip = AOResource.TXT_Lohnzeile_Text_neu;
                                        lVorerfassungZeile.Zeilentyp = 3;
                                        lVorerfassungLATmp.AMAKJJahr = lMandantVorerfassungLA.AMAKJJahr;
                                        lVorerfassungLATmp.AMAAPPeriodeID = SelectedAbrechnungsPeriode.AMAAPPeriodeID;
                                        lVorerfassungLATmp.AMAMIMitarbeiterID = SelectedMitarbeiter.AMAMIMitarbeiterID;
                                        lVorerfassungLATmp.AMALALohnartNr = lMandantVorerfassungLA.AMALALohnartNr;
                                        lVorerfassungLATmp.Lohnart = lMandantVorerfassungLA.Lohnart;
                                        lVorerfassungLATmp.Mitarbeiter = SelectedMitarbeiter;
                                        lVorerfassungZeile.Lohnart = lMandantVorerfassungLA.Lohnart;
                                        lVorerfassungZeile.Mitarbeiter = SelectedMitarbeiter;
                                        lVorerfassungLATmp.AMAVLMengeBasis = lMandantVorerfassungLA.AMAULMengeBasis;
                                        lVorerfassungLATmp.AMAVLAnsatz = lMandantVorerfassungLA.AMAULAnsatz;
                                        lVorerfassungLATmp.AMAVLBetrag = null;
                                        lVorerfassungZeile.VorerfassungLA = lVorerfassungLATmp;
                                        ListVorerfassungLA.RemoveAt(lListItemIndex);
                                        ListVorerfassungLA.Insert(lListItemIndex, lVorerfassungZeile);
                                    }
                                }
                                else  //Lohnart
                                {
                                    lListItemIndex = ListVorerfassungMitarbeiter.IndexOf(VorerfassungLASelectedItem);
                                    if (lListItemIndex != -1)
                                    {
                                        AMAMOLOVorerfassungLA lVorerfassungLATmp = new AMAMOLOVorerfassungLA();
                                        AALStrukVorerfassungZeile lVorerfassungZeile = new AALStrukVorerfassungZeile();
                                        lVorerfassungZeile.BildText = AOUImgResources.ImgTextNeu;
                                        lVorerfassungZeile.BildTextVisibility = System.Windows.Visibility.Visible;
                                        lVorerfassungZeile.BildTextTooltip = AOResource.TXT_Lohnzeile_Text_neu;
                                        lVorerfassungZeile.Zeilentyp = 3;
                                        lVorerfassungLATmp.AMAKJJahr = lMandantVorerfassungLA.AMAKJJahr;
                                        lVorerfassungLATmp.AMAAPPeriodeID = SelectedAbrechnungsPeriode.AMAAPPeriodeID;
                                        lVorerfassungLATmp.AMAMIMitarbeiterID = VorerfassungLASelectedItem.VorerfassungLA.AMAMIMitarbeiterID;
                                        lVorerfassungLATmp.AMALALohnartNr = lMandantVorerfassungLA.AMALALohnartNr;
                                        lVorerfassungLATmp.Lohnart = SelectedLohnart;
                                        lVorerfassungLATmp.Mitarbeiter = VorerfassungLASelectedItem.VorerfassungLA.Mitarbeiter;
                                        lVorerfassungLATmp.AMAVLMengeBasis = lMandantVorerfassungLA.AMAULMengeBasis;
                                        lVorerfassungLATmp.AMAVLAnsatz = lMandantVorerfassungLA.AMAULAnsatz;
                                        lVorerfassungLATmp.AMAVLBetrag = null;
                                        lVorerfassungZeile.VorerfassungLA = lVorerfassungLATmp;
                                        lVorerfassungZeile.Lohnart = SelectedLohnart;
                                        lVorerfassungZeile.Mitarbeiter = VorerfassungLASelectedItem.VorerfassungLA.Mitarbeiter;
                                        ListVorerfassungMitarbeiter.RemoveAt(lListItemIndex);
                                        ListVorerfassungMitarbeiter.Insert(lListItemIndex, lVorerfassungZeile);
                                    }
                                }

                            }
                        }
                        // Reached with both null when no source applies. For example, removing a
                        // manually assigned wage type that has neither a MitarbeiterLA entry nor a
                        // preset returns it to ListLohnart and removes the row.
                        if (lMitarbeiterLA == null && lMandantVorerfassungLA == null)
                        {
                            if (VorerfassungAuswahlSichtSelectedItem.ID == 1)   //Mitarbeiter
                            {
                                ListLohnart.Add(VorerfassungLASelectedItem.VorerfassungLA.Lohnart);
                                ListVorerfassungLA.Remove(VorerfassungLASelectedItem);
                            }
                            else
                            {
                                ListMitarbeiterZuteilung.Add(VorerfassungLASelectedItem.VorerfassungLA.Mitarbeiter);
                                ListVorerfassungMitarbeiter.Remove(VorerfassungLASelectedItem);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
        /// <summary>
        /// Enabled only when the list holds at least one type 1 row for the current year, period
        /// and employee, which is what LoeschenByMitarbeiter would delete.
        /// </summary>
        private bool VorerfassungMitarbeiterZurueckSetzenCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }
            if (SelectedAbrechnungsPeriode != null && SelectedMitarbeiter != null && ListVorerfassungLA != null)
            {
                List<AALStrukVorerfassungZeile> _listAALStrukVorerfassungZeileTMP = new List<AALStrukVorerfassungZeile>(ListVorerfassungLA.Where
                    (la => la.Zeilentyp == 1
                    && la.VorerfassungLA.AMAKJJahr == AALGlobal.GLLOKalenderJahr
                    && la.VorerfassungLA.AMAAPPeriodeID == SelectedAbrechnungsPeriode.AMAAPPeriodeID
                    && la.VorerfassungLA.AMAMIMitarbeiterID == SelectedMitarbeiter.AMAMIMitarbeiterID));
                if (_listAALStrukVorerfassungZeileTMP.Count > 0)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Asks for confirmation with No as the default button, deletes all records of the employee
        /// in this period, then rereads the detail rows and the wage types that can be assigned
        /// again.
        /// </summary>
        private void VorerfassungMitarbeiterZurueckSetzenExecute()
        {
            try
            {
                if (SelectedAbrechnungsPeriode != null && SelectedMitarbeiter != null)
                {
                    string _Befehl_mitarbeiter = SelectedMitarbeiter.AMAMIVorname + " " + SelectedMitarbeiter.AMAMIName;
                    string _messageBoxText = string.Format(AOResource.MSG_Box_VorerfassungMitarbeiter_Zuruecksetzen_Text, _Befehl_mitarbeiter, SelectedAbrechnungsPeriode.Bezeichnung);
                    string _caption = string.Format(AOResource.MSG_Box_VorerfassungMitarbeiter_Zuruecksetzen_Titel, _Befehl_mitarbeiter, SelectedAbrechnungsPeriode.Bezeichnung);
                    if (WinUIMessageBox.Show(Application.Current.MainWindow, _messageBoxText, _caption, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        AALGlobal.SetMouseCursorToWait();
                        using (AOMandantLohnContextCore lAoMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(lAoMandantLohnContextCore);
                            // The delete is saved before rereading, so the following read sees it.
                            AMADBLOVorerfassungLA.LoeschenByMitarbeiter(lAoMandantLohnContextCore, AALGlobal.GLLOKalenderJahr, SelectedAbrechnungsPeriode.AMAAPPeriodeID, SelectedMitarbeiter.AMAMIMitarbeiterID);
                            lAoMandantLohnContextCore.SaveChanges();
                            VorerfassungLohnartenLesenSicht1(lAoMandantLohnContextCore);
                            if (SelectedAbrechnungsPeriode != null)
                            {
                                ListLohnart = AMADBLOLohnart.SelectAllNotInVorerfassung(lAoMandantLohnContextCore, SelectedMitarbeiter, AALGlobal.GLLOKalenderJahr, SelectedAbrechnungsPeriode.AMAAPPeriodeID);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Always enabled; the reload itself copes with a missing period or employee by leaving
        /// both detail lists empty.
        /// </summary>
        private bool VorerfassungMitarbeiterAktualisierenCanExecute()
        {
            return true;
        }
        /// <summary>
        /// Rereads only the detail rows of the selected employee, not the master list or
        /// ListLohnart.
        /// </summary>
        private void VorerfassungMitarbeiterAktualisierenExecute()
        {
            using (AOMandantLohnContextCore lAoMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(lAoMandantLohnContextCore);
                VorerfassungLohnartenLesenSicht1(lAoMandantLohnContextCore);
            }
        }
        #endregion

        #region "Sicht 2: Für jede Lohnart"
        /// <summary>
        /// Opens a context and counts the period's records each time the command state is queried.
        /// In the code shown here that happens when SelectedAbrechnungsPeriode changes.
        /// </summary>
        private bool VorerfassungZurueckSetzenCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }
            if (SelectedAbrechnungsPeriode != null)
            {
                int _anzahlVorhanden = 0;
                using (AOMandantLohnContextCore lAoMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lAoMandantLohnContextCore);
                    _anzahlVorhanden = AMADBLOVorerfassungLA.Count(lAoMandantLohnContextCore, AALGlobal.GLLOKalenderJahr, SelectedAbrechnungsPeriode.AMAAPPeriodeID);
                }

                if (_anzahlVorhanden > 0)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// After confirmation, with No as the default, it deletes every record of the period for
        /// all employees and wage types and then rereads the current view.
        /// </summary>
        private void VorerfassungZurueckSetzenExecute()
        {
            try
            {
                if (SelectedAbrechnungsPeriode != null)
                {
                    string _messageBoxText = string.Format(AOResource.MSG_Box_Vorerfassung_Zuruecksetzen_Text, SelectedAbrechnungsPeriode.Bezeichnung);
                    string _caption = string.Format(AOResource.MSG_Box_Vorerfassung_Zuruecksetzen_Titel, SelectedAbrechnungsPeriode.Bezeichnung);
                    if (WinUIMessageBox.Show(Application.Current.MainWindow, _messageBoxText, _caption, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        AALGlobal.SetMouseCursorToWait();
                        using (AOMandantLohnContextCore lAoMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(lAoMandantLohnContextCore);
                            AMADBLOVorerfassungLA.Loeschen(lAoMandantLohnContextCore, AALGlobal.GLLOKalenderJahr, SelectedAbrechnungsPeriode.AMAAPPeriodeID);
                            lAoMandantLohnContextCore.SaveChanges();
                        }
                        AlleDatenJeNachSichtLesen();
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Needs edit rights and at least one picked wage type.
        /// </summary>
        private bool VorerfassungLohnartUebernehmenCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }

            if (ListSelectionLA == null || ListSelectionLA.Count == 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Creates and saves one type 1 record per picked wage type for the selected employee and
        /// moves the wage type from ListLohnart into the detail rows. Each item uses its own
        /// context and SaveChanges, so if an item fails, the earlier ones stay saved and shown and
        /// the error is logged.
        /// </summary>
        private void VorerfassungLohnartUebernehmenExecute()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();
                // Iterates over a copy, so the loop is unaffected if ListSelectionLA changes while
                // wage types are added to the details and removed from ListLohnart.
                foreach (AMAMOLOLohnart item in new List<AMAMOLOLohnart>(ListSelectionLA))
                {
                    AMAMOLOVorerfassungLA lVorerfassungLA = new AMAMOLOVorerfassungLA();
                    AALStrukVorerfassungZeile lVorerfassungZeile = new AALStrukVorerfassungZeile();
                    lVorerfassungZeile.Zeilentyp = 1; //Mitarbeiter zugeteilt

                    // The year is taken from the wage type and the period from the current
                    // selection.
                    lVorerfassungLA.AMAKJJahr = item.AMAKJJahr;
                    lVorerfassungLA.AMAAPPeriodeID = SelectedAbrechnungsPeriode.AMAAPPeriodeID;
                    lVorerfassungLA.AMAMIMitarbeiterID = SelectedMitarbeiter.AMAMIMitarbeiterID;
                    lVorerfassungLA.AMALALohnartNr = item.AMALALohnartNr;
                    lVorerfassungLA.Lohnart = item;
                    lVorerfassungLA.Mitarbeiter = SelectedMitarbeiter;

                    #region "Eventuell BG berechnen."
                    // For Bruttolohn and SonstigeZulagen percentage types with these sub type and
                    // reference values, and for Abzuege with the matching individual sub type,
                    // Ansatz type and reference, the Ansatz is filled from
                    // AOLOTools.GetMitarbeiterBeschaeftigungsgrad for the employee, year and
                    // period. Other wage types leave the Ansatz as the new record has it.
                    if (((lVorerfassungLA.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || lVorerfassungLA.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen)
                            && lVorerfassungLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Prozent
                            && lVorerfassungLA.Lohnart.AMALABerechnungsProzentSubTyp == 2
                            && lVorerfassungLA.Lohnart.AMALABerechnungsProzentReferenz == 10)
                        || (lVorerfassungLA.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege
                            && lVorerfassungLA.Lohnart.AMALABerechnungsIndividuellSubTyp == 3
                            && lVorerfassungLA.Lohnart.AMALABerechIndivAnsatzTyp == 3
                            && lVorerfassungLA.Lohnart.AMALABerechnungsProzentReferenz == 10))
                    {
                        using (AOMandantLohnContextCore lAoMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(lAoMandantLohnContextCore);
                            lVorerfassungLA.AMAVLAnsatz = GalneLor.Utilities.AOLOTools.GetMitarbeiterBeschaeftigungsgrad(lAoMandantLohnContextCore, lVorerfassungLA.AMAKJJahr, lVorerfassungLA.AMAAPPeriodeID, lVorerfassungLA.Mitarbeiter, true);
                        }
                    }
                    #endregion

                    #region "Eventuell festen Wert als Ansatz berechnen."
                    // For Abzuege with this sub type and Ansatz type 2, the Ansatz is the wage
                    // type's AMALABerechnungsProzentWert converted to decimal. Ansatz types 2 and
                    // 3 exclude each other, so at most one of the two blocks sets the value.
                    if (lVorerfassungLA.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege
                        && lVorerfassungLA.Lohnart.AMALABerechnungsIndividuellSubTyp == 3
                        && lVorerfassungLA.Lohnart.AMALABerechIndivAnsatzTyp == 2)
                    {
                        lVorerfassungLA.AMAVLAnsatz = Convert.ToDecimal(lVorerfassungLA.Lohnart.AMALABerechnungsProzentWert);
                    }
                    #endregion

                    lVorerfassungZeile.VorerfassungLA = lVorerfassungLA;
                    lVorerfassungZeile.BildText = AOUImgResources.ImgTextNeu;
                    lVorerfassungZeile.BildTextVisibility = System.Windows.Visibility.Visible;
                    lVorerfassungZeile.BildTextTooltip = AOResource.TXT_Lohnzeile_Text_neu;
                    lVorerfassungZeile.Lohnart = item;
                    lVorerfassungZeile.Mitarbeiter = SelectedMitarbeiter;

                    // The record is saved before the row is shown, so a failed insert leaves the
                    // row out of the grid and keeps the wage type in ListLohnart.
                    using (AOMandantLohnContextCore lAoMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(lAoMandantLohnContextCore);
                        AMADBLOVorerfassungLA.Insert(lAoMandantLohnContextCore, lVorerfassungLA.Clone<AMAMOLOVorerfassungLA>());
                        lAoMandantLohnContextCore.SaveChanges();
                    }
                    ListVorerfassungLA.Add(lVorerfassungZeile);
                    ListLohnart.Remove(item);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }

        }
        private bool AuswahlMitarbeiterAktualisierenCanExecute()
        {
            return true;
        }
        /// <summary>
        /// Rereads the employee master list, which also restores the selection.
        /// </summary>
        private void AuswahlMitarbeiterAktualisierenExecute()
        {
            AlleMitarbeiterLesen();
        }

        /// <summary>
        /// Casts the event source to a DevExpress TableView and posts the active editor's value to
        /// the row immediately. The bound row then holds the typed value when OnCellValueChanged
        /// recalculates.
        /// </summary>
        private void OnCellValueChanging(CellValueChangedEventArgs pParameter)
        {
            ((TableView)pParameter.Source).PostEditor();
        }
        /// <summary>
        /// Recalculates the selected row from its Menge/Basis and Ansatz through
        /// AOLOTools.LohnartBerechnen. It stores the database and display Betrag, then asks the
        /// view of the active grid to refresh its totals. Saving is left to OnRowUpdated.
        /// </summary>
        private void OnCellValueChanged(CellValueChangedEventArgs pParameter)
        {
            if (VorerfassungLASelectedItem != null)
            {
                AALStrukLohnartBetrag lLohnartBetrag = new AALStrukLohnartBetrag();
                lLohnartBetrag = AOLOTools.LohnartBerechnen(VorerfassungLASelectedItem);
                // A null result leaves the previous Betrag unchanged, but the totals are still
                // refreshed.
                if (lLohnartBetrag != null)
                {
                    VorerfassungLASelectedItem.VorerfassungLA.AMAVLBetrag = lLohnartBetrag.BetragDatenbank;
                    VorerfassungLASelectedItem.VorerfassungLA.DisplayBetrag = lLohnartBetrag.BetragDisplay;
                }

                if (VorerfassungAuswahlSichtSelectedItem.ID == 1)   //Mitarbeiter
                {
                    Messenger.Send(new SetUpdateTotalSummeryMitarbeiterUCVorerfassungViewMessage());
                }
                else
                {
                    Messenger.Send(new SetUpdateTotalSummeryLohnartUCVorerfassungViewMessage());
                }
            }
        }
        /// <summary>
        /// Saves the selected row rather than the row from the event arguments. This relies on the
        /// edited row being the selected one.
        /// </summary>
        private void OnRowUpdated(RowEventArgs pParameter)
        {
            VorerfassungsZeileSpeichern(VorerfassungLASelectedItem);
        }
        /// <summary>
        /// Counterpart to AlleMitarbeiterLesen for the per-wage-type view. It reads the wage types
        /// offered for the period and restores the previous selection by year and LohnartNr,
        /// falling back to focusing the first row. The restore also runs after a logged read error.
        /// </summary>
        private void AlleLohnartenLesen()
        {
            AALGlobal.SetMouseCursorToWait();
            AMAMOLOLohnart _altLohnart = null;

            try
            {
                _altLohnart = SelectedLohnart;
                ListLohnartAuswahl.Clear();
                if (SelectedAbrechnungsPeriode != null)
                {
                    using (AOMandantLohnContextCore lAoMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(lAoMandantLohnContextCore);
                        ListLohnartAuswahl = AMADBLOLohnart.SelectAllAuswahl(lAoMandantLohnContextCore, AALGlobal.GLLOKalenderJahr, SelectedAbrechnungsPeriode.AMAAPPeriodeID);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                if (ListMitarbeiter != null && _altLohnart != null)
                {
                    // Matching uses year and LohnartNr, so a wage type reread as a new object is
                    // still found. The setter then rereads its detail rows if the instance
                    // differs.
                    AMAMOLOLohnart lLohnartTmp = ListLohnartAuswahl.Where(w => w.AMAKJJahr == _altLohnart.AMAKJJahr && w.AMALALohnartNr == _altLohnart.AMALALohnartNr).FirstOrDefault();
                    if (lLohnartTmp != null)
                    {
                        SelectedLohnart = lLohnartTmp;
                    }
                    else
                    {
                        SetSelektierungAufErsteZeileLohnart();
                    }
                }
                else
                {
                    SetSelektierungAufErsteZeileLohnart();
                }
                AALGlobal.SetMouseCursorToNull();
            }
        }
        private void SetSelektierungAufErsteZeileLohnart()
        {
            // Sends the first-row focus only for a non-empty list.
            if (ListLohnartAuswahl != null && ListLohnartAuswahl.Count > 0)
            {
                WeakReferenceMessenger.Default.Send(new SetFocusedOnGridLohnartRowUCVorerfassungViewMessage(0)); //Erste Zeile selektieren.
            }
        }
        private void ListSelectionMitarbeiter_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Rechecks Übernehmen whenever the picked employees change.
            VorerfassungMitarbeiterUebernehmenCommand.NotifyCanExecuteChanged();
        }
        /// <summary>
        /// Builds the per-wage-type rows in a temporary list and assigns it once. Precedence is
        /// saved records as type 1, then MitarbeiterLA rows as type 2, then, when a Mandant preset
        /// exists for the wage type, every other employee of the status selection as type 3.
        /// Duplicates are matched by employee and LohnartNr. With a null context nothing, not even
        /// the clearing, is done.
        /// </summary>
        private void VorerfassungMitarbeiterLesenSicht2(AOMandantLohnContextCore pContextMandantLohn)
        {
            List<AALStrukVorerfassungZeile> lListAALStrukVorerfassungZeileTmp = new List<AALStrukVorerfassungZeile>();
            try
            {
                if (pContextMandantLohn != null)
                {
                    AALGlobal.SetMouseCursorToWait();
                    ObservableCollection<AMAMOLOMitarbeiterLA> lListMitarbeiterLATmp = new ObservableCollection<AMAMOLOMitarbeiterLA>();
                    ObservableCollection<AMAMOLOMitarbeiter> lListMitarbeiterTmp = new ObservableCollection<AMAMOLOMitarbeiter>();

                    // Both detail lists are cleared so the per-employee grid shows nothing while
                    // this view is active.
                    ListVorerfassungLA.Clear();
                    ListVorerfassungMitarbeiter.Clear();

                    if (SelectedAbrechnungsPeriode != null && SelectedLohnart != null)
                    {
                        #region "Vorerfasste Mitarbeiter lesen. Tabelle: AMOLOVorerfassung'S'LA"
                        // Saved records are filtered by the same status ID and date as the master
                        // list, so the detail rows follow the employee filter.
                        List<AMAMOLOVorerfassungLA> lAMOLOVorerfassungLA = new List<AMAMOLOVorerfassungLA>(AMADBLOVorerfassungLA.SelectAllByLohnartInclude(pContextMandantLohn, AALGlobal.GLLOKalenderJahr, SelectedAbrechnungsPeriode, SelectedLohnart.AMALALohnartNr, MitarbeiterAuswahlStatusSelectedItem.ID, MitarbeiterAuswahlPerDatum));
                        if (lAMOLOVorerfassungLA != null)
                        {
                            foreach (AMAMOLOVorerfassungLA item in lAMOLOVorerfassungLA)
                            {
                                AALStrukVorerfassungZeile lVorerfassungZeile = new AALStrukVorerfassungZeile();
                                lVorerfassungZeile.Zeilentyp = 1; //Mitarbeiter zugeteilt
                                lVorerfassungZeile.VorerfassungLA = item;
                                lVorerfassungZeile.Lohnart = item.Lohnart;
                                lVorerfassungZeile.Mitarbeiter = item.Mitarbeiter;
                                lListAALStrukVorerfassungZeileTmp.Add(lVorerfassungZeile);
                            }
                        }
                        #endregion

                        #region "Schon gelöhnte Mitarbeiter lesen! Tabelle: AMOLO'S'MitarbeiterLA"
                        lListMitarbeiterLATmp.Clear();
                        lListMitarbeiterLATmp = AMADBLOMitarbeiterLA.SelectAllIncludeVorerfassung(pContextMandantLohn, SelectedLohnart, AALGlobal.GLLOKalenderJahr, MitarbeiterAuswahlStatusSelectedItem.ID, MitarbeiterAuswahlPerDatum);
                        foreach (AMAMOLOMitarbeiterLA _item in lListMitarbeiterLATmp)
                        {
                            // Here both employee and LohnartNr must match. For example, a
                            // MitarbeiterLA row for an employee who already has a saved record is
                            // skipped, and any other employee gets a type 2 row.
                            if (new List<AALStrukVorerfassungZeile>(lListAALStrukVorerfassungZeileTmp.Where(la => la.VorerfassungLA.AMAMIMitarbeiterID == _item.AMAMIMitarbeiterID && la.VorerfassungLA.AMALALohnartNr == _item.AMALALohnartNr)).Count() == 0)
                            {
                                AMAMOLOVorerfassungLA lVorerfassungTMPLA = new AMAMOLOVorerfassungLA();
                                AALStrukVorerfassungZeile lVorerfassungZeile = new AALStrukVorerfassungZeile();
                                lVorerfassungZeile.Zeilentyp = 2; //bereits gelöhnnt-Korrekturen
                                lVorerfassungTMPLA.AMAKJJahr = _item.AMAKJJahr;
                                lVorerfassungTMPLA.AMAAPPeriodeID = SelectedAbrechnungsPeriode.AMAAPPeriodeID;
                                lVorerfassungTMPLA.AMAMIMitarbeiterID = _item.AMAMIMitarbeiterID;
                                lVorerfassungTMPLA.AMALALohnartNr = SelectedLohnart.AMALALohnartNr;
                                lVorerfassungTMPLA.Lohnart = SelectedLohnart;
                                lVorerfassungTMPLA.Mitarbeiter = _item.Mitarbeiter;
                                lVorerfassungTMPLA.AMAVLMengeBasis = _item.AMAMLMengeBasis;
                                lVorerfassungTMPLA.AMAVLAnsatz = _item.AMAMLAnsatz;
                                lVorerfassungTMPLA.AMAVLBetrag = _item.AMAMLBetrag;
                                lVorerfassungTMPLA.DisplayBetrag = _item.DisplayBetrag;
                                lVorerfassungZeile.VorerfassungLA = lVorerfassungTMPLA;
                                lVorerfassungZeile.Lohnart = SelectedLohnart;
                                lVorerfassungZeile.Mitarbeiter = _item.Mitarbeiter;
                                lListAALStrukVorerfassungZeileTmp.Add(lVorerfassungZeile);
                            }
                        }
                        #endregion

                        #region "Lohnartentabelle voreinstellen."
                        AMAMOLOMandantVorerfassungLA lMandantVorerfassungLATMP = AMADBLOMandantVorerfassungLA.SelectOne(pContextMandantLohn, new AMAMOLOMandantVorerfassungLA() { AMAKJJahr = AALGlobal.GLLOKalenderJahr, AMALALohnartNr = SelectedLohnart.AMALALohnartNr });
                        lListMitarbeiterTmp.Clear();
                        // Without a preset for this wage type no type 3 rows are added, so only
                        // saved and already paid employees appear.
                        if (lMandantVorerfassungLATMP != null)
                        {
                            lListMitarbeiterTmp = AMADBLOMitarbeiter.SelectAllMitAuswahlStatus(pContextMandantLohn, MitarbeiterAuswahlStatusSelectedItem.ID, MitarbeiterAuswahlPerDatum, null, null);
                            foreach (AMAMOLOMitarbeiter _item in lListMitarbeiterTmp)
                            {
                                // Each employee from the status query not yet listed gets a type 3
                                // row with the preset's Menge/Basis and Ansatz and an empty
                                // Betrag.
                                if (new List<AALStrukVorerfassungZeile>(lListAALStrukVorerfassungZeileTmp.Where(la => la.VorerfassungLA.AMAMIMitarbeiterID == _item.AMAMIMitarbeiterID && la.VorerfassungLA.AMALALohnartNr == SelectedLohnart.AMALALohnartNr)).Count() == 0)
                                {
                                    AMAMOLOVorerfassungLA lVorerfassungLATmp = new AMAMOLOVorerfassungLA();
                                    AALStrukVorerfassungZeile lVorerfassungZeile = new AALStrukVorerfassungZeile();
                                    lVorerfassungZeile.Zeilentyp = 3; //Allgemeine, nicht fix bei Lohnarten Selektiert.
                                    lVorerfassungLATmp.AMAKJJahr = lMandantVorerfassungLATMP.AMAKJJahr;
                                    lVorerfassungLATmp.AMAAPPeriodeID = SelectedAbrechnungsPeriode.AMAAPPeriodeID;
                                    lVorerfassungLATmp.AMAMIMitarbeiterID = _item.AMAMIMitarbeiterID;
                                    lVorerfassungLATmp.AMALALohnartNr = SelectedLohnart.AMALALohnartNr;
                                    lVorerfassungLATmp.Lohnart = SelectedLohnart;
                                    lVorerfassungLATmp.Mitarbeiter = _item;
                                    lVorerfassungLATmp.AMAVLMengeBasis = lMandantVorerfassungLATMP.AMAULMengeBasis;
                                    lVorerfassungLATmp.AMAVLAnsatz = lMandantVorerfassungLATMP.AMAULAnsatz;
                                    lVorerfassungLATmp.AMAVLBetrag = null;
                                    lVorerfassungZeile.VorerfassungLA = lVorerfassungLATmp;
                                    lVorerfassungZeile.Lohnart = SelectedLohnart;
                                    lVorerfassungZeile.Mitarbeiter = _item;
                                    lListAALStrukVorerfassungZeileTmp.Add(lVorerfassungZeile);
                                }
                            }
                        }
                        #endregion

                        #region "Referenz abfüllen"
                        // Same icon rule as in the per-employee view: an empty memo text shows the
                        // new-text image, and any text shows the change image.
                        if (lListAALStrukVorerfassungZeileTmp != null && lListAALStrukVorerfassungZeileTmp.Count > 0)
                        {
                            foreach (AALStrukVorerfassungZeile item in lListAALStrukVorerfassungZeileTmp)
                            {
                                item.BildText = null;
                                item.BildTextVisibility = System.Windows.Visibility.Collapsed;
                                item.BildTextTooltip = string.Empty;

                                if (String.IsNullOrEmpty(item.VorerfassungLA.AMAVLMemoText))
                                {
                                    item.BildText = AOUImgResources.ImgTextNeu;
                                    item.BildTextVisibility = System.Windows.Visibility.Visible;
                                    item.BildTextTooltip = AOResource.TXT_Lohnzeile_Text_neu;
                                }
                                else
                                {

                                    item.BildText = AOUImgResources.ImgReportAendern;
                                    item.BildTextVisibility = System.Windows.Visibility.Visible;
                                    item.BildTextTooltip = AOResource.TXT_Lohnzeile_Text_aendern;
                                }
                            }
                        }
                        #endregion

                        #region "Alles gleichzeitig ermitteln und beantworten, und Anzeigen."
                        if (lListAALStrukVorerfassungZeileTmp != null && lListAALStrukVorerfassungZeileTmp.Count > 0)
                        {
                            // Sorts by the row's employee name and first name, then by
                            // Personalnummer when the Mandant's standard sort is PersonalNr. The
                            // stable OrderBy keeps the name order among equal numbers.
                            lListAALStrukVorerfassungZeileTmp = new List<AALStrukVorerfassungZeile>(lListAALStrukVorerfassungZeileTmp.OrderBy(o => o.Mitarbeiter.AMAMIName).ThenBy(o => o.Mitarbeiter.AMAMIVorname));
                            if (AALGlobal.GLMandantLohn != null)
                            {
                                if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung != null &&
                                    AALGlobal.GLMandantLohn.AMAMLStandardSortierung != (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.NichtDefiniert)
                                {
                                    if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.PersonalNr)
                                    {
                                        lListAALStrukVorerfassungZeileTmp = new List<AALStrukVorerfassungZeile>(lListAALStrukVorerfassungZeileTmp.OrderBy(o => o.Mitarbeiter.AMAMIPersonalnummer));
                                    }
                                }
                            }
                        }

                        // Assigning through the setter rebinds the grid once and rechecks the wage
                        // type reset command.
                        ListVorerfassungMitarbeiter = new ObservableCollection<AALStrukVorerfassungZeile>(lListAALStrukVorerfassungZeileTmp);
                        SetSelektierungAufErsteZeileVorerfassungMitarbeiter();
                        #endregion

                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
        private void SetSelektierungAufErsteZeileVorerfassungMitarbeiter()
        {
            if (ListVorerfassungMitarbeiter != null && ListVorerfassungMitarbeiter.Count > 0)
            {
                WeakReferenceMessenger.Default.Send(new SetFocusedOnGridVorerfassungMitarbeiterRowUCVorerfassungViewMessage(0)); //Erste Zeile selektieren.
            }
        }
        /// <summary>
        /// Assigning employees needs a selected wage type and edit rights.
        /// </summary>
        private bool VorerfassungMitarbeiterZuteilenCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }

            if (SelectedLohnart != null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only activates the view's employee assignment panel; inserting happens in
        /// VorerfassungMitarbeiterUebernehmenExecute.
        /// </summary>
        private void VorerfassungMitarbeiterZuteilenExecute()
        {
            Messenger.Send(new SetActivateMitarbeiterAuswahlUCVorerfassungViewMessage());
        }
        /// <summary>
        /// Enabled only when the list holds a type 1 row for the current year, period and wage
        /// type, which is what LoeschenByLohnart deletes.
        /// </summary>
        private bool VorerfassungLohnartZurueckSetzenCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }
            if (SelectedAbrechnungsPeriode != null && SelectedLohnart != null && ListVorerfassungMitarbeiter != null)
            {
                List<AALStrukVorerfassungZeile> _listAALStrukVorerfassungZeileTMP = new List<AALStrukVorerfassungZeile>(ListVorerfassungMitarbeiter.Where
                    (la => la.Zeilentyp == 1
                    && la.VorerfassungLA.AMAKJJahr == AALGlobal.GLLOKalenderJahr
                    && la.VorerfassungLA.AMAAPPeriodeID == SelectedAbrechnungsPeriode.AMAAPPeriodeID
                    && la.VorerfassungLA.AMALALohnartNr == SelectedLohnart.AMALALohnartNr));
                if (_listAALStrukVorerfassungZeileTMP.Count > 0)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// After confirmation, with No as the default, it deletes all records of the wage type in
        /// this period, then rereads the detail rows and the employees that can be assigned again.
        /// </summary>
        private void VorerfassungLohnartZurueckSetzenExecute()
        {
            try
            {
                if (SelectedAbrechnungsPeriode != null && SelectedLohnart != null)
                {
                    // The label shown in the message combines the wage type number and
                    // description, for example "100 - " followed by the description.
                    string _Befehl_Lohnart = SelectedLohnart.AMALALohnartNr.ToString() + " - " + SelectedLohnart.AMALABezeichnung;
                    string _messageBoxText = string.Format(AOResource.MSG_Box_VorerfassungLohnart_Zuruecksetzen_Text, _Befehl_Lohnart, SelectedAbrechnungsPeriode.Bezeichnung);
                    string _caption = string.Format(AOResource.MSG_Box_VorerfassungLohnart_Zuruecksetzen_Titel, _Befehl_Lohnart, SelectedAbrechnungsPeriode.Bezeichnung);
                    if (WinUIMessageBox.Show(Application.Current.MainWindow, _messageBoxText, _caption, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        AALGlobal.SetMouseCursorToWait();
                        using (AOMandantLohnContextCore lAoMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(lAoMandantLohnContextCore);
                            AMADBLOVorerfassungLA.LoeschenByLohnart(lAoMandantLohnContextCore, AALGlobal.GLLOKalenderJahr, SelectedAbrechnungsPeriode.AMAAPPeriodeID, SelectedLohnart.AMALALohnartNr);
                            lAoMandantLohnContextCore.SaveChanges();
                            VorerfassungMitarbeiterLesenSicht2(lAoMandantLohnContextCore);
                            if (SelectedAbrechnungsPeriode != null)
                            {
                                ListMitarbeiterZuteilung = AMADBLOMitarbeiter.SelectAllNotInVorerfassungNEU(lAoMandantLohnContextCore, SelectedLohnart, AALGlobal.GLLOKalenderJahr,SelectedAbrechnungsPeriode, MitarbeiterAuswahlStatusSelectedItem.ID, MitarbeiterAuswahlPerDatum);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
        private bool VorerfassungLohnartAktualisierenCanExecute()
        {
            return true;
        }
        /// <summary>
        /// Rereads only the detail rows of the selected wage type.
        /// </summary>
        private void VorerfassungLohnartAktualisierenExecute()
        {
            using (AOMandantLohnContextCore lAoMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(lAoMandantLohnContextCore);
                VorerfassungMitarbeiterLesenSicht2(lAoMandantLohnContextCore);
            }
        }
        /// <summary>
        /// Needs edit rights and at least one picked employee.
        /// </summary>
        private bool VorerfassungMitarbeiterUebernehmenCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }

            if (ListSelectionMitarbeiter == null || ListSelectionMitarbeiter.Count == 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Mirrors VorerfassungLohnartUebernehmenExecute for the selected wage type. It saves one
        /// type 1 record per picked employee in its own context and moves each employee from
        /// ListMitarbeiterZuteilung into the detail rows. Earlier items stay saved if a later one
        /// fails.
        /// </summary>
        private void VorerfassungMitarbeiterUebernehmenExecute()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();
                foreach (AMAMOLOMitarbeiter item in new List<AMAMOLOMitarbeiter>(ListSelectionMitarbeiter))
                {
                    AMAMOLOVorerfassungLA lVorerfassungLA = new AMAMOLOVorerfassungLA();
                    AALStrukVorerfassungZeile lVorerfassungZeile = new AALStrukVorerfassungZeile();
                    lVorerfassungZeile.Zeilentyp = 1; //Mitarbeiter zugeteilt

                    // The year comes from the global calendar year here, while the per-employee
                    // path takes it from the wage type.
                    lVorerfassungLA.AMAKJJahr = AALGlobal.GLLOKalenderJahr;
                    lVorerfassungLA.AMAAPPeriodeID = SelectedAbrechnungsPeriode.AMAAPPeriodeID;
                    lVorerfassungLA.AMAMIMitarbeiterID = item.AMAMIMitarbeiterID;
                    lVorerfassungLA.AMALALohnartNr = SelectedLohnart.AMALALohnartNr;
                    lVorerfassungLA.Lohnart = SelectedLohnart;
                    lVorerfassungLA.Mitarbeiter = item;

                    #region "Eventuell BG berechnen."
                    // Only the Bruttolohn and SonstigeZulagen percentage case fills the Ansatz
                    // here, using the employee being added. The Abzuege cases of the per-employee
                    // path are not part of this block.
                    if ((lVorerfassungLA.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || lVorerfassungLA.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen)
                        && lVorerfassungLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Prozent
                        && lVorerfassungLA.Lohnart.AMALABerechnungsProzentSubTyp == 2
                        && lVorerfassungLA.Lohnart.AMALABerechnungsProzentReferenz == 10)
                    {
                        using (AOMandantLohnContextCore lAoMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(lAoMandantLohnContextCore);
                            lVorerfassungLA.AMAVLAnsatz = GalneLor.Utilities.AOLOTools.GetMitarbeiterBeschaeftigungsgrad(lAoMandantLohnContextCore, lVorerfassungLA.AMAKJJahr, lVorerfassungLA.AMAAPPeriodeID, lVorerfassungLA.Mitarbeiter, true);
                        }
                    }
                    #endregion

                    lVorerfassungZeile.VorerfassungLA = lVorerfassungLA;
                    lVorerfassungZeile.BildText = AOUImgResources.ImgTextNeu;
                    lVorerfassungZeile.BildTextVisibility = System.Windows.Visibility.Visible;
                    lVorerfassungZeile.BildTextTooltip = AOResource.TXT_Lohnzeile_Text_neu;
                    lVorerfassungZeile.Lohnart = SelectedLohnart;
                    lVorerfassungZeile.Mitarbeiter = item;
                    using (AOMandantLohnContextCore lAoMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(lAoMandantLohnContextCore);
                        AMADBLOVorerfassungLA.Insert(lAoMandantLohnContextCore, lVorerfassungLA.Clone<AMAMOLOVorerfassungLA>());
                        lAoMandantLohnContextCore.SaveChanges();
                    }
                    // The row is added only after the insert has been saved, and the employee
                    // leaves the assignable list at the same time.
                    ListVorerfassungMitarbeiter.Add(lVorerfassungZeile);
                    ListMitarbeiterZuteilung.Remove(item);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
        private bool AuswahlLohnartAktualisierenCanExecute()
        {
            return true;
        }
        private void AuswahlLohnartAktualisierenExecute()
        {
            // Rereads the wage type master list, which also restores the selection.
            AlleLohnartenLesen();
        }
        #endregion "Sicht 2: Für jede Lohnart"
        #endregion "Daten lesen"

        /// <summary>
        /// Releases the view model. It empties the period list, so a later OnLoaded on this
        /// instance runs the first-load branch again. It also clears the date filter and removes
        /// every messenger registration, including the SetItem handler from the constructor.
        /// </summary>
        public void AOCleanup()
        {
            MPanelGeladen = true;

            ListAbrechnungsPeriode.Clear();
            AbrechnungsPeriode = 0;

            MitarbeiterAuswahlPerDatum = null;
            // The explicit Unregister matches OnLoaded's registration. UnregisterAll then removes
            // the rest for this recipient from the ObservableRecipient Messenger, which is
            // WeakReferenceMessenger.Default for the parameterless base constructor.
            WeakReferenceMessenger.Default.Unregister<OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage>(this);
            Messenger.UnregisterAll(this);
            this.OnDeactivated();
        }
    }
}
