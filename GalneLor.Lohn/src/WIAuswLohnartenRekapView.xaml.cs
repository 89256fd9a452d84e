/*
 * Code-behind of the wage type recap dialog that reacts only to messages: the view model closes
 * the window and names the control to focus, for example comboBoxEditAbPeriode on load, and
 * AOCleanup tears the view model down before the window lets go of it.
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
    /// Monthly wage type recap dialog; closes on CloseWIAuswLohnartenRekapViewMessage and focuses the element the view model names.
    /// </summary>
    public partial class WIAuswLohnartenRekapView : DXWindow, IAOCleanup
    {
        public WIAuswLohnartenRekapView()
        {
            WeakReferenceMessenger.Default.Register<CloseWIAuswLohnartenRekapViewMessage>(this, (r, m) => Close());
            WeakReferenceMessenger.Default.Register<SetFocusEelementWIAuswLohnartenRekapViewMessage>(this, (r, m) =>
            {
                // An unknown name, or an element that is no Control, is ignored; otherwise focus
                // passes through buttonAbbruch and ends on the named control.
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
