/*
 * Hosts a detail editor for one insurance record inside a window. When LoadedCommand runs, it
 * builds a UCVersicherungDetailViewModel from the three Start values, shows it through a new
 * UCVersicherungDetailView as AktuellerContent, sets read-only flags from the logged-in user's
 * permission, and picks a title from the insurance type and mode. Callers must set
 * StartOwnerWindow, StartVersicherung and StartVersicherungsArt before loading, because they are
 * copied into the inner view model only at that point. While loaded, it reacts to opacity
 * messages. Closing asks for confirmation when the inner view model reports changed data.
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
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using static GalneLor.Model.AMAMOLOVersicherung;

namespace GalneLor.Lohn;

/// <summary>
/// Window-level view model that wraps the insurance detail control and passes its start values down
/// to the control's own view model.
/// </summary>
public class WIVersicherungDetailViewModel : ObservableRecipient, IAOCleanup
{
    public WIVersicherungDetailViewModel()
    {
        // Both commands are bound from the view. The close command receives the window's cancel
        // arguments so that OnClose can keep the window open.
        LoadedCommand = new RelayCommand(OnLoaded);
        CloseCommand = new RelayCommand<System.ComponentModel.CancelEventArgs>(OnClose);
    }

    public RelayCommand LoadedCommand { get; private set; }
    public RelayCommand<System.ComponentModel.CancelEventArgs> CloseCommand { get; private set; }

    public const string StartOwnerWindowPropertyName = "StartOwnerWindow";
    /// <summary>
    /// Handed to the inner view model in SetVersicherung, so it must be assigned before
    /// LoadedCommand runs.
    /// </summary>
    private Window _startOwnerWindow = new();
    public Window StartOwnerWindow
    {
        get => _startOwnerWindow;
        set
        {
            // Each setter compares with the stored value first, so assigning the same value raises
            // no PropertyChanged.
            if (_startOwnerWindow == value) return;
            _startOwnerWindow = value;
            OnPropertyChanged(StartOwnerWindowPropertyName);
        }
    }

    public const string StartVersicherungPropertyName = "StartVersicherung";
    /// <summary>
    /// The record being edited or shown. SetTitel treats an AMAVEVersicherungID above zero as an
    /// existing record.
    /// </summary>
    private AMAMOLOVersicherung _startVersicherung = new AMAMOLOVersicherung();
    public AMAMOLOVersicherung StartVersicherung
    {
        get => _startVersicherung;
        set
        {
            if (_startVersicherung == value) return;
            _startVersicherung = value;
            OnPropertyChanged(StartVersicherungPropertyName);
        }
    }

    public const string StartVersicherungsArtPropertyName = "StartVersicherungsArt";
    /// <summary>
    /// Holds the enum's default value until a caller sets it. Values not listed in SetTitel produce
    /// an empty title.
    /// </summary>
    private AMAMOEnumVersicherungsArt _startVersicherungsArt;
    public AMAMOEnumVersicherungsArt StartVersicherungsArt
    {
        get => _startVersicherungsArt;
        set
        {
            if (_startVersicherungsArt == value) return;
            _startVersicherungsArt = value;
            OnPropertyChanged(StartVersicherungsArtPropertyName);
        }
    }

    public const string AktuellerContentPropertyName = "AktuellerContent";
    private UserControl _aktuellerContent = new UserControl();
    public UserControl AktuellerContent
    {
        get => _aktuellerContent;
        set
        {
            if (_aktuellerContent == value) return;
            _aktuellerContent = value;
            OnPropertyChanged(AktuellerContentPropertyName);
        }
    }

    public const string NurAnzeigenPropertyName = "NurAnzeigen";
    private bool _nurAnzeigen = false;
    /// <summary>
    /// SetNurAnzeigen always sets this flag together with NurAnzeigenInvers as opposites, so
    /// bindings can use either one without a converter.
    /// </summary>
    public bool NurAnzeigen
    {
        get => _nurAnzeigen;
        set
        {
            if (_nurAnzeigen == value) return;
            _nurAnzeigen = value;
            OnPropertyChanged(NurAnzeigenPropertyName);
        }
    }

    public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
    private bool _nurAnzeigenInvers = false;
    public bool NurAnzeigenInvers
    {
        get => _nurAnzeigenInvers;
        set
        {
            if (_nurAnzeigenInvers == value) return;
            _nurAnzeigenInvers = value;
            OnPropertyChanged(NurAnzeigenInversPropertyName);
        }
    }

    public const string TitelPropertyName = "Titel";
    private string _titel = string.Empty;
    public string Titel
    {
        get => _titel;
        set
        {
            if (_titel == value) return;
            _titel = value;
            OnPropertyChanged(TitelPropertyName);
        }
    }

    public const string TextPropertyName = "Text";
    private string _text = string.Empty;
    public string Text
    {
        get => _text;
        set
        {
            if (_text == value) return;
            _text = value;
            OnPropertyChanged(TextPropertyName);
        }
    }

    public const string FontFamilyPropertyName = "FontFamily";
    /// <summary>
    /// Taken from the user configuration at construction and read again in OnLoaded, so later
    /// changes to the configuration are picked up on each load.
    /// </summary>
    private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
    public string FontFamily
    {
        get => _fontFamily;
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
        get => _zoomValue;
        set
        {
            if (_zoomValue == value) return;
            _zoomValue = value;
            OnPropertyChanged(ZoomValuePropertyName);
        }
    }

    public const string OpacityPropertyName = "Opacity";
    /// <summary>
    /// A display factor bound by the view. SetOpacity converts the percentage values that arrive
    /// here.
    /// </summary>
    private double _opacity = 1;
    public double Opacity
    {
        get => _opacity;
        set
        {
            if (_opacity == value) return;
            _opacity = value;
            OnPropertyChanged(OpacityPropertyName);
        }
    }

    private void OnLoaded()
    {
        // Unregistering first lets Loaded fire more than once. WeakReferenceMessenger throws if
        // the same recipient registers twice for one message type.
        WeakReferenceMessenger.Default.Unregister<OnSetOpacityWIVersicherungDetailViewModelMessage>(this);
        WeakReferenceMessenger.Default.Register<OnSetOpacityWIVersicherungDetailViewModelMessage>(this, (r, m) =>
        {
            SetOpacity(m.Opacity);
        });

        // Font and zoom are refreshed from the global settings on every load.
        FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        ZoomValue = AALGlobal.GLAktuellerZoomValue;

        // Can be null if building the inner view model threw. In that case the new view gets a
        // null DataContext.
        var VD = SetVersicherung();

        AktuellerContent = new UCVersicherungDetailView();
        AktuellerContent.DataContext = VD;

        // Must run before SetTitel, because SetTitel reads NurAnzeigen to choose between the
        // display title and the edit title.
        SetNurAnzeigen();
        SetTitel(StartVersicherungsArt);
    }

    private void OnClose(System.ComponentModel.CancelEventArgs e)
    {
        // Closing is allowed by default. Only a No answer in the prompt below cancels it.
        e.Cancel = false;

        // The exact type comparison means a subclass of UCVersicherungDetailViewModel would skip
        // the unsaved-data check.
        if (AktuellerContent != null && AktuellerContent.DataContext != null && AktuellerContent.DataContext.GetType() == typeof(UCVersicherungDetailViewModel))
        {
            UCVersicherungDetailViewModel _ViewModel = (UCVersicherungDetailViewModel)AktuellerContent.DataContext;

            if (_ViewModel != null && _ViewModel.MDataChanged)
            {
                // The window is dimmed while the prompt is open and then set back using 100
                // percent, whatever the answer was.
                SetOpacity(AALGlobal.GLAktuellerOpacityValue);
                if (AALGlobal.MsgBoxDatenNichtGespeichertWeiterfahren() == MessageBoxResult.No) e.Cancel = true;
                SetOpacity(100);
            }
        }
    }

    private void SetNurAnzeigen()
    {
        // Starts in edit mode. Only a permission result of exactly Anzeigen switches to read-only;
        // any other activity code leaves the record editable.
        NurAnzeigen = false;
        NurAnzeigenInvers = true;

        if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID, 60, 601000, 601040) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen)
        {
            NurAnzeigen = true;
            NurAnzeigenInvers = false;
        }
    }

    private void SetTitel(AMAMOEnumVersicherungsArt pVersicherungsArt)
    {
        // Sets the entry title first. The numeric casts compare enum values directly, and an
        // unmatched type clears the title.
        switch ((int)pVersicherungsArt)
        {
            case (int)AMAMOEnumVersicherungsArt.AHV_ALV:
                Titel = Resources.Resources.AOResource.TXT_AHV_ALV_Erfassen;
                break;
            case (int)AMAMOEnumVersicherungsArt.FAK:
                Titel = Resources.Resources.AOResource.TXT_FAK_Erfassen;
                break;
            case (int)AMAMOEnumVersicherungsArt.UVG:
                Titel = Resources.Resources.AOResource.TXT_UVG_Erfassen;
                break;
            case (int)AMAMOEnumVersicherungsArt.UVGZ:
                Titel = Resources.Resources.AOResource.TXT_UVGZ_Erfassen;
                break;
            case (int)AMAMOEnumVersicherungsArt.KTG:
                Titel = Resources.Resources.AOResource.TXT_KTG_Erfassen;
                break;
            case (int)AMAMOEnumVersicherungsArt.BVG:
                Titel = Resources.Resources.AOResource.TXT_BVG_Erfassen;
                break;
            default:
                Titel = string.Empty;
                break;
        }


        // An existing record replaces the entry title. For example, FAK with ID 0 keeps
        // TXT_FAK_Erfassen, while FAK with ID 5 gets TXT_FAK_Anzeigen when read-only and
        // TXT_FAK_Aendern otherwise. A null StartVersicherung keeps the entry title.
        if (StartVersicherung != null && StartVersicherung.AMAVEVersicherungID > 0)
        {
            if (NurAnzeigen)
            {
                switch ((int)pVersicherungsArt)
                {
                    case (int)AMAMOEnumVersicherungsArt.AHV_ALV:
                        Titel = Resources.Resources.AOResource.TXT_AHV_ALV_Anzeigen;
                        break;
                    case (int)AMAMOEnumVersicherungsArt.FAK:
                        Titel = Resources.Resources.AOResource.TXT_FAK_Anzeigen;
                        break;
                    case (int)AMAMOEnumVersicherungsArt.UVG:
                        Titel = Resources.Resources.AOResource.TXT_UVG_Anzeigen;
                        break;
                    case (int)AMAMOEnumVersicherungsArt.UVGZ:
                        Titel = Resources.Resources.AOResource.TXT_UVGZ_Anzeigen;
                        break;
                    case (int)AMAMOEnumVersicherungsArt.KTG:
                        Titel = Resources.Resources.AOResource.TXT_KTG_Anzeigen;
                        break;
                    case (int)AMAMOEnumVersicherungsArt.BVG:
                        Titel = Resources.Resources.AOResource.TXT_BVG_Anzeigen;
                        break;
                    default:
                        Titel = string.Empty;
                        break;
                }

            }
            else
            {
                switch ((int)pVersicherungsArt)
                {
                    case (int)AMAMOEnumVersicherungsArt.AHV_ALV:
                        Titel = Resources.Resources.AOResource.TXT_AHV_ALV_Aendern;
                        break;
                    case (int)AMAMOEnumVersicherungsArt.FAK:
                        Titel = Resources.Resources.AOResource.TXT_FAK_Aendern;
                        break;
                    case (int)AMAMOEnumVersicherungsArt.UVG:
                        Titel = Resources.Resources.AOResource.TXT_UVG_Aendern;
                        break;
                    case (int)AMAMOEnumVersicherungsArt.UVGZ:
                        Titel = Resources.Resources.AOResource.TXT_UVGZ_Aendern;
                        break;
                    case (int)AMAMOEnumVersicherungsArt.KTG:
                        Titel = Resources.Resources.AOResource.TXT_KTG_Aendern;
                        break;
                    case (int)AMAMOEnumVersicherungsArt.BVG:
                        Titel = Resources.Resources.AOResource.TXT_BVG_Aendern;
                        break;
                    default:
                        Titel = string.Empty;
                        break;
                }
            }

        }
    }

    /// <summary>
    /// Copies the current start values into a fresh inner view model. Any exception is logged and
    /// null is returned, so callers must accept a null result.
    /// </summary>
    private UCVersicherungDetailViewModel SetVersicherung()
    {
        UCVersicherungDetailViewModel _ViewModel = null;

        try
        {
            _ViewModel = new UCVersicherungDetailViewModel();
            _ViewModel.StartOwnerWindow = StartOwnerWindow;
            _ViewModel.StartVersicherung = StartVersicherung;
            _ViewModel.StartVersicherungsArt = StartVersicherungsArt;

        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }

        return _ViewModel;
    }

    /// <summary>
    /// Takes a percentage, as sent in opacity messages and passed from OnClose, and stores the
    /// converted factor in Opacity.
    /// </summary>
    private void SetOpacity(int pOpacityInProzent)
    {
        Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
    }

    public void AOCleanup()
    {
        // Passes cleanup to the hosted control only when it implements IAOCleanup. Other content
        // is left as it is.
        if (AktuellerContent is IAOCleanup)
        {
            (AktuellerContent as IAOCleanup).AOCleanup();
        }

        // Removes the opacity handler registered in OnLoaded, then clears every registration held
        // through the recipient's messenger before deactivating.
        WeakReferenceMessenger.Default.Unregister<OnSetOpacityWIVersicherungDetailViewModelMessage>(this);
        this.Messenger.UnregisterAll(this);
        this.OnDeactivated();
    }

}
