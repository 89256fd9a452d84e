/*
 * Runs a dialog where the user picks a report layout and two detail options, then shows the
 * resulting report in a print preview. LoadedCommand resets the state, loads the layout list for
 * module 60 and report type 6102, sets the title and asks the view to move focus. WPF bindings
 * validate through the IDataErrorInfo indexer, which updates ValidProperties and
 * AllPropertiesValid and so enables or disables OKCommand. OK and Abbruch both close the view
 * through a messenger message, and AOCleanup resets the data and drops the messenger
 * registrations.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report;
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
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Implements IDataErrorInfo so that bindings validate ReportID, and IAOCleanup so that the
    /// host can reset the instance and unregister it from the messenger.
    /// </summary>
    public class WIAuswMitarbeiterstammblattLeerViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        // allgemeine Variablen
        #region allgemeine Variablen
        private string MErrorElement = string.Empty;
        private string MErrorText = string.Empty;
        /// <summary>
        /// Maps each validated property name to whether its last validation returned no error;
        /// AllPropertiesValid is true only when every entry is true.
        /// </summary>
        private Dictionary<string, bool> ValidProperties;
        #endregion allgemeine Variablen

        // Relaycommand
        #region Relaycommand
        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }
        public RelayCommand OKCommand { get; private set; }
        #endregion Relaycommand

        // Variablendeklaration
        #region Variablendeklaration
        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
        /// <summary>
        /// Like every property below, the setter returns early when the new value equals the old
        /// one, so PropertyChanged is raised only on a real change.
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
                if (_startOwnerWindow == value)
                {
                    return;
                }
                _startOwnerWindow = value;
                OnPropertyChanged(StartOwnerWindowPropertyName);
            }
        }

        public const string ListReportsPropertyName = "ListReports";
        /// <summary>
        /// Filled by GetListReport; its entry count decides whether the report selection group is
        /// shown.
        /// </summary>
        private List<AMAMOLOReport> _listReports = new();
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
        /// <summary>
        /// Null or 0 fails validation, but only while VisibilityGroupReport is Visible.
        /// </summary>
        private int? _reportID;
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
        /// <summary>
        /// Decides which layout OKExecute uses: null or an entry with AMAREReportID -1 both lead to
        /// standard report 6102.
        /// </summary>
        private AMAMOLOReport _reportSelectedItem;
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
        private Visibility _visibilityGroupReport;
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
                // ReportID's validation depends on this visibility, so raising ReportID here makes
                // the binding query the indexer again. For example, when the group becomes Visible
                // while ReportID is null, the "report required" error appears and OK is disabled.
                OnPropertyChanged(ReportIDPropertyName);
            }
        }

        public const string DialogResultPropertyName = "DialogResult";
        private bool _dialogResult = false;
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
        /// <summary>
        /// InitData and AbbruchExecute set this to null, so after loading it no longer holds the
        /// initial empty collection.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<Mehrsprachigkeit> _result = new();
        public System.Collections.ObjectModel.ObservableCollection<Mehrsprachigkeit> Result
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
        private UserControl _aktuellerContent = new();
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
        /// <summary>
        /// SetNurAnzeigen sets this pair to opposite values (false and true).
        /// </summary>
        private bool _nurAnzeigen;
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

        public const string TitelPropertyName = "Titel";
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

        public const string FontFamilyPropertyName = "FontFamily";
        /// <summary>
        /// Read from the user configuration at construction and read again in OnLoaded.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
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
        /// <summary>
        /// Starts at 1 (no zoom) until OnLoaded copies the global zoom value.
        /// </summary>
        private double _zoomValue = (double)1;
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
        /// <summary>
        /// Changed only through SetOpacity, which converts a percentage.
        /// </summary>
        private double _opacity = (double)1;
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

        public const string DetailQuellensteuerPropertyName = "DetailQuellensteuer";
        /// <summary>
        /// Reset to false by InitData; on OK it is copied into the selection struct and from there
        /// into the report parameter "parameterInklQuellensteuer".
        /// </summary>
        private bool _detailQuellensteuer;
        public bool DetailQuellensteuer
        {
            get
            {
                return _detailQuellensteuer;
            }
            set
            {
                if (_detailQuellensteuer == value)
                {
                    return;
                }
                _detailQuellensteuer = value;
                OnPropertyChanged(DetailQuellensteuerPropertyName);
            }
        }

        public const string DetailLohnangabenPropertyName = "DetailLohnangaben";
        /// <summary>
        /// Same path as DetailQuellensteuer, but it ends in the parameter
        /// "parameterInklLohnangaben".
        /// </summary>
        private bool _detailLohnangaben;
        public bool DetailLohnangaben
        {
            get
            {
                return _detailLohnangaben;
            }
            set
            {
                if (_detailLohnangaben == value)
                {
                    return;
                }
                _detailLohnangaben = value;
                OnPropertyChanged(DetailLohnangabenPropertyName);
            }
        }

        public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
        /// <summary>
        /// Starts false, so OK stays disabled until a binding has validated ReportID through the
        /// indexer.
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
                {
                    return;
                }
                _allPropertiesValid = value;
                OnPropertyChanged(AllPropertiesValidPropertyName);
            }
        }

        public const string NullTextPropertyName = "NullText";
        private string _nullText = AOResource.TXT_Pflichtfeld;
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
        #endregion Variablendeklaration

        #region Konstruktoren
        /// <summary>
        /// The commands must exist and ValidProperties must be filled before any binding calls the
        /// indexer, which writes to the dictionary and calls OKCommand.NotifyCanExecuteChanged.
        /// </summary>
        public WIAuswMitarbeiterstammblattLeerViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
            // OKCanExecute gates OK on AllPropertiesValid.
            OKCommand = new RelayCommand(OKExecute, OKCanExecute);
            AbbruchCommand = new RelayCommand(AbbruchExecute);

            ValidProperties = new Dictionary<string, bool>();
            InitValidateDictonary();
        }
        #endregion Konstruktoren

        #region Funktionen
        /// <summary>
        /// The order matters: InitData clears ReportID, and only after that does GetListReport set
        /// it from the preselected layout. Swapping the two calls would wipe out the preselection.
        /// </summary>
        private void OnLoaded()
        {
            EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;

            InitData();

            using (AOMandantLohnContextCore oDb = new(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // Module 60 and report type 6102 select the layouts offered; OKExecute uses the
                // same 6102 as its standard report.
                GetListReport(60, 6102);
                SetNurAnzeigen();
                SetTitel();
                // SetFocus comes last because it also resets the wait cursor.
                SetFocus();
            }
        }

        /// <summary>
        /// Never cancels the close, so the window can always close.
        /// </summary>
        private void OnClose(CancelEventArgs e)
        {
            e.Cancel = false;
        }

        /// <summary>
        /// Builds the selection, closes the dialog, resolves the layout, fills the parameters and
        /// data source, and opens the preview. Any exception is logged, and the finally block
        /// always resets the cursor.
        /// </summary>
        private void OKExecute()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();

                // The mandant ID and calendar year come from global state; the two flags come from
                // the dialog. The same struct supplies both the report parameters and the data.
                AALStrukRepSelektionMitarbeiterstammblattLeer strukRepSelektion = new()
                {
                    MandantID = AALGlobal.GLAktuelleMandantenID,
                    Kalenderjahr = AALGlobal.GLLOKalenderJahr,
                    InklusivDetailQST = DetailQuellensteuer,
                    InklusivDetailLohn = DetailLohnangaben
                };

                // The close message is sent before the layout is resolved, so the dialog is
                // already closing when a preview or an error box appears.
                Messenger.Send(new CloseWIAuswMitarbeiterstammblattLeerViewMessage(MessageEnumCloseAction.ok));

                // sucht ausgewählten Report (separat)
                XtraReport report = null;
                if (ReportSelectedItem != null)
                {
                    // -1 marks the entry that stands for the standard layout and is not a stored
                    // report record.
                    if (ReportSelectedItem.AMAREReportID == -1)
                    {
                        report = AORETool.GetStandardReport(6102);
                    }
                    else
                    {
                        AMAMOLOReport search = new() { AMAREReportID = ReportSelectedItem.AMAREReportID };
                        AALStrukSelectReport result = new();
                        // The context lives only for this lookup, and the connection is checked
                        // before the select.
                        using (AOMandantLohnContextCore oDb = new(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(oDb);
                            result = AMADBLOReport.SelectOne_NEU(oDb, search);
                        }
                        // On success the layout comes from the stored record, if the record has
                        // one. If no report was found, report stays null and no preview opens.
                        if (result.StrukError.Error == false)
                        {
                            if (result != null && result.Report != null)
                            {
                                report = result.Report.Report;
                            }
                        }
                        else
                        {
                            // The cursor is reset before the error box, so the box does not show a
                            // wait cursor. report stays null, so nothing is previewed.
                            AALGlobal.SetMouseCursorToNull();
                            string message = result.StrukError.Message;
                            _ = WinUIMessageBox.Show((FrameworkElement)Application.Current.MainWindow, message, AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                }
                else
                {
                    // zur Sicherheit: im Falle, dass kein Report vorhanden ist oder ausgewählt wurde..
                    report = AORETool.GetStandardReport(6102);
                }

                // Report anzeigen
                if (report != null)
                {
                    // Parameter setzen
                    if (report.Parameters != null)
                    {
                        // Only the two named parameters are set and hidden, so the preview does
                        // not prompt for them. Layouts without these parameters are left as they
                        // are.
                        if (report.Parameters.Count > 0)
                        {
                            foreach (DevExpress.XtraReports.Parameters.Parameter p in report.Parameters)
                            {
                                if (p.Name.Equals("parameterInklQuellensteuer")) { report.Parameters["parameterInklQuellensteuer"].Value = strukRepSelektion.InklusivDetailQST; report.Parameters["parameterInklQuellensteuer"].Visible = false; }
                                if (p.Name.Equals("parameterInklLohnangaben")) { report.Parameters["parameterInklLohnangaben"].Value = strukRepSelektion.InklusivDetailLohn; report.Parameters["parameterInklLohnangaben"].Visible = false; }
                            }
                        }
                    }
                    // The data is loaded with the same selection whose flags went into the
                    // parameters.
                    report.DataSource = GalneLor.Report.Lohn.Auswertungen.Mitarbeiter.MitarbeiterstammblattLeer.GetDatenMitarbeiterstammblattLeer(strukRepSelektion);
                    AORETool.ShowRibbonPrintPreview(report, null);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Re-evaluated whenever the indexer calls OKCommand.NotifyCanExecuteChanged.
        /// </summary>
        public bool OKCanExecute()
        {
            bool result;
            result = AllPropertiesValid;
            return result;
        }

        /// <summary>
        /// Clears Result and closes the dialog without building a report.
        /// </summary>
        private void AbbruchExecute()
        {
            Result = null;
            Messenger.Send(new CloseWIAuswMitarbeiterstammblattLeerViewMessage(MessageEnumCloseAction.ok));
        }

        // Initialisierung
        private void InitData()
        {
            // Shared by OnLoaded and AOCleanup; it brings selection, result and both detail flags
            // back to their defaults.
            try
            {
                ReportID = null;
                DialogResult = false;
                Result = null;

                //Lohnangaben und Quellensteuer-Berechnungen im Mitarbeiter-Stammblatt darstellen (Vorgabe: false)
                DetailQuellensteuer = false;
                DetailLohnangaben = false;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }

        // Setzen des Focus
        private void SetFocus()
        {
            AALGlobal.SetMouseCursorToNull();
            // Sent through the shared WeakReferenceMessenger, naming the control that should get
            // focus.
            WeakReferenceMessenger.Default.Send(new SetFocusEelementWIAuswMitarbeiterstammblattLeerViewMessage("checkEditDetailQuellensteuer"));
        }

        // Sichtbarkeit Controls 
        private void SetNurAnzeigen()
        {
            // The dialog is always editable here: NurAnzeigen is false and its inverse is true.
            NurAnzeigen = false;
            NurAnzeigenInvers = true;
        }

        // Sichtbarkeit Titel und Text
        private void SetTitel()
        {
            try
            {
                // Text stays empty; only the title comes from resources.
                Titel = AOResource.TXT_Leeres_Personalstammblatt;
                Text = string.Empty;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }

        private void SetOpacity(int pOpacityInProzent)
        {
            // Converts a percentage into the double that Opacity expects, using the global helper.
            Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }

        /// <summary>
        /// Liste Reports
        /// Auswahlreport
        /// </summary>
        /// <param name="pModulID"></param>
        /// <param name="pReportTyp"></param>
        public void GetListReport(int pModulID, int pReportTyp)
        {
            // Loads the list and the preselected layout. ReportSelectedItem is the list entry with
            // the same ID, or null when no entry matches.
            try
            {
                AALStrukAuswahlReport strukAuswahlReport = AORETools.GetListReport(pModulID, pReportTyp);
                ListReports = strukAuswahlReport.ListReport;

                if (strukAuswahlReport.AuswahlReport != null)
                {
                    ReportID = strukAuswahlReport.AuswahlReport.AMAREReportID;
                    ReportSelectedItem = ListReports.Where(w => w.AMAREReportID == ReportID).FirstOrDefault();
                }

                // Sichtbarkeit, wenn mehr als ein Reporteintrag gefunden wurde
                if (ListReports != null && ListReports.Count > 1)
                {
                    VisibilityGroupReport = Visibility.Visible;
                }
                else
                {
                    VisibilityGroupReport = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, and the list and visibility keep whatever values had
                // been assigned before the failure.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }

        /// <summary>
        /// Clears the error fields and always returns true.
        /// </summary>
        private bool IsValidateOK()
        {
            bool result = true;

            string errorText = string.Empty;
            MErrorElement = string.Empty;
            MErrorText = string.Empty;

            return result;
        }

        /// <summary>
        /// ReportID starts as invalid, so AllPropertiesValid cannot become true before ReportID has
        /// been validated.
        /// </summary>
        private void InitValidateDictonary()
        {
            // Liste
            ValidProperties.Clear();
            ValidProperties.Add(ReportIDPropertyName, false);
        }

        /// <summary>
        /// Stops at the first invalid entry. If the dictionary were empty, the result would be
        /// true.
        /// </summary>
        private void ValidateProperties()
        {
            foreach (KeyValuePair<string, bool> propertyValid in ValidProperties)
            {
                if (!propertyValid.Value)
                {
                    AllPropertiesValid = false;
                    return;
                }
            }
            AllPropertiesValid = true;
        }

        /// <summary>
        /// Returns an error message or null; ReportID is the only property with a rule. Example:
        /// with the group Visible and ReportID 0, it returns VAL_Report_Muss; with the group
        /// Collapsed, it returns null.
        /// </summary>
        public string ValidationDetail(string name)
        {
            string result = null;

            // ReportID
            // kann nur bearbeitet werden wenn verwendet (Anzeigsteuerung)
            if (name == ReportIDPropertyName)
            {
                if (VisibilityGroupReport == Visibility.Visible)
                {
                    if (ReportID == null || ReportID == 0)
                    {
                        result = AOResource.VAL_Report_Muss;
                        return result;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Null means there is never an object-level error, only per-property ones.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Called by WPF for each validated binding. It stores the outcome for the given name
        /// (adding a new key if needed), recomputes AllPropertiesValid, and refreshes OK's enabled
        /// state. Any name without a rule is stored as true.
        /// </summary>
        public string this[string name]
        {
            get
            {
                string result = null;

                result = ValidationDetail(name);

                ValidProperties[name] = string.IsNullOrEmpty(result) ? true : false;
                ValidateProperties();

                OKCommand.NotifyCanExecuteChanged();
                return result;
            }
        }

        /// <summary>
        /// Resets the data first, then removes every messenger registration of this instance and
        /// calls OnDeactivated.
        /// </summary>
        public void AOCleanup()
        {
            InitData();

            this.Messenger.UnregisterAll(this);
            this.OnDeactivated();
        }
        #endregion Funktionen
    }
}
