using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    /// <summary>
    /// List of the QST corrections; the view model moves the grid's focused row through
    /// SetFocusedRowUCQuellensteuerKorrekturenViewMessage (list index) and
    /// SetFocusedOnGridRowUCQuellensteuerKorrekturenViewMessage (row handle), as in the canton list.
    /// </summary>
    public partial class UCQuellensteuerKorrekturenView : UserControl, IAOCleanup
    {
        public UCQuellensteuerKorrekturenView()
        {
            WeakReferenceMessenger.Default.Register<SetFocusedRowUCQuellensteuerKorrekturenViewMessage>(this, (r, m) => tableViewQSTKorrektur.FocusedRowHandle = gridControlQSTKorrektur.GetRowHandleByListIndex(m.Index));
            WeakReferenceMessenger.Default.Register<SetFocusedOnGridRowUCQuellensteuerKorrekturenViewMessage>(this, (r, m) => tableViewQSTKorrektur.FocusedRowHandle = m.Index);
            InitializeComponent();
        }

        public void AOCleanup()
        {
            if (DataContext == null)
                return;
            ((IAOCleanup)DataContext).AOCleanup();
            WeakReferenceMessenger.Default.UnregisterAll(this);
            DataContext = null;
        }
    }
}
