using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Dialog that reads an ESTV QST tariff file into the application DB; closes on CloseWIQuellensteuerTarifeEinlesenViewMessage.
    /// </summary>
    public partial class WIQuellensteuerTarifeEinlesenView : DXWindow, IAOCleanup
    {
        public WIQuellensteuerTarifeEinlesenView()
        {
            WeakReferenceMessenger.Default.Register<CloseWIQuellensteuerTarifeEinlesenViewMessage>(this, (r, m) => Close());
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
