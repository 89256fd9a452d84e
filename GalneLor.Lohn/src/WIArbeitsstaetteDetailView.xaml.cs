using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;

namespace GalneLor.Lohn;

/// <summary>
/// Dialog window of one place of work; its panel carries the editor as DataContext and closes it
/// with CloseWIArbeitsstaetteDetailViewMessage.
/// </summary>
public partial class WIArbeitsstaetteDetailView : DXWindow, IAOCleanup
{
    public WIArbeitsstaetteDetailView()
    {
        InitializeComponent();
        WeakReferenceMessenger.Default.Register<CloseWIArbeitsstaetteDetailViewMessage>(this, (r, m) => Close());
    }

    public void AOCleanup()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
        ucArbeitsstaetteDetail.AOCleanup();
    }
}
