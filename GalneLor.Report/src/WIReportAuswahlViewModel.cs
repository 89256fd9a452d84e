/*
 * Runs a report selection window. The caller sets StartModulID, StartReportTyp and
 * StartOwnerWindow. LoadedCommand then registers an opacity handler, refreshes font and zoom,
 * builds a UCReportAuswahlViewModel from those start values and hosts it in a new
 * UCReportAuswahlView exposed as AktuellerContent. The display-only flags come from the logged-in
 * user's permission, and the title comes from resources. On close, the chosen report is copied
 * from the hosted view model into ResultReport for the caller to read, and AOCleanup cleans the
 * hosted control before dropping messenger registrations.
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
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Report
{
    /// <summary>
    /// Inherits ObservableRecipient, so the Messenger and OnDeactivated used in AOCleanup come from
    /// the toolkit base.
    /// </summary>
    public class WIReportAuswahlViewModel : ObservableRecipient, IAOCleanup
    {
        #region Properties/Commands

        #region Commands

        public RelayCommand LoadedCommand { get; private set; }

        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
        #endregion

        #region Public Properties

        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
        /// <summary>
        /// Placeholder owner; SetReport passes whatever this holds on to the hosted view model, so
        /// the caller should replace it before load.
        /// </summary>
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

        public const string StartReportTypPropertyName = "StartReportTyp";
        /// <summary>
        /// Backing field names differ from the properties (_reportTyp for StartReportTyp, _modulID
        /// for StartModulID); both default to 0 and are read once, in SetReport.
        /// </summary>
        private int _reportTyp = 0;

        public int StartReportTyp
        {
            get { return _reportTyp; }

            set
            {
                if (_reportTyp == value)
                {
                    return;
                }

                _reportTyp = value;
                OnPropertyChanged(StartReportTypPropertyName);
            }
        }


        public const string StartModulIDPropertyName = "StartModulID";
        private int _modulID = 0;

        public int StartModulID
        {
            get { return _modulID; }

            set
            {
                if (_modulID == value)
                {
                    return;
                }

                _modulID = value;
                OnPropertyChanged(StartModulIDPropertyName);
            }
        }

        public const string ResultReportPropertyName = "ResultReport";
        /// <summary>
        /// Stays null until OnClose finds a selection; a close without a selected report resets it
        /// to null.
        /// </summary>
        private AMAMOLOReport _resultReport;

        public AMAMOLOReport ResultReport
        {
            get { return _resultReport; }

            set
            {
                if (_resultReport == value)
                {
                    return;
                }

                _resultReport = value;
                OnPropertyChanged(ResultReportPropertyName);
            }
        }

        public const string AktuellerContentPropertyName = "AktuellerContent";
        /// <summary>
        /// Empty placeholder that OnLoaded replaces with a UCReportAuswahlView; AOCleanup calls
        /// cleanup only on content that implements IAOCleanup.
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
        /// Changed through SetOpacity when an OnSetOpacityWIReportAuswahlViewModelMessage arrives;
        /// the message carries a percentage, which AALGlobal.OpacityConvertPercentToDouble
        /// converts.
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
        /// NurAnzeigen and NurAnzeigenInvers are always set together in SetNurAnzeigen, so after
        /// load one is the negation of the other.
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


        public WIReportAuswahlViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
        }


        #endregion Construktor

        #region Methoden

        #region Laden - Beenden

        /// <summary>
        /// The handler is registered on load, not in the constructor, so opacity messages sent
        /// before the window loads are not received.
        /// </summary>
        private void OnLoaded()
        {
            //Messenger
            WeakReferenceMessenger.Default.Register<OnSetOpacityWIReportAuswahlViewModelMessage>(this, (r, m) =>
            {
                SetOpacity(m.Opacity);
            });

            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;

            // SetReport returns null when building the view model throws; the view then gets a
            // null DataContext, and OnClose leaves ResultReport untouched.
            UCReportAuswahlViewModel ucRepView = SetReport();

            // Creating the view registers its focus-message handler; assigning the data context
            // afterwards gives the view its selection view model.
            AktuellerContent = new UCReportAuswahlView();
            AktuellerContent.DataContext = ucRepView;

            SetNurAnzeigen();

            SetTitel();
        }

        private void OnClose(CancelEventArgs e)
        {
            // The exact type check rejects subclasses and a null context; in that case e.Cancel is
            // left as the caller passed it, and ResultReport keeps its previous value.
            if (AktuellerContent != null && AktuellerContent.DataContext != null && AktuellerContent.DataContext.GetType() == typeof(UCReportAuswahlViewModel))
            {
                UCReportAuswahlViewModel viewmodel = (UCReportAuswahlViewModel)AktuellerContent.DataContext;

                //Einstellungen für Beenden
                e.Cancel = false;

                // Cleared first, so a close without a selection reports null instead of an earlier
                // result.
                ResultReport = null;

                if (viewmodel != null && viewmodel.ResultReport != null)
                {
                    ResultReport = viewmodel.ResultReport;
                }
            }
        }

        private void SetNurAnzeigen()
        {
            // Editable by default. The permission query for the logged-in user's security group,
            // with the fixed arguments shown, switches to display-only when it returns
            // AktivitaetsCode.Anzeigen. AAPSGSicherheitsGrID.Value throws
            // InvalidOperationException if the nullable ID has no value.
            NurAnzeigen = false; NurAnzeigenInvers = true;

            //Eingabe beim Minimum 3= Anzeigen disablen
            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 601000, 601010) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen)
            {
                NurAnzeigen = true; NurAnzeigenInvers = false;
            }
        }

        private void SetTitel()
        {
            Titel = AOResource.TXT_Reportauswahl;
        }
        #endregion Laden - Beenden

        #region Report

        /// <summary>
        /// Construction errors are logged at Error level with the base exception text and
        /// swallowed, so the caller gets null instead of an exception.
        /// </summary>
        private UCReportAuswahlViewModel SetReport()
        {
            UCReportAuswahlViewModel ucRepView = null;
            try
            {
                ucRepView = new UCReportAuswahlViewModel();
                ucRepView.StartModulID = StartModulID;
                ucRepView.StartReportTyp = StartReportTyp;
                ucRepView.StartOwnerWindow = StartOwnerWindow;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return ucRepView;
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
            // The hosted UCReportAuswahlView's cleanup passes the call on to its view model and
            // clears its context, so the inner view model is cleaned before this one unregisters.
            if (AktuellerContent is IAOCleanup)
            {
                ((IAOCleanup)AktuellerContent).AOCleanup();
            }

            // Removes the opacity handler from the default messenger; UnregisterAll and
            // OnDeactivated then clear anything else registered for this instance.
            WeakReferenceMessenger.Default.Unregister<OnSetOpacityWIReportAuswahlViewModelMessage>(this);
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }

        #endregion IAOCleanup
    }
}
