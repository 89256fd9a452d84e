using System.Windows.Controls;

using CommunityToolkit.Mvvm.Messaging;

using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Report
{
    /// <summary>
    /// Report administration (layouts of the client DB); its view model is UCReportsVerwaltungViewModel.
    /// </summary>
    public partial class UCReportVerwaltungView : UserControl, IAOCleanup
    {
        public UCReportVerwaltungView()
        {
            // An index into ListReport: the row to focus after a reload, or after a row was changed or added.
            WeakReferenceMessenger.Default.Register<SetFocusOnGridUCReportsVerwaltungViewMessage>(this, (r, m) => { SetFocusedRow(m.Index); });
            WeakReferenceMessenger.Default.Register<SetFocusedRowUCReportsVerwaltungViewMessage>(this, (r, m) => { SetFocusedRow(m.Index); });
            InitializeComponent();
        }

        private void SetFocusedRow(int pListIndex)
        {
            int rowHandle = gridControlReport.GetRowHandleByListIndex(pListIndex);
            if (rowHandle >= 0)
            {
                tableViewReport.FocusedRowHandle = rowHandle;
            }
            AALGlobal.PutFocusOnControl(tableViewReport);
        }

        public void AOCleanup()
        {
            if (DataContext != null)
            {
                ((IAOCleanup)DataContext).AOCleanup();
                WeakReferenceMessenger.Default.UnregisterAll(this);
                DataContext = null;
            }
        }
    }
}
