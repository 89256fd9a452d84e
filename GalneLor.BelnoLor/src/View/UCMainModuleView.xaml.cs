/*
 * Hosts the main module's ribbon view and moves focus to the ribbon when a focus message arrives.
 * The ribbon's popup menu is suppressed. Cleanup is passed on to the data context, then the view
 * drops its message registrations and the context.
 */
using System.Windows;
using System.Windows.Controls;
using GalneLor.BelnoLor.ViewModel;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using GalneLor.Global;
using DevExpress.Xpf.Core;

namespace GalneLor.BelnoLor.View
{
    public partial class UCMainModuleView : UserControl, IAOCleanup
    {
        public UCMainModuleView()
        {
            // The messenger holds this view only weakly, and AOCleanup removes the registration.
            WeakReferenceMessenger.Default.Register<SetFocusEelementUCMainModuleViewMessage>(this, (r, m) =>
            {
                SetFocusOnElement(m.ControlName);
            });
            InitializeComponent();
        }

        private void SetFocusOnElement(string pAction)
        {
            // Focus goes to the module ribbon through the shared global helper.
            AALGlobal.PutFocusOnControl(ribbonControlModule);
        }


        public void AOCleanup()
        {
            // Clearing DataContext below makes any repeat call do nothing.
            if (this.DataContext != null)
            {
                ((IAOCleanup)this.DataContext).AOCleanup();
                WeakReferenceMessenger.Default.Unregister<SetFocusEelementUCMainModuleViewMessage>(this);
                WeakReferenceMessenger.Default.UnregisterAll(this);
                this.DataContext = null;
            }
            
        }
        private void ribbonControlModule_RibbonPopupMenuShowing(object sender, DevExpress.Xpf.Ribbon.RibbonPopupMenuShowingEventArgs e)
        {
            // Cancelling keeps the ribbon's built-in popup menu from opening.
            e.Cancel = true;
        }
    }
}
