/*
 * Code-behind for a user control where F4 in a text edit opens or closes the memoMandantAdresse
 * popup, and closing that popup puts focus back on textEditMandantID.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using DevExpress.Xpf.Editors;

using GalneLor.BelnoLor.ViewModel;


namespace GalneLor.BelnoLor.View
{
  /// <summary>
  /// Interaktionslogik für UCMandantDirektAufrufView.xaml
  /// </summary>
  public partial class UCMandantDirektAufrufView : UserControl
  {
    public UCMandantDirektAufrufView()
    {
      InitializeComponent();
    }

    private void TextEdit_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.F4)
      {
        // Pressing F4 flips the current state, so the same key both opens and closes the popup.
        memoMandantAdresse.IsPopupOpen = !memoMandantAdresse.IsPopupOpen;
      }
    }

    private void memoMandantAdresse_PopupClosed(object sender, ClosePopupEventArgs e)
    {
      // Focus goes back to the ID field whenever the popup closes.
      textEditMandantID.Focus();
    }
  }
}
