/*
 * Code-behind for a wizard window that imports accounts; its buttons step through the view model's
 * ListeWizardSeiten pages. Each of the four handlers runs a view model command with a
 * CancelEventArgs, and the window moves to another page or closes only when the command leaves
 * Cancel unset. The window also closes when a CloseWIKontenImportierenMessage arrives. AOCleanup
 * passes cleanup on to the view model and then detaches it.
 */
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using System.ComponentModel;
using System.Windows;

namespace GalneLor.Fibu 
{
    /// <summary>
    /// Interaction logic for WIKontenImportierenView.xaml
    /// </summary>
    public partial class WIKontenImportierenView : DXWindow, IAOCleanup
    {
        public WIKontenImportierenView()
        {
            // The message's Action is passed along, but CloseExecute closes the window for any
            // value.
            WeakReferenceMessenger.Default.Register<CloseWIKontenImportierenMessage>(this, (r, m) => { CloseExecute(m.Action); });

            InitializeComponent();
        }

        //--------------
        //Relay-Methode
        //--------------
        private void CloseExecute(MessageEnumCloseAction pAction)
        {
            Close();
        }

        //--------------
        //Wizard buttons: each calls its command; unless the view model chose the page itself
        //(cancelled the step), the next or previous page follows.
        //--------------
        private WIKontenImportierenViewModel ViewModel => DataContext as WIKontenImportierenViewModel;

        private void OnWeiter(object sender, RoutedEventArgs e) => Schritt(ViewModel?.WeiterCommand, 1);

        private void OnZurueck(object sender, RoutedEventArgs e) => Schritt(ViewModel?.ZurueckCommand, -1);

        /// <summary>
        /// The target index is computed after the command has run, relative to whatever
        /// SelectedItem is then. For example, on page 2 of 4, Weiter moves to 3, while on the last
        /// page the index is 4 and the selection stays. If SelectedItem is not in the list, IndexOf
        /// gives -1, so Weiter goes to page 0 and Zurueck does nothing.
        /// </summary>
        private void Schritt(CommunityToolkit.Mvvm.Input.RelayCommand<CancelEventArgs> pCommand, int pRichtung)
        {
            if (ViewModel == null || ViewModel.ListeWizardSeiten == null)
                return;
            CancelEventArgs args = new CancelEventArgs();
            pCommand.Execute(args);
            int index = ViewModel.ListeWizardSeiten.IndexOf(ViewModel.SelectedItem) + pRichtung;
            if (!args.Cancel && index >= 0 && index < ViewModel.ListeWizardSeiten.Count)
                ViewModel.SelectedItem = ViewModel.ListeWizardSeiten[index];
        }

        private void OnBeenden(object sender, RoutedEventArgs e)
        {
            CancelEventArgs args = new CancelEventArgs();
            ViewModel?.BeendenCommand.Execute(args);
            if (!args.Cancel)
                Close();
        }

        /// <summary>
        /// Only notifies the view model; the window is not closed here.
        /// </summary>
        private void OnAbbruch(object sender, RoutedEventArgs e)
        {
            ViewModel?.CancelCommand.Execute(new CancelEventArgs());
        }

        #region IAOCleanup
        public void AOCleanup()
        {
            // DataContext must implement IAOCleanup, or the cast throws. Setting DataContext to
            // null at the end means a second call does nothing.
            if (DataContext != null)
            {
                ((IAOCleanup)DataContext).AOCleanup();

                WeakReferenceMessenger.Default.Unregister<CloseWIKontenImportierenMessage>(this);
                WeakReferenceMessenger.Default.UnregisterAll(this);

                DataContext = null;
            }
        }
        #endregion IAOCleanup
    }
}
