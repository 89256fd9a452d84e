using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows.Controls;

namespace GalneLor.Lohn;

/// <summary>
/// List of the third-party accounts of the current calendar year (UCKontenplanDritteViewModel).
/// Moves the grid's row cursor when the view model asks for it.
/// </summary>
public partial class UCKontenplanDritteView : UserControl, IAOCleanup
{
    public UCKontenplanDritteView()
    {
        InitializeComponent();
        WeakReferenceMessenger.Default.Register<SetFocusedRowKontoUCKontenplanDritteViewMessage>(this, (r, m) => tableViewKonto.FocusedRowHandle = m.Index);
        WeakReferenceMessenger.Default.Register<SetFocusedOnGridKontoUCKontenplanDritteViewMessage>(this, (r, m) => gridControlKonto.Focus());
    }

    public void AOCleanup()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
        (DataContext as IAOCleanup)?.AOCleanup();
        DataContext = null;
    }
}
