using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Window of an employee's bases for a wage paid after exit (run wizard, LohnNachAustritt page). It shows the content the view model puts in AktuellerContent and closes on CloseWILohnNachAustrittMitarbeiterViewMessage.
    /// </summary>
    public partial class WILohnNachAustrittMitarbeiterView : DXWindow, IAOCleanup
    {
        public WILohnNachAustrittMitarbeiterView()
        {
            WeakReferenceMessenger.Default.Register<CloseWILohnNachAustrittMitarbeiterViewMessage>(this, (r, m) => Close());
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
