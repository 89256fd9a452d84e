using System.Windows.Controls;

namespace GalneLor.BelnoLor.View
{
	/// <summary>
	/// Page of the initialisation wizard; its DataContext is the page's view model, given by the
	/// wizard's DataTemplate.
	/// </summary>
	public partial class UCInitialisierungsWizardDatanbanksystemView : UserControl
	{
		public UCInitialisierungsWizardDatanbanksystemView()
		{
			InitializeComponent();
		}
	}
}
