using GalneLor.Utilities;
using System.Windows.Controls;

namespace GalneLor.Fibu
{
    /// <summary>
    /// The bookkeeping periods in a module panel (opened by the module content view, which cleans
    /// it up through IAOCleanup when the panel closes).
    /// </summary>
    public partial class UCPeriodenVerwaltungView : UserControl, IAOCleanup
    {
        public UCPeriodenVerwaltungView()
        {
            InitializeComponent();
        }

        public void AOCleanup()
        {
            if (DataContext is IAOCleanup cleaner)
            {
                cleaner.AOCleanup();
                DataContext = null;
            }
        }
    }
}
