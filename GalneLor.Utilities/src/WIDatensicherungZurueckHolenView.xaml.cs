using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Dialog window of WIDatensicherungZurueckHolenViewModel: closes on CloseWIDatensicherungZurueckHolenViewMessage, with
    /// DialogResult true for Close and false for Abbruch.
    /// </summary>
    public partial class WIDatensicherungZurueckHolenView : DXWindow, IAOCleanup
    {
        public WIDatensicherungZurueckHolenView()
        {
            WeakReferenceMessenger.Default.Register<CloseWIDatensicherungZurueckHolenViewMessage>(this, (r, m) => DialogResult = m.Action == MessageEnumCloseAction.Close);

            InitializeComponent();
        }

        public void AOCleanup()
        {
            WeakReferenceMessenger.Default.UnregisterAll(this);
            (DataContext as IAOCleanup)?.AOCleanup();
        }
    }
}
