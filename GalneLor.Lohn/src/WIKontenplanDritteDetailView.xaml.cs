using GalneLor.Utilities;
using DevExpress.Xpf.Core;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Dialog of one third-party account. It shows the editor the view model puts in
    /// AktuellerContent; the editor closes it through its StartOwnerWindow.
    /// </summary>
    public partial class WIKontenplanDritteDetailView : DXWindow, IAOCleanup
    {
        public WIKontenplanDritteDetailView()
        {
            InitializeComponent();
        }

        public void AOCleanup()
        {
            if (DataContext == null)
                return;
            ((IAOCleanup)DataContext).AOCleanup();
            DataContext = null;
        }
    }
}
