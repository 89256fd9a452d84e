using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;

namespace GalneLor.Lohn;

/// <summary>
/// Dialog window of the insurance editor (UCVersicherungDetailView); its view model hosts the panel. Closes when the panel sends
/// CloseWIVersicherungDetailViewMessage.
/// </summary>
public partial class WIVersicherungDetailView : DXWindow, IAOCleanup
{
    public WIVersicherungDetailView()
    {
        InitializeComponent();
        WeakReferenceMessenger.Default.Register<CloseWIVersicherungDetailViewMessage>(this, (r, m) => Close());
    }

    public void AOCleanup()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
        (DataContext as IAOCleanup)?.AOCleanup();
        DataContext = null;
    }
}
