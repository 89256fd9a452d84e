using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Dialog window of WILizenzierungViewModel: closes on CloseWILizenzierungViewMessage, with DialogResult true for Close and false
    /// for Abbruch.
    /// </summary>
    public partial class WILizenzierungView : DXWindow
    {
        public WILizenzierungView()
        {
            WeakReferenceMessenger.Default.Register<CloseWILizenzierungViewMessage>(this, (r, m) => DialogResult = m.Action == MessageEnumCloseAction.Close);

            InitializeComponent();
        }

        public void Cleanup()
        {
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }
    }
}
