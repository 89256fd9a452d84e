/*
 * Hosts a UCLohndatenView inside a window and gives it a freshly created UCLohndatenViewModel
 * carrying the caller kind, owner window and payroll header. On LoadedCommand it registers for
 * OnSetOpacityWILohndatenViewModelMessage, the message the employee-detail window sends to dim
 * this window while open and restore it to 100 when closing. It also copies the font and zoom, and
 * sets the read-only flags and title. On CloseCommand it checks the content's MDataChanged flag,
 * asks the user, and cancels closing on No. A private field keeps the created view so that
 * AOCleanup can clean it up.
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
using GalneLor.Global;
using System.Diagnostics;
using GalneLor.Resources.Resources;
using GalneLor.Datenbank;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Window Control
    /// </summary>
    public class WILohndatenViewModel : ObservableRecipient, IAOCleanup
    {
        /// <summary>
        /// Holds the view created in OnLoaded separately from AktuellerContent. AOCleanup uses this
        /// field, and it is null until the window has loaded.
        /// </summary>
        private UserControl MLohndatenConent;

        /// <summary>
        /// commands section
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }
        /// <summary>
        /// Unlike a plain close, OnClose here can set Cancel to true and keep the window open.
        /// </summary>
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }

        /// <summary>
        /// Start StartOwnerWindow section
        /// </summary>

        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";

        /// <summary>
        /// A WPF Window default, which needs an STA thread. The real owner must be set before
        /// loading, because SetLohndaten copies it once.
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
                // Every setter in this class returns early on an unchanged value, so no
                // PropertyChanged is raised. For class-typed properties this is a reference
                // comparison.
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
        /// Only forwarded to the content view model. This window does not use it to choose opacity
        /// messages.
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
        /// Forwarded to the content once, in SetLohndaten. Later replacements are not seen by the
        /// content.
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
        /// AktuellerContent section
        /// </summary>

        public const string AktuellerContentPropertyName = "AktuellerContent";

        /// <summary>
        /// Placeholder until OnLoaded assigns MLohndatenConent to it.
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
        /// Set together with NurAnzeigenInvers as opposites by SetNurAnzeigen, only at load time.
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
        /// Read at construction and again in OnLoaded, so a font change made before loading is
        /// applied.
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
        /// Changed by OnSetOpacityWILohndatenViewModelMessage and by OnClose around the
        /// confirmation prompt.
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
        /// The <see cref="WILohndatenViewModel"/> class constructor.
        /// </summary>
        public WILohndatenViewModel()
        {
            // The view wires these commands to the window's Loaded and Closing events.
            LoadedCommand = new RelayCommand(OnLoaded);
            CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
        }

        #region Methods

        /// <summary>
        /// Called when loaded.
        /// </summary>
        private void OnLoaded()
        {
            // Prevents a duplicate-registration exception from WeakReferenceMessenger if Loaded
            // fires more than once.
            WeakReferenceMessenger.Default.Unregister<OnSetOpacityWILohndatenViewModelMessage>(this);

            WeakReferenceMessenger.Default.Register<OnSetOpacityWILohndatenViewModelMessage>(this, (r, m) =>
            {
                SetOpacity(m.Opacity);
            });

            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;

            // The view is kept in MLohndatenConent before it is shown, so cleanup can reach it
            // later.
            MLohndatenConent = new UCLohndatenView();
            // SetLohndaten always builds a new view model. Any DataContext the view's XAML may
            // have set is overwritten below.
            UCLohndatenViewModel vUCLohndatenView = SetLohndaten();
            AktuellerContent = MLohndatenConent;
            // Assigned after the content is set. If SetLohndaten failed, this is null, and OnClose
            // then skips the unsaved-data check.
            AktuellerContent.DataContext = vUCLohndatenView;

            SetNurAnzeigen();
            SetTitel();
        }

        /// <summary>
        /// called when Closing.
        /// fragt bei ungespeicherten Daten nach, ob das Window geschlossen werden soll.
        /// </summary>
        private void OnClose(CancelEventArgs e)
        {
            // Closing is allowed unless the user declines below.
            e.Cancel = false;

            if (AktuellerContent != null)
            {
                if (AktuellerContent.DataContext != null)
                {
                    // An exact type match is required. Any other DataContext type, or null, closes
                    // without asking.
                    if (AktuellerContent.DataContext.GetType() == typeof(UCLohndatenViewModel))
                    {
                        UCLohndatenViewModel vViewModel = (UCLohndatenViewModel)AktuellerContent.DataContext;

                        if (vViewModel != null)
                        {
                            // Only unsaved changes flagged by the content view model trigger the
                            // confirmation.
                            if (vViewModel.MDataChanged == true)
                            {
                                // Dims this window to the global opacity while the message box is
                                // open. It is set back to 100 afterwards, whatever the answer.
                                SetOpacity(AALGlobal.GLAktuellerOpacityValue);

                                // Only No keeps the window open. Every other result lets it close.
                                if (AALGlobal.MsgBoxDatenNichtGespeichertWeiterfahren() == MessageBoxResult.No)
                                {
                                    e.Cancel = true;
                                }

                                SetOpacity(100);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// setzt die Berechtigung der Schaltflächen entsprechend der Vergabe für das Window.
        /// </summary>
        private void SetNurAnzeigen()
        {
            // Editable is the default. Only an exact RD permission result switches the window to
            // read-only.
            NurAnzeigen = false;
            NurAnzeigenInvers = true;

            // Requires the logged-in user's AAPSGSicherheitsGrID to have a value, because .Value
            // throws InvalidOperationException on an empty nullable.
            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 602000, 602030) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.RD)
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
            // Only the resource text is used. No period or run details are added here.
            Titel = AOResource.TXT_Lohndaten;
        }

        /// <summary>
        /// erstellt/holt die für die Anzeige im Window verwendeten ViewModels
        /// </summary>
        private UCLohndatenViewModel SetLohndaten()
        {
            UCLohndatenViewModel vViewModel = null;

            try
            {
                // A new view model is created on every load. Nothing from a previous load is
                // reused.
                vViewModel = new UCLohndatenViewModel();
                vViewModel.StartAufrufAus = StartAufrufAus;
                vViewModel.StartOwnerWindow = StartOwnerWindow;
                vViewModel.StartLohndatenKopf = StartLohndatenKopf;
            }
            catch (Exception ex)
            {
                // Logs the innermost exception and returns null or a partly filled view model,
                // which OnLoaded still assigns as DataContext.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return vViewModel;
        }

        private void SetOpacity(int pOpacityInProzent)
        {
            // Converts a percentage into the double used by the Opacity binding, via the global
            // helper.
            Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// räumt den Content und die Registrierungen auf.
        /// </summary>
        public void AOCleanup()
        {
            // das Cleanup managed dann selber die Unterkomponenten.

            if (MLohndatenConent is IAOCleanup)
            {
                (MLohndatenConent as IAOCleanup).AOCleanup();
            }

            // Content cleanup goes through MLohndatenConent, and if OnLoaded never ran the
            // is-check is false and it is skipped. The opacity handler from OnLoaded is then
            // removed explicitly.
            WeakReferenceMessenger.Default.Unregister<OnSetOpacityWILohndatenViewModelMessage>(this);

            // Removes every remaining registration this recipient has on the ObservableRecipient
            // Messenger.
            Messenger.UnregisterAll(this);
            // Marks the recipient inactive. AktuellerContent is left set here.
            OnDeactivated();
        }
        #endregion
    }
}
