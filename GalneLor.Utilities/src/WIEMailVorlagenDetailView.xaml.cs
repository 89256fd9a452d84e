using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Dialog window of WIEMailVorlagenDetailViewModel: closes on CloseWIEMailVorlagenDetailViewMessage, with DialogResult true for Close and false
    /// for Abbruch.
    /// </summary>
    public partial class WIEMailVorlagenDetailView : DXWindow, IAOCleanup
    {
        public WIEMailVorlagenDetailView()
        {
            WeakReferenceMessenger.Default.Register<CloseWIEMailVorlagenDetailViewMessage>(this, (r, m) => DialogResult = m.Action == MessageEnumCloseAction.Close);

            InitializeComponent();
        }

        public void Cleanup()
        {
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }

        public void AOCleanup() => Cleanup();
    }
}
