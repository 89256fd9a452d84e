/*
 * Code-behind for a settings user control that moves keyboard focus to one of its switches when a
 * focus message arrives through the weak-reference messenger. On cleanup, it tears down its view
 * model and its messenger registrations.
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
	/// Interaktionslogik für UCApplikationsEinstellungView.xaml
	/// </summary>
	public partial class UCApplikationsEinstellungView : UserControl, IAOCleanup
	{
		public UCApplikationsEinstellungView()
		{
			WeakReferenceMessenger.Default.Register<SetFocusEelementUCApplikationsEinstellungenViewModelMessage>(this, (r, m) =>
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
			// "SwitchKennwortschutz" focuses the SwitchPasswortschutz control, and any other name,
			// including null, falls back to SwitchBenutzerverwaltung.
			switch (pAction)
			{
				case "SwitchKennwortschutz":
					this.SwitchPasswortschutz.Focus();
					break;
				case "SwitchBenutzerverwaltung":
					this.SwitchBenutzerverwaltung.Focus();
					break;
				default:
					this.SwitchBenutzerverwaltung.Focus();
					break;
			}
		}

		#region IAOCleanup
		public void AOCleanup()
		{
			// Runs only while a DataContext is set, and that object must implement IAOCleanup or
			// the cast throws; clearing it afterwards makes a repeat call do nothing.
			if (this.DataContext != null)
			{
				((IAOCleanup)this.DataContext).AOCleanup();
				WeakReferenceMessenger.Default.Unregister<SetFocusEelementUCApplikationsEinstellungenViewModelMessage>(this);
				WeakReferenceMessenger.Default.UnregisterAll(this);
				this.DataContext = null;
			}
		}
		#endregion
	}
}
