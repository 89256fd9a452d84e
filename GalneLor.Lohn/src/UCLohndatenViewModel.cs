using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.Auswertungen;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Report.Lohn.Auswertungen.Lohnabrechnung;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;
using DevExpress.XtraReports.UI;

namespace GalneLor.Lohn;

public partial class UCLohndatenViewModel : WizardSeiteBase, IDataErrorInfo, IAOCleanup
{
    #region Public Properties

    /// <summary>
    /// Set to false on every load and before the detail dialog opens; AendernExecute asks the
    /// unsaved-data question only while this is true.
    /// </summary>
    public bool MDataChanged { get; set; }
    public bool MDatenNeuLesen { get; set; }

    #endregion Public Properties

    #region Private Properties

    private readonly int MSortLohnabrechnungen = 1;

    /// <summary>
    /// Last validation result per property name, written by the IDataErrorInfo indexer and read by
    /// ValidateProperties and by the two date mass-update CanExecute methods. It starts with both
    /// date keys set to false, so neither date command can be enabled before WPF has validated the
    /// entered value at least once.
    /// </summary>
    private Dictionary<string, bool> ValidProperties;

    #endregion Private Properties

    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public UCLohndatenViewModel()
    {
        // The commands are created before anything else because the setters of StartLohndatenKopf,
        // MitarbeiterLA, SelectedMitarbeiterLA and the two mass-update dates call
        // NotifyCanExecuteChanged on them and would fail on a null command.
        LoadedCommand = new RelayCommand(OnLoaded);
        AbbruchCommand = new RelayCommand(AbbruchExecute);
        LohndatenMitarbeiterMouseMoveCommand = new RelayCommand<MouseEventArgs>(MouseMoveExecute);
        // AktualisierenCanExecute and MassenmutationHinweistextCanExecute always return true, so
        // those two commands are never disabled by the view model.
        AktualisierenCommand = new RelayCommand(AktualisierenExecute, AktualisierenCanExecute);
        LohndatenMitarbeiterAendernCommand = new RelayCommand(AendernExecute, AendernCanExecute);
        LohndatenMitarbeiterLoeschenCommand = new RelayCommand(LoeschenExecute, LoeschenCanExecute);
        LohnverarbeitungHinzufuegenCommand = new RelayCommand(LohnverarbeitungHinzufuegenExecute, LohnverarbeitungHinzufuegenCanExecute);
        MitarbeiterLohnabrechnungDruckEinzelCommand = new RelayCommand(LohnabrechnungDruckEinzelExecute, LohnabrechnungDruckEinzelCanExecute);
        MitarbeiterLohnabrechnungDruckAlleCommand = new RelayCommand(LohnabrechnungDruckAlleExecute, LohnabrechnungDruckAlleCanExecute);
        AlleLohnabrechnungenKontrolliertCommand = new RelayCommand(AlleLohnabrechnungenKontrolliertExecute, AlleLohnabrechnungenKontrolliertCanExecute);
        AlleLohnabrechnungenLetzteZahlungsfreigabeWiederrufenCommand = new RelayCommand(AlleLohnabrechnungenLetzteZahlungsfreigabeWiederrufenExecute, AlleLohnabrechnungenLetzteZahlungsfreigabeWiederrufenCanExecute);
        MassenmutationAnzeigenCommand = new RelayCommand(MassenmutationAnzeigenExecute, MassenmutationAnzeigenCanExecute);
        MassenmutationAbrechungsDatumCommand = new RelayCommand(MassenmutationAbrechungsDatumExecute, MassenmutationAbrechungsDatumCanExecute);
        MassenmutationAuszahlungsDatumCommand = new RelayCommand(MassenmutationAuszahlungsDatumExecute, MassenmutationAuszahlungsDatumCanExecute);
        MassenmutationHinweistextCommand = new RelayCommand(MassenmutationHinweistextExecute, MassenmutationHinweistextCanExecute);
        OnColumnsGeneratedCommand = new RelayCommand(OnColumnsGenerated);

        // The dictionary must exist before WPF first queries the IDataErrorInfo indexer, which
        // writes into it on every call.
        ValidProperties = new Dictionary<string, bool>();
        InitValidateDictonary();

        MDatenNeuLesen = true;
    }

    #endregion Constructors

    #region Get Properties

    public WILohnverarbeitungErstellungViewModel ParentViewModel { get; set; }

    #endregion Get Properties

    #region Commands

    public RelayCommand LoadedCommand { get; private set; }
    public RelayCommand AbbruchCommand { get; private set; }
    public RelayCommand<MouseEventArgs> LohndatenMitarbeiterMouseMoveCommand { get; private set; }
    public RelayCommand AktualisierenCommand { get; private set; }
    public RelayCommand LohndatenMitarbeiterAendernCommand { get; private set; }
    public RelayCommand LohndatenMitarbeiterLoeschenCommand { get; private set; }
    public RelayCommand LohnverarbeitungHinzufuegenCommand { get; private set; }
    public RelayCommand AlleLohnabrechnungenKontrolliertCommand { get; private set; }
    public RelayCommand MassenmutationAnzeigenCommand { get; private set; }
    public RelayCommand AlleLohnabrechnungenLetzteZahlungsfreigabeWiederrufenCommand { get; private set; }
    public RelayCommand MassenmutationStatusLohnabrechnungCommand { get; private set; }
    public RelayCommand MassenmutationAbrechungsDatumCommand { get; private set; }
    public RelayCommand MassenmutationAuszahlungsDatumCommand { get; private set; }
    public RelayCommand MassenmutationHinweistextCommand { get; private set; }
    public RelayCommand MitarbeiterLohnabrechnungDruckEinzelCommand { get; private set; }
    public RelayCommand MitarbeiterLohnabrechnungDruckAlleCommand { get; private set; }
    public RelayCommand OnColumnsGeneratedCommand { get; private set; }

    #endregion Commands

    #region Get/set Properties

    /// <summary>
    /// StartOwnerWindow
    /// </summary>
    public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
    /// <summary>
    /// Passed as owner to the payslip detail dialog in AendernExecute and to the print-all
    /// evaluation; until a caller assigns it, it holds a freshly constructed Window.
    /// </summary>
    private Window _startOwnerWindow = new();
    public Window StartOwnerWindow
    {
        get => _startOwnerWindow;
        set
        {
            // Each setter returns early on an unchanged value, so PropertyChanged and any command
            // re-queries fire only on real changes; the same pattern holds for every property
            // below.
            if (_startOwnerWindow == value) return;
            _startOwnerWindow = value;
            OnPropertyChanged(StartOwnerWindowPropertyName);
        }
    }

    /// <summary>
    /// StartAufrufAus
    /// </summary>
    public const string StartAufrufAusPropertyName = "StartAufrufAus";
    /// <summary>
    /// Records where the page was opened from. It decides whether all payslips or only temporarily
    /// added ones are read, which navigation messages follow deletion of the last payslip, and
    /// which of the two focus messages is sent after a delete.
    /// </summary>
    private AMAMOEnumAufrufLohndatenMitarbeiterDetail _startAufrufAus;
    public AMAMOEnumAufrufLohndatenMitarbeiterDetail StartAufrufAus
    {
        get => _startAufrufAus;
        set
        {
            if (_startAufrufAus == value) return;
            _startAufrufAus = value;
            OnPropertyChanged(StartAufrufAusPropertyName);
        }
    }

    /// <summary>
    /// StartLohndatenkopf
    /// </summary>
    public const string StartLohndatenKopfPropertyName = "StartLohndatenKopf";
    /// <summary>
    /// The payroll run whose payslips are listed. Many methods read it without a null check
    /// (SetNurAnzeigen, the CanExecute methods, LoeschenExecute), so it has to be set before
    /// OnLoaded runs; its initial value is an empty instance.
    /// </summary>
    private AMAMOLOLohndatenKopf _startLohndatenkopf = new();
    public AMAMOLOLohndatenKopf StartLohndatenKopf
    {
        get => _startLohndatenkopf;
        set
        {
            if (_startLohndatenkopf == value) return;
            _startLohndatenkopf = value;
            OnPropertyChanged(StartLohndatenKopfPropertyName);
            // The run's processing status drives these four CanExecute results, so they are
            // re-queried whenever the run object is replaced. A status change on the same
            // instance, as LoeschenExecute makes, does not pass through this setter and raises no
            // notification.
            LohnverarbeitungHinzufuegenCommand.NotifyCanExecuteChanged();
            AlleLohnabrechnungenKontrolliertCommand.NotifyCanExecuteChanged();
            AlleLohnabrechnungenLetzteZahlungsfreigabeWiederrufenCommand.NotifyCanExecuteChanged();
            MassenmutationAnzeigenCommand.NotifyCanExecuteChanged();
        }
    }

    /// <summary>
    /// Gibt true beziehungsweise false zurück, je nachdem ob alle Validierungen der Properties erfolgreich waren
    /// </summary>
    public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
    /// <summary>
    /// Recomputed by ValidateProperties after every indexer query; true only when every entry in
    /// ValidProperties is true.
    /// </summary>
    private bool _allPropertiesValid;
    public bool AllPropertiesValid
    {
        get => _allPropertiesValid;
        set
        {
            if (_allPropertiesValid == value) return;
            _allPropertiesValid = value;
            OnPropertyChanged(AllPropertiesValidPropertyName);
        }
    }

    /// <summary>
    /// Nulltext
    /// </summary>
    public const string NullTextPropertyName = "NullText";
    /// <summary>
    /// Placeholder text for empty required fields, taken from the mandatory-field resource.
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

    /// <summary>
    /// Opacity
    /// </summary>
    public const string OpacityPropertyName = "Opacity";
    /// <summary>
    /// Page opacity as a double. SetOpacity converts a percentage into this value, and
    /// AendernExecute dims the page with it while its unsaved-data question is open.
    /// </summary>
    private double _opacity = 1.0;
    public double Opacity
    {
        get => _opacity;
        set
        {
            if (_opacity == value) return;
            _opacity = value;
            OnPropertyChanged(OpacityPropertyName);
        }
    }

    /// <summary>
    /// Titel des Controls
    /// </summary>
    public const string TitelPropertyName = "Titel";
    private string _titel = string.Empty;
    public string Titel
    {
        get => _titel;
        set
        {
            if (_titel == value) return;
            _titel = value;
            OnPropertyChanged(TitelPropertyName);
        }
    }

    /// <summary>
    /// Text resp. Kalenderjahr im Titel des Controls
    /// </summary>
    public const string TextPropertyName = "Text";
    /// <summary>
    /// Filled by SetTitel with the run number, period and year, or with the calendar year text when
    /// no calendar year is set.
    /// </summary>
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
    /// NurAnzeigen
    /// </summary>
    public const string NurAnzeigenPropertyName = "NurAnzeigen";
    /// <summary>
    /// Display-only flag computed by SetNurAnzeigen. When true, LoeschenCanExecute and
    /// MassenmutationAnzeigenCanExecute return false and the edit button shows its display
    /// captions.
    /// </summary>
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

    /// <summary>
    /// NurAnzeigenInvers
    /// </summary>
    public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
    /// <summary>
    /// Kept as the negation of NurAnzeigen by SetNurAnzeigen, for bindings that need the opposite
    /// value.
    /// </summary>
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

    /// <summary>
    /// NeuModus
    /// </summary>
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

    /// <summary>
    /// ButtonTextAendernAnzeigen
    /// </summary>
    public const string ButtonTextAendernAnzeigenPropertyName = "ButtonTextAendernAnzeigen";
    /// <summary>
    /// Caption of the edit/display button. SetToolTipText sets it on load, and AendernCanExecute
    /// overwrites it, together with shortcut and tooltip, every time WPF re-queries the edit
    /// command.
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

    /// <summary>
    /// ButtonTextAendernAnzeigenShortcut
    /// </summary>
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

    /// <summary>
    /// ButtonTextAendernAnzeigenTooltip
    /// </summary>
    public const string ButtonTextAendernAnzeigenTooltipPropertyName = "ButtonTextAendernAnzeigenTooltip";
    private string _buttonTextAendernAnzeigenTooltip = string.Empty;
    public string ButtonTextAendernAnzeigenTooltip
    {
        get => _buttonTextAendernAnzeigenTooltip;
        set
        {
            if (_buttonTextAendernAnzeigenTooltip == value) return;
            _buttonTextAendernAnzeigenTooltip = value;
            OnPropertyChanged(ButtonTextAendernAnzeigenTooltipPropertyName);
        }
    }

    /// <summary>
    /// EnterKeyTraversal
    /// </summary>
    public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";
    /// <summary>
    /// Whether Enter moves focus like Tab, from the user's configuration; OnLoaded reads it again
    /// so a setting changed meanwhile applies when the page is shown again.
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

    /// <summary>
    /// ButtonGridColumn
    /// </summary>
    public const string ButtonGridColumnPropertyName = "ButtonGridColumn";
    /// <summary>
    /// Layout column of the button area. SetNurAnzeigen sets 2 with a star-sized column in edit
    /// mode and 0 with an auto-sized column in display-only mode; the initial 3 holds only until
    /// the first SetNurAnzeigen call.
    /// </summary>
    private int _buttonGridColumn = 3;
    public int ButtonGridColumn
    {
        get => _buttonGridColumn;
        set
        {
            if (_buttonGridColumn == value) return;
            _buttonGridColumn = value;
            OnPropertyChanged(ButtonGridColumnPropertyName);
        }
    }

    /// <summary>
    /// ButtonColumnWidth
    /// </summary>
    public const string ButtonColumnWidthPropertyName = "ButtonColumnWidth";
    private GridLength _buttonColumnWidth = GridLength.Auto;
    public GridLength ButtonColumnWidth
    {
        get => _buttonColumnWidth;
        set
        {
            if (_buttonColumnWidth == value) return;
            _buttonColumnWidth = value;
            OnPropertyChanged(ButtonColumnWidthPropertyName);
        }
    }


    /// <summary>
    /// AbrechnungsDatum
    /// </summary>
    public const string AbrechnungsDatumPropertyName = "AbrechnungsDatum";
    /// <summary>
    /// New billing date for the mass update; null means none entered. The setter re-queries the
    /// billing date command, which needs a non-null value and a cached successful validation.
    /// </summary>
    private DateTime? _abrechnungsDatum;
    public DateTime? AbrechnungsDatum
    {
        get => _abrechnungsDatum;
        set
        {
            if (_abrechnungsDatum == value) return;
            _abrechnungsDatum = value;
            OnPropertyChanged(AbrechnungsDatumPropertyName);
            MassenmutationAbrechungsDatumCommand.NotifyCanExecuteChanged();
        }
    }

    /// <summary>
    /// AuszahlungsDatum
    /// </summary>
    public const string AuszahlungsDatumPropertyName = "AuszahlungsDatum";
    /// <summary>
    /// New payout date for the mass update. Besides the general date check, ValidationDetail
    /// requires it to be later than the run's latest existing payout date before the command can be
    /// enabled.
    /// </summary>
    private DateTime? _auszahlungsDatum;
    public DateTime? AuszahlungsDatum
    {
        get => _auszahlungsDatum;
        set
        {
            if (_auszahlungsDatum == value) return;
            _auszahlungsDatum = value;
            OnPropertyChanged(AuszahlungsDatumPropertyName);
            MassenmutationAuszahlungsDatumCommand.NotifyCanExecuteChanged();
        }
    }

    /// <summary>
    /// HinweistextLohnabrechnung
    /// </summary>
    public const string HinweistextLohnabrechnungPropertyName = "HinweistextLohnabrechnung";
    /// <summary>
    /// Text written into the hint field of every NeuVerarbeitet payslip by the hint mass update; it
    /// is reset to an empty string after a run of that update and on every load.
    /// </summary>
    private string _hinweistextLohnabrechnung = string.Empty;
    public string HinweistextLohnabrechnung
    {
        get => _hinweistextLohnabrechnung;
        set
        {
            if (_hinweistextLohnabrechnung == value) return;
            _hinweistextLohnabrechnung = value;
            OnPropertyChanged(HinweistextLohnabrechnungPropertyName);
        }
    }

    /// <summary>
    /// MitarbeiterLA
    /// </summary>
    public const string MitarbeiterLAPropertyName = "MitarbeiterLA";
    /// <summary>
    /// Grid source with one row per payslip. GetLohndaten replaces the whole table instead of
    /// editing it, and the result is null when the run has no payslips or the table build throws;
    /// LoeschenExecute is the only place that removes single rows.
    /// </summary>
    private DataTable _mitarbeiterLA = new();
    public DataTable MitarbeiterLA
    {
        get => _mitarbeiterLA;
        set
        {
            if (_mitarbeiterLA == value) return;
            _mitarbeiterLA = value;
            OnPropertyChanged(MitarbeiterLAPropertyName);
            // Replacing the table changes whether rows exist, which is what these four CanExecute
            // methods test.
            MitarbeiterLohnabrechnungDruckAlleCommand.NotifyCanExecuteChanged();
            AlleLohnabrechnungenKontrolliertCommand.NotifyCanExecuteChanged();
            AlleLohnabrechnungenLetzteZahlungsfreigabeWiederrufenCommand.NotifyCanExecuteChanged();
            MassenmutationAnzeigenCommand.NotifyCanExecuteChanged();
        }
    }

    /// <summary>
    /// SelectedMitarbeiterLA
    /// </summary>
    public const string SelectedMitarbeiterLAPropertyName = "SelectedMitarbeiterLA";
    /// <summary>
    /// Selected grid row. The commands re-queried in the setter read its Row.ItemArray by position:
    /// 1 for MitarbeiterID, 5 for Mutierbar and 6 for Loeschbar.
    /// </summary>
    private DataRowView _selectedMitarbeiterLA;
    public DataRowView SelectedMitarbeiterLA
    {
        get => _selectedMitarbeiterLA;
        set
        {
            // The comparison is by reference, so a different DataRowView object for the same row
            // still counts as a change and re-queries the commands.
            if ((_selectedMitarbeiterLA == value)) return;
            _selectedMitarbeiterLA = value;
            OnPropertyChanged(SelectedMitarbeiterLAPropertyName);
            LohndatenMitarbeiterAendernCommand.NotifyCanExecuteChanged();
            LohndatenMitarbeiterLoeschenCommand.NotifyCanExecuteChanged();
            MitarbeiterLohnabrechnungDruckEinzelCommand.NotifyCanExecuteChanged();
        }
    }

    /// <summary>
    /// TotalSummary
    /// </summary>
    public const string TotalSummaryPropertyName = "TotalSummary";
    /// <summary>
    /// Grid total definitions built by TotaleBerechnen; GetLohndaten sets it to null at the start
    /// of each load and assigns the new list after the table is built.
    /// </summary>
    private ObservableCollection<GridSummaryItem> _totalSummary = [];
    public ObservableCollection<GridSummaryItem> TotalSummary
    {
        get => _totalSummary;
        set
        {
            if (_totalSummary == value) return;
            _totalSummary = value;
            OnPropertyChanged(TotalSummaryPropertyName);
        }
    }

    /// <summary>
    /// MassenmutationIsExpanded
    /// </summary>
    public const string MassenmutationIsExpandedPropertyName = "MassenmutationIsExpanded";
    /// <summary>
    /// Expanded state of the mass-update panel, flipped by MassenmutationAnzeigenExecute on each
    /// call.
    /// </summary>
    private bool _massenmutationIsExpanded;
    public bool MassenmutationIsExpanded
    {
        get => _massenmutationIsExpanded;
        set
        {
            if (_massenmutationIsExpanded == value) return;
            _massenmutationIsExpanded = value;
            OnPropertyChanged(MassenmutationIsExpandedPropertyName);
        }
    }

    #endregion Get/set Properties

    #region On Loaded

    /// <summary>
    /// Handles the view's Loaded event. The mass-update inputs are cleared, the payslips are
    /// loaded, and only then are display mode, button texts, title and focus derived.
    /// SetToolTipText has to follow SetNurAnzeigen because it reads NurAnzeigen, and SetFocus has
    /// to follow GetLohndaten because it sends nothing for an empty table.
    /// </summary>
    private void OnLoaded()
    {
        try
        {
            EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;

            AbrechnungsDatum = null;
            AuszahlungsDatum = null;
            HinweistextLohnabrechnung = string.Empty;

            GetLohndaten(StartLohndatenKopf);

            MDatenNeuLesen = true;
            MDataChanged = false;

            SetNurAnzeigen();
            SetToolTipText();
            SetTitel();
            SetFocus();
        }
        catch (Exception Ex)
        {
            // Only the innermost exception from GetBaseException is written to the log; the page
            // then stays in whatever state the steps before the failure produced.
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true);
        }
    }

    /// <summary>
    /// Public Sub Weiter, bei erneuter Anzeige des Controls
    /// </summary>
    /// <param name="pLohndatenKopf"></param>
    public void Weiter(AMAMOLOLohndatenKopf pLohndatenKopf)
    {
        // Re-entry point when the page is shown again, possibly for a different run. A null run
        // leaves everything unchanged. Unlike OnLoaded, the run is assigned first, which
        // re-queries the run-dependent commands, and row 0 is selected through
        // SelectedMitarbeiterLA rather than only by the focus message.
        try
        {
            // The wait cursor is reset in finally, so it is also cleared when the run is null or
            // loading throws.
            AALGlobal.SetMouseCursorToWait();

            if (pLohndatenKopf is not null)
            {
                AbrechnungsDatum = null;
                AuszahlungsDatum = null;
                HinweistextLohnabrechnung = string.Empty;

                StartLohndatenKopf = pLohndatenKopf;
                GetLohndaten(StartLohndatenKopf);

                MDatenNeuLesen = true;
                MDataChanged = false;

                SetNurAnzeigen();
                SetToolTipText();
                SetTitel();
                SetFocusAufErsteZeile();
            }
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true);
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }
    }

    #endregion On Loaded

    #region Private Voids

    /// <summary>
    /// Mouse Move Command
    /// </summary>
    private void MouseMoveExecute(MouseEventArgs pParameter)
    {
    }

    /// <summary>
    /// Aktualisieren Command
    /// </summary>
    private void AktualisierenExecute()
    {
        // GetLohndaten catches and logs its own exceptions, so the cursor reset after it is
        // reached in the normal failure case as well.
        AALGlobal.SetMouseCursorToWait();
        GetLohndaten(StartLohndatenKopf);
        AALGlobal.SetMouseCursorToNull();
    }
    /// <summary>
    /// Aktualisieren can Execute
    /// </summary>
    /// <returns></returns>
    public bool AktualisierenCanExecute()
    {
        return true;
    }

    /// <summary>
    /// Ändern Command
    /// </summary>
    private void AendernExecute()
    {
        // Cancel becomes true only when unsaved changes exist and the user answers No to
        // continuing; otherwise the detail dialog opens.
        var Cancel = false;

        if (MDataChanged)
        {
            // The page is dimmed to the global opacity value while the unsaved-data question is
            // shown.
            SetOpacity(AALGlobal.GLAktuellerOpacityValue);
            if (AALGlobal.MsgBoxDatenNichtGespeichertWeiterfahren() == MessageBoxResult.No)
            {
                Cancel = true;
            }
            // SetOpacity takes a percentage; 100 becomes full opacity again after the prompt.
            SetOpacity(100);
        }

        if (!Cancel)
        {
            // Clearing the flag here means the next call does not ask again unless something sets
            // it anew.
            MDataChanged = false;

            try
            {
                // The dialog's own DataContext is reused when it already is the expected view
                // model; otherwise a new view model is attached, so the settings below always
                // reach the instance the dialog binds to.
                WILohndatenMitarbeiterView WILohndatenMitarbeiter = new();
                WILohndatenMitarbeiterViewModel WILohndatenMitarbeiterViewModel;

                // Daten im ViewModel von Übersicht Lohnabrechnung übergeben

                if ((WILohndatenMitarbeiter.DataContext is not null) && (WILohndatenMitarbeiter.DataContext.GetType() == typeof(WILohndatenMitarbeiterViewModel)))
                {
                    WILohndatenMitarbeiterViewModel = (WILohndatenMitarbeiterViewModel)WILohndatenMitarbeiter.DataContext;
                }
                else
                {
                    WILohndatenMitarbeiterViewModel = new WILohndatenMitarbeiterViewModel();
                    WILohndatenMitarbeiter.DataContext = WILohndatenMitarbeiterViewModel;
                }

                WILohndatenMitarbeiterViewModel.StartAufrufAus = StartAufrufAus;
                WILohndatenMitarbeiterViewModel.StartLohndatenKopf = StartLohndatenKopf;
                // Column 1 is "MitarbeiterID". Reordering the columns in DataTableCreate breaks
                // these ItemArray indexes.
                WILohndatenMitarbeiterViewModel.StartMitarbeiterID = Convert.ToInt32(SelectedMitarbeiterLA.Row.ItemArray[1]);
                // The list is cleared before filling because a reused view model may still hold
                // IDs from an earlier call.
                WILohndatenMitarbeiterViewModel.StartListMitarbeiterID.Clear();

                // The detail dialog gets every employee ID in grid order, presumably to page
                // through them; the order matches the sort chosen in GetLohndaten.
                if (MitarbeiterLA is not null && MitarbeiterLA.Rows.Count > 0)
                {
                    int MitarbeiterID;
                    // Example: with three rows whose column 1 holds 12, 7 and 30 in table order,
                    // the dialog receives the list 12, 7, 30 and starts at the ID of the selected
                    // row.
                    for (var IntI = 0; IntI < MitarbeiterLA.Rows.Count; IntI += 1)
                    {
                        MitarbeiterID = Convert.ToInt32(MitarbeiterLA.Rows[IntI].ItemArray[1]);
                        WILohndatenMitarbeiterViewModel.StartListMitarbeiterID.Add(MitarbeiterID);
                    }
                }

                // The dialog is owned by StartOwnerWindow and centered on it, and its view model
                // receives the dialog window itself as its own StartOwnerWindow.
                WILohndatenMitarbeiter.Owner = StartOwnerWindow;
                WILohndatenMitarbeiter.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                WILohndatenMitarbeiterViewModel.StartOwnerWindow = WILohndatenMitarbeiter;
                // ShowDialog blocks until the dialog closes, so the cleanup and reload below see
                // every change the dialog made.
                WILohndatenMitarbeiter.ShowDialog();

                ((IAOCleanup)WILohndatenMitarbeiter)?.AOCleanup();

                // The wait cursor covers the reload below and is reset in finally, also if the
                // reload or cleanup throws.
                AALGlobal.SetMouseCursorToWait();

                WILohndatenMitarbeiterViewModel = null;
                WILohndatenMitarbeiter = null;

                // The grid is rebuilt from the database after the dialog so changes made there
                // appear, and row 0 is selected again.
                GetLohndaten(StartLohndatenKopf);
                SetFocusAufErsteZeile();
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
    }
    /// <summary>
    /// Ändern can Execute
    /// </summary>
    /// <returns></returns>
    public bool AendernCanExecute()
    {
        // Besides the answer, this method sets the button caption, shortcut and tooltip as a side
        // effect; WPF calls it after every selection change through the SelectedMitarbeiterLA
        // setter. Example: a row with Mutierbar false shows the display captions even for a user
        // allowed to edit.
        if (SelectedMitarbeiterLA is not null)
        {
            // Column 5 is "Mutierbar" (column order comes from DataTableCreate). Rows that are not
            // editable always get the display-only button texts.
            if ((bool)_selectedMitarbeiterLA.Row.ItemArray[5])
            {
                if (NurAnzeigen)
                {
                    ButtonTextAendernAnzeigen = AOResource.BUT_Lohnabrechnung_Anzeigen;
                    ButtonTextAendernAnzeigenShortcut = AOResource.BUT_Lohnabrechnung_Anzeigen_Shortcut;
                    ButtonTextAendernAnzeigenTooltip = AOResource.BUT_Lohnabrechnung_Anzeigen_Tooltip;
                }
                else
                {
                    ButtonTextAendernAnzeigen = AOResource.BUT_Lohnabrechnung_Bearbeiten;
                    ButtonTextAendernAnzeigenShortcut = AOResource.BUT_Lohnabrechnung_Bearbeiten_Shortcut;
                    ButtonTextAendernAnzeigenTooltip = AOResource.BUT_Lohnabrechnung_Bearbeiten_Tooltip;
                }
            }
            else
            {
                ButtonTextAendernAnzeigen = AOResource.BUT_Lohnabrechnung_Anzeigen;
                ButtonTextAendernAnzeigenShortcut = AOResource.BUT_Lohnabrechnung_Anzeigen_Shortcut;
                ButtonTextAendernAnzeigenTooltip = AOResource.BUT_Lohnabrechnung_Anzeigen_Tooltip;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Löschen Command
    /// </summary>
    private void LoeschenExecute()
    {
        // The delete key is the global calendar year, the period and run number of
        // StartLohndatenKopf, and the employee ID from column 1 of the selected row. The record is
        // read again first, so a payslip that no longer exists leads to the not-found message
        // instead of a delete attempt.
        if (SelectedMitarbeiterLA is not null)
        {
            int MitarbeiterID = Convert.ToInt32(SelectedMitarbeiterLA.Row.ItemArray[1]);
            int KalenderJahr = AALGlobal.GLLOKalenderJahr;
            int PeriodeID = StartLohndatenKopf.AMAAPPeriodeID;
            int LaufNr = StartLohndatenKopf.AMALKLaufNr;
            AMAMOLOLohndatenMitarbeiter CurrentLohndatenMitarbeiter = null;

            // This read context is disposed before the confirmation question; the delete below
            // opens a context of its own.
            using (AOMandantLohnContextCore ContextMandantLohn = new(AALGlobal.GLDatenbankMandantConnectionString))
            {
                CurrentLohndatenMitarbeiter = AMADBLOLohndatenMitarbeiter.SelectOne(ContextMandantLohn,
                                                                                        new AMAMOLOLohndatenMitarbeiter
                                                                                        {
                                                                                            AMAKJJahr = KalenderJahr,
                                                                                            AMAAPPeriodeID = PeriodeID,
                                                                                            AMALKLaufNr = LaufNr,
                                                                                            AMAMIMitarbeiterID = MitarbeiterID
                                                                                        });
            }

            if (CurrentLohndatenMitarbeiter is not null)
            {
                // The question is passed No as its default result.
                if (WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_LohndatenMitarbeiter_Loeschen_Text,
                                            AOResource.MSG_Box_LohndatenMitarbeiter_Loeschen_Titel,
                                            MessageBoxButton.YesNo,
                                            MessageBoxImage.Question,
                                            MessageBoxResult.No) == MessageBoxResult.Yes)
                {
                    try
                    {
                        AALGlobal.SetMouseCursorToWait();

                        using AOMandantLohnContextCore ContextMandantLohn = new(AALGlobal.GLDatenbankMandantConnectionString);

                        AOMandantLohnContextCore.CheckDbConnectionOpen(ContextMandantLohn);

                        // Loeschen returns a result whose Flag tells whether the delete may go
                        // ahead; when it is false, its Message is shown and SaveChanges is never
                        // called in this branch.
                        var StrukTest = AMADBLOLohndatenMitarbeiter.Loeschen(ContextMandantLohn, CurrentLohndatenMitarbeiter);
                        // The employee's payroll record is saved first, then the post-exit opening
                        // bases for that year and employee are removed in a second save.
                        if (StrukTest.Flag == true)
                        {
                            ContextMandantLohn.SaveChanges();

                            // Nach Löschen Lohndatenmitarbeiter Einträge in der Tabelle AMA_LOT_Lohndatenbasen_Nachaustritteroeffnung löschen
                            AMADBLOLohndatenBasenNachAustrittEroeffnung.Loeschen(ContextMandantLohn, CurrentLohndatenMitarbeiter.AMAKJJahr, CurrentLohndatenMitarbeiter.AMAMIMitarbeiterID);

                            ContextMandantLohn.SaveChanges();

                            // The row is removed from the in-memory table instead of reloading, so
                            // the Rows.Count tests below count the payslips that remain.
                            MitarbeiterLA.Rows.Remove(SelectedMitarbeiterLA.Row);

                            // The views registered for these two messages are told to reload,
                            // since the payslip and its related data are gone.
                            WeakReferenceMessenger.Default.Send(new OnChangedLOAuszahlungenUCLohnAuszahlungMainViewModelMessage());
                            WeakReferenceMessenger.Default.Send(new OnChangedLOUCQuellensteuerKorrekturenViewModelMessage());

                            // Deleting the last payslip of a run also deletes the run header and
                            // updates the licensing entry to the newest remaining run of the year.
                            // Mass-update evaluations are excluded because their list shows only
                            // temporary rows.
                            if (MitarbeiterLA.Rows.Count == 0 && StartAufrufAus != AMAMOEnumAufrufLohndatenMitarbeiterDetail.MassenmutationAuswertungen)
                            {
                                // The cursor is reset while the information box is open and set to
                                // wait again for the header delete.
                                AALGlobal.SetMouseCursorToNull();

                                WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Lohnlauf_loeschen_letzte_Lohnabrechnung_entfernt,
                                                                                        AOResource.TXT_Hinweis,
                                                                                        MessageBoxButton.OK, MessageBoxImage.Information);

                                AALGlobal.SetMouseCursorToWait();

                                // The run header is deleted through the same context. If its Flag
                                // is false the header stays and the licensing entry is left alone,
                                // but the navigation messages below are still sent.
                                StrukTest = AMADBLOLohndatenKopf.Loeschen(ContextMandantLohn, StartLohndatenKopf);

                                if (StrukTest.Flag == true)
                                {
                                    ContextMandantLohn.SaveChanges();

                                    // Prüfen ob im Mandanten noch weitere Lohnläfe vorhanden sind

                                    var NeuesterLohnlauf = AMADBLOLohndatenKopf.SelectNeusterLohnlaufImJahr(ContextMandantLohn, AALGlobal.GLLOKalenderJahr, true);

                                    // The newest run of the year is queried after SaveChanges,
                                    // when the deleted header has already been written away; a
                                    // null result means the year has no run left.
                                    if (NeuesterLohnlauf is not null)
                                    {
                                        // ja neusten Lohnlaufeintrag auf der Lizensierung nachführen
                                        AAPDBLizenzierungLohn.LizenzierungLohnEintragNachfuehren(AALGlobal.GLAktuelleMandantenID, NeuesterLohnlauf);
                                    }
                                    else
                                    {
                                        // nein den Lohnlaufeintrag auf der Lizensierung löschen
                                        AAPDBLizenzierungLohn.LizenzierungLohnEintragLoschen(AALGlobal.GLAktuelleMandantenID, StartLohndatenKopf);
                                    }
                                }
                                // Übersicht Lohnverarbeitungen neu lesen

                                if (StartAufrufAus == AMAMOEnumAufrufLohndatenMitarbeiterDetail.MenuLohnverarbeitung)
                                {
                                    // From the processing menu, the run list is refreshed and this
                                    // page's window is closed, because the run it showed no longer
                                    // has payslips.
                                    WeakReferenceMessenger.Default.Send(new OnChangedLOLohnlaufUCLohnverarbeitungViewModelMessage());
                                    // main window dieses Dialog's nach Löschen letzte Lohnabrechnung im Lohnlauf schliessen
                                    Messenger.Send(new CloseWILohndatenViewMessage(MessageEnumCloseAction.CloseWindowDur));
                                }

                                // Wenn wir im Lohnwizard sind dann wieder zurück zu Lohnverarbeitung hinzufügen
                                if (StartAufrufAus == AMAMOEnumAufrufLohndatenMitarbeiterDetail.LohnlaufWizard ||
                                    StartAufrufAus == AMAMOEnumAufrufLohndatenMitarbeiterDetail.MassenmutationAuswertungen)
                                {
                                    WeakReferenceMessenger.Default.Send(new OnZurueckWILohnverarbeitungErstellungViewModelMessage());
                                }
                            }
                            else
                            {
                                // The run status is recalculated: Kontrolliert when no payout
                                // still waits for checking, otherwise back to InBearbeitung.
                                if (AMADBLOLohndatenMitarbeiterAuszahlung.CountAnzahlKontrolleAusstehend(ContextMandantLohn, StartLohndatenKopf) == 0)
                                {
                                    StartLohndatenKopf.AMALKVerarbeitungsStatus = (int)AMAMOLOLohndatenKopf.AMAMOEnumVerarbeitungsStatus.KontrolliertZahlungsfreigabe;
                                }
                                else
                                {
                                    StartLohndatenKopf.AMALKVerarbeitungsStatus = (int)AMAMOLOLohndatenKopf.AMAMOEnumVerarbeitungsStatus.InBearbeitung;
                                }
                                // The header is updated and saved even when the computed status
                                // equals the old one.
                                AMADBLOLohndatenKopf.Update(ContextMandantLohn, StartLohndatenKopf, false);
                                ContextMandantLohn.SaveChanges();

                                // Wenn wir im Lohnwizard sind dann wieder zurück zu Lohnverarbeitung hinzufügen
                                if (MitarbeiterLA.Rows.Count == 0 && StartAufrufAus == AMAMOEnumAufrufLohndatenMitarbeiterDetail.MassenmutationAuswertungen)
                                {
                                    WeakReferenceMessenger.Default.Send(new OnZurueckWILohnverarbeitungErstellungViewModelMessage());
                                }
                            }
                        }
                        else
                        {
                            // On a refused delete the cursor is reset so the message box appears
                            // with a normal cursor.
                            AALGlobal.SetMouseCursorToNull();

                            _ = WinUIMessageBox.Show(Application.Current.MainWindow, StrukTest.Message,
                                                                                    AOResource.TXT_Hinweis,
                                                                                    MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        // Übersicht Lohnabrechnung neu lesen
                        WeakReferenceMessenger.Default.Send(new OnChangedLOLohnabrechnung());

                        // Falls MitarbeiterLA nicht null und noch Rows vorhanden sind dann...
                        if (MitarbeiterLA is not null && MitarbeiterLA.Rows.Count > 0 && SelectedMitarbeiterLA is not null)
                        {
                            // ...Focus auf Grid setzen
                            int MitarbeiterRow = MitarbeiterLA.Rows.IndexOf(SelectedMitarbeiterLA.Row);
                            // After a successful delete the selected row has left the table, so
                            // IndexOf returns -1 and no focus message goes out; a refocus happens
                            // only when the selected row is still in the table, as after a refused
                            // delete.
                            if (MitarbeiterRow >= 0)
                            {
                                // The menu view and the wizard view listen for different focus
                                // messages; every origin other than the processing menu, including
                                // mass-update evaluations, uses the wizard message.
                                if (StartAufrufAus == AMAMOEnumAufrufLohndatenMitarbeiterDetail.MenuLohnverarbeitung)
                                {
                                    WeakReferenceMessenger.Default.Send(new SetFocusedRowUCLohndatenViewMessage(MitarbeiterRow));
                                }
                                else
                                {
                                    WeakReferenceMessenger.Default.Send(new SetFocusedRowUCLohndatenViewWizardMessage(MitarbeiterRow));
                                }
                            }
                        }
                    }
                    catch (Exception Ex)
                    {
                        AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true);
                    }
                    finally
                    {
                        AALGlobal.SetMouseCursorToNull();
                    }
                }
            }
            else
            {
                AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
            }
        }
    }
    /// <summary>
    /// Löschen can Execute
    /// </summary>
    /// <returns></returns>
    public bool LoeschenCanExecute()
    {
        // Schauen ob vom VB aufgerufen, dann kein Löschen erlauben
        if (NurAnzeigen)
        {
            return false;
        }

        if (SelectedMitarbeiterLA is not null)
        {
            // Column 6 is "Loeschbar". Deleting also needs a run that is not released.
            if ((bool)SelectedMitarbeiterLA.Row.ItemArray[6])
            {
                // A released run (KontrolliertZahlungsfreigabe) blocks deletion. This check also
                // covers a status that LoeschenExecute has just set in memory, while the Loeschbar
                // flags in the table still come from the last load.
                if (StartLohndatenKopf.AMALKVerarbeitungsStatus != (int)AMAMOLOLohndatenKopf.AMAMOEnumVerarbeitungsStatus.KontrolliertZahlungsfreigabe)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Lohnverarbeitung hinzufügen Command
    /// </summary>
    private void LohnverarbeitungHinzufuegenExecute()
    {
        // Opens the run creation wizard as a modal dialog. The parent window is dimmed through a
        // message before it opens and restored to 100 percent in finally, also when the wizard
        // throws.
        try
        {
            if (StartLohndatenKopf is not null)
            {
                // main window deaktivieren
                WeakReferenceMessenger.Default.Send(new OnSetOpacityWILohndatenViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

                WILohnverarbeitungErstellungView WILohnverarbeitungErstellung = new();
                WILohnverarbeitungErstellungViewModel WILohnverarbeitungErstellungViewModel;

                // Daten im ViewModel von Übersicht Lohnabrechnung übergeben

                if ((WILohnverarbeitungErstellung.DataContext is not null) && (WILohnverarbeitungErstellung.DataContext.GetType() == typeof(WILohnverarbeitungErstellungViewModel)))
                {
                    WILohnverarbeitungErstellungViewModel = (WILohnverarbeitungErstellungViewModel)WILohnverarbeitungErstellung.DataContext;
                }
                else
                {
                    WILohnverarbeitungErstellungViewModel = new WILohnverarbeitungErstellungViewModel();
                    WILohnverarbeitungErstellung.DataContext = WILohnverarbeitungErstellungViewModel;
                }

                // Unlike the edit dialog, the wizard is owned by the application's main window
                // rather than StartOwnerWindow, and it receives the current run.
                WILohnverarbeitungErstellungViewModel.StartLohndatenKopf = StartLohndatenKopf;
                WILohnverarbeitungErstellung.Owner = Application.Current.MainWindow;
                WILohnverarbeitungErstellung.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                WILohnverarbeitungErstellungViewModel.StartOwnerWindow = WILohnverarbeitungErstellung;
                WILohnverarbeitungErstellung.ShowDialog();

                ((IAOCleanup)WILohnverarbeitungErstellung)?.AOCleanup();

                WILohnverarbeitungErstellung = null;
                WILohnverarbeitungErstellungViewModel = null;

                // After the wizard closes, this page reloads, selects row 0, and the payslip
                // overview is told to reload as well.
                GetLohndaten(StartLohndatenKopf);
                SetFocusAufErsteZeile();

                // Übersicht Lohnabrechnung neu lesen
                WeakReferenceMessenger.Default.Send(new OnChangedLOLohnabrechnung());
            }
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true);
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
            WeakReferenceMessenger.Default.Send(new OnSetOpacityWILohndatenViewModelMessage(100));
        }
    }
    /// <summary>
    /// Lohnverarbeitung hinzufügen can Execute
    /// </summary>
    /// <returns></returns>
    public bool LohnverarbeitungHinzufuegenCanExecute()
    {
        // Adding is allowed for a run in InBearbeitung or KontrolliertZahlungsfreigabe; any other
        // status, or a null run, disables the command.
        if (StartLohndatenKopf is not null)
        {
            if (StartLohndatenKopf.AMALKVerarbeitungsStatus == (int)AMAMOLOLohndatenKopf.AMAMOEnumVerarbeitungsStatus.InBearbeitung ||
                StartLohndatenKopf.AMALKVerarbeitungsStatus == (int)AMAMOLOLohndatenKopf.AMAMOEnumVerarbeitungsStatus.KontrolliertZahlungsfreigabe)
            {
                return true;
            }
        }
        return false;
    }

    ///'''''''''''''''''''''''''''''''''''''''
    /// Druck
    ///'''''''''''''''''''''''''''''''''''''''
    /// Übersicht Lohabrechnung Einzeln Drucken Command
    private void LohnabrechnungDruckEinzelExecute()
    {
        AALGlobal.SetMouseCursorToWait();

        try
        {
            if (SelectedMitarbeiterLA is not null)
            {
                // Only the employee ID is filled into the Mitarbeiter object; the ID comes from
                // column 1 of the selected row.
                int MitarbeiterID = Convert.ToInt32(SelectedMitarbeiterLA.Row.ItemArray[1]);

                AMAMOLOMitarbeiter CurrentMitarbeiter = new()
                {
                    AMAMIMitarbeiterID = MitarbeiterID
                };

                // Returns null when the user cancels the report choice, and then nothing is
                // printed.
                XtraReport Report = AORETool.ShowAuswahlReport((int)AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn, (int)AMAMOLOReport.AMAMOEnumReportTyp.LOLohnabrechung);

                if (Report is not null)
                {
                    // The data query receives the run header, the employee identified only by ID,
                    // and no employee list.
                    AALStrukAufrufDatenLohnabrechnung Parameter = new()
                    {
                        LohndatenKopf = StartLohndatenKopf,
                        ListLohndatenMitarbeiter = default,
                        Mitarbeiter = CurrentMitarbeiter,
                    };

                    // The report data is fetched only after a report has been chosen, so
                    // cancelling the choice avoids the query.
                    Report.DataSource = Lohnabrechnung.GetDatenLohnabrechnung(Parameter);

                    AORETool.ShowRibbonPrintPreview(Report);
                }
            }
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true);
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }
    }
    /// <summary>
    /// Übersicht Lohabrechnung Einzeln Drucken can Execute
    /// </summary>
    /// <returns></returns>
    public bool LohnabrechnungDruckEinzelCanExecute()
    {
        if (SelectedMitarbeiterLA is not null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Übersicht Lohabrechnung Alle Drucken Command
    /// </summary>
    private void LohnabrechnungDruckAlleExecute()
    {
        AALGlobal.SetMouseCursorToWait();

        try
        {
            // Printing all payslips is handed to the evaluation module with this page's owner
            // window, call origin and run; the current row selection is not passed on.
            AALStrukAuswAufrufLohnabrechnung StrukAufruf = new()
            {
                OwnerWindow = StartOwnerWindow,
                AufrufArt = StartAufrufAus,
                LohndatenKopf = StartLohndatenKopf
            };

            AOLOAuswertungen.AuswLohnabrechnung(StrukAufruf);
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true);
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }
    }
    /// <summary>
    /// Übersicht Lohabrechnung Alle Drucken can Execute
    /// </summary>
    /// <returns></returns>
    public bool LohnabrechnungDruckAlleCanExecute()
    {
        // Needs at least one row; MitarbeiterLA is null after a load of a run without payslips.
        if (MitarbeiterLA != null && MitarbeiterLA.Rows.Count > 0)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Alle Alle Lohnabrechnungen auf Lohnlauf Kontrolliert setzten Command
    /// </summary>
   
    private void AlleLohnabrechnungenKontrolliertExecute()
    {
        // After confirmation, the whole run is passed to SetStatusLohnlauf with target status
        // Verarbeitet. An error is shown but does not stop the reload, so the grid shows whatever
        // state the database holds afterwards.
        try
        {
            if (WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Lohnverarbeitung_Alle_AufStatus_Kontrolliert_Text,
                                                                    AOResource.MSG_Box_Lohnverarbeitung_Alle_AufStatus_Kontrolliert_Titel,
                                                                    MessageBoxButton.YesNo, MessageBoxImage.Question,
                                                                    MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                AALGlobal.SetMouseCursorToWait();

                var StrukErrorStatus = AOLOTools.SetStatusLohnlauf(StartLohndatenKopf, AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.Verarbeitet, false);

                if (StrukErrorStatus.Error == true)
                {
                    AALGlobal.SetMouseCursorToNull();

                    // The error text combines the general processing-error resource, a line break
                    // and the message returned by SetStatusLohnlauf.
                    WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Verarbeitung_Fehler + Environment.NewLine + StrukErrorStatus.Message,
                                                                            AOResource.TXT_Fehler,
                                                                            MessageBoxButton.OK, MessageBoxImage.Error);
                }

                // The reload and the payout overview message run after success and after a
                // reported error alike.
                GetLohndaten(StartLohndatenKopf);
                SetFocusAufErsteZeile();

                // Übersicht Lohnauszahlungen neu lesen
                WeakReferenceMessenger.Default.Send(new OnChangedLOAuszahlungenUCLohnAuszahlungMainViewModelMessage());
            }
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true);
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }
    }
    /// <summary>
    /// Alle Alle Lohnabrechnungen auf Lohnlauf Kontrolliert setzten can Execute
    /// </summary>
    /// <returns></returns>
    public bool AlleLohnabrechnungenKontrolliertCanExecute()
    {
        if (MitarbeiterLA is not null && MitarbeiterLA.Rows.Count > 0)
        {
            // Disabled once the run is released; revoking and the mass-update panel use the same
            // status rule.
            if (StartLohndatenKopf.AMALKVerarbeitungsStatus != (int)AMAMOLOLohndatenKopf.AMAMOEnumVerarbeitungsStatus.KontrolliertZahlungsfreigabe)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Alle Lohnabrechnungen, letzte Zahlungsfreigabe wiederrufen Command
    /// </summary>
    /// <remarks>wiederrufen der letzten Zahlungen, noch nicht in Finanzen übertragen</remarks>
    private void AlleLohnabrechnungenLetzteZahlungsfreigabeWiederrufenExecute()
    {
        // Revokes the last payment release. Payslips in Verarbeitet go back to NeuVerarbeitet,
        // then the list as read before the change is checked for payslips that could not be reset,
        // and those are reported in one message box.
        IEnumerable<AMAMOLOLohndatenMitarbeiter> ListDeleteLohndatenMitarbeiter = null;
        List<AALValidierungsMeldung> ListInfoMeldungen = [];

        try
        {
            if (WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Lohnverarbeitung_Alle_HoechsteAuszahlung_Wiederrufen_Text,
                                                                    AOResource.MSG_Box_Lohnverarbeitung_Alle_HoechsteAuszahlung_Wiederrufen_Titel,
                                                                    MessageBoxButton.YesNo,
                                                                    MessageBoxImage.Question,
                                                                    MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                AALGlobal.SetMouseCursorToWait();

                List<AMAMOLOLohndatenMitarbeiter> ListLohndatenMitarbeiter = null;

                using (AOMandantLohnContextCore ContextMandantLohn = new(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    // The read context is disposed before the status change;
                    // SetStatusLohnabrechungNEU receives the run and a list of the objects read
                    // here.
                    ListLohndatenMitarbeiter = new(AMADBLOLohndatenMitarbeiter.SelectAll(ContextMandantLohn, StartLohndatenKopf));
                }

                // A run without payslips skips the status change but still reloads and builds info
                // messages; AlleLohnabrechnungenInfoMeldungen then reads the records itself
                // because it receives an empty list.
                if (ListLohndatenMitarbeiter is not null && ListLohndatenMitarbeiter.Count > 0)
                {
                    // Only payslips in status Verarbeitet are set back to NeuVerarbeitet, in
                    // personnel number order. The query is deferred and runs when the list is
                    // copied.
                    ListDeleteLohndatenMitarbeiter = from w in ListLohndatenMitarbeiter
                                                     where w.AMALMLohnabrechnungStatus == (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.Verarbeitet
                                                     orderby w.AMALMPersonalnummer
                                                     select w;

                    // Example: of five payslips, two in Verarbeitet with personnel numbers 40 and
                    // 12 are handed over in the order 12, 40; the other three are left untouched.
                    AOLOTools.SetStatusLohnabrechungNEU(StartLohndatenKopf, new List<AMAMOLOLohndatenMitarbeiter>(ListDeleteLohndatenMitarbeiter),
                                                                            AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.NeuVerarbeitet);
                }

                GetLohndaten(StartLohndatenKopf);
                SetFocusAufErsteZeile();

                // Übersicht Lohnauszahlungen neu lesen
                WeakReferenceMessenger.Default.Send(new OnChangedLOAuszahlungenUCLohnAuszahlungMainViewModelMessage());

                // The list read before the revoke is passed on, so the info messages are built
                // from the statuses as they were before the change.
                ListInfoMeldungen = AlleLohnabrechnungenInfoMeldungen(StartLohndatenKopf, ListLohndatenMitarbeiter);

                // Messages are shown only when at least one exists, all in one box headed by the
                // resource text for a revoke that was not possible.
                if (ListInfoMeldungen is not null && ListInfoMeldungen.Count > 0)
                {
                    AOUTools.AOUShowMsgBox(AOResource.TXT_Widerrufen_Zahlungsfreigabe_nicht_moeglich + ":", ListInfoMeldungen);
                }
            }
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true);
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }
    }
    /// <summary>
    /// Builds one info message per payslip that the revoke could not reset, in personnel number
    /// order. A record for which AMADBLOLohndatenMitarbeiter.Count is above zero gets the first
    /// message code, the same test that makes a grid row not Mutierbar; otherwise a Verarbeitet
    /// payslip with at least one payout gets the second code.
    /// </summary>
    private List<AALValidierungsMeldung> AlleLohnabrechnungenInfoMeldungen(AMAMOLOLohndatenKopf pLohndatenKopf, List<AMAMOLOLohndatenMitarbeiter> pListLohndatenMitarbeiter)
    {
        List<AALValidierungsMeldung> ListInfoMeldungen = [];

        try
        {
            if (pLohndatenKopf is not null)
            {
                AALGlobal.SetMouseCursorToWait();

                List<AMAMOLOLohndatenMitarbeiter> ListLohndatenMitarbeiter = null;

                using (AOMandantLohnContextCore ContextMandantLohn = new(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    // Falls wir von einige Auswertungen in dieser View reingehen wird keine ListLohndatenMitarbeiter Liste übergeben
                    if (pListLohndatenMitarbeiter is null || pListLohndatenMitarbeiter.Count == 0)
                    {
                        // An empty or null list makes this read all records of StartLohndatenKopf;
                        // the pLohndatenKopf parameter is used only for the null check above.
                        ListLohndatenMitarbeiter = new List<AMAMOLOLohndatenMitarbeiter>(AMADBLOLohndatenMitarbeiter.SelectAll(ContextMandantLohn, StartLohndatenKopf));
                    }
                    else
                    {
                        // The method works on a copy, so sorting leaves the order of the caller's
                        // list unchanged.
                        ListLohndatenMitarbeiter = new List<AMAMOLOLohndatenMitarbeiter>(pListLohndatenMitarbeiter);
                    }

                    if (ListLohndatenMitarbeiter is not null && ListLohndatenMitarbeiter.Count > 0)
                    {
                        ListLohndatenMitarbeiter = new List<AMAMOLOLohndatenMitarbeiter>((from o in ListLohndatenMitarbeiter
                                                                                          orderby o.AMALMPersonalnummer
                                                                                          select o));

                        foreach (AMAMOLOLohndatenMitarbeiter _itemMitarbeiter in ListLohndatenMitarbeiter)
                        {
                            // Falls LohnbstatusnNummer nicht existiert dann Fehler ausgeben
                            if (AMADBLOLohndatenMitarbeiter.Count(ContextMandantLohn, _itemMitarbeiter) > 0)
                            {
                                AALValidierungsMeldung StrukInfoMessageMeldung;

                                AALValidierungsMeldungParameter pParameter = new()
                                {
                                    Name = _itemMitarbeiter.AMALMName,
                                    Vorname = _itemMitarbeiter.AMALMVorname
                                };

                                StrukInfoMessageMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(pParameter, 100000);
                                ListInfoMeldungen.Add(StrukInfoMessageMeldung);
                            }
                            else
                            {
                                // nur wenn verarbeitet
                                if (_itemMitarbeiter.AMALMLohnabrechnungStatus == (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.Verarbeitet)
                                {
                                    // prüfen ob eine Auszahlung vorhanden ist
                                    if (AMADBLOLohndatenMitarbeiterAuszahlung.Count(ContextMandantLohn, _itemMitarbeiter) > 0)
                                    {
                                        AALValidierungsMeldung StrukInfoMessageMeldung;
                                        AALValidierungsMeldungParameter pParameter;

                                        pParameter = new AALValidierungsMeldungParameter()
                                        {
                                            Name = _itemMitarbeiter.AMALMName,
                                            Vorname = _itemMitarbeiter.AMALMVorname
                                        };

                                        StrukInfoMessageMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(pParameter, 100001);
                                        ListInfoMeldungen.Add(StrukInfoMessageMeldung);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true);
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }
        // Returns the messages collected so far, also when a logged exception ended the loop
        // early.
        return ListInfoMeldungen;
    }
    /// <summary>
    /// Alle Lohnabrechnungen, letzte Zahlungsfreigabe wiederrufen can Execute
    /// </summary>
    /// <returns></returns>
    public bool AlleLohnabrechnungenLetzteZahlungsfreigabeWiederrufenCanExecute()
    {
        // Same rule as AlleLohnabrechnungenKontrolliertCanExecute: rows must exist and the run
        // must not be released.
        if (MitarbeiterLA is not null && MitarbeiterLA.Rows.Count > 0)
        {
            if (StartLohndatenKopf.AMALKVerarbeitungsStatus != (int)AMAMOLOLohndatenKopf.AMAMOEnumVerarbeitungsStatus.KontrolliertZahlungsfreigabe)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Massenmutationen anzeigen/ausblenden command
    /// </summary>
    private void MassenmutationAnzeigenExecute()
    {
        MassenmutationIsExpanded = !MassenmutationIsExpanded;
    }
    /// <summary>
    /// Massenmutationen anzeigen/ausblenden can Execute
    /// </summary>
    /// <returns></returns>
    public bool MassenmutationAnzeigenCanExecute()
    {
        // Unlike the other run-wide commands, the mass-update panel also stays unavailable in
        // display-only mode.
        if (NurAnzeigen)
        {
            return false;
        }

        if (MitarbeiterLA is not null && MitarbeiterLA.Rows.Count > 0)
        {
            if (StartLohndatenKopf.AMALKVerarbeitungsStatus != (int)AMAMOLOLohndatenKopf.AMAMOEnumVerarbeitungsStatus.KontrolliertZahlungsfreigabe)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Massenmutation Abrechnungsdatum Command
    /// </summary>
    private void MassenmutationAbrechungsDatumExecute()
    {
        // Sets the billing date on every payslip of the run in status NeuVerarbeitet after a
        // question that states the counts. Records are read in one context and written through a
        // second, and all changes reach the database in a single SaveChanges after the loop.
        try
        {
            AALGlobal.SetMouseCursorToWait();

            var AnzahlMutiert = 0;
            var AnzahlAlle = 0;
            List<AMAMOLOLohndatenMitarbeiter> ListLohndatenMitarbeiter = null;

            using (AOMandantLohnContextCore ContextMandantLohn = new(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(ContextMandantLohn);

                // Falls wir von der Auswertungen View reingehen wird muss die LohndatenMitarbeiter nicht neu gelesen werden
                if (StartAufrufAus != AMAMOEnumAufrufLohndatenMitarbeiterDetail.MassenmutationAuswertungen)
                {
                    // From mass-update evaluations only the temporarily added records are
                    // affected, which are the same records the grid lists in that case.
                    ListLohndatenMitarbeiter = new(AMADBLOLohndatenMitarbeiter.SelectAll(ContextMandantLohn, StartLohndatenKopf));
                }
                else
                {
                    ListLohndatenMitarbeiter = new(AMADBLOLohndatenMitarbeiter.SelectAllNurTmpHinzugefuegt(ContextMandantLohn, StartLohndatenKopf));
                }
            }

            if (ListLohndatenMitarbeiter != null && ListLohndatenMitarbeiter.Count > 0)
            {
                // AnzahlAlle counts every record read, AnzahlMutiert only the NeuVerarbeitet ones.
                AnzahlAlle = ListLohndatenMitarbeiter.Count;

                // Mass updates touch only payslips in status NeuVerarbeitet. The count shown asks
                // for confirmation, for example "3 von 10".
                var ListMitarbeiterTmp = ListLohndatenMitarbeiter.Where(w => w.AMALMLohnabrechnungStatus == (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.NeuVerarbeitet);

                if (ListMitarbeiterTmp is not null)
                {
                    AnzahlMutiert = ListMitarbeiterTmp.Count();
                }

                // When no payslip is in NeuVerarbeitet, the no-data message replaces the question;
                // a run with no records at all shows neither.
                if (AnzahlMutiert > 0)
                {
                    var sMSG = $"Es werden {AnzahlMutiert} von {AnzahlAlle} Lohnabrechnungen angepasst. Wollen Sie die Verarbeitung wirklich starten?";
                    // The cursor is reset for the question and set to wait again only if the user
                    // confirms.
                    AALGlobal.SetMouseCursorToNull();

                    if (WinUIMessageBox.Show(Application.Current.MainWindow, sMSG,
                                                AOResource.MSG_Box_Lohnabrechnung_Massenmutation_Abrechungsdatum_Titel,
                                                MessageBoxButton.YesNo,
                                                MessageBoxImage.Question,
                                                MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        AALGlobal.SetMouseCursorToWait();

                        using (AOMandantLohnContextCore context = new(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(context);

                            // ListMitarbeiterTmp is a deferred query over the list already loaded,
                            // so it is evaluated again here and still yields the same records.
                            foreach (var LohndatenMitarbeiter in ListMitarbeiterTmp)
                            {
                                // The command was enabled only with a non-null date; this check
                                // keeps a cleared date from being written as null.
                                if (AbrechnungsDatum != null)
                                {
                                    LohndatenMitarbeiter.AMALMAbrechnungsdatum = AbrechnungsDatum;
                                    AMADBLOLohndatenMitarbeiter.Update(context, LohndatenMitarbeiter, false);
                                }
                            }

                            // Saved once after the loop, unlike the payout date update, which
                            // saves after each employee.
                            context.SaveChanges();
                        }

                        // Variablen auf null setzen
                        AbrechnungsDatum = null;

                        // Clearing the input above disables the command again through its setter,
                        // and the reload shows the new dates in the Abrechnungsdatum column.
                        GetLohndaten(StartLohndatenKopf);
                        SetFocusAufErsteZeile();

                        AALGlobal.SetMouseCursorToNull();

                        WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Verarbeitung_Erfolgreich_abgeschlossen,
                                                                                AOResource.TXT_Hinweis,
                                                                                MessageBoxButton.OK,
                                                                                MessageBoxImage.Information);
                    }
                }
                else
                {
                    AALGlobal.SetMouseCursorToNull();

                    WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Lohnabrechnung_Massenmutation_Keine_Daten,
                                                                            AOResource.TXT_Hinweis,
                                                                            MessageBoxButton.OK,
                                                                            MessageBoxImage.Information);
                }
            }
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true);
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }
    }
    /// <summary>
    /// Massenmutation Abrechnungsdatum can Execute
    /// </summary>
    /// <returns></returns>
    public bool MassenmutationAbrechungsDatumCanExecute()
    {
        // Enabled only with an entered date whose last validation through the indexer succeeded.
        if (AbrechnungsDatum is not null)
        {
            if (ValidProperties is not null && ValidProperties.Count > 0)
            {
                // The dictionary holds both date keys from construction on, so this lookup does
                // not throw.
                if (ValidProperties[AbrechnungsDatumPropertyName] == true)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Massenmutation Auszahlungsdatum Command
    /// </summary>
    private void MassenmutationAuszahlungsDatumExecute()
    {
        // Same selection and question as the billing date update, but each NeuVerarbeitet payslip
        // also passes the new date to its standard payslip payouts that are still NeuVerarbeitet.
        // No grid reload follows; the table has no payout date column.
        try
        {
            AALGlobal.SetMouseCursorToWait();

            var AnzahlMutiert = 0;
            var AnzahlAlle = 0;
            List<AMAMOLOLohndatenMitarbeiter> ListLohndatenMitarbeiter = null;

            using (AOMandantLohnContextCore context = new(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(context);

                // Falls wir von der Auswertungen View reingehen wird muss die LohndatenMitarbeiter nicht neu gelesen werden
                if (StartAufrufAus != AMAMOEnumAufrufLohndatenMitarbeiterDetail.MassenmutationAuswertungen)
                {
                    ListLohndatenMitarbeiter = new(AMADBLOLohndatenMitarbeiter.SelectAll(context, StartLohndatenKopf));
                }
                else
                {
                    ListLohndatenMitarbeiter = new(AMADBLOLohndatenMitarbeiter.SelectAllNurTmpHinzugefuegt(context, StartLohndatenKopf));
                }
            }

            if (ListLohndatenMitarbeiter is not null && ListLohndatenMitarbeiter.Count > 0)
            {
                AnzahlAlle = ListLohndatenMitarbeiter.Count;

                var ListMitarbeiterTmp = ListLohndatenMitarbeiter.Where(w => w.AMALMLohnabrechnungStatus == (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.NeuVerarbeitet);

                if (ListMitarbeiterTmp is not null)
                {
                    AnzahlMutiert = ListMitarbeiterTmp.Count();
                }

                if (AnzahlMutiert > 0)
                {
                    var sMSG = $"Es werden {AnzahlMutiert} von {AnzahlAlle} Lohnabrechnungen angepasst. Wollen Sie die Verarbeitung wirklich starten?";

                    AALGlobal.SetMouseCursorToNull();

                    if (WinUIMessageBox.Show(Application.Current.MainWindow, sMSG,
                                AOResource.MSG_Box_Lohnabrechnung_Massenmutation_Auszahlungsdatum_Titel,
                                MessageBoxButton.YesNo,
                                MessageBoxImage.Question,
                                MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        AALGlobal.SetMouseCursorToWait();

                        using (AOMandantLohnContextCore context = new(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(context);

                            // The loop runs the deferred filter over the list loaded in the first
                            // context, and those objects are written through this second context.
                            foreach (var LohndatenMitarbeiter in ListMitarbeiterTmp)
                            {
                                if (AuszahlungsDatum != null)
                                {
                                    // Auszahlungsdatum in LohndatenMitarbeiter aktualisieren
                                    LohndatenMitarbeiter.AMALMAuszahlungsdatum = AuszahlungsDatum;
                                    AMADBLOLohndatenMitarbeiter.Update(context, LohndatenMitarbeiter, false);
                                    // Auszahlungsdatum in Mitarbeiter Lohndaten Auszahlung (AMA_LOT_LohndatenMitarbeiter_Auszahlung) Tabelle aktualisieren
                                    // Alle Auszahlungen vom Typ Lohnabrechnung Standard mit Status NeuVerarbeitet
                                    var ListAuszahlungen = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(AMADBLOLohndatenMitarbeiterAuszahlung.SelectAll(context,
                                            LohndatenMitarbeiter, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.LohnabrechnungStandard));

                                    foreach (var Auszahlung in ListAuszahlungen)
                                    {
                                        // Only standard payslip payouts that are still
                                        // NeuVerarbeitet get the new payout date.
                                        if (Auszahlung.AMALMAStatus == (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.NeuVerarbeitet)
                                        {
                                            Auszahlung.AMALMAAuszahlungsDatum = AuszahlungsDatum;
                                            AMADBLOLohndatenMitarbeiterAuszahlung.Update(context, Auszahlung, false);
                                        }
                                    }
                                }
                                // Saves once per employee, so a failure partway through leaves the
                                // earlier employees already updated.
                                context.SaveChanges();
                            }
                        }

                        // Variablen auf null setzen
                        AuszahlungsDatum = null;

                        AALGlobal.SetMouseCursorToNull();

                        WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Verarbeitung_Erfolgreich_abgeschlossen,
                                                                                AOResource.TXT_Hinweis,
                                                                                MessageBoxButton.OK,
                                                                                MessageBoxImage.Information);
                    }
                }
                else
                {
                    AALGlobal.SetMouseCursorToNull();

                    WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Lohnabrechnung_Massenmutation_Keine_Daten,
                                                                            AOResource.TXT_Hinweis,
                                                                            MessageBoxButton.OK,
                                                                            MessageBoxImage.Information);
                }
            }
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true);
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }
    }
    /// <summary>
    /// Massenmutation Auszahlungsdatum can Execute
    /// </summary>
    /// <returns></returns>
    public bool MassenmutationAuszahlungsDatumCanExecute()
    {
        // Enabled only with an entered payout date that passed validation, which includes being
        // later than the run's latest existing payout date.
        if (AuszahlungsDatum is not null)
        {
            if (ValidProperties is not null && ValidProperties.Count > 0)
            {
                if (ValidProperties[AuszahlungsDatumPropertyName] == true)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Massenmutation Hinweistext Command
    /// </summary>
    private void MassenmutationHinweistextExecute()
    {
        // Writes HinweistextLohnabrechnung into every NeuVerarbeitet payslip and saves once after
        // the loop. Because the command is never disabled, an empty text is written too and clears
        // any hint on those payslips.
        try
        {
            AALGlobal.SetMouseCursorToWait();

            var AnzahlMutiert = 0;
            var AnzahlAlle = 0;
            List<AMAMOLOLohndatenMitarbeiter> ListLohndatenMitarbeiter = null;

            using (AOMandantLohnContextCore ContextMandantLohn = new(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(ContextMandantLohn);

                // Falls wir von der Auswertungen View reingehen wird muss die LohndatenMitarbeiter nicht neu gelesen werden
                if (StartAufrufAus != AMAMOEnumAufrufLohndatenMitarbeiterDetail.MassenmutationAuswertungen)
                {
                    ListLohndatenMitarbeiter = new(AMADBLOLohndatenMitarbeiter.SelectAll(ContextMandantLohn, StartLohndatenKopf));
                }
                else
                {
                    ListLohndatenMitarbeiter = new(AMADBLOLohndatenMitarbeiter.SelectAllNurTmpHinzugefuegt(ContextMandantLohn, StartLohndatenKopf));
                }
            }

            if (ListLohndatenMitarbeiter is not null && ListLohndatenMitarbeiter.Count > 0)
            {
                AnzahlAlle = ListLohndatenMitarbeiter.Count;

                var ListMitarbeiterTmp = ListLohndatenMitarbeiter.Where(w => w.AMALMLohnabrechnungStatus == (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.NeuVerarbeitet);

                if (ListMitarbeiterTmp is not null)
                {
                    AnzahlMutiert = ListMitarbeiterTmp.Count();
                }

                if (AnzahlMutiert > 0)
                {
                    var sMSG = $"Es werden {AnzahlMutiert} von {AnzahlAlle} Lohnabrechnungen angepasst. Wollen Sie die Verarbeitung wirklich starten?";

                    AALGlobal.SetMouseCursorToNull();

                    if (WinUIMessageBox.Show(Application.Current.MainWindow, sMSG,
                                                AOResource.MSG_Box_Lohnabrechnung_Massenmutation_Hinweistext_Titel,
                                                MessageBoxButton.YesNo,
                                                MessageBoxImage.Question,
                                                MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        AALGlobal.SetMouseCursorToWait();

                        using (AOMandantLohnContextCore context = new(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(context);

                            foreach (var LohndatenMitarbeiter in ListMitarbeiterTmp)
                            {
                                LohndatenMitarbeiter.AMALMHinweisLohnabrechnung = HinweistextLohnabrechnung;
                                AMADBLOLohndatenMitarbeiter.Update(context, LohndatenMitarbeiter, false);
                            }

                            context.SaveChanges();
                        }

                        // Variablen auf null/leertext setzen
                        HinweistextLohnabrechnung = string.Empty;

                        AALGlobal.SetMouseCursorToNull();

                        WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Verarbeitung_Erfolgreich_abgeschlossen,
                                                                                AOResource.TXT_Hinweis,
                                                                                MessageBoxButton.OK,
                                                                                MessageBoxImage.Information);
                    }
                }
                else
                {
                    AALGlobal.SetMouseCursorToNull();

                    WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Lohnabrechnung_Massenmutation_Keine_Daten,
                                                                            AOResource.TXT_Hinweis,
                                                                            MessageBoxButton.OK,
                                                                            MessageBoxImage.Information);
                }
            }
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true);
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }
    }
    /// <summary>
    /// Massenmutation Hinweistext can Execute
    /// </summary>
    /// <returns></returns>
    public bool MassenmutationHinweistextCanExecute()
    {
        // Always enabled; the hint text has no validation entry in ValidProperties.
        return true;
    }

    /// <summary>
    /// Abbruch Command
    /// </summary>
    private void AbbruchExecute()
    {
        // Closes the host window through the instance Messenger with the same close message that
        // deleting the last payslip from the processing menu sends.
        Messenger.Send(new CloseWILohndatenViewMessage(MessageEnumCloseAction.CloseWindowDur));
    }

    #endregion Private Voids

    #region Public Voids

    /// <summary>
    /// Starts from edit mode with the button column at position 2 and star width, then switches to
    /// display-only when the permission check or the run status requires it. The status test is
    /// skipped once the permission check has already set display-only mode.
    /// </summary>
    private void SetNurAnzeigen()
    {
        NurAnzeigen = false;

        ButtonColumnWidth = new GridLength(1, GridUnitType.Star);
        ButtonGridColumn = 2;
        // The permission lookup takes the user's security group, the Lohn security object and two
        // fixed activity numbers; only the result OhneSchreiben leads to display-only mode.
        var ToolSicherheitsGruppe = AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID;

        // Users without write permission, and every released run, get display-only mode. The
        // button column then collapses to Auto width in column 0.
        if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(ToolSicherheitsGruppe.Value, (int)AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn, 602000,
                                                                602030) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.OhneSchreiben)
        {
            NurAnzeigen = true;
            ButtonColumnWidth = GridLength.Auto;
            ButtonGridColumn = 0;
        }

        // The run must be set before this point, because StartLohndatenKopf is read without a null
        // check.
        if (!NurAnzeigen && StartLohndatenKopf.AMALKVerarbeitungsStatus == (int)AMAMOLOLohndatenKopf.AMAMOEnumVerarbeitungsStatus.KontrolliertZahlungsfreigabe)
        {
            NurAnzeigen = true;
            ButtonColumnWidth = GridLength.Auto;
            ButtonGridColumn = 0;
        }

        NurAnzeigenInvers = !NurAnzeigen;
    }

    /// <summary>
    /// Setzt den Focus auf die erste Zeile
    /// </summary>
    private void SetFocusAufErsteZeile()
    {
        // Sets the view model's selection, which re-queries the edit, delete and print-single
        // commands, whereas SetSelektierungAufErsteZeile only asks the view to focus row 0.
        if (MitarbeiterLA is not null && MitarbeiterLA.Rows.Count > 0)
        {
            var CurrentRow = MitarbeiterLA.Rows[0];
            // Row 0 is taken from the DataView at the index of the first table row; this matches
            // only while the view is unsorted and unfiltered.
            SelectedMitarbeiterLA = MitarbeiterLA.DefaultView[MitarbeiterLA.Rows.IndexOf(CurrentRow)];
        }
    }

    /// <summary>
    /// Setzt den Titel des Controls
    /// </summary>
    private void SetTitel()
    {
        try
        {
            // The run title is built only when a calendar year is set and the run has a period.
            // Example: run 3 gives the run-number resource text, a space, 3, " - ", the period
            // name, a space and the run's year; without a calendar year, the text from
            // SetKalenderjahrText is shown instead.
            AALStrukKalenderjahr aALStrukKalenderjahr = AOUTools.SetKalenderjahrText();

            if (aALStrukKalenderjahr.KalenderjahrVorhanden == true)
            {
                // If the run or its period is null, Text keeps its previous value.
                if (StartLohndatenKopf is not null && StartLohndatenKopf.Periode is not null)
                {
                    Text = AOResource.TXT_Lohnlauf_Nr + " " + StartLohndatenKopf.AMALKLaufNr.ToString() + " - " + StartLohndatenKopf.Periode.Bezeichnung + " " + StartLohndatenKopf.AMAKJJahr.ToString();
                }
            }
            else
            {
                Text = aALStrukKalenderjahr.KalenderjahrText;
            }
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true);
        }
    }

    /// <summary>
    /// Setzt den Text resp. den Inhalt der Tooltip-Elemente
    /// </summary>
    private void SetToolTipText()
    {
        // Only caption and shortcut are set here, with the general shortcut resources; the tooltip
        // and the payslip-specific shortcut arrive with the next AendernCanExecute query.
        if (NurAnzeigen)
        {
            ButtonTextAendernAnzeigen = AOResource.BUT_Lohnabrechnung_Anzeigen;
            ButtonTextAendernAnzeigenShortcut = AOResource.BUT_Anzeigen_Shortcut;
        }
        else
        {
            ButtonTextAendernAnzeigen = AOResource.BUT_Lohnabrechnung_Bearbeiten;
            ButtonTextAendernAnzeigenShortcut = AOResource.BUT_Aendern_Shortcut;
        }
    }

    /// <summary>
    /// Setzt das Opacityfeld
    /// </summary>
    /// <param name="pOpacityInProzent"></param>
    private void SetOpacity(int pOpacityInProzent)
    {
        // The conversion from percent is left to the global helper; AendernExecute passes the
        // global dim value and later 100.
        Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
    }

    /// <summary>
    /// Datenbinding der Controls löschen
    /// </summary>
    private void InitData()
    {
        // Clears the inputs and data during cleanup. Setting MitarbeiterLA and
        // SelectedMitarbeiterLA to null re-queries their commands, and each of those CanExecute
        // methods handles a null table or selection.
        AbrechnungsDatum = null;
        AuszahlungsDatum = null;
        HinweistextLohnabrechnung = string.Empty;

        MitarbeiterLA = null;
        SelectedMitarbeiterLA = null;
        TotalSummary = null;
    }
    #endregion Public Voids

    #region Get Daten

    /// <summary>
    /// Lohndaten lesen
    /// </summary>
    /// <param name="pLohndatenKopf"></param>
    private void GetLohndaten(AMAMOLOLohndatenKopf pLohndatenKopf)
    {
        // The old table is replaced before loading. If the load fails, the grid therefore shows an
        // empty table and not stale rows.
        TotalSummary = null;
        MitarbeiterLA = new DataTable();

        DataTable TableZusatzspalten = null;
        DataTable TableMitarbeiterLOT = null;

        try
        {
            // A null run leaves MitarbeiterLA as the empty table created above and TotalSummary as
            // null.
            if (pLohndatenKopf is not null)
            {
                // für Auswertung muss hier mit nächstem using statement ein eigenes Context aufgemacht werden, sonst stimmen am Ende die Daten im Grid
                // nicht mehr (who knows why)
                using AOMandantLohnContextCore ContextMandantLohn = new(AALGlobal.GLDatenbankMandantConnectionString);

                AOMandantLohnContextCore.CheckDbConnectionOpen(ContextMandantLohn);

                // Falls wir von der Auswertungen View reingehen wird muss hier nur den LohndatenMitarbeiter nur kleiner 100 Datensätze gelesen werden
                List<AMAMOLOLohndatenMitarbeiter> ListLohndatenMitarbeiter;
                // When opened from mass-update evaluations, only temporarily added records are
                // listed.
                if (StartAufrufAus is AMAMOEnumAufrufLohndatenMitarbeiterDetail.MassenmutationAuswertungen)
                {
                    ListLohndatenMitarbeiter = new List<AMAMOLOLohndatenMitarbeiter>(AMADBLOLohndatenMitarbeiter.SelectAllNurTmpHinzugefuegt(ContextMandantLohn, pLohndatenKopf));
                }
                else
                {
                    ListLohndatenMitarbeiter = new List<AMAMOLOLohndatenMitarbeiter>(AMADBLOLohndatenMitarbeiter.SelectAll(ContextMandantLohn, pLohndatenKopf));
                }

                // Liste Lohnart* abfüllen
                List<AMAMOLOLohnart> ListLohnart = new(AMADBLOLohnart.SelectAll(ContextMandantLohn, pLohndatenKopf.AMAKJJahr));

                // nach Name und Vorname sortieren
                if (ListLohndatenMitarbeiter is not null && ListLohndatenMitarbeiter.Count > 0)
                {
                    // Rows are first ordered by name and then first name; the client's standard
                    // sort setting can replace this with personnel number order. The resulting
                    // order is the row order of the grid.
                    ListLohndatenMitarbeiter = new List<AMAMOLOLohndatenMitarbeiter>((from o in ListLohndatenMitarbeiter
                                                                                      orderby o.AMALMName, o.AMALMVorname
                                                                                      select o));

                    if (AALGlobal.GLMandantLohn is not null && AALGlobal.GLMandantLohn.AMAMLStandardSortierung is not null)
                    {
                        // NichtDefiniert and NameVorname keep the name order already applied, and
                        // so does a null client or null sort setting.
                        if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.NichtDefiniert ||
                            AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.NameVorname)
                        {
                        }
                        else if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.PersonalNr)
                        {
                            ListLohndatenMitarbeiter = new List<AMAMOLOLohndatenMitarbeiter>((from o in ListLohndatenMitarbeiter
                                                                                              orderby o.AMALMPersonalnummer
                                                                                              select o));
                        }
                    }
                    //----------------------------------------------------------------
                    TableZusatzspalten = DataTableCreate();
                }

                // Lohndatenmitarbeiter eintragen
                TableMitarbeiterLOT = LohndatenMitarbeiter(ContextMandantLohn, TableZusatzspalten, ListLohndatenMitarbeiter, ListLohnart);

                // With no payslips, DataTableCreate is never called, LohndatenMitarbeiter receives
                // a null table and returns null, so MitarbeiterLA becomes null and TotaleBerechnen
                // returns an empty summary list.
                MitarbeiterLA = TableMitarbeiterLOT;
                TotalSummary = TotaleBerechnen(TableMitarbeiterLOT);
            }
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true);
        }
        finally
        {
            // Runs in finally so the focus request goes out after every reload; it sends nothing
            // when there are no rows.
            SetSelektierungAufErsteZeile();
        }
    }

    /// <summary>
    /// Status Lohnabrechnung ermitteln
    /// </summary>
    /// <param name="pLohndatenMitarbeiter"></param>
    private static ImageSource GetLohnabrechnungImage(AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
    {
        // Picks the status icon from status and payment type: NeuVerarbeitet gives the plain
        // icons, Verarbeitet the OK variants, each for single or multiple payment. Any other
        // status or type, or a null record, returns null.
        ImageSource StatusLohnabrechnungImage = default;
        try
        {
            if (pLohndatenMitarbeiter is not null)
            {
                if (pLohndatenMitarbeiter.AMALMLohnabrechnungStatus == (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.NeuVerarbeitet)
                {
                    if (pLohndatenMitarbeiter.AMALMLohnabrechnungTyp == (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungTyp.Einfachzahlung)
                    {
                        StatusLohnabrechnungImage = AOUImgResources.ImgLohnabrechnungEinfachzahlungSmall;
                    }
                    else if (pLohndatenMitarbeiter.AMALMLohnabrechnungTyp == (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungTyp.Mehrfachzahlung)
                    {
                        StatusLohnabrechnungImage = AOUImgResources.ImgLohnabrechnungMehrfachzahlungSmall;
                    }
                }
                else if (pLohndatenMitarbeiter.AMALMLohnabrechnungStatus == (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.Verarbeitet)
                {
                    if (pLohndatenMitarbeiter.AMALMLohnabrechnungTyp == (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungTyp.Einfachzahlung)
                    {
                        StatusLohnabrechnungImage = AOUImgResources.ImgLohnabrechnungEinfachzahlungOKSmall;
                    }
                    else if (pLohndatenMitarbeiter.AMALMLohnabrechnungTyp == (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungTyp.Mehrfachzahlung)
                    {
                        StatusLohnabrechnungImage = AOUImgResources.ImgLohnabrechnungMehrfachzahlungOKSmall;
                    }
                }
            }
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true);
        }
        return StatusLohnabrechnungImage;
    }

    /// <summary>
    /// Methode LohndatenMitarbeiter
    /// </summary>
    /// <param name="table">Tabelle</param>
    /// <returns>Die Tabelle</returns>
    private DataTable LohndatenMitarbeiter(AOMandantLohnContextCore pContextMandantLohn, DataTable pDataTable, List<AMAMOLOLohndatenMitarbeiter> pListLohndatenMitarbeiter, List<AMAMOLOLohnart> pListLohnart)
    {
        // Fills pDataTable with one row per payslip and adds wage type columns as they are met.
        // The same table object is returned on success; on any exception the partly filled table
        // is dropped and null is returned, which GetLohndaten then assigns to MitarbeiterLA.
        DataTable pTable = null;
        DataRow dataRow = null;

        try
        {
            // pDataTable is non-null whenever the list has entries, because GetLohndaten creates
            // it in exactly that case.
            foreach (AMAMOLOLohndatenMitarbeiter Mitarbeiter in pListLohndatenMitarbeiter)
            {
                dataRow = pDataTable.NewRow();

                dataRow["Status"] = GetLohnabrechnungImage(Mitarbeiter);
                dataRow["MitarbeiterID"] = Mitarbeiter.AMAMIMitarbeiterID;
                // Personnel number, name and first name come from the linked Mitarbeiter record,
                // while the info messages of the revoke use the payslip's own name fields.
                dataRow["Personalnummer"] = Mitarbeiter.Mitarbeiter.AMAMIPersonalnummer;
                dataRow["Name"] = Mitarbeiter.Mitarbeiter.AMAMIName;
                dataRow["Vorname"] = Mitarbeiter.Mitarbeiter.AMAMIVorname;
                dataRow["Abrechnungsdatum"] = Mitarbeiter.AMALMAbrechnungsdatum;

                // Falsch falls Lohnlauf in Status Freigegeben ist
                if (StartLohndatenKopf.AMALKVerarbeitungsStatus == (int)AMAMOLOLohndatenKopf.AMAMOEnumVerarbeitungsStatus.KontrolliertZahlungsfreigabe)
                {
                    // For a released run, both flags are false and Loeschinfo records the release
                    // as the reason, without any database query for this row.
                    dataRow["Mutierbar"] = false;

                    dataRow["Loeschbar"] = false;
                    dataRow["Loeschinfo"] = (int)InfoLoeschbarCode.LohnlaufFreigegeben;
                }
                else
                {
                    // prüfen ob Mitarbeiter mutierbar ist, dass eine Auszahlung hängt
                    if (AMADBLOLohndatenMitarbeiter.Count(pContextMandantLohn, Mitarbeiter) == 0)
                    {
                        // A payslip is editable only when AMADBLOLohndatenMitarbeiter.Count
                        // returns 0 for it; each row costs this query and, for editable rows that
                        // are not a new single payment, a payout count as well.
                        dataRow["Mutierbar"] = true;
                    }
                    else
                    {
                        dataRow["Mutierbar"] = false;
                    }

                    // Loeschinfo starts as OK and is replaced only when deletion is refused, so
                    // every deletable row carries OK.
                    dataRow["Loeschinfo"] = (int)InfoLoeschbarCode.OK;

                    // The flag that was just written is read back, so Loeschbar always follows
                    // Mutierbar.
                    if (Convert.ToBoolean(dataRow["Mutierbar"]) == false)
                    {
                        dataRow["Loeschbar"] = false;
                        dataRow["Loeschinfo"] = (int)InfoLoeschbarCode.MitarbeiterNichtMutierbar;
                    }
                    else
                    {
                        // Worked cases for editable rows: a single payment still in NeuVerarbeitet
                        // is deletable; any other payslip without payouts is deletable; with
                        // payouts, a single payment or a NeuVerarbeitet payslip is refused with
                        // MitarbeiterLohnabrechnungNichtGeloscht, and any other one with
                        // Nicht_geloescht_da_Auszahlungs_Status_i_O.
                        dataRow["Loeschbar"] = false;

                        // neu verarbeitete Einfachzahlung ist immer löschbar
                        if (Mitarbeiter.AMALMLohnabrechnungTyp == (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungTyp.Einfachzahlung &&
                            Mitarbeiter.AMALMLohnabrechnungStatus == (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.NeuVerarbeitet)
                        {
                            dataRow["Loeschbar"] = true;
                        }
                        else
                        {
                            // falls Lohnauszahlungen vorhanden dann E1 im Wizard, Kann diese Zeile nicht gelöscht werden
                            if (AMADBLOLohndatenMitarbeiterAuszahlung.Count(pContextMandantLohn, Mitarbeiter) == 0)
                            {
                                dataRow["Loeschbar"] = true;
                            }
                            else
                            {
                                if (Mitarbeiter.AMALMLohnabrechnungTyp == (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungTyp.Einfachzahlung)
                                {
                                    dataRow["Loeschinfo"] = (int)InfoLoeschbarCode.MitarbeiterLohnabrechnungNichtGeloscht;
                                }
                                else if (Mitarbeiter.AMALMLohnabrechnungStatus == (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.NeuVerarbeitet)
                                {
                                    dataRow["Loeschinfo"] = (int)InfoLoeschbarCode.MitarbeiterLohnabrechnungNichtGeloscht;
                                }
                                else
                                {
                                    dataRow["Loeschinfo"] = (int)InfoLoeschbarCode.Nicht_geloescht_da_Auszahlungs_Status_i_O;
                                }
                            }
                        }
                    }
                }

                dataRow["LohnabrechnungTyp"] = Mitarbeiter.AMALMLohnabrechnungTyp;
                dataRow["LohnabrechnungStatus"] = Mitarbeiter.AMALMLohnabrechnungStatus;

                // Lohndatenmitarbeiter nach Lohnarten lesen

                var ListLohndatenLohnabrechnung = new List<AMAMOLOLohndatenLA>(AMADBLOLohndatenLA.SelectAllLohndatenUebersicht(pContextMandantLohn, Mitarbeiter));

                // Each wage type amount of the payslip gets its own cell, and its column is
                // created on first use, so the table's columns are the union of the wage types
                // found in all payslips. If one payslip lists the same wage type twice, the later
                // amount overwrites the cell.
                foreach (var _itemLA in ListLohndatenLohnabrechnung)
                {
                    AMAMOLOLohnart Lohnart = default;

                    // Null Reference wegen NullReport bei Abfrage auf Report
                    if (pListLohnart is not null && pListLohnart.Count > 0)
                    {
                        // Lohnart stays null if the year's wage type list has no entry with this
                        // year and number; the column name built below would then throw, and the
                        // surrounding catch ends the whole table build.
                        Lohnart = pListLohnart.Where(w => w.AMAKJJahr == _itemLA.AMAKJJahr &&
                                                          w.AMALALohnartNr == _itemLA.AMALALohnartNr).FirstOrDefault();
                    }

                    // The return value is not needed, because the column is added to pDataTable
                    // itself.
                    AddSpalteLohnart(pDataTable, Lohnart);

                    // This key has to match the column name built in AddSpalteLohnart; for example
                    // wage type number 5000 with designation X becomes "5000 - X".
                    string strColumnName = Lohnart.AMALALohnartNr + " - " + Lohnart.AMALABezeichnung;

                    // A null amount is stored as DBNull so the grid sum skips the cell instead of
                    // counting it as zero.
                    if (_itemLA.AMALLBetrag != null)
                    {
                        dataRow[strColumnName] = _itemLA.AMALLBetrag;
                    }
                    else
                    {
                        dataRow[strColumnName] = DBNull.Value;
                    }
                }
                // Each row is added only after all its cells are set.
                pDataTable.Rows.Add(dataRow);
            }
            pTable = pDataTable;
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true);
        }
        return pTable;
    }

    /// <summary>
    /// Methode DataTableCreate, wird im LohndatenMitarbeiter verwendet um Spalten zu erstellen
    /// </summary>
    /// <returns>Eine Tabelle</returns>
    private DataTable DataTableCreate()
    {
        // Defines the eleven fixed columns in the order other methods index into: Status 0,
        // MitarbeiterID 1, Personalnummer 2, Name 3, Vorname 4, Mutierbar 5, Loeschbar 6,
        // Abrechnungsdatum 7, LohnabrechnungTyp 8, LohnabrechnungStatus 9, Loeschinfo 10. Every
        // fixed column gets an empty caption, which is how AddSpalteLohnart and TotaleBerechnen
        // tell them apart from wage type columns.
        DataTable _mitarbeiterla = null;
        try
        {
            // The table is named after the MitarbeiterLA property.
            _mitarbeiterla = new DataTable(MitarbeiterLAPropertyName);

            DataColumn col = new();
            // Status holds the ImageSource returned by GetLohnabrechnungImage.
            col.DataType = typeof(ImageSource);
            col.ColumnName = "Status";
            col.ReadOnly = true;
            col.Unique = false;
            col.Caption = string.Empty;
            _mitarbeiterla.Columns.Add(col);

            col = new DataColumn();
            col.DataType = Type.GetType("System.Int32");
            col.ColumnName = "MitarbeiterID";
            col.ReadOnly = true;
            // MitarbeiterID and Personalnummer are unique, so a duplicate employee in the list
            // makes Rows.Add throw and the table build stop.
            col.Unique = true;
            col.Caption = string.Empty;
            _mitarbeiterla.Columns.Add(col);

            col = new DataColumn();
            col.DataType = Type.GetType("System.Int32");
            col.ColumnName = "Personalnummer";
            col.ReadOnly = true;
            col.Unique = true;
            col.Caption = string.Empty;
            _mitarbeiterla.Columns.Add(col);

            col = new DataColumn();
            col.DataType = Type.GetType("System.String");
            col.ColumnName = "Name";
            col.ReadOnly = true;
            col.Unique = false;
            col.Caption = string.Empty;
            _mitarbeiterla.Columns.Add(col);

            col = new DataColumn();
            col.DataType = Type.GetType("System.String");
            col.ColumnName = "Vorname";
            col.ReadOnly = true;
            col.Unique = false;
            col.Caption = string.Empty;
            _mitarbeiterla.Columns.Add(col);

            col = new DataColumn();
            col.DataType = Type.GetType("System.Boolean");
            col.ColumnName = "Mutierbar";
            col.ReadOnly = true;
            col.Unique = false;
            col.Caption = string.Empty;
            _mitarbeiterla.Columns.Add(col);

            col = new DataColumn();
            col.DataType = Type.GetType("System.Boolean");
            col.ColumnName = "Loeschbar";
            col.ReadOnly = true;
            col.Unique = false;
            col.Caption = string.Empty;
            _mitarbeiterla.Columns.Add(col);

            col = new DataColumn();
            col.DataType = Type.GetType("System.DateTime");
            col.ColumnName = "Abrechnungsdatum";
            col.ReadOnly = true;
            col.Unique = false;
            col.Caption = string.Empty;
            _mitarbeiterla.Columns.Add(col);

            col = new DataColumn();
            col.DataType = Type.GetType("System.Int32");
            col.ColumnName = "LohnabrechnungTyp";
            col.ReadOnly = true;
            col.Unique = false;
            col.Caption = string.Empty;
            _mitarbeiterla.Columns.Add(col);

            col = new DataColumn();
            col.DataType = Type.GetType("System.Int32");
            col.ColumnName = "LohnabrechnungStatus";
            col.ReadOnly = true;
            col.Unique = false;
            col.Caption = string.Empty;
            _mitarbeiterla.Columns.Add(col);

            col = new DataColumn();
            col.DataType = Type.GetType("System.Int32");
            col.ColumnName = "Loeschinfo";
            col.ReadOnly = true;
            col.Unique = false;
            col.Caption = string.Empty;
            _mitarbeiterla.Columns.Add(col);
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true);
        }
        return _mitarbeiterla;
    }

    /// <summary>
    /// Methode AddSpalteLohnart, wird im LohndatenMitarbeiter verwendet um Spalten zu erstellen
    /// </summary>
    /// <param name="pTable">Tabelle</param>
    /// <param name="pLohnart">Ein Lohnart Objekt</param>
    /// <returns>Eine Tabelle</returns>
    private DataTable AddSpalteLohnart(DataTable pTable, AMAMOLOLohnart pLohnart)
    {
        // Adds a nullable decimal column for a wage type when it does not exist yet and places it.
        // Three net-deduction total subtypes get fixed positions; every other column is moved in
        // front of the first existing wage type column with a higher number, or stays last when
        // none is higher.
        DataColumn col;
        DataTable outputTable;
        string strColumnName = string.Empty;
        int? _iSmallestValue;

        // in RemoveSpaltenSummenfelder verwendet
        _iSmallestValue = default;
        outputTable = pTable;
        try
        {
            // The column key is "LohnartNr - Bezeichnung". Wage types that share both number and
            // designation therefore share one column, and a second employee's value for that wage
            // type goes into the column that already exists.
            if (!(pTable.Columns.Contains(pLohnart.AMALALohnartNr + " - " + pLohnart.AMALABezeichnung)))
            {
                col = new DataColumn();

                // Kolonnentyp
                col.DataType = Type.GetType("System.Decimal");
                col.AllowDBNull = true;

                // Kolonnenname in Datentabelle
                strColumnName = pLohnart.AMALALohnartNr + " - " + pLohnart.AMALABezeichnung;
                col.ColumnName = strColumnName;

                // Kolonnenüberschrift in Datengrid
                col.Caption = pLohnart.AMALALohnartNr.ToString();

                // weitere Eigenschaften
                col.ReadOnly = false;
                col.Unique = false;

                // Net-deduction totals of subtype Status, BVG and QST go to fixed positions from
                // TotalSpaltenindexCode instead of being sorted by number.
                if ((pLohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege &&
                       pLohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Totale) &&
                       pLohnart.AMALABerechnungsTotaleSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTotaleSubTyp.Status)
                {
                    _iSmallestValue = (int)TotalSpaltenindexCode.Status;

                }
                else if ((pLohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege &&
                         pLohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Totale) &&
                         pLohnart.AMALABerechnungsTotaleSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTotaleSubTyp.BVG)
                {
                    _iSmallestValue = (int)TotalSpaltenindexCode.BVG;

                }
                else if ((pLohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege &&
                        pLohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Totale) &&
                        pLohnart.AMALABerechnungsTotaleSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTotaleSubTyp.QST)
                {
                    _iSmallestValue = (int)TotalSpaltenindexCode.QST;

                }
                else
                {

                    // sortieren
                    for (var i = (int)TotalSpaltenindexCode.KeineTotalSpalte; i < pTable.Columns.Count; i++)
                    {
                        // Fixed columns have empty captions and are skipped, so only wage type
                        // columns are compared. Example: with columns 1000, 3000 and 5000 present,
                        // wage type 4000 stops at the 5000 column, takes its ordinal and so ends
                        // up between 3000 and 5000.
                        if (string.IsNullOrEmpty(pTable.Columns[i].Caption))
                        {
                            continue;
                        }

                        // The caption is always the numeric wage type number (set above), so this
                        // Convert.ToInt32 relies on every non-empty caption being an integer.
                        if (Convert.ToInt32(pTable.Columns[i].Caption) > pLohnart.AMALALohnartNr)
                        {
                            _iSmallestValue = pTable.Columns[i].Ordinal;
                            break;
                        }
                    }
                }

                // The column must be added before SetOrdinal can move it; SetOrdinal shifts the
                // later columns one position to the right.
                pTable.Columns.Add(col);
                // A null position leaves the new column at the end, which happens when no existing
                // wage type number is higher.
                if (_iSmallestValue is not null)
                {
                    pTable.Columns[strColumnName].SetOrdinal((int)_iSmallestValue);
                }
            }
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true);
        }
        return outputTable;
    }

    /// <summary>
    /// Die Summen berechnen
    /// </summary>
    private ObservableCollection<GridSummaryItem> TotaleBerechnen(DataTable pTable)
    {
        // Returns an empty collection for a null table. Example: a column summing to 1234.5 is
        // shown as the total text, a colon and 1,234.50 in the current culture's number format
        // with two decimals.
        ObservableCollection<GridSummaryItem> _totalSummary = [];
        try
        {
            if (pTable is not null)
            {
                foreach (DataColumn _spalte in pTable.Columns)
                {
                    // Only wage type columns have a caption, because all fixed columns get
                    // string.Empty in DataTableCreate. So the grid gets one Sum summary per wage
                    // type column and none for ID, name or flags.
                    if (!string.IsNullOrEmpty(_spalte.Caption))
                    {
                        GridSummaryItem _gridSummaryItem = new()
                        {
                            SummaryType = SummaryItemType.Sum,
                            FieldName = _spalte.ColumnName,
                            DisplayFormat = AOResource.TXT_Total + ": {0:n2}"
                        };

                        _totalSummary.Add(_gridSummaryItem);
                    }
                }
            }
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true);
        }
        return _totalSummary;
    }

    #endregion Get Daten

    #region Methoden Commands

    private void OnColumnsGenerated()
    {
    }

    /// <summary>
    /// Setzt den Fokus auf das Control, beim Aufruf der Anwendung
    /// </summary>
    private void SetFocus()
    {
        // Only requests focus on row 0 through the view; SelectedMitarbeiterLA is not changed.
        SetSelektierungAufErsteZeile();
    }

    /// <summary>
    /// Setzt die Selektierung auf die erste Zeile im DataGrid
    /// </summary>
    private void SetSelektierungAufErsteZeile()
    {

        // Nothing is sent for a null or empty table; otherwise the view is asked to focus grid row
        // 0.
        if (MitarbeiterLA is not null && MitarbeiterLA.Rows.Count > 0)
        {
            WeakReferenceMessenger.Default.Send(new SetFocusedRowUCLohndatenViewMessage(0));
        }
    }
    #endregion

    #region Get Min und Hoechstes Auszahlungsdatum des Lohnlaufs

    /// <summary>
    /// GetLohnlaufHoechstesAuszahlungsDatum
    /// </summary>
    /// <returns></returns>
    private DateTime? GetHoechstesAuszahlungsDatum(AOMandantLohnContextCore pContextMandantLohn)
    {
        // Uses the caller's context. Returns null when there is no run, when no payout date is
        // found or when the query throws, and ValidationDetail then skips the comparison.
        DateTime? _auszahlungsDatum = default;
        try
        {
            if (StartLohndatenKopf is not null)
            {
               _auszahlungsDatum = AMADBLOLohndatenMitarbeiterAuszahlung.GetHoechstesAuszahlungsdatum(pContextMandantLohn, StartLohndatenKopf);
            }
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true);
        }
        return _auszahlungsDatum;
    }

    #endregion Get Min und Hoechstes Auszahlungsdatum des Lohnlaufs

    #region Validierung der Properties und weiterer Felder

    /// <summary>
    /// Initialisiert das Property Dic., wird regelmässig neu aufgebaut
    /// (könnte aus ValidateProperties ausgegliedert werden)
    /// </summary>
    private void InitValidateDictonary()
    {
        // Both date keys start as invalid; Clear makes a repeated call reset them instead of
        // failing on duplicate keys.
        ValidProperties.Clear();

        ValidProperties.Add(AbrechnungsDatumPropertyName, false);
        ValidProperties.Add(AuszahlungsDatumPropertyName, false);
    }

    /// <summary>
    /// Im Dictonary für jedes Property den Wert True / False speichern
    /// </summary>
    private void ValidateProperties()
    {
        // Example: with Abrechnungsdatum true and Auszahlungsdatum false, the loop stops at the
        // false value and AllPropertiesValid becomes false; it is true only when every cached
        // value is true.
        foreach (var Wert in ValidProperties.Values)
        {
            if (Wert == false)
            {
                AllPropertiesValid = false;
                return;
            }
        }
        AllPropertiesValid = true;
    }

    /// <summary>
    /// Gibt den Meldungstext der Validierung bei angegebenen Properties zurück, wenn die Validierung
    /// nicht OK ist
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public string ValidationDetail(string name)
    {
        // Returns null when the property is valid, has no value or is neither of the two dates,
        // and an error text otherwise. Both dates must first pass IsDateGreaterThan; the payout
        // date is then also compared with the run's highest existing payout date.
        string _detail = null;

        if (name == AbrechnungsDatumPropertyName)
        {
            if (_abrechnungsDatum.HasValue)
            {
                var StrukIsGreaterThen = AOUValidate.IsDateGreaterThan(_abrechnungsDatum.Value);

                if (StrukIsGreaterThen.Flag == false)
                {
                    return StrukIsGreaterThen.Message;
                }
            }
        }

        if (name == AuszahlungsDatumPropertyName)
        {
            if (_auszahlungsDatum.HasValue)
            {
                var StrukIsGreaterThen = AOUValidate.IsDateGreaterThan(_auszahlungsDatum.Value);

                if (StrukIsGreaterThen.Flag == false)
                {
                    return StrukIsGreaterThen.Message;
                }

                DateTime? LastAuszahlungsdatum = default;

                // This opens a database context every time WPF queries validation for the payout
                // date.
                using (AOMandantLohnContextCore ContextMandantLohn = new(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(ContextMandantLohn);

                    LastAuszahlungsdatum = GetHoechstesAuszahlungsDatum(ContextMandantLohn);
                }

                // Validieren Massenmutationsfeld ist kleiner als Max. Auszahlungsdatum des Lohnlauf
                if (LastAuszahlungsdatum is not null)
                {
                    // The new payout date must be later than the run's latest existing payout
                    // date; an equal date is also rejected.
                    if (_auszahlungsDatum <= LastAuszahlungsdatum)
                    {
                        // The comparison uses the full DateTime values, while the message shows
                        // only the date part of the latest payout, formatted as day.month.year.
                        return String.Format(AOResource.VAL_AuszahlungsDatum_Groesser_LetzteAuszahlung, LastAuszahlungsdatum.Value.Date.ToString("dd.MM.yyyy"));
                    }
                }
            }
        }
        return _detail;
    }

    #endregion Validierung der Properties und weiterer Felder

    #region Interface Cleanup

    /// <summary>
    /// No object-level error is reported; errors come only through the per-property indexer.
    /// </summary>
    public string Error => null;

    /// <summary>
    /// Description and Header supply the wizard page frame with their texts from resources.
    /// </summary>
    public override String Description { get { return AOResource.TXT_LohnlaufWizard_Beschreibung_UebersichtLohnabrechnungen; } }
    public override String Header { get { return AOResource.TXT_Lohnlauf; } }

    public string this[string name]
    {
        get
        {
            string Detail = null;

            Detail = ValidationDetail(name);

            // IDataErrorInfo indexer: WPF calls this per bound property, and the result is cached
            // in ValidProperties so the mass-update CanExecute checks can read it without
            // validating again. Any name other than the two date keys is also added here as a new
            // entry, so ValidateProperties then considers it too.
            ValidProperties[name] = string.IsNullOrEmpty(Detail) ? true : false;

            ValidateProperties();

            return Detail;
        }
    }

    /// <summary>
    /// Clears data and inputs through InitData while the view model is still registered, then
    /// unregisters from all messages and finally calls OnDeactivated.
    /// </summary>
    public void AOCleanup()
    {
        InitData();

        // Unregisters this view model from all messages so that it can be collected after the view
        // closes.
        Messenger.UnregisterAll(this);

        OnDeactivated();
    }
    #endregion
}
