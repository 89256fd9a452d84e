using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using System.ComponentModel;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Wizard window of the Fibu posting of a booking voucher. The pages are the view models in
    /// ListeWizardSeiten, shown one at a time through their data templates. Next and back first ask
    /// the view model, which may pick the page itself (Cancel set); otherwise the neighbouring page
    /// follows. Finishing runs the view model's finish and closes the window; cancelling closes on
    /// CloseWIAOBuchungsbelegErstellenWizardMessage.
    /// </summary>
    public partial class WIAOBuchungsbelegErstellenWizardView : DXWindow, IAOCleanup
    {
        public WIAOBuchungsbelegErstellenWizardView()
        {
            WeakReferenceMessenger.Default.Register<CloseWIAOBuchungsbelegErstellenWizardMessage>(this, (r, m) => Close());
            InitializeComponent();
        }

        private WIAOBuchungsbelegErstellenWizardViewModel Wizard => DataContext as WIAOBuchungsbelegErstellenWizardViewModel;

        private void Blaettern(int pSchritt, CommunityToolkit.Mvvm.Input.RelayCommand<CancelEventArgs> pCommand)
        {
            CancelEventArgs lArgs = new CancelEventArgs();
            pCommand.Execute(lArgs);
            int lIndex = Wizard.ListeWizardSeiten.IndexOf(Wizard.SelectedItem) + pSchritt;
            if (!lArgs.Cancel && lIndex >= 0 && lIndex < Wizard.ListeWizardSeiten.Count)
                Wizard.SelectedItem = Wizard.ListeWizardSeiten[lIndex];
        }

        private void ButtonWeiter_Click(object sender, RoutedEventArgs e) => Blaettern(1, Wizard.WeiterCommand);

        private void ButtonZurueck_Click(object sender, RoutedEventArgs e) => Blaettern(-1, Wizard.ZurueckCommand);

        private void ButtonBeenden_Click(object sender, RoutedEventArgs e)
        {
            Wizard.BeendenCommand.Execute(new CancelEventArgs());
            Close();
        }

        public void AOCleanup()
        {
            if (DataContext == null)
                return;
            ((IAOCleanup)DataContext).AOCleanup();
            WeakReferenceMessenger.Default.UnregisterAll(this);
            DataContext = null;
        }
    }
}
