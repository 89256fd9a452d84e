/*
 * Backs a report management list. It loads all report records of the tenant database into
 * ListReport and tracks the selected row in AktuellerReport. Relay commands act on the selection:
 * open a modal detail window to create, rename or copy a report, open a design tool, delete,
 * export to XML and import from XML. Each selection change re-evaluates the command states, and
 * NurAnzeigen, computed from the user's security group when the view loads, disables the editing
 * commands and switches the button captions. Other parts of the program reach this class through
 * WeakReferenceMessenger, and AOCleanup clears the list and drops every registration.
 */
using GalneLor.Global;
using GalneLor.Utilities;
using AOMessage = GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Xml;
using System.Windows.Input;

namespace GalneLor.Report
{
    /// <summary>
    /// ObservableRecipient supplies OnPropertyChanged and a Messenger, which defaults to
    /// WeakReferenceMessenger.Default with this parameterless construction. IAOCleanup lets the
    /// owner call AOCleanup when the view is discarded.
    /// </summary>
    public class UCReportsVerwaltungViewModel : ObservableRecipient, IAOCleanup
    {
        // Properties ========================================================================================================
        // ----------------------------------------------------------------------------------------------------
        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        /// <summary>
        /// Read-only flag. It stays false until SetNurAnzeigen runs in OnLoaded, so every command
        /// predicate treats the user as having full rights before the view has loaded.
        /// </summary>
        private bool _nurAnzeigen;

        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        /// <summary>
        /// Only SetNurAnzeigen writes this, always as the negation of NurAnzeigen. Before the first
        /// load both flags are false, so they are complementary only after OnLoaded.
        /// </summary>
        private bool _nurAnzeigenInvers;

        // ----------------------------------------------------------------------------------------------------
        public const string TextPropertyName = "Text";
        /// <summary>
        /// Window title text, filled by SetTitel from the resource file when the view loads.
        /// </summary>
        private string _text = String.Empty;

        public const string ButtonTextAendernAnzeigenPropertyName = "ButtonTextAendernAnzeigen";
        /// <summary>
        /// The three caption fields below are filled together by SetToolTipText with either the
        /// "Anzeigen" or the "Aendern" resource set, depending on NurAnzeigen.
        /// </summary>
        private string _ButtonTextAendernAnzeigen = String.Empty;

        public const string ButtonTextAendernAnzeigenShortcutPropertyName = "ButtonTextAendernAnzeigenShortcut";
        /// <summary>
        /// Shortcut caption that belongs to the change/show button.
        /// </summary>
        private string _buttonTextAendernAnzeigenShortcut = String.Empty;

        public const string ButtonTextAendernAnzeigenBezPropertyName = "ButtonTextAendernAnzeigenBez";
        /// <summary>
        /// Caption for the rename/show-description button.
        /// </summary>
        private string _buttonTextAendernAnzeigenBez = String.Empty;

        // --------------------------------------------------------------------------------------------
        public const string FontFamilyPropertyName = "FontFamily";
        /// <summary>
        /// Taken from the user configuration at construction and read again in OnLoaded, so a
        /// configuration change made between those two points still reaches the view.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        public const string ListReportPropertyName = "ListReport";
        /// <summary>
        /// Grid item source. AlleReportsLesen replaces the whole instance, so a bound view learns
        /// of a reload through the ListReport property notification rather than through collection
        /// events.
        /// </summary>
        private ObservableCollection<Model.AMAMOLOReport> _listReport = new();

        public const string AktuellerReportPropertyName = "AktuellerReport";
        /// <summary>
        /// Selected grid row, or null when nothing is selected. Every CanExecute predicate that
        /// needs a target reads it.
        /// </summary>
        private Model.AMAMOLOReport? _aktuellerReport;

        // local Properties
        bool MNeuModus = true;

        // Konstruktor Konstruktor Konstruktor Konstruktor Konstruktor Konstruktor Konstruktor Konstruktor  
        public UCReportsVerwaltungViewModel()
        {

            // registrieren
            WeakReferenceMessenger.Default.Register<AOMessage.SetOrAddInListUCReportsVerwaltungViewModelMessage>(
                this, (r, m) =>
                {
                    // Update replaces the row at the current selection's position and moves the
                    // grid focus there, while Add appends the report. Any other ListAction value
                    // is ignored. The registration lives until AOCleanup unregisters all messages.
                    if (m.ListAction == AOMessage.MessageEnumListAction.Update) { SetReportInList(m.Report, true); }
                    else if (m.ListAction == AOMessage.MessageEnumListAction.Add) { AddReportInList(m.Report); }
                });

            // Commands
            // ----------------------------------------------------------------------------------------------------
            LoadedCommand = new RelayCommand(OnLoaded);
            // OnKeyDown has an empty body, so binding this command has no effect on key presses.
            KeyDownCommand = new RelayCommand<KeyEventArgs>(OnKeyDown);
            // ----------------------------------------------------------------------------------------------------
            ReportAktualisierenCommand = new RelayCommand(AktualisierenExecute, AktualisierenCanExecute);
            // The double-click command reuses AendernExecute without a CanExecute predicate, so it
            // also fires in read-only mode. AendernExecute itself returns early when nothing is
            // selected.
            ReportGridMouseDoubleClickCommand = new RelayCommand(AendernExecute);
            // The predicates read NurAnzeigen and AktuellerReport. Neu and Import depend only on
            // NurAnzeigen and are not in NotifyCanExecute's list, which is raised on selection
            // changes.
            ReportNeuCommand = new RelayCommand(NeuExecute, NeuCanExecute);
            ReportAendernCommand = new RelayCommand(AendernExecute, AendernCanExecute);
            ReportAendernBezeichnungCommand = new RelayCommand(AendernBezeichnungExecute, AendernBezeichnungCanExecute);
            ReportLoeschenCommand = new RelayCommand(LoeschenExecute, LoeschenCanExecute);
            ReportKopierenCommand = new RelayCommand(KopierenExecute, KopierenCanExecute);
            // ----------------------------------------------------------------------------------------------------
            ReportExportCommand = new RelayCommand(ReportExportExecute, ReportExportCanExecute);
            // Import needs no selection, while Export works on the selected report only.
            ReportImportCommand = new RelayCommand(ReportImportExecute, ReportImportCanExecute);
            // ----------------------------------------------------------------------------------------------------
            AbbruchCommand = new RelayCommand(AbbruchExecute);
        }

        // DXCommand Properties properties ===========================================================================
        // -----------------------------------------------------------------------------------------------------------
        public RelayCommand LoadedCommand { get; private set; }
        /// <summary>
        /// Each command property is assigned once in the constructor. The private setters keep
        /// views from replacing them.
        /// </summary>
        public RelayCommand<KeyEventArgs> KeyDownCommand { get; private set; }
        // -----------------------------------------------------------------------------------------------------------
        public RelayCommand ReportAktualisierenCommand { get; private set; }
        public RelayCommand ReportGridMouseDoubleClickCommand { get; private set; }
        public RelayCommand ReportNeuCommand { get; private set; }
        public RelayCommand ReportAendernCommand { get; private set; }
        public RelayCommand ReportAendernBezeichnungCommand { get; private set; }
        public RelayCommand ReportLoeschenCommand { get; private set; }
        public RelayCommand ReportKopierenCommand { get; private set; }
        // -----------------------------------------------------------------------------------------------------------
        public RelayCommand AbbruchCommand { get; private set; }
        // -------------------------------------------------------------------------------------------------
        public RelayCommand ReportExportCommand { get; private set; }
        public RelayCommand ReportImportCommand { get; private set; }

        // Properties ===================================================================================
        public bool NurAnzeigen
        {
            get { return _nurAnzeigen; }
            set
            {
                // The early return on an equal value suppresses redundant PropertyChanged events.
                // The same pattern repeats in every setter below.
                if (_nurAnzeigen == value) { return; }
                _nurAnzeigen = value;
                OnPropertyChanged(NurAnzeigenPropertyName);
            }
        }

        public bool NurAnzeigenInvers
        {
            get { return _nurAnzeigenInvers; }
            set
            {
                if (_nurAnzeigenInvers == value) { return; }
                _nurAnzeigenInvers = value;
                OnPropertyChanged(NurAnzeigenInversPropertyName);
            }
        }

        public string Text
        {
            get { return _text; }
            set
            {
                // String == compares by value, so assigning equal text with a different instance
                // raises no event.
                if (_text == value) { return; }
                _text = value;
                OnPropertyChanged(TextPropertyName);
            }
        }

        public string ButtonTextAendernAnzeigen
        {
            get { return _ButtonTextAendernAnzeigen; }
            set
            {
                if (_ButtonTextAendernAnzeigen == value) { return; }
                _ButtonTextAendernAnzeigen = value;
                OnPropertyChanged(ButtonTextAendernAnzeigenPropertyName);
            }
        }

        public string ButtonTextAendernAnzeigenShortcut
        {
            get { return _buttonTextAendernAnzeigenShortcut; }
            set
            {
                if (_buttonTextAendernAnzeigenShortcut == value) { return; }
                _buttonTextAendernAnzeigenShortcut = value;
                OnPropertyChanged(ButtonTextAendernAnzeigenShortcutPropertyName);
            }
        }

        public string ButtonTextAendernAnzeigenBez
        {
            get { return _buttonTextAendernAnzeigenBez; }
            set
            {
                if (_buttonTextAendernAnzeigenBez == value) { return; }
                _buttonTextAendernAnzeigenBez = value;
                OnPropertyChanged(ButtonTextAendernAnzeigenBezPropertyName);
            }
        }


        // Fonteinstellungen + Theme ---------------------------------------------------------------
        // -----------------------------------------------------------------------------------------
        public string FontFamily
        {
            get { return _fontFamily; }
            set
            {
                // Refreshed in OnLoaded from the user configuration, and the equality check keeps
                // an unchanged font from notifying.
                if (_fontFamily == value) { return; }
                _fontFamily = value;
                OnPropertyChanged(FontFamilyPropertyName);
            }
        }

        public ObservableCollection<Model.AMAMOLOReport> ListReport
        {
            get { return _listReport; }
            set
            {
                // The comparison here is by reference, so assigning a freshly loaded collection
                // always notifies, even when its content matches the old one.
                if (_listReport == value) { return; }
                _listReport = value;
                OnPropertyChanged(ListReportPropertyName);
            }
        }


        public Model.AMAMOLOReport? AktuellerReport
        {
            get { return _aktuellerReport; }
            set
            {
                // Returns before NotifyCanExecute when the selection is unchanged, so the command
                // states are re-evaluated only for a real change.
                if (_aktuellerReport == value) { return; }
                _aktuellerReport = value;
                // The selection property is raised before the commands re-check, so their
                // predicates already see the new value.
                OnPropertyChanged(AktuellerReportPropertyName);

                // Notify All Commands (because the can execute must be checked)
                // -------------------------------------------------------------------------------------------
                NotifyCanExecute();
            }
        }

        // ===============================================================================
        // AktualisierenCommand - AktualisierenCommand - AktualisierenCommand - AktualisierenCommand
        // ===============================================================================  
        private void AktualisierenExecute()
        {
            // Called with no report argument, so the reload asks the view to focus the first row
            // instead of reselecting a report.
            AlleReportsLesen();
        }

        public bool AktualisierenCanExecute()
        {
            // Refresh is available in every state, including read-only mode and when nothing is
            // selected.
            return true;
        }

        // ===============================================================================
        // NeuCommand - NeuCommand - NeuCommand - NeuCommand - NeuCommand -  NeuCommand
        // ===============================================================================
        private bool NeuCanExecute()
        {
            // Creating is blocked in read-only mode. A selection is not needed because the dialog
            // starts with no report.
            if (NurAnzeigen) { return false; }
            return true;
        }

        private void NeuExecute()
        {
            // StartReportDetail resets the cursor before its modal window opens. The finally block
            // here resets it again in case the call threw first.
            AALGlobal.SetMouseCursorToWait();
            // ==========
            try
            {
                // MNeuModus is shared with the rename and copy paths. Each path sets it
                // immediately before passing it, so no earlier value leaks in.
                MNeuModus = true;
                StartReportDetail(MNeuModus);
            }
            catch (Exception ex)
            {
                // Only the innermost exception is logged, and the user gets no other feedback
                // here.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        // ===============================================================================
        // ReportDetailCommand - ReportDetailCommand - ReportDetailCommand - ReportDetailCommand 
        // ===============================================================================

        // Ändern und Loeschen
        private void AendernExecute()
        {
            // Opens the design tool for the selected report after confirming that its row still
            // exists in the database.
            AALGlobal.SetMouseCursorToWait();
            // ==========

            try
            {
                if (AktuellerReport != null)
                {
                    // Two steps with two separate contexts: CheckExist counts matching rows, then
                    // SelectOne_NEU loads the full record. A count of 0 means the row is gone and
                    // ends in the not-found box.
                    int anzahlRecordGefunden = 0;
                    using (Datenbank.AOMandantLohnContextCore db = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        Datenbank.AOMandantLohnContextCore.CheckDbConnectionOpen(db);
                        // The count comes from the database, not from the list, so a row deleted
                        // by another session is detected here.
                        anzahlRecordGefunden = Datenbank.AMADBLOReport.CheckExist(db, AktuellerReport);
                    }

                    if (anzahlRecordGefunden > 0)
                    {
                        Model.AMAMOLOReport? _dbReport = null;
                        AALStrukSelectReport selRep = new();
                        using (Datenbank.AOMandantLohnContextCore db = new(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            Datenbank.AOMandantLohnContextCore.CheckDbConnectionOpen(db);
                            // The result carries an error flag alongside the report. Only a clear
                            // flag leads on to the design tool.
                            selRep = Datenbank.AMADBLOReport.SelectOne_NEU(db, AktuellerReport);

                            if (selRep.StrukError.Error == false)
                            {
                                // The design tool receives the freshly loaded database record, not
                                // the grid's list item.
                                _dbReport = selRep.Report;
                                AOREReportTool rp = new AOREReportTool();
                                // The call runs while this using block's context is still
                                // undisposed, and the context is disposed only once
                                // StartReportDesignTool returns.
                                rp.StartReportDesignTool(_dbReport);
                            }
                            else
                            {
                                // The wait cursor is cleared before the message box so the user
                                // can work with the box normally.
                                AALGlobal.SetMouseCursorToNull();
                                // altes Reportformat wurde gefunden
                                var msg = Resources.Resources.AOResource.MSG_Box_Report_altes_Format_Reportverwaltung;
                                DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, msg,
                                Resources.Resources.AOResource.TXT_Fehler,
                                MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                        }
                    }
                    else { AALGlobal.MsgBoxDatensatzAufDBNichtGefunden(); }
                }
            }
            catch (Exception ex)
            {
                // Database and design-tool errors end here. The finally block still restores the
                // cursor.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        public bool AendernCanExecute()
        {
            // Enabled only with a selection, and unlike Loeschen or Kopieren it stays enabled in
            // read-only mode.
            if (AktuellerReport == null) { return false; }
            return true;
        }

        // ===============================================================================
        //  AendernBezeichnungCommand  
        // ===============================================================================  
        private void AendernBezeichnungExecute()
        {
            // Opens the detail window in edit mode for the selected report, after loading it to
            // make sure it can still be read.
            AALGlobal.SetMouseCursorToWait();
            // ==========
            try
            {
                if (AktuellerReport != null)
                {
                    // Unlike AendernExecute there is no CheckExist step. A missing row shows up as
                    // a null Report while the error flag stays clear.
                    AALStrukSelectReport selRep = new();
                    using (Datenbank.AOMandantLohnContextCore db = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        Datenbank.AOMandantLohnContextCore.CheckDbConnectionOpen(db);
                        selRep = Datenbank.AMADBLOReport.SelectOne_NEU(db, AktuellerReport);
                    }

                    // The error flag is checked first. A load error shows the format message even
                    // if a Report object came back.
                    if (selRep.StrukError.Error == false)
                    {
                        if (selRep.Report != null)
                        {
                            // Edit mode: StartReportDetail passes a clone of AktuellerReport to
                            // the window, not the record loaded here.
                            MNeuModus = false;
                            StartReportDetail(MNeuModus);
                        }
                        else { AALGlobal.MsgBoxDatensatzAufDBNichtGefunden(); }
                    }
                    else
                    {
                        // Cursor reset before the error box, as in AendernExecute.
                        AALGlobal.SetMouseCursorToNull();
                        // altes Reportformat wurde gefunden
                        var msg = Resources.Resources.AOResource.MSG_Box_Report_altes_Format_Reportverwaltung;
                        DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, msg,
                        Resources.Resources.AOResource.TXT_Fehler,
                        MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the load or from the detail window are logged here.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Not gated by NurAnzeigen, so a read-only user can still open the description dialog,
        /// whose caption SetToolTipText switches to the show text.
        /// </summary>
        public bool AendernBezeichnungCanExecute()
        {
            if (AktuellerReport == null) { return false; }
            return true;
        }

        // ===============================================================================
        //  KopierenCommand  
        // ===============================================================================  
        private void KopierenExecute()
        {
            // Follows the same load-and-check sequence as AendernBezeichnungExecute but opens the
            // detail window in copy mode.
            AALGlobal.SetMouseCursorToWait();
            // ==========

            try
            {
                if (AktuellerReport != null)
                {
                    // The load only verifies that the report is readable. The window again
                    // receives a clone of the selection.
                    AALStrukSelectReport selRep = new();
                    using (Datenbank.AOMandantLohnContextCore db = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        Datenbank.AOMandantLohnContextCore.CheckDbConnectionOpen(db);
                        selRep = Datenbank.AMADBLOReport.SelectOne_NEU(db, AktuellerReport);
                    }

                    if (selRep.StrukError.Error == false)
                    {
                        // A null Report with a clear error flag means the row was not found.
                        if (selRep.Report != null)
                        {
                            MNeuModus = false;
                            // The second argument makes StartReportDetail set
                            // StartReportKopierModus on the window's view model.
                            StartReportDetail(MNeuModus, true); // Kopier Modus
                        }
                        else { AALGlobal.MsgBoxDatensatzAufDBNichtGefunden(); }
                    }
                    else
                    {
                        // Cursor reset before the error box is shown.
                        AALGlobal.SetMouseCursorToNull();
                        // altes Reportformat wurde gefunden
                        var msg = Resources.Resources.AOResource.MSG_Box_Report_altes_Format_Reportverwaltung;
                        DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, msg,
                        Resources.Resources.AOResource.TXT_Fehler,
                        MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the load or from the copy window are logged.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        public bool KopierenCanExecute()
        {
            // Copying creates data, so read-only mode blocks it before the selection is checked.
            if (NurAnzeigen) { return false; }
            if (AktuellerReport != null) { return true; }
            return false;
        }

        // ===============================================================================
        //  ReportExportCommand  
        // ===============================================================================  
        private void ReportExportExecute()
        {
            // Writes the selected report as a single-record XML file that ReportImportExecute can
            // read back.
            string defaultFilename = string.Empty;
            try
            {
                if (AktuellerReport != null)
                {
                    // Dialog setup: XML filter, restore of the previous directory and a suggested
                    // file name.
                    DevExpress.Xpf.Dialogs.DXSaveFileDialog dlg = new();
                    dlg.InitialDirectory = string.Empty;
                    dlg.Filter = "xml files (*.xml)|*.xml";
                    dlg.FilterIndex = 2;
                    dlg.RestoreDirectory = true;
                    defaultFilename = "ExportReport";
                    // The report description becomes the suggested name when it is not empty. For
                    // example, a description of "Lohnzettel" suggests "Lohnzettel", and an empty
                    // one suggests "ExportReport".
                    if (!string.IsNullOrEmpty(AktuellerReport.AMAREBezeichnung)) { defaultFilename = AktuellerReport.AMAREBezeichnung; }
                    dlg.FileName = defaultFilename;

                    // ShowDialog returns bool?, so a cancel (false) and null both skip the export.
                    if (dlg.ShowDialog() == true)
                    {
                        // An empty file name also skips the export, without a message.
                        if (!String.IsNullOrEmpty(dlg.FileName))
                        {
                            // Mauszeiger auf Warten setzen
                            AALGlobal.SetMouseCursorToWait();

                            // =======================  XML  ==================================
                            XmlDocument newXml = new();
                            // The document built here has the shape Backup > ExportReport[Export,
                            // DBVersion] > Lohn > rows. Import finds it with the XPath
                            // /Backup/ExportReport[@Export='ExportReport'], so these element and
                            // attribute names must stay in step with that query.
                            XmlDeclaration declaration = newXml.CreateXmlDeclaration("1.0", null, null);
                            // Sets the encoding on the declaration, which XmlDocument writes as
                            // the first line of the file.
                            declaration.Encoding = "utf-8";
                            newXml.AppendChild(declaration);
                            // Backup is the document element, so DocumentElement on the next line
                            // refers to this node.
                            XmlNode root = newXml.CreateElement("Backup");
                            newXml.AppendChild(root);
                            // Declares the standard xsi namespace prefix on the root element.
                            newXml.DocumentElement?.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");

                            // This node is attached to the root only once the report has been
                            // loaded.
                            XmlNode xnReport = newXml.CreateElement("ExportReport");

                            // The Export attribute value is what the import's XPath predicate
                            // matches.
                            XmlAttribute aKap = newXml.CreateAttribute("Export");
                            aKap.Value = "ExportReport";
                            xnReport.Attributes?.SetNamedItem(aKap);

                            // MandantDB Version + VariablenName f. Love einfügen
                            XmlAttribute aVersion = newXml.CreateAttribute("DBVersion");
                            // The tenant database version is stored in the file. Import rejects
                            // files whose version is below 1054 or missing.
                            string dbVersion = Datenbank.AMADBParameter.GetMandantDBParameter("MADBVE");
                            aVersion.Value = dbVersion;
                            xnReport.Attributes?.SetNamedItem(aVersion);

                            // -------- Lohn ---------
                            using (Datenbank.AOMandantLohnContextCore db = new(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                Datenbank.AOMandantLohnContextCore.CheckDbConnectionOpen(db);

                                // DataFromDBToXML takes a list, so the single report is wrapped in
                                // a one-element list.
                                List<Model.AMAMOLOReport> setReport = new();

                                AALStrukSelectReport selRep = new();
                                // The record is reloaded from the database instead of serialising
                                // the grid item.
                                selRep = Datenbank.AMADBLOReport.SelectOne_NEU(db, AktuellerReport);
                                // If the report cannot be loaded, nothing is saved and no message
                                // appears. Only the cursor is reset in finally.
                                if (selRep.Report != null)
                                {
                                    // group node
                                    XmlNode lNode = newXml.CreateElement("Lohn");

                                    //Datarecords setzen
                                    setReport.Add(selRep.Report);
                                    // "AMALOReport" is the element key under which the rows are
                                    // written. Import passes the same key to DataFromXMLToDB.
                                    AOUDatensicherung.DataFromDBToXML(newXml, lNode, setReport, "AMALOReport");

                                    xnReport.AppendChild(lNode);

                                    // Attached here so the tree is complete right before saving.
                                    root.AppendChild(xnReport);
                                    // Saving to the chosen path overwrites an existing file there.
                                    newXml.Save(dlg.FileName);

                                    // Cursor cleared before the success box so it does not show as
                                    // busy while the box is open.
                                    AALGlobal.SetMouseCursorToNull();
                                    // Export wurde erfolgreich abgeschlossen  
                                    DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, Resources.Resources.AOResource.MSG_Box_Report_Erfolgreich_exportiert,
                                        Resources.Resources.AOResource.TXT_Information,
                                        MessageBoxButton.OK, MessageBoxImage.Information);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Save or database errors are logged, and the user gets no message for them.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                // Also runs when the user cancelled the dialog, where no wait cursor was ever set.
                AALGlobal.SetMouseCursorToNull();
            }
        }

        public bool ReportExportCanExecute()
        {
            // Export is blocked in read-only mode, as are the other writing commands.
            if (NurAnzeigen) { return false; }
            if (AktuellerReport != null) { return true; }
            return false;
        }

        // ===============================================================================
        //  ReportImportCommand  
        // ===============================================================================
        private void ReportImportExecute()
        {
            // Reads an exported XML file and inserts its single report as a new database row.
            try
            {
                // The result of ShowDialog is not read. Whether to continue is decided only by the
                // FileName length on the next check.
                DevExpress.Xpf.Dialogs.DXOpenFileDialog dlg = new();
                dlg.InitialDirectory = string.Empty;
                dlg.Filter = "XML|*.xml";
                dlg.DefaultExt = ".xml";
                dlg.ShowDialog();

                // Continues only when the file name has more than one character.
                if (dlg.FileName.Length > 1)
                {
                    AALGlobal.SetMouseCursorToWait();

                    // Datei im XML Format einlesen
                    XmlDocument doc = new();
                    // Reads as UTF-8. The true argument lets a byte-order mark override that
                    // encoding, and 4096 is the buffer size.
                    System.IO.StreamReader srFile = new(dlg.FileName, System.Text.Encoding.UTF8, true, 4096);
                    doc.Load(srFile);

                    //  Lohn Bereich
                    string export = "ExportReport";
                    // Finds the ExportReport node whose Export attribute equals "ExportReport". A
                    // file without it goes to the error box below.
                    XmlNode? loveNode = doc.SelectSingleNode("/Backup/ExportReport[@Export='" + export + "']");
                    if (loveNode != null)
                    {
                        int exportDbVersion = 0;
                        // A missing DBVersion attribute leaves exportDbVersion at 0.
                        XmlNode? dbVersion = loveNode.Attributes?.GetNamedItem("DBVersion");
                        if (dbVersion != null)
                        {
                            // Convert.ToInt32 throws FormatException for non-numeric text, which
                            // ends in the outer catch and is only logged.
                            if (!string.IsNullOrEmpty(dbVersion.Value)) { exportDbVersion = Convert.ToInt32(dbVersion.Value); }
                        }

                        // 1054 = 23.02.26
                        if (exportDbVersion >= 1054)
                        {
                            // Reached only when the version is at least 1054. For example, a file
                            // with DBVersion 1050 goes to the old-format box, while 1054 or 1060
                            // are imported.
                            using (Datenbank.AOMandantLohnContextCore db = new(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                Datenbank.AOMandantLohnContextCore.CheckDbConnectionOpen(db);

                                // Lohn
                                var _readReports = AOUDatensicherung.DataFromXMLToDB<Model.AMAMOLOReport>(loveNode, "AMALOReport",
                                    AALGlobal.AALDatensicherungBereich.Lohn);

                                // A null result, or any count other than exactly one, imports
                                // nothing and shows no message. For example, a file with two
                                // report rows leaves the database unchanged.
                                if (_readReports != null)
                                {
                                    if (_readReports.Count == 1)
                                    {
                                        // Only the type, description and definition are copied.
                                        // The key is not taken from the file, so the insert
                                        // creates a new row instead of overwriting the source
                                        // report.
                                        Model.AMAMOLOReport? _newReport = new();
                                        _newReport.AMAREReportTyp = _readReports[0].AMAREReportTyp;
                                        _newReport.AMAREBezeichnung = _readReports[0].AMAREBezeichnung;
                                        _newReport.AMAREReportDefintion = _readReports[0].AMAREReportDefintion;
                                        // An imported report never becomes the default report.
                                        _newReport.AMAREDefaultReport = false;
                                        _newReport.AMAREVorgabeIgnorieren = false;
                                        // vorgabe ignorieren des vorhandenen Reports übernehmen
                                        if (ListReport != null && ListReport.Count > 0)
                                        {
                                            // The first existing report of the same type in the
                                            // current list supplies VorgabeIgnorieren. Without
                                            // one, the value stays false.
                                            Model.AMAMOLOReport? _nReport = ListReport.Where(w => w.AMAREReportTyp == _newReport.AMAREReportTyp).FirstOrDefault();
                                            if (_nReport != null)
                                            {
                                                _newReport.AMAREVorgabeIgnorieren = _nReport.AMAREVorgabeIgnorieren;
                                            }
                                        }

                                        // Insert returns the stored entity, and the following
                                        // SaveChanges writes it to the database.
                                        Model.AMAMOLOReport? _dbReport = Datenbank.AMADBLOReport.Insert(db, _newReport);
                                        _ = db.SaveChanges();

                                        // add new report to the list
                                        ListReport?.Add(_dbReport);

                                        // selektiern des neuen Vorgabe Report in GRID
                                        Model.AMAMOLOReport? aRep = ListReport?.Where(w => w.AMAREReportID == _newReport.AMAREReportID).FirstOrDefault();
                                        // The new row is selected by its ID. Setting
                                        // AktuellerReport also re-evaluates the commands.
                                        if (aRep != null)
                                        {
                                            AktuellerReport = aRep;
                                        }

                                        // Cursor reset before the success box is shown.
                                        AALGlobal.SetMouseCursorToNull();
                                        DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, Resources.Resources.AOResource.MSG_Box_Report_Erfolgreich_importiert,
                                            Resources.Resources.AOResource.TXT_Information,
                                            MessageBoxButton.OK, MessageBoxImage.Information);
                                    }
                                }
                            }
                        }
                        else // altes Format
                        {
                            // Old-format branch: the version is below 1054 or missing.
                            AALGlobal.SetMouseCursorToNull();
                            var msg = Resources.Resources.AOResource.MSG_Box_Report_altes_Format_Reportverwaltung_Import;
                            DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, msg,
                                   Resources.Resources.AOResource.TXT_Fehler,
                                   MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    else
                    {
                        // No matching ExportReport node: the file is not an export made by this
                        // view.
                        AALGlobal.SetMouseCursorToNull();
                        DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, Resources.Resources.AOResource.MSG_Box_Report_Fehler_importiert,
                            Resources.Resources.AOResource.TXT_Fehler, 
                            MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                // XML parse errors, bad version text and database errors are all logged here.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                // Resets the cursor on every path, including a cancelled dialog.
                AALGlobal.SetMouseCursorToNull();
            }
        }

        public bool ReportImportCanExecute()
        {
            // Import is blocked in read-only mode, and a selection is not needed.
            if (NurAnzeigen) { return false; }
            return true;
        }

        /// <summary>
        /// Shows the modal detail window. It dims the main window before opening and restores full
        /// opacity in finally, even after an exception.
        /// </summary>
        private void StartReportDetail(bool pNeuModus, bool pKopierModus = false)
        {
            // ==========
            try
            {
                // Opacity auf Main Window
                WeakReferenceMessenger.Default.Send(new AOMessage.OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

                // Reportdetail starten
                WIReportDetailView wnd = new WIReportDetailView();
                // A fresh view model is created for each call, so no state carries over between
                // dialogs.
                WIReportDetailViewModel ctx = new();
                // Kopier Modus
                ctx.StartReportKopierModus = false;
                // neuer Vorgangscode Modus
                ctx.StartReportNeuModus = pNeuModus;

                // New mode starts with no report. Copy mode can only be set in the else branch, so
                // a new report is never a copy.
                if (pNeuModus) { ctx.StartReport = null; }
                else
                {
                    // Edit and copy pass the result of Clone, not the list item itself. With no
                    // selection, the start report is null.
                    ctx.StartReport = AktuellerReport?.Clone<Model.AMAMOLOReport>();
                    // StartReportKopierModus was reset to false above, so only a true argument
                    // switches copy mode on.
                    if (pKopierModus) { ctx.StartReportKopierModus = true; }
                }

                // Set Owner
                wnd.Owner = System.Windows.Application.Current.MainWindow;
                // The window is owned by the main window and centered over it.
                wnd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // Uebergabe des Windows
                ctx.StartOwnerWindow = wnd;

                // The view model is attached only after it is fully configured.
                wnd.DataContext = ctx;

                // The cursor is reset before ShowDialog blocks, so the modal window does not open
                // with a wait cursor.
                AALGlobal.SetMouseCursorToNull();

                // das detail Fenster öffnen
                wnd.ShowDialog();

                // Runs after the modal window closes, and only for windows that implement
                // IAOCleanup.
                if (wnd is IAOCleanup cl) cl.AOCleanup();
                
                // Drops the local references once the window has been cleaned up.
                ctx = null;
                wnd = null;
            }
            catch (Exception ex)
            {
                // Errors while building or showing the window are logged. The finally block still
                // restores the opacity.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                // Opacity 100 is sent even if an error occurred, so the main window never stays
                // dimmed.
                AALGlobal.SetMouseCursorToNull();
                // Opacity auf Main Window
                WeakReferenceMessenger.Default.Send(new AOMessage.OpacityChangedUCMainModuleViewModelMessage(100));
            }
        }

        /// <summary>
        /// Deletes the selected report after an existence check and a confirmation question.
        /// </summary>
        private void LoeschenExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            // ==========
            try
            {
                if (AktuellerReport != null)
                {
                    // Existence check in its own context, as in AendernExecute. A count of 0 shows
                    // the not-found box.
                    int anzahlRecordGefunden = 0;
                    using (Datenbank.AOMandantLohnContextCore db = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        Datenbank.AOMandantLohnContextCore.CheckDbConnectionOpen(db);
                        anzahlRecordGefunden = Datenbank.AMADBLOReport.CheckExist(db, AktuellerReport);
                    }

                    if (anzahlRecordGefunden > 0)
                    {
                        // Cursor cleared before the Yes/No question appears.
                        AALGlobal.SetMouseCursorToNull();
                        // No is the default button, so pressing Enter does not delete.
                        if (DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, Resources.Resources.AOResource.MSG_Box_Report_Loeschen_Text,
                                Resources.Resources.AOResource.MSG_Box_Report_Loeschen_Titel,
                                MessageBoxButton.YesNo, MessageBoxImage.Question,
                                MessageBoxResult.No) == MessageBoxResult.Yes)
                        {
                            // The inner try keeps a failed delete from skipping the list update's
                            // guard. The item stays in the list when the database call throws.
                            try
                            {
                                using (Datenbank.AOMandantLohnContextCore db = new(AALGlobal.GLDatenbankMandantConnectionString))
                                {
                                    Datenbank.AOMandantLohnContextCore.CheckDbConnectionOpen(db);
                                    // Deletes the report, then clears the report ID in the e-mail
                                    // templates. One SaveChanges follows both calls.
                                    Datenbank.AMADBLOReport.Loeschen(db, AktuellerReport);
                                    // width table [dbo].[AMAMENVorlage] attribute AMAMENAMAREDefID
                                    Datenbank.AMADBMandantEMailVorlage.SetReportIDToNull(db, AktuellerReport.AMAREReportID);
                                    // The row leaves the grid only after SaveChanges has returned.
                                    _ = db.SaveChanges();
                                }
                                // aus der Liste löschen
                                _ = ListReport?.Remove(AktuellerReport);
                            }
                            catch (Exception inner_ex)
                            {
                                // A database failure is logged here, and the grid keeps the row.
                                AALGlobalLog.Write(TraceLevel.Error, inner_ex.GetBaseException().ToString(), true);
                            }
                        }
                    }
                    else { AALGlobal.MsgBoxDatensatzAufDBNichtGefunden(); }
                }
            }
            catch (Exception ex)
            {
                // Errors from the existence check are logged here.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        public bool LoeschenCanExecute()
        {
            // Blocked in read-only mode, and it also needs a selection.
            if (NurAnzeigen) { return false; }
            if (AktuellerReport == null) { return false; }
            return true;
        }

        // ===============================================================================
        // AbbruchCommand - AbbruchCommand - AbbruchCommand - AbbruchCommand - AbbruchCommand
        // ===============================================================================
        private void AbbruchExecute()
        {
            // Closing goes through the host via a message, not by closing a window here.
            CloseFenster();
        }

        /// <summary>
        /// Wird aufgerufen wenn Oeffnen des Fenster abgeschlossen ist
        /// </summary>
        private void OnLoaded()
        {
            // Registrieren
            WeakReferenceMessenger.Default.Unregister<AOMessage.OnChangedLOAlleDatenUCMainModulViewModelMessage>(this);
            // Unregistering first keeps a second Loaded event from registering the same recipient
            // twice, which WeakReferenceMessenger rejects with an exception.
            WeakReferenceMessenger.Default.Register<AOMessage.OnChangedLOAlleDatenUCMainModulViewModelMessage>(
                    this, (r, m) => { OnChangedLOAlleDatenNeuLesen(); });

            // Rereads the font in case the user configuration changed since construction.
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

            // Loads only when the list is empty, so reopening the view keeps the current list.
            // AOCleanup empties it, which forces a reread on the next load.
            if (ListReport.Count == 0) { AlleReportsLesen(); }

            // SetNurAnzeigen must run before SetToolTipText, which picks its captions from
            // NurAnzeigen.
            SetNurAnzeigen();
            SetTitel();
            SetToolTipText();

            // The list load already reset the cursor. This also covers the path where no load took
            // place.
            AALGlobal.SetMouseCursorToNull();
        }

        /// <summary>
        /// The key handler body is empty.
        /// </summary>
        private void OnKeyDown(KeyEventArgs pEventArgs) { }

        // +------------------------------------------------------------------
        /// <summary>
        /// Notify to all commands
        /// </summary>
        private void NotifyCanExecute()
        {
            try
            {
                // Re-checks the five commands that depend on the selection. Refresh, New and
                // Import are not listed.
                ReportAendernCommand.NotifyCanExecuteChanged();
                ReportAendernBezeichnungCommand.NotifyCanExecuteChanged();
                ReportLoeschenCommand.NotifyCanExecuteChanged();
                ReportKopierenCommand.NotifyCanExecuteChanged();
                ReportExportCommand.NotifyCanExecuteChanged();
            }
            catch (Exception ex)
            {
                // Errors while notifying are logged and do not stop the property setter.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        private void OnChangedLOAlleDatenNeuLesen()
        {
            try
            {
                // Triggered by the data-changed message registered in OnLoaded, so a change made
                // elsewhere reloads this list.
                AlleReportsLesen();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }
        // ==============================================================================
        // CloseFensterCommand - CloseFensterCommand - CloseFensterCommand - CloseFensterCommand
        // ==============================================================================

        private void CloseFenster()
        {
            try
            {
                // The host receives the close request together with the Report function
                // identifier.
                WeakReferenceMessenger.Default.Send(new
                               AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.Report));
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        // ==============================================================================
        // Load & Save Data 
        // ==============================================================================

        // Alle Reporte mit Datenbanken lesen
        // ================================================================================
        public void AlleReportsLesen(Model.AMAMOLOReport? pReport = null)
        {
            // Reloads ListReport from the database. With pReport it reselects by ID, and without
            // it asks the view to focus the first row.
            AALGlobal.SetMouseCursorToWait();
            // ==========
            try
            {
                using (Datenbank.AOMandantLohnContextCore db = new(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    Datenbank.AOMandantLohnContextCore.CheckDbConnectionOpen(db);

                    // Empties the old collection, which bound views may still hold, before the
                    // property is switched to the new one.
                    ListReport.Clear();
                    // The setter compares references, so the new collection from SelectAll always
                    // raises a notification.
                    ListReport = Datenbank.AMADBLOReport.SelectAll(db);
                    if (pReport != null)
                    {
                        // Matches by AMAREReportID, not by reference, because the reload produced
                        // new objects. When no row matches, AktuellerReport is left as it was.
                        Model.AMAMOLOReport? _rep = ListReport.Where(w => w.AMAREReportID == pReport.AMAREReportID).FirstOrDefault();
                        if (_rep != null) { AktuellerReport = _rep; }
                    }
                    else
                    {
                        // Setz Selektierung in erste Zeile
                        SetSelektierungAufErsteZeile();
                    }
                }
            }
            catch (Exception ex)
            {
                // A database error leaves the list as far as it got and is logged.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                // The cursor is restored on every path.
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Only sends the focus message to row 0. It does not set AktuellerReport itself.
        /// </summary>
        private void SetSelektierungAufErsteZeile()
        {
            try
            {
                // Selektierung in die erste Zeile setzen
                if (ListReport.Count > 0)
                {
                    // Sent only when the list has at least one row.
                    WeakReferenceMessenger.Default.Send(new AOMessage.SetFocusOnGridUCReportsVerwaltungViewMessage(0));
                }
            }
            catch (Exception ex)
            {
                // Messaging errors are logged.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        // +------------------------------------------------------------------
        // +------------------------------------------------------------------
        // +------------------------------------------------------------------
        private void SetNurAnzeigen()
        {
            // Starts from false so that a repeated call can lift read-only mode again.
            NurAnzeigen = false;
            // Only the Lesen activity code switches to read-only. Any other value returned leaves
            // full rights. A user without a security group is treated as read-only.
            if (!AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.HasValue) { NurAnzeigen = true; }
            else if (Datenbank.AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(
                AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value,
                        (int)AALGlobal.AALLODbSicherheitsGruppe.Stammdaten,
                        (int)AALGlobal.AALLODbSicherheitsGruppeUntergruppe.Report,
                        (int)AALGlobal.AALLODbSicherheitsGruppeUntergruppe.Report) == Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Lesen)
            { NurAnzeigen = true; }
            // Keeps the inverse flag in step after both branches above.
            NurAnzeigenInvers = !NurAnzeigen;
        }

        /// <summary>
        /// Chooses the show captions in read-only mode and the change captions otherwise.
        /// </summary>
        private void SetToolTipText()
        {
            try
            {
                // Must run after SetNurAnzeigen, which is the order OnLoaded uses.
                if (NurAnzeigen)
                {
                    ButtonTextAendernAnzeigen = Resources.Resources.AOResource.BUT_Anzeigen;
                    ButtonTextAendernAnzeigenShortcut = Resources.Resources.AOResource.BUT_Anzeigen_Shortcut;
                    ButtonTextAendernAnzeigenBez = Resources.Resources.AOResource.TXT_Bezeichnung_anzeigen;
                }
                else
                {
                    ButtonTextAendernAnzeigen = Resources.Resources.AOResource.BUT_Aendern;
                    ButtonTextAendernAnzeigenShortcut = Resources.Resources.AOResource.BUT_Aendern_Shortcut;
                    ButtonTextAendernAnzeigenBez = Resources.Resources.AOResource.TXT_Bezeichnung_aendern;
                }
            }
            catch (Exception ex)
            {
                // Resource lookup errors are logged.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        private void SetFocus()
        {
            try
            {
                // The row count is read into a local variable.
                int _rows = ListReport.Count;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        private void SetTitel()
        {
            try
            {
                // The title comes from the resource file, so it follows the UI language.
                Text = Resources.Resources.AOResource.TXT_ReportVerwaltung_Titel;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="pReport"></param>
        /// <param name="pRowCursorSetzen"></param>
        public void SetReportInList(Model.AMAMOLOReport? pReport, bool pRowCursorSetzen)
        {
            // Replaces the row at the position of the current selection with pReport. For example,
            // with the selection at index 3, row 3 is removed, pReport is inserted at 3, and row 3
            // gets the focus if pRowCursorSetzen is true.
            try
            {
                if (pReport != null)
                {
                    // IndexOf is -1 when nothing is selected or the selection is no longer in the
                    // list, and in that case nothing changes.
                    int index = ListReport.IndexOf(AktuellerReport);
                    if (index >= 0)
                    {
                        ListReport.RemoveAt(index);
                        ListReport.Insert(index, pReport);
                    }

                    if (index >= 0)
                    {
                        // Only moves the grid focus when the caller asks for it. The messenger
                        // handler always passes true.
                        if (pRowCursorSetzen)
                        {
                            WeakReferenceMessenger.Default.Send(new AOMessage.SetFocusedRowUCReportsVerwaltungViewMessage(index));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Appends a report sent by the Add message and asks the view to focus it.
        /// </summary>
        public void AddReportInList(Model.AMAMOLOReport? pReport)
        {
            try
            {
                if (pReport != null)
                {
                    ListReport.Add(pReport);

                    // IndexOf returns the first item that compares equal. For a list of 5 rows the
                    // new item is normally at index 5, unless an earlier item compares equal.
                    int index = ListReport.IndexOf(pReport);
                    if (index >= 0)
                    {
                        // Neuen Tag auf aktuelle Zeile wenn möglich setzen 
                        WeakReferenceMessenger.Default.Send(new AOMessage.SetFocusedRowUCReportsVerwaltungViewMessage(index));
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and the list keeps whatever was added.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        // Cleanup
        // ===================
        public void AOCleanup()
        {
            // Clearing the list makes the next OnLoaded read from the database again.
            ListReport.Clear();

            // Removes the message registered in OnLoaded. UnregisterAll below also drops the
            // constructor's Update/Add registration, because Messenger here is
            // WeakReferenceMessenger.Default.
            WeakReferenceMessenger.Default.Unregister<AOMessage.OnChangedLOAlleDatenUCMainModulViewModelMessage>(this);
            base.Messenger.UnregisterAll(this);
            // OnDeactivated is called directly here rather than by switching IsActive.
            base.OnDeactivated();
        }
    }
}
