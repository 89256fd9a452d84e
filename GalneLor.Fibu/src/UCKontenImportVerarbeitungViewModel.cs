/*
 * Runs the final step of a chart-of-accounts import wizard. When the page loads, OnLoaded resets
 * the progress display and starts a BackgroundWorker. Its DoWork handler copies the files selected
 * on the parent's base-data page and hands them to DatenVerarbeiten. In one database transaction,
 * DatenVerarbeiten finds or creates a period per file and replaces that period's accounts with
 * rows built by SetKontoFromXML. The result travels through MTestDatenImport to the completion
 * handler, which either shows the error and aborts the wizard, or deletes the source files,
 * enables Finish and sends a period refresh message.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.AOFibuToLohn_Kontenplan.V001;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.WindowsUI;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;

namespace GalneLor.Fibu
{
    /// <summary>
    /// Wizard page view model for the processing step. Header, Description and the Show and Can
    /// flags it sets are not declared here, so they come from WizardSeiteBaseKontenImport.
    /// </summary>
    public class UCKontenImportVerarbeitungViewModel : WizardSeiteBaseKontenImport
    {
        /// <summary>
        /// Single worker for the whole import. It is created and wired in the constructor, and its
        /// IsBusy flag keeps a second run from starting.
        /// </summary>
        private BackgroundWorker MWorkerDatenImport = null;

        private Dictionary<string, bool> ValidProperties = new Dictionary<string, bool>();

        public RelayCommand LoadedCommand { get; private set; }

        public WIKontenImportierenViewModel ParentViewModel { get; set; }

        /// <summary>
        /// Carries the import result from DoWork to the completion handler, which chooses the error
        /// or success path by its Error flag.
        /// </summary>
        AALStrukError MTestDatenImport = new AALStrukError();

        private int _progressbarMaximun;

        // The <see cref="ProgressbarMaximun" /> property's name.
        public const string ProgressbarMaximunPropertyName = "ProgressbarMaximun";
        /// <summary>
        /// Upper bound of the progress bar. During a run it is the total account count of all
        /// selected files.
        /// </summary>
        public int ProgressbarMaximun
        {
            get { return _progressbarMaximun; }
            set
            {
                // Equal values are ignored, so PropertyChanged is raised only on a real change.
                // The other progress and visibility properties follow the same pattern.
                if (_progressbarMaximun == value) { return; }

                _progressbarMaximun = value;
                OnPropertyChanged(ProgressbarMaximunPropertyName);
            }
        }

        private int _progressbarValue;

        // The <see cref="ProgressbarValue" /> property's name.
        public const string ProgressbarValuePropertyName = "ProgressbarValue";
        /// <summary>
        /// Number of accounts converted so far, fed by the worker's progress reports.
        /// </summary>
        public int ProgressbarValue
        {
            get { return _progressbarValue; }
            set
            {
                if (_progressbarValue == value) { return; }

                _progressbarValue = value;
                OnPropertyChanged(ProgressbarValuePropertyName);
            }
        }

        private int _progressbarMinimum;

        // The <see cref="ProgressbarMinimum" /> property's name.
        public const string ProgressbarMinimumPropertyName = "ProgressbarMinimum";
        public int ProgressbarMinimum
        {
            get { return _progressbarMinimum; }
            set
            {
                if (_progressbarMinimum == value) { return; }

                _progressbarMinimum = value;
                OnPropertyChanged(ProgressbarMinimumPropertyName);
            }
        }

        private Visibility _visibilityProgressBar = Visibility.Collapsed;

        // The <see cref="VisibilityProgressBar" /> property's name.
        public const string VisibilityProgressBarPropertyName = "VisibilityProgressBar";
        public Visibility VisibilityProgressBar
        {
            get { return _visibilityProgressBar; }
            set
            {
                if (_visibilityProgressBar == value) { return; }

                _visibilityProgressBar = value;
                OnPropertyChanged(VisibilityProgressBarPropertyName);
            }
        }
        
        private Visibility _visibilityTextVerarbeitungAusfuehren = Visibility.Collapsed;

        // The <see cref="VisibilityTextVerarbeitungAusfuehren" /> property's name.
        public const string VisibilityTextVerarbeitungAusfuehrenPropertyName = "VisibilityTextVerarbeitungAusfuehren";
        /// <summary>
        /// Made visible by DoWork and hidden again by the completion handler, so it shows only
        /// while the import runs.
        /// </summary>
        public Visibility VisibilityTextVerarbeitungAusfuehren
        {
            get { return _visibilityTextVerarbeitungAusfuehren; }
            set
            {
                if (_visibilityTextVerarbeitungAusfuehren == value) { return; }

                _visibilityTextVerarbeitungAusfuehren = value;
                OnPropertyChanged(VisibilityTextVerarbeitungAusfuehrenPropertyName);
            }
        }
        
        private Visibility _visibilityTextVerarbeitungBeendet = Visibility.Collapsed;

        // The <see cref="VisibilityTextVerarbeitungBeendet" /> property's name.
        public const string VisibilityTextVerarbeitungBeendetPropertyName = "VisibilityTextVerarbeitungBeendet";
        /// <summary>
        /// Made visible only at the end of a run without error.
        /// </summary>
        public Visibility VisibilityTextVerarbeitungBeendet
        {
            get { return _visibilityTextVerarbeitungBeendet; }
            set
            {
                if (_visibilityTextVerarbeitungBeendet == value) { return; }

                _visibilityTextVerarbeitungBeendet = value;
                OnPropertyChanged(VisibilityTextVerarbeitungBeendetPropertyName);
            }
        }

        /// <summary>
        /// Creates the worker with progress reporting and cancellation enabled and wires its three
        /// handlers. LoadedCommand runs OnLoaded, which starts the import.
        /// </summary>
        public UCKontenImportVerarbeitungViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);

            MWorkerDatenImport = new BackgroundWorker();
            MWorkerDatenImport.WorkerReportsProgress = true;
            MWorkerDatenImport.WorkerSupportsCancellation = true;
            this.MWorkerDatenImport.DoWork += new DoWorkEventHandler(worker_DoWork);
            this.MWorkerDatenImport.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            this.MWorkerDatenImport.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
        }

        /// <summary>
        /// Sets the page so only Finish is shown, disabled until the import succeeds, then resets
        /// the display and starts the worker. Exceptions are logged and not rethrown, so a failure
        /// here leaves the page without a running import.
        /// </summary>
        public void OnLoaded()
        {
            try
            {
                this.Header = AOResource.TXT_Header_GalneLor_Fibu_Kontenplan_Import_Verarbeitung;
                this.Description = AOResource.TXT_Description_GalneLor_Fibu_Kontenplan_Import_Verarbeitung;
                this.ShowBack = false;
                this.ShowNext = false;
                this.ShowFinish = true;
                this.CanFinish = false;

                InitData();
                StartWorkerDatenVerarbeiten();
            }
            catch(Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            }
        }

        public void InitData()
        {
            try
            {
                // Resets the progress range and hides all status elements. DoWork sets the real
                // maximum and makes them visible once the run starts.
                this.ProgressbarMinimum = 1;
                this.ProgressbarMaximun = 0;
                this.ProgressbarValue = 0;

                this.VisibilityProgressBar = Visibility.Hidden;
                this.VisibilityTextVerarbeitungAusfuehren = Visibility.Hidden;
                this.VisibilityTextVerarbeitungBeendet = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            }
        }

        private void StartWorkerDatenVerarbeiten()
        {
            try
            {
                // The wait cursor stays until the completion handler's finally block resets it.
                AALGlobal.SetMouseCursorToWait();

                // If the worker is already running, nothing new starts, and Back and Cancel keep
                // their current state.
                if (!this.MWorkerDatenImport.IsBusy)
                {
                    // Back and Cancel stay disabled for the whole run. Only the error path in the
                    // completion handler re-enables Cancel.
                    this.CanBack = false;
                    this.CanCancel = false;
                    this.MWorkerDatenImport.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            }
        }

        /// <summary>
        /// Imports all given files within one transaction and reports the outcome through the
        /// returned AALStrukError instead of throwing. A null or empty list opens no connection and
        /// returns the error object unchanged.
        /// </summary>
        private AALStrukError DatenVerarbeiten(List<AOFIStrukturen.AFIStrukKontenImportDateien> pListKontenImportDateienSelektiert, System.ComponentModel.BackgroundWorker pBackgroundWorker)
        {
            AALStrukError resERROR = new AALStrukError();

            int vZaehlerPeriodenID = 0;

            try
            {
                if (pListKontenImportDateienSelektiert != null && pListKontenImportDateienSelektiert.Count > 0)
                {
                    // Iterates a copy, so changes to the caller's list during the run do not
                    // affect the loop.
                    List<AOFIStrukturen.AFIStrukKontenImportDateien> vListKontenImportDateienSelektiert = new List<AOFIStrukturen.AFIStrukKontenImportDateien>(pListKontenImportDateienSelektiert);

                    using (AOMandantLohnContextCore vConMandant = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(vConMandant);

                        AALGlobalLog.Write(TraceLevel.Info, "Import Kontenplan - Start Transaktion", false, string.Empty);

                        // One transaction covers every file, so the deleted and inserted accounts
                        // of all periods are committed or rolled back together.
                        IDbContextTransaction vTransaktion = vConMandant.Database.BeginTransaction();

                        try
                        {
                            //Zaehler für Progressbar 
                            int vZaehlerProgressBar = 0;

                            // The progress counter is passed by ref and keeps counting across
                            // files. For example, files with 120 and 80 accounts report 1 to 120
                            // and then 121 to 200.
                            foreach (AOFIStrukturen.AFIStrukKontenImportDateien vKontenImportDateienSelektiert in vListKontenImportDateienSelektiert)
                            {
                                //prüfen ob es die Periode  bereits gibt
                                AMAMOFIPeriode vPeriodeGetDatum = AMADBFIPeriode.SelectOneAnhandVonBisDatum(vConMandant, 
                                                                                                             vKontenImportDateienSelektiert.PeriodenStart.GetValueOrDefault(),
                                                                                                             vKontenImportDateienSelektiert.PeriodenEnde.GetValueOrDefault());

                                // An existing period with the same start and end dates is reused.
                                // Its accounts are deleted first, so the file's accounts replace
                                // them instead of adding to them. Missing dates are looked up as
                                // default DateTime values.
                                if (vPeriodeGetDatum != null)
                                {
                                    vZaehlerPeriodenID = vPeriodeGetDatum.AMAPEPeriodeID;

                                    // EF Core turns the {0} placeholder into a command parameter,
                                    // and the delete runs inside the open transaction.
                                    vConMandant.Database.ExecuteSqlRaw("Delete from AMAFIKontoplan where AMAPEPeriodeID={0}", vZaehlerPeriodenID);
                                    vConMandant.SaveChanges();
                                }
                                else
                                {
                                    //Periode neu anlegen
                                    AMAMOFIPeriode vNeuePeriode = new AMAMOFIPeriode();
                                    vNeuePeriode.AMAPEBezeichnung = vKontenImportDateienSelektiert.PeriodenBezeichnung;
                                    vNeuePeriode.AMAPEDatumVon = vKontenImportDateienSelektiert.PeriodenStart;
                                    vNeuePeriode.AMAPEDatumBis = vKontenImportDateienSelektiert.PeriodenEnde;

                                    AMAMOFIPeriode vInsertPeriode = AMADBFIPeriode.Insert(vConMandant, vNeuePeriode);
                                    vConMandant.SaveChanges();

                                    //neue Periode anschreiben
                                    if (vInsertPeriode != null)
                                    {
                                        // The ID is read only after SaveChanges, once the new
                                        // period row has been written.
                                        vZaehlerPeriodenID = vInsertPeriode.AMAPEPeriodeID;
                                    }
                                }

                                // A period ID of zero or less throws. The catch below then rolls
                                // back every file processed so far.
                                if (vZaehlerPeriodenID > 0)
                                {
                                    List<AMAMOFIKontoplan> vDbListKontoplan = SetKontoFromXML(vZaehlerPeriodenID, vKontenImportDateienSelektiert.XMLDocument, ref vZaehlerProgressBar, pBackgroundWorker);

                                    // An empty list, from a file with no accounts, inserts nothing.
                                    // The period's old accounts stay deleted and the import still
                                    // counts as successful.
                                    if (vDbListKontoplan != null && vDbListKontoplan.Count > 0)
                                    {
                                        //Insert der Konten
                                        AMADBFIKontoplan.InsertList(vConMandant, vDbListKontoplan);
                                        vConMandant.SaveChanges();
                                    }
                                }
                                else
                                {
                                    throw new Exception("Keine Periode-ID vorhanden!");
                                }

                            }

                            // Reached only when every file was processed without an exception.
                            AALGlobalLog.Write(TraceLevel.Info, "Import Kontenplan - Start Datenbank Commit", false, string.Empty);
                            //Commit
                            vTransaktion.Commit();
                            AALGlobalLog.Write(TraceLevel.Info, "Import Kontenplan - Ende Datenbank Commit", false, string.Empty);

                        }
                        catch (Exception exAlles)
                        {
                            // The error is recorded only in this branch. The exception is not
                            // rethrown, so the caller sees the failure only through resERROR.
                            if (vTransaktion != null)
                            {
                                //Rollback
                                AALGlobalLog.Write(TraceLevel.Info, "Import Kontenplan - Start Fehler beim Zurückholen der Daten. Rollback (Ursprung wieder herstellen).", false, string.Empty);
                                vTransaktion.Rollback();
                                AALGlobalLog.Write(TraceLevel.Info, "Import Kontenplan - Ende Fehler beim Zurückholen der Daten. Rollback (Ursprung wieder herstellen).", false, string.Empty);
                                resERROR.Error = true;
                                resERROR.Message = exAlles.GetBaseException().ToString();
                                AALGlobalLog.Write(TraceLevel.Error, exAlles.GetBaseException().ToString(), false, string.Empty);
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Covers failures outside the inner try, such as opening the connection or
                // starting the transaction.
                resERROR.Error = true;
                resERROR.Message = ex.GetBaseException().ToString();
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            }

            return resERROR;
        }

        /// <summary>
        /// Converts the accounts of one file into rows for the given period. Account numbers are
        /// stored as text. If any account fails, the list is cleared and the exception is passed
        /// on to the caller.
        /// </summary>
        private List<AMAMOFIKontoplan> SetKontoFromXML(int pPeriodeID, Document pXMLDocumnet, ref int pZaehlerProgressBar, BackgroundWorker pBackgroundWorker)
        {
            List<AMAMOFIKontoplan> resList = new List<AMAMOFIKontoplan>();

            try
            {
                // If any precondition fails, including an empty account list, the method returns
                // an empty list, which the caller treats as nothing to insert.
                if (pPeriodeID > 0 && pXMLDocumnet != null && pXMLDocumnet.Kontenplan != null && pXMLDocumnet.Kontenplan.Count > 0)
                {
                    foreach (DocumentKonto vXMLDocumentKonto in pXMLDocumnet.Kontenplan)
                    {
                        AMAMOFIKontoplan vAMAMOFIKontoplan = new AMAMOFIKontoplan();

                        vAMAMOFIKontoplan.AMAPEPeriodeID = pPeriodeID;
                        vAMAMOFIKontoplan.AMAKPKontoNr = vXMLDocumentKonto.KtoNr.ToString();
                        vAMAMOFIKontoplan.AMAKPKontoTyp = vXMLDocumentKonto.KtoTyp;
                        vAMAMOFIKontoplan.AMAKPKontoTypSubTyp1 = vXMLDocumentKonto.SubTyp1;
                        vAMAMOFIKontoplan.AMAKPKontoTypSubTyp2 = vXMLDocumentKonto.SubTyp2;
                        vAMAMOFIKontoplan.AMAKPStatus = vXMLDocumentKonto.Status;
                        vAMAMOFIKontoplan.AMAKPBezeichnung = vXMLDocumentKonto.KtoName;
                        vAMAMOFIKontoplan.AMAKPWrgISOCode = vXMLDocumentKonto.IsoWc;
                        vAMAMOFIKontoplan.AMAKPMwStCodeSaldosatz = vXMLDocumentKonto.MwCodeSs;
                        vAMAMOFIKontoplan.AMAKPSpiegelKontoNr = vXMLDocumentKonto.SpKto.ToString();
                        vAMAMOFIKontoplan.AMAKPWertberichtigungKontoNr = vXMLDocumentKonto.WbKto.ToString();
                        vAMAMOFIKontoplan.AMAKPGewinnKontoNr = vXMLDocumentKonto.KtoGew.ToString();
                        vAMAMOFIKontoplan.AMAKPVerlustKontoNr = vXMLDocumentKonto.KtoVer.ToString();
                        vAMAMOFIKontoplan.AMAKPMwStSatzCode = vXMLDocumentKonto.MwSatzCd;
                        vAMAMOFIKontoplan.AMAKPMwStDetailCode = vXMLDocumentKonto.MwCodeNs;
                        vAMAMOFIKontoplan.AMAKPBuchungskreis = vXMLDocumentKonto.RechNr;
                        // The two VAT share values are cast to double for the entity.
                        vAMAMOFIKontoplan.AMAKPMwStKuerzungVorsteuer = (double)vXMLDocumentKonto.MwKv;
                        vAMAMOFIKontoplan.AMAKPMwStGeschaeftsanteil = (double)vXMLDocumentKonto.MwGa;
                        vAMAMOFIKontoplan.AMAKPBebuStatus = vXMLDocumentKonto.BStatus;

                        // Each row gets its own history stamp for the creator, creation date, last
                        // editor and change date fields.
                        ADBHistorie vHistory = ADBHistorie.SetHistorieForInsert();
                        vAMAMOFIKontoplan.AHIErsteller = vHistory.AHIErsteller;
                        vAMAMOFIKontoplan.AHIErstellDatum = vHistory.AHIErstellDatum;
                        vAMAMOFIKontoplan.AHIAenderer = vHistory.AHIAenderer;
                        vAMAMOFIKontoplan.AHIAenderungsDatum = vHistory.AHIAenderungsDatum;
                        vHistory = null;

                        resList.Add(vAMAMOFIKontoplan);

                        // Pauses 3 ms per account, so a plan of 1000 accounts adds about 3 seconds
                        // to the run.
                        Thread.Sleep(3);
                        // Reports the running account count, not a percentage. The ProgressChanged
                        // handler writes it straight into ProgressbarValue.
                        pBackgroundWorker.ReportProgress(++pZaehlerProgressBar);
                    }
                }
            }
            catch (Exception ex)
            {
                resList.Clear();
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
                throw;
            }

            return resList;
        }

        /// <summary>
        /// Runs on the worker thread. The maximum is first set to 100 and then replaced by the
        /// total account count once the selection is known. Without a selection, DatenVerarbeiten
        /// is not called and MTestDatenImport keeps its previous value.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            bool result = false;
            
            this.ProgressbarMaximun = 100;
            this.ProgressbarValue = 0;
            this.VisibilityTextVerarbeitungAusfuehren = Visibility.Visible;
            this.VisibilityProgressBar = Visibility.Visible;

            try
            {
                if (this.ParentViewModel != null && this.ParentViewModel.MKontenImportGrunddatenViewModel != null && 
                    this.ParentViewModel.MKontenImportGrunddatenViewModel.ListKontenplanImportDateinMultiSelected != null &&
                    this.ParentViewModel.MKontenImportGrunddatenViewModel.ListKontenplanImportDateinMultiSelected.Count > 0)
                {
                    List<AOFIStrukturen.AFIStrukKontenImportDateien> vListKontenplanImportDateinMultiSelected = new List<AOFIStrukturen.AFIStrukKontenImportDateien>(this.ParentViewModel.MKontenImportGrunddatenViewModel.ListKontenplanImportDateinMultiSelected);
                    
                    // Example: two files with 120 and 80 accounts give a maximum of 200, which the
                    // last progress report reaches exactly.
                    this.ProgressbarMaximun = vListKontenplanImportDateinMultiSelected.Sum(s => s.AnzahlKonten);
                    
                    // Stored in the field because the completion handler reads it from there.
                    MTestDatenImport = DatenVerarbeiten(vListKontenplanImportDateinMultiSelected, this.MWorkerDatenImport);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, string.Empty);
            }

            e.Result = result;
        }

        /// <summary>
        /// Runs after DoWork ends and branches on MTestDatenImport.Error.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                this.VisibilityTextVerarbeitungAusfuehren = Visibility.Hidden;
                this.VisibilityProgressBar = Visibility.Hidden;

                if (MTestDatenImport.Error == true)
                {
                    // On error, Finish is hidden and Cancel offered. The message box shows the
                    // stored error text below a fixed resource message, and then the parent wizard
                    // is aborted.
                    this.ShowFinish = false;
                    this.ShowCancel = true;
                    this.CanCancel = true;
                    // Resets the cursor before the modal message box appears. The finally block
                    // resets it again.
                    AALGlobal.SetMouseCursorToNull();
                    WinUIMessageBox.Show(Application.Current.MainWindow,
                                            AOResource.MSG_Box_GalneLor_Fibu_Kontenplan_Import_Fehler + Environment.NewLine + Environment.NewLine +
                                            MTestDatenImport.Message,
                                            AOResource.TXT_Fehler, 
                                            MessageBoxButton.OK, 
                                            MessageBoxImage.Error);

                    ParentViewModel.AbbruchExecute();
                }
                else
                {
                    //Datein loeschen
                    if (this.ParentViewModel != null && this.ParentViewModel.MKontenImportGrunddatenViewModel != null &&
                        this.ParentViewModel.MKontenImportGrunddatenViewModel.ListKontenplanImportDateinMultiSelected != null &&
                        this.ParentViewModel.MKontenImportGrunddatenViewModel.ListKontenplanImportDateinMultiSelected.Count > 0)
                    {
                        // Source files are deleted by their full path only on this success path,
                        // one per selected entry.
                        foreach (AOFIStrukturen.AFIStrukKontenImportDateien vLohnImportDateienMultiSelected in this.ParentViewModel.MKontenImportGrunddatenViewModel.ListKontenplanImportDateinMultiSelected)
                        {
                            AALGlobal.DateiLoeschen(vLohnImportDateienMultiSelected.VerzeichnisUndDateiName);
                        }
                    }

                    // Finish becomes usable only here, at the end of a successful run.
                    this.VisibilityTextVerarbeitungBeendet = Visibility.Visible;
                    this.ShowCancel = false;
                    this.CanFinish = true;

                    //Einen send vom Fibu Kontenimport an die Main wg. Refresh der Perioden ... 
                    WeakReferenceMessenger.Default.Send<RefreshFIPeriodeUCMainModulViewModel>(new RefreshFIPeriodeUCMainModulViewModel("LohnDatensicherungEingelesen"));
                }

                // The finally block still runs after this return, so the cursor is reset on both
                // paths.
                return;
            }
            catch(Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Raised for each ReportProgress call. ProgressPercentage carries the running account
        /// count.
        /// </summary>
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                this.ProgressbarValue = e.ProgressPercentage;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            }
        }
    }
}
