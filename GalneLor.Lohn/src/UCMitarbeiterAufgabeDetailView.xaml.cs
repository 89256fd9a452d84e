using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn;

/// <summary>
/// Editor of one task of an employee (UCMitarbeiterAufgabeDetailViewModel); puts the focus on the
/// field the view model names.
/// </summary>
public partial class UCMitarbeiterAufgabeDetailView : UserControl, IAOCleanup
{
    public UCMitarbeiterAufgabeDetailView()
    {
        InitializeComponent();
        WeakReferenceMessenger.Default.Register<SetFocusElementUCMitarbeiterAufgabeDetailViewModelMessage>(this, (r, m) => (FindName(m.ControlName) as UIElement)?.Focus());
    }

    public void AOCleanup()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
        (DataContext as IAOCleanup)?.AOCleanup();
        DataContext = null;
    }
}
