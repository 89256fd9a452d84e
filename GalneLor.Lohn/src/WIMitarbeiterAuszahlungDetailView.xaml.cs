using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Dialog of one payout of an employee. It shows the editor the view model puts in
    /// AktuellerContent and closes on CloseWIMitarbeiterAuszahlungDetailViewMessage.
    /// </summary>
    public partial class WIMitarbeiterAuszahlungDetailView : DXWindow, IAOCleanup
    {
        public WIMitarbeiterAuszahlungDetailView()
        {
            WeakReferenceMessenger.Default.Register<CloseWIMitarbeiterAuszahlungDetailViewMessage>(this, (r, m) => Close());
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
