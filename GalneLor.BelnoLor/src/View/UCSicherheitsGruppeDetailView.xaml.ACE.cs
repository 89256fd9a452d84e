/*
 * Code-behind for a detail user control that focuses its single text field, textEditBezeichnung,
 * whenever a SetFocusEelementUSicherheitsGruppeDetailViewModelMessage arrives through the
 * WeakReferenceMessenger. AOCleanup cleans up the view model, ends the message registrations and
 * clears the DataContext.
 */
using GalneLor.BelnoLor.View;
using GalneLor.BelnoLor.ViewModel;
using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using static System.Reflection.Metadata.BlobBuilder;
using System.Windows.Threading;

namespace GalneLor.BelnoLor.View
{
    /// <summary>
    /// Interaktionslogik für UCSicherheitsGruppeDetailView.xaml
    /// </summary>
    public partial class UCSicherheitsGruppeDetailView : UserControl, IAOCleanup
    {
        public UCSicherheitsGruppeDetailView()
        {
            // Message GenericMessageString Set Focus Element
            WeakReferenceMessenger.Default.Register<SetFocusEelementUSicherheitsGruppeDetailViewModelMessage>(this, (r, m) =>
            {
                // ControlName is passed on unchanged; the messenger keeps only a weak reference to
                // this view.
                SetFocusOnElement(m.ControlName);
            });

            // textEditBezeichnung, which the handler uses, exists only after this call.
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        private void SetFocusOnElement(string pAction)
        {
            // Both branches focus the same field, so any name, including null or an unknown one,
            // ends with textEditBezeichnung focused.
            if (pAction == nameof(textEditBezeichnung))
            {
                textEditBezeichnung.Focus();
                return;
            }
            textEditBezeichnung.Focus();
        }

        public void AOCleanup()
        {
            // The body runs only while a DataContext is set, so calls after the first do nothing;
            // the DataContext must implement IAOCleanup or the cast throws.
            if (this.DataContext != null)
            {
                ((IAOCleanup)(this.DataContext)).AOCleanup();
                // deregister all messager
                WeakReferenceMessenger.Default.Unregister<SetFocusEelementUSicherheitsGruppeDetailViewModelMessage>(this);
                WeakReferenceMessenger.Default.UnregisterAll(this);
                this.DataContext = null;
            }
        }
    }
}
