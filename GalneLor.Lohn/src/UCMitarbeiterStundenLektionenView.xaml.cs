using GalneLor.Utilities;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Grid;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Interaction logic for UCMitarbeiterStundenLektionenView.xaml
    /// </summary>
    public partial class UCMitarbeiterStundenLektionenView : UserControl, IAOCleanup
    {
        public UCMitarbeiterStundenLektionenView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Aufräumarbeiten
        /// </summary>
        public void AOCleanup()
        {
            // DataContext is the view model created in the XAML; the cast throws if it was
            // replaced by an object that is not IAOCleanup. Setting it to null below makes a
            // second call do nothing.
            if (DataContext != null)
            {
                ((IAOCleanup)DataContext).AOCleanup();
                WeakReferenceMessenger.Default.UnregisterAll(this);
                // Clearing DataContext drops the grid's binding to ListStundenLektionen, so the
                // view no longer holds the view model.
                DataContext = null;
            }
        }
    }
}
