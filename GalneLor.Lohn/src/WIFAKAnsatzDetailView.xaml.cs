using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;

namespace GalneLor.Lohn;

/// <summary>
/// Dialog window of the editor of one FAK rate (UCFAKAnsatzDetailView); its view model hosts the panel. Closes when the panel sends
/// CloseWIFAKAnsatzDetailViewMessage.
/// </summary>
public partial class WIFAKAnsatzDetailView : DXWindow, IAOCleanup
{
    public WIFAKAnsatzDetailView()
    {
        InitializeComponent();
        WeakReferenceMessenger.Default.Register<CloseWIFAKAnsatzDetailViewMessage>(this, (r, m) => Close());
    }

    public void AOCleanup()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
        (DataContext as IAOCleanup)?.AOCleanup();
        DataContext = null;
    }
}
