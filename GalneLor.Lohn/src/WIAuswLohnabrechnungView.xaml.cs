/*
 * Code-behind of the payslip print dialog that reacts only to messages: the view model closes the
 * window and names the control to focus, and AOCleanup tears the view model down before the window
 * lets go of it.
 */
using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Payslip print dialog; closes on CloseWIAuswLohnabrechnungViewMessage and focuses the element the view model names.
    /// </summary>
    public partial class WIAuswLohnabrechnungView : DXWindow, IAOCleanup
    {
        public WIAuswLohnabrechnungView()
        {
            WeakReferenceMessenger.Default.Register<CloseWIAuswLohnabrechnungViewMessage>(this, (r, m) => Close());
            WeakReferenceMessenger.Default.Register<SetFocusEelementWIAuswLohnabrechnungViewMessage>(this, (r, m) =>
            {
                // A name FindName cannot resolve, or one of an element that is no Control, is
                // ignored; otherwise focus passes through buttonAbbruch and ends on the named
                // control.
                if (FindName(m.ControlName) is System.Windows.Controls.Control lElement)
                {
                    AALGlobal.PutFocusOnControl(buttonAbbruch);
                    AALGlobal.PutFocusOnControl(lElement);
                }
            });
            InitializeComponent();
        }

        public void AOCleanup()
        {
            if (DataContext == null)
                return;
            ((IAOCleanup)DataContext).AOCleanup();
            WeakReferenceMessenger.Default.UnregisterAll(this);
            // With DataContext cleared, a second call returns at the null check.
            DataContext = null;
        }
    }
}
