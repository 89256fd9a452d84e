using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Dialog window of WIMaschineAktivierenViewModel: closes on CloseWIMaschineAktivierenMessage, with DialogResult true for Close and false
    /// for Abbruch.
    /// </summary>
    public partial class WIMaschineAktivierenView : DXWindow
    {
        public WIMaschineAktivierenView()
        {
            WeakReferenceMessenger.Default.Register<CloseWIMaschineAktivierenMessage>(this, (r, m) => DialogResult = m.Action == MessageEnumCloseAction.Close);

            InitializeComponent();
        }

        public void Cleanup()
        {
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }
    }
}
