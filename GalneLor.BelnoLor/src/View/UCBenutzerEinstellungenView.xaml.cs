/*
 * Code-behind for a language settings user control that focuses its language combo box whenever a
 * focus message for this view model arrives through the weak-reference messenger. On cleanup, it
 * releases the view model and the messenger registrations.
 */
using GalneLor.BelnoLor.ViewModel;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.BelnoLor.View
{
	/// <summary>
	/// Interaktionslogik für UCBenutzerEinstellungenView.xaml
	/// </summary>
	public partial class UCBenutzerEinstellungenView : UserControl, IAOCleanup
	{
		public UCBenutzerEinstellungenView()
		{
			WeakReferenceMessenger.Default.Register<SetFocusEelementUCBenutzerEinstellungenViewModelMessage>(this, (r, m) =>
			{
				SetFocusOnElement(m.ControlName);
			});

			InitializeComponent();
		}
		private void OnLoaded(object sender, RoutedEventArgs e)
		{

		}
		private void SetFocusOnElement(string pAction)
		{
			// Both branches focus comboBoxEditSprache, so every message, whatever its ControlName,
			// ends with the combo box focused.
			if (pAction == "ComboBoxEditSprache")
			{
				this.comboBoxEditSprache.Focus();
			}
			else
			{
				this.comboBoxEditSprache.Focus();
			}
		}

		#region IAOCleanup
		public void AOCleanup()
		{
			// Requires a DataContext implementing IAOCleanup, otherwise the cast throws; setting
			// it to null turns later calls into no-ops.
			if (this.DataContext != null)
			{
				((IAOCleanup)this.DataContext).AOCleanup();
				WeakReferenceMessenger.Default.Unregister<SetFocusEelementUCBenutzerEinstellungenViewModelMessage>(this);
				WeakReferenceMessenger.Default.UnregisterAll(this);
				this.DataContext = null;
			}
		}
		#endregion
	}
}
