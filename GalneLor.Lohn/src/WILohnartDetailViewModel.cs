/*
 * A window-level view model hosts a UCLohnartDetailView whose data context is a
 * UCLohnartDetailViewModel built from the Start values. Callers must set StartOwnerWindow,
 * StartLohnart and StartKopierModus before LoadedCommand runs, because OnLoaded copies them into
 * the inner view model once, at that moment. Loading also subscribes to opacity messages, takes
 * font and zoom from global settings, sets read-only mode from a permission lookup and then picks
 * the title. Closing asks for confirmation when the inner view model reports unsaved changes.
 * AOCleanup passes cleanup on to the hosted content and drops all messenger registrations.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using UtilitiesLib = GalneLor.Utilities;

namespace GalneLor.Lohn {
    public class WILohnartDetailViewModel : ObservableRecipient, UtilitiesLib.IAOCleanup {
        public WILohnartDetailViewModel() {
            LoadedCommand = new RelayCommand(OnLoaded);
            CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
        }
        #region Commands
        public RelayCommand LoadedCommand {
            get;
            private set;
        }
        public RelayCommand<CancelEventArgs> CloseCommand {
            get;
            private set;
        }
        #endregion

        #region Properties
        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
        /// <summary>
        /// Starts as a new Window rather than null, so the inner view model always receives a
        /// window even if the caller never sets one.
        /// </summary>
        private Window _startOwnerWindow = new Window();
        public Window StartOwnerWindow {
            get {
                return _startOwnerWindow;
            }
            set {
                if (_startOwnerWindow == value) {
                    return;
                }

                _startOwnerWindow = value;
                OnPropertyChanged(StartOwnerWindowPropertyName);
            }
        }
        public const string StartLohnartPropertyName = "StartLohnart";
        /// <summary>
        /// SetTitel treats a AMALALohnartNr of zero or below as a new record, so the title stays at
        /// the entry text until a record with a positive number is assigned.
        /// </summary>
        private AMAMOLOLohnart _startLohnart = new AMAMOLOLohnart();
        public AMAMOLOLohnart StartLohnart {
            get {
                return _startLohnart;
            }
            set {
                if (_startLohnart == value) {
                    return;
                }

                _startLohnart = value;
                OnPropertyChanged(StartLohnartPropertyName);
            }
        }
        public const string StartKopierModusPropertyName = "StartKopierModus";
        /// <summary>
        /// Only changes the title when a positive-numbered record is shown in editable mode, and it
        /// is also handed to the inner view model.
        /// </summary>
        private bool _startKopierModus;
        public bool StartKopierModus {
            get {
                return _startKopierModus;
            }
            set {
                if (_startKopierModus == value) {
                    return;
                }

                _startKopierModus = value;
                OnPropertyChanged(StartKopierModusPropertyName);
            }
        }
        public const string AktuellerContentPropertyName = "AktuellerContent";
        /// <summary>
        /// Replaced in OnLoaded by the real detail view; OnClose reads its DataContext to look for
        /// unsaved changes.
        /// </summary>
        private UserControl _aktuellerContent = new UserControl();
        public UserControl AktuellerContent {
            get {
                return _aktuellerContent;
            }
            set {
                if (_aktuellerContent == value) {
                    return;
                }

                _aktuellerContent = value;
                OnPropertyChanged(AktuellerContentPropertyName);
            }
        }
        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        private bool _nurAnzeigen;
        public bool NurAnzeigen {
            get {
                return _nurAnzeigen;
            }
            set {
                if (_nurAnzeigen == value) {
                    return;
                }

                _nurAnzeigen = value;
                OnPropertyChanged(NurAnzeigenPropertyName);
            }
        }
        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        /// <summary>
        /// Kept as the negation of NurAnzeigen only by SetNurAnzeigen; setting either property
        /// directly does not update the other.
        /// </summary>
        private bool _nurAnzeigenInvers;
        public bool NurAnzeigenInvers {
            get {
                return _nurAnzeigenInvers;
            }
            set {
                if (_nurAnzeigenInvers == value) {
                    return;
                }

                _nurAnzeigenInvers = value;
                OnPropertyChanged(NurAnzeigenInversPropertyName);
            }
        }
        public const string TitelPropertyName = "Titel";
        private string _titel = string.Empty;
        public string Titel {
            get {
                return _titel;
            }
            set {
                if (_titel == value) {
                    return;
                }

                _titel = value;
                OnPropertyChanged(TitelPropertyName);
            }
        }
        public const string TextPropertyName = "Text";
        private string _text = string.Empty;
        public string Text {
            get {
                return _text;
            }
            set {
                if (_text == value) {
                    return;
                }

                _text = value;
                OnPropertyChanged(TextPropertyName);
            }
        }
        public const string FontFamilyPropertyName = "FontFamily";
        /// <summary>
        /// Read from the global user configuration at construction and read again in OnLoaded, so
        /// the window picks up any change made in between.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        public string FontFamily {
            get {
                return _fontFamily;
            }
            set {
                if (_fontFamily == value) {
                    return;
                }

                _fontFamily = value;
                OnPropertyChanged(FontFamilyPropertyName);
            }
        }
        public const string ZoomValuePropertyName = "ZoomValue";
        private double _zoomValue = 1;
        public double ZoomValue {
            get {
                return _zoomValue;
            }
            set {
                if (_zoomValue == value) {
                    return;
                }

                _zoomValue = value;
                OnPropertyChanged(ZoomValuePropertyName);
            }
        }
        public const string OpacityPropertyName = "Opacity";
        /// <summary>
        /// A fraction where 1 is fully opaque; SetOpacity fills it from a percentage.
        /// </summary>
        private double _opacity = 1;
        public double Opacity {
            get {
                return _opacity;
            }
            set {
                if (_opacity == value) {
                    return;
                }

                _opacity = value;
                OnPropertyChanged(OpacityPropertyName);
            }
        }
        #endregion

        #region Methods
        private void OnLoaded() {
            // Unregistering first lets Loaded fire more than once, since WeakReferenceMessenger
            // throws when the same recipient registers twice for one message type.
            WeakReferenceMessenger.Default.Unregister<OnSetOpacityWILohnartDetailViewModelMessage>(this);
            WeakReferenceMessenger.Default.Register<OnSetOpacityWILohnartDetailViewModelMessage>(this, (r, m) => {
                SetOpacity(m.Opacity);
            });
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;
            // The inner view model gets its Start values before it becomes the DataContext. If
            // building it fails, it is null and the view gets no DataContext, which OnClose
            // tolerates.
            var viewModel = SetLohnart();
            AktuellerContent = new UCLohnartDetailView();
            AktuellerContent.DataContext = viewModel;
            // Must run before SetTitel, because the title depends on NurAnzeigen.
            SetNurAnzeigen();
            SetTitel();
        }
        private void OnClose(CancelEventArgs e) {
            // Closing is allowed by default and is cancelled only when the user declines to
            // discard unsaved changes.
            e.Cancel = false;
            // The exact-type comparison means a subclass of UCLohnartDetailViewModel would skip
            // the unsaved-changes prompt.
            if(AktuellerContent != null && AktuellerContent.DataContext != null && AktuellerContent.DataContext.GetType() == typeof(UCLohnartDetailViewModel)) {
                var ucvm = (UCLohnartDetailViewModel)AktuellerContent.DataContext;
                if(ucvm != null) {
                    if(ucvm.MDataChanged == true) {
                        // The window is dimmed to the global opacity value while the message box
                        // is open, then set back to 100 percent whatever the user answers.
                        SetOpacity(AALGlobal.GLAktuellerOpacityValue);
                        if(AALGlobal.MsgBoxDatenNichtGespeichertWeiterfahren() == MessageBoxResult.No) {
                            e.Cancel = true;
                        }
                        SetOpacity(100);
                    }
                }
            }
        }
        private void SetNurAnzeigen() {
            // The defaults allow editing; only the NurAnAnzeigen activity code from the permission
            // lookup switches to read-only.
            NurAnzeigen = false;
            NurAnzeigenInvers = true;
            var aktivitaetCode = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 601000, 601020);
            if(aktivitaetCode == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.NurAnAnzeigen) {
                NurAnzeigen = true;
                NurAnzeigenInvers = false;
            }
        }
        private void SetTitel() {
            // Title cases: a number of 0 gives the entry text; a number of 5 in read-only mode
            // gives the display text; 5 editable and not copying gives the change text; 5 editable
            // while copying keeps the entry text.
            Titel = AOResource.TXT_Lohnart_Erfassen;
            if(StartLohnart != null && StartLohnart.AMALALohnartNr > 0) {
                if(NurAnzeigen == true) {
                    Titel = AOResource.TXT_Lohnart_Anzeigen;
                }
                else {
                    if(StartKopierModus == false) {
                        Titel = AOResource.TXT_Lohnart_Aendern;
                    }
                }
            }
        }
        private UCLohnartDetailViewModel SetLohnart() {
            UCLohnartDetailViewModel viewModel = null;
            // Any exception is logged with its base exception and swallowed, so the caller
            // receives null instead of a failure.
            try {
                viewModel = new UCLohnartDetailViewModel();
                viewModel.StartOwnerWindow = StartOwnerWindow;
                viewModel.StartLohnart = StartLohnart;
                viewModel.StartKopierModus = StartKopierModus;
            }
            catch(Exception ex) {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            return viewModel;
        }
        private void SetOpacity(int pOpacityInProzent) {
            // The global helper converts a percentage into the fraction used by Opacity.
            Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }
        public void AOCleanup() {
            // Cleanup is passed on only when the hosted content implements the cleanup interface.
            if(AktuellerContent is UtilitiesLib.IAOCleanup) {
                ((UtilitiesLib.IAOCleanup)AktuellerContent).AOCleanup();
            }
            // Removes both the explicit default-messenger registration from OnLoaded and every
            // registration on this recipient's own Messenger, then runs the ObservableRecipient
            // deactivation hook.
            WeakReferenceMessenger.Default.Unregister<OnSetOpacityWILohnartDetailViewModelMessage>(this);
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }
        #endregion
    }
}
