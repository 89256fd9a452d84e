/*
 * Code-behind for a WPF user control that moves keyboard focus when messages arrive and opens help
 * flyouts for insurance fields. The constructor registers three WeakReferenceMessenger handlers.
 * One maps a control name to a text editor. The other two move the focused row in one of two grid
 * views. Help buttons restyle the shared flyout and then pass the click to a view model command.
 * AOCleanup cleans up the view model and ends the message registrations.
 */
using System.Windows;
using System.Windows.Controls;

using CommunityToolkit.Mvvm.Messaging;

using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Flyout;
using DevExpress.Xpf.Grid;

using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Lohn
{
    /// <summary>
    /// UCVersicherungDetailDetailView
    /// </summary>
    public partial class UCVersicherungDetailDetailView : UserControl, IAOCleanup
    {

        #region Constuctor

        /// <summary>
        /// UCVersicherungDetailDetailView
        /// </summary>
        public UCVersicherungDetailDetailView()
        {
            // Registrations use this control as the recipient and stay active until AOCleanup
            // unregisters them.
            WeakReferenceMessenger.Default.Register<SetFocusEelementUCVersicherungDetailDetailViewMessage>(this, (r, m) =>
            {
                SetFocusOnElement(m.ControlName);
            });

            WeakReferenceMessenger.Default.Register<SetFocusedOnGridBVGRowUCVersicherungDetailBVGMannViewMessage>(this, (r, m) =>
            {
                SetFocusedOnGirdBVGMannRow(m.Index);
            });
            
            WeakReferenceMessenger.Default.Register<SetFocusedOnGridBVGRowUCVersicherungDetailBVGFrauViewMessage>(this, (r, m) =>
            {
                SetFocusedOnGirdBVGFrauRow(m.Index);
            });

            this.InitializeComponent();
        }

        #endregion

        #region MessengerCllback

        /// <summary>
        /// SetFocusOnElement
        /// </summary>
        /// <param name="pAction"></param>
        private void SetFocusOnElement(string pAction)
        {
            // Focus goes to the cancel button first, so a name with no matching case leaves focus
            // there.
            AALGlobal.PutFocusOnControl(buttonAbbruch);

            // Matching is an exact, case-sensitive string comparison, so "textBVGCode" focuses
            // textBVGCode while "textbvgcode" or null falls to default.
            switch (pAction)
            {

                case "textBetriebsteil":

                    AALGlobal.PutFocusOnControl(this.textBetriebsteil);

                    return;

                case "textUVGBUVAnsatzAG":

                    AALGlobal.PutFocusOnControl(this.textUVGBUVAnsatzAG);
   
                    return;

                case "textUVGZKTGCode":

                    AALGlobal.PutFocusOnControl(this.textUVGZKTGCode);

                    return;

                case "textUVGZKTGVersicherungsloesung":

                    AALGlobal.PutFocusOnControl(this.textUVGZKTGVersicherungsloesung);

                    return;
                    
                case "textBVGCode":

                    AALGlobal.PutFocusOnControl(this.textBVGCode);

                    return;
                    
                case "textBVGVersicherungsloesung":

                    AALGlobal.PutFocusOnControl(this.textBVGVersicherungsloesung);

                    return;

                default:
   
                    return;

            }

        }

        /// <summary>
        /// SetFocusedOnGirdBVG
        /// </summary>
        /// <param name="row"></param>
        private void SetFocusedOnGirdBVGMannRow(int row)
        {
            // A negative index skips the row move and only focuses the grid view, keeping its
            // current row; for example, 3 moves to row 3, while -1 keeps the row.
            if (row >= 0)
                this.tableViewBVGMann.MoveFocusedRow(row);

            AALGlobal.PutFocusOnControl(this.tableViewBVGMann);

        }

        /// <summary>
        /// SetFocusedOnGirdBVG
        /// </summary>
        /// <param name="row"></param>
        private void SetFocusedOnGirdBVGFrauRow(int row)
        {
            // Follows the same index rule as the BVGMann grid, applied to the BVGFrau table view.
            if (row >= 0)
                this.tableViewBVGFrau.MoveFocusedRow(row);

            AALGlobal.PutFocusOnControl(this.tableViewBVGFrau);

        }

        #endregion

        #region Interface

        /// <summary>
        /// AOCleanup
        /// </summary>
        public void AOCleanup()
        {
            // Nothing runs while DataContext is null. The cast throws InvalidCastException if the
            // DataContext does not implement IAOCleanup.
            if (this.DataContext != null)
            {
                ((IAOCleanup)this.DataContext).AOCleanup();

                // These three calls remove the registrations made in the constructor, one per
                // message type.
                WeakReferenceMessenger.Default.Unregister<SetFocusEelementUCVersicherungDetailDetailViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<SetFocusedOnGridBVGRowUCVersicherungDetailBVGMannViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<SetFocusedOnGridBVGRowUCVersicherungDetailBVGFrauViewMessage>(this);

                // UnregisterAll also drops any other registrations held for this recipient on the
                // default messenger.
                WeakReferenceMessenger.Default.UnregisterAll(this);

                // Clearing DataContext makes a second AOCleanup call do nothing.
                this.DataContext = null;
            }
        }

        #endregion

        #region EventMethod

        /// <summary>
        /// buttonHelpUVGZKTGCodeClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonHelpUVGZKTGCode_Click(object sender, RoutedEventArgs e)
        {
            // The style is set before the command runs, so the flyout uses right-side placement.
            // If the resource is not a Style, the cast gives null. If DataContext is not the
            // expected view model, only the style changes and no command executes.
            flyoutControlHilfe.Style = this.Resources["AMOHelpFlyoutControlOnElementRightStyle"] as Style;
            (DataContext as UCVersicherungDetailDetailViewModel)?.HelpClickUVGZKTGCodeCommand.Execute(e);
        }

        /// <summary>
        /// buttonHelpBetriebsteil_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonHelpBetriebsteil_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same pattern as the other help buttons, with the routed event args passed
            // as the command parameter.
            flyoutControlHilfe.Style = this.Resources["AMOHelpFlyoutControlOnElementRightStyle"] as Style;
            (DataContext as UCVersicherungDetailDetailViewModel)?.HelpClickUVGBetriebsteilCommand.Execute(e);
        }

        /// <summary>
        /// buttonHelpBVGCode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonHelpBVGCode_Click(object sender, RoutedEventArgs e)
        {
            // Opens BVG code help through the shared flyout.
            flyoutControlHilfe.Style = this.Resources["AMOHelpFlyoutControlOnElementRightStyle"] as Style;
            (DataContext as UCVersicherungDetailDetailViewModel)?.HelpClickBVGCodeCommand.Execute(e);
        }

        /// <summary>
        /// buttonHelpBVGBerechnungsformel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonHelpBVGBerechnungsformel_Click(object sender, RoutedEventArgs e)
        {
            // Opens help for the BVG calculation formula through the shared flyout.
            flyoutControlHilfe.Style = this.Resources["AMOHelpFlyoutControlOnElementRightStyle"] as Style;
            (DataContext as UCVersicherungDetailDetailViewModel)?.HelpClickBVGBerechnungsformelCommand.Execute(e);
        }

        /// <summary>
        /// buttonHelpBVGProRataMethode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonHelpBVGProRataMethode_Click(object sender, RoutedEventArgs e)
        {
            // Opens help for the BVG pro-rata method. Each help handler applies the same flyout
            // style key.
            flyoutControlHilfe.Style = this.Resources["AMOHelpFlyoutControlOnElementRightStyle"] as Style;
            (DataContext as UCVersicherungDetailDetailViewModel)?.HelpClickBVGProRataMethodeCommand.Execute(e);
        }


        #endregion

    }
}
