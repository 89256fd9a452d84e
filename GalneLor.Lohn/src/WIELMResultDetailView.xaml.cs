using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using GalneLor.Utilities.AOMessage;
using System.ComponentModel;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Window of WIELMResultDetailViewModel: its Loaded and Closing go to the view model's LoadedCommand and
    /// CloseCommand, and the view model closes it with CloseWIELMResultDetailViewMessage.
    /// </summary>
    public partial class WIELMResultDetailView : DXWindow
    {
        public WIELMResultDetailView()
        {
            WeakReferenceMessenger.Default.Register<CloseWIELMResultDetailViewMessage>(this, (r, m) => Close());
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            (DataContext as WIELMResultDetailViewModel)?.LoadedCommand.Execute(null);
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            (DataContext as WIELMResultDetailViewModel)?.CloseCommand?.Execute(e);
            if (!e.Cancel)
            {
                WeakReferenceMessenger.Default.UnregisterAll(this);
            }
        }
    }
}
