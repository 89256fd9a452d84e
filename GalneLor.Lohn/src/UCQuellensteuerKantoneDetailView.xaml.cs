/*
 * Code-behind for a detail view: it moves keyboard focus to a control named in a messenger
 * message, hands cleanup on to its view model and sets the help flyout's style when a help button
 * is clicked. Nothing here links the message name to the XAML control names except the string
 * cases in the focus switch.
 */
using GalneLor.Global;
using GalneLor.Utilities;
using AOMessage = GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows.Controls;
using Label = System.Windows.Controls.Label;


namespace GalneLor.Lohn
{
    /// <summary>
    /// Interaction logic for UCQuellensteuerKantoneDetailView.xaml
    /// </summary>
    public partial class UCQuellensteuerKantoneDetailView : UserControl, IAOCleanup
    {
        public UCQuellensteuerKantoneDetailView()
        {
            // The registration is made before InitializeComponent and holds only a weak reference,
            // so it stays until AOCleanup unregisters it.
            WeakReferenceMessenger.Default.Register<UCQuellensteuerKantoneDetailView, AOMessage.SetFocusEelementUCQuellensteuerKantoneDetailViewMessage>(this, (r, m) =>
            {
                SetFocusOnElement(m.ControlName);
            });
            InitializeComponent();
        }

        private void SetFocusOnElement(string pAction)
        {
            // Focus goes to buttonAbbruch first and then to the target.
            AALGlobal.PutFocusOnControl(buttonAbbruch);
            switch (pAction)
            {
                case "lookUpEditQSTKanton": AALGlobal.PutFocusOnControl(lookUpEditQSTKanton); return;
                // A disabled toggleSwitchStatus leaves the switch by break, so focus falls through
                // to textQSTID below.
                case "toggleSwitchStatus": if (toggleSwitchStatus.IsEnabled) { AALGlobal.PutFocusOnControl(toggleSwitchStatus); return; } break;
                case "textQSTID": AALGlobal.PutFocusOnControl(textQSTID); return;
                // Unknown names, such as a misspelt control name, also end on textQSTID.
                default: AALGlobal.PutFocusOnControl(textQSTID); return;
            }
            AALGlobal.PutFocusOnControl(textQSTID);
        }


        /// <summary>
        /// mache aufräumarbeiten wenn mit dem user control geschlossen wird
        /// - subscribe eleist
        /// - klassen cleanup starten!
        /// </summary>
        public void AOCleanup()
        {
            // The cast throws InvalidCastException if the DataContext does not implement
            // IAOCleanup. Because DataContext is then set to null, a second call does nothing.
            if (DataContext != null)
            {
                ((IAOCleanup)DataContext).AOCleanup();

                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusEelementUCQuellensteuerKantoneDetailViewMessage>(this);
                WeakReferenceMessenger.Default.UnregisterAll(this);
                DataContext = null;
            }
        }
        #region "Hilfe anzeigen"
        private void ButtonHelpStatusAktiv_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Each of the five help handlers applies the same style from this control's Resources,
            // and "as" yields null if that entry is not a Style.
            flyoutControlHilfe.Style = Resources["AMOHelpFlyoutControlOnElementRightStyle"] as System.Windows.Style;
        }
        private void ButtonHelpSSLNummer_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            flyoutControlHilfe.Style = Resources["AMOHelpFlyoutControlOnElementRightStyle"] as System.Windows.Style;
        }
        private void ButtonHelpBuchungskreis_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            flyoutControlHilfe.Style = Resources["AMOHelpFlyoutControlOnElementRightStyle"] as System.Windows.Style;
        }

        private void ButtonHelpBerechnungsmodell_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            flyoutControlHilfe.Style = Resources["AMOHelpFlyoutControlOnElementRightStyle"] as System.Windows.Style;
        }
        private void ButtonHelpLandeskirche_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            flyoutControlHilfe.Style = Resources["AMOHelpFlyoutControlOnElementRightStyle"] as System.Windows.Style;
        }
        #endregion
    }
}
