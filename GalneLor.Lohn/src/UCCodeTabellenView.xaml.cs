/*
 * Moves keyboard focus to a chosen row in one of three DevExpress grids (Abteilung, Gruppe,
 * Sprache) when messages arrive through the shared WeakReferenceMessenger. Each grid has two
 * handlers. One converts a bound-list index to a row handle, and the other moves the focused row
 * by the number it is given. Both handlers end by putting focus on the grid's table view, even
 * when the row is skipped. The constructor subscribes to six message types, and AOCleanup releases
 * the view model and the subscriptions.
 */
using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows.Controls;

namespace GalneLor.Lohn;
/// <summary>
/// Interaktionslogik für UCCodeTabellenView.xaml
/// </summary>
public partial class UCCodeTabellenView : UserControl, IAOCleanup
{
    /// <summary>
    /// Konstruktor
    /// </summary>
    public UCCodeTabellenView()
    {
        // Handlers are registered before InitializeComponent, and each one passes the message's
        // Index straight to the matching private method.
        WeakReferenceMessenger.Default.Register<SetFocusedRowAbteilungUCCodeTabellenViewMessage>(this, (r, m) =>
        {
            SetFocusedRowAbteilung(m.Index);
        });
        WeakReferenceMessenger.Default.Register<SetFocusedOnGridAbteilungUCCodeTabellenViewMessage>(this, (r, m) =>
        {
            SetFocusedOnGirdRowAbteilung(m.Index);
        });
        WeakReferenceMessenger.Default.Register<SetFocusedRowGruppeUCCodeTabellenViewMessage>(this, (r, m) =>
        {
            SetFocusedRowGruppe(m.Index);
        });
        WeakReferenceMessenger.Default.Register<SetFocusedOnGridGruppeUCCodeTabellenViewMessage>(this, (r, m) =>
        {
            SetFocusedOnGirdRowGruppe(m.Index);
        });
        WeakReferenceMessenger.Default.Register<SetFocusedRowSpracheUCCodeTabellenViewMessage>(this, (r, m) =>
        {
            SetFocusedRowSprache(m.Index);
        });
        WeakReferenceMessenger.Default.Register<SetFocusedOnGridSpracheUCCodeTabellenViewMessage>(this, (r, m) =>
        {
            SetFocusedOnGirdRowSprache(m.Index);
        });
        InitializeComponent();

        // AllowInfiniteGridSize is a static DevExpress setting, so assigning it here affects every
        // grid in the process, not only the three in this view.
        DevExpress.Xpf.Grid.DataControlBase.AllowInfiniteGridSize = true;
    }


    /// <summary>
    /// Setzt den Fokus auf der Abteilung Tabelle in die übergebene Zeile
    /// </summary>
    private void SetFocusedOnGirdRowAbteilung(int row)
    {
        // A negative row such as -1 leaves the current row unchanged, but the table still receives
        // focus below.
        if (row >= 0)
        {
            tableViewAbteilung.MoveFocusedRow(row);
        }
        AALGlobal.PutFocusOnControl(tableViewAbteilung);
    }

    /// <summary>
    /// Takes a position in the bound list rather than a grid row. Sorting or grouping can make the
    /// two differ, so the index is translated to a row handle first.
    /// </summary>
    private void SetFocusedRowAbteilung(int ListIndex)
    {
        int gridIndex = gridControlAbteilung.GetRowHandleByListIndex(ListIndex);
        // A negative handle means no grid row matched the list index, so the focused row stays
        // where it was.
        if (gridIndex >= 0)
        {
            tableViewAbteilung.FocusedRowHandle = gridIndex;
        }
        AALGlobal.PutFocusOnControl(tableViewAbteilung);
    }



    /// <summary>
    /// Setzt den Fokus auf der Gruppe Tabelle in die übergebene Zeile
    /// </summary>
    private void SetFocusedOnGirdRowGruppe(int row)
    {
        if (row >= 0)
        {
            tableViewGruppe.MoveFocusedRow(row);
        }
        AALGlobal.PutFocusOnControl(tableViewGruppe);
    }

    private void SetFocusedRowGruppe(int ListIndex)
    {
        int gridIndex = gridControlGruppe.GetRowHandleByListIndex(ListIndex);
        if (gridIndex >= 0)
        {
            tableViewGruppe.FocusedRowHandle = gridIndex;
        }
        AALGlobal.PutFocusOnControl(tableViewGruppe);
    }





    /// <summary>
    /// Setzt den Fokus auf der Sprache Tabelle in die übergebene Zeile
    /// </summary>
    private void SetFocusedOnGirdRowSprache(int row)
    {
        if (row >= 0)
        {
            tableViewSprache.MoveFocusedRow(row);
        }
        AALGlobal.PutFocusOnControl(tableViewSprache);
    }

    private void SetFocusedRowSprache(int ListIndex)
    {
        int gridIndex = gridControlSprache.GetRowHandleByListIndex(ListIndex);
        if (gridIndex >= 0)
        {
            tableViewSprache.FocusedRowHandle = gridIndex;
        }
        AALGlobal.PutFocusOnControl(tableViewSprache);
    }



    /// <summary>
    /// Gibt die vorher alloziierten Ressourcen frei
    /// </summary>
    public void AOCleanup()
    {
        // Runs only while a DataContext is set, and that DataContext must implement IAOCleanup or
        // the cast throws. Clearing it at the end makes a second call do nothing. If DataContext
        // is already null, the message subscriptions stay in place.
        if (DataContext != null)
        {
            ((IAOCleanup)DataContext).AOCleanup();
            WeakReferenceMessenger.Default.Unregister<SetFocusedRowAbteilungUCCodeTabellenViewMessage>(this);
            WeakReferenceMessenger.Default.Unregister<SetFocusedRowGruppeUCCodeTabellenViewMessage>(this);
            WeakReferenceMessenger.Default.Unregister<SetFocusedRowSpracheUCCodeTabellenViewMessage>(this);
            WeakReferenceMessenger.Default.Unregister<SetFocusedOnGridAbteilungUCCodeTabellenViewMessage>(this);
            WeakReferenceMessenger.Default.Unregister<SetFocusedOnGridGruppeUCCodeTabellenViewMessage>(this);
            WeakReferenceMessenger.Default.Unregister<SetFocusedOnGridSpracheUCCodeTabellenViewMessage>(this);
            // UnregisterAll removes every remaining registration of this view on the default
            // messenger.
            WeakReferenceMessenger.Default.UnregisterAll(this);
            DataContext = null;
        }
    }
}
