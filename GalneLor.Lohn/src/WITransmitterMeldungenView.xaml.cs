using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using GalneLor.Utilities.AOMessage;
using System.ComponentModel;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Window of WITransmitterMeldungenViewModel: its Loaded and Closing go to the view model's LoadedCommand and
    /// CloseCommand, and the view model closes it with CloseWITransmitterMeldungenViewMessage.
    /// </summary>
    public partial class WITransmitterMeldungenView : DXWindow
    {
        public WITransmitterMeldungenView()
        {
            WeakReferenceMessenger.Default.Register<CloseWITransmitterMeldungenViewMessage>(this, (r, m) => Close());
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            (DataContext as WITransmitterMeldungenViewModel)?.LoadedCommand.Execute(null);
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            (DataContext as WITransmitterMeldungenViewModel)?.CloseCommand?.Execute(e);
            if (!e.Cancel)
            {
                WeakReferenceMessenger.Default.UnregisterAll(this);
            }
        }
    }
}
