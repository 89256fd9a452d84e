/*
 * Closes this window when a CloseWIQuellensteuerKorrekturDetailViewMessage arrives on the default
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
    /// Dialog of one QST correction; shows UCQuellensteuerKorrekturDetailView and closes on CloseWIQuellensteuerKorrekturDetailViewMessage.
    /// </summary>
    public partial class WIQuellensteuerKorrekturDetailView : DXWindow, IAOCleanup
    {
        public WIQuellensteuerKorrekturDetailView()
        {
            WeakReferenceMessenger.Default.Register<CloseWIQuellensteuerKorrekturDetailViewMessage>(this, (r, m) => Close());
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
