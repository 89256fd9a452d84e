using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Dialog window of WILizenzierungVerwaltungViewModel: closes on CloseWILizenzierungVerwaltungDXWindowViewMessage, with DialogResult true for Close and false
    /// for Abbruch.
    /// </summary>
    public partial class WILizenzierungVerwaltungView : DXWindow
    {
        public WILizenzierungVerwaltungView()
        {
            WeakReferenceMessenger.Default.Register<CloseWILizenzierungVerwaltungDXWindowViewMessage>(this, (r, m) => DialogResult = m.Action == MessageEnumCloseAction.Close);

            InitializeComponent();
        }

        public void Cleanup()
        {
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }
    }
}
