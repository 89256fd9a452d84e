using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Window of one employee's payroll data (UCLohndatenViewModel, Mitarbeiter). It shows the content the view model puts in AktuellerContent and closes on CloseWILohndatenMitarbeiterViewMessage.
    /// </summary>
    public partial class WILohndatenMitarbeiterView : DXWindow, IAOCleanup
    {
        public WILohndatenMitarbeiterView()
        {
            WeakReferenceMessenger.Default.Register<CloseWILohndatenMitarbeiterViewMessage>(this, (r, m) => Close());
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
