using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Utilities
{
    /// <summary>
    /// The program's message box with a list of validation messages (WIMsgBoxViewModel).
    /// </summary>
    public partial class WIMsgBoxView : DXWindow, IAOCleanup
    {
        public WIMsgBoxView()
        {
            WeakReferenceMessenger.Default.Register<CloseWIMsgBoxViewMessage>(this, (r, m) => Close());

            InitializeComponent();
        }

        public void AOCleanup()
        {
            (DataContext as IAOCleanup)?.AOCleanup();
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }
    }
}
