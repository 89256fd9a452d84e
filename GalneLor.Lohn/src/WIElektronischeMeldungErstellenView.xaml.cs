/*
 * Runs the wizard page by page. OnLoaded selects the first page when the view model has none. Each
 * button makes a fresh CancelEventArgs and passes it to the view model's command. Unless the
 * command cancels it, Schritt moves one page forward or back, or Beenden closes the window.
 * Closing goes through CloseCommand, which can still stop it.
 */
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using System.ComponentModel;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Wizard window of the ELM declaration. The view model decides each step through the
    /// CancelEventArgs of its Weiter, Zurueck and Beenden commands; when it leaves e.Cancel false,
    /// this view does the default step to the neighbouring page of ListeWizardSeiten.
    /// </summary>
    public partial class WIElektronischeMeldungErstellenView : DXWindow, IAOCleanup
    {
        public WIElektronischeMeldungErstellenView()
        {
            WeakReferenceMessenger.Default.Register<CloseWIElektronischeMeldungErstellenViewMessage>(this, (r, m) => Close());
            InitializeComponent();
        }

        private WIElektronischeMeldungErstellenViewModel ViewModel => DataContext as WIElektronischeMeldungErstellenViewModel;

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ViewModel?.LoadedCommand.Execute(null);
            // Runs after LoadedCommand, so a page chosen by the view model during loading is kept.
            if (ViewModel != null && ViewModel.SelectedItem == null && ViewModel.ListeWizardSeiten?.Count > 0)
            {
                ViewModel.SelectedItem = ViewModel.ListeWizardSeiten[0];
            }
        }

        private void Schritt(int pRichtung)
        {
            // IndexOf gives -1 for a page not in the list: Weiter then lands on page 0, and
            // Zurueck gives -2 and stays put.
            int lIndex = ViewModel.ListeWizardSeiten.IndexOf(ViewModel.SelectedItem) + pRichtung;
            // Out-of-range steps are ignored. With 3 pages, Weiter on page index 2 gives 3, and
            // the page stays.
            if (lIndex >= 0 && lIndex < ViewModel.ListeWizardSeiten.Count)
            {
                ViewModel.SelectedItem = ViewModel.ListeWizardSeiten[lIndex];
            }
        }

        private void OnWeiter(object sender, RoutedEventArgs e)
        {
            CancelEventArgs lArgs = new CancelEventArgs();
            ViewModel?.WeiterCommand.Execute(lArgs);
            if (ViewModel != null && !lArgs.Cancel) Schritt(1);
        }

        private void OnZurueck(object sender, RoutedEventArgs e)
        {
            CancelEventArgs lArgs = new CancelEventArgs();
            ViewModel?.ZurueckCommand.Execute(lArgs);
            if (ViewModel != null && !lArgs.Cancel) Schritt(-1);
        }

        private void OnBeenden(object sender, RoutedEventArgs e)
        {
            CancelEventArgs lArgs = new CancelEventArgs();
            ViewModel?.BeendenCommand.Execute(lArgs);
            // Closes even without a view model. Close raises OnClosing, where CloseCommand can
            // still cancel.
            if (!lArgs.Cancel) Close();
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            // The window's own event args are passed on, so setting Cancel in the view model keeps
            // the window open.
            ViewModel?.CloseCommand.Execute(e);
        }

        public void AOCleanup()
        {
            WeakReferenceMessenger.Default.UnregisterAll(this);
            ViewModel?.AOCleanup();
        }
    }
}
