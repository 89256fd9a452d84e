using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;

namespace GalneLor.Lohn;

/// <summary>
/// Dialog window of the editor of one account of a finance institution (UCFinanzInstitutKontoDetailView); its view model hosts the panel. Closes when the panel sends
/// CloseWIFinanzInstitutDetailViewMessage.
/// </summary>
public partial class WIFinanzInstitutDetailView : DXWindow, IAOCleanup
{
    public WIFinanzInstitutDetailView()
    {
        InitializeComponent();
        WeakReferenceMessenger.Default.Register<CloseWIFinanzInstitutDetailViewMessage>(this, (r, m) => Close());
    }

    public void AOCleanup()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
        (DataContext as IAOCleanup)?.AOCleanup();
        DataContext = null;
    }
}
