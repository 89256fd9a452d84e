/*
 * Code-behind for a detail view that moves keyboard focus when a focus message arrives through the
 * weak-reference messenger, restyles a help flyout on a button click, and hands cleanup to its
 * data context. The messenger registration made in the constructor is removed only in AOCleanup,
 * and only while a DataContext is set.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Editors;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Interaction logic for UCMitarbeiterKindDetailView.xaml
    /// </summary>
    public partial class UCMitarbeiterKindDetailView : UserControl, IAOCleanup
    {
        private bool IsFocusWithin { get; set; } = false;
        public UCMitarbeiterKindDetailView()
        {
            WeakReferenceMessenger.Default.Register<SetFocusEelementUCMitarbeiterKindDetailViewModelMessage>(this, (r, m) =>
            {
                this.SetFocusOnElement(m.ControlName);
            }
            );
            this.InitializeComponent();
        }

        private void SetFocusOnElement(string pAction)
        {
            // Focus lands on buttonAbbruch first and then moves on; both branches target
            // textKindName, so every ControlName ends there.
            AALGlobal.PutFocusOnControl(this.buttonAbbruch);
            if(pAction == "textKindName")
            {
                AALGlobal.PutFocusOnControl(this.textKindName);
            }
            else
            {
                AALGlobal.PutFocusOnControl(this.textKindName);
            }

        }
        

        private void ButtonHelpFamilienstatus_Click(object sender, RoutedEventArgs e)
        {
            // The style comes from this control's resources; if that key holds no Style, `as`
            // assigns null.
            this.flyoutControlHilfe.Style = this.Resources["AMOHelpFlyoutControlOnElementRightStyle"] as System.Windows.Style;
        }
        public void AOCleanup()
        {
            // The cast throws if the DataContext does not implement IAOCleanup.
            if (this.DataContext != null)
            {
                ((IAOCleanup)this.DataContext).AOCleanup();
                WeakReferenceMessenger.Default.Unregister<SetFocusEelementUCMitarbeiterKindDetailViewModelMessage>(this);
                WeakReferenceMessenger.Default.UnregisterAll(this);
                // Clearing the DataContext makes a repeated AOCleanup call do nothing.
                this.DataContext = null;
            }
        }
    }
}
