/*
 * Lets users edit a report layout in the DevExpress designer and keep it in the database or in a
 * .repx file. AOREReportTool attaches the data source AORETool supplies for the report's type,
 * opens WIReportDesigner modally, cleans it up after it closes, and offers its own command that
 * writes the layout to a file. DataSetFileStorage is the designer's storage for one in-memory
 * report under a fixed ID, sending plain saves to the database and save-as to a file dialog.
 * CustomDesignerCommands blocks new documents and allows Save until the first successful database
 * write.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using DevExpress.Mvvm;
using DevExpress.Xpf.Reports.UserDesigner;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace GalneLor.Report
{
    # region class AOReportTool
    //**********************************************************************************************************************
    /// <summary>
    /// Klasse zum Verwalten der Reports.
    /// </summary>
    //**********************************************************************************************************************
    public class AOREReportTool
    {
        # region                      == Properties =====================================================================

        /// <summary>
        /// Report being designed; set by StartReportDesignTool and read by FileSpeichernExecute,
        /// which writes nothing while it is still null.
        /// </summary>
        AMAMOLOReport MReport;

        #region MFilename
        /// <summary>
        /// Full path chosen in the last confirmed save dialog; the layout is written there.
        /// </summary>
        private string MFilename = string.Empty;
        #endregion

        #region MSaveFilename
        /// <summary>
        /// File name only, without the folder, from the last confirmed save; offered as the default
        /// name when the dialog opens again.
        /// </summary>
        private string MSaveFilename = string.Empty;
        #endregion

        # endregion
        #region AOReportTool
        //=====================================================================================================================
        /// <summary>
        /// Konstruktor 
        /// </summary>
        //=====================================================================================================================
        public AOREReportTool()
        {
            // No report is held until StartReportDesignTool is called.
            MReport = null;
        }
        #endregion
        #region StartReportDesignTool
        //=====================================================================================================================
        /// <summary>
        /// Starten des Reportdesigners.
        /// </summary>
        //=====================================================================================================================
        public void StartReportDesignTool(AMAMOLOReport pReport)
        {
            // Any failure here, including one thrown inside the designer window, is logged and
            // swallowed, so the caller gets no result or exception.
            try
            {
                // A null report, or one whose Report layout is null, makes the call do nothing and
                // the designer never opens.
                if (pReport != null)
                {
                    // Stored before the layout check, so the tool keeps this report even when it
                    // has no layout and the designer does not open.
                    MReport = pReport;
                    if (pReport.Report != null)
                    {
                        DevExpress.XtraReports.UI.XtraReport lXtraReport = new();
                        // The freshly created report is replaced at once by the one AORETool
                        // returns for this report type; only its DataSource is used.
                        lXtraReport = AORETool.GetReportDataSource(MReport.AMAREReportTyp);

                        // Gives the stored layout the data source that matches its report type
                        // while leaving the layout itself as loaded.
                        MReport.Report.DataSource = lXtraReport.DataSource;

                        // The designer window receives the same AMAMOLOReport object this tool
                        // holds.
                        WIReportDesigner lReportDesigner = new() { MReport = MReport };
                        // ShowDialog blocks until the designer closes, so the cleanup below runs
                        // only after the user is finished.
                        lReportDesigner.ShowDialog();
                        // This assignment compiles only because WIReportDesigner implements
                        // IAOCleanup, and the object was just created, so the null-conditional
                        // call always reaches it.
                        IAOCleanup lCleanup = lReportDesigner;
                        lCleanup?.AOCleanup();
                    }
                }
            }
            catch (Exception ex)
            {
                // GetBaseException logs the innermost cause rather than any wrapping exception.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }
        #endregion


        #region FileSpeichernCommand
        //=====================================================================================================================
        /// <summary>
        /// ICommand property called FileSpeichernCommand.
        /// </summary>
        //=====================================================================================================================
        public ICommand FileSpeichernCommand
        {
            // A new DelegateCommand is created on every read of the property, so two reads return
            // different command objects.
            get { return new DelegateCommand<object>(FileSpeichernExecute, FileSpeichernCanExecute); }
        }
        #endregion
        #region FileSpeichernExecute
        //=====================================================================================================================
        /// <summary>
        /// FileSpeichernExecute method
        /// </summary>
        //=====================================================================================================================
        private void FileSpeichernExecute(object Context)
        {
            // Asks for a target file and writes the current layout there as .repx.
            SaveFileDialog lSFD = new();

            lSFD.DefaultExt = ".repx";
            lSFD.Title = Resources.Resources.AOResource.TXT_Report_speichern;

            // Default name order: the name from the previous confirmed save, otherwise the
            // resource default text.
            if (!string.IsNullOrEmpty(MSaveFilename))
            {
                lSFD.FileName = MSaveFilename;
            }
            else
            {
                lSFD.FileName = Resources.Resources.AOResource.TXT_Report;
            }

            // Filter entries alternate label and pattern separated by '|': .repx files first, then
            // all files.
            lSFD.Filter = "Reportdateien (.repx)|*.repx|Alle Dateien (*.*)|*.*";
            bool? lResult = lSFD.ShowDialog();
            // ShowDialog returns true only when the user confirms; false or null leaves both
            // stored names unchanged.
            if (lResult == true)
            {
                MFilename = lSFD.FileName;
                // The names are remembered even when no report is loaded and nothing is written,
                // so the next dialog still offers this name.
                MSaveFilename = lSFD.SafeFileName;
                if (!string.IsNullOrEmpty(MFilename) && MReport != null && MReport.Report != null)
                {
                    MReport.Report.SaveLayout(MFilename);
                }
            }
        }
        #endregion
        #region FileSpeichernCanExecute
        //=====================================================================================================================
        /// <summary>
        /// True wenn die Datei gespeichert werden kann.
        /// </summary>
        //=====================================================================================================================
        private bool FileSpeichernCanExecute(object Context)
        {
            // Always executable; the null checks inside the execute method cover the case of no
            // report.
            return true;
        }
        #endregion

    }
    #endregion
    #region class DataSetFileStorage
    //**********************************************************************************************************************
    /// <summary>
    /// Mit dieser Klasse wird der Reportdesigner über einen Datenpool angesteuert.
    /// </summary>
    //**********************************************************************************************************************
    public class DataSetFileStorage : IReportStorage
    {
        #region                       == Properties =====================================================================

        #region MReportID
        /// <summary>
        /// Fixed ID returned by Open and Save; Load ignores the ID it is handed, so every ID maps
        /// to the single report held here.
        /// </summary>
        private const string MReportID = "1";
        #endregion

        #region MReport
        /// <summary>
        /// Replaced by the constructor argument; Open and Save then overwrite its Report.
        /// </summary>
        private AMAMOLOReport MReport = new();
        #endregion

        #region MFilename
        /// <summary>
        /// Full path from the last confirmed save-as dialog of this storage instance.
        /// </summary>
        private string MFilename = string.Empty;
        #endregion

        #region MSaveFilename
        /// <summary>
        /// File name without folder from the last confirmed save-as; it takes precedence over the
        /// report title when the dialog is prefilled.
        /// </summary>
        private string MSaveFilename = string.Empty;
        #endregion

        #endregion
        #region DataSetFileStorage
        //===========================================================================================================
        /// <summary>
        /// Konstruktor
        /// </summary>
        //===========================================================================================================
        public DataSetFileStorage(AMAMOLOReport pReport)
        {
            // This storage edits the caller's AMAMOLOReport object, so layouts set by Open or Save
            // are seen by whoever holds it.
            MReport = pReport;
        }
        #endregion
        #region CanCreateNew
        //===========================================================================================================
        /// <summary>
        /// CanCreateNew.
        /// </summary>
        //===========================================================================================================
        public bool CanCreateNew()
        {
            // The designer is told it cannot create new reports here; CreateNew and
            // CreateNewSubreport return null to match.
            return false;
        }
        #endregion
        #region CanOpen
        //===========================================================================================================
        /// <summary>
        /// CanOpen.
        /// </summary>
        //===========================================================================================================
        public bool CanOpen()
        {
            return false;
        }
        #endregion
        #region CreateNew
        //===========================================================================================================
        /// <summary>
        /// CreateNew.
        /// </summary>
        //===========================================================================================================
        public DevExpress.XtraReports.UI.XtraReport CreateNew()
        {
            return null;
        }
        #endregion
        #region CreateNewSubreport
        //===========================================================================================================
        /// <summary>
        /// CreateNewSubreport.
        /// </summary>
        //===========================================================================================================
        public DevExpress.XtraReports.UI.XtraReport CreateNewSubreport()
        {
            return null;
        }
        #endregion
        #region GetErrorMessage
        //===========================================================================================================
        /// <summary>
        /// GetErrorMessage.
        /// </summary>
        //===========================================================================================================
        public string GetErrorMessage(Exception exception)
        {
            AALGlobal.SetMouseCursorToNull();
            // The box and the log get the full text of the innermost exception.
            DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, Resources.Resources.AOResource.TXT_Fehler + ": " + exception.GetBaseException().ToString(), Resources.Resources.AOResource.TXT_Fehler, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            AALGlobalLog.Write(TraceLevel.Error, exception.GetBaseException().ToString(), true);
            // The designer itself receives only the outer exception's short message.
            return exception.Message;
        }
        #endregion
        #region Load
        //===========================================================================================================
        /// <summary>
        /// Load.
        /// </summary>
        //===========================================================================================================
        public DevExpress.XtraReports.UI.XtraReport Load(string reportID, IReportSerializer designerReportSerializer)
        {
            // reportID and the serializer are ignored: whatever ID is requested, the report
            // currently held is returned, which is the one the constructor, Open or Save last set.
            return MReport.Report;
        }
        #endregion
        #region Open
        //===========================================================================================================
        /// <summary>
        /// Open.
        /// </summary>
        //===========================================================================================================
        public string Open(IReportDesignerUI designer)
        {
            string lstr;
            lstr = null;
            try
            {
                DevExpress.Xpf.Dialogs.DXOpenFileDialog lOpenFileDialog = new();
                lOpenFileDialog.InitialDirectory = string.Empty;
                lOpenFileDialog.Filter = "REPX|*.repx";
                lOpenFileDialog.DefaultExt = ".repx";
                // The dialog's return value is not checked; whether a file was chosen is judged
                // only by the FileName length below.
                lOpenFileDialog.ShowDialog();
                // Length greater than 1 treats an empty name as no selection; a one-character name
                // is also rejected.
                if (lOpenFileDialog.FileName.Length > 1)
                {
                    DevExpress.Xpf.Reports.UserDesigner.ReportDesigner lLocalDesigner = (DevExpress.Xpf.Reports.UserDesigner.ReportDesigner)(object)designer;
                    DevExpress.XtraReports.UI.XtraReport lXtraReport = new();

                    // Loading into a new report first means a LoadLayout exception leaves
                    // MReport.Report unchanged, because the assignment below is never reached.
                    lXtraReport.LoadLayout(lOpenFileDialog.FileName);

                    MReport.Report = lXtraReport;
                    // A non-null return is always the fixed ID; null means the user chose nothing
                    // or loading failed.
                    lstr = MReportID;
                }
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, Resources.Resources.AOResource.TXT_Fehler + ": " + ex.GetBaseException().ToString(), Resources.Resources.AOResource.TXT_Fehler, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }

            return lstr;
        }
        #endregion
        #region Save
        //===========================================================================================================
        /// <summary>
        /// Save.
        /// </summary>
        //===========================================================================================================
        public string Save(string reportID, IReportProvider reportProvider, bool saveAs, string reportTitle, IReportDesignerUI designer)
        {
            try
            {
                // The wait cursor is also reset by the finally block of SaveToDB or SaveToFile, so
                // it is back to normal before the outer finally runs.
                AALGlobal.SetMouseCursorToWait();

                // The designer's current layout replaces the held report first, so both save paths
                // write what is on screen.
                MReport.Report = reportProvider.GetReport();

                // Und Speichern
                if (saveAs == false)
                {
                    SaveToDB();
                }
                else
                {
                    SaveToFile(reportTitle);
                }
            }
            catch (Exception ex)
            {
                // Reached mainly by failures in GetReport; both helper methods catch their own
                // exceptions.
                DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, Resources.Resources.AOResource.TXT_Fehler_beim_speichern + ": " + ex.GetBaseException().ToString(), Resources.Resources.AOResource.TXT_Fehler, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }

            // The return depends only on saveAs: a plain save yields the fixed ID and a save-as
            // yields null, whatever the database step or dialog did.
            if (saveAs != true)
            {
                return MReportID;
            }

            return null;
        }
        #endregion

        #region SaveToDB
        //=====================================================================================================================
        /// <summary>
        /// Speichern des Reports in der Datenbank.
        /// </summary>
        //=====================================================================================================================
        private void SaveToDB()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();
                // A new context is created per save with the configured connection string and
                // disposed by the using block, so no connection outlives the call.
                using (AOMandantLohnContextCore lDBMandant = new(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lDBMandant);
                    // Writes the held report through AMADBLOReport, and SaveChanges on the next
                    // line commits it before the context is disposed.
                    Datenbank.AMADBLOReport.InsertOderUpdate(lDBMandant, MReport, false);
                    lDBMandant.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                // The full inner exception is shown to the user and logged; Save then continues as
                // if the call had succeeded.
                DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, Resources.Resources.AOResource.TXT_Fehler_beim_speichern + ": " + ex.GetBaseException().ToString(), Resources.Resources.AOResource.TXT_Fehler, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
        #endregion
        #region SaveToFile
        //=====================================================================================================================
        /// <summary>
        /// Speichern als Dialog.
        /// </summary>
        //=====================================================================================================================
        private void SaveToFile(string pReportName)
        {
            try
            {
                SaveFileDialog lSFD = new();

                lSFD.DefaultExt = ".repx";
                lSFD.Title = Resources.Resources.AOResource.TXT_Report_speichern;

                // Default name order: the last confirmed save-as name, then the title passed by
                // the designer, then the resource default. For example, after one save as A.repx,
                // later dialogs offer A.repx even for a report with another title.
                if (!string.IsNullOrEmpty(MSaveFilename))
                {
                    lSFD.FileName = MSaveFilename;
                }
                else if (!string.IsNullOrEmpty(pReportName))
                {
                    lSFD.FileName = pReportName;
                }
                else
                {
                    lSFD.FileName = Resources.Resources.AOResource.TXT_Report;
                }

                lSFD.Filter = "Reportdateien (.repx)|*.repx|Alle Dateien (*.*)|*.*";
                bool? lResult = lSFD.ShowDialog();
                // Only a confirmed dialog updates the stored names and writes the file; cancelling
                // changes nothing.
                if (lResult == true)
                {
                    MFilename = lSFD.FileName;
                    MSaveFilename = lSFD.SafeFileName;
                    if (!string.IsNullOrEmpty(MFilename) && MReport != null && MReport.Report != null)
                    {
                        MReport.Report.SaveLayout(MFilename);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures here are only logged, with no message box, unlike SaveToDB.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
        #endregion

    }
    #endregion


    #region class CustomDesignerCommands
    //**********************************************************************************************************************
    /// <summary>
    /// Diese Klasse überschreibt die Standardbefehle des Reportdesigners von DX.
    /// </summary>
    //**********************************************************************************************************************
    public class CustomDesignerCommands : DevExpress.Xpf.Reports.UserDesigner.ReportDesignerCommands
    {
        #region                      == Properties =====================================================================

        #region MReport
        /// <summary>
        /// Report that SaveDocument writes; replaced by the constructor argument.
        /// </summary>
        private AMAMOLOReport MReport = new();
        #endregion

        #region MCanNewDocument
        /// <summary>
        /// Gates CanSaveDocument: true from construction until the first successful database save,
        /// unless set again from outside through the public setter.
        /// </summary>
        public bool MCanNewDocument { get; set; }
        #endregion

        #endregion
        #region CustomDesignerCommands
        //===========================================================================================================
        public CustomDesignerCommands(AMAMOLOReport pReport)
        {
            MReport = pReport;
            // Save starts enabled for a new command set.
            MCanNewDocument = true;
        }
        #endregion
        #region CanNewDocument
        //===========================================================================================================
        protected override bool CanNewDocument()
        {
            // The designer is never allowed to create a new document through these commands.
            return false;
        }
        #endregion
        #region CanSaveDocument
        //===========================================================================================================
        protected override bool CanSaveDocument()
        {
            // Save stays enabled until SaveToDB succeeds once; a failed save leaves the flag true,
            // so the user can try again.
            return MCanNewDocument;
        }
        #endregion
        #region SaveDocument
        //===========================================================================================================
        protected override void SaveDocument()
        {
            // Every Save goes straight to the database, with no file dialog.
            SaveToDB();
        }
        #endregion
        #region OpenDocument
        //===========================================================================================================
        protected override void OpenDocument()
        {
            // Keeps the designer's standard open behaviour.
            base.OpenDocument();
        }
        #endregion

        #region SaveToDB
        //=====================================================================================================================
        /// <summary>
        /// Speichern des Reports in der Datenbank.
        /// </summary>
        //=====================================================================================================================
        private void SaveToDB()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();
                using (AOMandantLohnContextCore lDBMandant = new(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lDBMandant);
                    // Writes the AMAMOLOReport given to the constructor; unlike
                    // DataSetFileStorage.Save, it does not first fetch the layout from the
                    // designer.
                    Datenbank.AMADBLOReport.InsertOderUpdate(lDBMandant, MReport, false);
                    lDBMandant.SaveChanges();
                }

                // Nur einmal von hier aus speichern
                this.MCanNewDocument = false;
                // The flag is cleared only after SaveChanges returns, and a change notification
                // for MCanNewDocument is raised for any bound consumer.
                this.RaisePropertyChanged("MCanNewDocument");

            }
            catch (Exception ex)
            {
                // On failure the flag stays true and the error is both shown and logged.
                DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, Resources.Resources.AOResource.TXT_Fehler_beim_speichern + ": " + ex.GetBaseException().ToString(), Resources.Resources.AOResource.TXT_Fehler, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                // The cursor is reset on every path, whether or not the save succeeded.
                AALGlobal.SetMouseCursorToNull();
            }
        }
        #endregion

    }
    #endregion

}
