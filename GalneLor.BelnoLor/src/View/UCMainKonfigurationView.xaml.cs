/*
 * Configuration screen's code-behind: messenger focus requests move the focus to the named
 * control, and AOCleanup releases the view model and the messenger registration.
 */
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.BelnoLor.View
{
	/// <summary>
	/// Configuration: application settings, user settings and the system database backup.
	/// </summary>
	public partial class UCMainKonfigurationView : UserControl, IAOCleanup
	{
		public UCMainKonfigurationView()
		{
			WeakReferenceMessenger.Default.Register<SetFocusEelementUCMainKonfigurationViewMessage>(this, (r, m) =>
			{
				// A name that finds no UIElement in this view is ignored.
				if (FindName(m.ControlName) is UIElement lElement)
				{
					lElement.Focus();
				}
			});
			InitializeComponent();
		}

		public void AOCleanup()
		{
			// Clearing DataContext at the end makes a second call do nothing.
			if (DataContext != null)
			{
				((IAOCleanup)DataContext).AOCleanup();
				WeakReferenceMessenger.Default.UnregisterAll(this);
				DataContext = null;
			}
		}
	}
}
