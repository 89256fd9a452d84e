using System.Windows;

using DevExpress.Xpf.Core;
using DevExpress.Xpf.Reports.UserDesigner;

using GalneLor.Model;
using GalneLor.Utilities;

namespace GalneLor.Report
{
    /// <summary>
    /// The end-user designer window that AOREReportTool.StartReportDesignTool opens (modal) on one
    /// layout of the client DB.
    /// </summary>
    public partial class WIReportDesigner : DXWindow, IAOCleanup
    {
        /// <summary>The layout being designed, with the data source of its report type bound.</summary>
        public AMAMOLOReport MReport { get; set; }

        public WIReportDesigner()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Open and save go through the client DB layout (DataSetFileStorage).
            ReportDesigner lDesigner = new() { ReportStorage = new DataSetFileStorage(MReport) };
            _ = gridMain.Children.Add(lDesigner);
            lDesigner.OpenDocument(MReport?.Report);
        }

        public void AOCleanup()
        {
            if (DataContext != null)
            {
                ((IAOCleanup)DataContext).AOCleanup();
                DataContext = null;
            }
            MReport = null;
        }
    }
}
