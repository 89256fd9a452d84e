/*
 * Builds the UCVorerfassungUnternehmenLAView panel when the window loads and passes
 * StartOwnerWindow down to the panel's own view model. On close it asks the user before unsaved
 * panel changes are discarded. Until LoadedCommand has run, AktuellerContent is null, so closing
 * is never cancelled.
 */
using GalneLor.Global;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn;

/// <summary>
/// Window-level view model of the dialog with the company-level pre-entry wage types: hosts
/// UCVorerfassungUnternehmenLAView and asks before unsaved changes are lost on close.
/// </summary>
public class WIVorerfassungUnternehmenLAViewModel : ObservableRecipient, IAOCleanup
{
    public WIVorerfassungUnternehmenLAViewModel()
    {
        LoadedCommand = new RelayCommand(OnLoaded);
        CloseCommand = new RelayCommand<CancelEventArgs>(OnClose);
    }

    public RelayCommand LoadedCommand { get; }
    public RelayCommand<CancelEventArgs> CloseCommand { get; }

    public Window StartOwnerWindow { get; set; }

    private UserControl _aktuellerContent;
    public UserControl AktuellerContent { get => _aktuellerContent; set => SetProperty(ref _aktuellerContent, value); }

    private string _titel = string.Empty;
    public string Titel { get => _titel; set => SetProperty(ref _titel, value); }

    private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
    public string FontFamily { get => _fontFamily; set => SetProperty(ref _fontFamily, value); }

    private double _zoomValue = 1d;
    public double ZoomValue { get => _zoomValue; set => SetProperty(ref _zoomValue, value); }

    private double _opacity = 1d;
    public double Opacity { get => _opacity; set => SetProperty(ref _opacity, value); }

    private void OnLoaded()
    {
        FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        ZoomValue = AALGlobal.GLAktuellerZoomValue;
        // Each load creates a new panel view model. OnClose later reads MDataChanged back through
        // the panel's DataContext.
        UCVorerfassungUnternehmenLAViewModel vm = new UCVorerfassungUnternehmenLAViewModel { StartOwnerWindow = StartOwnerWindow };
        AktuellerContent = new UCVorerfassungUnternehmenLAView { DataContext = vm };
        Titel = Resources.Resources.AOResource.BUT_Unternehmens_Vorerfassungslohnart;
    }

    private void OnClose(CancelEventArgs e)
    {
        // Cancel is reset first, so only a No answer keeps the window open. Any other answer, or
        // having no unsaved changes, lets it close.
        e.Cancel = false;
        if (AktuellerContent?.DataContext is UCVorerfassungUnternehmenLAViewModel { MDataChanged: true })
        {
            // The window is dimmed to the configured opacity while the message box is open and
            // reset to 1 afterwards.
            Opacity = AALGlobal.OpacityConvertPercentToDouble(AALGlobal.GLAktuellerOpacityValue);
            if (AALGlobal.MsgBoxDatenNichtGespeichertWeiterfahren() == MessageBoxResult.No)
                e.Cancel = true;
            Opacity = 1d;
        }
    }

    public void AOCleanup()
    {
        (AktuellerContent as IAOCleanup)?.AOCleanup();
        // The panel control itself, not its view model, receives cleanup above; this view model
        // then leaves its messenger and runs its deactivation hook.
        Messenger.UnregisterAll(this);
        OnDeactivated();
    }
}
