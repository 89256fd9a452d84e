/*
 * Hosts a UCLohndatenMitarbeiterView inside a window and hands it the start values: caller kind,
 * owner window, payroll header, employee ID and employee ID list. On LoadedCommand it subscribes
 * to its own opacity message and sends an opacity message to dim the calling window. Which message
 * it sends depends on StartAufrufAus. It then copies the user's font and zoom, builds the content
 * and its view model, and sets the read-only flags and the title. On CloseCommand it first tells
 * the content to close through the messenger, then restores the caller's opacity to 100. The
 * Start* properties must be set before Loaded fires, because they are copied to the content only
 * once. AOCleanup releases the content and the messenger registrations.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Input;
using GalneLor.Utilities.AOMessage;
using System.Windows;
using System.Windows.Controls;
using GalneLor.Model;
using System.ComponentModel;
using System;
using GalneLor.Utilities;
using System.Diagnostics;
using GalneLor.Global;
using GalneLor.Resources.Resources;
using GalneLor.Datenbank;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Window Control
    /// </summary>
    public class WILohndatenMitarbeiterViewModel : ObservableRecipient, IAOCleanup
    {
        /// <summary>
        /// commands section
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }
        /// <summary>
        /// Receives the window's closing arguments. OnClose always leaves Cancel false, so this
        /// window never blocks its own closing.
        /// </summary>
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }

        /// <summary>
        /// Start StartOwnerWindow section
        /// </summary>

        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";

        /// <summary>
        /// The default is a new WPF Window, which can only be created on an STA thread, so this
        /// view model must be constructed on the UI thread. The real owner has to be assigned
        /// before loading, because SetLohndatenMitarbeiter passes the value on only once.
        /// </summary>
        private Window _startOwnerWindow = new Window();

        public Window StartOwnerWindow
        {
            get
            {
                return _startOwnerWindow;
            }

            set
            {
                // Every setter in this class follows this pattern: an unchanged value returns
                // early and raises no PropertyChanged. For the class-typed properties this is a
                // reference comparison, so reassigning the same instance notifies nothing.
                if (_startOwnerWindow == value)
                {
                    return;
                }

                _startOwnerWindow = value;
                OnPropertyChanged(StartOwnerWindowPropertyName);
            }
        }

        /// <summary>
        /// Start AufrufAus section
        /// </summary>

        public const string StartAufrufAusPropertyName = "StartAufrufAus";

        /// <summary>
        /// Selects which caller window is dimmed in OnLoaded and restored in OnClose. Any value
        /// other than the three compared there sends no opacity message at all.
        /// </summary>
        private AMAMOEnumAufrufLohndatenMitarbeiterDetail _startAufrufAus;

        public AMAMOEnumAufrufLohndatenMitarbeiterDetail StartAufrufAus
        {
            get
            {
                return _startAufrufAus;
            }

            set
            {
                if (_startAufrufAus == value)
                {
                    return;
                }

                _startAufrufAus = value;
                OnPropertyChanged(StartAufrufAusPropertyName);
            }
        }

        /// <summary>
        /// Start Lohndatenkopf section
        /// </summary>

        public const string StartLohndatenKopfPropertyName = "StartLohndatenKopf";

        /// <summary>
        /// Starts as a non-null header, but the setter accepts null, which is why SetTitel still
        /// checks it.
        /// </summary>
        private AMAMOLOLohndatenKopf _startLohndatenkopf = new AMAMOLOLohndatenKopf();

        public AMAMOLOLohndatenKopf StartLohndatenKopf
        {
            get
            {
                return _startLohndatenkopf;
            }

            set
            {
                if (_startLohndatenkopf == value)
                {
                    return;
                }

                _startLohndatenkopf = value;
                OnPropertyChanged(StartLohndatenKopfPropertyName);
            }
        }

        /// <summary>
        /// Start MitarbeiterID section
        /// </summary>

        public const string StartMitarbeiterIDPropertyName = "StartMitarbeiterID";

        private int _startMitarbeiterID;

        public int StartMitarbeiterID
        {
            get
            {
                return _startMitarbeiterID;
            }

            set
            {
                if (_startMitarbeiterID == value)
                {
                    return;
                }

                _startMitarbeiterID = value;
                OnPropertyChanged(StartMitarbeiterIDPropertyName);
            }
        }

        /// <summary>
        /// Start ListMitarbeiterID section
        /// </summary>

        public const string StartListMitarbeiterIDPropertyName = "StartListMitarbeiterID";

        /// <summary>
        /// Adding to or removing from this list in place raises no notification. Only assigning a
        /// different list instance does.
        /// </summary>
        private System.Collections.Generic.List<int> _startListMitarbeiterID = new System.Collections.Generic.List<int>();

        public System.Collections.Generic.List<int> StartListMitarbeiterID
        {
            get
            {
                return _startListMitarbeiterID;
            }

            set
            {
                if (_startListMitarbeiterID == value)
                {
                    return;
                }

                _startListMitarbeiterID = value;
                OnPropertyChanged(StartListMitarbeiterIDPropertyName);
            }
        }

        /// <summary>
        /// AktuellerContent section
        /// </summary>

        public const string AktuellerContentPropertyName = "AktuellerContent";

        /// <summary>
        /// Placeholder until OnLoaded puts the real view here. AOCleanup sets it to null, so
        /// bindings on it must cope with null.
        /// </summary>
        private UserControl _aktuellerContent = new UserControl();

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

        /// <summary>
        /// Nur_Anzeigen section
        /// </summary>

        public const string NurAnzeigenPropertyName = "NurAnzeigen";

        /// <summary>
        /// NurAnzeigen and NurAnzeigenInvers are always written together by SetNurAnzeigen as
        /// opposites. They are evaluated only when the window loads.
        /// </summary>
        private bool _nurAnzeigen;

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

        /// <summary>
        /// Nur_Anzeigen_Invers section
        /// </summary>

        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";

        private bool _nurAnzeigenInvers;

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

        /// <summary>
        /// Title section
        /// </summary>

        public const string TitelPropertyName = "Titel";

        private string _titel = string.Empty;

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

        /// <summary>
        /// Text section
        /// </summary>

        public const string TextPropertyName = "Text";

        private string _text = string.Empty;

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

        /// <summary>
        /// FontFamily section
        /// </summary>

        public const string FontFamilyPropertyName = "FontFamily";

        /// <summary>
        /// The global font is read once at construction. OnLoaded reads it again, so a change made
        /// between construction and loading is still applied.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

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

        /// <summary>
        /// ZoomValue section
        /// </summary>

        public const string ZoomValuePropertyName = "ZoomValue";

        /// <summary>
        /// Stays at 1.0 until OnLoaded copies AALGlobal.GLAktuellerZoomValue.
        /// </summary>
        private double _zoomValue = 1.0;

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

        /// <summary>
        /// Opacity section
        /// </summary>

        public const string OpacityPropertyName = "Opacity";

        /// <summary>
        /// Stays at 1.0 until SetOpacity runs from the opacity message handler.
        /// </summary>
        private double _opacity = 1.0;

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

        /// <summary>
        /// The <see cref="WILohndatenMitarbeiterViewModel"/> class constructor.
        /// </summary>
        public WILohndatenMitarbeiterViewModel()
        {
            // The view binds these commands to the window's Loaded and Closing events. The Start*
            // properties therefore have to be filled in before the window is shown.
            LoadedCommand = new RelayCommand(OnLoaded);
            CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
        }

        #region Methods

        /// <summary>
        /// Called when loaded.
        /// </summary>
        private void OnLoaded()
        {
            // WeakReferenceMessenger throws if the same recipient registers twice for one message
            // type. Unregistering first lets a repeated Loaded event run without failing.
            WeakReferenceMessenger.Default.Unregister<OnSetOpacityWILohndatenMitarbeiterViewModelMessage>(this);

            // Other components can dim or restore this window by sending a percentage in this
            // message.
            WeakReferenceMessenger.Default.Register<OnSetOpacityWILohndatenMitarbeiterViewModelMessage>(this, (r, m) =>
            {
                SetOpacity(m.Opacity);
            });

            // Dims the caller to the current global opacity. Opened from the payroll data list,
            // the WILohndaten window is dimmed; opened from payroll calculation or creation, the
            // recipient of the Lohnverarbeitung message is dimmed.
            if (StartAufrufAus == AMAMOEnumAufrufLohndatenMitarbeiterDetail.AMAAufrufLohndatenMitarbeiterDetailAusLohndatenMitarbeiter)
            {
                WeakReferenceMessenger.Default.Send(new OnSetOpacityWILohndatenViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
            }
            else if ((StartAufrufAus == AMAMOEnumAufrufLohndatenMitarbeiterDetail.AMAAufrufLohndatenMitarbeiterDetailLohnverarbeitungBerechnung )
                     || (StartAufrufAus == AMAMOEnumAufrufLohndatenMitarbeiterDetail.AMAAufrufLohndatenMitarbeiterDetailLohnverarbeitungErstellung))
            {
                WeakReferenceMessenger.Default.Send(new OnSetOpacityWILohnverarbeitungErstellungViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
            }

            // Refreshes the display settings from the global values at load time.
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;

            // A freshly created view, whose DataContext may already hold a view model if the
            // view's XAML assigns one.
            AktuellerContent = new UCLohndatenMitarbeiterView();
            // The view's existing DataContext is passed in so that a
            // UCLohndatenMitarbeiterViewModel is reused if present, and a new one is created
            // otherwise. The result is written back even when it is null.
            UCLohndatenMitarbeiterViewModel vUCLohndatenMitarbeiterView = SetLohndatenMitarbeiter(AktuellerContent.DataContext);
            AktuellerContent.DataContext = vUCLohndatenMitarbeiterView;

            // Runs after the content exists. Neither call depends on it: one queries the user
            // permission, the other reads StartLohndatenKopf.
            SetNurAnzeigen();
            SetTitel();
        }

        /// <summary>
        /// called when Closing.
        /// ruft den MCloseWindowCommand auf im UCLohndatenMitarbeiterView.
        /// </summary>
        private void OnClose(CancelEventArgs e)
        {
            // The content is told to close first, so its own close handling runs before the
            // caller's opacity is restored.
            WeakReferenceMessenger.Default.Send(new SetMCloseWindowFromWindowControlUCLohndatenMitarbeiterViewMessage(true));
            e.Cancel = false;

            if (StartAufrufAus == AMAMOEnumAufrufLohndatenMitarbeiterDetail.AMAAufrufLohndatenMitarbeiterDetailAusLohndatenMitarbeiter)
            {
                // Restores the caller to 100 percent, undoing the dimming done in OnLoaded for the
                // same StartAufrufAus branch.
                WeakReferenceMessenger.Default.Send(new OnSetOpacityWILohndatenViewModelMessage(100));
            }
            else if ((StartAufrufAus == AMAMOEnumAufrufLohndatenMitarbeiterDetail.AMAAufrufLohndatenMitarbeiterDetailLohnverarbeitungBerechnung)
                     || (StartAufrufAus == AMAMOEnumAufrufLohndatenMitarbeiterDetail.AMAAufrufLohndatenMitarbeiterDetailLohnverarbeitungErstellung))
            {
                WeakReferenceMessenger.Default.Send(new OnSetOpacityWILohnverarbeitungErstellungViewModelMessage(100));
            }
        }

        /// <summary>
        /// setzt die Berechtigung der Schaltflächen entsprechend der Vergabe für das Window.
        /// </summary>
        private void SetNurAnzeigen()
        {
            // Editable is the default. Only an exact RD result from the permission query switches
            // to read-only, and any other code keeps editing enabled.
            NurAnzeigen = false;
            NurAnzeigenInvers = true;

            // Requires the logged-in user's AAPSGSicherheitsGrID to have a value, because reading
            // .Value on an empty nullable throws InvalidOperationException.
            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60,602000,602030) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.RD)
            {
                NurAnzeigen = true;
                NurAnzeigenInvers = false;
            }
        }

        /// <summary>
        /// setzt den Titel des Windows.
        /// </summary>
        private void SetTitel()
        {
            // If the header or its Periode is null, the title stays at just this resource text.
            Titel = AOResource.TXT_Lohndetails;

            if (StartLohndatenKopf != null)
            {
                if (StartLohndatenKopf.Periode != null)
                {
                    // Built as: resource text, space, Bezeichnung, space, year, " - ", run-number
                    // resource text, space, run number. For example, run number 7 ends the title
                    // with " 7".
                    Titel = Titel + " " + StartLohndatenKopf.Periode.Bezeichnung + " " + StartLohndatenKopf.AMAKJJahr.ToString() + " - " + AOResource.TXT_Lohnlauf_Nr + " " + StartLohndatenKopf.AMALKLaufNr.ToString();
                }
            }
        }

        /// <summary>
        /// erstellt/holt die für die Anzeige im Window verwendeten ViewModels
        /// </summary>
        private UCLohndatenMitarbeiterViewModel SetLohndatenMitarbeiter(object pUserControl)
        {
            // Stays null if the constructor below throws, and that null is what gets returned.
            UCLohndatenMitarbeiterViewModel vViewModel = null;

            try
            {
                if (pUserControl != null)
                {
                    // An exact type match is required, so an instance of a subclass is discarded
                    // and replaced by a new view model.
                    if (pUserControl.GetType() == typeof(UCLohndatenMitarbeiterViewModel))
                    {
                        vViewModel = (UCLohndatenMitarbeiterViewModel)pUserControl;
                    }
                    else
                    {
                        vViewModel = new UCLohndatenMitarbeiterViewModel();
                    }
                }
                else
                {
                    vViewModel = new UCLohndatenMitarbeiterViewModel();
                }

                // The only place the content receives the start values. Changing this window's
                // Start* properties after loading does not reach the content.
                vViewModel.StartAufrufAus = StartAufrufAus;
                vViewModel.StartOwnerWindow = StartOwnerWindow;
                vViewModel.StartLohndatenKopf = StartLohndatenKopf;
                vViewModel.StartMitarbeiterID = StartMitarbeiterID;
                vViewModel.StartListMitarbeiterID = StartListMitarbeiterID;
            }
            catch (Exception ex)
            {
                // Logs the innermost exception and carries on. The returned view model may be null
                // or only partly initialised, and OnLoaded assigns it as DataContext either way.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return vViewModel;
        }

        private void SetOpacity(int pOpacityInProzent)
        {
            // Converts the percentage from the message, or from OnClose, into the double that the
            // Opacity binding uses, via the global helper.
            Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// räumt den aktuellen Content und die Registrierungen auf.
        /// </summary>
        public void AOCleanup()
        {
            // das Cleanup managed dann selber die Unterkomponenten.

            if (AktuellerContent is IAOCleanup)
            {
                (AktuellerContent as IAOCleanup).AOCleanup();
            }

            // Content cleanup runs first, and only when the current content implements IAOCleanup.
            // The opacity handler registered in OnLoaded is then removed explicitly.
            WeakReferenceMessenger.Default.Unregister<OnSetOpacityWILohndatenMitarbeiterViewModelMessage>(this);

            // Removes every remaining registration this recipient has on the ObservableRecipient
            // Messenger, which is WeakReferenceMessenger.Default for the parameterless
            // constructor.
            Messenger.UnregisterAll(this);
            OnDeactivated();

            // Releases the view. The PropertyChanged raised here lets the window's binding drop
            // the control.
            AktuellerContent = null;
        }
        #endregion
    }
}
