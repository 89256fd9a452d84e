using GalneLor.Utilities;
using DevExpress.Xpf.Core;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Transfer dialog of a payment order (WIZahlungsauftragUeberweisenViewModel): writes the pain.001 file.
    /// </summary>
    public partial class WIZahlungsauftragUeberweisenView : DXWindow, IAOCleanup
    {
        public WIZahlungsauftragUeberweisenView()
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
