using GalneLor.Utilities;
using System.Windows.Controls;

namespace GalneLor.Lohn;

/// <summary>
/// Editor of one advance of an employee (UCMitarbeiterVorschussDetailViewModel).
/// </summary>
public partial class UCMitarbeiterVorschussDetailView : UserControl, IAOCleanup
{
    public UCMitarbeiterVorschussDetailView()
    {
        InitializeComponent();
    }

    public void AOCleanup()
    {
        (DataContext as IAOCleanup)?.AOCleanup();
        DataContext = null;
    }
}
