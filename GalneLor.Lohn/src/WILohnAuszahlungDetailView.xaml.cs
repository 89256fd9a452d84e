using GalneLor.Utilities;
using DevExpress.Xpf.Core;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Payment-way dialog of a payout (WILohnAuszahlungDetailViewModel): one of the employee's active payment ways.
    /// </summary>
    public partial class WILohnAuszahlungDetailView : DXWindow, IAOCleanup
    {
        public WILohnAuszahlungDetailView()
        {
            InitializeComponent();
        }

        public void AOCleanup()
        {
            if (DataContext is IAOCleanup lCleanup)
                lCleanup.AOCleanup();
            DataContext = null;
        }
    }
}
