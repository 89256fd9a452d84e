/*
 * Opens the employee master sheet or employee list dialog, whose view model closes it and moves
 * its focus through messages on WeakReferenceMessenger.Default. Both handlers are registered
 * before InitializeComponent. AOCleanup lets the view model clean up, then removes the
 * registrations and clears the DataContext.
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
    /// Employee master sheet / employee list dialog; closes on CloseWIAuswMitarbeiterstammblattViewMessage and focuses the element the view model names.
    /// </summary>
    public partial class WIAuswMitarbeiterstammblattView : DXWindow, IAOCleanup
    {
        public WIAuswMitarbeiterstammblattView()
        {
            WeakReferenceMessenger.Default.Register<CloseWIAuswMitarbeiterstammblattViewMessage>(this, (r, m) => Close());
            WeakReferenceMessenger.Default.Register<SetFocusEelementWIAuswMitarbeiterstammblattViewMessage>(this, (r, m) =>
            {
                // Names that FindName cannot resolve to a Control are ignored. Otherwise focus
                // goes to buttonAbbruch first and then to the requested control.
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
            // Returns at once when no view model is attached, so a repeated call does nothing. The
            // view model has to implement IAOCleanup, as the cast is direct.
            if (DataContext == null)
                return;
            ((IAOCleanup)DataContext).AOCleanup();
            WeakReferenceMessenger.Default.UnregisterAll(this);
            DataContext = null;
        }
    }
}
