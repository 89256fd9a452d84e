using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Dialog of the memo text of a payroll or pre-entry line (WILohndatenZeileTextViewModel); closes on CloseWILohndatenZeileTextViewMessage.
    /// </summary>
    public partial class WILohndatenZeileTextView : DXWindow, IAOCleanup
    {
        public WILohndatenZeileTextView()
        {
            WeakReferenceMessenger.Default.Register<CloseWILohndatenZeileTextViewMessage>(this, (r, m) => Close());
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
