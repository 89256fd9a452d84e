/*
 * Backs a WPF window that shows the stored request and response XML of one electronic payroll
 * transmission log entry and lets the user save either one to an XML file. The caller fills
 * StartLogDetail, and the load command copies its Request and Response into bindable text
 * properties, re-indenting each when it parses as XML. Setting either text property re-queries the
 * matching save command, so a save button is only enabled while its text is non-empty. Saving
 * reloads the job detail row from the tenant database and writes that stored XML, not the
 * reformatted display text. Cancel and cleanup reset the state and talk to the view only through
 * messenger messages.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

using DevExpress.Xpf.Dialogs;
using DevExpress.Xpf.WindowsUI;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Resources;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using System.Xml;
using DevExpress.Xpf.Docking.Base;

namespace GalneLor.Lohn
{
    /// <summary>
    /// View model for the log-detail dialog; it derives from ObservableRecipient, so the Messenger
    /// it sends on comes from the toolkit, and AOCleanup is its teardown entry point.
    /// </summary>
    public class WIEektronischeLohnmeldungLogDetailViewModel : ObservableRecipient, IAOCleanup
    {
        /// <summary>
        /// Property-name strings passed to OnPropertyChanged; each must match its property's name
        /// exactly or bindings on that property never refresh.
        /// </summary>
        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
        public const string StartLogDetailPropertyName = "StartLogDetail";
        public const string DialogResultPropertyName = "DialogResult";
         private bool _dialogResult = false;        
        public const string ResultPropertyName = "Result";
        public const string NurAnzeigenPropertyName = "NurAnzeigen"; 
        private bool _nurAnzeigen = false;        
        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        private bool _nurAnzeigenInvers = false;        
        public const string TitelPropertyName = "Titel";
        public const string TextPropertyName = "Text";
        public const string FontFamilyPropertyName = "FontFamily";        
        public const string ZoomValuePropertyName = "ZoomValue";        
        public const string OpacityPropertyName = "Opacity";
        public const string LogDetailRequestPropertyName = "LogDetailRequest";        
        public const string LogDetailResponsePropertyName = "LogDetailResponse";        

        /// <summary>
        /// All commands are built here so bindings see non-null commands as soon as the view model
        /// exists; the two save commands carry can-execute checks that depend on the log text
        /// properties.
        /// </summary>
        public WIEektronischeLohnmeldungLogDetailViewModel()
        {
            this.XMLRequestSpeichernCommand = new RelayCommand(this.XMLRequestSpeichernExecute, this.XMLRequestSpeichernCanExecute);
            this.XMLResponseSpeichernCommand = new RelayCommand(XMLResponseSpeichernExecute, XMLResponseSpeichernCanExecute);
            this.LoadedCommand = new RelayCommand(this.OnLoaded);
            this.CloseCommand = new RelayCommand<CancelEventArgs>(this.OnClose);
            this.AbbruchCommand = new RelayCommand(this.AbbruchExecute);
        }

        public RelayCommand XMLRequestSpeichernCommand { get; private set; }
        public RelayCommand XMLResponseSpeichernCommand { get; private set; }
        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }

        /// <summary>
        /// Holds the owner window handed in by the caller; it starts as a fresh Window so the
        /// property is never null before it is set.
        /// </summary>
        private Window _startOwnerWindow = new Window();
        public Window StartOwnerWindow
        {
            get => _startOwnerWindow;
            set
            {
                // Like every setter below, an unchanged value returns early so no change
                // notification is raised.
                if (_startOwnerWindow == value)
                {
                    return;
                }

                _startOwnerWindow = value;
                OnPropertyChanged(StartOwnerWindowPropertyName);
            }
        }

        /// <summary>
        /// Input record describing the log entry to show; its Request, Response, IDs and job keys
        /// drive loading, titling and both save paths.
        /// </summary>
        private AOTransStrukELMLogDetail _startLogDetail = new AOTransStrukELMLogDetail();
        public AOTransStrukELMLogDetail StartLogDetail
        {
            get => _startLogDetail;
            set
            {
                if (_startLogDetail == value)
                {
                    return;
                }

                _startLogDetail = value;
                OnPropertyChanged(StartLogDetailPropertyName);
            }
        }

        public bool DialogResult
        {
            get => _dialogResult;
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

        /// <summary>
        /// Starts as an empty collection but is set to null by cancel and cleanup, so readers must
        /// allow null.
        /// </summary>
        private ObservableCollection<Mehrsprachigkeit> _result = new ObservableCollection<Mehrsprachigkeit>();
        public ObservableCollection<Mehrsprachigkeit> Result
        {
            get => _result;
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

        public bool NurAnzeigen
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

        public bool NurAnzeigenInvers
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

        private string _titel = string.Empty;
        public string Titel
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

        private string _text = string.Empty;
        public string Text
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
        /// Starts from the user's configured font and is read again in OnLoaded, so a change made
        /// before the window loads is still picked up.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        public string FontFamily
        {
            get => _fontFamily;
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


        /// <summary>
        /// A factor of 1 means no zoom; OnLoaded replaces it with the current global zoom value.
        /// </summary>
        private double _zoomValue = 1;
        public double ZoomValue
        {
            get { return _zoomValue; }
            set
            {
                // Exact double comparison, so any different value, however small the difference,
                // raises the notification.
                if (_zoomValue == value)
                {
                    return;
                }

                _zoomValue = value;
                OnPropertyChanged(ZoomValuePropertyName);
            }
        }

        private double _opacity = 1;
        public double Opacity
        {
            get { return _opacity; }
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
            
        private string _logDetailRequest = string.Empty;
        public string LogDetailRequest
        {
            get => _logDetailRequest;
            set
            {
                if (_logDetailRequest == value)
                {
                    return;
                }

                _logDetailRequest = value;
                OnPropertyChanged(LogDetailRequestPropertyName);
                // Raising CanExecuteChanged makes bound buttons call XMLRequestSpeichernCanExecute
                // again, which turns the request save button on or off with the text.
                XMLRequestSpeichernCommand.NotifyCanExecuteChanged();
            }
        }

        private string _logDetailResponse = string.Empty;
        public string LogDetailResponse
        {
            get => _logDetailResponse;
            set
            {
                if (_logDetailResponse == value)
                {
                    return;
                }

                _logDetailResponse = value;
                OnPropertyChanged(LogDetailResponsePropertyName);
                // Same re-query for the response save command, so it tracks whether
                // LogDetailResponse is empty.
                XMLResponseSpeichernCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// Asks for a target file and writes the stored request XML of the job detail row keyed by
        /// StartLogDetail's year, job ID and job detail ID; errors anywhere are logged and not
        /// rethrown.
        /// </summary>
        private void XMLRequestSpeichernExecute()
        {
            string lccStr = "Request";

            try
            {
                // Nothing happens while the displayed request is empty, which matches the
                // command's can-execute rule.
                if (string.IsNullOrEmpty(LogDetailRequest) == false)
                {
                    DXSaveFileDialog lLocalFileDialog = new DXSaveFileDialog();
                    lLocalFileDialog.InitialDirectory = string.Empty;
                    lLocalFileDialog.Filter = "xml files (*.xml)|*.xml";
                    lLocalFileDialog.FilterIndex = 2;
                    lLocalFileDialog.RestoreDirectory = true;
                    // The suggested file name gets the request ID appended when present, for
                    // example ID 123 gives Request_123; without an ID it stays Request.
                    if (string.IsNullOrEmpty(StartLogDetail.RequestID) == false)
                    {
                        lccStr = lccStr + "_" + StartLogDetail.RequestID;
                    }
                    lLocalFileDialog.FileName = lccStr;

                    // Continues only when the user confirmed the dialog and a file name came back;
                    // cancelling leaves everything untouched.
                    if (lLocalFileDialog.ShowDialog() == true && string.IsNullOrEmpty(lLocalFileDialog.FileName) == false)
                    {
                        AMAMOLOTransmitterJobDetail? aMAMOLOTransmitterJobDetail = null;
                        // The context lives only for the lookup and is disposed before any file
                        // work starts.
                        using (AOMandantLohnContextCore lLocalContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(lLocalContext);
                            aMAMOLOTransmitterJobDetail = AMADBLOTransmitterJobDetail.SelectOne(lLocalContext, new AMAMOLOTransmitterJobDetail() { AMAKJJahr = StartLogDetail.Jahr, AMATKJobID = StartLogDetail.JobID, AMATDJobDetailID = StartLogDetail.JobDetailID });
                        }

                        // If no row matches the keys, no file is written and no message is shown.
                        if (aMAMOLOTransmitterJobDetail != null)
                        {
                            XmlDocument request = new XmlDocument();
                            // Whitespace is kept so the saved file holds the stored XML's layout,
                            // not the indented display form.
                            request.PreserveWhitespace = true;
                            // Stored text that is not well-formed XML throws here; the catch below
                            // logs it, and the file is not written.
                            request.LoadXml(aMAMOLOTransmitterJobDetail.AMATDRequest);
                            request.Save(lLocalFileDialog.FileName);

                            AALGlobal.SetMouseCursorToNull();
                            // The success box appears only after Save returned without an
                            // exception.
                            WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Datei_Erfolgreich_erstellt, AOResource.TXT_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }
        /// <summary>
        /// Enabled exactly when LogDetailRequest is non-null and non-empty.
        /// </summary>
        public bool XMLRequestSpeichernCanExecute()
        {
            if (string.IsNullOrEmpty(LogDetailRequest) == false)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Response counterpart of the request save: the same dialog, lookup keys and logging, but
        /// it reads AMATDResponse and names the file from ResponseID, for example Response_456.
        /// </summary>
        private void XMLResponseSpeichernExecute()
        {            
            string lccStr = "Response";

            try
            {
                // The null check guards the StartLogDetail field reads below; the emptiness test
                // here reads StartLogDetail.Response rather than the display property.
                if (StartLogDetail != null)
                {
                    if (string.IsNullOrEmpty(StartLogDetail.Response) == false)
                    {
                        DXSaveFileDialog lLocalFileDialog = new DXSaveFileDialog();
                        lLocalFileDialog.InitialDirectory = string.Empty;
                        lLocalFileDialog.Filter = "xml files (*.xml)|*.xml";
                        lLocalFileDialog.FilterIndex = 2;
                        lLocalFileDialog.RestoreDirectory = true;
                        if (string.IsNullOrEmpty(StartLogDetail.ResponseID) == false)
                        {
                            lccStr = lccStr + "_" + StartLogDetail.ResponseID;
                        }
                        lLocalFileDialog.FileName = lccStr;

                        if (lLocalFileDialog.ShowDialog() == true && string.IsNullOrEmpty(lLocalFileDialog.FileName) == false)
                        {
                            AMAMOLOTransmitterJobDetail? aMAMOLOTransmitterJobDetail = null;
                            using (AOMandantLohnContextCore lLocalContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                AOMandantLohnContextCore.CheckDbConnectionOpen(lLocalContext);
                                aMAMOLOTransmitterJobDetail = AMADBLOTransmitterJobDetail.SelectOne(lLocalContext, new AMAMOLOTransmitterJobDetail() { AMAKJJahr = StartLogDetail.Jahr, AMATKJobID = StartLogDetail.JobID, AMATDJobDetailID = StartLogDetail.JobDetailID });
                            }

                            if (aMAMOLOTransmitterJobDetail != null)
                            {
                                XmlDocument request = new XmlDocument();
                                request.PreserveWhitespace = true;
                                request.LoadXml(aMAMOLOTransmitterJobDetail.AMATDResponse);
                                request.Save(lLocalFileDialog.FileName);

                                AALGlobal.SetMouseCursorToNull();
                                WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Datei_Erfolgreich_erstellt, AOResource.TXT_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                            }
                        }
                    }                    
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }
        /// <summary>
        /// Enabled exactly when LogDetailResponse is non-null and non-empty.
        /// </summary>
        public bool XMLResponseSpeichernCanExecute()
        {
            if (string.IsNullOrEmpty(LogDetailResponse) == false)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Runs when the view loads: it takes the current font and zoom, fills the two XML texts,
        /// sets the display-mode flags, builds the title, and moves focus last.
        /// </summary>
        private void OnLoaded()
        {
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;

            // Filling the texts here also re-queries both save commands through their setters.
            SetLogDetailDaten();
            SetNurAnzeigen();
            SetTitel();

            SetFocus();
        }

        /// <summary>
        /// Clearing Cancel lets every close request go ahead; nothing is checked before the window
        /// closes.
        /// </summary>
        private void OnClose(CancelEventArgs pCancelEventArgs)
        {
            pCancelEventArgs.Cancel = false;            
        }

        /// <summary>
        /// DialogResult and Result are reset before the close message goes out, so they already
        /// hold their cancel values when the message is handled.
        /// </summary>
        private void AbbruchExecute()
        {            
            DialogResult = false;
            Result = null;
            Messenger.Send(new CloseWIElektronischeLohnmeldungLogDetailMessage(MessageEnumCloseAction.Abbruch));
        }

        /// <summary>
        /// Resets the outputs and empties both texts; the empty texts also disable both save
        /// commands through their setters.
        /// </summary>
        private void InitData()
        {
            DialogResult = false;
            Result = null;
            LogDetailRequest = string.Empty;
            LogDetailResponse = string.Empty;
        }

        /// <summary>
        /// With the parameterless ObservableRecipient constructor, WeakReferenceMessenger.Default
        /// is the same messenger the Messenger property uses; the message carries the element name
        /// buttonAbbruch for the view to focus.
        /// </summary>
        private void SetFocus()
        {
            AALGlobal.SetMouseCursorToNull();
            WeakReferenceMessenger.Default.Send(new SetFocusEelementWIElektronischeLohnmeldungLogDetailMessage("buttonAbbruch"));
        }
        /// <summary>
        /// Fixed to editable mode: NurAnzeigen false and its inverse true, the two always set as
        /// opposite values here.
        /// </summary>
        private void SetNurAnzeigen()
        {
            NurAnzeigen = false;
            NurAnzeigenInvers = true;
        }

        /// <summary>
        /// The title starts from the resource text and gains the declare ID when present, for
        /// example ID A1 gives the base title followed by ", ", the declare-ID label, ": " and A1.
        /// </summary>
        private void SetTitel()
        {           
            Titel = AOResource.TXT_Technische_Details;            
            if(StartLogDetail != null)
            {
                if(string.IsNullOrEmpty(StartLogDetail.DeclareID) == false)
                {
                    Titel = Titel + @", " + AOResource.TXT_Declare_ID + @": " + StartLogDetail.DeclareID;
                }
            }
        }

        /// <summary>
        /// Turns a percentage into the Opacity value through AALGlobal's converter.
        /// </summary>
        private void SetOpacity(int pOpacityInProzent)
        {
            Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);            
        }


        /// <summary>
        /// Copies both raw texts first, then replaces each non-empty one with the re-indented
        /// output of XDocument, which drops any XML declaration.
        /// </summary>
        private void SetLogDetailDaten()
        {
            try
            {
                if (StartLogDetail != null)
                {
                    LogDetailRequest = StartLogDetail.Request;
                    LogDetailResponse = StartLogDetail.Response;
                    
                    // If the request text fails to parse, the exception skips the response step
                    // too, so both texts stay raw: the request text is unchanged and the response
                    // keeps the raw value assigned above.
                    if (string.IsNullOrEmpty(LogDetailRequest) == false)
                    {
                        LogDetailRequest = System.Xml.Linq.XDocument.Parse(LogDetailRequest).ToString();
                    }

                    if (string.IsNullOrEmpty(LogDetailResponse) == false)
                    {
                        LogDetailResponse = System.Xml.Linq.XDocument.Parse(LogDetailResponse).ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                // Runs whether or not parsing failed, so the cursor reset happens on every load.
                AALGlobal.SetMouseCursorToNull();
            }
        }        
        /// <summary>
        /// Teardown: it clears the data, removes every message registration of this instance, and
        /// then calls the deactivation hook.
        /// </summary>
        public void AOCleanup()
        {
            InitData();
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }
    }
}
