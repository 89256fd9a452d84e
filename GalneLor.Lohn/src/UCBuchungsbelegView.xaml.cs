using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Booking voucher screen: payroll runs and payouts not booked yet, and the vouchers made from
    /// them. The view model moves the voucher grid's focused row through
    /// SetFocusedOnGridRowUCBuchungsbelegViewViewMessage (list index).
    /// </summary>
    public partial class UCBuchungsbelegView : UserControl, IAOCleanup
    {
        public UCBuchungsbelegView()
        {
            WeakReferenceMessenger.Default.Register<SetFocusedOnGridRowUCBuchungsbelegViewViewMessage>(this, (r, m) => tableViewBuchungsbelege.FocusedRowHandle = gridControlBuchungsbelege.GetRowHandleByListIndex(m.Index));
            InitializeComponent();
        }

        public void AOCleanup()
        {
            if (DataContext == null)
                return;
            ((IAOCleanup)DataContext).AOCleanup();
            WeakReferenceMessenger.Default.UnregisterAll(this);
            DataContext = null;
        }
    }
}
