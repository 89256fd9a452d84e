/*
 * The window of one basis line closes itself on its close message, which is registered before
 * InitializeComponent. AOCleanup cleans up the view model, drops the registration and clears
 * DataContext.
 */
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Dialog of one basis line after exit (WILohnNachAustrittMitarbeiterDetailViewModel); closes on CloseWILohnNachAustrittMitarbeiterDetailViewMessage.
    /// </summary>
    public partial class WILohnNachAustrittMitarbeiterDetailView : DXWindow, IAOCleanup
    {
        public WILohnNachAustrittMitarbeiterDetailView()
        {
            // The weak messenger does not keep the window alive through this registration.
            WeakReferenceMessenger.Default.Register<CloseWILohnNachAustrittMitarbeiterDetailViewMessage>(this, (r, m) => Close());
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
