using DevExpress.Xpf.Core;

namespace GalneLor.Report
{
    /// <summary>
    /// Shows a PDF from the ELM transmitter (AORETool.ShowPDFViewer); its view model is created in XAML.
    /// </summary>
    public partial class WIPDFViewerView : DXWindow
    {
        public WIPDFViewerView()
        {
            InitializeComponent();
        }
    }
}
