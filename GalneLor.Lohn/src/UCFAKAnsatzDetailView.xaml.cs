/*
 * A detail view that lets other code move keyboard focus by sending a message naming a control,
 * and that tears down its view model and message subscriptions on cleanup. The constructor
 * subscribes before the XAML is loaded, and the handler maps the name to one of three controls or
 * falls back to buttonAbbruch. AOCleanup acts only while a DataContext is set.
 */
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.Messaging;

using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;


namespace GalneLor.Lohn
{
    /// <summary>
    /// Interaction logic for UCFAKAnsatzDetailView.xaml
    /// </summary>
    public partial class UCFAKAnsatzDetailView : UserControl, IAOCleanup
    {

        public UCFAKAnsatzDetailView()
        {
            // The weak messenger does not keep this view alive, so the subscription lasts until
            // AOCleanup unregisters it or the view is collected.
            WeakReferenceMessenger.Default.Register<SetFocusEelementUCFAKAnsatzDetailViewMessage>(this,
                                                                                                   (r, m) =>
                                                                                                   {
                                                                                                       SetFocusOnElement(m.ControlName);
                                                                                                   });

            InitializeComponent();
        }

        private void SetFocusOnElement(string pAction)
        {
            AALGlobal.PutFocusOnControl(buttonAbbruch);
            // Names must match exactly, including case; a null or unknown name leaves focus on
            // buttonAbbruch.
            switch (pAction)
            {
            case "lookUpEditKanton":
                AALGlobal.PutFocusOnControl(lookUpEditKanton);
                break;
            case "textFAKBeitragAG":
                AALGlobal.PutFocusOnControl(textFAKBeitragAG);
                break;
            case "textFAKBeitragAN":
                AALGlobal.PutFocusOnControl(textFAKBeitragAN);
                break;
            default:
                AALGlobal.PutFocusOnControl(buttonAbbruch);
                break;
            }
        }

        public void AOCleanup()
        {
            // DataContext must implement IAOCleanup. Setting it to null afterwards makes a second
            // call do nothing.
            if (this.DataContext != null)
            {
                ((IAOCleanup)this.DataContext).AOCleanup();

                WeakReferenceMessenger.Default.Unregister<SetFocusEelementUCFAKAnsatzDetailViewMessage>(this);
                WeakReferenceMessenger.Default.UnregisterAll(this);
                this.DataContext = null;
            }
            return;
        }

    }
}
