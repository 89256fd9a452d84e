/*
 * Window hosting an initialization wizard that is driven entirely by messenger messages. It closes
 * itself on either of two messages and shows or hides its AOWIInitAppl element on a visibility
 * message. All three handlers are registered in the constructor, before InitializeComponent, and
 * are removed in AOCleanup together with the view model's own cleanup.
 */
using GalneLor.BelnoLor.ViewModel;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.BelnoLor.View
{
	/// <summary>
	/// Interaktionslogik für WIInitialisierungsWizardView.xaml
	/// </summary>
	public partial class WIInitialisierungsWizardView : DXWindow, IAOCleanup
	{
		public WIInitialisierungsWizardView()
		{
			// The wizard also closes once the application-load message for the center view is
			// sent, not only on its explicit close message.
			WeakReferenceMessenger.Default.Register<OnApplicationLoadUCCenterViewMessage>(this, (r, m) =>
			{
				CloseExecute();
			});
			WeakReferenceMessenger.Default.Register<CloseWIInitalisierungsWizardViewMessage>(this, (r, m) =>
			{
				CloseExecute();
			});
			WeakReferenceMessenger.Default.Register<SetWindowsVisibilityMessage>(this, (r, m) =>
			{
				SetWindowsVisibility(m.Visibility);
			});
			InitializeComponent();
		}
		private void CloseExecute()
		{
			this.Close();
		}
		private void SetWindowsVisibility(bool pVisibility)
		{
			// False uses Hidden rather than Collapsed, so the element stays invisible but keeps
			// its layout space.
			if(pVisibility == true)
			{
				this.AOWIInitAppl.Visibility = Visibility.Visible;
			}
			else
			{
				this.AOWIInitAppl.Visibility = Visibility.Hidden;
			}
		}

		#region IAOCleanup
		public void AOCleanup()
		{
			// Skipped when DataContext is already null; otherwise the DataContext must implement
			// IAOCleanup or the cast throws.
			if (this.DataContext != null)
			{
				((IAOCleanup)this.DataContext).AOCleanup();
				WeakReferenceMessenger.Default.Unregister<OnApplicationLoadUCCenterViewMessage>(this);
				WeakReferenceMessenger.Default.Unregister<CloseWIInitalisierungsWizardViewMessage>(this);
				WeakReferenceMessenger.Default.Unregister<SetWindowsVisibilityMessage>(this);
				WeakReferenceMessenger.Default.UnregisterAll(this);
				this.DataContext = null;
			}
		}
		#endregion
	}
}
