/*
 * Code-behind for a WPF user control that shows an employee's payroll data: a grid of wage types
 * with master-detail rows, a tree list of payouts, and a docked panel for choosing wage types. The
 * view model drives the control through WeakReferenceMessenger messages registered in the
 * constructor. Each message is mapped to a private method that moves focus, activates or hides the
 * panel, expands payout nodes, or loads and saves tree state through the AOLOTreeListView wrapper.
 * AOCleanup cleans up the DataContext, drops the message registrations and detaches the context.
 * The editor handlers select all text so that typing replaces it, and a double click toggles a
 * row's detail rows.
 */
using AOMessage = GalneLor.Utilities.AOMessage;
using GalneLor.Datenbank;
using GalneLor.Report;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    public partial class UCLohndatenMitarbeiterView : UserControl, IAOCleanup
    {
        //Tree
        private AOLOTreeListView MTreeListView;

        //Sortcolumn
        private void OnCustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            // Only the "Gruppe" column gets custom ordering; for any other column Handled stays
            // false and the grid sorts by its default rule.
            if (e.Column.FieldName == "Gruppe")
            {
                int group1 = GetGruppeIndex(e.Value1);
                int group2 = GetGruppeIndex(e.Value2);

                // Example: Stammdaten against any other group gives 10.CompareTo(20) = -1, so
                // Stammdaten comes first in ascending order; two non-Stammdaten groups both map to
                // 20, compare equal, and keep the grid's own order.
                e.Result = group1.CompareTo(group2);
                e.Handled = true;
            }
        }
        private int GetGruppeIndex(object pGruppe)
        {
            // Matches against the localized resource text, so the result follows the current
            // resource culture; the value must be non-null because ToString is called on it.
            if (pGruppe.ToString() == GalneLor.Resources.Resources.AOResource.TXT_Stammdaten)
            {
                return 10; // Stammdaten first
            }
            return 20; // Other groups
        }
        public UCLohndatenMitarbeiterView()
        {
            //SetFocusOnElement
            WeakReferenceMessenger.Default.Register<AOMessage.SetFocusEelementLohnartenAuswahlUCLohndatenMitarbeiterViewMessage>(this, (r, m) =>
            {
                // The handlers reach named XAML controls, so they assume the message arrives after
                // InitializeComponent has run.
                this.SetFocusOnElement(m.ControlName);
            });
            //ActivateLohnartenAuswahl
            WeakReferenceMessenger.Default.Register<AOMessage.SetActivateLohnartenAuswahlUCLohndatenMitarbeiterViewMessage>(this, (r, m) =>
            {
                this.SetActivateLohnartenAuswahl();
            });

            //CloseLohnartenAuswahl()
            WeakReferenceMessenger.Default.Register<AOMessage.CloseLohnartenAuswahlUCLohndatenMitarbeiterViewMessage>(this, (r, m) =>
            {
                this.CloseLohnartenAuswahl();
            });

            //ExpandAuszahlung()
            WeakReferenceMessenger.Default.Register<AOMessage.ExpandAuszahlungUCLohndatenMitarbeiterViewMessage>(this, (r, m) =>
            {
                this.ExpandAuszahlung();
            });

            //TreeViewLoadState
            WeakReferenceMessenger.Default.Register<AOMessage.TreeViewLoadStateAuszahlungUCLohndatenMitarbeiterViewMessage>(this, (r, m) =>
            {
                this.TreeViewLoadState();
            });
            //TreeViewSaveState
            WeakReferenceMessenger.Default.Register<AOMessage.TreeViewSaveStateAuszahlungUCLohndatenMitarbeiterViewMessage>(this, (r, m) =>
            {
                this.TreeViewSaveState();
            });
            InitializeComponent();
            // The wrapper takes treeListViewAuszahlung, which exists only after
            // InitializeComponent, so this line must come after it.
            this.MTreeListView = new AOLOTreeListView(treeListViewAuszahlung);
        }
        private void SetFocusedRow(int ListIndex)
        {
            int RowHandle = this.gridControlMitarbeiterLohnart.GetRowHandleByListIndex(ListIndex);
            // A negative handle means the list index has no row in the grid; the focused row then
            // stays unchanged, but the view still takes keyboard focus.
            if (RowHandle >= 0)
            {
                this.tableViewMitarbeiterLohnart.FocusedRowHandle = RowHandle;
            }
            tableViewMitarbeiterLohnart.Focus();
        }
        private void SetFocusOnElement(string pAction)
        {
            // Focus moves to the close button for every action first, so each case below only adds
            // to this.
            GalneLor.Global.AALGlobal.PutFocusOnControl(buttonSchliessen);
            switch (pAction)
            {
                case "dateEditAuszahlungsDatum":
                    if (gridControlMitarbeiterLohnart != null)
                    {
                        if (this.gridControlMitarbeiterLohnart.CurrentItem != null)
                        {
                            // For the date editor action, a current grid item is cleared and the
                            // method returns; with no current item it falls through and focus
                            // stays on the close button.
                            this.gridControlMitarbeiterLohnart.CurrentItem = null;
                            return;
                        }
                    }
                    break;
                case "buttonSchliessen":
                    GalneLor.Global.AALGlobal.PutFocusOnControl(buttonSchliessen);
                    break;
                default:
                    break;
            }
        }
        private void SetActivateLohnartenAuswahl()
        {
            try
            {
                // The panel field is null until InitializeComponent has created it, and the
                // messages are registered before that call.
                if (this.layouPanelLohnartenAuswahl != null)
                {
                    this.dockLayoutManagerLohnarten.Activate(this.layouPanelLohnartenAuswahl);
                }
            }
            catch (Exception ex)
            {
                // The innermost exception is logged and swallowed, so a failed docking call does
                // not propagate back to the message sender.
                GalneLor.Global.AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }

        private void CloseLohnartenAuswahl()
        {
            try
            {
                if (this.layouPanelLohnartenAuswahl != null)
                {
                    // Hides the root layout group that contains the panel, not only the panel
                    // itself, so everything else in that root goes with it.
                    DevExpress.Xpf.Docking.LayoutGroup root = DevExpress.Xpf.Docking.LayoutItemsHelper.GetRoot(this.layouPanelLohnartenAuswahl);
                    if (root != null)
                        this.dockLayoutManagerLohnarten.HideView(root);
                }
            }
            catch (Exception ex)
            {
                GalneLor.Global.AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }
        private void ExpandAuszahlung()
        {
            DevExpress.Xpf.Grid.TreeListNodeIterator IteratorAuszahlung = new DevExpress.Xpf.Grid.TreeListNodeIterator(this.treeListViewAuszahlung.Nodes, true);
            int AnzahlNodes = 0;
            while (IteratorAuszahlung.MoveNext())
            {
                // Only first-level payout entries whose Status is 10 are expanded, together with
                // all their descendants; other nodes keep their current expand state.
                if ((IteratorAuszahlung.Current.Content is AuszahlungLevel1)&&
                    ((AuszahlungLevel1)IteratorAuszahlung.Current.Content).Status == 10)
                {
                    IteratorAuszahlung.Current.ExpandAll();
                }
                AnzahlNodes = AnzahlNodes + 1;
            }
        }

        private void TreeViewLoadState()
        {
            // Load and save both delegate to the wrapper built in the constructor around
            // treeListViewAuszahlung.
            this.MTreeListView.LoadState();
        }
        private void TreeViewSaveState()
        {
            this.MTreeListView.SaveState();
        }

        private void ButtonHelpQSTDetail_Click(object sender, RoutedEventArgs e)
        {
            // The style is looked up in the control's own resources; if the key is missing, the
            // as-cast yields null and the flyout loses its explicit style.
            this.flyoutControlHilfe.Style = this.Resources["AMOHelpFlyoutControlOnElementRightStyle"] as Style;
        }

        public void AOCleanup()
        {
            // Requires the DataContext to implement IAOCleanup, since it is cast directly; with no
            // DataContext the method does nothing, including leaving the message registrations in
            // place.
            if (this.DataContext != null)
            {
                ((IAOCleanup)this.DataContext).AOCleanup();

                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusEelementLohnartenAuswahlUCLohndatenMitarbeiterViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetActivateLohnartenAuswahlUCLohndatenMitarbeiterViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.CloseLohnartenAuswahlUCLohndatenMitarbeiterViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.ExpandAuszahlungUCLohndatenMitarbeiterViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.TreeViewLoadStateAuszahlungUCLohndatenMitarbeiterViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.TreeViewSaveStateAuszahlungUCLohndatenMitarbeiterViewMessage>(this);
                // UnregisterAll removes any registration of this recipient that remains, beyond
                // the six message types listed above.
                WeakReferenceMessenger.Default.UnregisterAll(this);

                // Clearing the DataContext detaches the bindings, and the null check above turns a
                // second AOCleanup call into a no-op.
                this.DataContext = null;
            }
        }

        private void tableViewMitarbeiterLohnart_ShownEditor(object sender, EditorEventArgs e)
        {
            //Bei Click in EL alles markieren damit ueberschrieben werden kann
            if (e.Editor != null)
            {
                if (e.Editor is TextEdit editor)
                {
                    // The selection is deferred through the dispatcher so that it runs after the
                    // editor has been shown; selecting the whole display text lets a typed value
                    // overwrite the old one.
                    Dispatcher.BeginInvoke(new Action(()
                            => { editor.Select(0, editor.DisplayText.Length); }));
                }
            }
        }
        private void tableViewMitarbeiterLohnartDetail_ShownEditor(object sender, EditorEventArgs e)
        {

            //Bei Click in EL alles markieren damit ueberschrieben werden kann
            if (e.Editor != null)
            {
                if (e.Editor is TextEdit editor)
                {
                    // Same select-all behaviour as in the master view, applied to editors in the
                    // detail view.
                    Dispatcher.BeginInvoke(new Action(()
                            => { editor.Select(0, editor.DisplayText.Length); }));
                }
            }
        }

        private void tableViewMitarbeiterLohnart_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            //Nicht in GroupRow rein
            bool Abbruch = false;
            // Each check runs only if the earlier ones passed, so e, Source and SelectedItem are
            // never dereferenced when they are null.
            if (e == null) { Abbruch = true; }
            if (Abbruch == false && e.Source == null) { Abbruch = true; }
            if (Abbruch == false && e.Source.DataControl.SelectedItem == null) { Abbruch = true; }
            // Only rows whose selected item is an AALStrukLohndatenZeile continue; any other item,
            // such as a group row, ends the handler here.
            if (Abbruch == false && e.Source.DataControl.SelectedItem is GalneLor.Global.AALStrukLohndatenZeile)
            {
                GalneLor.Model.AMAMOLOLohndatenLA LohndatenLA = ((GalneLor.Global.AALStrukLohndatenZeile)e.Source.DataControl.SelectedItem).LohndatenLA;

                //Kinder-Detail
                if (LohndatenLA != null)
                {
                    if (LohndatenLA.ListLADetail != null)
                    {
                        // The row to toggle is taken from the click's HitInfo row handle, not from
                        // the selected item, and the toggle flips the current expanded state of
                        // that master row.
                        if (LohndatenLA.ListLADetail.Count > 0)
                        {
                            //Expand Detail ist von div Einstellungen abhängig|Z.B: nur gekappte Lohnarten inkl. Detail anzeigen
                            if (tableViewMitarbeiterLohnart.Grid.IsMasterRowExpanded(e.HitInfo.RowHandle, null) == false)
                            {
                                this.tableViewMitarbeiterLohnart.Grid.ExpandMasterRow(e.HitInfo.RowHandle, null);
                            }
                            else
                            {
                                this.tableViewMitarbeiterLohnart.Grid.CollapseMasterRow(e.HitInfo.RowHandle, null);
                            }
                        }
                    }

                    //QST-Detail Korrektur
                    if (LohndatenLA.ListLADetailQSTKorrektur != null)
                    {
                        // The QST correction list toggles the same master row by the same rule,
                        // and it is checked independently of the detail list above.
                        if (LohndatenLA.ListLADetailQSTKorrektur.Count > 0)
                        {
                            //Expand Detail ist von div Einstellungen abhängig|Z.B: nur gekappte Lohnarten inkl. Detail anzeigen
                            if (tableViewMitarbeiterLohnart.Grid.IsMasterRowExpanded(e.HitInfo.RowHandle, null) == false)
                            {
                                this.tableViewMitarbeiterLohnart.Grid.ExpandMasterRow(e.HitInfo.RowHandle, null);
                            }
                            else
                            {
                                this.tableViewMitarbeiterLohnart.Grid.CollapseMasterRow(e.HitInfo.RowHandle, null);
                            }
                        }
                    }
                }
            }
        }
    }
}
