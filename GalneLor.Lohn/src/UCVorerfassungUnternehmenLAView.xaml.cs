using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows.Controls;

namespace GalneLor.Lohn;

/// <summary>
/// Company-level pre-entry wage types (UCVorerfassungUnternehmenLAViewModel): the wage types to
/// choose from on the left, the company's wage types with quantity and rate on the right.
/// </summary>
public partial class UCVorerfassungUnternehmenLAView : UserControl, IAOCleanup
{
    public UCVorerfassungUnternehmenLAView()
    {
        InitializeComponent();
        WeakReferenceMessenger.Default.Register<SetActivateLohnartenAuswahlUCVorerfassungUnternehmenLAViewMessage>(this, (r, m) => gridControlLohnart.Focus());
    }

    public void AOCleanup()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
        (DataContext as IAOCleanup)?.AOCleanup();
        DataContext = null;
    }
}
