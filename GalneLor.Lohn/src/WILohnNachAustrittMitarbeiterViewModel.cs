/*
 * Acts as the window-level view model that hosts one user control and its child view model. The
 * caller fills the Start properties first. When the Loaded command runs, those values are copied
 * into a new child view model, which becomes the DataContext of a new view placed in
 * AktuellerContent. Loading also registers for opacity messages, refreshes font and zoom from
 * global settings, sets the display flags from a permission lookup and sets the title. Closing may
 * ask the user before the window is allowed to close, and AOCleanup removes the registrations and
 * passes cleanup on to the content.
 */
using AOMessage = GalneLor.Utilities.AOMessage;
using System.Windows.Controls;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using GalneLor.Datenbank;
using static GalneLor.Resources.Resources.AOResource;
using AOLohnNachAustrittMitarbeiterView = GalneLor.Lohn.UCLohnNachAustrittMitarbeiterView;
using AOLohnNachAustrittMitarbeiterViewModel = GalneLor.Lohn.UCLohnNachAustrittMitarbeiterViewModel;
using System;
using System.ComponentModel;
using GalneLor.Utilities;
using System.Diagnostics;
using static GalneLor.Global.AALGlobal;
using System.Data;
using GalneLor.Model;
using System.Collections.Generic;
using GalneLor.Global;

namespace GalneLor.Lohn;

public class WILohnNachAustrittMitarbeiterViewModel : ObservableRecipient, IAOCleanup
{
    /// <summary>
    /// Both commands are created here so they exist before the view binds to them; neither has a
    /// can-execute condition, so both are always enabled.
    /// </summary>
    public WILohnNachAustrittMitarbeiterViewModel()
    {
        LoadedCommand = new RelayCommand(OnLoaded);
        CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
    }

    public RelayCommand LoadedCommand { get; private set; }
    public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }

    public const string StartOwnerWindowPropertyName = nameof(StartOwnerWindow);
    /// <summary>
    /// Starts as a new, unshown Window instance rather than null, so the child view model gets a
    /// non-null owner even if the caller never sets one.
    /// </summary>
    private Window _startOwnerWindow = new Window();
    public Window StartOwnerWindow
    {
        get => _startOwnerWindow;
        set
        {
            // Every property in this class uses the same pattern: the setter returns early when
            // the new value equals the old one, so no PropertyChanged is raised for an unchanged
            // value, and otherwise raises it under the name held in the matching constant. For
            // lists, tables, windows and controls the comparison is by reference, so changing the
            // contents of the same instance raises nothing.
            if (_startOwnerWindow == value)
                return;
            _startOwnerWindow = value;
            OnPropertyChanged(StartOwnerWindowPropertyName);
        }
    }

    /// <summary>
    /// The constant holds the name of StartListStartMitarbeiterBasen even though its own name
    /// differs, so listeners receive the property's real name.
    /// </summary>
    public const string StartMitarbeiterLABasenPropertyName = nameof(StartListStartMitarbeiterBasen);
    /// <summary>
    /// Like the other Start values, this must be assigned before the Loaded command runs, because
    /// OnLoaded hands it to the child view model once; assigning a new list afterwards does not
    /// reach the child.
    /// </summary>
    private List<AALStrukMitarbeiterLABasen> _startListStartMitarbeiterBasen = new List<AALStrukMitarbeiterLABasen>();
    public List<AALStrukMitarbeiterLABasen> StartListStartMitarbeiterBasen
    {
        get => _startListStartMitarbeiterBasen;
        set
        {
            if (_startListStartMitarbeiterBasen == value)
                return;
            _startListStartMitarbeiterBasen = value;
            OnPropertyChanged(StartMitarbeiterLABasenPropertyName);
        }
    }

    public const string StartAbrechnungsPeriodePropertyName = nameof(StartAbrechnungsPeriode);
    private AMAMOLOAbrechnungsPeriode _startAbrechnungsPeriode;
    public AMAMOLOAbrechnungsPeriode StartAbrechnungsPeriode
    {
        get => _startAbrechnungsPeriode;
        set
        {
            if (_startAbrechnungsPeriode == value)
                return;
            _startAbrechnungsPeriode = value;
            OnPropertyChanged(StartAbrechnungsPeriodePropertyName);
        }
    }

    public const string StartMitarbeiterIDPropertyName = nameof(StartMitarbeiterID);
    private int _startMitarbeiterID = 0;
    public int StartMitarbeiterID
    {
        get => _startMitarbeiterID;
        set
        {
            if (_startMitarbeiterID == value)
                return;
            _startMitarbeiterID = value;
            OnPropertyChanged(StartMitarbeiterIDPropertyName);
        }
    }
    public const string StartListMitarbeiterPropertyName = nameof(StartListMitarbeiter);
    private DataTable _startListMitarbeiter = new DataTable();
    public DataTable StartListMitarbeiter
    {
        get => _startListMitarbeiter;
        set
        {
            if (_startListMitarbeiter == value)
                return;
            _startListMitarbeiter = value;
            OnPropertyChanged(StartListMitarbeiterPropertyName);
        }
    }

    public const string AktuellerContentPropertyName = nameof(AktuellerContent);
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

    public const string NurAnzeigenPropertyName = nameof(NurAnzeigen);
    private bool _nurAnzeigen;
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

    public const string NurAnzeigenInversPropertyName = nameof(NurAnzeigenInvers);
    private bool _nurAnzeigenInvers;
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

    public const string TitelPropertyName = nameof(Titel);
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

    public const string TextPropertyName = nameof(Text);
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

    public const string FontFamilyPropertyName = nameof(FontFamily);
    /// <summary>
    /// Read from the global user configuration when the instance is built and read again in
    /// OnLoaded, so a setting changed in between is picked up.
    /// </summary>
    private string _fontFamily = GLBenutzerKonfigurationen.FontFamily;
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

    public const string ZoomValuePropertyName = nameof(ZoomValue);
    /// <summary>
    /// 1.0 holds only until OnLoaded replaces it with the global current zoom value.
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

    public const string OpacityPropertyName = nameof(Opacity);
    /// <summary>
    /// Changed only through SetOpacity, either by an incoming opacity message or while the close
    /// prompt is shown.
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


    private void OnLoaded()
    {
        // Unregistering before registering keeps the handler to a single registration if Loaded
        // fires more than once, because the weak-reference messenger does not accept the same
        // recipient twice for one message type.
        WeakReferenceMessenger.Default.Unregister<AOMessage.OnSetOpacityWILohnNachAustrittMitarbeiterViewModelMessage>(this);
        WeakReferenceMessenger.Default.Register<AOMessage.OnSetOpacityWILohnNachAustrittMitarbeiterViewModelMessage>(this,
            (r, m) =>
            {
                // The message carries a percentage, which SetOpacity converts into the double
                // stored in Opacity.
                SetOpacity(m.Opacity);
            });

        FontFamily = GLBenutzerKonfigurationen.FontFamily;
        ZoomValue = GLAktuellerZoomValue;

        //initialisieren des gewaehlten Contents und binden des ViewModel
        var lContent = SetLohnNachAustrittMitarbeiter();
        // A new view and child view model are built on every load. If
        // SetLohnNachAustrittMitarbeiter failed in its constructor, the DataContext here is null.
        AktuellerContent = new AOLohnNachAustrittMitarbeiterView { DataContext = lContent };

        //initialisieren ob der Content Nur angezeigt werden kann oder auch veraendert werden kann
        SetNurAnzeigen();

        // Titel des Windwos setzen
        SetTitel();

        AALGlobal.SetMouseCursorToNull();
    }

    private void OnClose(CancelEventArgs? e)
    {
        // Defaults to letting the window close; only the unsaved-data prompt below can set Cancel
        // to true.
        e.Cancel = false;

        // Bei gewissen UserControls muss beim Schliessen noch eine Messagebox bedient werden. 
        // Der Opacity-Wert wird waehrend der Messagebox reduziert, um den Hintergrund abzudunkeln.
        if (AktuellerContent != null &&
            AktuellerContent.DataContext != null &&
            AktuellerContent.DataContext.GetType() == typeof(WIKalenderjahrDetailViewModel))
        {
            var lWIKalenderjahrDetailViewModel = (WIKalenderjahrDetailViewModel)AktuellerContent.DataContext;
            // The prompt appears only when the content's DataContext is exactly
            // WIKalenderjahrDetailViewModel (GetType comparison, so derived types do not match)
            // and that view model reports changed data.
            if (lWIKalenderjahrDetailViewModel != null && lWIKalenderjahrDetailViewModel.MDataChanged)
            {
                // The background is dimmed to the global opacity value while the message box is
                // open; answering No cancels the close, and any other answer lets it go ahead.
                SetOpacity(AALGlobal.GLAktuellerOpacityValue);
                if (AALGlobal.MsgBoxDatenNichtGespeichertWeiterfahren() == MessageBoxResult.No)
                    e.Cancel = true;
                // Restored after either answer, so a cancelled close also leaves the window fully
                // visible again.
                SetOpacity(100); //zurücksetzen auf 100%, da das Window dann geschlossen wird
            }
        }
    }

    private void SetNurAnzeigen()
    {
        //initialisieren ob der Content Nur angezeigt werden kann oder auch veraendert werden kann
        NurAnzeigen = false;
        // Both flags are reset first so an earlier result does not carry over, and they are always
        // set as opposites. They flip together only when the permission lookup for the signed-in
        // user's security group returns the Change activity code.
        NurAnzeigenInvers = true;
        if (
            AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 601000, 601070) ==
            AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Change)
        {
            NurAnzeigen = true;
            NurAnzeigenInvers = false;
        }
    }

    private void SetTitel()
    {
        Titel = TXT_Mitarbeiterlohn_Basen;
    }

    private AOLohnNachAustrittMitarbeiterViewModel SetLohnNachAustrittMitarbeiter()
    {
        // Declared outside the try so whatever was built can still be returned. If the constructor
        // throws, null is returned; if a later assignment throws, the partly filled instance is
        // returned. Exceptions are only logged and never rethrown.
        AOLohnNachAustrittMitarbeiterViewModel? lContent = null;
        try
        {
            lContent = new AOLohnNachAustrittMitarbeiterViewModel();
            lContent.StartOwnerWindow = StartOwnerWindow;
            lContent.StartListStartMitarbeiterBasen = StartListStartMitarbeiterBasen;
            lContent.StartAbrechnungsPeriode = StartAbrechnungsPeriode;
            lContent.StartMitarbeiterID = StartMitarbeiterID;
            lContent.StartListMitarbeiter = StartListMitarbeiter;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
        return lContent;
    }


    /// <summary>
    /// Takes a percentage and stores the converted value in Opacity, which raises PropertyChanged
    /// for the window's binding.
    /// </summary>
    private void SetOpacity(int pOpacityInProzent)
    {
        Opacity = OpacityConvertPercentToDouble(pOpacityInProzent);
    }

    public void AOCleanup()
    {
        // Cleanup is passed on only when the content control itself implements IAOCleanup; the
        // control's DataContext is not checked here.
        var lIAOCleanup = AktuellerContent as IAOCleanup;
        if (lIAOCleanup != null)
            lIAOCleanup.AOCleanup();
        // Removes the opacity handler registered in OnLoaded from the default weak-reference
        // messenger. It then clears every registration on this recipient's own Messenger, which
        // may be a different instance, before OnDeactivated runs.
        WeakReferenceMessenger.Default.Unregister<AOMessage.OnSetOpacityWILohnNachAustrittMitarbeiterViewModelMessage>(this);
        Messenger.UnregisterAll(this);
        OnDeactivated();
    }
}
