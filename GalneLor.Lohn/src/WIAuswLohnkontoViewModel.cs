/*
 * View model behind a selection dialog for the Lohnkonto report. The user picks a from/to
 * Abrechnungsperiode of StartKalenderjahr, a Lohnkonti scope with an optional single Mitarbeiter,
 * options, a sort order and a report layout; OK then closes the dialog and opens a print preview.
 * LoadedCommand runs setup in a fixed order: InitData resets every field and loads the periods,
 * GetListReport fills the layout choices, then the title and focus are set. Period and scope
 * setters cascade into GetListMitarbeiter, visibility flags and option resets, and they raise
 * change notifications for related properties so that bound validation runs again. The
 * IDataErrorInfo indexer records each check in ValidProperties and recomputes AllPropertiesValid,
 * which is the only thing that enables OKCommand.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Report.Lohn.Auswertungen.MitarbeiterLohnkonto;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.WindowsUI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Description for WIAuswLohnkontoViewModel.
    /// </summary>
    public class WIAuswLohnkontoViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        #region

        /// <summary>
        /// Cleared together with MErrorText by IsValidateOK; nothing else in the class reads or
        /// writes either field.
        /// </summary>
        private string MErrorElement = string.Empty;
        private string MErrorText = string.Empty;
        /// <summary>
        /// Maps a property name to whether its last IDataErrorInfo check returned no message. The
        /// indexer writes to it by key and can add names beyond the four seeded ones.
        /// ValidateProperties turns the values into AllPropertiesValid.
        /// </summary>
        private Dictionary<String, Boolean> ValidProperties;

        #endregion Variablen

        #region Allgemeine Variabeln

        /// <summary>
        /// The <see cref="StartOwnerWindow" /> property's name.
        /// </summary>
        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";

        /// <summary>
        /// Starts as a fresh Window rather than null, so reading the property before an owner is
        /// assigned never yields null.
        /// </summary>
        private Window _startOwnerWindow = new Window();

        /// <summary>
        /// The <see cref="StartKalenderjahr" /> property's name.
        /// </summary>
        public const string StartKalenderjahrPropertyName = "StartKalenderjahr";

        /// <summary>
        /// Year whose periods InitData loads and whose value OKExecute copies into the selection.
        /// The setter only raises a notification, so set it before LoadedCommand runs; otherwise
        /// the period and employee queries run with 0.
        /// </summary>
        private int _startKalenderjahr = 0;

        /// <summary>
        /// The <see cref="DialogResult" /> property's name.
        /// </summary>
        public const string DialogResultPropertyName = "DialogResult";

        private bool _dialogResult = false;

        /// <summary>
        /// The <see cref="Result" /> property's name.
        /// </summary>
        public const string ResultPropertyName = "Result";

        /// <summary>
        /// Starts as an empty collection, but InitData and AbbruchExecute both set it to null.
        /// After the dialog has loaded, readers therefore see null unless something else assigns
        /// it.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<Mehrsprachigkeit> _result = new System.Collections.ObjectModel.ObservableCollection<Mehrsprachigkeit>();

        /// <summary>
        /// The <see cref="AktuellerContent" /> property's name.
        /// </summary>
        public const string AktuellerContentPropertyName = "AktuellerContent";

        private System.Windows.Controls.UserControl _aktuellerContent = new System.Windows.Controls.UserControl();

        /// <summary>
        /// The <see cref="NurAnzeigen" /> property's name.
        /// </summary>
        public const string NurAnzeigenPropertyName = "NurAnzeigen";

        private bool _nurAnzeigen = false;

        /// <summary>
        /// The <see cref="NurAnzeigenInvers" /> property's name.
        /// </summary>
        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";

        private bool _nurAnzeigenInvers = false;

        /// <summary>
        /// The <see cref="Titel" /> property's name.
        /// </summary>
        public const string TitelPropertyName = "Titel";

        private string _titel = string.Empty;

        /// <summary>
        /// The <see cref="Text" /> property's name.
        /// </summary>
        public const string TextPropertyName = "Text";

        private System.String _text = string.Empty;

        /// <summary>
        /// The <see cref="FontFamily" /> property's name.
        /// </summary>
        public const string FontFamilyPropertyName = "FontFamily";

        /// <summary>
        /// Read from the user configuration when the view model is constructed. OnLoaded reads the
        /// configuration again, so a setting changed between construction and load still takes
        /// effect.
        /// </summary>
        private System.String _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        /// <summary>
        /// The <see cref="ZoomValue" /> property's name.
        /// </summary>
        public const string ZoomValuePropertyName = "ZoomValue";

        /// <summary>
        /// Default of 1.0 holds only until OnLoaded copies AALGlobal.GLAktuellerZoomValue into
        /// ZoomValue.
        /// </summary>
        private double _zoomValue = 1.0;

        /// <summary>
        /// The <see cref="Opacity" /> property's name.
        /// </summary>
        public const string OpacityPropertyName = "Opacity";

        private double _opacity = 1.0;

        /// <summary>
        /// The <see cref="EnterKeyTraversal" /> property's name.
        /// </summary>
        public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";

        /// <summary>
        /// Initial copy of the Enter-as-Tab setting. OnLoaded refreshes it for the same reason as
        /// _fontFamily.
        /// </summary>
        private Boolean _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;

        /// <summary>
        /// The <see cref="AllPropertiesValid" /> property's name.
        /// </summary>
        public const string AllPropertiesValidPropertyName = "AllPropertiesValid";

        /// <summary>
        /// False at start, so OKCommand is disabled until the indexer has run and every entry in
        /// ValidProperties is true.
        /// </summary>
        private bool _allPropertiesValid = false;

        /// <summary>
        /// The <see cref="NullText" /> property's name.
        /// </summary>
        public const string NullTextPropertyName = "NullText";

        /// <summary>
        /// Text from the resource table, exposed through NullText for binding.
        /// </summary>
        private string _nullText = AOResource.TXT_Pflichtfeld;

        #endregion Allgemeine Variabeln

        #region --- Abrechnungsperioden ---

        /// <summary>
        /// The <see cref="ListAbrechnungsPeriode" /> property's name.
        /// </summary>
        public const string ListAbrechnungsPeriodePropertyName = "ListAbrechnungsPeriode";

        /// <summary>
        /// Null until InitData assigns the result of the period query for StartKalenderjahr.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<AMAMOLOAbrechnungsPeriode> _listAbrechnungsPeriode;

        /// <summary>
        /// The <see cref="SelectedAbPeriode" /> property's name.
        /// </summary>
        public const string SelectedAbPeriodePropertyName = "SelectedAbPeriode";

        /// <summary>
        /// The start period object. Its AMAAPPeriodeID goes into PeriodeIDVon and into the
        /// Mitarbeiter query.
        /// </summary>
        private AMAMOLOAbrechnungsPeriode _selectedAbPeriode;

        /// <summary>
        /// The <see cref="AbPeriode" /> property's name.
        /// </summary>
        public const string AbPeriodePropertyName = "AbPeriode";

        /// <summary>
        /// Period number compared with _bisPeriode by ValidationDetail. Together with _bisPeriode
        /// it also decides whether the InklKumulierte option is offered. Both start at 0.
        /// </summary>
        private int _abPeriode = 0;

        /// <summary>
        /// The <see cref="SelectedBisPeriode" /> property's name.
        /// </summary>
        public const string SelectedBisPeriodePropertyName = "SelectedBisPeriode";

        /// <summary>
        /// The end period object. Its AMAAPPeriodeID goes into PeriodeIDBis and into the
        /// Mitarbeiter query.
        /// </summary>
        private AMAMOLOAbrechnungsPeriode _selectedBisPeriode;

        /// <summary>
        /// The <see cref="BisPeriode" /> property's name.
        /// </summary>
        public const string BisPeriodePropertyName = "BisPeriode";

        private int _bisPeriode = 0;

        #endregion --- Abrechnungsperioden ---

        #region --- Lohnkonti ---

        /// <summary>
        /// The <see cref="SelectedIndexLohnkonti" /> property's name.
        /// </summary>
        public const string SelectedIndexLohnkontiPropertyName = "SelectedIndexLohnkonti";

        /// <summary>
        /// Scope index. Only 1 shows the Mitarbeiter selection and makes a Mitarbeiter mandatory.
        /// Both 0 and 1 keep InklFirmentotal available, and any other value hides that option and
        /// forces it to false.
        /// </summary>
        private int _selectedIndexLohnkonti = 0;

        /// <summary>
        /// The <see cref="ListMitarbeiter" /> property's name.
        /// </summary>
        public const string ListMitarbeiterPropertyName = "ListMitarbeiter";

        /// <summary>
        /// Replaced by the result of AMADBLOMitarbeiter.SelectAllMitLohndaten in
        /// GetListMitarbeiter. InitData and InitDataClose set it to null.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<AMAMOLOMitarbeiter> _listMitarbeiter = new System.Collections.ObjectModel.ObservableCollection<AMAMOLOMitarbeiter>();

        /// <summary>
        /// The <see cref="SelectedMitarbeiter" /> property's name.
        /// </summary>
        public const string SelectedMitarbeiterPropertyName = "SelectedMitarbeiter";

        private AMAMOLOMitarbeiter _selectedMitarbeiter;

        /// <summary>
        /// The <see cref="MitarbeiterID" /> property's name.
        /// </summary>
        public const string MitarbeiterIDPropertyName = "MitarbeiterID";

        /// <summary>
        /// 0 means no Mitarbeiter chosen. With scope index 1, ValidationDetail rejects that value.
        /// </summary>
        private int _mitarbeiterID = 0;

        #endregion --- Lohnkonti ---

        #region --- Optionen ---

        /// <summary>
        /// The <see cref="InklKumulierte" /> property's name.
        /// </summary>
        public const string InklKumuliertePropertyName = "InklKumulierte";

        /// <summary>
        /// Can only become true while the period range passes the AbPeriode/BisPeriode rule;
        /// otherwise the setters of those properties force it back to false.
        /// </summary>
        private bool _inklKumulierte = false;

        /// <summary>
        /// The <see cref="InklFirmentotal" /> property's name.
        /// </summary>
        public const string InklFirmentotalPropertyName = "InklFirmentotal";

        /// <summary>
        /// True by default. The SelectedIndexLohnkonti setter forces it to false when the scope
        /// index is neither 0 nor 1.
        /// </summary>
        private bool _inklFirmentotal = true;

        /// <summary>
        /// The <see cref="SelectedIndexSortierung" /> property's name.
        /// </summary>
        public const string SelectedIndexSortierungPropertyName = "SelectedIndexSortierung";

        /// <summary>
        /// Copied unchanged into the Sortierung field of the report selection.
        /// </summary>
        private int _selectedIndexSortierung = 0;

        #endregion --- Optionen ---

        #region --- Drucken ---

        /// <summary>
        /// The <see cref="ListReports" /> property's name.
        /// </summary>
        public const string ListReportsPropertyName = "ListReports";

        /// <summary>
        /// A plain List, so the view only learns about changes when the whole list is reassigned
        /// through the property.
        /// </summary>
        private System.Collections.Generic.List<AMAMOLOReport> _listReports = new System.Collections.Generic.List<AMAMOLOReport>();

        /// <summary>
        /// The <see cref="ReportID" /> property's name.
        /// </summary>
        public const string ReportIDPropertyName = "ReportID";

        /// <summary>
        /// Nullable. ValidationDetail treats null and 0 alike as no report chosen.
        /// </summary>
        private int? _reportID;

        /// <summary>
        /// The <see cref="ReportSelectedItem" /> property's name.
        /// </summary>
        public const string ReportSelectedItemPropertyName = "ReportSelectedItem";

        /// <summary>
        /// The chosen layout. When null, OKExecute uses the standard report; when not null, its
        /// AMAREReportID goes into the selection.
        /// </summary>
        private AMAMOLOReport _reportSelectedItem;

        /// <summary>
        /// The <see cref="VisibilityMitarbeiterAuswahl" /> property's name.
        /// </summary>
        public const string VisibilityMitarbeiterAuswahlPropertyName = "VisibilityMitarbeiterAuswahl";

        /// <summary>
        /// The four Visibility fields start at the enum's zero value, Visible, until InitData sets
        /// them explicitly.
        /// </summary>
        private System.Windows.Visibility _visibilityMitarbeiterAuswahl;

        /// <summary>
        /// The <see cref="VisibilityInklFirmentotal" /> property's name.
        /// </summary>
        public const string VisibilityInklFirmentotalPropertyName = "VisibilityInklFirmentotal";

        private System.Windows.Visibility _visibilityInklFirmentotal;

        /// <summary>
        /// The <see cref="VisibilityInklKumulierte" /> property's name.
        /// </summary>
        public const string VisibilityInklKumuliertePropertyName = "VisibilityInklKumulierte";

        private System.Windows.Visibility _visibilityInklKumulierte;

        /// <summary>
        /// The <see cref="VisibilityGroupReport" /> property's name.
        /// </summary>
        public const string VisibilityGroupReportPropertyName = "VisibilityGroupReport";

        private System.Windows.Visibility _visibilityGroupReport;

        #endregion --- Drucken ---

        #region Standardsortierung

        /// <summary>
        /// The <see cref="SortIndexPersonalNr" /> property's name.
        /// </summary>
        public const string SortIndexPersonalNrPropertyName = "SortIndexPersonalNr";

        /// <summary>
        /// The three sort indexes stay at -1 until GetListMitarbeiter copies the standard sorting
        /// into them.
        /// </summary>
        private Int32 _sortIndexPersonalNr = -1;

        /// <summary>
        /// The <see cref="SortIndexName" /> property's name.
        /// </summary>
        public const string SortIndexNamePropertyName = "SortIndexName";

        private Int32 _sortIndexName = -1;

        /// <summary>
        /// The <see cref="SortIndexVorname" /> property's name.
        /// </summary>
        public const string SortIndexVornamePropertyName = "SortIndexVorname";

        private Int32 _sortIndexVorname = -1;

        #endregion Standardsortierung

        #region --- Commands ---

        /// <summary>
        /// Setzt den Fokus auf das erste Eingabefeld
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }

        /// <summary>
        /// Bound to the window's closing event. OnClose always lets the close proceed.
        /// </summary>
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }

        /// <summary>
        /// Mit diesem Command kann das Fenster entsprechend geschlossen werden.
        /// </summary>
        public RelayCommand AbbruchCommand { get; private set; }

        /// <summary>
        /// Mit diesem Command kann das Fenster entsprechend geschlossen werden.
        /// </summary>
        public RelayCommand OKCommand { get; private set; }

        #endregion --- Commands ---

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the WIAuswLohnkontoViewModel class.
        /// </summary>
        public WIAuswLohnkontoViewModel()
        {
            // Each command only forwards to a private handler; wiring them here keeps the handlers
            // private.
            this.LoadedCommand = new RelayCommand(() => this.OnLoaded());
            this.CloseCommand = new RelayCommand<System.ComponentModel.CancelEventArgs>((e) => this.OnClose(e));
            // OK's canExecute reads AllPropertiesValid. The command re-evaluates this only when
            // the indexer calls NotifyCanExecuteChanged after a validation.
            this.OKCommand = new RelayCommand(() => this.OKExecute(), () => this.OKCanExecute());
            this.AbbruchCommand = new RelayCommand(() => this.AbbruchExecute());

            // The dictionary has to exist and be seeded before the view first queries the indexer.
            // Each of the four validated names starts as false, so OK stays disabled until each
            // has been checked.
            ValidProperties = new Dictionary<String, Boolean>();
            this.InitValidateDictonary();
        }

        #endregion Constructors

        #region Startup/Closing behavior

        /// <summary>
        /// Wird nach dem Laden des Fensters aufgerufen.
        /// </summary>
        private void OnLoaded()
        {
            // Tastatursteuerung mit Enter als Tab oder nicht
            this.EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
            // Settings are read again at load time instead of relying on the values captured by
            // the field initializers.
            this.FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            this.ZoomValue = AALGlobal.GLAktuellerZoomValue;

            // InitData must come before GetListReport. InitData sets ListReports,
            // ReportSelectedItem and ReportID back to empty values, so running it afterwards would
            // wipe the report choices that GetListReport had just filled.
            this.InitData();
            // Fixed module and report type arguments for this dialog. The same report type, 6210,
            // is used in OKExecute for the standard layout.
            this.GetListReport(60, 6210);
            this.SetNurAnzeigen();
            this.SetTitel();
            // Runs last because SetFocus also clears the mouse cursor after the loading steps.
            this.SetFocus();
        }

        private void OnClose(System.ComponentModel.CancelEventArgs e)
        {
            // Cancel set to false explicitly, so closing the window is never blocked here.
            e.Cancel = false;
        }

        #endregion Startup/Closing behavior

        #region Commands

        /// <summary>
        /// Verarbeitet das OK
        /// </summary>
        private void OKExecute()
        {
            try
            {
                // Wait cursor for the whole report run. It is reset before an error box is shown
                // and again in the finally block.
                AALGlobal.SetMouseCursorToWait();
                #region --- Zusammenbauen der Strukt ---

                // Every dialog value the report query needs is gathered into this struct, which
                // GetDatenMitarbeiterLohnkonto later receives.
                AALStrukRepSelektionLohnkonto pStrukRepSelektionLohnkonto = new AALStrukRepSelektionLohnkonto();
                pStrukRepSelektionLohnkonto.MandantID = AALGlobal.GLAktuelleMandantenID;
                pStrukRepSelektionLohnkonto.Kalenderjahr = this.StartKalenderjahr;

                // With no period selected, for example when fewer than 12 periods were loaded,
                // PeriodeIDVon keeps the struct's default value. The same applies to PeriodeIDBis
                // below.
                if (this.SelectedAbPeriode != null)
                {
                    pStrukRepSelektionLohnkonto.PeriodeIDVon = SelectedAbPeriode.AMAAPPeriodeID;
                }

                if (this.SelectedBisPeriode != null)
                {
                    pStrukRepSelektionLohnkonto.PeriodeIDBis = this.SelectedBisPeriode.AMAAPPeriodeID;
                }

                pStrukRepSelektionLohnkonto.Lohnkonti = this.SelectedIndexLohnkonti;

                pStrukRepSelektionLohnkonto.InklKumulierteWerte = this.InklKumulierte;

                pStrukRepSelektionLohnkonto.InklFirmentotal = this.InklFirmentotal;

                // A Mitarbeiter is passed only for scope index 1. For any other scope
                // MitarbeiterID keeps the struct default, even if a Mitarbeiter object is still
                // selected.
                if (this.SelectedMitarbeiter != null &&
                    this.SelectedIndexLohnkonti == 1)
                {
                    pStrukRepSelektionLohnkonto.MitarbeiterID = this.SelectedMitarbeiter.AMAMIMitarbeiterID;
                }

                pStrukRepSelektionLohnkonto.Sortierung = this.SelectedIndexSortierung;

                // ReportID is filled only when a layout is selected. Without one, the standard
                // report chosen below is used.
                if (this.ReportSelectedItem != null)
                {
                    pStrukRepSelektionLohnkonto.ReportID = this.ReportSelectedItem.AMAREReportID;
                }

                #endregion --- Zusammenbauen der Strukt ---

                #region --- Schliessen WI ---

                // Sends the close message before the report is resolved and previewed, so the
                // dialog goes away first and the preview is opened separately.
                base.Messenger.Send<CloseWIAuswLohnkontoViewMessage>(new CloseWIAuswLohnkontoViewMessage(MessageEnumCloseAction.CloseAndOpenNextWI));

                #endregion --- Schliessen WI ---

                #region --- Laden der Daten ---

                // Stays null if the layout lookup fails. The data load and the preview below are
                // then skipped.
                DevExpress.XtraReports.UI.XtraReport pReport = null;

                // Three paths: no layout selected, or an ID of -1, gives the standard report for
                // type 6210; any other ID loads that stored layout from the Mandant database.
                if (ReportSelectedItem != null)
                {
                    //--- Standardreport Lohnkonto ---
                    if (ReportSelectedItem.AMAREReportID == -1)
                    {
                        pReport = AORETool.GetStandardReport(6210);
                    }
                    else
                    {
                        // The default instance is replaced by the result of SelectOne_NEU.
                        AALStrukSelectReport pStrukSelectReport = new AALStrukSelectReport();

                        //--- Report anhand ID auslesen ---
                        using (AOMandantLohnContextCore pMandantDbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            // Makes sure the connection is open before AMADBLOReport.SelectOne_NEU
                            // queries it.
                            AOMandantLohnContextCore.CheckDbConnectionOpen(pMandantDbContext);
                            pStrukSelectReport = AMADBLOReport.SelectOne_NEU
                                (pMandantDbContext,
                                 new AMAMOLOReport { AMAREReportID = this.ReportSelectedItem.AMAREReportID });
                        }

                        // A lookup that does not report an error but returns no Report object also
                        // leaves pReport null.
                        if (pStrukSelectReport.StrukError.Error == false)
                        {
                            if (pStrukSelectReport != null &&
                                pStrukSelectReport.Report != null)
                            {
                                pReport = pStrukSelectReport.Report.Report;
                            }
                        }
                        else
                        {
                            // Cursor reset first, so the wait cursor is not shown while the modal
                            // error box waits for the user.
                            AALGlobal.SetMouseCursorToNull();
                            var pFehlermeldung = pStrukSelectReport.StrukError.Message;
                            WinUIMessageBox.Show(Application.Current.MainWindow,
                                               pFehlermeldung,
                                               AOResource.TXT_Fehler,
                                               MessageBoxButton.OK,
                                               MessageBoxImage.Error);
                        }
                    }
                }
                else
                {
                    // No layout selected at all: falls back to the standard report, as for ID -1.
                    pReport = AORETool.GetStandardReport(6210);
                }

                // The report rows are loaded only when a layout exists, so a failed lookup costs
                // no data query.
                if (pReport != null)
                {
                    List<MitarbeiterLohnkonto> pListLohnkonto = MitarbeiterLohnkonto.GetDatenMitarbeiterLohnkonto(pStrukRepSelektionLohnkonto);
                    pReport.DataSource = pListLohnkonto;
                    // Opened with a null owner window, since the dialog has already been told to
                    // close.
                    AORETool.ShowRibbonPrintPreview(pReport, (Window)null);
                }

                // Leaving through return still runs the finally block, so the cursor is always
                // reset.
                return;

                #endregion --- Laden der Daten ---
            }
            catch (Exception pEx)
            {
                // Any exception is only written to the log with its base exception. The user sees
                // no message, and the close message may already have been sent.
                AALGlobalLog.Write(TraceLevel.Error, pEx.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Verarbeitet das OK
        /// </summary>
        public bool OKCanExecute()
        {
            // The only condition for OK. It mirrors the cached AllPropertiesValid and does no
            // validation of its own.
            return this.AllPropertiesValid;
        }

        /// <summary>
        /// Verarbeiten des Abbruch
        /// </summary>
        private void AbbruchExecute()
        {
            // Result is cleared before closing. The close message is the same one OK sends.
            this.Result = null;

            base.Messenger.Send<CloseWIAuswLohnkontoViewMessage>(new CloseWIAuswLohnkontoViewMessage(MessageEnumCloseAction.CloseAndOpenNextWI));
        }

        #endregion Commands

        #region Properties

        /// <summary>
        /// Gets or sets the <see cref="ViewModel.StartOwnerWindow" /> property.
        /// </summary>
        public Window StartOwnerWindow
        {
            get
            {
                return _startOwnerWindow;
            }

            set
            {
                // An equal assignment returns early, so no PropertyChanged fires and no follow-up
                // logic runs. Every setter in this class follows this pattern, which is why a
                // cascade only runs on a real change.
                if (_startOwnerWindow == value)
                {
                    return;
                }

                _startOwnerWindow = value;
                OnPropertyChanged(WIAuswLohnkontoViewModel.StartOwnerWindowPropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ViewModel.StartKalenderjahr" /> property.
        /// </summary>
        public int StartKalenderjahr
        {
            get
            {
                return _startKalenderjahr;
            }

            set
            {
                if (_startKalenderjahr == value)
                {
                    return;
                }

                _startKalenderjahr = value;
                // Only notifies. Periods and Mitarbeiter are not reloaded until InitData runs
                // again.
                OnPropertyChanged(WIAuswLohnkontoViewModel.StartKalenderjahrPropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="DialogResult" /> property.
        /// </summary>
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
                OnPropertyChanged(WIAuswLohnkontoViewModel.DialogResultPropertyName);
            }
        }

        /// <summary>
        /// Reset to null by InitData, InitDataClose and AbbruchExecute.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Mehrsprachigkeit> Result
        {
            get
            {
                return this._result;
            }

            set
            {
                if (_result == value)
                {
                    return;
                }

                _result = value;
                this.OnPropertyChanged(WIAuswLohnkontoViewModel.ResultPropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="AktuellerContent" /> property.
        /// </summary>
        public System.Windows.Controls.UserControl AktuellerContent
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
                OnPropertyChanged(WIAuswLohnkontoViewModel.AktuellerContentPropertyName);
            }
        }

        /// <summary>
        /// Gets the <see cref="NurAnzeigen" /> property.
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

                // NurAnzeigen and NurAnzeigenInvers are independent fields. SetNurAnzeigen is what
                // keeps them opposite.
                _nurAnzeigen = value;
                OnPropertyChanged(WIAuswLohnkontoViewModel.NurAnzeigenPropertyName);
            }
        }

        /// <summary>
        /// Gets the <see cref="NurAnzeigenInvers" /> property.
        /// </summary>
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
                OnPropertyChanged(WIAuswLohnkontoViewModel.NurAnzeigenInversPropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ViewModel.Titel" /> property.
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
                OnPropertyChanged(WIAuswLohnkontoViewModel.TitelPropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ViewModel.Text" /> property.
        /// </summary>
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
                OnPropertyChanged(WIAuswLohnkontoViewModel.TextPropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="FontFamily" /> property.
        /// </summary>
        public System.String FontFamily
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
                OnPropertyChanged(WIAuswLohnkontoViewModel.FontFamilyPropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ViewModel.ZoomValue" /> property.
        /// </summary>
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
                OnPropertyChanged(WIAuswLohnkontoViewModel.ZoomValuePropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Opacity" /> property.
        /// </summary>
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
                OnPropertyChanged(WIAuswLohnkontoViewModel.OpacityPropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ViewModel.EnterKeyTraversal" /> property.
        /// </summary>
        public Boolean EnterKeyTraversal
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
                OnPropertyChanged(WIAuswLohnkontoViewModel.EnterKeyTraversalPropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="AllPropertiesValid" /> property.
        /// </summary>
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
                OnPropertyChanged(WIAuswLohnkontoViewModel.AllPropertiesValidPropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="NullText" /> property.
        /// </summary>
        public string NullText
        {
            get
            {
                return this._nullText;
            }

            set
            {
                if (_nullText == value)
                {
                    return;
                }

                _nullText = value;
                this.OnPropertyChanged(WIAuswLohnkontoViewModel.NullTextPropertyName);
            }
        }

        #region --- Abrechnungsperioden ---

        /// <summary>
        /// Gets or sets the <see cref="ListAbrechnungsPeriode" /> property.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<AMAMOLOAbrechnungsPeriode> ListAbrechnungsPeriode
        {
            get
            {
                return this._listAbrechnungsPeriode;
            }

            set
            {
                if (_listAbrechnungsPeriode == value)
                {
                    return;
                }

                _listAbrechnungsPeriode = value;
                this.OnPropertyChanged(WIAuswLohnkontoViewModel.ListAbrechnungsPeriodePropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="SelectedAbPeriode" /> property.
        /// </summary>
        public AMAMOLOAbrechnungsPeriode SelectedAbPeriode
        {
            get
            {
                return this._selectedAbPeriode;
            }

            set
            {
                if (_selectedAbPeriode == value)
                {
                    return;
                }

                // Every change of the start period reloads the Mitarbeiter list, whatever the
                // scope. GetListMitarbeiter also clears the selected Mitarbeiter, which sets
                // MitarbeiterID back to 0.
                _selectedAbPeriode = value;
                this.OnPropertyChanged(WIAuswLohnkontoViewModel.SelectedAbPeriodePropertyName);
                this.GetListMitarbeiter();
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="AbPeriode" /> property.
        /// </summary>
        public int AbPeriode
        {
            get
            {
                return _abPeriode;
            }

            set
            {
                if (_abPeriode == value)
                {
                    return;
                }

                // Both names are raised because ValidationDetail compares AbPeriode with
                // BisPeriode. Notifying the partner makes the view re-query the indexer for it, so
                // a stale range error on the other field clears.
                _abPeriode = value;
                OnPropertyChanged(WIAuswLohnkontoViewModel.AbPeriodePropertyName);
                OnPropertyChanged(WIAuswLohnkontoViewModel.BisPeriodePropertyName);

                // InklKumulierte is offered only for a range that starts at period 1 and ends at
                // 12 or later. For example, Ab 1 to Bis 12 shows it; Ab 2 to Bis 12, or Ab 1 to
                // Bis 11, hides it and resets it to false.
                if (_abPeriode > 1 || this.BisPeriode < 12)
                {
                    this.VisibilityInklKumulierte = Visibility.Hidden;
                    this.InklKumulierte = false;
                }
                else
                {
                    this.VisibilityInklKumulierte = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="SelectedBisPeriode" /> property.
        /// </summary>
        public AMAMOLOAbrechnungsPeriode SelectedBisPeriode
        {
            get
            {
                return this._selectedBisPeriode;
            }

            set
            {
                if (_selectedBisPeriode == value)
                {
                    return;
                }

                _selectedBisPeriode = value;
                this.OnPropertyChanged(WIAuswLohnkontoViewModel.SelectedBisPeriodePropertyName);

                // Unlike the start period, a new end period reloads the Mitarbeiter list only when
                // scope index 1 shows that list.
                if (this.SelectedIndexLohnkonti == 1)
                {
                    this.GetListMitarbeiter();
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="BisPeriode" /> property.
        /// </summary>
        public int BisPeriode
        {
            get
            {
                return _bisPeriode;
            }

            set
            {
                if (_bisPeriode == value)
                {
                    return;
                }

                // Both names are raised for the same reason as in AbPeriode.
                _bisPeriode = value;
                OnPropertyChanged(WIAuswLohnkontoViewModel.BisPeriodePropertyName);
                OnPropertyChanged(WIAuswLohnkontoViewModel.AbPeriodePropertyName);

                // Same range rule as in AbPeriode. The option is hidden and InklKumulierte is
                // reset.
                if (AbPeriode > 1 || _bisPeriode < 12)
                {
                    this.VisibilityInklKumulierte = Visibility.Hidden;
                    this.InklKumulierte = false;
                }
                else
                {
                    this.VisibilityInklKumulierte = Visibility.Visible;
                }
            }
        }

        #endregion --- Abrechnungsperioden ---

        #region --- Lohnkonti ---

        /// <summary>
        /// Gets or sets the <see cref="SelectedIndexLohnkonti" /> property.
        /// </summary>
        public int SelectedIndexLohnkonti
        {
            get
            {
                return this._selectedIndexLohnkonti;
            }

            set
            {
                if (_selectedIndexLohnkonti == value)
                {
                    return;
                }

                _selectedIndexLohnkonti = value;
                this.OnPropertyChanged(WIAuswLohnkontoViewModel.SelectedIndexLohnkontiPropertyName);

                // Index 1 loads the Mitarbeiter for the current period range and shows the
                // selection. Every other index clears the selection, which through the
                // SelectedMitarbeiter setter also sets MitarbeiterID to 0.
                if (_selectedIndexLohnkonti == 1)
                {
                    this.GetListMitarbeiter();
                    this.VisibilityMitarbeiterAuswahl = Visibility.Visible;
                }
                else
                {
                    this.SelectedMitarbeiter = null;
                    this.VisibilityMitarbeiterAuswahl = Visibility.Hidden;
                }

                // Example: index 2 hides the Firmentotal option and forces InklFirmentotal to
                // false; switching back to 0 shows the option again but does not restore the
                // earlier value.
                if (_selectedIndexLohnkonti == 0 ||
                    _selectedIndexLohnkonti == 1)
                {
                    this.VisibilityInklFirmentotal = Visibility.Visible;
                }
                else
                {
                    this.VisibilityInklFirmentotal = Visibility.Hidden;
                    this.InklFirmentotal = false;
                }

                // The MitarbeiterID rule depends on the scope index, so this notification makes
                // the view run that check again after the scope changes.
                OnPropertyChanged(WIAuswLohnkontoViewModel.MitarbeiterIDPropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ListMitarbeiter" /> property.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<AMAMOLOMitarbeiter> ListMitarbeiter
        {
            get
            {
                return this._listMitarbeiter;
            }

            set
            {
                if (_listMitarbeiter == value)
                {
                    return;
                }

                _listMitarbeiter = value;
                this.OnPropertyChanged(WIAuswLohnkontoViewModel.ListMitarbeiterPropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="SelectedMitarbeiter" /> property.
        /// </summary>
        public AMAMOLOMitarbeiter SelectedMitarbeiter
        {
            get
            {
                return this._selectedMitarbeiter;
            }

            set
            {
                if (_selectedMitarbeiter == value)
                {
                    return;
                }

                // Only the null case writes MitarbeiterID, setting it to 0. A non-null selection
                // leaves MitarbeiterID as it was.
                _selectedMitarbeiter = value;
                this.OnPropertyChanged(WIAuswLohnkontoViewModel.SelectedMitarbeiterPropertyName);

                if (_selectedMitarbeiter == null)
                {
                    this.MitarbeiterID = 0;
                }

                // Raised in every case, so the MitarbeiterID validation runs again after each
                // change of selection.
                this.OnPropertyChanged(WIAuswLohnkontoViewModel.MitarbeiterIDPropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="MitarbeiterID" /> property.
        /// </summary>
        public int MitarbeiterID
        {
            get
            {
                return _mitarbeiterID;
            }

            set
            {
                if (_mitarbeiterID == value)
                {
                    return;
                }

                _mitarbeiterID = value;
                OnPropertyChanged(WIAuswLohnkontoViewModel.MitarbeiterIDPropertyName);
            }
        }

        #endregion --- Lohnkonti ---

        #region --- Optionen ---

        /// <summary>
        /// Gets or sets the <see cref="InklKumulierte" /> property.
        /// </summary>
        public bool InklKumulierte
        {
            get
            {
                return this._inklKumulierte;
            }

            set
            {
                if (_inklKumulierte == value)
                {
                    return;
                }

                _inklKumulierte = value;
                this.OnPropertyChanged(WIAuswLohnkontoViewModel.InklKumuliertePropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="InklFirmentotal" /> property.
        /// </summary>
        public bool InklFirmentotal
        {
            get
            {
                return this._inklFirmentotal;
            }

            set
            {
                if (_inklFirmentotal == value)
                {
                    return;
                }

                _inklFirmentotal = value;
                this.OnPropertyChanged(WIAuswLohnkontoViewModel.InklFirmentotalPropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="SelectedIndexSortierung" /> property.
        /// </summary>
        public int SelectedIndexSortierung
        {
            get
            {
                return this._selectedIndexSortierung;
            }

            set
            {
                if (_selectedIndexSortierung == value)
                {
                    return;
                }

                _selectedIndexSortierung = value;
                this.OnPropertyChanged(WIAuswLohnkontoViewModel.SelectedIndexSortierungPropertyName);
            }
        }

        #endregion --- Optionen ---

        #region --- Drucken ---

        /// <summary>
        /// Gets or sets the <see cref="ListReports" /> property.
        /// </summary>
        public System.Collections.Generic.List<AMAMOLOReport> ListReports
        {
            get
            {
                return this._listReports;
            }

            set
            {
                if (_listReports == value)
                {
                    return;
                }

                // Reassigned by InitData, InitDataClose and GetListReport. The value may be null,
                // as InitData sets it.
                _listReports = value;
                this.OnPropertyChanged(WIAuswLohnkontoViewModel.ListReportsPropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ReportID" /> property.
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

                // Set from the default layout in GetListReport, or to 0 by InitData and
                // InitDataClose.
                _reportID = value;
                OnPropertyChanged(WIAuswLohnkontoViewModel.ReportIDPropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ReportSelectedItem" /> property.
        /// </summary>
        public AMAMOLOReport ReportSelectedItem
        {
            get
            {
                return this._reportSelectedItem;
            }

            set
            {
                if (_reportSelectedItem == value)
                {
                    return;
                }

                _reportSelectedItem = value;
                this.OnPropertyChanged(WIAuswLohnkontoViewModel.ReportSelectedItemPropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="VisibilityMitarbeiterAuswahl" /> property.
        /// </summary>
        public System.Windows.Visibility VisibilityMitarbeiterAuswahl
        {
            get
            {
                return this._visibilityMitarbeiterAuswahl;
            }

            set
            {
                if (_visibilityMitarbeiterAuswahl == value)
                {
                    return;
                }

                _visibilityMitarbeiterAuswahl = value;
                this.OnPropertyChanged(WIAuswLohnkontoViewModel.VisibilityMitarbeiterAuswahlPropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="VisibilityInklFirmentotal" /> property.
        /// </summary>
        public System.Windows.Visibility VisibilityInklFirmentotal
        {
            get
            {
                return this._visibilityInklFirmentotal;
            }

            set
            {
                if (_visibilityInklFirmentotal == value)
                {
                    return;
                }

                _visibilityInklFirmentotal = value;
                this.OnPropertyChanged(WIAuswLohnkontoViewModel.VisibilityInklFirmentotalPropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="VisibilityInklKumulierte" /> property.
        /// </summary>
        public System.Windows.Visibility VisibilityInklKumulierte
        {
            get
            {
                return this._visibilityInklKumulierte;
            }

            set
            {
                if (_visibilityInklKumulierte == value)
                {
                    return;
                }

                _visibilityInklKumulierte = value;
                this.OnPropertyChanged(WIAuswLohnkontoViewModel.VisibilityInklKumuliertePropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="VisibilityGroupReport" /> property.
        /// </summary>
        public System.Windows.Visibility VisibilityGroupReport
        {
            get
            {
                return this._visibilityGroupReport;
            }

            set
            {
                if (_visibilityGroupReport == value)
                {
                    return;
                }

                _visibilityGroupReport = value;
                // The ReportID rule only applies while this group is visible, so the notification
                // makes the view run that check again when the group is shown or hidden.
                this.OnPropertyChanged(WIAuswLohnkontoViewModel.VisibilityGroupReportPropertyName);
                this.OnPropertyChanged(WIAuswLohnkontoViewModel.ReportIDPropertyName);
            }
        }

        #endregion --- Drucken ---

        #region Standardsortierung

        /// <summary>
        /// Gets or sets the <see cref="SortIndexPersonalNr" /> property.
        /// </summary>
        public int SortIndexPersonalNr
        {
            get
            {
                return _sortIndexPersonalNr;
            }

            set
            {
                if (_sortIndexPersonalNr == value)
                {
                    return;
                }

                _sortIndexPersonalNr = value;
                // The three sort indexes are written by GetListMitarbeiter from
                // AOLOTools.SetSortIndexStandardSortierung.
                OnPropertyChanged(SortIndexPersonalNrPropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="SortIndexName" /> property.
        /// </summary>
        public int SortIndexName
        {
            get
            {
                return _sortIndexName;
            }

            set
            {
                if (_sortIndexName == value)
                {
                    return;
                }

                _sortIndexName = value;
                OnPropertyChanged(SortIndexNamePropertyName);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="SortIndexVorname" /> property.
        /// </summary>
        public int SortIndexVorname
        {
            get
            {
                return _sortIndexVorname;
            }

            set
            {
                if (_sortIndexVorname == value)
                {
                    return;
                }

                _sortIndexVorname = value;
                OnPropertyChanged(SortIndexVornamePropertyName);
            }
        }

        #endregion Standardsortierung

        #endregion Properties

        #region Methods

        /// <summary>
        /// Initialisert die Klasse
        /// </summary>
        private void InitData()
        {
            try
            {
                // Runs on load and from AOCleanup. It reloads the periods for StartKalenderjahr
                // and puts every selection, list and visibility back to its starting value.
                this.DialogResult = false;

                this.Result = null;

                #region --- Abrechnungsperioden ---

                using (AOMandantLohnContextCore pMandantDbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    // Periods are read untracked for StartKalenderjahr in the user's configured
                    // language. The context is disposed right after the query.
                    this.ListAbrechnungsPeriode = AMADBLOAbrechnungsPeriode.SelectAllIncludeNoTracking(pMandantDbContext, this.StartKalenderjahr, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                }

                // Preselects the first and twelfth entries only when at least 12 periods came
                // back. With fewer, both selections keep their previous values, which are null on
                // the first load.
                if (this.ListAbrechnungsPeriode != null &&
                    this.ListAbrechnungsPeriode.Count >= 12)
                {
                    // Setting the start period first triggers GetListMitarbeiter. On the first
                    // load the end period is still null then, so that call only clears the
                    // selection and the list without querying.
                    this.SelectedAbPeriode = this.ListAbrechnungsPeriode[0];
                    // This reloads the Mitarbeiter list only if scope index 1 is still active from
                    // an earlier session.
                    this.SelectedBisPeriode = this.ListAbrechnungsPeriode[11];
                }

                #endregion --- Abrechnungsperioden ---

                #region --- Lohnkonti ---

                // If the index is already 0, the setter returns early and applies none of its
                // visibility changes; the explicit visibility assignments below cover that.
                this.SelectedIndexLohnkonti = 0;

                #endregion --- Lohnkonti ---

                #region --- Optionen ---

                this.InklKumulierte = false;

                this.InklFirmentotal = true;

                this.ReportSelectedItem = null;

                // ListReports, ReportSelectedItem and ReportID are cleared here; GetListReport
                // fills them again after InitData during OnLoaded.
                this.ListReports = null;

                // With VisibilityGroupReport hidden just below, a ReportID of 0 passes validation.
                this.ReportID = 0;

                // Null here is why GetListMitarbeiter checks the list for null before clearing it.
                this.ListMitarbeiter = null;

                this.SelectedMitarbeiter = null;

                this.MitarbeiterID = 0;

                this.SelectedIndexSortierung = 0;

                // Hidden until GetListReport finds more than one layout.
                this.VisibilityGroupReport = Visibility.Hidden;

                this.VisibilityMitarbeiterAuswahl = Visibility.Hidden;

                this.VisibilityInklFirmentotal = Visibility.Visible;

                // Visible even though AbPeriode and BisPeriode may not meet the range rule; the
                // rule is applied again the next time either of them changes.
                this.VisibilityInklKumulierte = Visibility.Visible;

                #endregion --- Optionen ---
            }
            catch (Exception pEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, pEx.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Initialisert die Klasse
        /// </summary>
        private void InitDataClose()
        {
            // Same resets as InitData, but without reloading the periods. Existing period
            // selections, StartKalenderjahr and the sort indexes are kept.
            try
            {
                this.DialogResult = false;

                this.Result = null;

                this.SelectedIndexLohnkonti = 0;

                this.InklKumulierte = false;

                this.InklFirmentotal = true;

                this.ReportSelectedItem = null;

                this.ListReports = null;

                this.ReportID = 0;

                this.ListMitarbeiter = null;

                this.SelectedMitarbeiter = null;

                this.MitarbeiterID = 0;

                this.SelectedIndexSortierung = 0;

                this.VisibilityGroupReport = Visibility.Hidden;

                this.VisibilityMitarbeiterAuswahl = Visibility.Hidden;

                this.VisibilityInklFirmentotal = Visibility.Visible;

                this.VisibilityInklKumulierte = Visibility.Visible;
            }
            catch (Exception pEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, pEx.GetBaseException().ToString(), true);
            }
        }

        private void SetFocus()
        {
            // Clears the cursor that loading may have set to wait.
            AALGlobal.SetMouseCursorToNull();
            // Sends the name of the element that should get focus. Whichever view is registered
            // for this message type performs the actual focus change.
            WeakReferenceMessenger.Default.Send<SetFocusEelementWIAuswLohnkontoViewMessage>(new SetFocusEelementWIAuswLohnkontoViewMessage("comboBoxEditAbPeriode"));
        }

        /// <summary>
        /// Blendet die Eingabefelder entsprechend ein und aus
        /// </summary>
        private void SetNurAnzeigen()
        {
            // Fixed pair: input stays enabled, and the inverse flag is kept opposite to it.
            this.NurAnzeigen = false;
            this.NurAnzeigenInvers = true;
        }

        /// <summary>
        /// Title setzen
        /// </summary>
        private void SetTitel()
        {
            try
            {
                // Titel always comes from the resource. Text receives KalenderjahrText whether or
                // not KalenderjahrVorhanden is set.
                this.Titel = AOResource.TXT_Lohnkonto;

                AALStrukKalenderjahr pStrukKalenderjahr = AOUTools.SetKalenderjahrText();

                if (pStrukKalenderjahr.KalenderjahrVorhanden == true)
                {
                    this.Text = pStrukKalenderjahr.KalenderjahrText;
                }
                else
                {
                    this.Text = pStrukKalenderjahr.KalenderjahrText;
                }
            }
            catch (Exception pEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, pEx.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Setzt den Wert entsprechend um
        /// </summary>
        /// <param name="pOpacityInProzent"></param>
        private void SetOpacity(int pOpacityInProzent)
        {
            // Conversion from a percent value is left to AALGlobal.OpacityConvertPercentToDouble.
            this.Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }

        /// <summary>
        /// Liest die Liste der Reports in die Cbo
        /// </summary>
        public void GetListReport(int pModulID, int pReportTyp)
        {
            try
            {
                // AORETools supplies both the list of layouts and an optional default layout for
                // the given module and report type.
                AALStrukAuswahlReport pStrukAuswahlReport = AORETools.GetListReport(pModulID, pReportTyp);
                ListReports = pStrukAuswahlReport.ListReport;

                if (pStrukAuswahlReport.AuswahlReport != null)
                {
                    // ReportID is taken from the default layout, and ReportSelectedItem is the
                    // entry in ListReports with that ID; FirstOrDefault gives null when none
                    // matches.
                    ReportID = pStrukAuswahlReport.AuswahlReport.AMAREReportID;
                    this.ReportSelectedItem = this.ListReports.Where<AMAMOLOReport>(w => w.AMAREReportID == this.ReportID).FirstOrDefault();
                }

                // A choice only makes sense with more than one layout. For example, a single
                // layout keeps the group hidden, which also exempts ReportID from its required
                // check.
                if (this.ListReports != null &&
                    this.ListReports.Count > 1)
                {
                    this.VisibilityGroupReport = Visibility.Visible;
                }
                else
                {
                    this.VisibilityGroupReport = Visibility.Hidden;
                }
            }
            catch (Exception pEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, pEx.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Ermitteln der Liste der Mitarbeiter
        /// </summary>
        public void GetListMitarbeiter()
        {
            try
            {
                // Clearing the selection first also sets MitarbeiterID to 0, so a Mitarbeiter from
                // the previous period range is never carried over.
                this.SelectedMitarbeiter = null;

                if (ListMitarbeiter != null)
                {
                    // Empties the current collection in place before it is replaced, so bound
                    // lists go blank even when no query follows.
                    this.ListMitarbeiter.Clear();
                }

                // The database is queried only when both ends of the range are set. Otherwise the
                // list stays empty, or null if InitData set it so.
                if (this.SelectedAbPeriode != null &&
                    this.SelectedBisPeriode != null)
                {
                    using (AOMandantLohnContextCore pMandantDbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(pMandantDbContext);

                        // Returns the Mitarbeiter with Lohndaten for StartKalenderjahr between the
                        // two selected period IDs. The collection replaces the current one.
                        this.ListMitarbeiter = AMADBLOMitarbeiter.SelectAllMitLohndaten
                            (pMandantDbContext,
                             this.StartKalenderjahr,
                             this.SelectedAbPeriode.AMAAPPeriodeID,
                             this.SelectedBisPeriode.AMAAPPeriodeID);

                        // The standard sort order is applied after every reload. A null result
                        // leaves the previous indexes, or -1 at first.
                        AALStrukStandardSortierung pStrukStandardSortierung = AOLOTools.SetSortIndexStandardSortierung();

                        if (pStrukStandardSortierung != null)
                        {
                            this.SortIndexPersonalNr = pStrukStandardSortierung.SortIndexPeronalNr;
                            this.SortIndexName = pStrukStandardSortierung.SortIndexName;
                            this.SortIndexVorname = pStrukStandardSortierung.SortIndexVorname;
                        }
                    }
                }
            }
            catch (Exception pEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, pEx.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Prüft ob die Eingabe OK ist.
        /// </summary>
        /// <returns></returns>
        private bool IsValidateOK()
        {
            // Only clears the two error fields and returns true; it applies no rule of its own.
            Boolean pIsOK = true;

            String pMeldung = String.Empty;
            this.MErrorElement = String.Empty;
            this.MErrorText = String.Empty;

            return pIsOK;
        }

        private void InitValidateDictonary()
        {
            // Clear first, so calling this again does not throw on duplicate keys from Add.
            this.ValidProperties.Clear();
            this.ValidProperties.Add(MitarbeiterIDPropertyName, false);
            this.ValidProperties.Add(AbPeriodePropertyName, false);
            this.ValidProperties.Add(BisPeriodePropertyName, false);
            this.ValidProperties.Add(ReportIDPropertyName, false);
        }

        private void ValidateProperties()
        {
            // Stops at the first false. Example: MitarbeiterID true, AbPeriode true, BisPeriode
            // false, ReportID true gives AllPropertiesValid false.
            foreach (Boolean pValues in this.ValidProperties.Values)
            {
                if (pValues == false)
                {
                    this.AllPropertiesValid = false;
                    return;
                }
            }

            // Reached only when every recorded value is true, including any extra names the
            // indexer has added.
            this.AllPropertiesValid = true;
        }

        /// <summary>
        /// Validation
        /// </summary>
        /// <param name="name">Name der Eigenschaft</param>
        /// <returns>Fehlermeldung</returns>
        public String ValidationDetail(String name)
        {
            // Returns the first matching message, or null when the property passes or has no rule.
            String msg = null;

            // The range check is applied to both fields so that both show the error. For example,
            // Ab 5 with Bis 3 gives the same message for AbPeriode and BisPeriode; Ab 3 with Bis 3
            // passes.
            if (name == WIAuswLohnkontoViewModel.AbPeriodePropertyName &&
                this.BisPeriode < this.AbPeriode)
            {
                return AOResource.VAL_AbPeriode_Groesser_BisPeriode;
            }

            if (name == WIAuswLohnkontoViewModel.BisPeriodePropertyName &&
                this.BisPeriode < this.AbPeriode)
            {
                return AOResource.VAL_AbPeriode_Groesser_BisPeriode;
            }

            // A Mitarbeiter is required only in scope index 1. In any other scope a MitarbeiterID
            // of 0 passes.
            if (name == WIAuswLohnkontoViewModel.MitarbeiterIDPropertyName &&
                this.SelectedIndexLohnkonti == 1 &&
                this.MitarbeiterID == 0)
            {
                return AOResource.VAL_Mitarbeiter_Muss;
            }

            // A layout is required only while the layout group is visible, that is, with more than
            // one layout. Null and 0 both count as missing.
            if (name == WIAuswLohnkontoViewModel.ReportIDPropertyName &&
                VisibilityGroupReport == Visibility.Visible &&
                (ReportID == null ||
                 ReportID == 0))
            {
                return AOResource.VAL_Report_Muss;
            }

            return msg;
        }

        #endregion Methods

        #region IDataErrorInfo

        /// <summary>
        /// Aggregiert alle Fehlermeldungen dieses Objekts.
        /// </summary>
        public String Error
        {
            get
            {
                // No object-level error is reported; all validation goes through the indexer.
                return null;
            }
        }

        /// <summary>
        /// Gibt die Fehlermeldung für die angegebene Eigenschaft zurück.
        /// </summary>
        /// <param name="name">Name der Eigenschaft.</param>
        public String this[String name]
        {
            // This getter has side effects. Each query from the view updates ValidProperties,
            // recomputes AllPropertiesValid and refreshes OKCommand, so OK only reflects
            // properties the view has actually checked.
            get
            {
                String result = null;

                result = this.ValidationDetail(name);

                // The indexer assignment adds the name if it is missing. Names outside the four
                // seeded ones then also take part in ValidateProperties.
                this.ValidProperties[name] = String.IsNullOrEmpty(result) ? true : false;

                this.ValidateProperties();

                // Without this call the OK button would keep its old enabled state after
                // AllPropertiesValid changes.
                OKCommand.NotifyCanExecuteChanged();

                return result;
            }
        }

        #endregion IDataErrorInfo

        #region AO-Cleanup

        /// <summary>
        /// Aufräumarbeiten durchführen
        /// </summary>
        public void AOCleanup()
        {
            // Resets the dialog through InitData, which also reloads the periods from the
            // database, then unregisters every message handler of this instance and deactivates
            // it.
            this.InitData();
            base.Messenger.UnregisterAll(this);
            base.OnDeactivated();
        }

        #endregion AO-Cleanup
    }
}
