/*
 * Code-behind of the log screen that only loads its markup and passes cleanup on to its view
 * model.
 */
using GalneLor.Utilities;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Module view of UCElektronischeLohnmeldungLogfileViewModel (the ELM log screen).
    /// </summary>
    public partial class UCElektronischeLohnmeldungLogfileView : UserControl, IAOCleanup
    {
        public UCElektronischeLohnmeldungLogfileView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Does nothing for any other DataContext, and leaves the DataContext set afterwards.
        /// </summary>
        public void AOCleanup()
        {
            (DataContext as UCElektronischeLohnmeldungLogfileViewModel)?.AOCleanup();
        }
    }
}
