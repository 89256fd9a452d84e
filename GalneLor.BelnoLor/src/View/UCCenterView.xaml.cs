using System.Windows.Controls;

namespace GalneLor.BelnoLor.View
{
	/// <summary>
	/// The Center: tiles for clients, users, configuration, backup, update and licensing. Created
	/// once by MainCenterViewModel and kept while the program runs.
	/// </summary>
	public partial class UCCenterView : UserControl
	{
		public UCCenterView()
		{
			InitializeComponent();
		}
	}
}
