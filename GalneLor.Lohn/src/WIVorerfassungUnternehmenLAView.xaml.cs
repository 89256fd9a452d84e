using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;

namespace GalneLor.Lohn;

/// <summary>
/// Dialog window of the company-level pre-entry wage types (UCVorerfassungUnternehmenLAView); its view model hosts the panel. Closes when the panel sends
/// CloseWIVorerfassungUnternehmenLAView.
/// </summary>
public partial class WIVorerfassungUnternehmenLAView : DXWindow, IAOCleanup
{
    public WIVorerfassungUnternehmenLAView()
    {
        InitializeComponent();
        WeakReferenceMessenger.Default.Register<CloseWIVorerfassungUnternehmenLAView>(this, (r, m) => Close());
    }

    public void AOCleanup()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
        (DataContext as IAOCleanup)?.AOCleanup();
        DataContext = null;
    }
}
