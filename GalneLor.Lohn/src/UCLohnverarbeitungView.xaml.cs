using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Payroll runs of the calendar year (main module, Lohnverarbeitung): new run (wizard), change,
    /// description, delete, payment release, payslips by mail or print. The view model moves the
    /// focus with SetFocusEelementUCLohnverarbeitungViewMessage.
    /// </summary>
    public partial class UCLohnverarbeitungView : UserControl, IAOCleanup
    {
        public UCLohnverarbeitungView()
        {
            WeakReferenceMessenger.Default.Register<SetFocusEelementUCLohnverarbeitungViewMessage>(this, (r, m) =>
            {
                if (FindName(m.ControlName) is Control lControl)
                    AALGlobal.PutFocusOnControl(lControl);
            });
            InitializeComponent();
        }

        public void AOCleanup()
        {
            if (DataContext == null)
                return;
            ((IAOCleanup)DataContext).AOCleanup();
            WeakReferenceMessenger.Default.Unregister<SetFocusEelementUCLohnverarbeitungViewMessage>(this);
            DataContext = null;
        }
    }
}
