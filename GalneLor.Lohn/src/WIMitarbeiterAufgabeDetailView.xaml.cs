using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Dialog of one task of an employee. It shows the editor the view model puts in
    /// AktuellerContent and closes on CloseWIMitarbeiterAufgabeDetailViewMessage.
    /// </summary>
    public partial class WIMitarbeiterAufgabeDetailView : DXWindow, IAOCleanup
    {
        public WIMitarbeiterAufgabeDetailView()
        {
            WeakReferenceMessenger.Default.Register<CloseWIMitarbeiterAufgabeDetailViewMessage>(this, (r, m) => Close());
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
