/*
 * Drives a window that creates, shows or edits one BVG entry of an insurance detail by hosting a
 * UCVersicherungDetailDetailBVGView. The caller fills the Start* properties first. When
 * LoadedCommand runs, they are handed once to a new UCVersicherungDetailDetailBVGViewModel that
 * becomes the hosted view's DataContext, and then the display-only flags and the title are
 * derived. The calling window's opacity is driven through
 * OnSetOpacityWIVersicherungDetailDetailViewModelMessage, which
 * WIVersicherungDetailDetailViewModel registers for: the current global value is sent on load and
 * 100 once a close goes ahead. Closing asks for confirmation when the hosted view model has
 * changed data.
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
using System.Windows.Documents;

namespace GalneLor.Lohn
{
    /// <summary>
    /// ObservableRecipient supplies OnPropertyChanged and the Messenger used in AOCleanup.
    /// IAOCleanup lets the owner release the hosted content and message registrations when the
    /// window goes away.
    /// </summary>
    public class WIVersicherungDetailDetailBVGViewModel
        : ObservableRecipient, IAOCleanup
    {
        #region private Local
        /// <summary>
        /// Starts as a fresh Window so the getter is not null by default. The real owner has to be
        /// assigned before LoadedCommand, because the value is only read when the child view model
        /// is built.
        /// </summary>
        private Window _startOwnerWindow = new Window();
        /// <summary>
        /// The model fields start as new objects so they are not null before the caller replaces
        /// them. SetTitel only leaves the create title when the BVG object carries three positive
        /// IDs.
        /// </summary>
        private AMAMOLOVersicherung _startVersicherung = new AMAMOLOVersicherung();
        private AMAMOLOVersicherungDetail _startVersicherungDetail = new AMAMOLOVersicherungDetail();
        private AMAMOLOVersicherungDetailBVG _startVersicherungsDetailBVG = new AMAMOLOVersicherungDetailBVG();
        /// <summary>
        /// Unlike the models above, the list starts null and is passed on to the child view model
        /// unchanged if the caller never sets it.
        /// </summary>
        private List<AMAMOLOVersicherungDetailBVG> _startListVersicherungDetailBVG;
        /// <summary>
        /// These value-typed start settings keep the enum's zero value, 0 and false until the
        /// caller sets them. They are only forwarded to the child view model.
        /// </summary>
        private AMAMOLOVersicherungDetailBVG.AMAMOEnumMannOderFrau _startBVGMannOderFrau;
        private int _startAnteilANVomTotal;
        private bool _startVersicherungNeuModus;
        private bool _startVersicherungDetailNeuModus;
        private bool _startVersicherungDetailBVGNeuModus;

        /// <summary>
        /// An empty UserControl until OnLoaded replaces it with the BVG view, so OnClose and
        /// AOCleanup see a non-null control even if loading never ran.
        /// </summary>
        private UserControl _aktuellerContent = new();
        private string _titel = string.Empty;
        private string _text = string.Empty;
        private bool _nurAnzeigen;
        private bool _nurAnzeigenInvers;
        /// <summary>
        /// Read from the global user configuration at construction and read again in OnLoaded, so a
        /// change made in between is picked up.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        /// <summary>
        /// Zoom and opacity start at 1 and are overwritten on load and by SetOpacity.
        /// </summary>
        private double _zoomValue = 1;
        private double _opacity = 1;

        #endregion

        /// <summary>
        /// Only wires the commands and reads no data. Start* values may be set after construction
        /// but must be in place before the view fires LoadedCommand.
        /// </summary>
        public WIVersicherungDetailDetailBVGViewModel()
        {
            // commands
            LoadedCommand = new RelayCommand(OnLoaded);
            // Takes the window's CancelEventArgs so OnClose can stop the close by setting Cancel.
            CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
        }

        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }

        /// <summary>
        /// Each property has a name constant used for its change notification, so listeners can
        /// refer to the same string.
        /// </summary>
        public const string StartOwnerWindowPropertyName = nameof(StartOwnerWindow);
        public Window StartOwnerWindow
        {
            get => _startOwnerWindow;
            set
            {
                // Reference comparison: assigning the same instance raises no notification, while
                // a different instance with identical content always does. The other object-typed
                // properties follow the same rule.
                if (ReferenceEquals(_startOwnerWindow, value))
                {
                    return;
                }
                _startOwnerWindow = value;
                OnPropertyChanged(StartOwnerWindowPropertyName);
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
        public const string StartVersicherungsDetailBVGPropertyName = nameof(StartVersicherungsDetailBVG);
        public AMAMOLOVersicherungDetailBVG StartVersicherungsDetailBVG
        {
            get => _startVersicherungsDetailBVG;
            set
            {
                if (ReferenceEquals(_startVersicherungsDetailBVG, value))
                {
                    return;
                }
                _startVersicherungsDetailBVG = value;
                OnPropertyChanged(StartVersicherungsDetailBVGPropertyName);
            }
        }

        public const string StartListVersicherungDetailBVGPropertyName = nameof(StartListVersicherungDetailBVG);
        /// <summary>
        /// Only the list reference is compared, so adding or removing items in the existing list
        /// raises no PropertyChanged.
        /// </summary>
        public List<AMAMOLOVersicherungDetailBVG> StartListVersicherungDetailBVG
        {
            get => _startListVersicherungDetailBVG;
            set
            {
                if (ReferenceEquals(_startListVersicherungDetailBVG, value))
                {
                    return;
                }
                _startListVersicherungDetailBVG = value;
                OnPropertyChanged(StartListVersicherungDetailBVGPropertyName);
            }
        }

        public const string StartBVGMannOderFrauPropertyName = nameof(StartBVGMannOderFrau);
        public AMAMOLOVersicherungDetailBVG.AMAMOEnumMannOderFrau StartBVGMannOderFrau
        {
            get => _startBVGMannOderFrau;
            set
            {
                // Value-typed and string properties compare by value instead, so re-assigning an
                // equal value is silent.
                if (_startBVGMannOderFrau == value)
                {
                    return;
                }
                _startBVGMannOderFrau = value;
                OnPropertyChanged(StartBVGMannOderFrauPropertyName);
            }
        }
        public const string StartAnteilANVomTotalPropertyName = nameof(StartAnteilANVomTotal);
        public int StartAnteilANVomTotal
        {
            get => _startAnteilANVomTotal;
            set
            {
                if (_startAnteilANVomTotal == value)
                {
                    return;
                }
                _startAnteilANVomTotal = value;
                OnPropertyChanged(StartAnteilANVomTotalPropertyName);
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

        public const string StartVersicherungDetailBVGNeuModusPropertyName = nameof(StartVersicherungDetailBVGNeuModus);
        public bool StartVersicherungDetailBVGNeuModus
        {
            get => _startVersicherungDetailBVGNeuModus;
            set
            {
                if (_startVersicherungDetailBVGNeuModus == value)
                {
                    return;
                }
                _startVersicherungDetailBVGNeuModus = value;
                OnPropertyChanged(StartVersicherungDetailBVGNeuModusPropertyName);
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
                // Exact double comparison: any difference, however small, raises a notification.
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
        /// Runs once the view reports it has loaded. It first sends the current global opacity to
        /// the calling window, then applies the global font and zoom and builds the hosted content.
        /// It sets the flags last and then the title. SetTitel must follow SetNurAnzeigen because
        /// it reads NurAnzeigen.
        /// </summary>
        private void OnLoaded()
        {
            // Setze die Opacity der aufrufenden WI
            WeakReferenceMessenger.Default.Send(new OnSetOpacityWIVersicherungDetailDetailViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;
            // If building the child view model throws, the exception is logged and the returned
            // value may be null, in which case the view below gets a null DataContext.
            UCVersicherungDetailDetailBVGViewModel vm = SetVersicherungsDetailBVG();
            // Assigning a new control raises the AktuellerContent notification, so the window
            // shows the BVG view.
            AktuellerContent = new UCVersicherungDetailDetailBVGView { DataContext = vm };

            SetNurAnzeigen();
            SetTitel();
        }

        /// <summary>
        /// Runs when the window is about to close. It asks for confirmation only when the hosted
        /// view model reports changed data. It tells the calling window to return to full opacity
        /// only when the close actually goes ahead.
        /// </summary>
        private void OnClose(CancelEventArgs e)
        {
            // Cleared first so the close is allowed unless the prompt below is answered with No.
            e.Cancel = false;
            // Exact type match: a DataContext of a derived or other type skips the unsaved-data
            // check, and the window closes without asking.
            if (AktuellerContent != null && AktuellerContent.DataContext != null && AktuellerContent.DataContext.GetType() == typeof(UCVersicherungDetailDetailBVGViewModel))
            {
                UCVersicherungDetailDetailBVGViewModel vm = (UCVersicherungDetailDetailBVGViewModel)AktuellerContent.DataContext;
                if (vm != null && vm.MDataChanged)
                {
                    // Dims this window to the global opacity value while the prompt is open.
                    SetOpacity(AALGlobal.GLAktuellerOpacityValue);
                    // Only MessageBoxResult.No keeps the window open; any other result lets the
                    // close continue.
                    if (AALGlobal.MsgBoxDatenNichtGespeichertWeiterfahren() == MessageBoxResult.No)
                    {
                        e.Cancel = true;
                    }
                    // Restores full opacity whatever the answer was, including when the close is
                    // cancelled.
                    SetOpacity(100);
                }
            }
            // When the close was cancelled, no message is sent, so the calling window keeps its
            // dimmed opacity while this one stays open.
            if (e.Cancel == false)
            {
                // Setze die Opacity der aufrufenden WI
                WeakReferenceMessenger.Default.Send(new OnSetOpacityWIVersicherungDetailDetailViewModelMessage(100));
            }
        }

        /// <summary>
        /// Editable by default. NurAnzeigen and NurAnzeigenInvers are always set to opposite
        /// values, so bindings can use either.
        /// </summary>
        private void SetNurAnzeigen()
        {
            NurAnzeigen = false;
            NurAnzeigenInvers = true;
            // Looks up the logged-in user's security group permission for the Lohn area with the
            // two fixed numeric codes. Only the Anzeigen result switches to display-only; any
            // other result keeps the window editable.
            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, (int)AMSSOMBereich.Lohn, 601000, 601040) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen)
            {
                NurAnzeigen = true;
                NurAnzeigenInvers = false;
            }
        }

        /// <summary>
        /// Starts from the create title and replaces it only when the BVG entry has positive
        /// Versicherung, detail and BVG IDs. Example: IDs 4, 9 and 12 give the Anzeigen title when
        /// NurAnzeigen is true and the Aendern title when it is false. IDs 4, 9 and 0, or a null
        /// entry, keep the create title.
        /// </summary>
        private void SetTitel()
        {
            string s = string.Empty;
            s = AOResource.TXT_VersicherungsDetailDetailBVG_Erfassen;
            Titel = s;

            // Beim ändern der beparte ID setze den Titel neu
            if (StartVersicherungsDetailBVG != null && StartVersicherungsDetailBVG.AMAVEVersicherungID > 0 && StartVersicherungsDetailBVG.AMAVEDVersicherungDetailID > 0 && StartVersicherungsDetailBVG.AMAVEDVersicherungDetailBVGID > 0)
            {
                if (NurAnzeigen)
                {
                    s = AOResource.TXT_VersicherungsDetailDetailBVG_Anzeigen;
                }
                else
                {
                    s = AOResource.TXT_VersicherungsDetailDetailBVG_Aendern;
                }
                Titel = s;
            }

        }

        /// <summary>
        /// Erstellt das ViewModel für das BVG-Versicherungsdetail
        /// </summary>
        /// <returns></returns>
        private UCVersicherungDetailDetailBVGViewModel SetVersicherungsDetailBVG()
        {
            // Stays null only if the constructor itself throws. If a later assignment throws, the
            // partly filled view model is returned.
            UCVersicherungDetailDetailBVGViewModel vm = null;
            try
            {
                // Each start value below is handed to the child view model, which does the actual
                // editing. Values set on this view model after OnLoaded do not reach it.
                vm = new UCVersicherungDetailDetailBVGViewModel();
                // Hier sind die Werte, die von der wi übergeben werden. Achtung alle Variablen müssen nach Vorbild der WIPlanAktion vorhanden sein!!
                vm.StartOwnerWindow = this.StartOwnerWindow;
                vm.StartVersicherung = this.StartVersicherung;
                vm.StartVersicherungDetail = this.StartVersicherungDetail;
                vm.StartVersicherungsDetailBVG = this.StartVersicherungsDetailBVG;
                vm.StartListVersicherungDetailBVG = this.StartListVersicherungDetailBVG;
                vm.StartBVGMannOderFrau = this.StartBVGMannOderFrau;
                vm.StartAnteilANVomTotal = this.StartAnteilANVomTotal;
                vm.StartVersicherungNeuModus = this.StartVersicherungNeuModus;
                vm.StartVersicherungDetailNeuModus = this.StartVersicherungDetailNeuModus;
                vm.StartVersicherungDetailBVGNeuModus = this.StartVersicherungDetailBVGNeuModus;

            }
            catch (Exception ex)
            {
                // GetBaseException logs the innermost exception. Nothing is rethrown, so loading
                // continues with whatever vm holds.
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
            // Converts the percentage through the global helper. OnClose passes the global current
            // opacity while the prompt is shown and 100 afterwards.
            Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }

        /// <summary>
        /// Called by the owner when the window is released. It forwards cleanup to the hosted
        /// control if that control implements IAOCleanup. It then removes every message
        /// registration of this recipient and runs the ObservableRecipient deactivation hook.
        /// </summary>
        public void AOCleanup()
        {

            // The test is made on the control itself rather than on its DataContext.
            if (AktuellerContent is IAOCleanup)
            {
                (AktuellerContent as IAOCleanup).AOCleanup();
            }
            // Messenger is the one the ObservableRecipient was created with. With the
            // parameterless constructor that is WeakReferenceMessenger.Default, the same messenger
            // used for the opacity messages.
            this.Messenger.UnregisterAll(this);
            OnDeactivated();
        }
    }
}
