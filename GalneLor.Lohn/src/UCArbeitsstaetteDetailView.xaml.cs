using GalneLor.Utilities;
using System.Windows.Controls;

namespace GalneLor.Lohn;

/// <summary>
/// Form of one place of work of the company (UCArbeitsstaetteDetailViewModel).
/// </summary>
public partial class UCArbeitsstaetteDetailView : UserControl, IAOCleanup
{
    public UCArbeitsstaetteDetailView()
    {
        InitializeComponent();
    }

    public void AOCleanup()
    {
        (DataContext as IAOCleanup)?.AOCleanup();
        DataContext = null;
    }
}
