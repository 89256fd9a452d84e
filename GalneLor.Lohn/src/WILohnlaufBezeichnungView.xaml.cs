/*
 * Closes itself on CloseWILohnlaufBezeichnungViewMessage; AOCleanup hands cleanup to the view
 * model, drops the registration and detaches the DataContext.
 */
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Dialog for the description of a payroll run; closes on CloseWILohnlaufBezeichnungViewMessage.
    /// </summary>
    public partial class WILohnlaufBezeichnungView : DXWindow, IAOCleanup
    {
        public WILohnlaufBezeichnungView()
        {
            WeakReferenceMessenger.Default.Register<CloseWILohnlaufBezeichnungViewMessage>(this, (r, m) => Close());
            InitializeComponent();
        }

        public void AOCleanup()
        {
            // A second call finds DataContext null and does nothing.
            if (DataContext == null)
                return;
            ((IAOCleanup)DataContext).AOCleanup();
            WeakReferenceMessenger.Default.UnregisterAll(this);
            DataContext = null;
        }
    }
}
