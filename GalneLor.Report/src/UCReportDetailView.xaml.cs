/*
 * Code-behind that focuses a field of the report detail form when a
 * SetFocusElementUCReportDetailViewMessage arrives, and on cleanup hands cleanup to its view
 * model, unregisters from the messenger and drops the view model.
 */
using System.Windows.Controls;

using CommunityToolkit.Mvvm.Messaging;

using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;

namespace GalneLor.Report
{
    /// <summary>
    /// Content of WIReportDetailView: type, name and flags of one report layout.
    /// </summary>
    public partial class UCReportDetailView : UserControl, IAOCleanup
    {
        public UCReportDetailView()
        {
            WeakReferenceMessenger.Default.Register<SetFocusElementUCReportDetailViewMessage>(this, (r, m) => { SetFocusOnElement(m.ControlName); });
            InitializeComponent();
        }

        private void SetFocusOnElement(string pControlName)
        {
            AALGlobal.PutFocusOnControl(buttonAbbruch);
            // Any control name other than comboBoxEditReportTyp focuses the name field.
            if (pControlName == "comboBoxEditReportTyp")
            {
                AALGlobal.PutFocusOnControl(comboBoxEditReportTyp);
            }
            else
            {
                AALGlobal.PutFocusOnControl(textEditReportBezeichnung);
            }
        }

        public void AOCleanup()
        {
            // After the first call DataContext is null, so later calls do nothing; a DataContext
            // that is not IAOCleanup throws InvalidCastException.
            if (DataContext != null)
            {
                ((IAOCleanup)DataContext).AOCleanup();
                WeakReferenceMessenger.Default.UnregisterAll(this);
                DataContext = null;
            }
        }
    }
}
