/*
 * Backs a WPF dialog that shows the approval data of one AOTransStrukELMJobInstitution and lets
 * the user open a direct approval link or a modal technical-detail dialog. A caller sets
 * StartELMJobInstitution, and when the view fires LoadedCommand, OnLoaded copies the institution
 * name, URL, date, key and password into bindable properties. From the URL, key and password it
 * builds ZusammenGesetzteURL, and it builds a TextBlock in code that shows the date in bold.
 * FreigabeDirektLinkCommand hands that link to the shell, and TechDetailCommand opens
 * WIELMFreigabeTechDetailView on the same institution. Abbruch and Schliessen set DialogResult and
 * ask the view to close through the messenger, and AOCleanup resets the state and drops the
 * messenger registrations.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;


namespace GalneLor.Lohn
{
    /// <summary>
    /// ObservableRecipient supplies the Messenger used by the two close commands, and IAOCleanup
    /// gives owners a single reset entry point.
    /// </summary>
    public class WIELMFreigabeViewModel : ObservableRecipient, IAOCleanup
    {
        #region Property's


        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
        /// <summary>
        /// Starts as a fresh, unshown Window, so the property is not null before a caller assigns
        /// the real window.
        /// </summary>
        private Window _startOwnerWindow = new Window();

        /// <summary>
        /// Sets and gets the StartOwnerWindow property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public Window StartOwnerWindow
        {
            get
            {
                return _startOwnerWindow;
            }

            set
            {
                // Window and other reference types compare by reference here, while strings in the
                // other setters compare by value; an equal value returns early and raises no
                // PropertyChanged.
                if (_startOwnerWindow == value)
                {
                    return;
                }

                _startOwnerWindow = value;
                OnPropertyChanged(StartOwnerWindowPropertyName);
            }
        }


        public const string StartELMJobInstitutionPropertyName = "StartELMJobInstitution";
        /// <summary>
        /// Input of the dialog. GetFreigabeDaten reads it only when OnLoaded runs, so it must be
        /// assigned before the view loads; while it is null, nothing is filled.
        /// </summary>
        private AOTransStrukELMJobInstitution _startELMJobInstitution;

        /// <summary>
        /// Sets and gets the StartELMJobInstitution property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public AOTransStrukELMJobInstitution StartELMJobInstitution
        {
            get
            {
                return _startELMJobInstitution;
            }

            set
            {
                if (_startELMJobInstitution == value)
                {
                    return;
                }

                _startELMJobInstitution = value;
                OnPropertyChanged(StartELMJobInstitutionPropertyName);
            }
        }


        public const string DialogResultPropertyName = "DialogResult";
        /// <summary>
        /// AbbruchExecute and InitData set it false and SchliessenExecute sets it true.
        /// TechDetailExecute writes the backing field directly.
        /// </summary>
        private bool _dialogResult;

        /// <summary>
        /// Sets and gets the DialogResult property.
        /// Changes to that property's value raise the PropertyChanged event.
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
                OnPropertyChanged(DialogResultPropertyName);
            }
        }


        public const string ResultPropertyName = "Result";
        /// <summary>
        /// Every write in this class stores null.
        /// </summary>
        private AMAMOLOTransmitterJobKopf _result;

        /// <summary>
        /// Sets and gets the Result property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public AMAMOLOTransmitterJobKopf Result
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
        private UserControl _aktuellerContent = new UserControl();

        /// <summary>
        /// Sets and gets the AktuellerContent property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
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
        /// SetNurAnzeigen keeps this flag and NurAnzeigenInvers as opposites, currently false and
        /// true.
        /// </summary>
        private bool _nurAnzeigen;

        /// <summary>
        /// Sets and gets the NurAnzeigen property.
        /// Changes to that property's value raise the PropertyChanged event.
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

                _nurAnzeigen = value;
                OnPropertyChanged(NurAnzeigenPropertyName);
            }
        }


        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        private bool _nurAnzeigenInvers;

        /// <summary>
        /// Sets and gets the NurAnzeigenInvers property.
        /// Changes to that property's value raise the PropertyChanged event.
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
                OnPropertyChanged(NurAnzeigenInversPropertyName);
            }
        }


        public const string TitelPropertyName = "Titel";
        private string _titel = string.Empty;

        /// <summary>
        /// Sets and gets the Titel property.
        /// Changes to that property's value raise the PropertyChanged event.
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
                OnPropertyChanged(TitelPropertyName);
            }
        }


        public const string TextPropertyName = "Text";
        private string _text = string.Empty;

        /// <summary>
        /// Sets and gets the Text property.
        /// Changes to that property's value raise the PropertyChanged event.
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
                OnPropertyChanged(TextPropertyName);
            }
        }


        public const string FontFamilyPropertyName = "FontFamily";
        /// <summary>
        /// Read once from the global user configuration at construction, and read again in OnLoaded
        /// so that a change made in between is picked up.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        /// <summary>
        /// Sets and gets the FontFamily property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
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
        /// A scale factor where 1 means unscaled; OnLoaded replaces it with the global current
        /// zoom.
        /// </summary>
        private double _zoomValue = 1;

        /// <summary>
        /// Sets and gets the ZoomValue property.
        /// Changes to that property's value raise the PropertyChanged event.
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
                OnPropertyChanged(ZoomValuePropertyName);
            }
        }

        public const string OpacityPropertyName = "Opacity";
        /// <summary>
        /// StartFreigabeTechDetail lowers it to the global opacity while the detail dialog is open
        /// and sets it back to 100 percent afterwards.
        /// </summary>
        private double _opacity = 1;

        /// <summary>
        /// Sets and gets the Opacity property.
        /// Changes to that property's value raise the PropertyChanged event.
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
                OnPropertyChanged(OpacityPropertyName);
            }
        }


        public const string Textblock01PropertyName = "Textblock01";
        /// <summary>
        /// Holds a TextBlock built in code, so that one bound element can mix plain text with a
        /// bold date run. It stays null until GetFreigabeDaten runs with an institution set.
        /// </summary>
        private System.Windows.Controls.TextBlock _textblock01;

        /// <summary>
        /// Sets and gets the Textblock01 property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public System.Windows.Controls.TextBlock Textblock01
        {
            get
            {
                return _textblock01;
            }

            set
            {
                if (_textblock01 == value)
                {
                    return;
                }

                _textblock01 = value;
                OnPropertyChanged(Textblock01PropertyName);
            }
        }


        public const string Zeile1PropertyName = "Zeile1";
        private string _zeile1 = string.Empty;

        /// <summary>
        /// Sets and gets the Zeile1 property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string Zeile1
        {
            get
            {
                return _zeile1;
            }

            set
            {
                if (_zeile1 == value)
                {
                    return;
                }

                _zeile1 = value;
                OnPropertyChanged(Zeile1PropertyName);
            }
        }

        public const string InstitutionsNamePropertyName = "InstitutionsName";
        private string _institutionsName = string.Empty;

        /// <summary>
        /// Sets and gets the InstitutionsName property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string InstitutionsName
        {
            get
            {
                return _institutionsName;
            }

            set
            {
                if (_institutionsName == value)
                {
                    return;
                }

                _institutionsName = value;
                OnPropertyChanged(InstitutionsNamePropertyName);
            }
        }

        public const string URLPropertyName = "URL";
        private string _url = string.Empty;

        /// <summary>
        /// Sets and gets the URL property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string URL
        {
            get
            {
                return _url;
            }

            set
            {
                if (_url == value)
                {
                    return;
                }

                _url = value;
                OnPropertyChanged(URLPropertyName);
            }
        }


        public const string ZusammenGesetzteURLPropertyName = "ZusammenGesetzteURL";
        /// <summary>
        /// URL with key and password added as query parameters. It stays empty unless URL, Key and
        /// Passwort are all non-empty, and the direct-link command does nothing while it is empty.
        /// </summary>
        private string _zusammenGesetzteURL = string.Empty;

        /// <summary>
        /// Sets and gets the ZusammenGesetzteURL property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string ZusammenGesetzteURL
        {
            get
            {
                return _zusammenGesetzteURL;
            }

            set
            {
                if (_zusammenGesetzteURL == value)
                {
                    return;
                }

                _zusammenGesetzteURL = value;
                OnPropertyChanged(ZusammenGesetzteURLPropertyName);
            }
        }


        public const string FreigabeBisDatumPropertyName = "FreigabeBisDatum";
        /// <summary>
        /// Null until it is read from the transmitter data. The display text formats
        /// GetValueOrDefault, so a null value shows as DateTime.MinValue.
        /// </summary>
        private DateTime? _freigabeBisDatum;

        /// <summary>
        /// Sets and gets the FreigabeBisDatum property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public DateTime? FreigabeBisDatum
        {
            get
            {
                return _freigabeBisDatum;
            }

            set
            {
                if (_freigabeBisDatum == value)
                {
                    return;
                }

                _freigabeBisDatum = value;
                OnPropertyChanged(FreigabeBisDatumPropertyName);
            }
        }

       


        public const string KeyPropertyName = "Key";
        private string _key = string.Empty;

        /// <summary>
        /// Sets and gets the Key property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string Key
        {
            get
            {
                return _key;
            }

            set
            {
                if (_key == value)
                {
                    return;
                }

                _key = value;
                OnPropertyChanged(KeyPropertyName);
            }
        }


        public const string PasswortPropertyName = "Passwort";
        private string _passwort = string.Empty;

        /// <summary>
        /// Sets and gets the Passwort property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public string Passwort
        {
            get
            {
                return _passwort;
            }

            set
            {
                if (_passwort == value)
                {
                    return;
                }

                _passwort = value;
                OnPropertyChanged(PasswortPropertyName);
            }
        }


        #endregion // #region Property's

        #region Execution


        /// <summary>
        /// Each command is wired to a private handler without a CanExecute predicate, so every
        /// command is always enabled.
        /// </summary>
        public WIELMFreigabeViewModel()
        {
            // Toolkit:
            LoadedCommand = new RelayCommand(OnLoaded);
            CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
            AbbruchCommand = new RelayCommand(AbbruchExecute);
            SchliessenCommand = new RelayCommand(SchliessenExecute);
            FreigabeDirektLinkCommand = new RelayCommand(OnClickFreigabeDirektLinkExecute);

            TechDetailCommand = new RelayCommand(TechDetailExecute);
        }


        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }
        public RelayCommand SchliessenCommand { get; private set; }
        public RelayCommand FreigabeDirektLinkCommand { get; private set; }
        public RelayCommand TechDetailCommand { get; private set; }


        /// <summary>
        /// Refreshes font and zoom from the globals, fills the data from StartELMJobInstitution,
        /// sets the display flags and the title, and last resets the cursor and sends the focus
        /// request.
        /// </summary>
        private void OnLoaded()
        {
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;

            GetFreigabeDaten();

            SetNurAnzeigen();
            SetTitel();

            SetFocus();
        }


        private void OnClose(CancelEventArgs e)
        {
            // Never vetoes closing: the window closes whatever DialogResult holds.
            e.Cancel = false;
        }


        /// <summary>
        /// Abbruch and Schliessen send the same close message with MessageEnumCloseAction.Cancel.
        /// Only DialogResult, false here and true there, tells the two apart for code that reads it
        /// after the view closes.
        /// </summary>
        private void AbbruchExecute()
        {
            DialogResult = false;
            Result = null;

            Messenger.Send(new CloseWIELMFreigabeViewMessage(MessageEnumCloseAction.Cancel));
        }


        private void SchliessenExecute()
        {
            DialogResult = true;
            Result = null;

            Messenger.Send(new CloseWIELMFreigabeViewMessage(MessageEnumCloseAction.Cancel));
        }


        /// <summary>
        /// Opens the composed link with the shell's default handler. UseShellExecute must be true
        /// for Process.Start to accept a URL as FileName on .NET Core and later, where it defaults
        /// to false.
        /// </summary>
        private void OnClickFreigabeDirektLinkExecute()
        {
            try
            {
                if (!string.IsNullOrEmpty(ZusammenGesetzteURL))
                {
                    Uri myUri;
                    // Malformed text throws UriFormatException here; the catch below logs only the
                    // exception message, and no process starts.
                    myUri = new Uri(ZusammenGesetzteURL);

                    if (myUri != null)
                    {
                        Process.Start(new ProcessStartInfo { UseShellExecute = true, FileName = myUri.ToString() });
                    }
                }
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, Ex.Message, true);
            }
        }


        /// <summary>
        /// Shows the wait cursor while the modal detail dialog runs; the finally block restores it
        /// even when an exception is thrown.
        /// </summary>
        private void TechDetailExecute()
        {
            AALGlobal.SetMouseCursorToWait();

            try
            {
                if (StartELMJobInstitution != null)
                {
                    // Writing the field bypasses the property setter, so no PropertyChanged is
                    // raised for DialogResult.
                    _dialogResult = StartFreigabeTechDetail(StartELMJobInstitution);
                }
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }


        /// <summary>
        /// Clears the values read or derived from the institution. InstitutionsName, Titel,
        /// Textblock01 and StartELMJobInstitution keep their values.
        /// </summary>
        private void InitData()
        {
            DialogResult = false;
            Result = null;
            URL = string.Empty;
            ZusammenGesetzteURL = string.Empty;
            FreigabeBisDatum = null;
            Key = string.Empty;
            Passwort = string.Empty;
        }


        private void SetFocus()
        {
            AALGlobal.SetMouseCursorToNull();
            // The string names the control that should receive focus. It is sent on the default
            // weak-reference messenger, not through this instance's Messenger property.
            WeakReferenceMessenger.Default.Send(new SetFocusEelementWIELMFreigabeViewMessage("buttonFreigabeprozessStarten"));
        }


        private void SetNurAnzeigen()
        {
            NurAnzeigen = false;
            NurAnzeigenInvers = true;
        }


        private void SetTitel()
        {
            // A fixed resource text, without the institution name.
            Titel = AOResource.TXT_Fehlende_Freigabe;
        }


        private void SetOpacity(int pOpacityInProzent)
        {
            // The global helper converts a whole percent into the double that Opacity binds to.
            Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }


        /// <summary>
        /// Copies the institution data, composes the direct link and builds the display TextBlock.
        /// Any exception is logged with its base exception, and the properties assigned before the
        /// failure keep their new values.
        /// </summary>
        private void GetFreigabeDaten()
        {
            try
            {
                if (StartELMJobInstitution != null)
                {
                    InstitutionsName = StartELMJobInstitution.InstitutionName;

                    if (StartELMJobInstitution.TransmitterJobInstitution != null)
                    {
                        URL = StartELMJobInstitution.TransmitterJobInstitution.AMATIFreigabeURL;
                        FreigabeBisDatum = StartELMJobInstitution.TransmitterJobInstitution.AMATIFreigabeBisDatum;
                        Key = StartELMJobInstitution.TransmitterJobInstitution.AMATIFreigabeKey;
                        Passwort =  StartELMJobInstitution.TransmitterJobInstitution.AMATIFreigabePasswort;

                        // Cleared first, so a link composed on an earlier load does not survive
                        // when one of the three parts is now empty.
                        ZusammenGesetzteURL = string.Empty;

                        if (!string.IsNullOrEmpty(URL) && !string.IsNullOrEmpty(Key) && !string.IsNullOrEmpty(Passwort))
                        {
                            string myUrlString = URL;
                            // A string that UriBuilder cannot parse throws here. The catch logs
                            // it, ZusammenGesetzteURL stays empty and Textblock01 is not rebuilt.
                            UriBuilder myBuilder = new UriBuilder(myUrlString);
                            // Keeps any parameters already in the URL, and the indexer replaces
                            // existing key or password entries. For a query lang=de with Key K1
                            // and Passwort p&w, ToString yields lang=de&key=K1&password=p%26w
                            // because the values are URL-encoded.
                            NameValueCollection myUrlParameterCollection = System.Web.HttpUtility.ParseQueryString(myBuilder.Query);
                            myUrlParameterCollection["key"] = Key;
                            myUrlParameterCollection["password"] = Passwort;
                            myBuilder.Query = myUrlParameterCollection.ToString();
                            myUrlString = myBuilder.ToString();

                            ZusammenGesetzteURL = myUrlString;
                        }
                    }

                    // Zusammengesetzter Freigabe-Anzeigetext

                    string myDatumLang = FreigabeBisDatum.GetValueOrDefault().ToShortDateString();
                    // With no date, GetValueOrDefault yields DateTime.MinValue, so the text shows
                    // that date at midnight. Both parts use the current culture's short formats,
                    // joined as date, comma, time.
                    string myZeitLang = FreigabeBisDatum.GetValueOrDefault().ToShortTimeString();
                    string myGesamtDate = myDatumLang + ", " + myZeitLang;

                    // The inlines are, in order: the first resource text with a trailing space,
                    // the date and time in bold, and a leading space with the second resource
                    // text. Wrapping is turned on so that long text breaks across lines.
                    System.Windows.Controls.TextBlock myText = new System.Windows.Controls.TextBlock();
                    myText.Inlines.Add(AOResource.TXT_ELMFreigabe_Text01 +" ");
                    myText.Inlines.Add(new Bold(new Run(myGesamtDate)));
                    myText.Inlines.Add(" " + AOResource.TXT_ELMFreigabe_Text02);
                    myText.TextWrapping = System.Windows.TextWrapping.Wrap;

                    // Assigned only after the control is fully built and only when an institution
                    // is set.
                    Textblock01 = myText;           
                }
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true);
            }
        }


        /// <summary>
        /// Runs the detail dialog modally and returns its DialogResult, or false if anything
        /// throws. This window is dimmed for the duration.
        /// </summary>
        private bool StartFreigabeTechDetail(AOTransStrukELMJobInstitution pELMJobInstitution)
        {
            bool? myResult = false;

            try
            {
                SetOpacity(AALGlobal.GLAktuellerOpacityValue);
                WIELMFreigabeTechDetailView myWindow = new WIELMFreigabeTechDetailView();
                WIELMFreigabeTechDetailViewModel myViewModel = null;
                // Reuses the view's own DataContext only when its exact type matches; a subclass
                // or any other object is replaced by a fresh view model.
                if (myWindow.DataContext != null && (myWindow.DataContext).GetType() == typeof(WIELMFreigabeTechDetailViewModel))
                {
                    myViewModel = (WIELMFreigabeTechDetailViewModel)myWindow.DataContext;
                }
                else
                {
                    myViewModel = new WIELMFreigabeTechDetailViewModel();
                    myWindow.DataContext = myViewModel;
                }

                // Die nachfolgenden Properties sind für alle WPF-Control gleich
                // ==============================================================

                myViewModel.StartELMJobInstitution = pELMJobInstitution;

                // The institution is assigned above before ShowDialog, because the detail view
                // model reads it when its view loads. Owner and CenterOwner place the dialog over
                // the application's main window, which need not be this dialog.
                myWindow.Owner = System.Windows.Application.Current.MainWindow;
                myWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                myViewModel.StartOwnerWindow = myWindow;

                // Blocks until the detail window closes; the value read next is the view model's
                // DialogResult, not the window's.
                myWindow.ShowDialog();

                myResult = myViewModel.DialogResult;

                // Cleanup runs only when the window class implements IAOCleanup; the detail view
                // model's own AOCleanup is not called here.
                if (myWindow is IAOCleanup)
                {
                    (myWindow as IAOCleanup).AOCleanup();
                }
                myViewModel = null;
                myWindow = null;
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true);
            }
            finally
            {
                // Restores full opacity on both the normal path and the exception path.
                SetOpacity(100);
            }

            // myResult starts false and is only ever assigned a bool, so the cast never meets
            // null; an exception before the dialog closes returns false.
            return ((bool)myResult);
        }


        #endregion // #region Execution

        #region IAOCleanup Member


        /// <summary>
        /// Resets the data first, then removes every messenger registration of this instance, then
        /// runs ObservableRecipient's deactivation hook.
        /// </summary>
        public void AOCleanup()
        {
            InitData();
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }


        #endregion // #region IAOCleanup Member


    }
}
