/*
 * Code-behind for a WPF user control that turns messages from the default WeakReferenceMessenger
 * into UI actions. These actions include activating dock panels, refreshing grid total summaries,
 * moving focused rows in four table views and moving keyboard focus. Expanding a dock item in
 * either layout manager opens or focuses the search panel of a grid in that view. In two editable
 * grids, any shown text editor gets its whole text selected. AOCleanup passes cleanup on to the
 * data context and unregisters this control; until then, the registrations stay in place while the
 * control is alive.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.Grid;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using GalneLor.Global;
using CommunityToolkit.Mvvm.Messaging;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Interaction logic for UCVorerfassungView.xaml
    /// </summary>
    public partial class UCVorerfassungView : UserControl, IAOCleanup
    {
        public UCVorerfassungView()
        {
            // Each message type is registered once for this recipient, because
            // WeakReferenceMessenger throws if the same type is registered twice for one
            // recipient. The handlers reach named XAML elements that only exist after
            // InitializeComponent below, so they rely on no matching message being sent before the
            // constructor ends.
            WeakReferenceMessenger.Default.Register<SetActivateLohnartenAuswahlUCVorerfassungViewMessage>(
                            this, (r, m) =>
                            {
                                SetActivateLohnartenAuswahl();
                            });

            WeakReferenceMessenger.Default.Register<SetActivateMitarbeiterAuswahlUCVorerfassungViewMessage>(
                            this, (r, m) =>
                            {
                                SetActivateMitarbeiterAuswahl();
                            });

            WeakReferenceMessenger.Default.Register<SetUpdateTotalSummeryMitarbeiterUCVorerfassungViewMessage>(
                            this, (r, m) =>
                            {
                                UpdateTotalSummeryMitarbeiter();
                            });

            WeakReferenceMessenger.Default.Register<SetFocusedOnGridMitarbeiterRowUCVorerfassungViewMessage>(
                            this, (r, m) =>
                            {
                                // A negative m.Index does not move the row, but the Mitarbeiter
                                // table view still receives focus.
                                SetFocusedOnGirdMitarbeiterRow(m.Index);
                            });

            WeakReferenceMessenger.Default.Register<SetFocusedOnGridVorerfassungLARowUCVorerfassungViewMessage>(
                            this, (r, m) =>
                            {
                                SetFocusedOnGirdVorerfassungLARow(m.Index);
                            });

            WeakReferenceMessenger.Default.Register<SetUpdateTotalSummeryLohnartUCVorerfassungViewMessage>(
                            this, (r, m) =>
                            {
                                UpdateTotalSummeryLohnart();
                            });

            WeakReferenceMessenger.Default.Register<SetFocusedOnGridLohnartRowUCVorerfassungViewMessage>(
                            this, (r, m) =>
                            {
                                SetFocusedOnGirdLohnartRow(m.Index);
                            });

            // This message reaches tableViewVorerfassungSicht2Lohnart, the pre-entry grid of the
            // second view.
            WeakReferenceMessenger.Default.Register<SetFocusedOnGridVorerfassungMitarbeiterRowUCVorerfassungViewMessage>(
                            this, (r, m) =>
                            {
                                SetFocusedOnGirdVorerfassungMitarbeiterRow(m.Index);
                            });

            WeakReferenceMessenger.Default.Register<SetFocusEelementUCVorerfassungViewMessage>(
                            this, (r, m) =>
                            {
                                // Only the string in ControlName decides the target; see
                                // SetFocusOnElement for the names it accepts.
                                this.SetFocusOnElement(m.ControlName);
                            });

            InitializeComponent();
        }

        /// <summary>
        /// Focus always goes to the close button first. Only the exact string
        /// "comboBoxEditAbrechnungsperiode" then moves it on to that combo box, so any other value,
        /// including null, leaves focus on the close button.
        /// </summary>
        private void SetFocusOnElement(string pAction) 
        {
            AALGlobal.PutFocusOnControl(this.buttonSchliessen);

            if (pAction == "comboBoxEditAbrechnungsperiode")
            {
                AALGlobal.PutFocusOnControl(this.comboBoxEditAbrechnungsperiode);
            }
        }

        /// <summary>
        /// Slides out the hidden panel in the employee view.
        /// </summary>
        private void SetActivateLohnartenAuswahl()
        {
            // Activate makes the panel the active item of this layout manager, so a hidden panel
            // slides out; each panel is activated through the manager that owns its view.
            this.dockLayoutManagerMitarbeiterSicht.Activate(this.layouPanelLohnartenAuswahl);
        }

        /// <summary>
        /// Slides out the hidden panel in the wage type view, through that view's layout manager.
        /// </summary>
        private void SetActivateMitarbeiterAuswahl()
        {
            this.dockLayoutManagerLohnartSicht.Activate(this.layouPanelMitabeiterAuswahl);
        }

        /// <summary>
        /// The "Mitarbeiter" message refreshes gridControlVorerfassungLohnart, while the "Lohnart"
        /// message below refreshes the second view's grid. UpdateTotalSummary makes the grid
        /// recompute its totals from the current rows.
        /// </summary>
        private void UpdateTotalSummeryMitarbeiter()
        {
            this.gridControlVorerfassungLohnart.UpdateTotalSummary();
        }

        private void UpdateTotalSummeryLohnart()
        {
            this.gridControlVorerfassungSicht2Lohnart.UpdateTotalSummary();
        }

        /// <summary>
        /// The four row-focus methods share one rule. They do nothing while the table view field is
        /// null, and they skip MoveFocusedRow for a negative row but still focus the view. For
        /// example, row 3 focuses row 3 and then the view, and row -1 only focuses the view.
        /// </summary>
        private void SetFocusedOnGirdMitarbeiterRow(int row)
        {
            if (this.tableViewMitarbeiter != null)
            {
                if (row >= 0)
                {
                    this.tableViewMitarbeiter.MoveFocusedRow(row);
                }

                AALGlobal.PutFocusOnControl(this.tableViewMitarbeiter);
            }
        }
        private void SetFocusedOnGirdLohnartRow(int row)
        {
            if (this.tableViewLohnartListe != null)
            {
                if (row >= 0)
                {
                    this.tableViewLohnartListe.MoveFocusedRow(row);
                }

                AALGlobal.PutFocusOnControl(this.tableViewLohnartListe);
            }
        }
        private void SetFocusedOnGirdVorerfassungLARow(int row)
        {
            if (this.tableViewVorerfassungLohnart != null)
            {
                if (row >= 0)
                {
                    this.tableViewVorerfassungLohnart.MoveFocusedRow(row);
                }

                AALGlobal.PutFocusOnControl(this.tableViewVorerfassungLohnart);
            }
        }
        private void SetFocusedOnGirdVorerfassungMitarbeiterRow(int row)
        {
            if (this.tableViewVorerfassungSicht2Lohnart != null)
            {
                if (row >= 0)
                {
                    this.tableViewVorerfassungSicht2Lohnart.MoveFocusedRow(row);
                }

                AALGlobal.PutFocusOnControl(this.tableViewVorerfassungSicht2Lohnart);
            }
        }

        /// <summary>
        /// When no search control exists yet, ShowSearchPanel(true) creates the panel and moves
        /// focus into it; otherwise the existing search control is focused directly.
        /// </summary>
        private void SetFocusToSearchPanelSicht1()
        {
            if (this.tableViewLohnart.SearchControl == null)
            {
                this.tableViewLohnart.ShowSearchPanel(true);
            }
            else
            {
                AALGlobal.PutFocusOnControl(this.tableViewLohnart.SearchControl);
            }
        }

        private void SetFocusToSearchPanelSicht2()
        {
            if (this.tableViewMitarbeiterZuteilung.SearchControl == null)
            {
                this.tableViewMitarbeiterZuteilung.ShowSearchPanel(true);
            }
            else
            {
                AALGlobal.PutFocusOnControl(this.tableViewMitarbeiterZuteilung.SearchControl);
            }
        }

        /// <summary>
        /// Expanding an item in the wage type view's layout manager focuses the search of
        /// tableViewMitarbeiterZuteilung through SetFocusToSearchPanelSicht2.
        /// </summary>
        private void dockLayoutManagerLohnartSicht_DockItemExpanded(object sender, DockItemExpandedEventArgs e)
        {
            this.SetFocusToSearchPanelSicht2();
        }

        /// <summary>
        /// Expanding an item in the employee view's layout manager focuses the search of
        /// tableViewLohnart through SetFocusToSearchPanelSicht1.
        /// </summary>
        private void dockLayoutManagerMitarbeiterSicht_DockItemExpanded(object sender, DockItemExpandedEventArgs e)
        {
            this.SetFocusToSearchPanelSicht1();
        }

        #region IAOCleanup

        /// <summary>
        /// The DataContext must implement IAOCleanup, or the cast below throws. Setting DataContext
        /// to null at the end makes a second call do nothing. When DataContext is already null,
        /// nothing runs, so the message registrations are left in place.
        /// </summary>
        public void AOCleanup()
        {
            if (this.DataContext != null)
            {
                ((IAOCleanup)this.DataContext).AOCleanup();

                WeakReferenceMessenger.Default.Unregister<SetActivateLohnartenAuswahlUCVorerfassungViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<SetActivateMitarbeiterAuswahlUCVorerfassungViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<SetUpdateTotalSummeryMitarbeiterUCVorerfassungViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<SetFocusedOnGridMitarbeiterRowUCVorerfassungViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<SetFocusedOnGridVorerfassungLARowUCVorerfassungViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<SetUpdateTotalSummeryLohnartUCVorerfassungViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<SetFocusedOnGridLohnartRowUCVorerfassungViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<SetFocusedOnGridVorerfassungMitarbeiterRowUCVorerfassungViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<SetFocusEelementUCVorerfassungViewMessage>(this);

                // UnregisterAll removes every registration this recipient holds on the default
                // messenger, whatever its message type.
                WeakReferenceMessenger.Default.UnregisterAll(this);

                this.DataContext = null;
            }
        }

        #endregion

        /// <summary>
        /// Only TextEdit editors are handled; other editor types keep their default caret behavior.
        /// BeginInvoke queues the selection on the dispatcher, so it runs after the current
        /// ShownEditor handling has finished. The whole display text is selected, so typing
        /// replaces the value: for a display text "12.50", Select(0, 5) marks all five characters.
        /// </summary>
        private void tableViewVorerfassungLohnart_ShownEditor(object sender, EditorEventArgs e)
        {
            if (e.Editor != null)
            {
                if (e.Editor is DevExpress.Xpf.Editors.TextEdit editor)
                {
                    this.Dispatcher.BeginInvoke(
                                    () =>
                                    {
                                        editor.Select(0, editor.DisplayText.Length);
                                    });
                }
            }
        }

        /// <summary>
        /// Same deferred select-all as tableViewVorerfassungLohnart_ShownEditor, applied to the
        /// second view's pre-entry grid.
        /// </summary>
        private void tableViewVorerfassungSicht2Lohnart_ShownEditor(object sender, EditorEventArgs e)
        {
            if (e.Editor != null)
            {
                if (e.Editor is DevExpress.Xpf.Editors.TextEdit editor)
                {
                    this.Dispatcher.BeginInvoke(
                                    () =>
                                    {
                                        editor.Select(0, editor.DisplayText.Length);
                                    });
                }
            }
        }
    }
}
