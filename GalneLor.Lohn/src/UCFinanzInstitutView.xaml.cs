using GalneLor.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn;

/// <summary>
/// Tree of the company's finance institutions with their accounts and contracts
/// (UCFinanzInstitutViewModel); the chosen node becomes the view model's SelectedItem.
/// </summary>
public partial class UCFinanzInstitutView : UserControl, IAOCleanup
{
    public UCFinanzInstitutView()
    {
        InitializeComponent();
    }

    private void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
        if (DataContext is UCFinanzInstitutViewModel vm)
            vm.SelectedItem = e.NewValue;
    }

    public void AOCleanup()
    {
        CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.UnregisterAll(this);
        (DataContext as IAOCleanup)?.AOCleanup();
        DataContext = null;
    }
}
