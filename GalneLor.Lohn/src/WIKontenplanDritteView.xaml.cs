using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Window of the third-party chart of accounts (AOLOTools.KontenplanDritteVerwalten). It shows
    /// the account list the view model puts in AktuellerContent and closes on
    /// CloseWIKontenplanDritteViewMessage.
    /// </summary>
    public partial class WIKontenplanDritteView : DXWindow, IAOCleanup
    {
        public WIKontenplanDritteView()
        {
            WeakReferenceMessenger.Default.Register<CloseWIKontenplanDritteViewMessage>(this, (r, m) => Close());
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
