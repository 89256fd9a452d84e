/*
 * Hosts a step-by-step wizard whose pages and commands belong to its view model. The Weiter and
 * Zurueck buttons run the view model's command with a cancellable argument, then move one page.
 * Beenden passes completion to the view model, which closes the window through a message.
 * AOCleanup releases the view model and the subscriptions and saves no window size.
 */
using GalneLor.Global;
using GalneLor.Utilities;
using AOMessage = GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Dialogs;
using System.ComponentModel;
using System.Windows;

namespace GalneLor.Lohn
{
    public partial class WIMitarbeiterQSTErstellenView : DXWindow, IAOCleanup
    {
        public WIMitarbeiterQSTErstellenView()
        {
            WeakReferenceMessenger.Default.Register<AOMessage.CloseWIMitarbeiterQSTErstellenViewMessage>(this, (r, m) =>
            {
                CloseExecute(m.Action);
            });

            InitializeComponent();
        }

        private void CloseExecute(AOMessage.MessageEnumCloseAction pAction)
        {
            Close();
        }

        private void ButtonHelpMedianlohn_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Null when DataContext is missing or of another type, and then every button handler below
        /// throws.
        /// </summary>
        private WIMitarbeiterQSTErstellenViewModel Wizard => DataContext as WIMitarbeiterQSTErstellenViewModel;

        /// <summary>
        /// Next and back ask the view model first; unless it cancels, the neighbouring page follows.
        /// </summary>
        private void Blaettern(int pSchritt, CommunityToolkit.Mvvm.Input.RelayCommand<CancelEventArgs> pCommand)
        {
            CancelEventArgs lArgs = new CancelEventArgs();
            pCommand.Execute(lArgs);
            // The index is taken after the command has run, so a page change the command makes
            // itself becomes the starting point. Example with three pages: on index 2, a step of 1
            // gives 3, which is not below Count, so the page stays. If SelectedItem is not in the
            // list, IndexOf gives -1, and Weiter moves to index 0.
            int lIndex = Wizard.ListeWizardSeiten.IndexOf(Wizard.SelectedItem) + pSchritt;
            if (!lArgs.Cancel && lIndex >= 0 && lIndex < Wizard.ListeWizardSeiten.Count)
                Wizard.SelectedItem = Wizard.ListeWizardSeiten[lIndex];
        }

        /// <summary>
        /// Weiter steps forward by one page through WeiterCommand.
        /// </summary>
        private void ButtonWeiter_Click(object sender, RoutedEventArgs e) => Blaettern(1, Wizard.WeiterCommand);

        /// <summary>
        /// Zurueck steps back by one page through ZurueckCommand; on the first page the index
        /// becomes -1 and nothing moves.
        /// </summary>
        private void ButtonZurueck_Click(object sender, RoutedEventArgs e) => Blaettern(-1, Wizard.ZurueckCommand);

        /// <summary>
        /// Finishing writes the record; the view model closes the window by message.
        /// </summary>
        private void ButtonBeenden_Click(object sender, RoutedEventArgs e) => Wizard.BeendenCommand.Execute(new CancelEventArgs());

        public void AOCleanup()
        {
            // Only runs while DataContext is set; clearing it last makes a second call do nothing.
            // The cast throws if DataContext does not implement IAOCleanup.
            if (DataContext != null)
            {
                ((IAOCleanup)DataContext).AOCleanup();

                WeakReferenceMessenger.Default.Unregister<AOMessage.CloseWIMitarbeiterQSTErstellenViewMessage>(this);
                WeakReferenceMessenger.Default.UnregisterAll(this);
                DataContext = null;
            }
        }
    }
}
