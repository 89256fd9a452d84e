/*
 * Code-behind for a password-change form with three password boxes. A focus message from the
 * messenger carries a control name, which SetFocusOnElement maps to one of the boxes. AOCleanup
 * follows the same order as the detail form: it cleans up the DataContext, removes the messenger
 * registrations, and then clears the DataContext.
 */
using GalneLor.BelnoLor.ViewModel;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using System.Runtime.Intrinsics.X86;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.BelnoLor.View
{
    /// <summary>
    /// Interaction logic for UCBenutzerPasswortAendernView.xaml
    /// </summary>
    public partial class UCBenutzerPasswortAendernView : UserControl, IAOCleanup
    {
        public UCBenutzerPasswortAendernView()
        {
            WeakReferenceMessenger.Default.Register<object, SetFocusEelementUCBenutzerPasswortAendernViewModelMessage>(this, (r, m) =>
            {
                this.SetFocusOnElement(m.ControlName);
            });

            InitializeComponent();
        }

        /// <summary>
        /// The names are the message's control names, not the box names: "textEditAltesPasswort"
        /// focuses the old-password box and "textEditNeuesPasswort" the new one. Any other value,
        /// including null, focuses the confirmation box.
        /// </summary>
        private void SetFocusOnElement(string pAction)
        {
            if (pAction == "textEditAltesPasswort")
            {
                this.passwordBoxKennwortAlt.Focus();
            }
            else if (pAction == "textEditNeuesPasswort")
            {
                this.passwordBoxKennwort.Focus();
            }
            else
            {
                this.passwordBoxKennwortBestaetigen.Focus();
            }
        }

        public void AOCleanup()
        {
            // The guard makes repeated calls harmless once DataContext is null; the cast throws if
            // the DataContext does not implement IAOCleanup.
            if (this.DataContext != null)
            {
                ((IAOCleanup)this.DataContext).AOCleanup();
                WeakReferenceMessenger.Default.Unregister<SetFocusEelementUCBenutzerPasswortAendernViewModelMessage>(this);
                WeakReferenceMessenger.Default.UnregisterAll(this);
                this.DataContext= null;
            }
        }

    }
}
