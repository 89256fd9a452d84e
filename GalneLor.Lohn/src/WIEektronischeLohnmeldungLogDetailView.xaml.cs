using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using GalneLor.Utilities.AOMessage;
using System.ComponentModel;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Window of WIEektronischeLohnmeldungLogDetailViewModel: its Loaded and Closing go to the view model's LoadedCommand and
    /// CloseCommand, and the view model closes it with CloseWIElektronischeLohnmeldungLogDetailMessage.
    /// </summary>
    public partial class WIEektronischeLohnmeldungLogDetailView : DXWindow
    {
        public WIEektronischeLohnmeldungLogDetailView()
        {
            WeakReferenceMessenger.Default.Register<CloseWIElektronischeLohnmeldungLogDetailMessage>(this, (r, m) => Close());
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            (DataContext as WIEektronischeLohnmeldungLogDetailViewModel)?.LoadedCommand.Execute(null);
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            (DataContext as WIEektronischeLohnmeldungLogDetailViewModel)?.CloseCommand?.Execute(e);
            if (!e.Cancel)
            {
                WeakReferenceMessenger.Default.UnregisterAll(this);
            }
        }
    }
}
