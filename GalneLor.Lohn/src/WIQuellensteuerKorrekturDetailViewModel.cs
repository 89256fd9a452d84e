/*
 * Drives a window that creates, shows or edits an AMAMOLOQSTKorrektur by hosting a
 * UCQuellensteuerKorrekturDetailView and building that view's view model when the view raises
 * LoadedCommand. The caller sets StartOwnerWindow, StartQSTKorrektur, StartAufrufArt and
 * StartListMitarbeiter beforehand, and OnLoaded hands them to the child. OnLoaded also copies font
 * and zoom from the global settings. It then decides read-only mode first from the user's
 * permission and then from whether the correction carries year, period and run. Finally it picks
 * the title from that mode. CloseCommand may cancel closing when the child reports unsaved
 * changes. AOCleanup releases the hosted content and the messenger registrations.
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
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    public class WIQuellensteuerKorrekturDetailViewModel : ObservableRecipient, IAOCleanup
    {
        #region INIT
        /// <summary>
        /// Only wires the commands. The real setup waits for LoadedCommand so that every Start
        /// property the caller assigns after construction is set before the child view model copies
        /// them.
        /// </summary>
        public WIQuellensteuerKorrekturDetailViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
        }

        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }

        public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
        /// <summary>
        /// A placeholder Window until the caller assigns the real owner, which
        /// SetQuellensteuerKorrektur passes to the child view model.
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

        public const string StartQSTKorrekturPropertyName = "StartQSTKorrektur";
        /// <summary>
        /// Has no default, so it stays null unless the caller assigns one. Null makes SetTitel keep
        /// the Erfassen title and skips the check in SetNurAnzeigenWennInLohnabrechnung.
        /// </summary>
        private AMAMOLOQSTKorrektur? _startQSTKorrektur;
        public AMAMOLOQSTKorrektur? StartQSTKorrektur
        {
            get
            {
                return _startQSTKorrektur;
            }

            set
            {
                if (_startQSTKorrektur == value)
                {
                    return;
                }

                _startQSTKorrektur = value;
                OnPropertyChanged(StartQSTKorrekturPropertyName);
            }
        }

        public const string StartAufrufArtPropertyName = "StartAufrufArt";
        /// <summary>
        /// Not evaluated in this class. Its value is only handed to the child view model in
        /// SetQuellensteuerKorrektur, as is StartListMitarbeiter.
        /// </summary>
        private int _startAufrufArt;
        public int StartAufrufArt
        {
            get
            {
                return _startAufrufArt;
            }

            set
            {
                if (_startAufrufArt == value)
                {
                    return;
                }

                _startAufrufArt = value;
                OnPropertyChanged(StartAufrufArtPropertyName);
            }
        }

        public const string StartListMitarbeiterPropertyName = "StartListMitarbeiter";
        private List<AMAMOLOMitarbeiter>? _startListMitarbeiter;
        public List<AMAMOLOMitarbeiter>? StartListMitarbeiter
        {
            get
            {
                return _startListMitarbeiter;
            }

            set
            {
                if (_startListMitarbeiter == value)
                {
                    return;
                }

                _startListMitarbeiter = value;
                OnPropertyChanged(StartListMitarbeiterPropertyName);
            }
        }

        public const string AktuellerContentPropertyName = "AktuellerContent";
        /// <summary>
        /// Replaced in OnLoaded by the detail view. OnClose reads its DataContext, and AOCleanup
        /// cleans it up if it implements IAOCleanup.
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
        /// Set together with NurAnzeigenInvers as a complementary pair, first by SetNurAnzeigen and
        /// then possibly by SetNurAnzeigenWennInLohnabrechnung.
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
        /// Taken from the user configuration at construction and refreshed in OnLoaded, so the
        /// window follows the setting current at load time.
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
        /// <summary>
        /// Keeps 1.0 until OnLoaded copies the global zoom value.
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

        public const string OpacityPropertyName = "Opacity";
        /// <summary>
        /// Uses the double scale of the binding. SetOpacity converts the percent values it
        /// receives.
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
        /// Read-only mode is settled in two steps before SetTitel runs, because the title depends
        /// on the final NurAnzeigen. The child view model is built before the view so it can be
        /// assigned as DataContext.
        /// </summary>
        private void OnLoaded()
        {
            // Removing any earlier registration first keeps a repeated Loaded event from
            // registering this recipient twice for the same message type, which
            // WeakReferenceMessenger rejects with an exception.
            WeakReferenceMessenger.Default.Unregister<OnSetOpacityWIQuellensteuerKorrekturViewModelMessage>(this);

            WeakReferenceMessenger.Default.Register<OnSetOpacityWIQuellensteuerKorrekturViewModelMessage>(this, (r, m) => {

                SetOpacity(m.Opacity);
            });

            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;

            // May be null if building the child failed. The view then has no DataContext, and
            // OnClose skips the unsaved-data check.
            var content = SetQuellensteuerKorrektur();
            AktuellerContent = new UCQuellensteuerKorrekturDetailView() { DataContext = content };

            SetNurAnzeigen();
            SetNurAnzeigenWennInLohnabrechnung();
            SetTitel();
        }

        /// <summary>
        /// Closing proceeds unless the child view model reports MDataChanged and the user answers
        /// No to the unsaved-data prompt.
        /// </summary>
        private void OnClose(CancelEventArgs e)
        {
            e.Cancel = false;

            // Exact type comparison, so only a DataContext of exactly
            // UCQuellensteuerKorrekturDetailViewModel is asked about changes.
            if (AktuellerContent != null && AktuellerContent.DataContext != null && AktuellerContent.DataContext.GetType() == typeof(UCQuellensteuerKorrekturDetailViewModel))
            {
                var content = (UCQuellensteuerKorrekturDetailViewModel)AktuellerContent.DataContext;
                if (content != null && content.MDataChanged == true)
                {
                    // Dims the window to the global opacity value while the modal prompt is shown,
                    // then sets 100 percent for either answer.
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
            // Needs a security group ID on the logged-in user, since .Value throws
            // InvalidOperationException on an empty nullable. The last argument differs from the
            // one in WIQuellensteuerKantoneDetailViewModel, so the two windows consult different
            // permission entries.
            var berechtigung = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 601000, 601055);
            if (berechtigung == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen)
            {
                NurAnzeigen = true;
                NurAnzeigenInvers = false;
            }
        }

        /// <summary>
        /// Can only make the window stricter: it turns an editable window read-only but never the
        /// reverse. A correction with AMAKJJahr, AMAAPPeriodeID and AMALKLaufNr all set becomes
        /// read-only even for a user with edit permission. If any of the three is null, the
        /// permission result stands.
        /// </summary>
        private void SetNurAnzeigenWennInLohnabrechnung()
        {
            if (NurAnzeigen == false)
            {
                if (StartQSTKorrektur != null)
                {
                    if (StartQSTKorrektur.AMAKJJahr != null)
                    {
                        if (StartQSTKorrektur.AMAAPPeriodeID != null)
                        {
                            if (StartQSTKorrektur.AMALKLaufNr != null)
                            {
                                NurAnzeigen = true;
                                NurAnzeigenInvers = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A null correction keeps TXT_QuellensteuerKorrektur_Erfassen. An existing correction gets
        /// TXT_Verarbeitete_QuellensteuerKorrektur_Anzeigen whenever NurAnzeigen is true, whether
        /// that came from the permission or from the year, period and run check. Otherwise it gets
        /// TXT_Pendente_QuellensteuerKorrektur_Aendern.
        /// </summary>
        private void SetTitel()
        {
            Titel = GalneLor.Resources.Resources.AOResource.TXT_QuellensteuerKorrektur_Erfassen;
            if (StartQSTKorrektur != null)
            {
                if (NurAnzeigen == true)
                {
                    Titel = GalneLor.Resources.Resources.AOResource.TXT_Verarbeitete_QuellensteuerKorrektur_Anzeigen;
                    return;
                }
                Titel = GalneLor.Resources.Resources.AOResource.TXT_Pendente_QuellensteuerKorrektur_Aendern;
            }
        }

        /// <summary>
        /// Copies all four start values into the new child view model. An exception from its
        /// constructor or setters is logged with its base exception, and the caller then receives
        /// null or a partly initialised object.
        /// </summary>
        private UCQuellensteuerKorrekturDetailViewModel SetQuellensteuerKorrektur()
        {
            UCQuellensteuerKorrekturDetailViewModel usercontrol = null;
            try
            {
                usercontrol = new UCQuellensteuerKorrekturDetailViewModel();
                usercontrol.StartOwnerWindow = StartOwnerWindow;
                usercontrol.StartQSTKorrektur = StartQSTKorrektur;
                usercontrol.StartAufrufArt = StartAufrufArt;
                usercontrol.StartListMitarbeiter = StartListMitarbeiter;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            }

            return usercontrol;
        }

        /// <summary>
        /// Receives a percent value from the opacity message or from OnClose and stores the
        /// converted double.
        /// </summary>
        private void SetOpacity(int pOpacityInProzent)
        {
            Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }

        /// <summary>
        /// Cleans up the hosted view if it implements IAOCleanup, then drops the opacity
        /// registration and every other registration of this recipient so no handler runs after the
        /// window is gone.
        /// </summary>
        public void AOCleanup()
        {
            if (AktuellerContent is IAOCleanup aocleanup)
            {
                aocleanup.AOCleanup();
            }

            WeakReferenceMessenger.Default.Unregister<OnSetOpacityWIQuellensteuerKorrekturViewModelMessage>(this);

            // Messenger is the instance ObservableRecipient holds. OnDeactivated then runs its
            // deactivation hook after these unregistrations.
            Messenger.UnregisterAll(this);
            this.OnDeactivated();
        }
        #endregion
    }
}
