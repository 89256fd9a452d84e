/*
 * Code-behind for a WPF user-detail form. The constructor subscribes to a focus message on the
 * weak-reference messenger and passes its control name to SetFocusOnElement. While the lookup edit
 * has focus, the save button's default flag is turned off, and it is turned back on when focus
 * leaves. AOCleanup hands cleanup to the DataContext, drops every messenger registration of this
 * control, and then clears the DataContext.
 */
using GalneLor.BelnoLor.ViewModel;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.BelnoLor.View
{
    public partial class UCBenutzerDetailView : UserControl, IAOCleanup
    {

        public UCBenutzerDetailView()
        {
            // The handler calls SetFocusOnElement on this instance and ignores the recipient
            // argument r; the subscription is made before InitializeComponent.
            WeakReferenceMessenger.Default.Register<object, SetFocusEelementUCBenutzerDetailViewModelMessage>(this, (r, m) =>
            {
                this.SetFocusOnElement(m.ControlName);
            });
            
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
  
        }

        private void lookUpEdit1_GotFocus(object sender, RoutedEventArgs e)
        {
            buttonSpeichern.ButtonIsDefault = false;
        }

        private void lookUpEdit1_LostFocus(object sender, RoutedEventArgs e)
        {
            buttonSpeichern.ButtonIsDefault = true;
        }

        private void SetFocusOnElement(string pAction)
        {
            // Both branches focus the same control, so any name, even null or an unknown name,
            // ends on textEditAnmeldename.
            if (pAction == "textEditAnmeldename")
            {
                this.textEditAnmeldename.Focus();
            }
            else
            {
                this.textEditAnmeldename.Focus();
            }
        }

        public void AOCleanup()
        {
            // Work happens only while a DataContext is set, so a second call does nothing; the
            // cast throws if the DataContext does not implement IAOCleanup.
            if (this.DataContext != null)
            {
                ((IAOCleanup)this.DataContext).AOCleanup();
                WeakReferenceMessenger.Default.Unregister<SetFocusEelementUCBenutzerDetailViewModelMessage>(this);
                // UnregisterAll also removes the focus subscription that the line above already
                // removed.
                WeakReferenceMessenger.Default.UnregisterAll(this);
                this.DataContext = null;
            }
        }
    }
}
