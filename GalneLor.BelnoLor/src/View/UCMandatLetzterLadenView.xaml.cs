/*
 * Code-behind for a user control that only loads its XAML.
 */
using System.Windows.Controls;
using GalneLor.BelnoLor.ViewModel;


namespace GalneLor.BelnoLor.View
{
  public partial class UCMandatLetzterLadenView : UserControl
  {
    public UCMandatLetzterLadenView()
    {
      InitializeComponent();
    }
  }
}
