/*
 * Code-behind for a WPF detail view that moves keyboard focus to a named field when asked by
 * message, and switches the help flyout's style when help buttons are clicked. The constructor
 * subscribes to the focus message, and AOCleanup cleans up the data context, drops every messenger
 * registration and detaches the data context.
 */
using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Interaktionslogik für UCLohnartDetailView.xaml
    /// </summary>
    public partial class UCLohnartDetailView : UserControl, IAOCleanup
    {
        public UCLohnartDetailView()
        {
            // The handler passes the message's ControlName to SetFocusOnElement, and the weak
            // registration does not by itself keep this control alive.
            WeakReferenceMessenger.Default.Register<SetFocusEelementUCLohnartDetailViewMessage>(this, (r, m) => { SetFocusOnElement(m.ControlName); });
            InitializeComponent();
        }

        private void SetFocusOnElement(string pAction)
        {
            // Focus lands on buttonAbbruch first, so an unknown name leaves it there;
            // "textLohnartNr", for example, then moves it on to that text box.
            AALGlobal.PutFocusOnControl(buttonAbbruch);

            switch (pAction)
            {
                case "textLohnartNr":
                    AALGlobal.PutFocusOnControl(textLohnartNr);
                    break;

                case "textLohnartBezeichnung":
                    AALGlobal.PutFocusOnControl(textLohnartBezeichnung);
                    break;

                default:
                    break;
            }
        }

        public void AOCleanup()
        {
            // A null DataContext skips the whole cleanup, so a second call does nothing.
            if (DataContext != null)
            {
                (DataContext as IAOCleanup)!.AOCleanup();

                WeakReferenceMessenger.Default.Unregister<SetFocusEelementUCLohnartDetailViewMessage>(this);
                // This also drops any other messenger registrations held by this control.
                WeakReferenceMessenger.Default.UnregisterAll(this);
                DataContext = null;
            }
        }

        private void ButtonHelpFibuKontoAufwand_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // All four help buttons set the same right-side flyout style.
            flyoutControlHilfe.Style = Resources["AMOHelpFlyoutControlOnElementRightStyle"] as System.Windows.Style;
        }

        private void buttonHelpVorerfassung_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            flyoutControlHilfe.Style = Resources["AMOHelpFlyoutControlOnElementRightStyle"] as System.Windows.Style;
        }

        private void buttonHelpSatzbestimmung_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            flyoutControlHilfe.Style = Resources["AMOHelpFlyoutControlOnElementRightStyle"] as System.Windows.Style;
        }

        private void buttonHelpArbeitstageCH_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            flyoutControlHilfe.Style = Resources["AMOHelpFlyoutControlOnElementRightStyle"] as System.Windows.Style;
        }
    }
}
