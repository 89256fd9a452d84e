/*
 * Hosts the detail editor for one child of an employee inside a window, wrapping an inner
 * UCMitarbeiterKindDetailViewModel and its view. The caller sets the Start properties:
 * StartAufruf, the employee and child objects, the two mode flags, the QST, FAK and workplace
 * objects and StartQSTPflichtig. On Loaded the window dims its caller by message, applies the
 * global font and zoom, and passes every Start value to a new inner view model shown in a
 * UCMitarbeiterKindDetailView. It then sets the read-only flags from the user's permission and
 * builds the title from the child's names. Closing asks for confirmation when the inner view model
 * reports changes, and on a real close sends opacity 100 to the calling window.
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

namespace GalneLor.Lohn;

/// <summary>
/// Registers itself on WeakReferenceMessenger.Default in the constructor; AOCleanup from IAOCleanup
/// removes that registration.
/// </summary>
public class WIMitarbeiterKindDetailViewModel : ObservableRecipient, IAOCleanup
{
    #region Fields
    /// <summary>
    /// Identifies the <see cref="StartAufruf"/> property.
    /// </summary>
    public const string StartAufrufPropertyName = "StartAufruf";

    /// <summary>
    /// The call mode is handed to the inner view model in SetMitarbeiterKind; this class does not
    /// branch on it.
    /// </summary>
    private AGlobalEnumKinderAufruf _startAufruf;

    /// <summary>
    /// Identifies the <see cref="StartMitarbeiter"/> property.
    /// </summary>
    public const string StartMitarbeiterPropertyName = "StartMitarbeiter";

    /// <summary>
    /// Identifies the <see cref="StartMitarbeiterKind"/> property.
    /// </summary>
    public const string StartMitarbeiterKindPropertyName = "StartMitarbeiterKind";

    /// <summary>
    /// Identifies the <see cref="StartMitarbeiterNeuModus"/> property.
    /// </summary>
    public const string StartMitarbeiterNeuModusPropertyName = "StartMitarbeiterNeuModus";

    /// <summary>
    /// Passed through unchanged to the inner view model, like the child's own mode flag below.
    /// </summary>
    private bool _startMitarbeiterNeuModus = false;

    /// <summary>
    /// Identifies the <see cref="StartMitarbeiterKindNeuModus"/> property.
    /// </summary>
    public const string StartMitarbeiterKindNeuModusPropertyName = "StartMitarbeiterKindNeuModus";

    /// <summary>
    /// Handed to the inner view model as is; this class reads it nowhere else.
    /// </summary>
    private bool _startMitarbeiterKindNeuModus = false;

    /// <summary>
    /// Identifies the <see cref="StartMitarbeiterQST"/> property.
    /// </summary>
    public const string StartMitarbeiterQSTPropertyName = "StartMitarbeiterQST";

    /// <summary>
    /// This field and the FAK and workplace fields below have no initializer. They keep their
    /// default until the caller sets them, and are passed on to the inner view model as they are,
    /// default included.
    /// </summary>
    private AMAMOLOMitarbeiterQST _startMitarbeiterQST;

    /// <summary>
    /// Identifies the <see cref="StartVersicherungFAK"/> property.
    /// </summary>
    public const string StartVersicherungFAKPropertyName = "StartVersicherungFAK";

    private AMAMOLOVersicherung _startVersicherungFAK;

    /// <summary>
    /// Identifies the <see cref="StartMitarbeiterArbeitsstaette"/> property.
    /// </summary>
    public const string StartMitarbeiterArbeitsstaettePropertyName = "StartMitarbeiterArbeitsstaette";

    private AMAMOLOMandantArbeitsstaette _startMitarbeiterArbeitsstaette;

    /// <summary>
    /// Identifies the <see cref="StartQSTPflichtig"/> property.
    /// </summary>
    public const string StartQSTPflichtigPropertyName = "StartQSTPflichtig";

    /// <summary>
    /// Passed through to the inner view model together with the QST object.
    /// </summary>
    private bool _startQSTPflichtig = false;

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
    /// Decides in SetTitel whether an existing child's title ends with the display or the change
    /// suffix; set only by SetNurAnzeigen.
    /// </summary>
    private bool _nurAnzeigen = false;

    /// <summary>
    /// Identifies the <see cref="NurAnzeigenInvers"/> property.
    /// </summary>
    public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";

    /// <summary>
    /// Kept as the negation of NurAnzeigen by SetNurAnzeigen; both start false, so the pair only
    /// matches after OnLoaded.
    /// </summary>
    private bool _nurAnzeigenInvers = false;

    /// <summary>
    /// The employee and child default to empty new objects, so the inner view model gets non-null
    /// values even when the caller sets nothing.
    /// </summary>
    private AMAMOLOMitarbeiter _startMitarbeiter = new();
    private AMAMOLOMitarbeiterKind _startMitarbeiterKind = new();
    /// <summary>
    /// Placeholder until OnLoaded replaces it. Its DataContext is not an
    /// UCMitarbeiterKindDetailViewModel, so a close before loading skips the unsaved-changes check.
    /// </summary>
    private UserControl _aktuellerContent = new();
    private string _titel = string.Empty;
    private string _text = string.Empty;
    /// <summary>
    /// Taken from the global user configuration at construction and read again in OnLoaded.
    /// </summary>
    private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
    private double _zoomValue = 1;
    /// <summary>
    /// Stored as the double produced by SetOpacity from a percentage.
    /// </summary>
    private double _opacity = 1.0;

    #endregion Fields

    #region CTOR

    /// <summary>
    /// The opacity registration made here lasts until AOCleanup.
    /// </summary>
    public WIMitarbeiterKindDetailViewModel()
    {
        #region Messenger

        // Listens for its own message type, so a sender can dim or restore this window
        // independently of the entry/exit window.
        WeakReferenceMessenger.Default.Register<OnSetOpacityWIMitarbeiterKindDetailViewModelMessage>(this, (r, m) =>
        {
            // The message carries a percentage; SetOpacity converts it before it is stored.
            SetOpacity(m.Opacity);
        });

        #endregion Messenger

        #region Commands

        LoadedCommand = new RelayCommand(OnLoaded);
        // Carries the window's CancelEventArgs so OnClose can set Cancel and stop the close.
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
    public AGlobalEnumKinderAufruf StartAufruf
    {
        get { return _startAufruf; }
        set
        {
            // The setters in this region raise PropertyChanged only when == reports a different
            // value.
            if (_startAufruf == value) return;
            _startAufruf = value;
            OnPropertyChanged(StartAufrufPropertyName);
        }
    }

    public AMAMOLOMitarbeiter StartMitarbeiter
    {
        get { return _startMitarbeiter; }
        set
        {
            if (_startMitarbeiter == value) return;
            _startMitarbeiter = value;
            OnPropertyChanged(StartMitarbeiterPropertyName);
        }
    }

    public AMAMOLOMitarbeiterKind StartMitarbeiterKind
    {
        get { return _startMitarbeiterKind; }
        set
        {
            if (_startMitarbeiterKind == value) return;
            _startMitarbeiterKind = value;
            OnPropertyChanged(StartMitarbeiterKindPropertyName);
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

    public bool StartMitarbeiterKindNeuModus
    {
        get { return _startMitarbeiterKindNeuModus; }
        set
        {
            if (_startMitarbeiterKindNeuModus == value) return;
            _startMitarbeiterKindNeuModus = value;
            OnPropertyChanged(StartMitarbeiterKindNeuModusPropertyName);
        }
    }

    public AMAMOLOMitarbeiterQST StartMitarbeiterQST
    {
        get { return _startMitarbeiterQST; }
        set
        {
            if (_startMitarbeiterQST == value) return;
            _startMitarbeiterQST = value;
            OnPropertyChanged(StartMitarbeiterQSTPropertyName);
        }
    }

    public AMAMOLOVersicherung StartVersicherungFAK
    {
        get { return _startVersicherungFAK; }
        set
        {
            if (_startVersicherungFAK == value) return;
            _startVersicherungFAK = value;
            OnPropertyChanged(StartVersicherungFAKPropertyName);
        }
    }

    public AMAMOLOMandantArbeitsstaette StartMitarbeiterArbeitsstaette
    {
        get { return _startMitarbeiterArbeitsstaette; }
        set
        {
            if (_startMitarbeiterArbeitsstaette == value) return;
            _startMitarbeiterArbeitsstaette = value;
            OnPropertyChanged(StartMitarbeiterArbeitsstaettePropertyName);
        }
    }

    public bool StartQSTPflichtig
    {
        get { return _startQSTPflichtig; }
        set
        {
            if (_startQSTPflichtig == value) return;
            _startQSTPflichtig = value;
            OnPropertyChanged(StartQSTPflichtigPropertyName);
        }
    }

    /// <summary>
    /// The window shows this control; OnClose reads its DataContext to find the inner view model.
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
    /// Set from AALGlobal.GLAktuellerZoomValue on load; 1 until then.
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
    /// The Start properties are copied into the inner view model here, so the caller has to set
    /// them before the window loads.
    /// </summary>
    private void OnLoaded()
    {
        // Opacity des aufrufenden Fensters setzen
        WeakReferenceMessenger.Default.Send(new OnSetOpacityWIMitarbeiterDetailNeuViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

        FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        ZoomValue = AALGlobal.GLAktuellerZoomValue;

        // If the inner view model's constructor threw, vm is null and the view gets a null
        // DataContext; OnClose then closes without asking.
        var vm = SetMitarbeiterKind();
        // A new view replaces the placeholder on each load.
        AktuellerContent = new UCMitarbeiterKindDetailView();
        AktuellerContent.DataContext = vm;

        // Must precede SetTitel, because the title suffix depends on NurAnzeigen.
        SetNurAnzeigen();

        SetTitel();
    }

    /// <summary>
    /// Closing is allowed by default; it is cancelled only when the inner view model has
    /// MDataChanged set and the user answers No.
    /// </summary>
    private void OnClose(CancelEventArgs? e)
    {
        e.Cancel = false;  // Fenster sofort schliessen
        if (AktuellerContent is not null && AktuellerContent.DataContext is not null)
        {
            // Exact type comparison: a subclass of UCMitarbeiterKindDetailViewModel would not
            // match, and the window would close unchecked.
            if (AktuellerContent.DataContext.GetType() == typeof(UCMitarbeiterKindDetailViewModel))
            {
                var vm = (UCMitarbeiterKindDetailViewModel)AktuellerContent.DataContext;
                if (vm is not null)
                {
                    if (vm.MDataChanged)
                    {
                        // Dimmed to the global opacity while the question is shown, and set back
                        // to 100 afterwards whichever button was chosen.
                        SetOpacity(AALGlobal.GLAktuellerOpacityValue);

                        var eres = AALGlobal.MsgBoxDatenNichtGespeichertWeiterfahren();
                        // Any answer other than No lets the window close and discards the pending
                        // changes of the inner view model.
                        if (eres == MessageBoxResult.No)
                        {
                            e.Cancel = true;
                        }
                        SetOpacity(100);
                    }
                }
            }
        }
        // Only a close that goes ahead restores the calling window to 100. A cancelled close
        // leaves it at the value sent in OnLoaded.
        if (e.Cancel == false)
            WeakReferenceMessenger.Default.Send(new OnSetOpacityWIMitarbeiterDetailNeuViewModelMessage(100));
    }

    /// <summary>
    /// Queries the same codes (60, 601000, 601010) as WIMitarbeiterEinAustrittDetailViewModel, so
    /// one permission governs both windows. Read-only applies only when the result is Anzeigen. The
    /// logged-in user's security group ID must be set, since .Value on an empty nullable throws
    /// InvalidOperationException.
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
    /// A child counts as existing when both the employee ID and the child ID are above 0; otherwise
    /// the title stays TXT_Kind_Neuerfassen. Example: with first name V, last name N and
    /// NurAnzeigen false, the title is "V N - " followed by BUT_Aendern. A null name part is
    /// concatenated as an empty string.
    /// </summary>
    private void SetTitel()
    {
        Titel = AOResource.TXT_Kind_Neuerfassen;
        if (StartMitarbeiterKind is not null && StartMitarbeiterKind.AMAMIMitarbeiterID > 0 && StartMitarbeiterKind.AMAMKKindID > 0)
        {
            Titel = StartMitarbeiterKind.AMAMKVorname + " " + StartMitarbeiterKind.AMAMKName;
            if (NurAnzeigen)
            {
                Titel = Titel + " - " + AOResource.BUT_Anzeigen;
                return;
            }
            Titel = Titel + " - " + AOResource.BUT_Aendern;
        }
    }

    /// <summary>
    /// Hands all nine Start values to a new inner view model; unlike the entry/exit window, no
    /// collection is copied. On an exception it logs and returns the object as far as it was
    /// filled, or null if its constructor failed.
    /// </summary>
    private UCMitarbeiterKindDetailViewModel SetMitarbeiterKind()
    {
        UCMitarbeiterKindDetailViewModel vm = null;
        try
        {
            vm = new UCMitarbeiterKindDetailViewModel();
            vm.StartAufruf = StartAufruf;
            vm.StartMitarbeiter = StartMitarbeiter;
            vm.StartMitarbeiterKind = StartMitarbeiterKind;
            vm.StartMitarbeiterNeuModus = StartMitarbeiterNeuModus;
            vm.StartMitarbeiterKindNeuModus = StartMitarbeiterKindNeuModus;
            vm.StartMitarbeiterQST = StartMitarbeiterQST;
            vm.StartMitarbeiterArbeitsstaette = StartMitarbeiterArbeitsstaette;
            vm.StartVersicherungFAK = StartVersicherungFAK;
            vm.StartQSTPflichtig = StartQSTPflichtig;
        }
        catch (Exception ex)
        {
            // Logs the innermost exception and does not rethrow, so OnLoaded goes on with the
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
    /// its DataContext is not checked. Messenger is WeakReferenceMessenger.Default here, because
    /// ObservableRecipient is created with its parameterless constructor, so UnregisterAll covers
    /// the constructor's registration.
    /// </summary>
    public void AOCleanup()
    {
        // Aktuellen Content Cleanup
        if (AktuellerContent is IAOCleanup contentVm)
        {
            contentVm.AOCleanup();
        }

        // Abmeldung der Opacity-Nachricht
        WeakReferenceMessenger.Default.Unregister<OnSetOpacityWIMitarbeiterKindDetailViewModelMessage>(this);

        // Abmeldung für alle registrierten Nachrichtentypen
        Messenger.UnregisterAll(this);

        // Runs last; the ObservableRecipient base implementation of OnDeactivated unregisters this
        // instance from Messenger.
        OnDeactivated();
    }

    #endregion public Methoden
}
