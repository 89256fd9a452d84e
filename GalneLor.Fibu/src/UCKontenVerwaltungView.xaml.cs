using GalneLor.Utilities;
using System.Windows.Controls;

namespace GalneLor.Fibu
{
    /// <summary>
    /// The chart of accounts of the current period in a module panel (opened by the module content view, which cleans
    /// it up through IAOCleanup when the panel closes).
    /// </summary>
    public partial class UCKontenVerwaltungView : UserControl, IAOCleanup
    {
        public UCKontenVerwaltungView()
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
