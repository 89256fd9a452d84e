/*
 * Runs the window for creating, editing, copying or viewing a report. The caller sets StartReport,
 * StartReportNeuModus, StartReportKopierModus and StartOwnerWindow. LoadedCommand then registers
 * an opacity handler, refreshes font and zoom, and hands those start values to a new
 * UCReportDetailViewModel hosted in a UCReportDetailView. It then sets the display-only flags and
 * the title. On close, unsaved changes flagged by the hosted view model trigger a confirmation
 * prompt that can cancel the close, and AOCleanup cleans the hosted control before removing this
 * instance's registrations.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Report
{
    public class WIReportDetailViewModel : ObservableRecipient, IAOCleanup
    {
        #region Properties/Commands

        #region Commands
        public RelayCommand LoadedCommand { get; private set; }

        /// <summary>
        /// Both commands are created in the constructor; the close command receives the window's
        /// CancelEventArgs and may set Cancel to keep the window open.
        /// </summary>
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
        #endregion Commands

        #region Public Properties
        
        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
        private Window _startOwnerWindow = new Window();

        public Window StartOwnerWindow
        {
            get { return _startOwnerWindow; }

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

        public const string StartReportPropertyName = "StartReport";
        /// <summary>
        /// Defaults to a new, empty report; SetTitel keeps the create title when AMAREReportID is
        /// not above 0.
        /// </summary>
        private AMAMOLOReport _startReport = new AMAMOLOReport();

        public AMAMOLOReport StartReport
        {
            get { return _startReport; }

            set
            {
                if (_startReport == value)
                {
                    return;
                }

                _startReport = value;
                OnPropertyChanged(StartReportPropertyName);
            }
        }

        public const string StartReportNeuModusPropertyName = "StartReportNeuModus";
        /// <summary>
        /// NeuModus is only passed through to the hosted view model, while KopierModus is also read
        /// by SetTitel.
        /// </summary>
        private bool _startReportNeuModus;

        public bool StartReportNeuModus
        {
            get { return _startReportNeuModus; }

            set
            {
                if (_startReportNeuModus == value)
                {
                    return;
                }

                _startReportNeuModus = value;
                OnPropertyChanged(StartReportNeuModusPropertyName);
            }
        }
        public const string StartReportKopierModusPropertyName = "StartReportKopierModus";
        private bool _startReportKopierModus;

        public bool StartReportKopierModus
        {
            get { return _startReportKopierModus; }

            set
            {
                if (_startReportKopierModus == value)
                {
                    return;
                }

                _startReportKopierModus = value;
                OnPropertyChanged(StartReportKopierModusPropertyName);
            }
        }

        public const string AktuellerContentPropertyName = "AktuellerContent";
        /// <summary>
        /// Placeholder replaced on load by a UCReportDetailView.
        /// </summary>
        private UserControl _aktuellerContent = new UserControl();

        public UserControl AktuellerContent
        {
            get { return _aktuellerContent; }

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


        public const string TitelPropertyName = "Titel";
        private string _titel = string.Empty;

        public string Titel
        {
            get { return _titel; }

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
            get { return _text; }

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
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        public string FontFamily
        {
            get { return _fontFamily; }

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
        /// Starts at 1 and is replaced on load by GLAktuellerZoomValue.
        /// </summary>
        private double _zoomValue = 1;

        public double ZoomValue
        {
            get { return _zoomValue; }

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
        /// Held as a double; SetOpacity converts percentages with
        /// AALGlobal.OpacityConvertPercentToDouble, both for the opacity message and around the
        /// close prompt.
        /// </summary>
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

        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        /// <summary>
        /// Set together with NurAnzeigenInvers in SetNurAnzeigen, so the two stay opposite.
        /// </summary>
        private bool _nurAnzeigen;

        public bool NurAnzeigen
        {
            get { return _nurAnzeigen; }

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

        public bool NurAnzeigenInvers
        {
            get { return _nurAnzeigenInvers; }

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
        #endregion Public Properties
        #endregion Properties/Commands

        #region Construktor
        public WIReportDetailViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
        } 
        #endregion Construktor

        #region Methoden

        #region Laden - Beenden

        /// <summary>
        /// Registration happens on load, so opacity messages sent earlier are missed.
        /// </summary>
        private void OnLoaded()
        {
            //Messenger
            WeakReferenceMessenger.Default.Register<onSetOpacityWIReportDetailViewModelMessage>(this, (r, m) =>
            {
                SetOpacity(m.Opacity);
            });

            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;

            UCReportDetailViewModel ucRepView = SetReport();

            AktuellerContent = new UCReportDetailView();
            AktuellerContent.DataContext = ucRepView;

            // SetNurAnzeigen must run before SetTitel, which reads NurAnzeigen to choose the
            // title.
            SetNurAnzeigen();

            SetTitel();
        }


        private void OnClose(CancelEventArgs e)
        {
            // Only an exact UCReportDetailViewModel context is checked; otherwise e.Cancel is left
            // as received.
            if (AktuellerContent != null && AktuellerContent.DataContext != null && AktuellerContent.DataContext.GetType() == typeof(UCReportDetailViewModel))
            {
                UCReportDetailViewModel viewmodel = (UCReportDetailViewModel)AktuellerContent.DataContext;

                //Einstellungen für Beenden
                e.Cancel = false;

                if (viewmodel != null)
                {
                    if (viewmodel.MDataChanged)
                    {
                        // While the prompt is open, the window opacity is set from
                        // GLAktuellerOpacityValue, and afterwards it is set to 100 percent
                        // whatever the answer. A No keeps the window open by setting e.Cancel, and
                        // any other answer lets it close.
                        SetOpacity(AALGlobal.GLAktuellerOpacityValue);
                        if (AALGlobal.MsgBoxDatenNichtGespeichertWeiterfahren() == MessageBoxResult.No)
                        {
                            e.Cancel = true;
                        }
                        SetOpacity(100);
                    }
                }
            }
        }

        private void SetNurAnzeigen()
        {
            // Editable by default, display-only when the logged-in user's security group gets
            // AktivitaetsCode.Anzeigen for the fixed arguments; .Value throws if the group ID is
            // null.
            NurAnzeigen = false; NurAnzeigenInvers = true;

            //Eingabe beim Minimum 3= Anzeigen disablen
            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 601000, 601010) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen)
            {
                NurAnzeigen = true; NurAnzeigenInvers = false;
            }
        }

        private void SetTitel()
        {
            // Worked cases: ID 0 gives TXT_Report_Erfassen; ID 5 with NurAnzeigen gives
            // TXT_Report_Anzeigen; ID 5 editable and not copying gives TXT_Report_Aendern; ID 5
            // editable in copy mode keeps TXT_Report_Erfassen. A null StartReport also keeps
            // TXT_Report_Erfassen.
            Titel = AOResource.TXT_Report_Erfassen;

            //Ändern oder Anzeigen
            if (StartReport != null && StartReport.AMAREReportID > 0)
            {
                if (NurAnzeigen)
                {
                    Titel = AOResource.TXT_Report_Anzeigen;
                }
                else
                {
                    if (StartReportKopierModus == false)
                    {
                        Titel = AOResource.TXT_Report_Aendern;
                    }
                }
            }
        }
        #endregion Laden - Beenden

        #region Report

        private UCReportDetailViewModel SetReport()
        {
            // Builds the hosted view model from the four start values with no error handling, so a
            // failure propagates out of OnLoaded.
            return new UCReportDetailViewModel() { StartReport = StartReport, StartReportNeuModus = StartReportNeuModus, StartReportKopierModus = StartReportKopierModus, StartOwnerWindow = StartOwnerWindow };
        }
        #endregion Report

        #region Opacity
        private void SetOpacity(int pOpacityInProzent)
        {
            Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }
        #endregion Opacity

        #endregion Methoden

        #region IAOCleanup
        public void AOCleanup()
        {
            // Cleans the hosted control when it implements IAOCleanup, then removes the opacity
            // handler and any other registration for this instance before the toolkit deactivation
            // runs.
            if (AktuellerContent is IAOCleanup)
            {
                ((IAOCleanup)AktuellerContent).AOCleanup();
            }

            WeakReferenceMessenger.Default.Unregister<onSetOpacityWIReportDetailViewModelMessage>(this);
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }
        #endregion IAOCleanup
    }
}
