/*
 * Wait window that closes itself on a message from its view model. The constructor subscribes to
 * that message before InitializeComponent, and the handler turns an Abbruch action into
 * DialogResult false and any other action into true before closing. Cleanup tears down the view
 * model and the subscriptions.
 */
using System;
using System.Windows;
using System.Windows.Markup;

using CommunityToolkit.Mvvm.Messaging;

using GalneLor.Utilities.AOMessage;
using DevExpress.Xpf.Core;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Interaktionslogik für WIMandantDatenbankWaitView.xaml
    /// </summary>
    public partial class WIMandantDatenbankWaitView : DXWindow
    {
        public WIMandantDatenbankWaitView()
        {
            //Nachricht vom ViewModel an View
            WeakReferenceMessenger.Default.Register<CloseWIMandantDatenbankWaitViewMessage>(this, (r, m) =>
            {
                CloseExecute(m.Action);
            });

            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        private void CloseExecute(MessageEnumCloseAction pAction)
        {
            if (pAction == MessageEnumCloseAction.Abbruch)
            {
                this.DialogResult = false;
            }
            else
            {
                this.DialogResult = true;
            }

            MandantDatenbankWaitAusfuehrenDXWindow.Close();
        }

        public void Cleanup()
        {
            // After the first call DataContext is null, so calling Cleanup again does nothing; the
            // cast requires the DataContext to be this view model type.
            if (DataContext != null)
            {
                ((WIMandantDatenbankWaitViewModel)DataContext).Cleanup();
                WeakReferenceMessenger.Default.Unregister<string>(this);
                WeakReferenceMessenger.Default.UnregisterAll(this);

                DataContext = null;
            }
        }
    }
}
