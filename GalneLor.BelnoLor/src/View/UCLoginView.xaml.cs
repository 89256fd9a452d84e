using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.BelnoLor.View
{
	/// <summary>
	/// Login (user management or password protection); the view model moves the focus by name.
	/// </summary>
	public partial class UCLoginView : UserControl, IAOCleanup
	{
		public UCLoginView()
		{
			WeakReferenceMessenger.Default.Register<SetFocusEelementUCLoginViewModelMessage>(this, (r, m) =>
			{
				if (FindName(m.ControlName) is UIElement lElement)
				{
					lElement.Focus();
				}
			});
			InitializeComponent();
		}

		public void AOCleanup()
		{
			if (DataContext != null)
			{
				((IAOCleanup)DataContext).AOCleanup();
				WeakReferenceMessenger.Default.UnregisterAll(this);
				DataContext = null;
			}
		}
	}
}
