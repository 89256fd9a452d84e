using DevExpress.Xpf.Core;
using System.Windows;

namespace GalneLor.BelnoLor.View
{
    /// <summary>
    /// Dialog of WIKennwortAendernViewModel: the current password, the new one and its
    /// confirmation. Speichern closes it with the new password in ResultKennwort, Abbruch (or
    /// closing) leaves ResultKennwort empty.
    /// </summary>
    public partial class WIKennwortAendernView : DXWindow
    {
        public WIKennwortAendernView()
        {
            InitializeComponent();
        }

        // The button's command (run after this handler) puts the new password in ResultKennwort.
        private void OnSpeichern(object sender, RoutedEventArgs e) => DialogResult = true;

        // A Command on the IsCancel button keeps WPF from closing the dialog; the command (run after this handler)
        // empties ResultKennwort.
        private void OnAbbruch(object sender, RoutedEventArgs e) => DialogResult = false;
    }
}
