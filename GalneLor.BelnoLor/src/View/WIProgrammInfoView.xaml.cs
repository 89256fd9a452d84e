/*
 * Program info window; AOCleanup passes cleanup to its view model, which must implement
 * IAOCleanup, then clears the DataContext.
 */
using GalneLor.Utilities;
using DevExpress.Xpf.Core;

namespace GalneLor.BelnoLor.View
{
	/// <summary>
	/// Program info dialog (MainCenterViewModel.ProgrammInfoDialog).
	/// </summary>
	public partial class WIProgrammInfoView : DXWindow, IAOCleanup
	{
		public WIProgrammInfoView()
		{
			InitializeComponent();
		}

		public void AOCleanup()
		{
			if (DataContext != null)
			{
				((IAOCleanup)DataContext).AOCleanup();
				DataContext = null;
			}
		}
	}
}
