/*
 * Drives a window that shows or edits an AMAMOLOMandantQST record by hosting a
 * UCQuellensteuerKantoneDetailView and building that view's view model when the view raises
 * LoadedCommand. The caller sets StartOwnerWindow and StartMandantQST beforehand. OnLoaded then
 * hands those values to the child view model and copies font and zoom from the global settings. It
 * next decides read-only mode from the logged-in user's permission and picks the title from that
 * mode and the record. CloseCommand may cancel closing when the child reports unsaved changes,
 * dimming the window through Opacity while it asks. AOCleanup releases the hosted content and the
 * messenger registrations.
 */
using GalneLor.Datenbank;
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
    public class WIQuellensteuerKantoneDetailViewModel : ObservableRecipient, IAOCleanup
    {
        #region INIT
        /// <summary>
        /// Only wires the two commands. All loading work waits for LoadedCommand, so Start
        /// properties the caller assigns after construction are already in place when the child
        /// view model is built.
        /// </summary>
        public WIQuellensteuerKantoneDetailViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
        }

        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }

        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
        /// <summary>
        /// Starts as a placeholder Window so the getter does not return null before the caller
        /// assigns the real owner. The value is handed on to the child view model in
        /// SetQuellensteuer.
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
                if (_startOwnerWindow == value)
                {
                    return;
                }

                _startOwnerWindow = value;
                OnPropertyChanged(StartOwnerWindowPropertyName);
            }
        }

        public const string StartMandantQSTPropertyName = "StartMandantQST";
        /// <summary>
        /// Defaults to an empty record, so SetTitel takes the Erfassen branch unless the caller
        /// supplies one with a canton code. It is read only in OnLoaded, so later changes do not
        /// reach the already built child view model.
        /// </summary>
        private AMAMOLOMandantQST? _startMandantQST = new AMAMOLOMandantQST();
        public AMAMOLOMandantQST? StartMandantQST
        {
            get
            {
                return _startMandantQST;
            }

            set
            {
                if (_startMandantQST == value)
                {
                    return;
                }

                _startMandantQST = value;
                OnPropertyChanged(StartMandantQSTPropertyName);
            }
        }

        public const string AktuellerContentPropertyName = "AktuellerContent";
        /// <summary>
        /// Holds a plain UserControl until OnLoaded replaces it with the detail view. OnClose and
        /// AOCleanup work through whatever it holds at that moment.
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

        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        private bool _nurAnzeigen = false;
        /// <summary>
        /// SetNurAnzeigen sets this and NurAnzeigenInvers as a complementary pair, so bindings can
        /// use either one without a converter.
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
        private bool _nurAnzeigenInvers = false;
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
        /// Read from the user configuration at construction and read again in OnLoaded, so a change
        /// to that setting between the two points is picked up.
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

        public const string OpacityPropertyName = "Opacity";
        /// <summary>
        /// Kept on the double scale the binding uses, while SetOpacity receives percent values and
        /// converts them.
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
        #endregion

        #region ROUTINEN
        /// <summary>
        /// Order matters here. The child view model must exist before the view is created with it
        /// as DataContext, and SetNurAnzeigen must run before SetTitel because the title depends on
        /// NurAnzeigen.
        /// </summary>
        private void OnLoaded()
        {
            // Lets other code dim or restore this window by sending the message with a percent
            // value. WeakReferenceMessenger throws if the same recipient registers this message
            // type twice, so OnLoaded must not run again without AOCleanup in between.
            WeakReferenceMessenger.Default.Register<OnSetOpacityWIQuellensteuerDetailViewModelMessage>(this, (r, m) => {

                SetOpacity(m.Opacity);
            });

            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;

            // May be null if building the child failed. The view then gets a null DataContext, and
            // OnClose skips its unsaved-data check.
            var content = SetQuellensteuer();
            AktuellerContent = new UCQuellensteuerKantoneDetailView() { DataContext = content };

            SetNurAnzeigen();
            SetTitel();
        }

        /// <summary>
        /// Closing is allowed by default. It is cancelled only when the hosted child view model
        /// reports MDataChanged and the user answers No to the unsaved-data prompt.
        /// </summary>
        private void OnClose(CancelEventArgs e)
        {
            e.Cancel = false;

            // Compares types exactly, so a DataContext of a class derived from
            // UCQuellensteuerKantoneDetailViewModel is not checked.
            if (AktuellerContent != null && AktuellerContent.DataContext != null && AktuellerContent.DataContext.GetType() == typeof(UCQuellensteuerKantoneDetailViewModel))
            {
                var content = (UCQuellensteuerKantoneDetailViewModel)AktuellerContent.DataContext;
                if (content != null && content.MDataChanged == true)
                {
                    // Dims the window to the global opacity value while the modal prompt is open,
                    // then sets 100 percent afterwards for either answer.
                    SetOpacity(AALGlobal.GLAktuellerOpacityValue);
                    if (AALGlobal.MsgBoxDatenNichtGespeichertWeiterfahren() == MessageBoxResult.No)
                    {
                        e.Cancel = true;
                    }
                    SetOpacity(100);
                }
            }
        }

        private void SetNurAnzeigen()
        {
            NurAnzeigen = false;
            NurAnzeigenInvers = true;
            // Requires the logged-in user to have a security group ID, since .Value on an empty
            // nullable throws InvalidOperationException. Any result other than the Anzeigen code
            // leaves the window editable.
            var berechtigung = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 601000, 601050);
            if (berechtigung == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen)
            {
                NurAnzeigen = true;
                NurAnzeigenInvers = false;
            }
            
        }

        /// <summary>
        /// If StartMandantQST has a canton code and NurAnzeigen is true, the title becomes
        /// TXT_Quellensteuer_Anzeigen. If it has a code and NurAnzeigen is false, the title becomes
        /// TXT_Quellensteuer_Aendern. With a null record or an empty code, it stays
        /// TXT_Quellensteuer_Erfassen whatever NurAnzeigen is.
        /// </summary>
        private void SetTitel()
        {
            Titel = GalneLor.Resources.Resources.AOResource.TXT_Quellensteuer_Erfassen;
            if (StartMandantQST != null)
            {
                if (!string.IsNullOrEmpty(StartMandantQST.AMAMQQSTKantonCD))
                {
                    if (NurAnzeigen == true)
                    {
                        Titel = GalneLor.Resources.Resources.AOResource.TXT_Quellensteuer_Anzeigen;
                        return;
                    }
                    Titel = GalneLor.Resources.Resources.AOResource.TXT_Quellensteuer_Aendern;
                }
            }
        }

        /// <summary>
        /// Passes the start values to the child view model. An exception from its constructor or
        /// setters is logged with its base exception instead of thrown, and the method then returns
        /// null or a partly initialised object.
        /// </summary>
        private UCQuellensteuerKantoneDetailViewModel SetQuellensteuer()
        {
            UCQuellensteuerKantoneDetailViewModel usercontrol = null;
            try
            {
                usercontrol = new UCQuellensteuerKantoneDetailViewModel();
                usercontrol.StartOwnerWindow = StartOwnerWindow;
                usercontrol.StartMandantQST = StartMandantQST;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            }

            return usercontrol;
        }

        /// <summary>
        /// Takes percent values, as carried by the opacity message or passed by OnClose, and
        /// converts them with AALGlobal.OpacityConvertPercentToDouble.
        /// </summary>
        private void SetOpacity(int pOpacityInProzent)
        {
            Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }

        /// <summary>
        /// Cleans up the hosted view first when it implements IAOCleanup, then removes this
        /// object's messenger registrations so the opacity handler no longer runs.
        /// </summary>
        public void AOCleanup()
        {
            if (AktuellerContent is IAOCleanup aocleanup)
            {
                aocleanup.AOCleanup();
            }

            WeakReferenceMessenger.Default.Unregister<OnSetOpacityWIQuellensteuerDetailViewModelMessage>(this);

            // Messenger is the instance held by ObservableRecipient. OnDeactivated then runs its
            // deactivation hook after the explicit unregistrations.
            Messenger.UnregisterAll(this);
            this.OnDeactivated();
        }
        #endregion
    }
}
