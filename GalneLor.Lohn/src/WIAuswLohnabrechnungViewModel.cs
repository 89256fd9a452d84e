/*
 * Backs a dialog that prints payroll statements, acting as a WPF view model that exposes bindable
 * properties and commands through CommunityToolkit.Mvvm. When the view loads, OnLoaded resets
 * state, restores the sort order saved for the user and tenant, fills the report list for report
 * type 6010 and asks the view to focus the OK button. OKExecute then resolves the DevExpress
 * report, attaches the payroll data built from StartLohndatenKopf and the chosen sort order,
 * closes the dialog by message and opens the print preview. IDataErrorInfo validation of ReportID
 * feeds a flag dictionary that decides whether OK can execute.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

using DevExpress.Xpf.WindowsUI;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;

using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Datenbank;
using GalneLor.Utilities;
using AOMessage = GalneLor.Utilities.AOMessage;
using GalneLor.Report;
using GalneLor.Report.Lohn.Auswertungen.Lohnabrechnung;
using GalneLor.Lohn;

#nullable disable
namespace GalneLor.Lohn
{
    public class WIAuswLohnabrechnungViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        private string MErrorElement = string.Empty;
        private string MErrorText = string.Empty;
        /// <summary>
        /// Holds one valid flag per validated property name; AllPropertiesValid is true only when
        /// every entry is true, so OK stays disabled until each entry has passed validation.
        /// </summary>
        private Dictionary<string, bool> ValidProperties = null;

        /// <summary>
        /// Commands are created before the validation dictionary is filled, and OKCommand takes
        /// OKCanExecute, so its enabled state follows AllPropertiesValid.
        /// </summary>
        public WIAuswLohnabrechnungViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
            OKCommand = new RelayCommand(OKExecute, OKCanExecute);
            AbbruchCommand = new RelayCommand(AbbruchExecute);
            ValidProperties = new Dictionary<string, bool>();
            // Seeds ReportID as invalid, which keeps OK disabled until the binding first asks the
            // indexer about ReportID and it passes.
            InitValidateDictonary();
        }

        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }
        public RelayCommand OKCommand { get; private set; }

        public const string StartLohndatenKopfPropertyName = "StartLohndatenKopf";
        /// <summary>
        /// Payroll header that OKExecute passes to the data builder and, for single-selection
        /// calls, uses to query the employee rows.
        /// </summary>
        AMAMOLOLohndatenKopf _startLohndatenkopf = new AMAMOLOLohndatenKopf();
        public AMAMOLOLohndatenKopf StartLohndatenKopf
        {
            get
            {
                return _startLohndatenkopf;
            }
            set
            {
                if (_startLohndatenkopf == value)
                {
                    return;
                }
                _startLohndatenkopf = value;
                OnPropertyChanged(StartLohndatenKopfPropertyName);
            }
        }

        public const string StartAufrufAusPropertyName = "StartAufrufAus";
        /// <summary>
        /// Decides in OKExecute whether an explicit employee list is loaded: only
        /// AufrufWindowAuswahlEinzel loads one; any other value leaves the list null.
        /// </summary>
        AMAMOEnumAufrufLohndatenMitarbeiterDetail _startAufrufAus;
        public AMAMOEnumAufrufLohndatenMitarbeiterDetail StartAufrufAus
        {
            get
            {
                return _startAufrufAus;
            }
            set
            {
                if (_startAufrufAus == value)
                {
                    return;
                }
                _startAufrufAus = value;
                OnPropertyChanged(StartAufrufAusPropertyName);
            }
        }

        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
        Window _startOwnerWindow = new Window();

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

        public const string DialogResultPropertyName = "DialogResult";
        bool _dialogResult;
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

        public const string ResultPropertyName = "Result";
        ObservableCollection<Mehrsprachigkeit> _result = new ObservableCollection<Mehrsprachigkeit>();
        /// <summary>
        /// Backing field for SelectedIndexSortierung; index 1 is chosen when the tenant's standard
        /// sort order is PersonalNr, otherwise 0 is used.
        /// </summary>
        private int _selectedIndexSortierung;

        public ObservableCollection<Mehrsprachigkeit> Result
        {
            get
            {
                return _result;
            }
            set
            {
                if (_result == value)
                {
                    return;
                }
                _result = value;
                OnPropertyChanged(ResultPropertyName);
            }
        }

        public const string AktuellerContentPropertyName = "AktuellerContent";
        UserControl _aktuellerContent = new UserControl();

        public UserControl AktuellerContent
        {
            get
            {
                return _aktuellerContent;
            }
            set
            {
                if (_aktuellerContent == value)
                {
                    return;
                }
                _aktuellerContent = value;
                OnPropertyChanged(AktuellerContentPropertyName);
            }
        }

        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        bool _nurAnzeigen;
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
        bool _nurAnzeigenInvers;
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

        public const string TitelPropertyName = "Titel";
        string _titel = string.Empty;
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

        public const string TextPropertyName = "Text";
        string _text = string.Empty;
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

        public const string FontFamilyPropertyName = "FontFamily";
        /// <summary>
        /// Starts with the user's configured font; OnLoaded reads the same setting again when the
        /// view loads.
        /// </summary>
        string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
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

        public const string ZoomValuePropertyName = "ZoomValue";
        double _zoomValue = 1.0;
        public double ZoomValue
        {
            get
            {
                return _zoomValue;
            }
            set
            {
                if (_zoomValue == value)
                {
                    return;
                }
                _zoomValue = value;
                OnPropertyChanged(ZoomValuePropertyName);
            }
        }

        public const string OpacityPropertyName = "Opacity";
        double _opacity = 1.0;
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

        public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";
        /// <summary>
        /// Starts with the user's setting for using Enter as Tab; OnLoaded reads it again on load.
        /// </summary>
        bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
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

        public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
        bool _allPropertiesValid;

        public bool AllPropertiesValid
        {
            get
            {
                return _allPropertiesValid;
            }
            set
            {
                if (_allPropertiesValid == value)
                {
                    return;
                }
                _allPropertiesValid = value;
                OnPropertyChanged(AllPropertiesValidPropertyName);
            }
        }

        public const string NullTextPropertyName = "NullText";
        /// <summary>
        /// Resource text for a required field.
        /// </summary>
        string _nullText = GalneLor.Resources.Resources.AOResource.TXT_Pflichtfeld;
        public string NullText
        {
            get
            {
                return _nullText;
            }
            set
            {
                if (_nullText == value)
                {
                    return;
                }
                _nullText = value;
                OnPropertyChanged(NullTextPropertyName);
            }
        }

        public const string SelectedIndexSortierungPropertyName = "SelectedIndexSortierung";
        /// <summary>
        /// Index of the chosen sort order; OKExecute stores it in the user-tenant configuration and
        /// hands it to the data builder as SortierungLohnabrechnungDruck.
        /// </summary>
        public int SelectedIndexSortierung
        {
            get
            {
                return _selectedIndexSortierung;
            }
            set
            {
                if (_selectedIndexSortierung == value)
                {
                    return;
                }
                _selectedIndexSortierung = value;
                OnPropertyChanged(SelectedIndexSortierungPropertyName);
            }
        }

        #region Eigene Eigenschaften

        public const string ListReportsPropertyName = "ListReports";
        List<AMAMOLOReport> _listReports = new List<AMAMOLOReport>();
        /// <summary>
        /// Reports offered for selection, filled by GetListReport; InitData sets it to null before
        /// each load.
        /// </summary>
        public List<AMAMOLOReport> ListReports
        {
            get
            {
                return _listReports;
            }
            set
            {
                if (_listReports == value)
                {
                    return;
                }
                _listReports = value;
                OnPropertyChanged(ListReportsPropertyName);
            }
        }

        public const string ReportIDPropertyName = "ReportID";
        int? _reportID = null;
        /// <summary>
        /// Id of the preselected report; validation treats null and 0 as no selection while the
        /// report group is visible.
        /// </summary>
        public int? ReportID
        {
            get
            {
                return _reportID;
            }
            set
            {
                if (_reportID == value)
                {
                    return;
                }
                _reportID = value;
                OnPropertyChanged(ReportIDPropertyName);
            }
        }

        public const string ReportSelectedItemPropertyName = "ReportSelectedItem";
        AMAMOLOReport _reportSelectedItem;
        /// <summary>
        /// Report chosen in the view; OKExecute uses the standard report when it is null or its id
        /// is -1, and otherwise loads the report by id from the database.
        /// </summary>
        public AMAMOLOReport ReportSelectedItem
        {
            get
            {
                return _reportSelectedItem;
            }
            set
            {
                if (_reportSelectedItem == value)
                {
                    return;
                }
                _reportSelectedItem = value;
                OnPropertyChanged(ReportSelectedItemPropertyName);
            }
        }

        public const string VisibilityGroupReportPropertyName = "VisibilityGroupReport";
        Visibility _visibilityGroupReport;

        /// <summary>
        /// Shown only when more than one report is available; ReportID must be valid only while
        /// this is Visible.
        /// </summary>
        public Visibility VisibilityGroupReport
        {
            get
            {
                return _visibilityGroupReport;
            }
            set
            {
                if (_visibilityGroupReport == value)
                {
                    return;
                }
                _visibilityGroupReport = value;
                OnPropertyChanged(VisibilityGroupReportPropertyName);
                // Also raises ReportID so bindings query the indexer again, because the
                // required-field rule for ReportID depends on this visibility.
                OnPropertyChanged(ReportIDPropertyName);
            }
        }
        #endregion

        private void OnLoaded()
        {
            EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;

            // InitData runs before the report list is loaded, so the nulls and zeros it sets are
            // replaced by GetListReport; ReportID stays 0 if no preselected report comes back.
            InitData();

            SelectedIndexSortierung = 0;

            // Feld merken
            if (AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.LohnabrechnungSortierung != null)
            {
                // A stored sort choice wins; the tenant default below applies only when nothing
                // has been saved yet.
                SelectedIndexSortierung = (int)AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.LohnabrechnungSortierung;
            }
            else
            {
                SelectedIndexSortierung = 0;
                // Example: no stored value and the tenant standard is PersonalNr, so the index
                // becomes 1 and is saved; a missing tenant, a null standard or NichtDefiniert
                // keeps index 0.
                if (AALGlobal.GLMandantLohn != null && AALGlobal.GLMandantLohn.AMAMLStandardSortierung != null && AALGlobal.GLMandantLohn.AMAMLStandardSortierung != (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.NichtDefiniert)
                {
                    if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.PersonalNr) // LohnartAbrechnung
                    {
                        SelectedIndexSortierung = 1;
                    }
                }
                // Saves the derived default so later loads take the stored branch above.
                AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.LohnabrechnungSortierung = SelectedIndexSortierung;
            }

            // Module id 60 and report type 6010 select the payroll statement reports; this also
            // sets VisibilityGroupReport, which drives ReportID validation.
            this.GetListReport(60, 6010);  // Report-Typ Lohnabrechnung (6010)
            
            SetNurAnzeigen();

            SetTitel();
            // Resets the wait cursor and sends a message naming "buttonOK" for the view to focus.
            SetFocus();
        }

        private void OnClose(CancelEventArgs e)
        {
            // The view model never blocks closing the window.
            e.Cancel = false;
        }

        public bool OKCanExecute()
        {
            return AllPropertiesValid;
        }

        /// <summary>
        /// Clears Result and sends the close message with the cancel action; nothing is printed.
        /// </summary>
        void AbbruchExecute()
        {
            Result = null;
            this.Messenger.Send(new AOMessage.CloseWIAuswLohnabrechnungViewMessage(AOMessage.MessageEnumCloseAction.cancel));
        }

        /// <summary>
        /// Opens the selected payroll report in the print preview. It resolves the report, loads
        /// employee rows when needed, fills one known report parameter, builds the data source and
        /// closes the dialog before showing the preview. Exceptions are logged with their base
        /// exception, and the finally block always resets the cursor, including on the early return
        /// after a load error.
        /// </summary>
        void OKExecute()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();
                XtraReport rep = null;
                AALStrukSelectReport AuswahlReport = new AALStrukSelectReport();

                // Bei ReportID = -1 Standard-Report nehmen
                if (ReportSelectedItem != null)
                {
                    if (ReportSelectedItem.AMAREReportID == -1)  // Standard benutzen
                    {
                        // An id of -1 marks the built-in standard report for type 6010 instead of
                        // a stored one.
                        rep = AORETool.GetStandardReport(6010);
                    }
                    else
                    {
                        using (AOMandantLohnContextCore dbLo = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            // The connection is opened explicitly before the lookup; the context
                            // is disposed when the using block ends.
                            AOMandantLohnContextCore.CheckDbConnectionOpen(dbLo);
                            AuswahlReport = AMADBLOReport.SelectOne_NEU(dbLo, new AMAMOLOReport { AMAREReportID = ReportSelectedItem.AMAREReportID });
                            // A load error is shown in a message box and the method returns
                            // without printing; if the load succeeds but holds no report, rep
                            // stays null and nothing is shown.
                            if (AuswahlReport.StrukError.Error == false)
                            {
                                if (AuswahlReport != null && AuswahlReport.Report != null)
                                {
                                    rep = AuswahlReport.Report.Report;
                                }
                            }
                            else
                            {
                                // Cursor is reset before the modal message box so it is not shown
                                // as busy while the error is displayed.
                                AALGlobal.SetMouseCursorToNull();

                                string meldung = AuswahlReport.StrukError.Message;
                                DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, meldung, GalneLor.Resources.Resources.AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
                                return;
                            }
                        }
                    }
                }
                else  // kein Report ausgewählt (passiert bei Datenbank-Problemen)
                {
                    // Fallback to the standard report so printing still works when no selection
                    // exists.
                    rep = AORETool.GetStandardReport(6010);
                }

                if (rep != null)
                {
                    List<AMAMOLOLohndatenMitarbeiter> lohnmalist = null;

                    // Nur nicht bearbeitete
                    if (StartAufrufAus == AMAMOEnumAufrufLohndatenMitarbeiterDetail.AufrufWindowAuswahlEinzel)
                    {
                        using (AOMandantLohnContextCore dbLo = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(dbLo);
                            lohnmalist = new List<AMAMOLOLohndatenMitarbeiter>(AMADBLOLohndatenMitarbeiter.SelectAllNurTmpHinzugefuegt(dbLo, StartLohndatenKopf));
                        }
                    }

                    // Remembers the sort order actually used for printing so it is restored the
                    // next time the dialog loads.
                    AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.LohnabrechnungSortierung = SelectedIndexSortierung;
                    if (rep.Parameters != null && rep.Parameters.Count > 0)
                    {
                        foreach (Parameter rp in rep.Parameters)
                        {
                            // Only the PositionierungZusatztextZuLohnart parameter is filled: from
                            // the tenant setting when a tenant is loaded, otherwise with 1.
                            if (rp.Name.Equals("PositionierungZusatztextZuLohnart"))
                            {
                                if (AALGlobal.GLMandantLohn != null)
                                {
                                    rep.Parameters["PositionierungZusatztextZuLohnart"].Value = AALGlobal.GLMandantLohn.AMAMLTextZuLohnabrechungsZeile;
                                }
                                else
                                {
                                    rep.Parameters["PositionierungZusatztextZuLohnart"].Value = 1;
                                }
                                // Turning off RequestParameters stops the DevExpress preview from
                                // prompting for parameters; this happens only when that parameter
                                // exists.
                                rep.RequestParameters = false;
                            }
                        }
                    }

                    AALStrukAufrufDatenLohnabrechnung strukaufruf = new AALStrukAufrufDatenLohnabrechnung();
                    strukaufruf.LohndatenKopf = StartLohndatenKopf;
                    strukaufruf.ListLohndatenMitarbeiter = lohnmalist;
                    // No single employee is set; the rows come from the header and the optional
                    // list.
                    strukaufruf.Mitarbeiter = null;
                    strukaufruf.SortierungLohnabrechnungDruck = SelectedIndexSortierung;
                    rep.DataSource = Lohnabrechnung.GetDatenLohnabrechnung(strukaufruf);
                    // The dialog is closed by message before the preview opens, so the preview is
                    // not shown on top of this dialog.
                    this.Messenger.Send(new AOMessage.CloseWIAuswLohnabrechnungViewMessage(AOMessage.MessageEnumCloseAction.cancel));
                    AORETool.ShowRibbonPrintPreview(rep);
                }
            }
            catch (Exception Excp)
            {
                AALGlobalLog.Write(TraceLevel.Error, Excp.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Resets dialog state to empty before a load and during cleanup; failures are logged
        /// rather than thrown.
        /// </summary>
        private void InitData()
        {
            try
            {
                // Werte setzen
                DialogResult = false;
                Result = null;
                ReportSelectedItem = null;
                ListReports = null;
                // Sets 0 rather than null; both count as no report for validation.
                ReportID = 0;
                SelectedIndexSortierung = 0;
            }
            catch (Exception Excp)
            {
                AALGlobalLog.Write(TraceLevel.Error, Excp.GetBaseException().ToString());
            }
        }

        private void SetFocus()
        {
            AALGlobal.SetMouseCursorToNull();
            // Goes through WeakReferenceMessenger.Default directly rather than the recipient's
            // Messenger property.
            WeakReferenceMessenger.Default.Send(new AOMessage.SetFocusEelementWIAuswLohnabrechnungViewMessage("buttonOK"));
        }

        /// <summary>
        /// Nur Anzeigen für die Registerkarten setzen
        /// </summary>
        private void SetNurAnzeigen()
        {
            // The view is always editable here; NurAnzeigenInvers is kept as the negation of
            // NurAnzeigen for bindings that need the opposite value.
            this.NurAnzeigen = false;
            this.NurAnzeigenInvers = true;
        }

        private void SetTitel()
        {
            try
            {
                Titel = GalneLor.Resources.Resources.AOResource.TXT_Lohnabrechnungen_drucken;
            }
            catch (Exception Excp)
            {
                AALGlobalLog.Write(TraceLevel.Error, Excp.GetBaseException().ToString());
            }
        }

        private void SetOpacity(int pOpacityInProzent)
        {
            // Converts a percentage to the double that Opacity expects.
            this.Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }

        /// <summary>
        /// Loads the reports for a module and report type. ListReports is replaced whether or not a
        /// preselection exists; ReportID and ReportSelectedItem are set only when a preselected
        /// report is returned, and the item is looked up in the list by id, giving null if absent.
        /// With zero or one report the selection group is collapsed, so ReportID is not required.
        /// Errors are logged and leave earlier state as it was.
        /// </summary>
        public void GetListReport(int pModulID, int pReportTyp)
        {
            try
            {
                AALStrukAuswahlReport erg = AORETools.GetListReport(pModulID, pReportTyp);
                this.ListReports = erg.ListReport;
                if (erg.AuswahlReport != null)
                {
                    this.ReportID = erg.AuswahlReport.AMAREReportID;
                    this.ReportSelectedItem = ListReports.Where(w => w.AMAREReportID == ReportID).FirstOrDefault();
                }
                
                // Example: two reports make the group Visible, so ReportID 0 becomes a validation
                // error; one report collapses it and any id passes.
                if (this.ListReports != null && this.ListReports.Count > 1)
                {
                    this.VisibilityGroupReport = Visibility.Visible;
                }
                else
                {
                    this.VisibilityGroupReport = Visibility.Collapsed;
                }
            }
            catch (Exception Excp)
            {
                AALGlobalLog.Write(TraceLevel.Error, Excp.GetBaseException().ToString());
            }
        }

        private bool IsValidateOK()
        {
            bool isValid = true;
            MErrorText = string.Empty;
            MErrorElement = string.Empty;
            return isValid;
        }

        /// <summary>
        /// ReportID is the only property registered up front; other names enter the dictionary when
        /// the indexer first sees them.
        /// </summary>
        private void InitValidateDictonary()
        {
            ValidProperties.Clear();
            ValidProperties.Add(ReportIDPropertyName, false);
        }

        /// <summary>
        /// Any false flag makes the whole form invalid; an empty dictionary would count as valid.
        /// </summary>
        private void ValidateProperties()
        {
            foreach (bool anb in ValidProperties.Values)
            {
                if (anb == false)
                {
                    AllPropertiesValid = false;
                    return;
                }
            }
            AllPropertiesValid = true;
        }

        /// <summary>
        /// Returns the error text for a property, or null when it is valid. Only ReportID has a
        /// rule: it must be neither null nor 0 while the report group is visible; every other name
        /// yields null.
        /// </summary>
        public string ValidationDetail(string name)
        {
            string _error = null;

            if (name == ReportIDPropertyName)
            {
                if (VisibilityGroupReport == Visibility.Visible)
                {
                    if (ReportID == null || ReportID == 0)
                    {
                        _error = GalneLor.Resources.Resources.AOResource.VAL_Report_Muss;
                    }
                }
            }

            return _error;
        }

        #region IDataErrorInfo implementation
        public string Error
        {
            get { return null; }
        }
        /// <summary>
        /// Called by WPF bindings for each validated property. Each call stores the property's
        /// result in ValidProperties, adding the name if new, recomputes AllPropertiesValid and
        /// refreshes OKCommand's can-execute state, so the OK button follows validation without any
        /// extra wiring.
        /// </summary>
        public string this[string name]
        {
            get
            {
                string _error = null;
                _error = ValidationDetail(name);
                ValidProperties[name] = String.IsNullOrEmpty(_error) ? true : false;
                ValidateProperties();
                OKCommand.NotifyCanExecuteChanged();
                return _error;
            }
        }
        #endregion

        #region IAOCleanup
        /// <summary>
        /// Clears state, drops every messenger registration of this instance, then lets
        /// ObservableRecipient run its deactivation.
        /// </summary>
        public void AOCleanup()
        {
            InitData();
            // Alle Messenger-Funktionen der ViewModels wieder freigeben
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }
        #endregion
    }
}
