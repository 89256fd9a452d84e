using GalneLor.Utilities;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Content of WILohnNachAustrittMitarbeiterView: the bases of one employee after exit, with
    /// paging between the employees and a change of the selected basis (UCLohnNachAustrittMitarbeiterViewModel).
    /// </summary>
    public partial class UCLohnNachAustrittMitarbeiterView : UserControl, IAOCleanup
    {
        public UCLohnNachAustrittMitarbeiterView()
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
