/*
 * Code-behind for a window holding an e-mail sender grid whose focus, focused row and closing are
 * controlled by messages sent through the default WeakReferenceMessenger. The constructor
 * registers three handlers, and each hands the message payload to a private method. SetFocusedRow
 * converts a list index into a grid row handle before it focuses the table view. Cleanup releases
 * the view model and removes every registration, so it should run once the window is finished
 * with.
 */
namespace GalneLor.Utilities
{
    using System;

    using CommunityToolkit.Mvvm.Messaging;

    using DevExpress.Xpf.Core;

    using GalneLor.Utilities.AOMessage;
    using GalneLor.Global;

    /// <summary>
    /// Interaktionslogik für WIBenutzerMailKonfigurationView.xaml
    /// </summary>
    public partial class WIBenutzerMailKonfigurationView : DXWindow
    {
        public WIBenutzerMailKonfigurationView()
        {
            // Each handler captures this window and ignores the recipient argument r.
            WeakReferenceMessenger.Default.Register<SetFocusWIBenutzerMailKonfigurationViewMessage>(
                this,
                (r, m) =>
                {
                    this.SetFocusOnElement(m.ControlName);
                });

            WeakReferenceMessenger.Default.Register<SetFocusedRowWIBenutzerMailKonfigurationViewMessage>(
                this,
                (r, m) =>
                {
                    this.SetFocusedRow(m.Index);
                });

            WeakReferenceMessenger.Default.Register<CloseWIBenutzerMailKonfigurationViewMessage>(
                this,
                (r, m) =>
                {
                    this.CloseExecute(m.Action);
                });

            InitializeComponent();
        }

        private void CloseExecute(AOMessage.MessageEnumCloseAction action)
        {
            // The close action is not used, so every close message closes the window the same way.
            this.BenutzerMailKonfigurationDXWindow.Close();
        }

        private void SetFocusOnElement(string action)
        {
            // Focus first goes to the close button, so the target control that follows receives a
            // fresh focus change.
            AALGlobal.PutFocusOnControl(buttonSchliessen);

            switch (action)
            {
                case "buttonEMailAbsenderErfassen":
                    AALGlobal.PutFocusOnControl(buttonEMailAbsenderErfassen);
                    break;
                case "buttonEMailAbsenderAendern":
                    AALGlobal.PutFocusOnControl(buttonEMailAbsenderAendern);
                    break;
                // The name buttonAbbruch maps to buttonSchliessen, exactly as the default case
                // does.
                case "buttonAbbruch":
                    AALGlobal.PutFocusOnControl(buttonSchliessen);
                    break;
                default:
                    AALGlobal.PutFocusOnControl(buttonSchliessen);
                    break;
            }
        }

        private void SetFocusedRow(int ListIndex)
        {
            // List index and row handle differ once the grid is sorted. For example, list index 2
            // yields the handle of the row showing the third source item, wherever that row is
            // displayed.
            int rowHandle = this.gridControlEMailAbsender.GetRowHandleByListIndex(ListIndex);

            // A negative handle means no data row was found, so the previously focused row stays
            // as it is.
            if (rowHandle >= 0)
            {
                this.tableViewEMailAbsender.FocusedRowHandle = rowHandle;
            }
            
            // The table view gets keyboard focus even when the focused row was not changed.
            AALGlobal.PutFocusOnControl(tableViewEMailAbsender);
        }

        public void Cleanup()
        {
            // The view model is cleaned up before the DataContext is cleared, so bindings stop
            // referring to it.
            if (this.DataContext != null)
            {
                (this.DataContext as WIBenutzerMailKonfigurationViewModel).Cleanup();
                this.DataContext = null;
            }

            WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusWIBenutzerMailKonfigurationViewMessage>(this);
            WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedRowWIBenutzerMailKonfigurationViewMessage>(this);
            WeakReferenceMessenger.Default.Unregister<AOMessage.CloseWIBenutzerMailKonfigurationViewMessage>(this);
            // UnregisterAll also removes any registration of this window not covered by the three
            // typed calls above.
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }
    }
}
