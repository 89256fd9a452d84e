using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;

namespace GalneLor.Lohn;

/// <summary>
/// Picker of an insurer from the system list (WIAuswahlVersicherungenViewModel). The view model
/// closes it with the same message for both buttons; the dialog result tells them apart by
/// whether an insurer was taken over.
/// </summary>
public partial class WIAuswahlVersicherungen : DXWindow, IAOCleanup
{
    public WIAuswahlVersicherungen()
    {
        InitializeComponent();
        WeakReferenceMessenger.Default.Register<CloseWIAuswahlVersicherungenMessage>(this,
            (r, m) => DialogResult = (DataContext as WIAuswahlVersicherungenViewModel)?.Result != null);
    }

    public void AOCleanup()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
        (DataContext as IAOCleanup)?.AOCleanup();
        DataContext = null;
    }
}
