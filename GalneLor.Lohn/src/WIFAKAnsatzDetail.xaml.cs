/*
 * Hosts the detail editor for one FAKAnsatz entry in a window. The caller fills the Start
 * properties; when the view raises LoadedCommand, a UCFAKAnsatzDetailViewModel is built from them,
 * attached to a new UCFAKAnsatzDetailView and exposed through AktuellerContent. Loading also
 * registers for opacity messages, decides from the user's permission whether the content is
 * display-only, and chooses the title from that and from whether AMAFAKantonCD is filled. On
 * closing, unsaved changes in the inner view model trigger a confirmation that can cancel the
 * close, and AOCleanup releases the content and all messenger registrations.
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
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    public class WIFAKAnsatzDetailViewModel : ObservableRecipient, IAOCleanup
    {
        #region Member
        #region Properties
        public const string StartListFAKAnsatzPropertyName = "StartListFAKAnsatz";
        /// <summary>
        /// The Start properties are copied into the inner view model only during OnLoaded, so they
        /// must be set before the view loads; later changes do not reach the content.
        /// </summary>
        private List<AMAMOLOVersicherungFAKAnsatz>? _startListFAKAnsatz;
        public List<AMAMOLOVersicherungFAKAnsatz>? StartListFAKAnsatz
        {
            get { return _startListFAKAnsatz; }
            set
            {
                if (_startListFAKAnsatz == value) return;
                _startListFAKAnsatz = value;
                OnPropertyChanged(StartListFAKAnsatzPropertyName);
            }
        }

        public const string StartVersicherungPropertyName = "StartVersicherung";
        private AMAMOLOVersicherung? _startVersicherung = new AMAMOLOVersicherung();
        public AMAMOLOVersicherung? StartVersicherung
        {
            get { return _startVersicherung; }
            set
            {
                if (_startVersicherung == value) return;
                _startVersicherung = value;
                OnPropertyChanged(StartVersicherungPropertyName);
            }
        }

        public const string StartFAKAnsatzPropertyName = "StartFAKAnsatz";
        private AMAMOLOVersicherungFAKAnsatz? _startFAKAnsatz = new AMAMOLOVersicherungFAKAnsatz();
        public AMAMOLOVersicherungFAKAnsatz? StartFAKAnsatz
        {
            get { return _startFAKAnsatz; }
            set
            {
                if (_startFAKAnsatz == value) return;
                _startFAKAnsatz = value;
                OnPropertyChanged(StartFAKAnsatzPropertyName);
            }
        }

        public const string StartVersicherungNeuModusPropertyName = "StartVersicherungNeuModus";
        private bool _startVersicherungNeuModus;
        public bool StartVersicherungNeuModus
        {
            get { return _startVersicherungNeuModus; }
            set
            {
                if (_startVersicherungNeuModus == value) return;
                _startVersicherungNeuModus = value;
                OnPropertyChanged(StartVersicherungNeuModusPropertyName);
            }
        }

        public const string StartVersicherungDetailNeuModusPropertyName = "StartVersicherungDetailNeuModus";
        private bool _startVersicherungDetailNeuModus;
        public bool StartVersicherungDetailNeuModus
        {
            get { return _startVersicherungDetailNeuModus; }
            set
            {
                if (_startVersicherungDetailNeuModus == value) return;
                _startVersicherungDetailNeuModus = value;
                OnPropertyChanged(StartVersicherungDetailNeuModusPropertyName);
            }
        }
        public const string AktuellerContentPropertyName = "AktuellerContent";
        /// <summary>
        /// Starts as an empty UserControl and is replaced in OnLoaded by the detail view, whose
        /// DataContext is the inner view model; OnClose and AOCleanup inspect it.
        /// </summary>
        private UserControl _aktuellerContent = new UserControl();
        public UserControl AktuellerContent
        {
            get { return _aktuellerContent; }
            set
            {
                if (_aktuellerContent == value) return;
                _aktuellerContent = value;
                OnPropertyChanged(AktuellerContentPropertyName);
            }
        }

        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        /// <summary>
        /// SetNurAnzeigen always sets NurAnzeigen and NurAnzeigenInvers together as opposites.
        /// </summary>
        private bool _nurAnzeigen;
        public bool NurAnzeigen
        {
            get { return _nurAnzeigen; }
            set
            {
                if (_nurAnzeigen == value) return;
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
                if (_nurAnzeigenInvers == value) return;
                _nurAnzeigenInvers = value;
                OnPropertyChanged(NurAnzeigenInversPropertyName);
            }
        }

        public const string TitelPropertyName = "Titel";
        private string? _titel = string.Empty;

        public string? Titel
        {
            get { return _titel; }
            set
            {
                if (_titel == value) return;
                _titel = value;
                OnPropertyChanged(TitelPropertyName);
            }
        }

        public const string TextPropertyName = "Text";
        private string? _text = string.Empty;

        public string? Text
        {
            get { return _text; }
            set
            {
                if (_text == value) return;
                _text = value;
                OnPropertyChanged(TextPropertyName);
            }
        }

        public const string FontFamilyPropertyName = "FontFamily";
        /// <summary>
        /// Read from the global configuration when the instance is created, and read again in
        /// OnLoaded.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        public string FontFamily
        {
            get { return _fontFamily; }
            set
            {
                if (_fontFamily == value) return;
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
                if (_zoomValue == value) return;
                _zoomValue = value;
                OnPropertyChanged(ZoomValuePropertyName);
            }
        }

        public const string OpacityPropertyName = "Opacity";
        /// <summary>
        /// Holds the value converted by SetOpacity from a percentage, not the percentage itself.
        /// </summary>
        private double _opacity = 1;
        public double Opacity
        {
            get { return _opacity; }
            set
            {
                if (_opacity == value) return;
                _opacity = value;
                OnPropertyChanged(OpacityPropertyName);
            }
        }

        #endregion
        #region Commands
        public RelayCommand LoadedCommand { get; private set; }

        private void OnLoaded()
        {
            // Unregistering first lets Loaded run more than once, because WeakReferenceMessenger
            // throws when the same recipient registers twice for one message type.
            WeakReferenceMessenger.Default.Unregister<OnSetOpacityWIFAKAnsatzDetailViewModelMessage>(this);
            WeakReferenceMessenger.Default.Register<OnSetOpacityWIFAKAnsatzDetailViewModelMessage>(this, (r, m) =>
            {
                // Any sender of this message can change the window's opacity by percentage.
                this.SetOpacity(m.Opacity);
            });

            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;
            // The inner view model is built before the view so its DataContext is complete when
            // assigned; if its constructor threw, SetFAKAnsatz returns null and the view gets no
            // DataContext.
            UCFAKAnsatzDetailViewModel uCFAKAnsatzDetailViewModel = SetFAKAnsatz();
            AktuellerContent = new UCFAKAnsatzDetailView();
            AktuellerContent.DataContext = uCFAKAnsatzDetailViewModel;
            // Must run before SetTitel, because the title chooses between the display text and the
            // change text from NurAnzeigen.
            SetNurAnzeigen();
            SetTitel();
        }

        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
        private void OnClose(CancelEventArgs e)
        {
            // Closing is allowed by default; only a No answer to the unsaved-data question cancels
            // it.
            e.Cancel = false;
            // The exact type comparison excludes derived types and any other DataContext; those
            // close without asking.
            if (AktuellerContent is not null && AktuellerContent.DataContext is not null && AktuellerContent.DataContext.GetType() == typeof(UCFAKAnsatzDetailViewModel))
            {
                UCFAKAnsatzDetailViewModel uCFAKAnsatzDetailViewModel = (UCFAKAnsatzDetailViewModel)AktuellerContent.DataContext;
                if (uCFAKAnsatzDetailViewModel is not null && uCFAKAnsatzDetailViewModel.MDataChanged)
                {
                    // Dims the window with the global opacity while the question is shown, then
                    // restores it to 100 percent whatever the answer.
                    SetOpacity(AALGlobal.GLAktuellerOpacityValue);
                    if (AALGlobal.MsgBoxDatenNichtGespeichertWeiterfahren() == MessageBoxResult.No)
                    {
                        e.Cancel = true;
                    }
                    this.SetOpacity(100);
                }
            }
        }
        #endregion
        #endregion

        public WIFAKAnsatzDetailViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
        }

        private void SetNurAnzeigen()
        {
            NurAnzeigen = false;
            NurAnzeigenInvers = true;
            // Modusberechtigung
            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID!.Value, 60, 601000, 601040) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen)
            {
                NurAnzeigen = true;
                NurAnzeigenInvers = false;
            }
        }

        private void SetTitel()
        {
            // A null StartFAKAnsatz or an empty AMAFAKantonCD keeps the Erfassen title; a filled
            // code selects Anzeigen when NurAnzeigen is true, otherwise Aendern.
            Titel = Resources.Resources.AOResource.TXT_FAKAnsatz_Erfassen;
            if (StartFAKAnsatz is not null)
            {
                if (!string.IsNullOrEmpty(StartFAKAnsatz.AMAFAKantonCD))
                {
                    if (NurAnzeigen)
                    {
                        Titel = Resources.Resources.AOResource.TXT_FAKAnsatz_Anzeigen;
                    }
                    else
                    {
                        Titel = Resources.Resources.AOResource.TXT_FAKAnsatz_Aendern;
                    }
                }
            }
        }

        private UCFAKAnsatzDetailViewModel SetFAKAnsatz()
        {
            // Errors while creating or filling the inner view model are logged with their base
            // exception and not rethrown. The method returns whatever instance exists: null if the
            // constructor threw, or a partly filled one if a setter threw.
            UCFAKAnsatzDetailViewModel uCFAKAnsatzDetailViewModel = null!;
            try
            {
                uCFAKAnsatzDetailViewModel = new UCFAKAnsatzDetailViewModel();
                uCFAKAnsatzDetailViewModel.StartListFAKAnsatz = StartListFAKAnsatz;
                uCFAKAnsatzDetailViewModel.StartVersicherung = StartVersicherung;
                uCFAKAnsatzDetailViewModel.StartFAKAnsatz = StartFAKAnsatz;
                uCFAKAnsatzDetailViewModel.StartVersicherungNeuModus = StartVersicherungNeuModus;
                uCFAKAnsatzDetailViewModel.StartVersicherungDetailNeuModus = StartVersicherungDetailNeuModus;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }
            return uCFAKAnsatzDetailViewModel;
        }
        /// <summary>
        /// Takes a percentage, such as the 100 that OnClose uses to restore the window.
        /// </summary>
        private void SetOpacity(int pOpacityInProzent)
        {
            this.Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }
        #region IAOCleanup Member

        public void AOCleanup()
        {
            // AktuellerContent holds the view, not the inner view model, so this cleanup runs only
            // when the view type itself implements IAOCleanup.
            if (AktuellerContent is IAOCleanup)
            {
                ((IAOCleanup)AktuellerContent).AOCleanup();
            }
            // Removes the opacity handler registered in OnLoaded, then every other registration,
            // before OnDeactivated runs.
            WeakReferenceMessenger.Default.Unregister<OnSetOpacityWIFAKAnsatzDetailViewModelMessage>(this);
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }

        #endregion
    }
}
