using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Dialog window of WIMaschineUebertragAnpassenViewModel: closes on CloseWIMaschineUebertragAnpassenViewMessage, with DialogResult true for Close and false
    /// for Abbruch.
    /// </summary>
    public partial class WIMaschineUebertragAnpassenView : DXWindow
    {
        public WIMaschineUebertragAnpassenView()
        {
            WeakReferenceMessenger.Default.Register<CloseWIMaschineUebertragAnpassenViewMessage>(this, (r, m) => DialogResult = m.Action == MessageEnumCloseAction.Close);

            InitializeComponent();
        }

        public void Cleanup()
        {
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }
    }
}
