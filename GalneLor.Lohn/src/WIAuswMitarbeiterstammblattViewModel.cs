/*
 * Collects the choices of the employee master sheet dialog and validates them through
 * IDataErrorInfo. On OK it fills a report with employee data and shows it in a print preview.
 * OnLoaded first resets every choice in InitData and then loads the report choices for ReportTyp,
 * so the report list and its visibility are set after the reset. OKExecute turns the dialog values
 * into one selection object through GetSelektion, closes the dialog by message, and then uses the
 * chosen report, the standard report or none. OK is enabled only while all entries in
 * ValidProperties are true.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Report.Lohn.Auswertungen.Mitarbeiter;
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
    /// View model of the employee master sheet dialog. Called for all employees (Stammblatt1_ALL),
    /// for one employee (MitarbeiterDetailSingle: the employee selection is fixed to StartMitarbeiter)
    /// or as the employee list (Stammdatenliste: report type 6105 instead of 6100, no detail options).
    /// </summary>
    public class WIAuswMitarbeiterstammblattViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        /// <summary>
        /// Names used for validation and revalidation notifications. Stichtag is re-raised but has
        /// no rule, so a query for it records true.
        /// </summary>
        public const string StichtagPropertyName = "Stichtag";
        public const string VonDatumPropertyName = "VonDatum";
        public const string BisDatumPropertyName = "BisDatum";
        public const string ReportIDPropertyName = "ReportID";

        /// <summary>
        /// Starts with VonDatum, BisDatum and ReportID all false, so OK stays disabled until each
        /// of these three has been validated once.
        /// </summary>
        private readonly Dictionary<string, bool> ValidProperties = new();

        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }
        public RelayCommand OKCommand { get; private set; }

        public WIAuswMitarbeiterstammblattViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            // Closing is never cancelled.
            CloseCommand = new RelayCommand<CancelEventArgs>(e => e.Cancel = false);
            OKCommand = new RelayCommand(OKExecute, OKCanExecute);
            AbbruchCommand = new RelayCommand(AbbruchExecute);
            ValidProperties.Add(VonDatumPropertyName, false);
            ValidProperties.Add(BisDatumPropertyName, false);
            ValidProperties.Add(ReportIDPropertyName, false);
        }

        #region Properties

        private Window _startOwnerWindow;
        public Window StartOwnerWindow { get => _startOwnerWindow; set => SetProperty(ref _startOwnerWindow, value); }

        private int _startKalenderjahr;
        public int StartKalenderjahr { get => _startKalenderjahr; set => SetProperty(ref _startKalenderjahr, value); }

        private AALEnumMitarbeiterstammblattAufrufart _startAufrufart;
        public AALEnumMitarbeiterstammblattAufrufart StartAufrufart { get => _startAufrufart; set => SetProperty(ref _startAufrufart, value); }

        private AMAMOLOMitarbeiter _startMitarbeiter;
        public AMAMOLOMitarbeiter StartMitarbeiter { get => _startMitarbeiter; set => SetProperty(ref _startMitarbeiter, value); }

        private bool _dialogResult;
        public bool DialogResult { get => _dialogResult; set => SetProperty(ref _dialogResult, value); }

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

        /// <summary>
        /// Employee selection as the report data expects it: 0 current, 1 left, 2 all of the year,
        /// 3 the fixed employee, 4 with entry and exit in the year.
        /// </summary>
        private int _selectedIndexSelektionMitarbeiter;
        public int SelectedIndexSelektionMitarbeiter
        {
            get => _selectedIndexSelektionMitarbeiter;
            set
            {
                // A change re-raises the three date names, because the range rule depends on index
                // 4. Leaving 4 therefore clears a range error.
                if (SetProperty(ref _selectedIndexSelektionMitarbeiter, value))
                {
                    OnPropertyChanged(StichtagPropertyName);
                    OnPropertyChanged(VonDatumPropertyName);
                    OnPropertyChanged(BisDatumPropertyName);
                }
            }
        }

        private DateTime? _stichtag;
        /// <summary>
        /// Stichtag has no validation rule; an empty value becomes today in GetSelektion.
        /// </summary>
        public DateTime? Stichtag { get => _stichtag; set => SetProperty(ref _stichtag, value); }

        private DateTime? _vonDatum;
        /// <summary>
        /// Each date re-raises the other, so both fields show or clear the range error together.
        /// For example, with index 4 and BisDatum before VonDatum, moving BisDatum later clears the
        /// error on VonDatum too.
        /// </summary>
        public DateTime? VonDatum { get => _vonDatum; set { if (SetProperty(ref _vonDatum, value)) OnPropertyChanged(BisDatumPropertyName); } }

        private DateTime? _bisDatum;
        public DateTime? BisDatum { get => _bisDatum; set { if (SetProperty(ref _bisDatum, value)) OnPropertyChanged(VonDatumPropertyName); } }

        private ObservableCollection<AMAMOLOAbteilung> _listAbteilung;
        public ObservableCollection<AMAMOLOAbteilung> ListAbteilung { get => _listAbteilung; set => SetProperty(ref _listAbteilung, value); }

        private int _abteilungID;
        public int AbteilungID { get => _abteilungID; set => SetProperty(ref _abteilungID, value); }

        private ObservableCollection<AMAMOLOGruppe> _listGruppe;
        public ObservableCollection<AMAMOLOGruppe> ListGruppe { get => _listGruppe; set => SetProperty(ref _listGruppe, value); }

        private int _gruppeID;
        public int GruppeID { get => _gruppeID; set => SetProperty(ref _gruppeID, value); }

        /// <summary>0 all, 1 only employees liable to QST, 2 only those not liable.</summary>
        private int _selectedIndexQST;
        public int SelectedIndexQST { get => _selectedIndexQST; set => SetProperty(ref _selectedIndexQST, value); }

        private int _selectedIndexSortierung;
        public int SelectedIndexSortierung { get => _selectedIndexSortierung; set => SetProperty(ref _selectedIndexSortierung, value); }

        private bool _inklusivFamilie;
        /// <summary>
        /// Like the other Inklusiv flags, this is copied unchanged into the Verarbeitung part of
        /// the selection.
        /// </summary>
        public bool InklusivFamilie { get => _inklusivFamilie; set => SetProperty(ref _inklusivFamilie, value); }

        private bool _inklusivAuszahlungsadressen;
        public bool InklusivAuszahlungsadressen { get => _inklusivAuszahlungsadressen; set => SetProperty(ref _inklusivAuszahlungsadressen, value); }

        private bool _inklusivGrundlohndaten;
        public bool InklusivGrundlohndaten { get => _inklusivGrundlohndaten; set => SetProperty(ref _inklusivGrundlohndaten, value); }

        private bool _inklusivStatistik;
        public bool InklusivStatistik { get => _inklusivStatistik; set => SetProperty(ref _inklusivStatistik, value); }

        private bool _inklusivLohnausweis;
        public bool InklusivLohnausweis { get => _inklusivLohnausweis; set => SetProperty(ref _inklusivLohnausweis, value); }

        private bool _inklusivQuellensteuer;
        public bool InklusivQuellensteuer { get => _inklusivQuellensteuer; set => SetProperty(ref _inklusivQuellensteuer, value); }

        private bool _inklusivQuellensteuerAlleQSTDetail;
        public bool InklusivQuellensteuerAlleQSTDetail { get => _inklusivQuellensteuerAlleQSTDetail; set => SetProperty(ref _inklusivQuellensteuerAlleQSTDetail, value); }

        private bool _inklusivFoto;
        public bool InklusivFoto { get => _inklusivFoto; set => SetProperty(ref _inklusivFoto, value); }

        private bool _inklusivBemerkung;
        public bool InklusivBemerkung { get => _inklusivBemerkung; set => SetProperty(ref _inklusivBemerkung, value); }

        private Visibility _visibilitySelektion = Visibility.Visible;
        public Visibility VisibilitySelektion { get => _visibilitySelektion; set => SetProperty(ref _visibilitySelektion, value); }

        private Visibility _visibilityVerarbeitung = Visibility.Visible;
        public Visibility VisibilityVerarbeitung { get => _visibilityVerarbeitung; set => SetProperty(ref _visibilityVerarbeitung, value); }

        private List<AMAMOLOReport> _listReports;
        public List<AMAMOLOReport> ListReports { get => _listReports; set => SetProperty(ref _listReports, value); }

        private int? _reportID;
        /// <summary>
        /// ReportID 0 or null counts as no report while more than one report is offered.
        /// </summary>
        public int? ReportID { get => _reportID; set => SetProperty(ref _reportID, value); }

        private AMAMOLOReport _reportSelectedItem;
        public AMAMOLOReport ReportSelectedItem { get => _reportSelectedItem; set => SetProperty(ref _reportSelectedItem, value); }

        private Visibility _visibilityGroupReport = Visibility.Hidden;
        /// <summary>
        /// Starts hidden; GetListReport shows the choice only when there is more than one report.
        /// </summary>
        public Visibility VisibilityGroupReport { get => _visibilityGroupReport; set => SetProperty(ref _visibilityGroupReport, value); }

        #endregion Properties

        /// <summary>Report type of the call: the employee list for Stammdatenliste, else the master sheet.</summary>
        public int ReportTyp => StartAufrufart == AALEnumMitarbeiterstammblattAufrufart.Stammdatenliste ? 6105 : 6100;

        #region Commands

        private void OnLoaded()
        {
            EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;

            InitData();
            // Must follow InitData, which resets ListReports, ReportID, ReportSelectedItem and
            // VisibilityGroupReport. Called before it, the loaded choice would be wiped.
            GetListReport(60, ReportTyp);
            Titel = StartAufrufart == AALEnumMitarbeiterstammblattAufrufart.Stammdatenliste ? AOResource.COM_ReportTypLohn_Mitarbeiterliste : AOResource.TXT_Stammblatt;
            // A single-employee call shows personal number, name and first name. Without
            // StartMitarbeiter it falls back to the calendar year text.
            Text = StartAufrufart == AALEnumMitarbeiterstammblattAufrufart.MitarbeiterDetailSingle && StartMitarbeiter != null
                ? string.Format("{0} {1} {2}", StartMitarbeiter.AMAMIPersonalnummer, StartMitarbeiter.AMAMIName, StartMitarbeiter.AMAMIVorname)
                : AOUTools.SetKalenderjahrText().KalenderjahrText;
            AALGlobal.SetMouseCursorToNull();
            // The view resolves "buttonOK" through FindName and focuses it.
            WeakReferenceMessenger.Default.Send(new SetFocusEelementWIAuswMitarbeiterstammblattViewMessage("buttonOK"));
        }

        /// <summary>
        /// Builds the selection of the dialog's values; a single-employee call selects only StartMitarbeiter.
        /// </summary>
        public AALStrukRepSelektionMitarbeiterstammblatt GetSelektion()
        {
            // Empty dates become today, so the report gets concrete dates even when validation let
            // an empty field pass. SelectedIndexQST is passed unchanged as QSTID.
            AALStrukRepSelektionMitarbeiterstammblatt lSelektion = new AALStrukRepSelektionMitarbeiterstammblatt
            {
                MandantID = AALGlobal.GLAktuelleMandantenID,
                Kalenderjahr = StartKalenderjahr,
                Stichtag = Stichtag ?? DateTime.Today,
                VonDatum = VonDatum ?? DateTime.Today,
                BisDatum = BisDatum ?? DateTime.Today,
                SelektionMitarbeiter = SelectedIndexSelektionMitarbeiter,
                AbteilungID = AbteilungID,
                GruppeID = GruppeID,
                QSTID = SelectedIndexQST,
                Sortierung = SelectedIndexSortierung,
                Verarbeitung = new AALStrukRepVerarbeitungMitarbeiter
                {
                    InklusivFamilie = InklusivFamilie,
                    InklusivAuszahlungsadressen = InklusivAuszahlungsadressen,
                    InklusivGrundlohndaten = InklusivGrundlohndaten,
                    InklusivStatistik = InklusivStatistik,
                    InklusivLohnausweis = InklusivLohnausweis,
                    InklusivQuellensteuer = InklusivQuellensteuer,
                    InklusivQuellensteuerAlleQSTDetail = InklusivQuellensteuerAlleQSTDetail,
                    InklusivFoto = InklusivFoto,
                    InklusivBemerkung = InklusivBemerkung,
                },
            };

            // The single-employee call overrides the dialog's selection with index 3 and a list
            // holding only StartMitarbeiter. For example, a call left at index 0 reaches the
            // report as 3. Without StartMitarbeiter the dialog values stay.
            if (StartAufrufart == AALEnumMitarbeiterstammblattAufrufart.MitarbeiterDetailSingle && StartMitarbeiter != null)
            {
                lSelektion.SelektionMitarbeiter = 3;
                lSelektion.ListSelekterteMitarbeiter = new List<AMAMOLOMitarbeiter> { StartMitarbeiter };
            }

            return lSelektion;
        }

        private void OKExecute()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();
                // The selection is taken before the close message goes out; the later steps read
                // lSelektion, ReportSelectedItem and ReportTyp.
                AALStrukRepSelektionMitarbeiterstammblatt lSelektion = GetSelektion();

                // The view closes on this message through WeakReferenceMessenger.Default, which
                // ObservableRecipient uses as Messenger when none is given. Abbruch sends the same
                // message.
                Messenger.Send(new CloseWIAuswMitarbeiterstammblattViewMessage(MessageEnumCloseAction.CloseAndOpenNextWI));

                XtraReport lReport = null;
                // A selected report with an ID other than -1 is loaded by its ID. No selection, or
                // ID -1, falls through to the standard report of ReportTyp.
                if (ReportSelectedItem != null && ReportSelectedItem.AMAREReportID != -1)
                {
                    AALStrukLadenReport lLaden = AORETool.GetReport(ReportSelectedItem.AMAREReportID);
                    if (lLaden.StrukError.Error == false)
                    {
                        lReport = lLaden.Report;
                    }
                    else
                    {
                        // The wait cursor is cleared before the message box. lReport stays null,
                        // so no preview opens after a load error.
                        AALGlobal.SetMouseCursorToNull();
                        WinUIMessageBox.Show(Application.Current.MainWindow, lLaden.StrukError.Message, AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    lReport = AORETool.GetStandardReport(ReportTyp);
                }

                if (lReport != null)
                {
                    // 6105 takes the employee list data and anything else takes the master sheet
                    // data; both are built from the same selection.
                    if (ReportTyp == 6105)
                    {
                        lReport.DataSource = Mitarbeiterliste.GetDatenMitarbeiterliste(lSelektion);
                    }
                    else
                    {
                        lReport.DataSource = Mitarbeiterstammblatt.GetDatenMitarbeiterstammblatt(lSelektion);
                    }
                    // Passes no owner window; the dialog has already been closed at this point.
                    AORETool.ShowRibbonPrintPreview(lReport, (Window)null);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged with their innermost exception, and the finally block
                // clears the wait cursor on every path.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Reads the flag kept by the indexer, which also refreshes the command after each
        /// validation.
        /// </summary>
        public bool OKCanExecute()
        {
            return AllPropertiesValid;
        }

        /// <summary>
        /// Cancels with the same close message as OK, without building a report.
        /// </summary>
        private void AbbruchExecute()
        {
            Messenger.Send(new CloseWIAuswMitarbeiterstammblattViewMessage(MessageEnumCloseAction.CloseAndOpenNextWI));
        }

        #endregion Commands

        #region Methods

        /// <summary>
        /// Loads departments and groups, then resets every choice to its default for the call type.
        /// A failure is logged and leaves the defaults after it unset.
        /// </summary>
        private void InitData()
        {
            try
            {
                DialogResult = false;
                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
                    ListAbteilung = AMADBLOAbteilung.SelectAll(lContext);
                    ListGruppe = AMADBLOGruppe.SelectAll(lContext);
                }

                SelectedIndexSelektionMitarbeiter = 0;
                Stichtag = DateTime.Today;
                // The range covers the whole calendar year, or the current year when
                // StartKalenderjahr is 0 or negative. For example, 0 gives 1 January to 31
                // December of today's year.
                VonDatum = new DateTime(StartKalenderjahr > 0 ? StartKalenderjahr : DateTime.Today.Year, 1, 1);
                BisDatum = new DateTime(StartKalenderjahr > 0 ? StartKalenderjahr : DateTime.Today.Year, 12, 31);
                AbteilungID = 0;
                GruppeID = 0;
                SelectedIndexQST = 0;
                SelectedIndexSortierung = 0;
                // Clears the report choice; GetListReport runs after this method and fills it
                // again.
                ReportSelectedItem = null;
                ListReports = null;
                // While VisibilityGroupReport is hidden, ReportID 0 passes validation.
                ReportID = 0;
                VisibilityGroupReport = Visibility.Hidden;

                // A single employee needs no selection; the employee list has no detail options.
                VisibilitySelektion = StartAufrufart == AALEnumMitarbeiterstammblattAufrufart.MitarbeiterDetailSingle ? Visibility.Collapsed : Visibility.Visible;
                VisibilityVerarbeitung = StartAufrufart == AALEnumMitarbeiterstammblattAufrufart.Stammdatenliste ? Visibility.Collapsed : Visibility.Visible;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Loads the reports of the given module and type and preselects the default that the tool
        /// returns. A choice is offered only when there is more than one report.
        /// </summary>
        public void GetListReport(int pModulID, int pReportTyp)
        {
            try
            {
                AALStrukAuswahlReport lAuswahl = AORETools.GetListReport(pModulID, pReportTyp);
                ListReports = lAuswahl.ListReport;
                if (lAuswahl.AuswahlReport != null)
                {
                    ReportID = lAuswahl.AuswahlReport.AMAREReportID;
                    // When the default is missing from ListReports, ReportSelectedItem becomes
                    // null and OKExecute falls back to the standard report.
                    ReportSelectedItem = ListReports.FirstOrDefault(w => w.AMAREReportID == ReportID);
                }

                // With one report or none, the choice stays hidden and ReportID is not required.
                // With two or more, ValidationDetail requires a ReportID other than 0 or null.
                VisibilityGroupReport = ListReports != null && ListReports.Count > 1 ? Visibility.Visible : Visibility.Hidden;
            }
            catch (Exception ex)
            {
                // Errors are logged, and the properties keep whatever was set before the failure.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Returns the error text for one property name, or null. Only the dates and ReportID have
        /// rules.
        /// </summary>
        public string ValidationDetail(string name)
        {
            // An empty date falls back to today in GetSelektion; only a reversed range of "entry
            // and exit in the year" (4) is refused.
            if (SelectedIndexSelektionMitarbeiter == 4 && (name == VonDatumPropertyName || name == BisDatumPropertyName) && BisDatum < VonDatum)
            {
                // The lifted comparison is false when either date is null, so only two set dates
                // in reverse order reach this return.
                return AOResource.VAL_AustrittBisDatumGroesserVonDatum;
            }

            // A report is required only while the choice is visible. ReportID 0 or null then
            // returns VAL_Report_Muss.
            if (name == ReportIDPropertyName && VisibilityGroupReport == Visibility.Visible && (ReportID == null || ReportID == 0))
            {
                return AOResource.VAL_Report_Muss;
            }

            return null;
        }

        /// <summary>
        /// There is no object-level error; only the per-property indexer reports errors.
        /// </summary>
        public string Error => null;

        /// <summary>
        /// Each read validates one name and stores the result in ValidProperties, adding names such
        /// as Stichtag that were not preset. It then recomputes AllPropertiesValid over every entry
        /// and refreshes OKCommand.
        /// </summary>
        public string this[string name]
        {
            get
            {
                string result = ValidationDetail(name);
                ValidProperties[name] = string.IsNullOrEmpty(result);
                AllPropertiesValid = ValidProperties.Values.All(a => a);
                OKCommand.NotifyCanExecuteChanged();
                return result;
            }
        }

        /// <summary>
        /// Removes this view model's registrations on Messenger, then deactivates the recipient.
        /// </summary>
        public void AOCleanup()
        {
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }

        #endregion Methods
    }
}
