using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using GalneLor.Utilities.AOMessage;
using System.ComponentModel;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Window of WIELMFreigabeTechDetailViewModel: its Loaded and Closing go to the view model's LoadedCommand and
    /// CloseCommand, and the view model closes it with CloseWIELMFreigabeTechDetailViewMessage.
    /// </summary>
    public partial class WIELMFreigabeTechDetailView : DXWindow
    {
        public WIELMFreigabeTechDetailView()
        {
            WeakReferenceMessenger.Default.Register<CloseWIELMFreigabeTechDetailViewMessage>(this, (r, m) => Close());
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            (DataContext as WIELMFreigabeTechDetailViewModel)?.LoadedCommand.Execute(null);
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            (DataContext as WIELMFreigabeTechDetailViewModel)?.CloseCommand?.Execute(e);
            if (!e.Cancel)
            {
                WeakReferenceMessenger.Default.UnregisterAll(this);
            }
        }
    }
}
