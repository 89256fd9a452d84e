/*
 * Code-behind for a user control with three buttons that moves focus when asked from elsewhere. A
 * SetFocusEelementUCMainBenutzerViewMessage sent through the WeakReferenceMessenger carries a
 * control name, and the registered handler passes it to SetFocusOnElement. AOCleanup hands cleanup
 * to the view model first, then drops all message registrations and the DataContext.
 */
using GalneLor.BelnoLor.View;
using GalneLor.BelnoLor.ViewModel;
using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using static System.Reflection.Metadata.BlobBuilder;
using System.Windows.Threading;
using DevExpress.Mvvm;
using DevExpress.Xpf.Dialogs;
using GalneLor.Report;

namespace GalneLor.BelnoLor.View
{
    /// <summary>
    /// Interaktionslogik für UCMainBenutzerView.xaml
    /// </summary>
    public partial class UCMainBenutzerView : UserControl, IAOCleanup
    {
        public UCMainBenutzerView()
        {
            // Message GenericMessageString Set Focus Element
            WeakReferenceMessenger.Default.Register<SetFocusEelementUCMainBenutzerViewMessage>(this, (r, m) =>
            {
                // The messenger holds this view only weakly, so the registration alone does not
                // keep the control alive; the handler runs on the thread that sends the message.
                SetFocusOnElement(m.ControlName);
            });

            // The named buttons are created here, so the handler can reach them only for messages
            // sent after this call.
            InitializeComponent();
        }

        private void SetFocusOnElement(string pAction)
        {
            // Cases compare against nameof, so the message must carry the exact field name, for
            // example "buttonBenutzer", and the match is case-sensitive.
            switch (pAction)
            {
                case nameof(buttonSicherheitsGruppe):
                    buttonSicherheitsGruppe.Focus();
                    Keyboard.Focus(buttonSicherheitsGruppe);
                    return;
                case nameof(buttonBenutzer):
                    buttonBenutzer.Focus();
                    Keyboard.Focus(buttonBenutzer);
                    return;
                case nameof(buttonBenutzerPasswort):
                    buttonBenutzerPasswort.Focus();
                    Keyboard.Focus(buttonBenutzerPasswort);
                    return;
                // Unknown or null names fall back to buttonSicherheitsGruppe, but only with
                // Focus() and without the Keyboard.Focus call that the named cases add.
                default:
                    buttonSicherheitsGruppe.Focus();
                    return;
            }
        }

        public void AOCleanup()
        {
            // The DataContext is cleared at the end, so a second call does nothing; the
            // DataContext must implement IAOCleanup, otherwise the cast throws.
            if (this.DataContext != null)
            {
                ((IAOCleanup)(this.DataContext)).AOCleanup();
                // deregister all messager
                WeakReferenceMessenger.Default.Unregister<SetFocusEelementUCMainBenutzerViewMessage>(this);
                // UnregisterAll removes every registration of this view, for all message types and
                // channels.
                WeakReferenceMessenger.Default.UnregisterAll(this);
                this.DataContext = null;
            }
        }
    }
}
