using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using System.ComponentModel;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Payslip print/mail wizard (UCLohnverarbeitungViewModel, MailDruck): shows the page in
    /// SelectedItem and moves through ListeWizardSeiten. Next, back and finish first ask the view
    /// model (which may cancel the move or pick another page); the window closes on
    /// CloseWILohnabrechungDruckMailViewMessage.
    /// </summary>
    public partial class WILohnabrechungDruckMailView : DXWindow, IAOCleanup
    {
        public WILohnabrechungDruckMailView()
        {
            WeakReferenceMessenger.Default.Register<CloseWILohnabrechungDruckMailViewMessage>(this, (r, m) => Close());
            InitializeComponent();
            // The view model builds its pages on Loaded (LoadedCommand, attached first); the wizard
            // then opens on the first page.
            Loaded += (s, e) =>
            {
                if (ViewModel != null && ViewModel.SelectedItem == null && ViewModel.ListeWizardSeiten?.Count > 0)
                    ViewModel.SelectedItem = ViewModel.ListeWizardSeiten[0];
            };
        }

        private WILohnabrechungDruckMailViewModel ViewModel => DataContext as WILohnabrechungDruckMailViewModel;

        private void Blaettern(int pRichtung)
        {
            WILohnabrechungDruckMailViewModel lViewModel = ViewModel;
            if (lViewModel == null || lViewModel.ListeWizardSeiten == null)
                return;
            int lIndex = lViewModel.ListeWizardSeiten.IndexOf(lViewModel.SelectedItem) + pRichtung;
            if (lIndex >= 0 && lIndex < lViewModel.ListeWizardSeiten.Count)
                lViewModel.SelectedItem = lViewModel.ListeWizardSeiten[lIndex];
        }

        private void ButtonWeiter_Click(object sender, RoutedEventArgs e)
        {
            CancelEventArgs lArgs = new CancelEventArgs();
            ViewModel?.WeiterCommand.Execute(lArgs);
            if (!lArgs.Cancel)
                Blaettern(1);
        }

        private void ButtonZurueck_Click(object sender, RoutedEventArgs e)
        {
            CancelEventArgs lArgs = new CancelEventArgs();
            ViewModel?.ZurueckCommand.Execute(lArgs);
            if (!lArgs.Cancel)
                Blaettern(-1);
        }

        private void ButtonBeenden_Click(object sender, RoutedEventArgs e)
        {
            ViewModel?.BeendenCommand.Execute(new CancelEventArgs());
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
