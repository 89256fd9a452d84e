using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using GalneLor.Global;

using CommunityToolkit.Mvvm.Messaging;

namespace GalneLor.Utilities;

/// <summary>
/// Interaktionslogik für UCEMailVorlageMandantView.xaml
/// </summary>
public partial class UCEMailVorlageMandantView : UserControl, IAOCleanup
{
    /// <summary>
    /// Handlers are registered before InitializeComponent; a request handled earlier would find no
    /// grid controls.
    /// </summary>
    public UCEMailVorlageMandantView()
    {
        WeakReferenceMessenger.Default.Register<AOMessage.SetFocusedRowUCEMailVorlageMandantViewMessage>(this, (r, m) =>
        {
            this.SetFocusedRow(m.Index);
        });
        WeakReferenceMessenger.Default.Register<AOMessage.SetFocusedOnGridUCEMailVorlageMandantViewMessage>(this, (r, m) =>
        {
            this.SetFocusedOnGirdRow(m.Index);
        });

        InitializeComponent();
    }

    /// <summary>
    /// Setzt den Focus auf dem Grid der Vorlagen
    /// 1. Suche die Zeile mit dem Index (aus dem Grid)
    /// 2. Wenn etwas gefunden wurde -> Zeile fokussieren
    /// 3. Focus auf das Grid setzen
    /// </summary>
    /// <param name="ListIndex"></param>
    private void SetFocusedRow(int ListIndex)
    {
        // Suche Zeile auf dem Grid
        var index = gridControlEMailVorlage.GetRowHandleByListIndex(ListIndex);

        // A negative handle means the list index maps to no row; the focused row then stays as it
        // was.
        if (index >= 0)
        {
            tableViewEMailVorlage.FocusedRowHandle = index;
        }

        // Focus Setzen
        AALGlobal.PutFocusOnControl(tableViewEMailVorlage);
    }

    /// <summary>
    /// Setzt den Focus auf eine Zeile im Grid der Vorlagen
    /// 1. Wenn die Zeile gültig ist -> Zeile fokussieren
    /// 2. Focus auf das Grid setzen
    /// </summary>
    /// <param name="row"></param>
    private void SetFocusedOnGirdRow(int row)
    {
        // Negative rows are skipped; focus still goes to the template grid.
        if (row >= 0)
        {
            // Focus setzen
            tableViewEMailVorlage.MoveFocusedRow(row);
        }

        // Focus Setzen
        AALGlobal.PutFocusOnControl(tableViewEMailVorlage);
    }

    public void AOCleanup()
    {
        // DataContext is set to null after cleanup, so repeated calls do not clean the view model
        // twice.
        if (DataContext != null)
        {
            ((IAOCleanup)DataContext).AOCleanup();
            DataContext = null;
        }
        WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedRowUCEMailVorlageMandantViewMessage>(this);
        WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedOnGridUCEMailVorlageMandantViewMessage>(this);

        // Removes every remaining registration of this control, including the two above.
        WeakReferenceMessenger.Default.UnregisterAll(this);
    }

}
