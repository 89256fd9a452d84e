using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;

namespace GalneLor.Lohn;

/// <summary>
/// Dialog window of the editor of one BVG scale line (UCVersicherungDetailDetailBVGView); its view model hosts the panel. Closes when the panel sends
/// CloseWIVersicherungDetailDetailBVGViewMessage.
/// </summary>
public partial class WIVersicherungDetailDetailBVGView : DXWindow, IAOCleanup
{
    public WIVersicherungDetailDetailBVGView()
    {
        InitializeComponent();
        WeakReferenceMessenger.Default.Register<CloseWIVersicherungDetailDetailBVGViewMessage>(this, (r, m) => Close());
    }

    public void AOCleanup()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
        (DataContext as IAOCleanup)?.AOCleanup();
        DataContext = null;
    }
}
