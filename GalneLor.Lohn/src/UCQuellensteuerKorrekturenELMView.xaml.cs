/*
 * Lets a view model move the focused row of the Quellensteuer ELM correction grid by message, and
 * releases the view model and subscriptions on cleanup. A row-index message moves the table view's
 * focused row and gives the grid keyboard focus; AOCleanup cleans up the DataContext, unregisters
 * this view and then clears the DataContext.
 */
using System.Windows.Controls;

using CommunityToolkit.Mvvm.Messaging;

using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Interaktionslogik für UCQuellensteuerKorrekturenELMView.xaml
    /// </summary>
    public partial class UCQuellensteuerKorrekturenELMView : UserControl, IAOCleanup
    {
        public UCQuellensteuerKorrekturenELMView()
        {
            WeakReferenceMessenger.Default.Register<SetFocusedOnGridRowUCQuellensteuerKorrekturenELMViewMessage>(this, (r, m) =>
            {
                SetFocusedOnGirdRow(m.Index);
            });

            InitializeComponent();
        }

        private void SetFocusedOnGirdRow(int row)
        {
            if (tableViewQSTKorrekturELM != null)
            {
                // A negative index such as -1 keeps the current row but still focuses the grid.
                if (row >= 0)
                {
                    tableViewQSTKorrekturELM.MoveFocusedRow(row);
                }

                AALGlobal.PutFocusOnControl(tableViewQSTKorrekturELM);
            }
        }

        public void AOCleanup()
        {
            // Runs only while a DataContext is set; it is cleared at the end, so a second call
            // does nothing.
            if (DataContext != null)
            {
                ((IAOCleanup)DataContext).AOCleanup();
                WeakReferenceMessenger.Default.Unregister<SetFocusedOnGridRowUCQuellensteuerKorrekturenELMViewMessage>(this);
                WeakReferenceMessenger.Default.UnregisterAll(this);
                DataContext = null;
            }
        }
    }
}
