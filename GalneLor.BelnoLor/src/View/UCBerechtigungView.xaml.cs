/*
 * Code-behind for a tree-list user control: toggling a check box expands or collapses every node
 * under a wait cursor, and AOCleanup releases the data context and messenger registrations.
 */
using System.Windows;
using GalneLor.Global;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.Messaging;

namespace GalneLor.BelnoLor.View;

/// <summary>
/// UCBerechtigungView
/// </summary>
public partial class UCBerechtigungView : IAOCleanup
{
    public UCBerechtigungView()
    {
        InitializeComponent();
    }

    #region "Event-Methoden"
    private void checkEditExpand_Checked(object sender, RoutedEventArgs e)
    {
        AALGlobal.SetMouseCursorToWait();
        // The cursor is reset right after the expand or collapse call returns.
        treeListViewBerechtigung.ExpandAllNodes();
        AALGlobal.SetMouseCursorToNull();
    }

    private void checkEditExpand_Unchecked(object sender, RoutedEventArgs e)
    {
        AALGlobal.SetMouseCursorToWait();
        treeListViewBerechtigung.CollapseAllNodes();
        AALGlobal.SetMouseCursorToNull();
    }
    #endregion

    public void AOCleanup()
    {
        // Clearing DataContext at the end makes any later call do nothing.
        if (DataContext != null)
        {
            ((IAOCleanup)DataContext).AOCleanup();
            WeakReferenceMessenger.Default.UnregisterAll(this);
            DataContext = null;
        }
    }

}
