/*
 * A WPF user control whose cleanup passes teardown to its data context, removes its own messenger
 * registrations, then detaches that context.
 */
using GalneLor.Utilities;
using System.Windows.Controls;

namespace GalneLor.Lohn;

/// <summary>
/// Interaction logic for UCWaehrungUmrechnungsKursView.xaml
/// </summary>
public partial class UCWaehrungUmrechnungsKursView : UserControl, IAOCleanup
{
	public UCWaehrungUmrechnungsKursView()
	{
		InitializeComponent();
	}

	public void AOCleanup()
	{
		if (DataContext != null)
		{
			((IAOCleanup)DataContext).AOCleanup();
			CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.UnregisterAll(this);
			// Clearing the context makes any later AOCleanup call skip this block.
			DataContext = null;
		}
	}
}
