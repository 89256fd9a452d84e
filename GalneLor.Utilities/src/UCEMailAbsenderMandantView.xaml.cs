using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using GalneLor.Global;

using CommunityToolkit.Mvvm.Messaging;

namespace GalneLor.Utilities;

/// <summary>
/// Interaktionslogik für UCEMailAbsenderMandantView.xaml
/// </summary>
public partial class UCEMailAbsenderMandantView : UserControl, IAOCleanup
{
    /// <summary>
    /// Listens for focus requests from other parts of the program. Registration happens before
    /// InitializeComponent, so a message arriving during construction would reach a grid that does
    /// not exist yet.
    /// </summary>
    public UCEMailAbsenderMandantView()
    {
        WeakReferenceMessenger.Default.Register<AOMessage.SetFocusedRowUCEMailAbsenderMandantViewMessage>(this, (r, m) =>
        {
            this.SetFocusedRow(m.Index);
        });
        WeakReferenceMessenger.Default.Register<AOMessage.SetFocusedOnGridUCEMailAbsenderMandantViewMessage>(this, (r, m) =>
        {
            this.SetFocusedOnGirdRow(m.Index);
        });

        InitializeComponent();
    }

    /// <summary>
    /// Setzt den Focus auf dem Grid der Absender
    /// 1. Suche die Zeile mit dem Index (aus dem Grid)
    /// 2. Wenn etwas gefunden wurde -> Zeile fokussieren
    /// 3. Focus auf das Grid setzen
    /// </summary>
    /// <param name="ListIndex"></param>
    private void SetFocusedRow(int ListIndex)
    {
        // Suche Zeile auf dem Grid
        var index = gridControlEMailAbsender.GetRowHandleByListIndex(ListIndex);

        // GetRowHandleByListIndex yields a negative handle when the list index has no row; then
        // only keyboard focus moves and the current row stays.
        if (index >= 0)
        {
            tableViewEMailAbsender.FocusedRowHandle = index;
        }

        // Focus Setzen
        AALGlobal.PutFocusOnControl(tableViewEMailAbsender);
    }

    /// <summary>
    /// Setzt den Focus auf eine Zeile im Grid der Absender
    /// 1. Wenn die Zeile gültig ist -> Zeile fokussieren
    /// 2. Focus auf das Grid setzen
    /// </summary>
    /// <param name="row"></param>
    private void SetFocusedOnGirdRow(int row)
    {
        // A negative row is ignored, but the grid still receives focus.
        if (row >= 0)
        {
            // Focus setzen
            tableViewEMailAbsender.MoveFocusedRow(row);
        }

        // Focus Setzen
        AALGlobal.PutFocusOnControl(tableViewEMailAbsender);
    }

    public void AOCleanup()
    {
        // The view model comes from the control's resources; it is cleaned up once and detached,
        // so a second call skips it.
        if (DataContext != null)
        {
            ((IAOCleanup)DataContext).AOCleanup();
            DataContext = null;
        }
        WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedRowUCEMailAbsenderMandantViewMessage>(this);
        WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedOnGridUCEMailAbsenderMandantViewMessage>(this);

        // UnregisterAll also drops any other registration of this control, so the two typed calls
        // above are covered by it.
        WeakReferenceMessenger.Default.UnregisterAll(this);
    }

}
