/*
 * Runs a dialog that lets the user pick a Quellensteuer tariff file, either text or zip, and then
 * read it for the current calendar year and write the parsed records to the payroll database.
 * EinlesenCommand starts a BackgroundWorker. Its DoWork handler opens its own database context and
 * calls EinlesenExecute, which unpacks a zip into a temp folder if needed and parses the text
 * file. It then bulk-copies the returned list, and any error travels back as the result's Message.
 * The completion handler hides the progress bar, re-enables the panel, and either shows the error
 * or asks whether to read another file, closing the view by messenger otherwise. The import button
 * depends on the IDataErrorInfo indexer having found the file name valid and on NurAnzeigen being
 * false.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using AOMessage = GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Dialogs;
using DevExpress.Xpf.WindowsUI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Besides MVVM state, the class implements IDataErrorInfo so WPF bindings drive validation,
    /// and IAOCleanup so the owner can reset it and unregister its messages.
    /// </summary>
    public class WIQuellensteuerTarifeEinlesenViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        /// <summary>
        /// Reassigned in the constructor with progress reporting and cancellation enabled and with
        /// the three handlers attached; only that instance is ever started.
        /// </summary>
        private readonly BackgroundWorker _worker = new();
        private Window _startOwnerWindow = new();

        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";

        public Window StartOwnerWindow
        {
            get => _startOwnerWindow;

            set
            {
                if (_startOwnerWindow == value)
                    return;

                _startOwnerWindow = value;
                OnPropertyChanged(StartOwnerWindowPropertyName);
            }
        }

        public const string DialogResultPropertyName = "DialogResult";
        private bool _dialogResult = false;

        public bool DialogResult
        {
            get => _dialogResult;

            set
            {
                if (_dialogResult == value)
                    return;

                _dialogResult = value;
                OnPropertyChanged(DialogResultPropertyName);
            }
        }

        public const string ResultPropertyName = "Result";
        /// <summary>
        /// Not filled anywhere in this class; AbbruchExecute and InitData set it to null.
        /// </summary>
        private ObservableCollection<Mehrsprachigkeit> _result = new();

        public ObservableCollection<Mehrsprachigkeit> Result
        {
            get => _result;

            set
            {
                if (_result == value) return;

                _result = value;
                OnPropertyChanged(ResultPropertyName);
            }
        }

        public const string AktuellerContentPropertyName = "AktuellerContent";
        private UserControl _aktuellerContent = new();

        public UserControl AktuellerContent
        {
            get => _aktuellerContent;

            set
            {
                if (_aktuellerContent == value) return;

                _aktuellerContent = value;
                OnPropertyChanged(AktuellerContentPropertyName);
            }
        }

        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        private bool _nurAnzeigen = false;

        public bool NurAnzeigen
        {
            get => _nurAnzeigen;

            set
            {
                if (_nurAnzeigen == value)
                    return;

                _nurAnzeigen = value;
                OnPropertyChanged(NurAnzeigenPropertyName);
            }
        }

        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        private bool _nurAnzeigenInvers = false;

        public bool NurAnzeigenInvers
        {
            get => _nurAnzeigenInvers;

            set
            {
                if (_nurAnzeigenInvers == value)
                    return;

                _nurAnzeigenInvers = value;
                OnPropertyChanged(NurAnzeigenInversPropertyName);
            }
        }

        public const string TitelPropertyName = "Titel";
        private string _titel = string.Empty;

        public string Titel
        {
            get => _titel;

            set
            {
                if (_titel == value)
                    return;

                _titel = value;
                OnPropertyChanged(TitelPropertyName);
            }
        }

        public const string TextPropertyName = "Text";
        private string _text = string.Empty;

        public string Text
        {
            get => _text;

            set
            {
                if (_text == value)
                    return;

                _text = value;
                OnPropertyChanged(TextPropertyName);
            }
        }

        public const string FontFamilyPropertyName = "FontFamily";
        /// <summary>
        /// Seeded from the user configuration at construction; OnLoaded reads the same setting
        /// again, so changes made after construction still apply when the view loads.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        public string FontFamily
        {
            get => _fontFamily;

            set
            {
                if (_fontFamily == value)
                    return;

                _fontFamily = value;
                OnPropertyChanged(FontFamilyPropertyName);
            }
        }

        public const string ZoomValuePropertyName = "ZoomValue";
        private double _zoomValue = 1;

        public double ZoomValue
        {
            get => _zoomValue;

            set
            {
                if (_zoomValue == value)
                    return;

                _zoomValue = value;
                OnPropertyChanged(ZoomValuePropertyName);
            }
        }

        public const string OpacityPropertyName = "Opacity";
        private double _opacity = 1;

        public double Opacity
        {
            get => _opacity;

            set
            {
                if (_opacity == value)
                    return;

                _opacity = value;
                OnPropertyChanged(OpacityPropertyName);
            }
        }

        public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";
        /// <summary>
        /// Taken from the user setting for Enter acting as Tab; it is refreshed in OnLoaded like
        /// FontFamily and ZoomValue.
        /// </summary>
        private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;

        public bool EnterKeyTraversal
        {
            get => _enterKeyTraversal;

            set
            {
                if (_enterKeyTraversal == value)
                    return;

                _enterKeyTraversal = value;
                OnPropertyChanged(EnterKeyTraversalPropertyName);
            }
        }

        public const string DateinamePropertyName = "Dateiname";
        /// <summary>
        /// Full path of the chosen tariff file; the indexer validates it, and EinlesenExecute
        /// branches on its last three characters.
        /// </summary>
        private string _dateiname = string.Empty;

        public string Dateiname
        {
            get => _dateiname;

            set
            {
                if (_dateiname == value)
                    return;

                _dateiname = value;
                OnPropertyChanged(DateinamePropertyName);
            }
        }

        public const string ProgressBarMinimumPropertyName = "ProgressBarMinimum";
        private double _progressBarMinimum;

        public double ProgressBarMinimum
        {
            get => _progressBarMinimum;

            set
            {
                if (_progressBarMinimum == value)
                    return;

                _progressBarMinimum = value;
                OnPropertyChanged(ProgressBarMinimumPropertyName);
            }
        }

        public const string ProgressBarMaximumPropertyName = "ProgressBarMaximum";
        private double _progressBarMaximum;

        public double ProgressBarMaximum
        {
            get => _progressBarMaximum;

            set
            {
                if (_progressBarMaximum == value)
                    return;

                _progressBarMaximum = value;
                OnPropertyChanged(ProgressBarMaximumPropertyName);
            }
        }

        public const string TextVerarbeitungsstatusPropertyName = "TextVerarbeitungsstatus";
        /// <summary>
        /// Carries the status text that DoWork reports through ReportProgress; the completion
        /// handler clears it again.
        /// </summary>
        private string _textVerarbeitungsstatus = string.Empty;

        public string TextVerarbeitungsstatus
        {
            get => _textVerarbeitungsstatus;

            set
            {
                if (_textVerarbeitungsstatus == value)
                    return;

                _textVerarbeitungsstatus = value;
                OnPropertyChanged(TextVerarbeitungsstatusPropertyName);
            }
        }

        public const string PanelIsEnabledPropertyName = "PanelIsEnabled";
        /// <summary>
        /// False while the worker is busy, so the bound input panel cannot start a second import or
        /// change the file mid-run.
        /// </summary>
        private bool _panelIsEnabled = true;

        public bool PanelIsEnabled
        {
            get => _panelIsEnabled;

            set
            {
                if (_panelIsEnabled == value)
                    return;

                _panelIsEnabled = value;
                OnPropertyChanged(PanelIsEnabledPropertyName);
            }
        }

        public const string ProgressBarVisibilityPropertyName = "ProgressBarVisibility";
        /// <summary>
        /// Visible only between the start of DoWork and the completion handler.
        /// </summary>
        private Visibility _progressBarVisibility = Visibility.Collapsed;

        public Visibility ProgressBarVisibility
        {
            get => _progressBarVisibility;

            set
            {
                if (_progressBarVisibility == value)
                    return;

                _progressBarVisibility = value;
                OnPropertyChanged(ProgressBarVisibilityPropertyName);
            }
        }

        public const string QSTHomepagePropertyName = "QSTHomepage";
        /// <summary>
        /// Opened in the system's default handler by OnClickQSTHomepage.
        /// </summary>
        private string _qSTHomepage = "https://www.estv.admin.ch/estv/de/home/direkte-bundessteuer/dbst-quellensteuer/qst-tarife-loehne.html";

        public string QSTHomepage
        {
            get => _qSTHomepage;

            set
            {
                if (_qSTHomepage == value)
                    return;

                _qSTHomepage = value;
                OnPropertyChanged(QSTHomepagePropertyName);
            }
        }

        public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
        /// <summary>
        /// Aggregate of ValidProperties, recomputed by ValidateProperties every time the indexer
        /// runs; it starts false, so the import stays disabled until a binding has queried
        /// validation at least once.
        /// </summary>
        private bool _allPropertiesValid = false;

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

        public const string NullTextPropertyName = "NullText";
        /// <summary>
        /// Placeholder text for required fields, taken from the resource strings.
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
        /// Maps property names to their last validation outcome. The indexer writes an entry for
        /// every name a binding queries, and any name other than Dateiname is always stored as
        /// valid.
        /// </summary>
        private Dictionary<string, bool> ValidProperties;

        public WIQuellensteuerTarifeEinlesenViewModel()
        {
            // Commands are created before validation is set up, because the indexer calls
            // EinlesenCommand.NotifyCanExecuteChanged and needs the command to exist.
            LoadedCommand = new RelayCommand(OnLoaded);
            CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
            DurchsuchenCommand = new RelayCommand(DurchsuchenExecute, DurchsuchenCanExecute);
            // The command runs EinlesenExecuteNeu, which only schedules the worker; the actual
            // reading happens in EinlesenExecute, called from DoWork.
            EinlesenCommand = new RelayCommand(EinlesenExecuteNeu, EinlesenCanExecute);
            AbbruchCommand = new RelayCommand(AbbruchExecute);
            QSTHomepageCommand = new RelayCommand(OnClickQSTHomepage);

            ValidProperties = new Dictionary<string, bool>();
            // The dictionary must exist before WPF first calls the indexer, which writes into it.
            InitValidateDictonary();

            _worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            _worker.DoWork += worker_DoWork;
            _worker.ProgressChanged += worker_ProgressChanged;
            _worker.RunWorkerCompleted += worker_RunWorkerCompleted;
        }

        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
        public RelayCommand DurchsuchenCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }
        public RelayCommand EinlesenCommand { get; private set; }
        public RelayCommand QSTHomepageCommand { get; private set; }

        /// <summary>
        /// Runs when the view is loaded. It reapplies the user settings, hides the progress bar,
        /// then sets the permission flags, the title and the initial focus in that order.
        /// </summary>
        private void OnLoaded()
        {
            EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;
            ProgressBarVisibility = Visibility.Collapsed;

            AlleQSTKantoneLesen();

            SetNurAnzeigen();
            SetTitel();
            SetFocus();
        }

        private void OnClose(CancelEventArgs e)
        {
            e.Cancel = false; //bei true, wird das Fenster nicht geschlossen
        }

        /// <summary>
        /// Preselects a start directory for the open dialog. If no file is chosen yet, it uses the
        /// user's Documents folder. Otherwise it uses the folder of the current file when that
        /// folder exists, and falls back to Documents if not.
        /// </summary>
        private void DurchsuchenExecute()
        {
            var DXSaveFileDialog = new DXOpenFileDialog();
            if (string.IsNullOrEmpty(Dateiname))
            {
                var pfadPersönlichenVerzeichnis = AOUGetWindowsFolder.GetPath(AOUGetWindowsFolder.KnownFolder.Documents);
                if (!string.IsNullOrEmpty(pfadPersönlichenVerzeichnis))
                {
                    DXSaveFileDialog.InitialDirectory = pfadPersönlichenVerzeichnis;
                }
            }
            else
            {
                var pfad = Path.GetDirectoryName(Dateiname);
                if (!string.IsNullOrEmpty(pfad) && AALGlobal.PathExist(pfad))
                {
                    DXSaveFileDialog.InitialDirectory = pfad;
                }
                if (string.IsNullOrEmpty(DXSaveFileDialog.InitialDirectory))
                {
                    var pfadPersönlichenVerzeichnis = AOUGetWindowsFolder.GetPath(AOUGetWindowsFolder.KnownFolder.Documents);
                    if (!string.IsNullOrEmpty(pfadPersönlichenVerzeichnis))
                    {
                        DXSaveFileDialog.InitialDirectory = pfadPersönlichenVerzeichnis;
                    }
                }
            }
            // Four filter entries; the first, combined entry is the one selected by default,
            // showing both .txt and .zip files.
            DXSaveFileDialog.Filter = "TXT und ZIP|*.txt;*.zip|TXT|*.txt|ZIP|*.zip|Alle|*.*";
            DXSaveFileDialog.DefaultExt = ".txt;.zip";

            DXSaveFileDialog.ShowDialog();
            // A file name of one character or less leaves Dateiname unchanged, so cancelling the
            // dialog keeps the previous choice; setting Dateiname triggers revalidation through
            // the bound indexer.
            if (DXSaveFileDialog.FileName.Length > 1)
            {
                Dateiname = DXSaveFileDialog.FileName;
            }
        }

        public bool DurchsuchenCanExecute()
        {
            return true;
        }

        /// <summary>
        /// A second click while the worker is running is ignored. After RunWorkerAsync, IsBusy is
        /// true, so the panel is disabled until the completion handler enables it again.
        /// </summary>
        private void EinlesenExecuteNeu()
        {
            if (!(_worker.IsBusy))
            {
                _worker.RunWorkerAsync();
            }
            PanelIsEnabled = !_worker.IsBusy;
        }

        /// <summary>
        /// Runs on the worker thread with the context DoWork created. It returns the parse result,
        /// and exceptions are turned into result.Message rather than thrown. DialogResult is set to
        /// true before any check, so it is true whenever an import was attempted.
        /// </summary>
        private AALStrukTestListQSTTarife EinlesenExecute(AOMandantLohnContextCore pContextMandantLohn)
        {
            DialogResult = true;
            var result = new AALStrukTestListQSTTarife();
            if (pContextMandantLohn != null && !string.IsNullOrEmpty(Dateiname))
            {
                try
                {
                    // Case-insensitive check of the last three characters: "tarife.Zip" gives
                    // "ZIP" and takes the extract path. A name shorter than three characters
                    // throws here and ends up in the catch as a message.
                    if (Dateiname[^3..].ToUpper() == "ZIP")
                    {
                        var fileDir = AALGlobal.GLLocalAppDataPfad + "\\Temp\\TempAOQSTTarifeExtract";
                        // A non-empty Message from the extraction stops the import and is returned
                        // as is.
                        result = AOUTools.ExtractZipToDirectory(Dateiname, fileDir);

                        if (string.IsNullOrEmpty(result.Message))
                        {
                            var fileName = AALGlobal.GetFilename(Dateiname);
                            // The extracted text file is expected to have the zip's name with
                            // "txt" in place of the last three characters. If GetFilename returns
                            // "tar24.zip", fileName[..^3] is "tar24." and the path becomes fileDir
                            // + "\tar24.txt".
                            var fileNameExtract = fileDir + "\\" + fileName[..^3] + "txt";
                            result = AOUTools.QuellensteuerTarifeEinlesen(pContextMandantLohn, fileNameExtract, AALGlobal.GLLOKalenderJahr);
                            // The temp folder is removed after parsing, so each zip import starts
                            // with a freshly extracted folder.
                            AALGlobal.DeleteDirectory(fileDir, true);
                        }
                    }
                    else
                    {
                        result = AOUTools.QuellensteuerTarifeEinlesen(pContextMandantLohn, Dateiname, AALGlobal.GLLOKalenderJahr);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                    result.Message = ex.GetBaseException().Message;
                }
            }
            return result;
        }

        /// <summary>
        /// The import is allowed only when NurAnzeigen is false and every tracked property
        /// validated without error.
        /// </summary>
        public bool EinlesenCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }
            else
            {
                return AllPropertiesValid;
            }
        }

        private void AbbruchExecute()
        {
            // Closes without a result; the view listens for the close message on the same
            // messenger.
            Result = null;
            Messenger.Send(new AOMessage.CloseWIQuellensteuerTarifeEinlesenViewMessage(AOMessage.MessageEnumCloseAction.Close));
        }

        private void OnClickQSTHomepage()
        {
            try
            {
                // An invalid address makes the Uri constructor throw, which is logged with the
                // error flag set to true instead of crashing the view.
                Uri? pUri = new(QSTHomepage);
                if (pUri != null)
                {
                    // UseShellExecute is needed on .NET Core and later for Process.Start to open
                    // an address in the default browser instead of treating it as an executable.
                    Process.Start(new ProcessStartInfo(pUri.ToString()) { UseShellExecute = true });
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
            }
        }

        /// <summary>
        /// Returns the dialog to its initial state; AOCleanup calls it so the next use starts
        /// without a file, result or visible progress.
        /// </summary>
        private void InitData()
        {
            DialogResult = false;
            Result = null;
            Dateiname = string.Empty;

            PanelIsEnabled = true;
            TextVerarbeitungsstatus = string.Empty;
            ProgressBarVisibility = Visibility.Collapsed;
        }

        private void SetFocus()
        {
            AALGlobal.SetMouseCursorToNull();
            // Asks the view, through the default weak-reference messenger, to focus the element
            // named buttonEditDateiname; the base Messenger used elsewhere is the same default
            // instance when the parameterless base constructor is used.
            WeakReferenceMessenger.Default.Send(new AOMessage.SetFocusEelementWIQuellensteuerTarifeEinlesenViewMessage("buttonEditDateiname"));
        }

        /// <summary>
        /// Starts with editing allowed. When the permission lookup for the logged-in user's
        /// security group returns Ausführen, NurAnzeigen becomes true, which disables the import
        /// through EinlesenCanExecute. NurAnzeigenInvers is always kept as its negation.
        /// </summary>
        private void SetNurAnzeigen()
        {
            NurAnzeigen = false;
            NurAnzeigenInvers = true;
            // The cast with ! throws if the logged-in user has no security group ID; OnLoaded does
            // not catch this.
            AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode berechtigung = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID!, 60, 601000, 601050);
            if (berechtigung == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Ausführen)
            {
                NurAnzeigen = true;
                NurAnzeigenInvers = false;
            }
        }

        private void SetTitel()
        {
            Titel = AOResource.BUT_QuellensteuerTarife_Einlesen;
        }

        private void SetOpacity(int pOpacityInProzent)
        {
            Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }

        private void AlleQSTKantoneLesen()
        {
            try
            {
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Runs on the thread pool. The context is created here and disposed at the end of the try
        /// block, so it lives exactly as long as parsing and writing.
        /// </summary>
        private void worker_DoWork(object? sender, DoWorkEventArgs e)
        {
            ProgressBarVisibility = Visibility.Visible;
            var worker = (BackgroundWorker)sender!;
            var result = new AALStrukTestListQSTTarife();
            string textByReportProgress = string.Empty;

            try
            {
                using var contextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                // Ensures the connection is open before EinlesenExecute and the bulk copy use it.
                AOMandantLohnContextCore.CheckDbConnectionOpen(contextMandantLohn);

                result = EinlesenExecute(contextMandantLohn);

                // Records are written only when parsing reported no message; otherwise the message
                // is passed on unchanged to the completion handler.
                if (string.IsNullOrEmpty(result.Message))
                {
                    textByReportProgress = String.Format(AOResource.TXT_QST_Einlesen_Tarife_in_Kalenderjahr, result.AnzahlRecords.ToString(), result.Kanton);
                    // The percentage is always 0; only the formatted count and canton text in
                    // UserState are used, and worker_ProgressChanged shows it as the status text.
                    worker.ReportProgress(0, textByReportProgress);
                    string startInfo = "Start Insert DB QST-Tarife für Kanton " + result.Kanton;
                    AALGlobalLog.Write(TraceLevel.Info, startInfo, false);
                    // The Info log lines before and after mark how long the bulk insert of
                    // result.ReturnList for this canton took.
                    AAPDBQuellensteuerTarife.DoBulkCopy(true, result.ReturnList);
                    string endInfo = "Ende Insert DB QST-Tarife für Kanton " + result.Kanton;
                    AALGlobalLog.Write(TraceLevel.Info, endInfo, false);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                result.Message = ex.GetBaseException().Message;
            }
            // Assigned after the catch, so the completion handler receives a result object even
            // when an exception was logged here.
            e.Result = result;
        }

        /// <summary>
        /// Raised on the thread that started the worker, which is the UI thread when the command
        /// fired, so bound properties and message boxes can be touched here.
        /// </summary>
        private void worker_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                var result = (AALStrukTestListQSTTarife)e.Result!;
                TextVerarbeitungsstatus = string.Empty;
                ProgressBarVisibility = Visibility.Collapsed;
                // IsBusy is already false at this point, so the panel is enabled again.
                PanelIsEnabled = !_worker.IsBusy;

                if (!string.IsNullOrEmpty(result.Message))
                {
                    WinUIMessageBox.Show((FrameworkElement)Application.Current.MainWindow, result.Message, AOResource.TXT_Hinweis, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {
                    // After success the user is asked whether to continue, with No as the default.
                    // Yes keeps the dialog and the file name for another import. No clears the
                    // file name and closes the view.
                    if (DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show((FrameworkElement)Application.Current.MainWindow, string.Format(AOResource.MSG_Box_QST_einlesen_erfolgreich, result.Kanton), AOResource.TXT_Hinweis, MessageBoxButton.YesNo, MessageBoxImage.Information, MessageBoxResult.No)
                        == MessageBoxResult.No)
                    {
                        Dateiname = string.Empty;
                        Messenger.Send(new AOMessage.CloseWIQuellensteuerTarifeEinlesenViewMessage(AOMessage.MessageEnumCloseAction.Close));
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Copies the status text that DoWork passed as UserState into the bound status text; a
        /// cast failure is logged rather than thrown.
        /// </summary>
        private void worker_ProgressChanged(object? sender, ProgressChangedEventArgs e)
        {
            try
            {
                TextVerarbeitungsstatus = (string)e.UserState!;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Dateiname is registered as valid up front; AllPropertiesValid still stays false until
        /// ValidateProperties first runs from the indexer.
        /// </summary>
        private void InitValidateDictonary()
        {
            ValidProperties.Clear();
            ValidProperties.Add(DateinamePropertyName, true);
        }

        /// <summary>
        /// All-or-nothing check: the first invalid entry sets AllPropertiesValid to false and
        /// stops; if no entry is invalid, it becomes true.
        /// </summary>
        private void ValidateProperties()
        {
            foreach (var validProperty in ValidProperties.Values)
            {
                if (!validProperty)
                {
                    AllPropertiesValid = false;
                    return;
                }
            }
            AllPropertiesValid = true;
        }

        /// <summary>
        /// Returns the error text for a property, or null when it is valid. For Dateiname, an empty
        /// or whitespace name gives VAL_Dateiname_Muss and a path that does not exist gives
        /// VAL_Datei_nicht_Vorhanden. Any other name is always valid.
        /// </summary>
        public string ValidationDetail(string name)
        {
            string? result = null;
            if (name == DateinamePropertyName)
            {
                if (string.IsNullOrWhiteSpace(_dateiname))
                {
                    return AOResource.VAL_Dateiname_Muss;
                }
                else if (!AALGlobal.FileExist(_dateiname))
                {
                    return AOResource.VAL_Datei_nicht_Vorhanden;
                }
            }
            return result;
        }

        /// <summary>
        /// No object-level error is reported; all validation is per property through the indexer.
        /// </summary>
        public string Error => null!;

        /// <summary>
        /// Called by WPF for each bound property with data-error validation. It records the outcome
        /// in ValidProperties, recomputes AllPropertiesValid and asks the Einlesen command to
        /// re-query EinlesenCanExecute, so the button follows the file name as it changes.
        /// </summary>
        public string this[string name]
        {
            get
            {
                string? result = null;
                result = ValidationDetail(name);
                ValidProperties[name] = string.IsNullOrEmpty(result) ? true : false;
                ValidateProperties();
                EinlesenCommand.NotifyCanExecuteChanged();
                return result;
            }
        }

        /// <summary>
        /// Resets the dialog state, drops every messenger registration of this instance and runs
        /// the recipient's deactivation, so the instance can be reused or discarded without stale
        /// handlers.
        /// </summary>
        public void AOCleanup()
        {
            InitData();
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }
    }
}
