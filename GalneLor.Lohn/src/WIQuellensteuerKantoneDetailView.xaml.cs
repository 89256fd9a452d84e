/*
 * Closes this window when a CloseWIQuellensteuerKantoneDetailViewMessage arrives on the default
 * weak-reference messenger. On cleanup it passes cleanup to the view model, drops this window's
 * messenger registrations and clears the DataContext.
 */
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Dialog of the QST settings of one canton; shows UCQuellensteuerKantoneDetailView and closes on CloseWIQuellensteuerKantoneDetailViewMessage.
    /// </summary>
    public partial class WIQuellensteuerKantoneDetailView : DXWindow, IAOCleanup
    {
        public WIQuellensteuerKantoneDetailView()
        {
            WeakReferenceMessenger.Default.Register<CloseWIQuellensteuerKantoneDetailViewMessage>(this, (r, m) => Close());
            InitializeComponent();
        }

        public void AOCleanup()
        {
            // Returning on null makes a second call a no-op. Otherwise the view model must
            // implement IAOCleanup, or the cast throws.
            if (DataContext == null)
                return;
            ((IAOCleanup)DataContext).AOCleanup();
            WeakReferenceMessenger.Default.UnregisterAll(this);
            DataContext = null;
        }
    }
}
