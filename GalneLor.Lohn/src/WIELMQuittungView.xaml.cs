using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using GalneLor.Utilities.AOMessage;
using System.ComponentModel;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Window of WIELMQuittungViewModel (the receipt of a tax office): its Loaded and Closing go to the view model's
    /// LoadedCommand and CloseCommand, and the view model closes it with CloseWIELMQuittungViewMessage.
    /// </summary>
    public partial class WIELMQuittungView : DXWindow
    {
        public WIELMQuittungView()
        {
            WeakReferenceMessenger.Default.Register<CloseWIELMQuittungViewMessage>(this, (r, m) => Close());
            WeakReferenceMessenger.Default.Register<SetFocusEelementWIELMQuittungViewMessage>(this, (r, m) => buttonSchliessen.Focus());
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            (DataContext as WIELMQuittungViewModel)?.LoadedCommand.Execute(null);
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            (DataContext as WIELMQuittungViewModel)?.CloseCommand?.Execute(e);
            if (!e.Cancel)
            {
                WeakReferenceMessenger.Default.UnregisterAll(this);
            }
        }
    }
}
