using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Window of the payroll data of one run (UCLohnverarbeitungViewModel, Lohndaten). It shows the
    /// overview the view model puts in AktuellerContent and closes on CloseWILohndatenViewMessage.
    /// </summary>
    public partial class WILohndatenView : DXWindow, IAOCleanup
    {
        public WILohndatenView()
        {
            WeakReferenceMessenger.Default.Register<CloseWILohndatenViewMessage>(this, (r, m) => Close());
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
