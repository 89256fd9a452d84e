/*
 * Forwards two lifecycle points of the control to its view model: the Loaded handler and AOCleanup
 * both cast DataContext and do nothing when it is null or of another type.
 */
using GalneLor.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Module view of UCElektronischeLohnmeldungViewModel; Loaded runs the view model's LoadedCommand.
    /// </summary>
    public partial class UCElektronischeLohnmeldungView : UserControl, IAOCleanup
    {
        public UCElektronischeLohnmeldungView()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            (DataContext as UCElektronischeLohnmeldungViewModel)?.LoadedCommand.Execute(null);
        }

        public void AOCleanup()
        {
            (DataContext as UCElektronischeLohnmeldungViewModel)?.AOCleanup();
        }
    }
}
