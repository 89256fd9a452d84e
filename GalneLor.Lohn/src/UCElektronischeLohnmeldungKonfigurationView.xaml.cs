/*
 * Code-behind that passes the view's load and cleanup on to its view model, and does nothing in
 * either case when the DataContext is not a UCElektronischeLohnmeldungKonfigurationViewModel.
 */
using GalneLor.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Module view of UCElektronischeLohnmeldungKonfigurationViewModel; Loaded runs the view model's LoadedCommand.
    /// </summary>
    public partial class UCElektronischeLohnmeldungKonfigurationView : UserControl, IAOCleanup
    {
        public UCElektronischeLohnmeldungKonfigurationView()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            (DataContext as UCElektronischeLohnmeldungKonfigurationViewModel)?.LoadedCommand.Execute(null);
        }

        /// <summary>
        /// Only the view model is cleaned up. The DataContext itself stays set.
        /// </summary>
        public void AOCleanup()
        {
            (DataContext as UCElektronischeLohnmeldungKonfigurationViewModel)?.AOCleanup();
        }
    }
}
