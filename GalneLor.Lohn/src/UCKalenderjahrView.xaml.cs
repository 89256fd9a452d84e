using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows.Controls;

namespace GalneLor.Lohn;

/// <summary>
/// Calendar years of the client with the payroll periods of the selected year
/// (UCKalenderjahrViewModel). Moves the grid's row cursor when the view model asks for it.
/// </summary>
public partial class UCKalenderjahrView : UserControl, IAOCleanup
{
    public UCKalenderjahrView()
    {
        InitializeComponent();
        WeakReferenceMessenger.Default.Register<SetFocusedRowKalenderjahrKalenderjahrViewMessage>(this, (r, m) => tableViewKalenderjahr.FocusedRowHandle = m.Index);
        WeakReferenceMessenger.Default.Register<SetFocusedOnGridRowKalenderjahrKalenderjahrViewMessage>(this, (r, m) => gridControlKalenderjahr.Focus());
    }

    public void AOCleanup()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
        (DataContext as IAOCleanup)?.AOCleanup();
        DataContext = null;
    }
}
