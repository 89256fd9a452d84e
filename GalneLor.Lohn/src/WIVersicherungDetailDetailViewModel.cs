/*
 * Drives the window that creates, shows or edits one insurance detail, hosting a
 * UCVersicherungDetailDetailView whose view model receives the Start* values once on load. On load
 * it registers for OnSetOpacityWIVersicherungDetailDetailViewModelMessage, which the BVG window
 * sends, so that window can dim and restore it. It also sends
 * OnSetOpacityWIVersicherungDetailViewModelMessage to dim its own caller. The title depends on the
 * insurance kind, on whether the detail already has IDs, and on the display-only permission.
 * Closing asks for confirmation when data changed and restores the caller's opacity only when the
 * close proceeds.
 */
using AMSSOMBereich = GalneLor.Model.AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects;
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
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Same structure as the BVG window one level up. It adds an insurance-kind start value that
    /// drives the title and is passed to the child.
    /// </summary>
    public class WIVersicherungDetailDetailViewModel
        : ObservableRecipient, IAOCleanup
    {
        #region private Local
        private Window _startOwnerWindow = new Window();
        /// <summary>
        /// Keeps the enum's zero value until the caller sets it. SetTitel recognises only UVG,
        /// UVGZ, KTG and BVG and gives an empty title for anything else.
        /// </summary>
        private AMAMOLOVersicherung.AMAMOEnumVersicherungsArt _startVersicherungsArt;
        private AMAMOLOVersicherung _startVersicherung = new AMAMOLOVersicherung();
        private AMAMOLOVersicherungDetail _startVersicherungDetail = new AMAMOLOVersicherungDetail();
        private bool _startVersicherungNeuModus;
        private bool _startVersicherungDetailNeuModus;
        /// <summary>
        /// Starts null and is forwarded unchanged to the child view model if the caller never
        /// assigns it.
        /// </summary>
        private List<AMAMOLOVersicherungDetail> _startListVersicherungDetail;
        /// <summary>
        /// An empty UserControl until OnLoaded replaces it, so OnClose and AOCleanup see a control
        /// even if loading never ran.
        /// </summary>
        private UserControl _aktuellerContent = new();
        private string _titel = string.Empty;
        private string _text = string.Empty;
        private bool _nurAnzeigen;
        private bool _nurAnzeigenInvers;
        /// <summary>
        /// Read from the global user configuration here and again on load.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        private double _zoomValue = 1;
        private double _opacity = 1;

        #endregion

        /// <summary>
        /// Only wires the commands. The Start* properties must be set before the view fires
        /// LoadedCommand, since they are read only there.
        /// </summary>
        public WIVersicherungDetailDetailViewModel()
        {
            // commands
            LoadedCommand = new RelayCommand(OnLoaded);
            // Receives the window's CancelEventArgs so OnClose can keep the window open.
            CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
        }

        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }

        /// <summary>
        /// Every property follows one pattern: skip when unchanged, store, then notify with its
        /// name constant. Object-typed properties compare by reference; value-typed and string
        /// properties compare by value.
        /// </summary>
        public const string StartOwnerWindowPropertyName = nameof(StartOwnerWindow);
        public Window StartOwnerWindow
        {
            get => _startOwnerWindow;
            set
            {
                if (ReferenceEquals(_startOwnerWindow, value))
                {
                    return;
                }
                _startOwnerWindow = value;
                OnPropertyChanged(StartOwnerWindowPropertyName);
            }
        }

        public const string StartVersicherungsArtPropertyName = nameof(StartVersicherungsArt);
        public AMAMOLOVersicherung.AMAMOEnumVersicherungsArt StartVersicherungsArt
        {
            get => _startVersicherungsArt;
            set
            {
                if (_startVersicherungsArt == value)
                {
                    return;
                }
                _startVersicherungsArt = value;
                OnPropertyChanged(StartVersicherungsArtPropertyName);
            }
        }

        public const string StartVersicherungPropertyName = nameof(StartVersicherung);
        public AMAMOLOVersicherung StartVersicherung
        {
            get => _startVersicherung;
            set
            {
                if (ReferenceEquals(_startVersicherung, value))
                {
                    return;
                }
                _startVersicherung = value;
                OnPropertyChanged(StartVersicherungPropertyName);
            }
        }

        public const string StartVersicherungDetailPropertyName = nameof(StartVersicherungDetail);
        public AMAMOLOVersicherungDetail StartVersicherungDetail
        {
            get => _startVersicherungDetail;
            set
            {
                if (ReferenceEquals(_startVersicherungDetail, value))
                {
                    return;
                }
                _startVersicherungDetail = value;
                OnPropertyChanged(StartVersicherungDetailPropertyName);
            }
        }

        public const string StartVersicherungNeuModusPropertyName = nameof(StartVersicherungNeuModus);
        public bool StartVersicherungNeuModus
        {
            get => _startVersicherungNeuModus;
            set
            {
                if (_startVersicherungNeuModus == value)
                {
                    return;
                }
                _startVersicherungNeuModus = value;
                OnPropertyChanged(StartVersicherungNeuModusPropertyName);
            }
        }


        public const string StartVersicherungDetailNeuModusPropertyName = nameof(StartVersicherungDetailNeuModus);
        public bool StartVersicherungDetailNeuModus
        {
            get => _startVersicherungDetailNeuModus;
            set
            {
                if (_startVersicherungDetailNeuModus == value)
                {
                    return;
                }
                _startVersicherungDetailNeuModus = value;
                OnPropertyChanged(StartVersicherungDetailNeuModusPropertyName);
            }
        }


        public const string StartListVersicherungDetailPropertyName = nameof(StartListVersicherungDetail);
        /// <summary>
        /// Only the reference is compared, so changing the contents of the same list raises no
        /// notification.
        /// </summary>
        public List<AMAMOLOVersicherungDetail> StartListVersicherungDetail
        {
            get => _startListVersicherungDetail;
            set
            {
                if (ReferenceEquals(_startListVersicherungDetail, value))
                {
                    return;
                }
                _startListVersicherungDetail = value;
                OnPropertyChanged(StartListVersicherungDetailPropertyName);
            }
        }

        public const string AktuellerContentPropertyName = nameof(AktuellerContent);
        public UserControl AktuellerContent
        {
            get => _aktuellerContent;
            set
            {
                if (ReferenceEquals(_aktuellerContent, value))
                {
                    return;
                }
                _aktuellerContent = value;
                OnPropertyChanged(AktuellerContentPropertyName);
            }
        }


        public const string TitelPropertyName = nameof(Titel);
        public string Titel
        {
            get => _titel;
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

        public const string TextPropertyName = nameof(Text);
        public string Text
        {
            get => _text;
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

        public const string FontFamilyPropertyName = nameof(FontFamily);
        public string FontFamily
        {
            get => _fontFamily;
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

        public const string ZoomValuePropertyName = nameof(ZoomValue);
        public double ZoomValue
        {
            get => _zoomValue;
            set
            {
                // Exact double comparison; any different value notifies.
                if (_zoomValue == value)
                {
                    return;
                }
                _zoomValue = value;
                OnPropertyChanged(ZoomValuePropertyName);
            }
        }

        public const string OpacityPropertyName = nameof(Opacity);
        public double Opacity
        {
            get => _opacity;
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

        public const string NurAnzeigenPropertyName = nameof(NurAnzeigen);
        public bool NurAnzeigen
        {
            get => _nurAnzeigen;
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

        public const string NurAnzeigenInversPropertyName = nameof(NurAnzeigenInvers);
        public bool NurAnzeigenInvers
        {
            get => _nurAnzeigenInvers;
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
        /// Runs when the view has loaded. Any earlier registration for the DetailDetail opacity
        /// message is removed before registering again, because WeakReferenceMessenger throws if
        /// the same recipient registers twice for one message type. Then the caller is dimmed and
        /// font and zoom are taken from global settings. The hosted view is built next, and the
        /// flags are set before the title, which reads NurAnzeigen.
        /// </summary>
        private void OnLoaded()
        {
            // Die alten Messages vom Singleton von der WIVersicherungDetailViewModel werden entfernt
            WeakReferenceMessenger.Default.Unregister<OnSetOpacityWIVersicherungDetailDetailViewModelMessage>(this);

            // Das Singleton von der WIVersicherungDetailViewModel wird mitgeteilt die ViewModel des WIVersicherungDetailDetailViewModel geladen wird
            // danit die SetOpacity von der andern View ausgeführt wird
            WeakReferenceMessenger.Default.Register<OnSetOpacityWIVersicherungDetailDetailViewModelMessage>(this, (r, m) =>
            {
                // Applies the percentage sent by a child window. The BVG window sends the current
                // global opacity when it loads and 100 when it closes, so this window dims while
                // the child is open and returns to full opacity afterwards.
                SetOpacity(m.Opacity);
            });

            // Setze die Opacity der aufrufenden WI
            WeakReferenceMessenger.Default.Send(new OnSetOpacityWIVersicherungDetailViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;
            // If building the child view model fails, the error is logged and a null or partly
            // filled view model becomes the DataContext.
            UCVersicherungDetailDetailViewModel vm = SetVersicherungsDetail();
            AktuellerContent = new UCVersicherungDetailDetailView { DataContext = vm };

            SetNurAnzeigen();
            SetTitel();
        }

        /// <summary>
        /// Asks for confirmation only when the hosted view model reports changed data. It restores
        /// the caller's opacity only when the close goes ahead.
        /// </summary>
        private void OnClose(CancelEventArgs e)
        {
            // Reset so the window closes unless the prompt is answered with No.
            e.Cancel = false;
            // Exact type match; a DataContext of any other type, or a null one, skips the prompt.
            if (AktuellerContent != null && AktuellerContent.DataContext != null && AktuellerContent.DataContext.GetType() == typeof(UCVersicherungDetailDetailViewModel))
            {
                UCVersicherungDetailDetailViewModel vm = (UCVersicherungDetailDetailViewModel)AktuellerContent.DataContext;
                if (vm != null && vm.MDataChanged)
                {
                    // Dims this window while the prompt is shown. It is restored to full opacity
                    // afterwards, whether or not the close is cancelled.
                    SetOpacity(AALGlobal.GLAktuellerOpacityValue);
                    // Only No cancels; every other answer lets the close continue.
                    if (AALGlobal.MsgBoxDatenNichtGespeichertWeiterfahren() == MessageBoxResult.No)
                    {
                        e.Cancel = true;
                    }
                    SetOpacity(100);
                }
            }
            // On a cancelled close no message is sent, so the calling window stays dimmed while
            // this one remains open.
            if (e.Cancel == false)
            {
                // Setze die Opacity der aufrufenden WI
                WeakReferenceMessenger.Default.Send(new OnSetOpacityWIVersicherungDetailViewModelMessage(100));
            }
        }

        /// <summary>
        /// Starts editable and switches both flags together, so NurAnzeigenInvers is always the
        /// opposite of NurAnzeigen.
        /// </summary>
        private void SetNurAnzeigen()
        {
            NurAnzeigen = false;
            NurAnzeigenInvers = true;
            // Same permission lookup as the BVG window, with the same Lohn area and numeric codes.
            // Only the Anzeigen code makes the window display-only.
            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, (int)AMSSOMBereich.Lohn, 601000, 601040) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen)
            {
                NurAnzeigen = true;
                NurAnzeigenInvers = false;
            }
        }

        /// <summary>
        /// Picks the create title for the insurance kind. It replaces that with the show or change
        /// title when the detail carries positive Versicherung and detail IDs. Example: kind KTG
        /// with IDs 3 and 8 and NurAnzeigen false gives the KTG change title. The same kind with
        /// detail ID 0 keeps the KTG create title.
        /// </summary>
        private void SetTitel()
        {
            string s = string.Empty;
            switch (StartVersicherungsArt)
            {
                case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG:
                    s = AOResource.TXT_VersicherungsDetailUVG_Erfassen;
                    break;
                case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZ:
                    s = AOResource.TXT_VersicherungsDetailUVGZ_Erfassen;
                    break;
                case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG:
                    s = AOResource.TXT_VersicherungsDetailKTG_Erfassen;
                    break;
                case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG:
                    s = AOResource.TXT_VersicherungsDetailBVG_Erfassen;
                    break;
                // Kinds other than the four listed leave s empty, so the title becomes an empty
                // string.
                default:
                    break;
            }
            Titel = s;

            // Beim ändern der beparte ID setze den Titel neu
            if (StartVersicherungDetail != null && StartVersicherungDetail.AMAVEVersicherungID > 0 && StartVersicherungDetail.AMAVEDVersicherungDetailID > 0)
            {
                // Covers the same four kinds as the first switch; for any other kind s is still
                // empty from the first switch.
                switch (StartVersicherungsArt)
                {
                    case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG:
                        if (NurAnzeigen)
                        {
                            s = AOResource.TXT_VersicherungsDetailUVG_Anzeigen;
                        }
                        else
                        {
                            s = AOResource.TXT_VersicherungsDetailUVG_Aendern;
                        }
                        break;
                    case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZ:
                        if (NurAnzeigen)
                        {
                            s = AOResource.TXT_VersicherungsDetailUVGZ_Anzeigen;
                        }
                        else
                        {
                            s = AOResource.TXT_VersicherungsDetailUVGZ_Aendern;
                        }
                        break;
                    case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG:
                        if (NurAnzeigen)
                        {
                            s = AOResource.TXT_VersicherungsDetailKTG_Anzeigen;
                        }
                        else
                        {
                            s = AOResource.TXT_VersicherungsDetailKTG_Aendern;
                        }
                        break;
                    case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG:
                        if (NurAnzeigen)
                        {
                            s = AOResource.TXT_VersicherungsDetailBVG_Anzeigen;
                        }
                        else
                        {
                            s = AOResource.TXT_VersicherungsDetailBVG_Aendern;
                        }
                        break;
                    default:
                        break;
                }
                Titel = s;
            }

        }

        /// <summary>
        /// Erstellt das ViewModel für das Versicherungsdetail
        /// </summary>
        /// <returns></returns>
        private UCVersicherungDetailDetailViewModel SetVersicherungsDetail()
        {
            // Stays null only if the constructor throws; an exception in a later assignment
            // returns the partly filled view model.
            UCVersicherungDetailDetailViewModel vm = null;
            try
            {
                vm = new UCVersicherungDetailDetailViewModel();
                // Hier sind die Werte, die von der wi übergeben werden. Achtung alle Variablen müssen nach Vorbild der WIPlanAktion vorhanden sein!!
                vm.StartOwnerWindow = this.StartOwnerWindow;
                // The remaining start values are handed on in the same way. Later changes to this
                // view model's Start* properties do not reach the child.
                vm.StartVersicherungsArt = this.StartVersicherungsArt;
                vm.StartVersicherung = this.StartVersicherung;
                vm.StartVersicherungDetail = this.StartVersicherungDetail;
                vm.StartVersicherungNeuModus = this.StartVersicherungNeuModus;
                vm.StartVersicherungDetailNeuModus = this.StartVersicherungDetailNeuModus;
                vm.StartListVersicherungDetail = this.StartListVersicherungDetail;
            }
            catch (Exception ex)
            {
                // Logs the innermost exception and does not rethrow, so OnLoaded continues with
                // whatever vm holds.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            return vm;
        }



        /// <summary>
        /// Setzen der Opacity
        /// Wert ist in Prozent 0-100
        /// </summary>
        /// <param name="pOpacityInProzent"></param>
        private void SetOpacity(int pOpacityInProzent)
        {
            // Percent-to-opacity conversion is left to the global helper. The values passed here
            // come from the message handler or from OnClose.
            Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }

        /// <summary>
        /// Forwards cleanup to the hosted control when it implements IAOCleanup and drops the
        /// opacity registration made in OnLoaded. It then removes all remaining registrations and
        /// runs the deactivation hook.
        /// </summary>
        public void AOCleanup()
        {

            if (AktuellerContent is IAOCleanup)
            {
                (AktuellerContent as IAOCleanup).AOCleanup();
            }
            // Die Messages für die Opacity dieses ViewModels werden entfernt
            WeakReferenceMessenger.Default.Unregister<OnSetOpacityWIVersicherungDetailDetailViewModelMessage>(this);
            // Messenger is the ObservableRecipient's messenger, which for the parameterless
            // constructor is WeakReferenceMessenger.Default. This call therefore also covers
            // registrations made directly on the default messenger.
            this.Messenger.UnregisterAll(this);
            OnDeactivated();
        }
    }
}
