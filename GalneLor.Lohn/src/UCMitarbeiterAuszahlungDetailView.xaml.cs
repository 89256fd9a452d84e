/*
 * Code-behind for a user control that reacts to a focus message from the default
 * WeakReferenceMessenger, restyles its help flyout when a help button is clicked, and releases its
 * view model and message registrations in AOCleanup.
 */
using System.Windows;
using System.Windows.Controls;

using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;

using CommunityToolkit.Mvvm.Messaging;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Interaction logic for UCMitarbeiterAuszahlungDetailView.xaml
    /// </summary>
    public partial class UCMitarbeiterAuszahlungDetailView : UserControl, IAOCleanup
    {
        public UCMitarbeiterAuszahlungDetailView()
        {
            // Registriere das ViewModel als Empfänger der Meldung.           
            WeakReferenceMessenger.Default.Register<SetFocusEelementUCMitarbeiterAuszahlungDetailViewModelMessage>(this, (r, m) =>
            {
                // Lese das übergebene Control in eine Variable.
                SetFocusOnElement(m.ControlName);
            });

            InitializeComponent();
        }

        #region Private Methoden

        private void SetFocusOnElement(string pAction)
        {
        }

        #endregion


        #region Public Methoden
        /// <summary>
        /// A second call finds DataContext null and does nothing; a DataContext that is not
        /// IAOCleanup makes the cast throw before anything is unregistered.
        /// </summary>
        public void AOCleanup()
        {
            // Handle nur, wenn es noch da ist.
            if (this.DataContext != null)
            {
                // UC und DataContext freigeben.
                ((IAOCleanup)this.DataContext).AOCleanup();
                WeakReferenceMessenger.Default.Unregister<SetFocusEelementUCMitarbeiterAuszahlungDetailViewModelMessage>(this);
                WeakReferenceMessenger.Default.UnregisterAll(this);
                this.DataContext = null;
            }
        }
        #endregion

        #region Steuerelement Steuerung Events

        private void ButtonHelpAuszahlungsTypTypAktiv_Click(object sender, RoutedEventArgs e)
        {
            // The as cast leaves Style null if the resource is not a Style.
            flyoutControlHilfe.Style = this.Resources["AMOHelpFlyoutControlOnElementRightStyle"] as System.Windows.Style;           
        }

        #endregion

    }
}
