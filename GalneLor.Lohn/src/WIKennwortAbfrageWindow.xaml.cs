using DevExpress.Xpf.Core;
using GalneLor.Utilities;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Password prompt of the ELM configuration: the typed password goes to the view model's
    /// Kennwort; OK closes with DialogResult true only when the view model accepts it.
    /// </summary>
    public partial class WIKennwortAbfrageWindow : DXWindow
    {
        public WIKennwortAbfrageWindow()
        {
            InitializeComponent();
            DataContext = new WIKennwortAbfrageViewModel();
        }

        private WIKennwortAbfrageViewModel ViewModel => DataContext as WIKennwortAbfrageViewModel;

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ViewModel?.LoadedCommand.Execute(null);
            pwdKennwort.Focus();
        }

        private void OnOK(object sender, RoutedEventArgs e)
        {
            if (ViewModel == null) return;
            ViewModel.Kennwort = pwdKennwort.Password;
            // The PasswordBox has no binding, so the check a binding with ValidatesOnDataErrors would
            // run is asked for here; it sets AllPropertiesValid, which OK's CanExecute returns.
            txtFehler.Text = ViewModel[nameof(ViewModel.Kennwort)];
            if (ViewModel.OKCommand.CanExecute(null))
            {
                ViewModel.OKCommand.Execute(null);
                DialogResult = true;
            }
        }

        private void OnAbbruch(object sender, RoutedEventArgs e)
        {
            ViewModel?.AbbruchCommand.Execute(null);
            DialogResult = false;
        }
    }
}
