using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using System.Windows;

namespace GalneLor.Fibu 
{
    /// <summary>
    /// Interaction logic for WIKontenImportierenView.xaml
    /// </summary>
    public partial class WIKontenImportierenView : DXWindow, IAOCleanup
    {
        public WIKontenImportierenView()
        {
            // Registration happens before InitializeComponent, so a close message sent while the
            // view model is being built is already received.
            WeakReferenceMessenger.Default.Register<CloseWIKontenImportierenMessage>(this, (r, m) => { CloseExecute(m.Action); });

            InitializeComponent();
        }

        //--------------
        //Relay-Methode
        //--------------
        private void CloseExecute(MessageEnumCloseAction pAction)
        {
            Close();
        }

        #region IAOCleanup
        public void AOCleanup()
        {
            // DataContext is set to null at the end, which makes a second call do nothing. The
            // view model is cleaned up before the window's own registrations are removed.
            if (DataContext != null)
            {
                ((IAOCleanup)DataContext).AOCleanup();

                WeakReferenceMessenger.Default.Unregister<CloseWIKontenImportierenMessage>(this);
                WeakReferenceMessenger.Default.UnregisterAll(this);

                DataContext = null;
            }
        }
        #endregion IAOCleanup
    }
}
