using GalneLor.Global;
using GalneLor.Utilities;
using AOMessage = GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Dialogs;
using System.Windows;

namespace GalneLor.Lohn
{
    public partial class WIMitarbeiterQSTErstellenView : DXWindow, IAOCleanup
    {
        /// <summary>
        /// This dialog keeps no width in the user settings and hides no window buttons.
        /// </summary>
        public WIMitarbeiterQSTErstellenView()
        {
            // The close message is registered before InitializeComponent; the action carried by
            // the message is ignored.
            WeakReferenceMessenger.Default.Register<AOMessage.CloseWIMitarbeiterQSTErstellenViewMessage>(this, (r, m) =>
            {
                CloseExecute(m.Action);
            });

            InitializeComponent();
        }

        private void CloseExecute(AOMessage.MessageEnumCloseAction pAction)
        {
            Close();
        }

        private void ButtonHelpMedianlohn_Click(object sender, RoutedEventArgs e)
        {
        }

        public void AOCleanup()
        {
            // With no DataContext, nothing is unregistered here.
            if (DataContext != null)
            {
                ((IAOCleanup)DataContext).AOCleanup();

                WeakReferenceMessenger.Default.Unregister<AOMessage.CloseWIMitarbeiterQSTErstellenViewMessage>(this);
                WeakReferenceMessenger.Default.UnregisterAll(this);
                DataContext = null;
            }
        }
    }
}
