/*
 * WPF user control whose cleanup tears down its data context, drops its messenger registrations,
 * then detaches that context.
 */
using GalneLor.BelnoLor.ViewModel;
using GalneLor.Utilities;
using System.Windows.Controls;

namespace GalneLor.BelnoLor.View;

public partial class UCMsgBoxFehlerlisteView : UserControl, IAOCleanup
{
    public UCMsgBoxFehlerlisteView()
    {
        this.InitializeComponent();
    }

    #region #### IAOCleanup ####
    public void AOCleanup()
    {
        // Clearing DataContext below makes repeated calls do nothing; a non-null context must
        // implement IAOCleanup for the cast.
        if(DataContext is not null)
        {
            ((IAOCleanup)DataContext).AOCleanup();
            CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.UnregisterAll(this);
            this.DataContext = null;
        }
    }
    #endregion
}
