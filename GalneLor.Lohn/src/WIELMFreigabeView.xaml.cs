using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using GalneLor.Utilities.AOMessage;
using System.ComponentModel;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Window of WIELMFreigabeViewModel: its Loaded and Closing go to the view model's LoadedCommand and
    /// CloseCommand, and the view model closes it with CloseWIELMFreigabeViewMessage.
    /// </summary>
    public partial class WIELMFreigabeView : DXWindow
    {
        public WIELMFreigabeView()
        {
            WeakReferenceMessenger.Default.Register<CloseWIELMFreigabeViewMessage>(this, (r, m) => Close());
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            (DataContext as WIELMFreigabeViewModel)?.LoadedCommand.Execute(null);
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            (DataContext as WIELMFreigabeViewModel)?.CloseCommand?.Execute(e);
            if (!e.Cancel)
            {
                WeakReferenceMessenger.Default.UnregisterAll(this);
            }
        }
    }
}
