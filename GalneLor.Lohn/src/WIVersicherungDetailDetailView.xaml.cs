using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;

namespace GalneLor.Lohn;

/// <summary>
/// Dialog window of the editor of one UVG, UVGZ, KTG or BVG solution (UCVersicherungDetailDetailView); its view model hosts the panel. Closes when the panel sends
/// CloseWIVersicherungDetailDetailViewMessage.
/// </summary>
public partial class WIVersicherungDetailDetailView : DXWindow, IAOCleanup
{
    public WIVersicherungDetailDetailView()
    {
        InitializeComponent();
        WeakReferenceMessenger.Default.Register<CloseWIVersicherungDetailDetailViewMessage>(this, (r, m) => Close());
    }

    public void AOCleanup()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
        (DataContext as IAOCleanup)?.AOCleanup();
        DataContext = null;
    }
}
