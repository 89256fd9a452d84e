/*
 * A user control whose cleanup forwards to its data context, drops its messenger registrations and
 * detaches the data context.
 */
using GalneLor.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.BelnoLor.View;

public partial class UCMainMandantView : UserControl, IAOCleanup
{
    public UCMainMandantView()
    {
        InitializeComponent();
    }

    public void AOCleanup()
    {
        // DataContext is cleared below, so repeat calls do nothing.
        if (DataContext != null)
        {
            ((IAOCleanup)DataContext).AOCleanup();
            CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.UnregisterAll(this);
            DataContext = null;
        }
    }
}
