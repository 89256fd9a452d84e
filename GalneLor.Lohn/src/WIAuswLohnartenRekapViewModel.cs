/*
 * Drives the wage type recap dialog: the loaded command reads the periods of StartKalenderjahr and
 * the available report layouts, and the IDataErrorInfo indexer decides whether OK can run. Each
 * validation query stores its result in ValidProperties, and OK is enabled only when every stored
 * result passed. OK turns the choices into an AALStrukRepSelektionLohnartenRekap and closes the
 * dialog through the messenger. It then loads the chosen layout, or the standard one of type 6200,
 * and shows it in the print preview with the recap data as its source. StartKalenderjahr has to be
 * set before the loaded command runs.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Report.Lohn.Auswertungen.Lohnart;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.WindowsUI;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// View model of the monthly wage type recap dialog (report type 6200): a period range of the
    /// calendar year, optionally limited to the payroll runs of a settlement date range, and the
    /// report layout. OK closes the dialog and opens the filled report in the print preview.
    /// </summary>
    public class WIAuswLohnartenRekapViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        /// <summary>
        /// These names are checked by ValidationDetail and raised by the setters; they must match
        /// the bound property names, because WPF asks the indexer by the name of the bound
        /// property.
        /// </summary>
        public const string AbPeriodePropertyName = "AbPeriode";
        public const string BisPeriodePropertyName = "BisPeriode";
        public const string AbrechnungsdatumVonPropertyName = "AbrechnungsdatumVon";
        public const string AbrechnungsdatumBisPropertyName = "AbrechnungsdatumBis";
        public const string ReportIDPropertyName = "ReportID";

        /// <summary>
        /// Holds the last validation result per property name, true when it gave no message. All
        /// five start false, so OK stays disabled until each has been validated once; any other
        /// name that gets queried is added as true and does not block.
        /// </summary>
        private readonly Dictionary<string, bool> ValidProperties = new();

        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }
        public RelayCommand OKCommand { get; private set; }

        public WIAuswLohnartenRekapViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            // The view model never cancels closing.
            CloseCommand = new RelayCommand<CancelEventArgs>(e => e.Cancel = false);
            OKCommand = new RelayCommand(OKExecute, OKCanExecute);
            AbbruchCommand = new RelayCommand(AbbruchExecute);
            InitValidateDictonary();
        }

        #region Properties

        private Window _startOwnerWindow;
        public Window StartOwnerWindow { get => _startOwnerWindow; set => SetProperty(ref _startOwnerWindow, value); }

        private int _startKalenderjahr;
        /// <summary>
        /// InitData and GetSelektion both read this year, so it must be set before the loaded
        /// command.
        /// </summary>
        public int StartKalenderjahr { get => _startKalenderjahr; set => SetProperty(ref _startKalenderjahr, value); }

        private bool _dialogResult;
        public bool DialogResult { get => _dialogResult; set => SetProperty(ref _dialogResult, value); }

        private bool _nurAnzeigen;
        public bool NurAnzeigen { get => _nurAnzeigen; set => SetProperty(ref _nurAnzeigen, value); }

        private bool _nurAnzeigenInvers = true;
        public bool NurAnzeigenInvers { get => _nurAnzeigenInvers; set => SetProperty(ref _nurAnzeigenInvers, value); }

        private string _titel;
        public string Titel { get => _titel; set => SetProperty(ref _titel, value); }

        private string _text;
        public string Text { get => _text; set => SetProperty(ref _text, value); }

        private string _fontFamily;
        public string FontFamily { get => _fontFamily; set => SetProperty(ref _fontFamily, value); }

        private double _zoomValue;
        public double ZoomValue { get => _zoomValue; set => SetProperty(ref _zoomValue, value); }

        private double _opacity = 1;
        public double Opacity { get => _opacity; set => SetProperty(ref _opacity, value); }

        private bool _enterKeyTraversal;
        public bool EnterKeyTraversal { get => _enterKeyTraversal; set => SetProperty(ref _enterKeyTraversal, value); }

        private bool _allPropertiesValid;
        public bool AllPropertiesValid { get => _allPropertiesValid; set => SetProperty(ref _allPropertiesValid, value); }

        private ObservableCollection<AMAMOLOAbrechnungsPeriode> _listAbrechnungsPeriode;
        public ObservableCollection<AMAMOLOAbrechnungsPeriode> ListAbrechnungsPeriode { get => _listAbrechnungsPeriode; set => SetProperty(ref _listAbrechnungsPeriode, value); }

        private AMAMOLOAbrechnungsPeriode _selectedAbPeriode;
        public AMAMOLOAbrechnungsPeriode SelectedAbPeriode
        {
            get => _selectedAbPeriode;
            set
            {
                if (SetProperty(ref _selectedAbPeriode, value))
                {
                    // Both names are raised: the "Ab after Bis" rule depends on both periods.
                    OnPropertyChanged(AbPeriodePropertyName);
                    OnPropertyChanged(BisPeriodePropertyName);
                }
            }
        }

        private AMAMOLOAbrechnungsPeriode _selectedBisPeriode;
        public AMAMOLOAbrechnungsPeriode SelectedBisPeriode
        {
            get => _selectedBisPeriode;
            set
            {
                if (SetProperty(ref _selectedBisPeriode, value))
                {
                    OnPropertyChanged(AbPeriodePropertyName);
                    OnPropertyChanged(BisPeriodePropertyName);
                }
            }
        }

        /// <summary>Period ID of the start period (0 when none is chosen); the combo box's value.</summary>
        public int AbPeriode
        {
            get => SelectedAbPeriode?.AMAAPPeriodeID ?? 0;
            // An ID that is not in the list, or a list that is not loaded yet, sets the selection
            // to null, which then fails the required-period rule.
            set => SelectedAbPeriode = ListAbrechnungsPeriode?.FirstOrDefault(w => w.AMAAPPeriodeID == value);
        }

        public int BisPeriode
        {
            get => SelectedBisPeriode?.AMAAPPeriodeID ?? 0;
            set => SelectedBisPeriode = ListAbrechnungsPeriode?.FirstOrDefault(w => w.AMAAPPeriodeID == value);
        }

        private bool _nurBestimmteLohnabrechnungen;
        public bool NurBestimmteLohnabrechnungen
        {
            get => _nurBestimmteLohnabrechnungen;
            set
            {
                // Switching the option shows or hides the date fields and raises both date names
                // again, so their required rule is rechecked; while it is off, the dates count as
                // valid.
                if (SetProperty(ref _nurBestimmteLohnabrechnungen, value))
                {
                    VisibilityAbrechnungsdatum = value ? Visibility.Visible : Visibility.Collapsed;
                    OnPropertyChanged(AbrechnungsdatumVonPropertyName);
                    OnPropertyChanged(AbrechnungsdatumBisPropertyName);
                }
            }
        }

        private DateTime? _abrechnungsdatumVon;
        public DateTime? AbrechnungsdatumVon
        {
            get => _abrechnungsdatumVon;
            // Each date raises the other's name, so both fields revalidate together.
            set { if (SetProperty(ref _abrechnungsdatumVon, value)) OnPropertyChanged(AbrechnungsdatumBisPropertyName); }
        }

        private DateTime? _abrechnungsdatumBis;
        public DateTime? AbrechnungsdatumBis
        {
            get => _abrechnungsdatumBis;
            set { if (SetProperty(ref _abrechnungsdatumBis, value)) OnPropertyChanged(AbrechnungsdatumVonPropertyName); }
        }

        private Visibility _visibilityAbrechnungsdatum = Visibility.Collapsed;
        public Visibility VisibilityAbrechnungsdatum { get => _visibilityAbrechnungsdatum; set => SetProperty(ref _visibilityAbrechnungsdatum, value); }

        private List<AMAMOLOReport> _listReports;
        public List<AMAMOLOReport> ListReports { get => _listReports; set => SetProperty(ref _listReports, value); }

        private int? _reportID;
        public int? ReportID { get => _reportID; set => SetProperty(ref _reportID, value); }

        private AMAMOLOReport _reportSelectedItem;
        public AMAMOLOReport ReportSelectedItem { get => _reportSelectedItem; set => SetProperty(ref _reportSelectedItem, value); }

        /// <summary>
        /// Stays hidden until GetListReport finds more than one layout; the ReportID rule applies
        /// only while it is Visible.
        /// </summary>
        private Visibility _visibilityGroupReport = Visibility.Hidden;
        public Visibility VisibilityGroupReport { get => _visibilityGroupReport; set => SetProperty(ref _visibilityGroupReport, value); }

        #endregion Properties

        #region Commands

        private void OnLoaded()
        {
            EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;

            // InitData resets ListReports to null and ReportID to 0, so GetListReport must run
            // after it; the other order would wipe the layout choice.
            InitData();
            GetListReport(60, 6200);
            SetTitel();
            AALGlobal.SetMouseCursorToNull();
            WeakReferenceMessenger.Default.Send(new SetFocusEelementWIAuswLohnartenRekapViewMessage("comboBoxEditAbPeriode"));
        }

        /// <summary>
        /// Builds the selection of the dialog's values.
        /// </summary>
        public AALStrukRepSelektionLohnartenRekap GetSelektion()
        {
            // The settlement dates go into the selection only while the option is on; otherwise
            // both are null, even if dates were entered earlier.
            return new AALStrukRepSelektionLohnartenRekap
            {
                Kalenderjahr = StartKalenderjahr,
                PeriodeIDVon = AbPeriode,
                PeriodeIDBis = BisPeriode,
                NurBestimmteLohnabrechnungen = NurBestimmteLohnabrechnungen,
                AbrechungsdatumVon = NurBestimmteLohnabrechnungen ? AbrechnungsdatumVon : null,
                AbrechungsdatumBis = NurBestimmteLohnabrechnungen ? AbrechnungsdatumBis : null,
            };
        }

        private void OKExecute()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();
                AALStrukRepSelektionLohnartenRekap lSelektion = GetSelektion();

                // The dialog closes before the report is loaded, so the preview is not shown under it.
                Messenger.Send(new CloseWIAuswLohnartenRekapViewMessage(MessageEnumCloseAction.CloseAndOpenNextWI));

                XtraReport lReport = null;
                // No item, or an item with ID -1, means the standard layout of type 6200. A chosen
                // layout that fails to load shows its error and leaves lReport null, so no preview
                // opens.
                if (ReportSelectedItem != null && ReportSelectedItem.AMAREReportID != -1)
                {
                    AALStrukLadenReport lLaden = AORETool.GetReport(ReportSelectedItem.AMAREReportID);
                    if (lLaden.StrukError.Error == false)
                    {
                        lReport = lLaden.Report;
                    }
                    else
                    {
                        AALGlobal.SetMouseCursorToNull();
                        WinUIMessageBox.Show(Application.Current.MainWindow, lLaden.StrukError.Message, AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    lReport = AORETool.GetStandardReport(6200);
                }

                if (lReport != null)
                {
                    // The recap data for the selection becomes the data source just before the
                    // preview, which gets no owner window.
                    lReport.DataSource = LohnartenRekapitulation.GetDatenLohnartenRekapitulation(lSelektion);
                    AORETool.ShowRibbonPrintPreview(lReport, (Window)null);
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged with its base exception and swallowed.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                // The cursor is reset on every path, including after the error box and after an
                // exception.
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Mirrors the IDataErrorInfo indexer, which refreshes AllPropertiesValid and calls
        /// NotifyCanExecuteChanged on each query.
        /// </summary>
        public bool OKCanExecute()
        {
            return AllPropertiesValid;
        }

        private void AbbruchExecute()
        {
            // The Messenger of an ObservableRecipient built without arguments is
            // WeakReferenceMessenger.Default, the messenger the view registers on; cancelling
            // sends the same close action as OK but opens no report.
            Messenger.Send(new CloseWIAuswLohnartenRekapViewMessage(MessageEnumCloseAction.CloseAndOpenNextWI));
        }

        #endregion Commands

        #region Methods

        private void InitData()
        {
            try
            {
                DialogResult = false;
                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    // The periods of StartKalenderjahr in the user's language; the context lives
                    // only for this read.
                    ListAbrechnungsPeriode = AMADBLOAbrechnungsPeriode.SelectAllIncludeNoTracking(lContext, StartKalenderjahr, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                }

                // Preselects the whole year when its twelve periods exist, as the wage account does.
                if (ListAbrechnungsPeriode != null && ListAbrechnungsPeriode.Count >= 12)
                {
                    // Indexes 0 and 11 are the first and twelfth periods in list order. With fewer
                    // than twelve, the earlier selections stay as they were (null on the first
                    // load), and the required-period rule blocks OK.
                    SelectedAbPeriode = ListAbrechnungsPeriode[0];
                    SelectedBisPeriode = ListAbrechnungsPeriode[11];
                }

                // Resetting the option also hides the date fields through its setter; a ReportID
                // of 0 counts as no layout for the ReportID rule.
                NurBestimmteLohnabrechnungen = false;
                AbrechnungsdatumVon = null;
                AbrechnungsdatumBis = null;
                ReportSelectedItem = null;
                ListReports = null;
                ReportID = 0;
                VisibilityGroupReport = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        private void SetTitel()
        {
            Titel = AOResource.COM_ReportTypLohn_LohnartenRekap;
            Text = AOUTools.SetKalenderjahrText().KalenderjahrText;
        }

        public void GetListReport(int pModulID, int pReportTyp)
        {
            try
            {
                // When the lookup preselects a layout, both its ID and the matching list item are
                // set; otherwise ReportID keeps the 0 that InitData set.
                AALStrukAuswahlReport lAuswahl = AORETools.GetListReport(pModulID, pReportTyp);
                ListReports = lAuswahl.ListReport;
                if (lAuswahl.AuswahlReport != null)
                {
                    ReportID = lAuswahl.AuswahlReport.AMAREReportID;
                    ReportSelectedItem = ListReports.FirstOrDefault(w => w.AMAREReportID == ReportID);
                }

                // The choice is offered only when there is more than one layout.
                VisibilityGroupReport = ListReports != null && ListReports.Count > 1 ? Visibility.Visible : Visibility.Hidden;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        private void InitValidateDictonary()
        {
            // Clearing first keeps the method repeatable, since Add throws on a key that already
            // exists.
            ValidProperties.Clear();
            ValidProperties.Add(AbPeriodePropertyName, false);
            ValidProperties.Add(BisPeriodePropertyName, false);
            ValidProperties.Add(AbrechnungsdatumVonPropertyName, false);
            ValidProperties.Add(AbrechnungsdatumBisPropertyName, false);
            ValidProperties.Add(ReportIDPropertyName, false);
        }

        public string ValidationDetail(string name)
        {
            // Both period names fail while either period is missing, so each combo box shows the
            // message.
            if ((name == AbPeriodePropertyName || name == BisPeriodePropertyName) && (SelectedAbPeriode == null || SelectedBisPeriode == null))
            {
                return AOResource.VAL_AbrechnungsPeriode_Muss;
            }

            // Compares period IDs, not list positions: Ab ID 5 and Bis ID 3 give 3 < 5 and the
            // message, while equal IDs pass.
            if ((name == AbPeriodePropertyName || name == BisPeriodePropertyName) && BisPeriode < AbPeriode)
            {
                return AOResource.VAL_AbPeriode_Groesser_BisPeriode;
            }

            // While the option is off, neither date is required.
            if (NurBestimmteLohnabrechnungen)
            {
                if ((name == AbrechnungsdatumVonPropertyName && AbrechnungsdatumVon == null) || (name == AbrechnungsdatumBisPropertyName && AbrechnungsdatumBis == null))
                {
                    return AOResource.VAL_AbrechnungsDatum_Muss;
                }
            }

            // With one layout or none, the group is hidden and a ReportID of 0 or null is
            // accepted; with two or more, a layout must be chosen.
            if (name == ReportIDPropertyName && VisibilityGroupReport == Visibility.Visible && (ReportID == null || ReportID == 0))
            {
                return AOResource.VAL_Report_Muss;
            }

            return null;
        }

        /// <summary>
        /// There is no object-level error; every message belongs to one property.
        /// </summary>
        public string Error => null;

        public string this[string name]
        {
            get
            {
                // Each query stores its result, recomputes AllPropertiesValid over all stored
                // names and refreshes OK's CanExecute. A failed name keeps OK disabled until it is
                // queried again and passes. For example, Ab ID 5 with Bis ID 3 stores false for
                // both names; choosing Bis ID 7 raises both, both pass, and OK is enabled if the
                // other names are true.
                string result = ValidationDetail(name);
                ValidProperties[name] = string.IsNullOrEmpty(result);
                AllPropertiesValid = ValidProperties.Values.All(a => a);
                OKCommand.NotifyCanExecuteChanged();
                return result;
            }
        }

        public void AOCleanup()
        {
            // InitData runs again, reloading the periods and resetting the date and report fields,
            // before the messenger registrations are dropped and OnDeactivated is called.
            InitData();
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }

        #endregion Methods
    }
}
