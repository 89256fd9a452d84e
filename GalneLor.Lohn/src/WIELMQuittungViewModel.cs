/*
 * View model for a dialog that shows one institution's name together with two counts taken from
 * StartELMJobInstitution. The caller assigns StartELMJobInstitution before the view raises
 * LoadedCommand. OnLoaded then reloads the font and zoom from global settings, copies the name and
 * counts, sets the display flags and title, and asks the view to focus its close button.
 * AbbruchCommand clears Result and sends a close message carrying the Abbruch action. AOCleanup
 * resets the shown data and drops messenger registrations.
 */
using GalneLor.Global;
using GalneLor.Model;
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
    /// Every property setter returns early when the new value equals the old one, so
    /// PropertyChanged is raised only on a real change; reference types compare by reference unless
    /// the type overloads equality.
    /// </summary>
    public class WIELMQuittungViewModel : ObservableRecipient, IAOCleanup
    {
        /// <summary>
        /// Commands are created here, but no data is read yet; all loading waits for LoadedCommand,
        /// so properties assigned after construction are still picked up.
        /// </summary>
        public WIELMQuittungViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
            AbbruchCommand = new RelayCommand(AbbruchExecute);
        }

        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }

        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
        /// <summary>
        /// Starts as a fresh Window instance, so the getter returns non-null until a caller assigns
        /// something else.
        /// </summary>
        private Window _startOwnerWindow = new Window();
        public Window StartOwnerWindow
        {
            get { return _startOwnerWindow; }
            set
            {
                if (_startOwnerWindow == value) { return; }
                _startOwnerWindow = value;
                OnPropertyChanged(StartOwnerWindowPropertyName);
            }
        }

        public const string StartELMJobInstitutionPropertyName = "StartELMJobInstitution";
        /// <summary>
        /// Input for the dialog, expected before the view loads; if still null at load,
        /// GetQuittungsDaten leaves name and counts at their current values.
        /// </summary>
        private AOTransStrukELMJobInstitution _startELMJobInstitution;
        public AOTransStrukELMJobInstitution StartELMJobInstitution
        {
            get { return _startELMJobInstitution; }
            set
            {
                if (_startELMJobInstitution == value) { return; }
                _startELMJobInstitution = value;
                OnPropertyChanged(StartELMJobInstitutionPropertyName);
            }
        }

        public const string DialogResultPropertyName = "DialogResult";
        /// <summary>
        /// Within this class it is only written by InitData, which resets it to false.
        /// </summary>
        private bool _dialogResult;
        public bool DialogResult
        {
            get { return _dialogResult; }
            set
            {
                if (_dialogResult == value) { return; }
                _dialogResult = value;
                OnPropertyChanged(DialogResultPropertyName);
            }
        }


        public const string ResultPropertyName = "Result";
        /// <summary>
        /// Cleared both on cancel and on cleanup, so a listener sees null after either path.
        /// </summary>
        private AMAMOLOTransmitterJobKopf _result;
        public AMAMOLOTransmitterJobKopf Result
        {
            get { return _result; }
            set
            {
                if (_result == value) { return; }
                _result = value;
                OnPropertyChanged(ResultPropertyName);
            }
        }


        public const string AktuellerContentPropertyName = "AktuellerContent";
        /// <summary>
        /// Begins as an empty UserControl so bindings to it never receive null at startup.
        /// </summary>
        private UserControl _aktuellerContent = new UserControl();
        public UserControl AktuellerContent
        {
            get { return _aktuellerContent; }
            set
            {
                if (_aktuellerContent == value) { return; }
                _aktuellerContent = value;
                OnPropertyChanged(AktuellerContentPropertyName);
            }
        }

        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        private bool _nurAnzeigen;
        public bool NurAnzeigen
        {
            get { return _nurAnzeigen; }
            set
            {
                if (_nurAnzeigen == value) { return; }
                _nurAnzeigen = value;
                OnPropertyChanged(NurAnzeigenPropertyName);
            }
        }

        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        /// <summary>
        /// Kept as the opposite of NurAnzeigen by SetNurAnzeigen; the setters do not couple the
        /// two, so any other writer must change both together.
        /// </summary>
        private bool _nurAnzeigenInvers;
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

        public const string TitelPropertyName = "Titel";
        private string _titel = string.Empty;
        public string Titel
        {
            get { return _titel; }
            set
            {
                if (_titel == value) { return; }
                _titel = value;
                OnPropertyChanged(TitelPropertyName);
            }
        }

        public const string TextPropertyName = "Text";
        private string _text = string.Empty;
        public string Text
        {
            get { return _text; }
            set
            {
                if (_text == value) { return; }
                _text = value;
                OnPropertyChanged(TextPropertyName);
            }
        }

        public const string FontFamilyPropertyName = "FontFamily";
        /// <summary>
        /// The field initializer reads the global font once at construction; OnLoaded reads it
        /// again so a change made before the view loads is still shown.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        public string FontFamily
        {
            get => _fontFamily;
            set
            {
                if (_fontFamily == value) { return; }
                _fontFamily = value;
                OnPropertyChanged(FontFamilyPropertyName);
            }
        }

        public const string ZoomValuePropertyName = "ZoomValue";
        /// <summary>
        /// Stays at 1 until OnLoaded copies the global zoom value.
        /// </summary>
        private double _zoomValue = 1;
        public double ZoomValue
        {
            get => _zoomValue;
            set
            {
                if (_zoomValue == value) { return; }
                _zoomValue = value;
                OnPropertyChanged(ZoomValuePropertyName);
            }
        }

        public const string OpacityPropertyName = "Opacity";
        /// <summary>
        /// Starts fully opaque at 1; SetOpacity is the only method here that changes it.
        /// </summary>
        private double _opacity = 1;
        public double Opacity
        {
            get => _opacity;
            set
            {
                if (_opacity == value) { return; }
                _opacity = value;
                OnPropertyChanged(OpacityPropertyName);
            }
        }

        public const string InstitutionsNamePropertyName = "InstitutionsName";
        private string _institutionsName = string.Empty;
        public string InstitutionsName
        {
            get => _institutionsName;
            set
            {
                if (_institutionsName == value) { return; }
                _institutionsName = value;
                OnPropertyChanged(InstitutionsNamePropertyName);
            }
        }

        public const string AnzahlRentenbescheinigungenPropertyName = "AnzahlRentenbescheinigungen";
        /// <summary>
        /// Zero until GetQuittungsDaten finds a transmitter job institution.
        /// </summary>
        private int _anzahlRentenbescheinigungen;
        public int AnzahlRentenbescheinigungen
        {
            get { return _anzahlRentenbescheinigungen; }
            set
            {
                if (_anzahlRentenbescheinigungen == value) { return; }
                _anzahlRentenbescheinigungen = value;
                OnPropertyChanged(AnzahlRentenbescheinigungenPropertyName);
            }
        }

        public const string AnzahlLohnausweisePropertyName = "AnzahlLohnausweise";
        private int _anzahlLohnausweise;
        public int AnzahlLohnausweise
        {
            get { return _anzahlLohnausweise; }
            set
            {
                if (_anzahlLohnausweise == value) { return; }
                _anzahlLohnausweise = value;
                OnPropertyChanged(AnzahlLohnausweisePropertyName);
            }
        }





        /// <summary>
        /// Data is copied before the flags and title are set, and focus is requested last, after
        /// all other properties have been set.
        /// </summary>
        private void OnLoaded()
        {
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;
            GetQuittungsDaten();

            SetNurAnzeigen();
            SetTitel();
            SetFocus();
        }

        private void OnClose(CancelEventArgs e)
        {
            // Closing is never blocked, whatever state the dialog is in.
            e.Cancel = false;
        }

        private void AbbruchExecute()
        {
            // Result is cleared before the message goes out, so a receiver that reads Result while
            // handling the close sees null.
            Result = null;
            Messenger.Send(new CloseWIELMQuittungViewMessage(MessageEnumCloseAction.Abbruch));
        }

        /// <summary>
        /// Returns the result and data fields to their start values; StartELMJobInstitution and the
        /// display settings are left untouched.
        /// </summary>
        private void InitData()
        {
            DialogResult = false;
            Result = null;
            InstitutionsName = string.Empty;
            AnzahlLohnausweise = 0;
            AnzahlRentenbescheinigungen = 0;
        }

        private void SetFocus()
        {
            // The focus request below goes through WeakReferenceMessenger.Default directly, not
            // through the Messenger property used by AbbruchExecute.
            AALGlobal.SetMouseCursorToNull();
            // Fokus auf Button Schliessen setzen.
            _ = WeakReferenceMessenger.Default.Send(new SetFocusEelementWIELMQuittungViewMessage("buttonSchliessen"));

        }



        private void SetNurAnzeigen()
        {
            // Fixed combination: display-only mode is off, and its inverse is on.
            NurAnzeigen = false;
            NurAnzeigenInvers = true;
        }

        private void SetTitel()
        {
            Titel = Resources.Resources.AOResource.TXT_Quittung;

        }

        /// <summary>
        /// Converts a percentage through AALGlobal.OpacityConvertPercentToDouble and stores the
        /// result in Opacity.
        /// </summary>
        private void SetOpacity(int pOpacityInProzent)
        {
            Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }




        /// <summary>
        /// Copies the name, then the counts only when TransmitterJobInstitution exists. A null
        /// count becomes 0 through GetValueOrDefault, so AMATIAnzLohnausweis null with
        /// AMATIAnzRentenbescheinigung 3 yields AnzahlLohnausweise 0 and
        /// AnzahlRentenbescheinigungen 3. When TransmitterJobInstitution is null, the counts keep
        /// their previous values.
        /// </summary>
        private void GetQuittungsDaten()
        {
            try
            {
                if (StartELMJobInstitution != null)
                {
                    InstitutionsName = StartELMJobInstitution.InstitutionName;
                    if (StartELMJobInstitution.TransmitterJobInstitution != null)
                    {
                        AnzahlRentenbescheinigungen = StartELMJobInstitution.TransmitterJobInstitution.AMATIAnzRentenbescheinigung.GetValueOrDefault();
                        AnzahlLohnausweise = StartELMJobInstitution.TransmitterJobInstitution.AMATIAnzLohnausweis.GetValueOrDefault();

                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so loading continues; properties assigned
                // before the failure keep their new values.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }



        /// <summary>
        /// InitData runs first, while bindings can still react to the reset notifications;
        /// messenger registrations are removed next, and OnDeactivated runs last.
        /// </summary>
        public void AOCleanup()
        {
            InitData();
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }
    }
}
