using GalneLor.Utilities;
using System.Windows.Controls;

namespace GalneLor.Lohn;

/// <summary>
/// Validation switches of the code tables (UCValidierungsverwaltungViewModel): each check of the
/// payroll validation can be switched off for this client.
/// </summary>
public partial class UCValidierungsverwaltungView : UserControl, IAOCleanup
{
    public UCValidierungsverwaltungView()
    {
        InitializeComponent();
    }

    public void AOCleanup()
    {
        (DataContext as IAOCleanup)?.AOCleanup();
        DataContext = null;
    }
}
