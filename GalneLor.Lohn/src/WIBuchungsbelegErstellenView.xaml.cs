using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Dialog that creates or changes a booking voucher; closes on CloseWIBuchungsbelegErstellenViewMessage, with DialogResult true when the voucher was written.
    /// </summary>
    public partial class WIBuchungsbelegErstellenView : DXWindow, IAOCleanup
    {
        public WIBuchungsbelegErstellenView()
        {
            WeakReferenceMessenger.Default.Register<CloseWIBuchungsbelegErstellenViewMessage>(this, (r, m) =>
            {
                if (m.Action == MessageEnumCloseAction.Close)
                    DialogResult = true;
                else
                    Close();
            });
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
