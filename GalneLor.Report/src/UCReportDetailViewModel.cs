/*
 * Backs a dialog that creates, edits or copies one report record. The host sets StartReport and
 * the StartReportNeuModus and StartReportKopierModus flags, then LoadedCommand runs OnLoaded: it
 * loads the record from the mandant database into the editable properties and sets read-only mode,
 * buttons, title and focus. Editing the type, name, template or default fields raises
 * MDataChanged. The IDataErrorInfo indexer records whether the two required fields are valid in
 * ValidProperties, and both of these feed the CanExecute checks of the save and continue commands.
 * Saving copies the properties back onto Report, writes it in one database context, notifies the
 * report list by message and asks the view to close; continue also opens the report designer, and
 * AOCleanup resets fields and unregisters from the messenger.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

using DevExpress.XtraReports.UI;
using DevExpress.Xpf.WindowsUI;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;


namespace GalneLor.Report
{
    public class UCReportDetailViewModel : ObservableRecipient, IDataErrorInfo, IAOCleanup
    {
        /// <summary>
        /// Validity flag per required property, keyed by property name. InitValidateDictonary seeds
        /// it with false for ReportTypID and ReportBezeichnung, and the IDataErrorInfo indexer
        /// overwrites entries. Because the indexer assigns by key, any other property name the view
        /// validates is added too, as true, since ValidationDetail returns null for it.
        /// </summary>
        private Dictionary<String, Boolean> ValidProperties;
        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand SpeichernCommand { get; private set; }
        public RelayCommand WeiterCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }

        public const String StartOwnerWindowPropertyName = "StartOwnerWindow";
        private Window _startOwnerWindow = new();
        public Window StartOwnerWindow
        {
            get => _startOwnerWindow;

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

        public const String StartReportPropertyName = "StartReport";
        /// <summary>
        /// Input record chosen by the host; OnLoaded hands it to GetReport, so it has to be set
        /// before LoadedCommand executes. Its AMAREReportID decides whether a stored report is read
        /// from the database.
        /// </summary>
        private AMAMOLOReport _startReport = new();
        public AMAMOLOReport StartReport
        {
            get => _startReport;

            set
            {
                if (_startReport == value)
                {
                    return;
                }

                _startReport = value;
                OnPropertyChanged(StartReportPropertyName);
            }
        }

        /// <summary>
        /// When true, SpeichernExecute attaches the standard layout for the chosen type instead of
        /// the loaded definition, and SetVisibilityButtons shows Weiter and unlocks the type
        /// selection.
        /// </summary>
        public const String StartReportNeuModusPropertyName = "StartReportNeuModus";
        private Boolean _startReportNeuModus;
        public Boolean StartReportNeuModus
        {
            get => _startReportNeuModus;

            set
            {
                if (_startReportNeuModus == value)
                {
                    return;
                }

                _startReportNeuModus = value;
                OnPropertyChanged(StartReportNeuModusPropertyName);
            }
        }

        /// <summary>
        /// Copy mode keeps MNeuModus true after loading, so the save takes the new-record path; it
        /// also forces ReportDefault to false and lets both commands run without any field having
        /// been edited.
        /// </summary>
        public const String StartReportKopierModusPropertyName = "StartReportKopierModus";
        private Boolean _startReportKopierModus;
        public Boolean StartReportKopierModus
        {
            get => _startReportKopierModus;

            set
            {
                if (_startReportKopierModus == value)
                {
                    return;
                }

                _startReportKopierModus = value;
                OnPropertyChanged(StartReportKopierModusPropertyName);
            }
        }

        /// <summary>
        /// Set to true by the setters of the four data properties and reset to false after loading
        /// and after saving; the CanExecute checks of both commands read it outside copy mode.
        /// </summary>
        public const String MDataChangedPropertyName = "MDataChanged";
        private Boolean _mDataChanged;
        public Boolean MDataChanged
        {
            get => _mDataChanged;

            set
            {
                if (_mDataChanged == value)
                {
                    return;
                }

                _mDataChanged = value;
                OnPropertyChanged(MDataChangedPropertyName);
                // Both commands read MDataChanged in their CanExecute, so they are re-queried
                // every time the flag actually flips.
                SpeichernCommand.NotifyCanExecuteChanged();
                WeiterCommand.NotifyCanExecuteChanged();
            }
        }

        public const String TitelPropertyName = "Titel";
        private String _titel = String.Empty;
        public String Titel
        {
            get => _titel;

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

        public const String TextPropertyName = "Text";
        private String _text = String.Empty;
        public String Text
        {
            get => _text;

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
        /// Set by SetNurAnzeigen from the user's permission; while true, both CanExecute checks
        /// return false and SetTitel shows the display title. SetNurAnzeigen always sets
        /// NurAnzeigenInvers to the opposite value.
        /// </summary>
        public const String NurAnzeigenPropertyName = "NurAnzeigen";
        private Boolean _nurAnzeigen;
        public Boolean NurAnzeigen
        {
            get => _nurAnzeigen;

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

        public const String NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        private Boolean _nurAnzeigenInvers;
        public Boolean NurAnzeigenInvers
        {
            get => _nurAnzeigenInvers;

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

        public const String EnterKeyTraversalPropertyName = "EnterKeyTraversal";
        /// <summary>
        /// The initializer reads the user configuration once at construction; OnLoaded reads it
        /// again, so the value current at load time is the one used.
        /// </summary>
        private Boolean _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
        public Boolean EnterKeyTraversal
        {
            get => _enterKeyTraversal;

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
        /// Recomputed by ValidateProperties: true only when every entry in ValidProperties is true.
        /// It starts false, so both commands stay disabled until the view has validated both
        /// required fields.
        /// </summary>
        public const String AllPropertiesValidPropertyName = "AllPropertiesValid";
        private Boolean _allPropertiesValid;
        public Boolean AllPropertiesValid
        {
            get => _allPropertiesValid;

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

        public const String NullTextPropertyName = "NullText";
        private String _nullText = AOResource.TXT_Pflichtfeld;
        public String NullText
        {
            get => _nullText;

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

        public const String ReportPropertyName = "Report";
        /// <summary>
        /// The record being edited. GetReport sets it to null first and only assigns a new or
        /// loaded instance on success; SpeichernExecute writes the editable fields back onto it
        /// before saving.
        /// </summary>
        private AMAMOLOReport _report;
        public AMAMOLOReport Report
        {
            get => _report;

            set
            {
                if (_report == value)
                {
                    return;
                }

                _report = value;
                OnPropertyChanged(ReportPropertyName);
            }
        }

        public const String ReportIDPropertyName = "ReportID";
        private Int32 _reportID;
        public Int32 ReportID
        {
            get => _reportID;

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
        public const String ModulIDPropertyName = "ModulID";
        private Int32 _modulID;
        public Int32 ModulID
        {
            get => _modulID;

            set
            {
                if (_modulID == value)
                {
                    return;
                }

                _modulID = value;
                OnPropertyChanged(ModulIDPropertyName);
            }
        }
        public const String ListReportTypPropertyName = "ListReportTyp";
        /// <summary>
        /// Filled at construction and again in OnLoaded; AOCleanup clears the list instance held
        /// here.
        /// </summary>
        private List<AOREReportTypLohn> _listReportTyp = AOREReportTypLohn.GetListReportTypLohn();
        public List<AOREReportTypLohn> ListReportTyp
        {
            get => _listReportTyp;

            set
            {
                if (_listReportTyp == value)
                {
                    return;
                }

                _listReportTyp = value;
                OnPropertyChanged(ListReportTypPropertyName);
            }
        }

        public const String ReportTypSelectedItemPropertyName = "ReportTypSelectedItem";
        private AOREReportTypLohn _reportTypSelectedItem;
        public AOREReportTypLohn ReportTypSelectedItem
        {
            get => _reportTypSelectedItem;
            set
            {
                if (_reportTypSelectedItem == value)
                {
                    return;
                }

                _reportTypSelectedItem = value;
                OnPropertyChanged(ReportTypSelectedItemPropertyName);

                // Choosing a type first clears ReportVorlageIgnorieren, which through its setter
                // also marks the data as changed. This setter does not assign ReportTypID itself.
                if (ReportTypSelectedItem != null)
                {
                    ReportVorlageIgnorieren = false;
                    // MNeuModus is also true in copy mode, so the copy flag is tested as well;
                    // only for a truly new report is the template flag taken from the first stored
                    // report of the selected type. The query uses its own short-lived context, and
                    // when no report of that type exists the flag stays false.
                    if (MNeuModus && !StartReportKopierModus)
                    {
                        using AOMandantLohnContextCore dbContext = new(AALGlobal.GLDatenbankMandantConnectionString);
                        AOMandantLohnContextCore.CheckDbConnectionOpen(dbContext);
                        List<AMAMOLOReport> ListTemp = new(AMADBLOReport.SelectAll(dbContext, ReportTypSelectedItem.ID));
                        if (ListTemp != null && ListTemp.Count > 0)
                        {
                            ReportVorlageIgnorieren = ListTemp[0].AMAREVorgabeIgnorieren.GetValueOrDefault();
                        }
                    }
                }
            }
        }

        public const String ReportTypIDPropertyName = "ReportTypID";
        private Int32 _reportTypID;
        public Int32 ReportTypID
        {
            get => _reportTypID;

            set
            {
                if (_reportTypID == value)
                {
                    return;
                }

                _reportTypID = value;
                OnPropertyChanged(ReportTypIDPropertyName);
                // Like ReportBezeichnung, ReportVorlageIgnorieren and ReportDefault, a real change
                // marks MDataChanged, including when GetReport or InitData fill the value from
                // code.
                MDataChanged = true;
            }
        }

        public const String ReportBezeichnungPropertyName = "ReportBezeichnung";
        private String _reportBezeichnung = String.Empty;
        public String ReportBezeichnung
        {
            get => _reportBezeichnung;

            set
            {
                if (_reportBezeichnung == value)
                {
                    return;
                }

                _reportBezeichnung = value;
                OnPropertyChanged(ReportBezeichnungPropertyName);
                MDataChanged = true;
            }
        }

        public const String ReportVorlageIgnorierenPropertyName = "ReportVorlageIgnorieren";
        private Boolean _reportVorlageIgnorieren;
        public Boolean ReportVorlageIgnorieren
        {
            get => _reportVorlageIgnorieren;

            set
            {
                if (_reportVorlageIgnorieren == value)
                {
                    return;
                }

                _reportVorlageIgnorieren = value;
                OnPropertyChanged(ReportVorlageIgnorierenPropertyName);
                MDataChanged = true;
            }
        }

        public const String ReportDefaultPropertyName = "ReportDefault";
        private Boolean _reportDefault;
        public Boolean ReportDefault
        {
            get => _reportDefault;

            set
            {
                if (_reportDefault == value)
                {
                    return;
                }

                _reportDefault = value;
                OnPropertyChanged(ReportDefaultPropertyName);
                MDataChanged = true;
            }
        }

        public const String ReportDefinitionPropertyName = "ReportDefinition";
        /// <summary>
        /// Layout loaded by GetReport; SpeichernExecute stores it only when not in new mode,
        /// otherwise a standard layout replaces it.
        /// </summary>
        private XtraReport _reportDefintion;
        public XtraReport ReportDefinition
        {
            get => _reportDefintion;

            set
            {
                if (_reportDefintion == value)
                {
                    return;
                }

                _reportDefintion = value;
                OnPropertyChanged(ReportDefinitionPropertyName);
            }
        }

        public const String IsEnabledReportTypPropertyName = "IsEnabledReportTyp";
        /// <summary>
        /// SetVisibilityButtons leaves this true only in new mode; edit and copy modes lock the
        /// type selection.
        /// </summary>
        private Boolean _isEnabledReportTyp = true;
        public Boolean IsEnabledReportTyp
        {
            get => _isEnabledReportTyp;

            set
            {
                if (_isEnabledReportTyp == value)
                {
                    return;
                }

                _isEnabledReportTyp = value;
                OnPropertyChanged(IsEnabledReportTypPropertyName);
            }
        }

        public const String IsVisibleButtonWeiterPropertyName = "IsVisibleButtonWeiter";
        private System.Windows.Visibility _isVisibleButtonWeiter;
        public System.Windows.Visibility IsVisibleButtonWeiter
        {
            get => _isVisibleButtonWeiter;

            set
            {
                if (_isVisibleButtonWeiter == value)
                {
                    return;
                }

                _isVisibleButtonWeiter = value;
                OnPropertyChanged(IsVisibleButtonWeiterPropertyName);
            }
        }

        public const String IsVisibleButtonSpeichernPropertyName = "IsVisibleButtonSpeichern";
        private System.Windows.Visibility _isVisibleButtonSpeichern;
        public System.Windows.Visibility IsVisibleButtonSpeichern
        {
            get => _isVisibleButtonSpeichern;

            set
            {
                if (_isVisibleButtonSpeichern == value)
                {
                    return;
                }

                _isVisibleButtonSpeichern = value;
                OnPropertyChanged(IsVisibleButtonSpeichernPropertyName);
                // SpeichernCanExecute tests this visibility first, so the command is re-queried
                // when it changes.
                SpeichernCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// Decides the database path: true passes the new-record mode to InsertOderUpdate and sends
        /// an Add message, false an Update. GetReport sets it to false only when an existing report
        /// was loaded outside copy mode, so it differs from StartReportNeuModus for copies.
        /// </summary>
        private Boolean MNeuModus = true;

        public UCReportDetailViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            // RelayCommand takes an Action, so the lambda drops the Boolean result that
            // WeiterExecute uses.
            SpeichernCommand = new RelayCommand(() => SpeichernExecute(), SpeichernCanExecute);
            WeiterCommand = new RelayCommand(WeiterExecute, WeiterCanExecute);

            AbbruchCommand = new RelayCommand(AbbruchExecute);

            ValidProperties = new Dictionary<String, Boolean>();
            // Seeding both required fields as invalid keeps the commands disabled until the view
            // asks the indexer about each of them.
            InitValidateDictonary();
        }

        private void OnLoaded()
        {
            try
            {
                EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;

                ListReportTyp = AOREReportTypLohn.GetListReportTypLohn();

                // GetReport fills the data properties through their setters, which sets
                // MDataChanged; it is reset right after so a freshly loaded dialog starts
                // unchanged and Save stays disabled in edit mode until a field is edited.
                GetReport(StartReport);

                MDataChanged = false;
                // Runs before SetTitel because the title depends on NurAnzeigen.
                SetNurAnzeigen();

                SetVisibilityButtons(StartReportNeuModus, StartReportKopierModus);

                SetTitel();

                // Uses MNeuModus as left by GetReport rather than StartReportNeuModus, so a loaded
                // copy focuses the name field.
                SetFocus(MNeuModus, StartReportKopierModus);
            }
            catch (Exception ex)
            {
                // An exception skips every remaining setup step; it is only logged, and the cursor
                // is still reset in the finally block.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// The field values are copied back onto Report, then the report is inserted or updated
        /// according to MNeuModus. Template and default flags are adjusted in the same context, so
        /// one SaveChanges commits both. The close message is sent outside the try block, so the
        /// dialog closes even when saving fails and only logs the error. It returns whether the
        /// report was saved.
        /// </summary>
        private bool SpeichernExecute()
        {
            bool gespeichert = false;
            AALGlobal.SetMouseCursorToWait();
            try
            {
                Report.AMAREReportID = ReportID;
                Report.AMAREReportTyp = ReportTypID;
                Report.AMAREBezeichnung = ReportBezeichnung;
                Report.AMAREVorgabeIgnorieren = ReportVorlageIgnorieren;
                Report.AMAREDefaultReport = ReportDefault;

                // StartReportNeuModus, not MNeuModus, chooses the layout. Example: a copy loads
                // with StartReportNeuModus false and MNeuModus true, so it keeps the copied
                // ReportDefinition yet takes the new-record path and is announced to the list with
                // Add.
                if (StartReportNeuModus)
                {
                    XtraReport StandardReport = AORETool.GetStandardReport(ReportTypID);
                    Report.Report = StandardReport;
                }
                else
                {
                    Report.Report = ReportDefinition;
                }

                using (AOMandantLohnContextCore dbContext = new(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(dbContext);
                    AMADBLOReport.InsertOderUpdate(dbContext, Report, MNeuModus);
                    AMADBLOReport.UpdateVorlageAndDefault(dbContext, Report);

                    dbContext.SaveChanges();
                }
                gespeichert = true;

                MDataChanged = false;

                // An existing report is sent to the list as Update and a new or copied one as Add;
                // the two messages also differ in their third argument.
                if (!MNeuModus)
                {
                    WeakReferenceMessenger.Default.Send(new SetOrAddInListUCReportsVerwaltungViewModelMessage(Report, MessageEnumListAction.Update, true));
                }
                else
                {
                    WeakReferenceMessenger.Default.Send(new SetOrAddInListUCReportsVerwaltungViewModelMessage(Report, MessageEnumListAction.Add, false));
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                // Reset again here so that a failed save also leaves the flag cleared before the
                // close message is sent.
                MDataChanged = false;
                AALGlobal.SetMouseCursorToNull();
            }

            Messenger.Send(new CloseWIReportDetailViewMessage(MessageEnumCloseAction.Close));
            return gespeichert;
        }

        /// <summary>
        /// Checks run in order: hidden button, read-only mode, then validity. Example: editing a
        /// stored report with valid fields returns MDataChanged, so the button stays disabled until
        /// a field changes. SetVisibilityButtons hides this button in new and copy modes, so there
        /// the check returns false and saving goes through Weiter.
        /// </summary>
        public Boolean SpeichernCanExecute()
        {
            if (IsVisibleButtonSpeichern != Visibility.Visible)
            {
                return false;
            }
            else
            {
                if (NurAnzeigen)
                {
                    return false;
                }

                if (AllPropertiesValid)
                {
                    if (StartReportKopierModus)
                    {
                        return true;
                    }
                    else
                    {
                        return MDataChanged;
                    }
                }
                else
                {
                    return AllPropertiesValid;
                }
            }
        }

        /// <summary>
        /// Weiter saves through SpeichernExecute and then opens the designer on the saved Report;
        /// when the save fails, the designer is not opened.
        /// SpeichernExecute resets the cursor in its finally block, so the cursor is set to wait
        /// again before the designer starts.
        /// </summary>
        private void WeiterExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                // A failed save returns at once: the designer is not started, the finally block
                // still runs, and the trailing close message is skipped.
                if (!SpeichernExecute())
                {
                    return;
                }
                AALGlobal.SetMouseCursorToWait();
                UCReportsVerwaltungViewModel WeitereReportsVerwaltungViewModel = new();
                AOREReportTool ReportTool = new();
                ReportTool.StartReportDesignTool(Report);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                MDataChanged = false;
                AALGlobal.SetMouseCursorToNull();
            }
            Messenger.Send(new CloseWIReportDetailViewMessage(MessageEnumCloseAction.Close));
        }

        /// <summary>
        /// Same rules as SpeichernCanExecute without the visibility test. Example: a new report
        /// with a type and a non-blank name is valid, and setting those fields marked MDataChanged,
        /// so the command is enabled.
        /// </summary>
        public Boolean WeiterCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }

            if (AllPropertiesValid)
            {
                if (StartReportKopierModus)
                {
                    return true;
                }
                else
                {
                    return MDataChanged;
                }
            }
            else
            {
                return AllPropertiesValid;
            }
        }

        /// <summary>
        /// Only asks the view to close; nothing is written to the database and the edited values
        /// remain in the properties.
        /// </summary>
        private void AbbruchExecute()
        {
            Messenger.Send(new CloseWIReportDetailViewMessage(MessageEnumCloseAction.Close));
        }

        /// <summary>
        /// Resets the editable fields through their setters, so any field that actually changes,
        /// for example a type ID going from a set value to 0, also sets MDataChanged. Used when no
        /// start report is given and in AOCleanup.
        /// </summary>
        private void InitData()
        {
            ReportID = 0;
            ModulID = 0;
            ReportTypID = 0;
            ReportBezeichnung = String.Empty;
            ReportVorlageIgnorieren = false;
            ReportDefault = false;
            ReportDefinition = null;
        }

        /// <summary>
        /// Three outcomes. A null pReport creates an empty Report and resets the fields, with
        /// MNeuModus left true. A positive ID that loads without error copies the stored values
        /// into the properties. An ID of zero or below, or a load error, leaves Report null and the
        /// fields untouched, and MNeuModus stays true.
        /// </summary>
        private void GetReport(AMAMOLOReport pReport)
        {
            Report = null;
            MNeuModus = true;

            AALStrukSelectReport Struk = new();
            try
            {
                if (pReport != null)
                {
                    if (pReport.AMAREReportID > 0)
                    {
                        using (AOMandantLohnContextCore DbContext = new(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(DbContext);
                            Struk = AMADBLOReport.SelectOne_NEU(DbContext, pReport);

                            if (Struk.StrukError.Error == false)
                            {
                                Report = Struk.Report;
                            }
                            else
                            {
                                // The cursor is reset before the modal error box so it is not
                                // shown as busy while the user reads the message.
                                AALGlobal.SetMouseCursorToNull();
                                string message = AOResource.MSG_Box_Report_altes_Format_Reportverwaltung;
                                WinUIMessageBox.Show(Application.Current.MainWindow, message, AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                        }
                    }

                    if (Report != null)
                    {
                        // Only a loaded report edited in place switches to update mode; in copy
                        // mode MNeuModus stays true so the record is saved as new.
                        if (!StartReportKopierModus)
                        {
                            MNeuModus = false;
                        }

                        ReportID = Report.AMAREReportID;
                        ReportTypID = Report.AMAREReportTyp;
                        ReportBezeichnung = Report.AMAREBezeichnung;
                        ReportVorlageIgnorieren = Report.AMAREVorgabeIgnorieren.GetValueOrDefault();
                        // A copy never inherits the default flag, so saving it does not mark a
                        // second report as default; all other fields, the ID included, are taken
                        // from the source.
                        if (StartReportKopierModus)
                        {
                            ReportDefault = false;
                        }
                        else
                        {
                            ReportDefault = Report.AMAREDefaultReport.GetValueOrDefault();
                        }

                        ReportDefinition = Report.Report;
                    }
                }
                else
                {
                    Report = new AMAMOLOReport();
                    InitData();
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        private void SetNurAnzeigen()
        {
            NurAnzeigen = false;
            NurAnzeigenInvers = true;
            // Starts editable and switches to read-only only when the permission lookup for the
            // Stammdaten group and the Report subgroup returns the Änderung code. If the user's
            // security group ID has no value, .Value throws, and OnLoaded's catch then skips the
            // remaining setup.
            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(
                            AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value,
                            (Int32)AALGlobal.AALLODbSicherheitsGruppe.Stammdaten,
                            (Int32)AALGlobal.AALLODbSicherheitsGruppeUntergruppe.Report,
                            (Int32)AALGlobal.AALLODbSicherheitsGruppeUntergruppe.Report)
                        == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Änderung)
            {
                NurAnzeigen = true;
                NurAnzeigenInvers = false;
            }
        }

        /// <summary>
        /// Everything starts hidden and locked. New mode shows Weiter and unlocks the type
        /// selection; copy mode shows Weiter with the type locked; plain editing shows only
        /// Speichern. If both flags are true, new mode wins because it returns first.
        /// </summary>
        private void SetVisibilityButtons(Boolean pNeuModus, Boolean pKopierModus)
        {
            IsVisibleButtonSpeichern = Visibility.Hidden;
            IsVisibleButtonWeiter = Visibility.Hidden;
            IsEnabledReportTyp = false;
            if (pNeuModus)
            {
                IsVisibleButtonWeiter = Visibility.Visible;
                IsEnabledReportTyp = true;
                return;
            }

            if (pKopierModus)
            {
                IsVisibleButtonWeiter = Visibility.Visible;
                return;
            }

            IsVisibleButtonSpeichern = Visibility.Visible;
        }

        /// <summary>
        /// Defaults to the entry title. With a Report present, read-only mode shows the display
        /// title, and otherwise the edit title unless copying. A copy, or a Report left null after
        /// loading, keeps the entry title.
        /// </summary>
        private void SetTitel()
        {
            Text = AOResource.TXT_Report_Erfassen;
            if (Report != null)
            {
                if (NurAnzeigen)
                {
                    Text = AOResource.TXT_Report_Anzeigen;
                }
                else
                {
                    if (!StartReportKopierModus)
                    {
                        Text = AOResource.TXT_Report_Aendern;
                    }
                }
            }
        }

        private void SetFocus(Boolean pNeuModus, Boolean pKopierModus)
        {
            // Last step of OnLoaded, so the busy cursor is cleared before focus moves. The message
            // carries the name of the view element to focus: the type combo for a new report, the
            // name field for copies and existing reports.
            AALGlobal.SetMouseCursorToNull();
            if (pNeuModus)
            {
                if (!pKopierModus)
                {
                    WeakReferenceMessenger.Default.Send(new SetFocusElementUCReportDetailViewMessage("comboBoxEditReportTyp"));
                }
                else
                {
                    WeakReferenceMessenger.Default.Send(new SetFocusElementUCReportDetailViewMessage("textEditReportBezeichnung"));
                }
            }
            else
            {
                WeakReferenceMessenger.Default.Send(new SetFocusElementUCReportDetailViewMessage("textEditReportBezeichnung"));
            }
        }

        private void InitValidateDictonary()
        {
            // Clearing first lets the method run again without duplicate-key errors from Add; both
            // entries restart as invalid.
            ValidProperties.Clear();

            ValidProperties.Add(ReportTypIDPropertyName, false);
            ValidProperties.Add(ReportBezeichnungPropertyName, false);
        }

        private void ValidateProperties()
        {
            // Returns at the first invalid entry. Example: {ReportTypID: true, ReportBezeichnung:
            // false} gives false, and both true gives true.
            foreach (Boolean ValidProperty in ValidProperties.Values)
            {
                if (ValidProperty == false)
                {
                    AllPropertiesValid = false;
                    return;
                }
            }
            AllPropertiesValid = true;
        }

        /// <summary>
        /// Returns the required-field message for the two validated properties, or null. Example:
        /// ReportTypID 0 gives the type message, and a name of only spaces gives the name message
        /// because IsNullOrWhiteSpace treats it as blank. Any other name falls through to the
        /// still-null ErrorMessage.
        /// </summary>
        public string ValidationDetail(String name)
        {
            String ErrorMessage = null;

            if (name == ReportTypIDPropertyName)
            {
                if (ReportTypID == 0)
                {
                    return AOResource.VAL_Reporttyp_Muss;
                }
            }
            if (name == ReportBezeichnungPropertyName)
            {
                if (String.IsNullOrWhiteSpace(_reportBezeichnung))
                {
                    return AOResource.VAL_Bezeichnung_Muss;
                }
            }

            return ErrorMessage;
        }

        /// <summary>
        /// No object-level error; validation is reported only per property through the indexer.
        /// </summary>
        public string Error => null;

        /// <summary>
        /// Called by WPF binding when it validates a bound property. Besides returning the message,
        /// each call records the result in ValidProperties, recomputes AllPropertiesValid and
        /// re-queries both commands, so validity only updates when the view asks.
        /// </summary>
        public string this[string name]
        {
            get
            {
                string msg = null;
                msg = ValidationDetail(name);
                ValidProperties[name] = string.IsNullOrEmpty(msg) ? true : false;
                ValidateProperties();
                SpeichernCommand.NotifyCanExecuteChanged();
                WeiterCommand.NotifyCanExecuteChanged();
                return msg;
            }
        }


        public void AOCleanup()
        {
            // InitData goes through the setters, so it can set MDataChanged again. The report type
            // list is cleared in place, and all messenger registrations of this instance are
            // removed before deactivation.
            InitData();
            ListReportTyp.Clear();

            Messenger.UnregisterAll(this);

            OnDeactivated();
        }
    }
}
