/*
 * Message box window that closes itself when a CloseWIMsgBoxViewMessage arrives; AOCleanup hands
 * cleanup to its view model and drops the registration.
 */
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;

namespace GalneLor.BelnoLor.View
{
	/// <summary>
	/// Message box with a list of validation messages (AALTools.AOCEShowMsgBox).
	/// </summary>
	public partial class WIMsgBoxView : DXWindow, IAOCleanup
	{
		public WIMsgBoxView()
		{
			WeakReferenceMessenger.Default.Register<CloseWIMsgBoxViewMessage>(this, (r, m) => Close());
			InitializeComponent();
		}

		public void AOCleanup()
		{
			// The DataContext must implement IAOCleanup; once it is cleared, later calls do
			// nothing.
			if (DataContext != null)
			{
				((IAOCleanup)DataContext).AOCleanup();
				WeakReferenceMessenger.Default.UnregisterAll(this);
				DataContext = null;
			}
		}
	}
}
