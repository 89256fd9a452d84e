using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Dialog that deletes the QST tariffs of the chosen cantons in the current year; closes on CloseWIQuellensteuerTarifeLoeschenViewMessage.
    /// </summary>
    public partial class WIQuellensteuerTarifeLoeschenView : DXWindow, IAOCleanup
    {
        public WIQuellensteuerTarifeLoeschenView()
        {
            WeakReferenceMessenger.Default.Register<CloseWIQuellensteuerTarifeLoeschenViewMessage>(this, (r, m) => Close());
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
