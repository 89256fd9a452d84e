/*
 * Drives a window that shows one employee advance entry: the caller sets the Start properties
 * first, and when LoadedCommand runs, OnLoaded copies them into a new child view model and sets
 * that as the DataContext of a fresh detail user control. After that it works out the display-only
 * flags from the user's permission and builds the window title. Closing asks the child whether its
 * data changed and, if so, asks the user whether to continue; a close that goes through sends an
 * opacity-100 message. Start values set after loading do not reach the child, because they are
 * copied only once. AOCleanup passes cleanup on to the hosted control and then unregisters this
 * recipient.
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
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Inherits ObservableRecipient, which provides the Messenger and OnDeactivated used in
    /// AOCleanup, and implements IAOCleanup so the host can release it.
    /// </summary>
    public class WIMitarbeiterVorschussDetailViewModel : ObservableRecipient, IAOCleanup
    {
        #region Properties


        #region StartMitarbeiter
        public const string StartMitarbeiterPropertyName = "StartMitarbeiter";
        /// <summary>
        /// Starts as an empty instance rather than null. SetTitel still checks for null because a
        /// caller may assign null.
        /// </summary>
        private AMAMOLOMitarbeiter _startMitarbeiter = new AMAMOLOMitarbeiter();
        public AMAMOLOMitarbeiter StartMitarbeiter
        {
            get => _startMitarbeiter;

            set
            {
                if (_startMitarbeiter == value)
                    return;

                _startMitarbeiter = value;
                OnPropertyChanged(StartMitarbeiterPropertyName);                
            }
        }
        #endregion
        #region StartMitarbeiterVorschuss
        public const string StartMitarbeiterVorschussPropertyName = "StartMitarbeiterVorschuss";
        /// <summary>
        /// Starts as an empty instance. SetTitel reads its MitarbeiterVorschuss.AMAMVVorschussTyp
        /// to choose between the advance, balance-correction and repayment titles.
        /// </summary>
        private AALStrukMitarbeiterVorschuss _startMitarbeiterVorschuss = new AALStrukMitarbeiterVorschuss();
        public AALStrukMitarbeiterVorschuss StartMitarbeiterVorschuss
        {
            get => _startMitarbeiterVorschuss;

            set
            {
                if (_startMitarbeiterVorschuss == value)
                    return;

                _startMitarbeiterVorschuss = value;
                OnPropertyChanged(StartMitarbeiterVorschussPropertyName);
            }
        }
        #endregion
        #region StartListMitarbeiterAuszahlung
        public const string StartListMitarbeiterAuszahlungPropertyName = "StartListMitarbeiterAuszahlung";
        /// <summary>
        /// Has no initializer, so it stays null until a caller assigns it, and that null is passed
        /// on to the child unchanged.
        /// </summary>
        private List<AMAMOLOMitarbeiterAuszahlung> _startListMitarbeiterAuszahlung;
        public List<AMAMOLOMitarbeiterAuszahlung> StartListMitarbeiterAuszahlung
        {
            get => _startListMitarbeiterAuszahlung;

            set
            {
                if (_startListMitarbeiterAuszahlung == value)
                    return;

                _startListMitarbeiterAuszahlung = value;
                OnPropertyChanged(StartListMitarbeiterAuszahlungPropertyName);
            }
        }
        #endregion
        #region StartListMitarbeiterVorschuss
        public const string StartListMitarbeiterVorschussPropertyName = "StartListMitarbeiterVorschuss";
        private List<AALStrukMitarbeiterVorschuss> _startListMitarbeiterVorschuss;
        public List<AALStrukMitarbeiterVorschuss> StartListMitarbeiterVorschuss
        {
            get => _startListMitarbeiterVorschuss;

            set
            {
                if (_startListMitarbeiterVorschuss == value)
                    return;

                _startListMitarbeiterVorschuss = value;
                OnPropertyChanged(StartListMitarbeiterVorschussPropertyName);
            }
        }
        #endregion
        #region StartMitarbeiterNeuModus
        public const string StartMitarbeiterNeuModusPropertyName = "StartMitarbeiterNeuModus";
        /// <summary>
        /// Only forwarded to the child view model; this class never reads it otherwise.
        /// </summary>
        private bool _startMitarbeiterNeuModus= false;
        public bool StartMitarbeiterNeuModus
        {
            get => _startMitarbeiterNeuModus;

            set
            {
                if (_startMitarbeiterNeuModus == value)
                    return;

                _startMitarbeiterNeuModus = value;
                OnPropertyChanged(StartMitarbeiterNeuModusPropertyName);
            }
        }
        #endregion
        #region StartMitarbeiterVorschussNeuModus
        public const string StartMitarbeiterVorschussNeuModusPropertyName = "StartMitarbeiterVorschussNeuModus";
        /// <summary>
        /// Besides being forwarded, it takes precedence in SetTitel: when true, every type branch
        /// picks its "new entry" title, whatever NurAnzeigen is.
        /// </summary>
        private bool _startMitarbeiterVorschussNeuModus = false;
        public bool StartMitarbeiterVorschussNeuModus
        {
            get => _startMitarbeiterVorschussNeuModus;

            set
            {
                if (_startMitarbeiterVorschussNeuModus == value)
                    return;

                _startMitarbeiterVorschussNeuModus = value;
                OnPropertyChanged(StartMitarbeiterVorschussNeuModusPropertyName);
            }
        }
        #endregion
        #region StartKopierModus
        public const string StartKopierModusPropertyName = "StartKopierModus";
        /// <summary>
        /// Besides being forwarded, it is read only in SetTitel's fallback branch, and only when
        /// neither new mode nor NurAnzeigen applies; true then gives the repayment new-entry title
        /// instead of the edit title.
        /// </summary>
        private bool _startKopierModus = false;
        public bool StartKopierModus
        {
            get => _startKopierModus;

            set
            {
                if (_startKopierModus == value)
                    return;

                _startKopierModus = value;
                OnPropertyChanged(StartKopierModusPropertyName);
            }
        }
        #endregion
        #region AktuellerContent
        public const string AktuellerContentPropertyName = "AktuellerContent";
        /// <summary>
        /// Replaced with the detail view in OnLoaded. OnClose and AOCleanup both reach the child
        /// through this control's DataContext.
        /// </summary>
        private UserControl _aktuellerContent = new UserControl();
        public UserControl AktuellerContent
        {
            get => _aktuellerContent;

            set
            {
                if (_aktuellerContent == value)
                    return;

                _aktuellerContent = value;
                OnPropertyChanged(AktuellerContentPropertyName);
            }
        }
        #endregion
        #region Titel
        public const string TitelPropertyName = "Titel";
        private string _titel = string.Empty;
        public string Titel
        {
            get => _titel;

            set
            {
                if (_titel == value)
                    return;

                _titel = value;
                OnPropertyChanged(TitelPropertyName);
            }
        }
        #endregion
        #region Text
        public const string TextPropertyName = "Text";
        private string _text = string.Empty;
        public string Text
        {
            get => _text;

            set
            {
                if (_text == value)
                    return;

                _text = value;
                OnPropertyChanged(TextPropertyName);
            }
        }
        #endregion
        #region FontFamily
        public const string FontFamilyPropertyName = "FontFamily";
        /// <summary>
        /// Taken from the global user configuration when the object is built and read again in
        /// OnLoaded, so a change made in between still shows.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        public string FontFamily
        {
            get => _fontFamily;

            set
            {
                if (_fontFamily == value)
                    return;

                _fontFamily = value;
                OnPropertyChanged(FontFamilyPropertyName);
            }
        }
        #endregion
        #region ZoomValue
        public const string ZoomValuePropertyName = "ZoomValue";
        /// <summary>
        /// Overwritten with the global zoom value in OnLoaded; 1.0 applies only before loading.
        /// </summary>
        private double _zoomValue = 1.0;
        public double ZoomValue
        {
            get => _zoomValue;

            set
            {
                if (_zoomValue == value)
                    return;

                _zoomValue = value;
                OnPropertyChanged(ZoomValuePropertyName);
            }
        }
        #endregion
        #region Opacity
        public const string OpacityPropertyName = "Opacity";
        /// <summary>
        /// Changed only through SetOpacity, which turns a percent value into this double.
        /// </summary>
        private double _opacity = 1.0;
        public double Opacity
        {
            get => _opacity;

            set
            {
                if (_opacity == value)
                    return;

                _opacity = value;
                OnPropertyChanged(OpacityPropertyName);
            }
        }
        #endregion
        #region NurAnzeigen
        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        /// <summary>
        /// Set only by SetNurAnzeigen, which writes it and NurAnzeigenInvers together as opposite
        /// values. SetTitel reads it to choose the display title.
        /// </summary>
        private bool _nurAnzeigen = false;
        public bool NurAnzeigen
        {
            get => _nurAnzeigen;

            set
            {
                if (_nurAnzeigen == value)
                    return;

                _nurAnzeigen = value;
                OnPropertyChanged(NurAnzeigenPropertyName);
            }
        }
        #endregion
        #region NurAnzeigenInvers
        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        private bool _nurAnzeigenInvers = false;
        public bool NurAnzeigenInvers
        {
            get => _nurAnzeigenInvers;

            set
            {
                if (_nurAnzeigenInvers == value)
                    return;

                _nurAnzeigenInvers = value;
                OnPropertyChanged(NurAnzeigenInversPropertyName);
            }
        }
        #endregion

        #region Command
        /// <summary>
        /// Gets the LoadedCommand.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }
        /// <summary>
        /// Gets the CloseCommand.
        /// </summary>
        public RelayCommand<System.ComponentModel.CancelEventArgs> CloseCommand { get; private set; }
        #endregion

        #endregion


        public WIMitarbeiterVorschussDetailViewModel()
        {
            // Both commands are created here so the view can bind to them before anything loads.
            LoadedCommand = new RelayCommand(OnLoaded);
            CloseCommand = new RelayCommand<System.ComponentModel.CancelEventArgs>(OnClose);
        }

        #region On ... Methods
        private void OnLoaded()
        {
            // Sends the current global opacity value through the default weak-reference messenger
            // when the window loads; OnClose later sends 100.
            WeakReferenceMessenger.Default.Send(new OnSetOpacityWIMitarbeiterDetailNeuViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;

            // The child must exist before the control is created so it can be set as DataContext.
            // If SetMitarbeiterVorschuss caught an exception and returned null, the control is
            // left with a null DataContext.
            UCMitarbeiterVorschussDetailViewModel Viewmodel = SetMitarbeiterVorschuss();
            AktuellerContent = new UCMitarbeiterVorschussDetailView();
            AktuellerContent.DataContext = Viewmodel;
            // Must run before SetTitel, because SetTitel reads NurAnzeigen when it picks between
            // the display and edit titles.
            SetNurAnzeigen();
            SetTitel();
        }
        private void OnClose(System.ComponentModel.CancelEventArgs e)
        {
            // Closing is allowed by default; only a No answer about unsaved data below sets Cancel
            // to true.
            e.Cancel = false;

            // The exact type comparison means a subclass of the child view model fails this check,
            // and the unsaved-data prompt is skipped.
            if ((AktuellerContent != null) && (AktuellerContent.DataContext != null) && (AktuellerContent.DataContext.GetType() == typeof(UCMitarbeiterVorschussDetailViewModel)))
            {
                UCMitarbeiterVorschussDetailViewModel Viewmodel = AktuellerContent.DataContext as UCMitarbeiterVorschussDetailViewModel;
                if ((Viewmodel != null) && (Viewmodel.MDataChanged))
                {
                    // Sets the opacity to the global value while the message box is open. The
                    // SetOpacity(100) call below runs whatever the user answers.
                    SetOpacity(AALGlobal.GLAktuellerOpacityValue);
                    if (AALGlobal.MsgBoxDatenNichtGespeichertWeiterfahren() == MessageBoxResult.No)
                        e.Cancel = true;
                    SetOpacity(100);
                }
            }
            // The opacity-100 message goes out only when the close really happens, so a cancelled
            // close leaves the earlier state as it is.
            if (e.Cancel == false)
            {
                WeakReferenceMessenger.Default.Send(new OnSetOpacityWIMitarbeiterDetailNeuViewModelMessage(100));
            }
        }
        #endregion

        #region Set ...  Methods
        private void SetNurAnzeigen()
        {
            NurAnzeigen = false;
            NurAnzeigenInvers = true;
            // Asks for the signed-in user's activity code for fixed permission identifiers; only
            // the Schreiben result changes the flags set above.
            AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode Berechtigung = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 601000, 601010);
            if (Berechtigung == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Schreiben)
            {
                NurAnzeigen = true;
                NurAnzeigenInvers = false;
            }
        }
        private void SetTitel()
        {
            string strMitarbeiter = string.Empty;
            // Default title that stays in place when StartMitarbeiterVorschuss is null.
            Titel = AOResource.TXT_Vorschuss_Neuerfassen;
            if (StartMitarbeiterVorschuss != null)
            {
                // Chooses the title by type, then by mode. Example: a Saldokorrektur entry with
                // new mode false and NurAnzeigen true gets TXT_Saldokorrektur_Anzeigen.
                if (StartMitarbeiterVorschuss.MitarbeiterVorschuss.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss)
                {
                    if (StartMitarbeiterVorschussNeuModus == true)
                    {
                        Titel = AOResource.TXT_Vorschuss_Neuerfassen;
                    }
                    else if (NurAnzeigen == true)
                    {
                        Titel = AOResource.TXT_Vorschuss_Anzeigen;
                    }
                    else
                    {
                        Titel = AOResource.TXT_Vorschuss_Aendern;
                    }
                }
                else if (StartMitarbeiterVorschuss.MitarbeiterVorschuss.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Saldokorrektur)
                {
                    if (StartMitarbeiterVorschussNeuModus == true)
                    {
                        Titel = AOResource.TXT_Saldokorrektur_Neuerfassen;
                    }
                    else if (NurAnzeigen == true)
                    {
                        Titel = AOResource.TXT_Saldokorrektur_Anzeigen;
                    }
                    else
                    {
                        Titel = AOResource.TXT_Saldokorrektur_Aendern;
                    }
                }
                else
                {
                    // Every type other than Vorschuss and Saldokorrektur ends up here and is
                    // titled as a repayment.
                    if (StartMitarbeiterVorschussNeuModus == true)
                    {
                        Titel = AOResource.TXT_RueckzahlungVorschuss_Neuerfassen;
                    }
                    else if (NurAnzeigen == true)
                    {
                        Titel = AOResource.TXT_RueckzahlungVorschuss_Anzeigen;
                    }
                    else if (StartKopierModus == false)
                    {
                        Titel = AOResource.TXT_RueckzahlungVorschuss_Aendern;
                    }
                    else
                    {
                        Titel = AOResource.TXT_RueckzahlungVorschuss_Neuerfassen;
                    }
                }
            }
            // The name is added only for a stored employee (ID above zero). For example, first
            // name Anna and last name Meier give "<title> - Anna Meier".
            if ((StartMitarbeiter != null) && (StartMitarbeiter.AMAMIMitarbeiterID > 0))
            {
                strMitarbeiter = StartMitarbeiter.AMAMIVorname + " " + StartMitarbeiter.AMAMIName;
                Titel = Titel + " - " + strMitarbeiter;
            }
        }
        /// <summary>
        /// Passes each Start value to the matching property of a new child view model and returns
        /// that child. The lists go over as the same object references this class holds.
        /// </summary>
        private UCMitarbeiterVorschussDetailViewModel SetMitarbeiterVorschuss()
        {            
            UCMitarbeiterVorschussDetailViewModel Viewmodel = null;
            try
            {
                Viewmodel = new UCMitarbeiterVorschussDetailViewModel();
                Viewmodel.StartMitarbeiter = StartMitarbeiter;
                Viewmodel.StartMitarbeiterVorschuss = StartMitarbeiterVorschuss;
                Viewmodel.StartListMitarbeiterAuszahlung = StartListMitarbeiterAuszahlung;
                Viewmodel.StartListMitarbeiterVorschuss = StartListMitarbeiterVorschuss;
                Viewmodel.StartMitarbeiterNeuModus = StartMitarbeiterNeuModus;
                Viewmodel.StartMitarbeiterVorschussNeuModus = StartMitarbeiterVorschussNeuModus;
                Viewmodel.StartKopierModus = StartKopierModus;
            }
            catch (Exception EX)
            {                
                // Logs the base exception and carries on, so the caller gets either null or a
                // child whose properties are only partly set.
                AALGlobalLog.Write(TraceLevel.Error, EX.GetBaseException().ToString(), true);
            }
            return Viewmodel;     
        }
        #endregion

        #region SetOpacity
        private void SetOpacity(int pOpacityInProzent)
        {
            // The conversion from percent to the bound double is done by the global helper.
            Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }
        #endregion

        public void AOCleanup()
        {
            // Only content that implements IAOCleanup receives the cleanup call; any other control
            // is skipped without error.
            IAOCleanup Content = AktuellerContent as IAOCleanup;
            if (Content != null)
            {
                Content.AOCleanup();
            }
            // Unregisters this recipient from every message before deactivating, so no further
            // messages reach a view model that is being released.
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }
    }
}
