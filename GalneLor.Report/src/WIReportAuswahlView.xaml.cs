using CommunityToolkit.Mvvm.Messaging;

using DevExpress.Xpf.Core;

using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Report
{
    /// <summary>
    /// Dialog of the report selection (AORETool.ShowAuswahlReport). Its view model is set by the
    /// caller; the inner UCReportAuswahlView closes it through CloseWIReportAuswahlViewMessage.
    /// </summary>
    public partial class WIReportAuswahlView : DXWindow, IAOCleanup
    {
        public WIReportAuswahlView()
        {
            WeakReferenceMessenger.Default.Register<CloseWIReportAuswahlViewMessage>(this, (r, m) => { Close(); });
            InitializeComponent();
        }

        public void AOCleanup()
        {
            if (DataContext != null)
            {
                ((IAOCleanup)DataContext).AOCleanup();
                DataContext = null;
            }
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }
    }
}
