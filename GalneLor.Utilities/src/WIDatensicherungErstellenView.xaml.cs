using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Dialog window of WIDatensicherungErstellenViewModel: closes on CloseWIDatensicherungErstellenViewMessage, with
    /// DialogResult true for Close and false for Abbruch.
    /// </summary>
    public partial class WIDatensicherungErstellenView : DXWindow, IAOCleanup
    {
        public WIDatensicherungErstellenView()
        {
            WeakReferenceMessenger.Default.Register<CloseWIDatensicherungErstellenViewMessage>(this, (r, m) => DialogResult = m.Action == MessageEnumCloseAction.Close);

            InitializeComponent();
        }

        public void AOCleanup()
        {
            WeakReferenceMessenger.Default.UnregisterAll(this);
            (DataContext as IAOCleanup)?.AOCleanup();
        }
    }
}
