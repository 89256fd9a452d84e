using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Dialog window of WIDatensicherungErstellenAusfuehrenViewModel: closes on CloseWIDatensicherungErstellenAusfuehrenViewMessage, with DialogResult true for Close and false
    /// for Abbruch.
    /// </summary>
    public partial class WIDatensicherungErstellenAusfuehrenView : DXWindow, IAOCleanup
    {
        public WIDatensicherungErstellenAusfuehrenView()
        {
            WeakReferenceMessenger.Default.Register<CloseWIDatensicherungErstellenAusfuehrenViewMessage>(this, (r, m) => DialogResult = m.Action == MessageEnumCloseAction.Close);

            InitializeComponent();
        }

        public void AOCleanup()
        {
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }
    }
}
