using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;


namespace GalneLor.Lohn
{
    /// <summary>
    /// View model for the dialog that shows the raw approval address, key and password of one
    /// institution. Its values are read only when the view raises LoadedCommand, so
    /// StartELMJobInstitution must be set before the window is shown.
    /// </summary>
    public class WIELMFreigabeTechDetailViewModel : ObservableRecipient, IAOCleanup
    {
        #region Property's


        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
        /// <summary>
        /// A fresh Window is created as the default so the getter never returns null; the opening
        /// code replaces it with the dialog window itself.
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
        /// Input of the dialog. When it stays null, GetFreigabeDaten leaves every shown field empty
        /// and the title ends with " - " and no name.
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
                // Reference comparison: assigning the same institution object again raises no
                // PropertyChanged.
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
        /// Read by the opener after ShowDialog returns. It is false after a cancel and after
        /// cleanup, and only SchliessenExecute sets it to true.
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
        /// This dialog never produces a job header; every path that writes it sets null.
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
        /// Always false after loading; NurAnzeigenInvers is kept as its opposite so the view can
        /// bind both states without a converter.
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
        /// Filled from the user configuration when the object is built, and read again in OnLoaded
        /// so a change made in between is picked up.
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
        /// 1 means no zoom; OnLoaded overwrites it with the zoom currently active in the
        /// application.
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
        /// Opacity in the range 0 to 1, set only through SetOpacity from a percentage.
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
        /// <summary>
        /// Shown as plain text in this dialog; InitData clears it on cleanup so it does not outlive
        /// the window.
        /// </summary>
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
        /// Commands are created once here. No command for SchliessenExecute is created, so the view
        /// reaches only LoadedCommand, CloseCommand and AbbruchCommand.
        /// </summary>
        public WIELMFreigabeTechDetailViewModel()
        {
            // Toolkit:
            LoadedCommand = new RelayCommand(OnLoaded);
            CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
            AbbruchCommand = new RelayCommand(AbbruchExecute);
        }


        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }


        /// <summary>
        /// Order matters: GetFreigabeDaten must run before SetTitel, because the title is built
        /// from InstitutionsName.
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
            // Closing through the window frame is never blocked.
            e.Cancel = false;
        }


        /// <summary>
        /// Cancel leaves DialogResult false and asks the view, through the messenger, to close
        /// itself.
        /// </summary>
        private void AbbruchExecute()
        {
            DialogResult = false;
            Result = null;

            Messenger.Send(new CloseWIELMFreigabeTechDetailViewMessage(MessageEnumCloseAction.Cancel));
        }


        /// <summary>
        /// Unlike cancel, this reports true, but it sends the same Cancel close action to the view.
        /// </summary>
        private void SchliessenExecute()
        {
            DialogResult = true;
            Result = null;

            Messenger.Send(new CloseWIELMFreigabeTechDetailViewMessage(MessageEnumCloseAction.Cancel));
        }


        /// <summary>
        /// Resets result and secrets to their start values; called from AOCleanup.
        /// </summary>
        private void InitData()
        {
            DialogResult = false;
            Result = null;
            URL = string.Empty;
            Key = string.Empty;
            Passwort = string.Empty;
        }


        private void SetFocus()
        {
            AALGlobal.SetMouseCursorToNull();
            // The name must match the button name in the view, or no element receives the focus.
            WeakReferenceMessenger.Default.Send(new SetFocusEelementWIELMFreigabeTechDetailViewMessage("buttonSchliessen"));
        }


        private void SetNurAnzeigen()
        {
            NurAnzeigen = false;
            NurAnzeigenInvers = true;
        }


        private void SetTitel()
        {
            // Example: with the institution name "X" the title is the resource text followed by "
            // - X".
            Titel = AOResource.TXT_Technische_Details_manuelle_Freigabe + " - " + InstitutionsName;
        }


        /// <summary>
        /// Takes a percentage, for example 100 for a fully opaque window.
        /// </summary>
        private void SetOpacity(int pOpacityInProzent)
        {
            Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }


        /// <summary>
        /// Copies name, address, key and password out of the input. When TransmitterJobInstitution
        /// is null only the name is set. Errors are logged and leave the fields as they were.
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
                        Key = StartELMJobInstitution.TransmitterJobInstitution.AMATIFreigabeKey;
                        Passwort = StartELMJobInstitution.TransmitterJobInstitution.AMATIFreigabePasswort;

                    }
                }
            }
            catch (Exception Ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), true);
            }
        }



        #endregion // #region Execution

        #region IAOCleanup Member


        /// <summary>
        /// Clears the shown secrets, removes all messenger registrations of this object and runs
        /// the deactivation hook, in this order.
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
