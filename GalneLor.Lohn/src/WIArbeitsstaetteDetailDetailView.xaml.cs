using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;

namespace GalneLor.Lohn;

/// <summary>
/// Dialog window of one working time of a place of work (UCArbeitsstaetteDetailDetailViewModel);
/// it closes on CloseWIArbeitsstaetteDetailDetailViewMessage.
/// </summary>
public partial class WIArbeitsstaetteDetailDetailView : DXWindow, IAOCleanup
{
    public WIArbeitsstaetteDetailDetailView()
    {
        InitializeComponent();
        WeakReferenceMessenger.Default.Register<CloseWIArbeitsstaetteDetailDetailViewMessage>(this, (r, m) => Close());
    }

    public void AOCleanup()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
        (DataContext as IAOCleanup)?.AOCleanup();
        DataContext = null;
    }
}
