using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Dialog window of WILizenzierungLoginViewModel: closes on CloseWILizenzierungLoginDXWindowViewMessage, with DialogResult true for Close and false
    /// for Abbruch.
    /// </summary>
    public partial class WILizenzierungLoginView : DXWindow
    {
        public WILizenzierungLoginView()
        {
            WeakReferenceMessenger.Default.Register<CloseWILizenzierungLoginDXWindowViewMessage>(this, (r, m) => DialogResult = m.Action == MessageEnumCloseAction.Close);

            InitializeComponent();
        }

        public void Cleanup()
        {
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }
    }
}
