/*
 * Hosts the detail editor for one entry/exit record of an employee inside a window, wrapping an
 * inner UCMitarbeiterEinAustrittDetailViewModel and its view. The caller fills the Start
 * properties first. The Loaded command then dims the calling window by message, applies the global
 * font and zoom, builds the inner view model from the Start values and sets it as DataContext of a
 * new UCMitarbeiterEinAustrittDetailView, and finally derives the read-only flags and the title.
 * The Close command asks for confirmation when the inner view model reports changes, and sends
 * opacity 100 back to the calling window if this window does close. AOCleanup releases the opacity
 * message registration made in the constructor.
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
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn;

/// <summary>
/// Registers itself as a recipient on WeakReferenceMessenger.Default in the constructor; AOCleanup,
/// from IAOCleanup, is where that registration is removed again.
/// </summary>
public class WIMitarbeiterEinAustrittDetailViewModel : ObservableRecipient, IAOCleanup
{
    #region Fields

    /// <summary>
    /// Identifies the <see cref="StartMitarbeiter"/> property.
    /// </summary>
    public const string StartMitarbeiterPropertyName = "StartMitarbeiter";

    /// <summary>
    /// Identifies the <see cref="StartMitarbeiterEinAustritt"/> property.
    /// </summary>
    public const string StartMitarbeiterEinAustrittPropertyName = "StartMitarbeiterEinAustritt";

    /// <summary>
    /// Identifies the <see cref="StartMitarbeiterNeuModus"/> property.
    /// </summary>
    public const string StartMitarbeiterNeuModusPropertyName = "StartMitarbeiterNeuModus";

    /// <summary>
    /// Handed unchanged to the inner view model in SetMitarbeiterEinAustritt; this class reads it
    /// nowhere else.
    /// </summary>
    private bool _startMitarbeiterNeuModus = false;

    /// <summary>
    /// Identifies the <see cref="StartListMitarbeiterEinAustritt"/> property.
    /// </summary>
    public const string StartListMitarbeiterEinAustrittPropertyName = "StartListMitarbeiterEinAustritt";

    /// <summary>
    /// Identifies the <see cref="AktuellerContent"/> property.
    /// </summary>
    public const string AktuellerContentPropertyName = "AktuellerContent";

    /// <summary>
    /// Identifies the <see cref="Titel"/> property.
    /// </summary>
    public const string TitelPropertyName = "Titel";

    /// <summary>
    /// Identifies the <see cref="Text"/> property.
    /// </summary>
    public const string TextPropertyName = "Text";

    /// <summary>
    /// Identifies the <see cref="FontFamily"/> property.
    /// </summary>
    public const string FontFamilyPropertyName = "FontFamily";

    /// <summary>
    /// Identifies the <see cref="ZoomValue"/> property.
    /// </summary>
    public const string ZoomValuePropertyName = "ZoomValue";

    /// <summary>
    /// Identifies the <see cref="Opacity"/> property.
    /// </summary>
    public const string OpacityPropertyName = "Opacity";

    /// <summary>
    /// Identifies the <see cref="NurAnzeigen"/> property.
    /// </summary>
    public const string NurAnzeigenPropertyName = "NurAnzeigen";

    /// <summary>
    /// Set by SetNurAnzeigen from the user's permission and read by SetTitel; true means the
    /// permission lookup returned Anzeigen.
    /// </summary>
    private bool _nurAnzeigen = false;

    /// <summary>
    /// Identifies the <see cref="NurAnzeigenInvers"/> property.
    /// </summary>
    public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";

    /// <summary>
    /// Kept as the negation of NurAnzeigen by SetNurAnzeigen; both start false, so the pair is only
    /// consistent once OnLoaded has run.
    /// </summary>
    private bool _nurAnzeigenInvers = false;

    /// <summary>
    /// The Start values default to empty new objects, so a caller that sets nothing still hands
    /// non-null inputs to the inner view model.
    /// </summary>
    private AMAMOLOMitarbeiter _startMitarbeiter = new();
    private AMAMOLOMitarbeiterEinAustritt _startMitarbeiterEinAustritt = new();
    /// <summary>
    /// If a caller assigns null here, the copy in SetMitarbeiterEinAustritt throws; the exception
    /// is logged and the inner view model is returned without its list.
    /// </summary>
    private ObservableCollection<AMAMOLOMitarbeiterEinAustritt> _startListMitarbeiterEinAustritt = new();
    /// <summary>
    /// Placeholder until OnLoaded replaces it. Its DataContext is not an
    /// UCMitarbeiterEinAustrittDetailViewModel, so a close before loading skips the unsaved-changes
    /// check.
    /// </summary>
    private UserControl _aktuellerContent = new();
    private string _titel = string.Empty;
    private string _text = string.Empty;
    /// <summary>
    /// Read from the global user configuration when the object is created and read again in
    /// OnLoaded, so a change made in between is picked up.
    /// </summary>
    private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
    private double _zoomValue = 1;
    /// <summary>
    /// Held on the double scale that SetOpacity produces from a percentage through
    /// AALGlobal.OpacityConvertPercentToDouble.
    /// </summary>
    private double _opacity = 1.0;
    #endregion Fields

    #region CTOR

    /// <summary>
    /// The registration stays in place until AOCleanup unregisters it.
    /// </summary>
    public WIMitarbeiterEinAustrittDetailViewModel()
    {
        #region Messenger

        // Any sender of this message can dim or restore this window with a percentage; the handler
        // routes it through SetOpacity for the conversion.
        WeakReferenceMessenger.Default.Register<OnSetOpacityWIMitarbeiterEinAustrittViewModelMessage>(this, (r, m) =>
        {
            SetOpacity(m.Opacity);
        });

        #endregion Messenger

        #region Commands

        LoadedCommand = new RelayCommand(OnLoaded);
        // Typed with CancelEventArgs so that OnClose can set Cancel and keep the window open.
        CloseCommand = new RelayCommand<CancelEventArgs?>(OnClose);

        #endregion Commands
    }

    #endregion CTOR

    #region Commands-Properties

    /// <summary>
    /// Property for the relay command <see cref="LoadedCommand"/>.
    /// </summary>
    public RelayCommand LoadedCommand { get; private set; }

    /// <summary>
    /// Property for the relay command <see cref="CloseCommand"/>.
    /// </summary>
    public RelayCommand<CancelEventArgs?> CloseCommand { get; private set; }

    #endregion Commands-Properties

    #region Properties

    public AMAMOLOMitarbeiter StartMitarbeiter
    {
        get { return _startMitarbeiter; }
        set
        {
            // The setters in this region compare with == and raise PropertyChanged only on a
            // change, so assigning the same value again notifies nobody.
            if (_startMitarbeiter == value) return;
            _startMitarbeiter = value;
            OnPropertyChanged(StartMitarbeiterPropertyName);
        }
    }

    public AMAMOLOMitarbeiterEinAustritt StartMitarbeiterEinAustritt
    {
        get { return _startMitarbeiterEinAustritt; }
        set
        {
            if (_startMitarbeiterEinAustritt == value) return;
            _startMitarbeiterEinAustritt = value;
            OnPropertyChanged(StartMitarbeiterEinAustrittPropertyName);
        }
    }

    public bool StartMitarbeiterNeuModus
    {
        get { return _startMitarbeiterNeuModus; }
        set
        {
            if (_startMitarbeiterNeuModus == value) return;
            _startMitarbeiterNeuModus = value;
            OnPropertyChanged(StartMitarbeiterNeuModusPropertyName);
        }
    }

    /// <summary>
    /// The inner view model gets a new collection holding the same entries. Adding or removing
    /// entries there leaves this collection unchanged.
    /// </summary>
    public ObservableCollection<AMAMOLOMitarbeiterEinAustritt> StartListMitarbeiterEinAustritt
    {
        get { return _startListMitarbeiterEinAustritt; }
        set
        {
            if (_startListMitarbeiterEinAustritt == value) return;
            _startListMitarbeiterEinAustritt = value;
            OnPropertyChanged(StartListMitarbeiterEinAustrittPropertyName);
        }
    }

    /// <summary>
    /// Shown as the window's content; OnClose reads its DataContext to reach the inner view model.
    /// </summary>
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

    public string Titel
    {
        get
        {
            return _titel;
        }
        set
        {
            if (_titel == value) return;
            _titel = value;
            OnPropertyChanged(TitelPropertyName);
        }
    }

    public string Text
    {
        get
        {
            return _text;
        }
        set
        {
            if (_text == value) return;
            _text = value;
            OnPropertyChanged(TextPropertyName);
        }
    }

    public string FontFamily
    {
        get
        {
            return _fontFamily;
        }
        set
        {
            if (_fontFamily == value) return;
            _fontFamily = value;
            OnPropertyChanged(FontFamilyPropertyName);
        }
    }

    /// <summary>
    /// Copied from AALGlobal.GLAktuellerZoomValue in OnLoaded; it stays 1 until then.
    /// </summary>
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
    #endregion Properties

    #region private Methoden

    /// <summary>
    /// The Start properties are read here, so values assigned after the window has loaded do not
    /// reach the inner view model.
    /// </summary>
    private void OnLoaded()
    {
        // Opacity des aufrufenden Fensters setzen
        WeakReferenceMessenger.Default.Send(new OnSetOpacityWIMitarbeiterDetailNeuViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

        // Font and zoom are refreshed from the globals on every load.
        FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        ZoomValue = AALGlobal.GLAktuellerZoomValue;

        // If building the inner view model failed at its constructor, vm is null and the view gets
        // a null DataContext; OnClose then lets the window close without asking.
        var vm = SetMitarbeiterEinAustritt();
        // A fresh view is created on each load, replacing the placeholder from the field
        // initializer.
        AktuellerContent = new UCMitarbeiterEinAustrittDetailView();
        AktuellerContent.DataContext = vm;

        // Must run before SetTitel, which reads NurAnzeigen to choose between the display title
        // and the change title.
        SetNurAnzeigen();

        SetTitel();
    }

    /// <summary>
    /// The window stays open only when the inner view model reports MDataChanged and the user
    /// answers No. Every other path lets it close.
    /// </summary>
    private void OnClose(CancelEventArgs? e)
    {
        e.Cancel = false;  // Fenster sofort schliessen
        if (AktuellerContent is not null && AktuellerContent.DataContext is not null)
        {
            // This is an exact type comparison: a subclass of
            // UCMitarbeiterEinAustrittDetailViewModel would not match, and its changes would not
            // be checked.
            if (AktuellerContent.DataContext.GetType() == typeof(UCMitarbeiterEinAustrittDetailViewModel))
            {
                var vm = (UCMitarbeiterEinAustrittDetailViewModel)AktuellerContent.DataContext;
                if (vm is not null)
                {
                    if (vm.MDataChanged)
                    {
                        // The window is dimmed to the global opacity while the message box is
                        // open, and restored to 100 afterwards whatever the answer.
                        SetOpacity(AALGlobal.GLAktuellerOpacityValue);

                        var eres = AALGlobal.MsgBoxDatenNichtGespeichertWeiterfahren();
                        // Only No cancels; any other MessageBoxResult lets the close continue.
                        if (eres == MessageBoxResult.No)
                        {
                            e.Cancel = true;
                        }
                        SetOpacity(100);
                    }
                }
            }
        }
        // The calling window is restored to 100 only when this window really closes. After a
        // cancel it keeps the opacity sent in OnLoaded.
        if (e.Cancel == false)
            WeakReferenceMessenger.Default.Send(new OnSetOpacityWIMitarbeiterDetailNeuViewModelMessage(100));
    }

    /// <summary>
    /// Starts from editable and switches to read-only only if the lookup for the logged-in user's
    /// security group returns Anzeigen. The group ID must be set, because .Value on an empty
    /// nullable throws InvalidOperationException.
    /// </summary>
    private void SetNurAnzeigen()
    {
        NurAnzeigen = false;
        NurAnzeigenInvers = true;

        if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID!.Value, 60, 601000, 601010)
            == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen)
        {
            NurAnzeigen = true;
            NurAnzeigenInvers = false;
        }
    }

    /// <summary>
    /// New records get the capture title. A record with both the employee ID and the entry/exit ID
    /// above 0 counts as existing and gets the display or change title. Example: IDs 7 and 3 with
    /// NurAnzeigen true give TXT_EinAustritt_Anzeigen; an ID of 0 keeps TXT_EinAustritt_Erfassen
    /// whatever the permission.
    /// </summary>
    private void SetTitel()
    {
        Titel = AOResource.TXT_EinAustritt_Erfassen;
        if (StartMitarbeiterEinAustritt is not null && StartMitarbeiterEinAustritt.AMAMIMitarbeiterID > 0 && StartMitarbeiterEinAustritt.AMAAEEinAustrittID > 0)
        {
            if (NurAnzeigen)
            {
                Titel = AOResource.TXT_EinAustritt_Anzeigen;
                return;
            }
            Titel = AOResource.TXT_EinAustritt_Aendern;
        }
    }

    /// <summary>
    /// Builds the inner view model and hands over the Start values. On an exception it logs and
    /// returns whatever was built, which is null only if the constructor itself failed.
    /// </summary>
    private UCMitarbeiterEinAustrittDetailViewModel SetMitarbeiterEinAustritt()
    {
        UCMitarbeiterEinAustrittDetailViewModel vm = null;
        try
        {
            vm = new UCMitarbeiterEinAustrittDetailViewModel();
            vm.StartMitarbeiter = StartMitarbeiter;
            vm.StartMitarbeiterEinAustritt = StartMitarbeiterEinAustritt;
            vm.StartMitarbeiterNeuModus = StartMitarbeiterNeuModus;
            vm.StartListMitarbeiterEinAustritt = new ObservableCollection<AMAMOLOMitarbeiterEinAustritt>(StartListMitarbeiterEinAustritt);
        }
        catch (Exception ex)
        {
            // Logs the innermost exception without rethrowing, so OnLoaded carries on with the
            // returned value.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
        return vm;
    }

    /// <summary>
    /// Setzt die Opacity des Fensters.
    /// </summary>
    /// <param name="pOpacityInProzent"></param>
    private void SetOpacity(int pOpacityInProzent)
    {
        Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
    }

    #endregion private Methoden

    #region public Methoden

    /// <summary>
    /// Cleans up the content only if the control in AktuellerContent itself implements IAOCleanup;
    /// its DataContext is not checked here. With the parameterless ObservableRecipient constructor,
    /// Messenger is WeakReferenceMessenger.Default, the messenger the constructor registered on.
    /// </summary>
    public void AOCleanup()
    {
        // Aktuellen Content Cleanup
        if (AktuellerContent is IAOCleanup contentVm)
        {
            contentVm.AOCleanup();
        }

        // Abmeldung der Opacity-Nachricht
        WeakReferenceMessenger.Default.Unregister<OnSetOpacityWIMitarbeiterEinAustrittViewModelMessage>(this);

        // Abmeldung für alle registrierten Nachrichtentypen
        Messenger.UnregisterAll(this);

        // OnDeactivated runs last; its ObservableRecipient base implementation unregisters this
        // instance from Messenger.
        OnDeactivated();
    }

    #endregion public Methoden
}
