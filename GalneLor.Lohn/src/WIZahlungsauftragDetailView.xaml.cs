using GalneLor.Utilities;
using DevExpress.Xpf.Core;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Payment order dialog (WIZahlungsauftragDetailViewModel): designation, debit account and the payouts of the order.
    /// </summary>
    public partial class WIZahlungsauftragDetailView : DXWindow, IAOCleanup
    {
        public WIZahlungsauftragDetailView()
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
