/*
 * Code-behind for a detail user control that moves keyboard focus when a focus message arrives on
 * the default WeakReferenceMessenger, and switches its help flyout to a right-side style from
 * either help button. It releases its view model and message registrations in AOCleanup, which is
 * the teardown that matches the registration made in the constructor.
 */
using System.Windows;
using System.Windows.Controls;

using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;

using CommunityToolkit.Mvvm.Messaging;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Interaktionslogik für UCMitarbeiterEinAustrittDetailView.xaml
    /// </summary>
    public partial class UCMitarbeiterEinAustrittDetailView : UserControl, IAOCleanup
    {
        public UCMitarbeiterEinAustrittDetailView()
        {
            // Registriere das ViewModel als Empfänger der Meldung.           
            WeakReferenceMessenger.Default.Register<SetFocusEelementUCMitarbeiterEinAustrittDetailViewModelMessage>(this, (r, m) =>
            {
                // Lese das übergebene Control in eine Variable.
                SetFocusOnElement(m.ControlName);
            });

            InitializeComponent();
        }

        #region Private Methoden

        private void SetFocusOnElement(string pAction)
        {
            // Focus goes to buttonAbbruch first and then always ends on dateEditEintrittsdatum,
            // because the named case and the default case both target that field; any other
            // control name falls back to it.
            AALGlobal.PutFocusOnControl(buttonAbbruch);
            switch (pAction)
            {
                case "dateEditEintrittsdatum":
                    {
                        AALGlobal.PutFocusOnControl(dateEditEintrittsdatum);
                        break;
                    }
                default:
                    {
                        AALGlobal.PutFocusOnControl(dateEditEintrittsdatum);
                        break;
                    }
            }
        }

        #endregion


        #region Public Methoden
        /// <summary>
        /// Runs only while DataContext is set, so with a null DataContext the message registrations
        /// stay in place; clearing DataContext last makes repeat calls no-ops.
        /// </summary>
        public void AOCleanup()
        {
            // Handle nur, wenn es noch da ist.
            if (this.DataContext != null)
            {
                // UC und DataContext freigeben.
                ((IAOCleanup)this.DataContext).AOCleanup();
                WeakReferenceMessenger.Default.Unregister<SetFocusEelementUCMitarbeiterEinAustrittDetailViewModelMessage>(this);
                WeakReferenceMessenger.Default.UnregisterAll(this);
                this.DataContext = null;

            }
            
        }
        #endregion

        #region Steuerelement Steuerung Events

        private void ButtonHelpEintrittsdatum_Click(object sender, RoutedEventArgs e)
        {
            // Both help buttons apply the same resource; a missing or non-Style entry leaves the
            // flyout with a null Style.
            flyoutControlHilfe.Style = this.Resources["AMOHelpFlyoutControlOnElementRightStyle"] as System.Windows.Style;           
        }

        private void ButtonHelpAustrittsdatum_Click(object sender, RoutedEventArgs e)
        {
            flyoutControlHilfe.Style = this.Resources["AMOHelpFlyoutControlOnElementRightStyle"] as System.Windows.Style;
        }

        #endregion

     
    }
}
