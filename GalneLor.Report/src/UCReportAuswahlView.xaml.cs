/*
 * Hosts the report selection controls and moves keyboard focus when a
 * SetFocusElementUCReportAuswahlViewMessage arrives on the default weak-reference messenger. The
 * handler is registered before InitializeComponent, so the control listens from construction
 * onward. AOCleanup hands cleanup to the data context, drops every messenger registration and
 * clears the data context.
 */
using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows.Controls;

namespace GalneLor.Report
{
    public partial class UCReportAuswahlView : UserControl, IAOCleanup
    {
        #region Construktor
        public UCReportAuswahlView()
        {
            #region WeakReferenceMessenger
            //WeakReferenceMessenger
            WeakReferenceMessenger.Default.Register<SetFocusElementUCReportAuswahlViewMessage>(this, (r, m) =>
            {
                SetFocusOnElement(m.ControlName);
            });
            #endregion WeakReferenceMessenger

            InitializeComponent();
        }
        #endregion Construktor

        #region Fokus
        /// <summary>
        /// Focus goes to buttonAbbruch first and then to comboBoxEditReport, so whatever pAction
        /// holds, focus ends on the combo box.
        /// </summary>
        private void SetFocusOnElement(string pAction)
        {
            //Close/Cancel immer zum Schluss damit der Focus nicht irgendwo auf Control springt
            AALGlobal.PutFocusOnControl(buttonAbbruch);

            if (pAction == "comboBoxEditReport")
            {
                AALGlobal.PutFocusOnControl(comboBoxEditReport);
            }
            else
            {
                AALGlobal.PutFocusOnControl(comboBoxEditReport);
            }
        }
        #endregion Fokus

        #region IAOCleanup
        public void AOCleanup()
        {
            // Without a data context nothing is done and the registrations stay in place; clearing
            // DataContext at the end makes a second call do nothing.
            if (DataContext != null)
            {
                ((IAOCleanup)this.DataContext).AOCleanup();

                WeakReferenceMessenger.Default.Unregister<SetFocusElementUCReportAuswahlViewMessage>(this);
                WeakReferenceMessenger.Default.UnregisterAll(this);

                this.DataContext = null;
            }
        }
        #endregion IAOCleanup
    }
}
