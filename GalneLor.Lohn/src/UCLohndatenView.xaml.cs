/*
 * A WPF user control that shows rows in a DevExpress grid and manages how they are presented and
 * used. After the grid creates its columns, the control sets headers, hides some columns, pins
 * others to the left and assigns number or date formats. A messenger message moves the focused
 * row. The context menu exports the table view to an xlsx file. Hovering over a Status cell opens
 * a help flyout with that row's status text, and the shared currentRowHandle field makes sure the
 * flyout is rebuilt only when the hovered row changes.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using GalneLor.Global;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;

using CommunityToolkit.Mvvm.Messaging;

using DevExpress.Xpf.Grid;

#nullable disable

namespace GalneLor.Lohn
{
    /// <summary>
    /// Interaktionslogik für UCLohndatenView.xaml
    /// </summary>
    public partial class UCLohndatenView : UserControl, IAOCleanup
    {
        /// <summary>
        /// Row handle whose status flyout was last handled. int.MinValue means no Status cell is
        /// being hovered, so the next hover always rebuilds the flyout.
        /// </summary>
        int currentRowHandle = int.MinValue;

        public UCLohndatenView()
        {
            //Registrierung für die Nachrichtenkanal
            WeakReferenceMessenger.Default.Register<SetFocusedRowUCLohndatenViewMessage>(this, (r, m) =>
            {
                SetFocusedRow(m.Index);
            });

            InitializeComponent();
        }

        void SetFocusedOnGirdRow(int row)
        {
            // A negative row leaves the focused row unchanged, but keyboard focus still moves to
            // the view.
            if (row >= 0)
            {
                tableViewLohndaten.MoveFocusedRow(row);
            }

            AALGlobal.PutFocusOnControl(tableViewLohndaten);
        }

        void SetFocusedRow(int ListIndex)
        {
            // The list index is the row's position in the data source. Sorting or grouping can
            // give it a different row handle, so it must be translated before focusing. A negative
            // handle means no match, and then only keyboard focus is set.
            int rowHandle = gridControlLohndaten.GetRowHandleByListIndex(ListIndex);

            if (rowHandle >= 0)
            {
                tableViewLohndaten.FocusedRowHandle = rowHandle;
            }

            AALGlobal.PutFocusOnControl(tableViewLohndaten);
        }

        void OnColumnsGenerated(object sender, RoutedEventArgs e)
        {
            // Columns are matched by field name. Every field not named below falls through to the
            // final number format.
            foreach (GridColumn col in gridControlLohndaten.Columns)
            {
                if (col.FieldName == "Status")
                {
                    // The Status column has no header text but stays visible and pinned left,
                    // because the mouse-move flyout is tied to its cells.
                    col.Header = string.Empty;
                    col.Fixed = FixedStyle.Left;
                    col.Visible = true;
                }
                else if (col.FieldName == "MitarbeiterID")
                {
                    col.Visible = false;
                }
                else if (col.FieldName == "Personalnummer")
                {
                    col.Header = AOResource.TXT_Personalnummer;
                    col.Fixed = FixedStyle.Left;
                    col.Width = 50;
                }
                else if (col.FieldName == "Name")
                {
                    col.Header = AOResource.TXT_Name;
                    col.Fixed = FixedStyle.Left;
                }
                else if (col.FieldName == "Vorname")
                {
                    col.Header = AOResource.TXT_Vorname;
                    col.Fixed = FixedStyle.Left;
                }
                else if (col.FieldName == "Mutierbar")
                {
                    col.Header = string.Empty;
                    col.Visible = false;
                }
                else if (col.FieldName == "Loeschbar")
                {
                    col.Header = string.Empty;
                    col.Visible = false;
                }
                else if (col.FieldName == "Abrechnungsdatum")
                {
                    col.Header = AOResource.TXT_Abrechungsdatum;
                    // Shows dates as day.month.year, left-aligned.
                    col.EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings
                    {
                        DisplayFormat = "dd.MM.yyyy",
                        HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Left
                    };
                    col.HorizontalHeaderContentAlignment = HorizontalAlignment.Center;
                    col.Fixed = FixedStyle.Left;
                }
                else if (col.FieldName == "LohnabrechnungTyp")
                {
                    col.Header = string.Empty;
                    col.Visible = false;
                }
                else if (col.FieldName == "LohnabrechnungStatus")
                {
                    col.Header = string.Empty;
                    col.Visible = false;
                }
                else if (col.FieldName == "Loeschinfo")
                {
                    col.Header = string.Empty;
                    col.Visible = false;
                }
                else
                {
                    // Every unnamed column is treated as an amount. For example, 1234567.5 appears
                    // as 1,234,567.50, using the current culture's group and decimal separators.
                    col.EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings
                    {
                        DisplayFormat = "#,###,###,###,###,##0.00",
                        HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right
                    };
                    col.HorizontalHeaderContentAlignment = HorizontalAlignment.Right;
                }
            }
        }

        public void AOCleanup()
        {
            // The DataContext must implement IAOCleanup, or the cast throws.
            if (DataContext != null)
            {
                ((IAOCleanup)DataContext).AOCleanup();

                WeakReferenceMessenger.Default.Unregister<SetFocusedRowUCLohndatenViewMessage>(this);
                // UnregisterAll also removes any other message registrations this control holds.
                WeakReferenceMessenger.Default.UnregisterAll(this);

                // Clearing DataContext makes any later call skip the whole block, so calling
                // cleanup twice does no harm.
                DataContext = null;
            }
        }

        private void tableViewLohndaten_Loaded(object sender, RoutedEventArgs e)
        {
            AALGlobal.SetMouseCursorToNull();
        }

        private void ContextMenuWxportToExcel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var sfd = new DevExpress.Xpf.Dialogs.DXSaveFileDialog();
                sfd.Filter = "xlsx files (*.xlsx)|*.xlsx";
                sfd.FilterIndex = 2;
                sfd.RestoreDirectory = true;

                if (sfd.ShowDialog() == true)
                {
                    // The export runs only when the dialog was confirmed and a file name was
                    // given.
                    if (!string.IsNullOrEmpty(sfd.FileName))
                    {
                        tableViewLohndaten.ExportToXlsx(sfd.FileName);
                    }
                }

            }
            catch (Exception ex)
            {
                // Export failures are logged rather than thrown, so the control stays usable.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        [SuppressMessage("CodeQuality", "IDE0051:Remove unused private members", Justification = "<Pending>")]
        [SuppressMessage("Performance", "CA1822:Member als statisch markieren", Justification = "<Ausstehend>")]
        private void tableViewLohndaten_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                TableViewHitInfo hitInfo = tableViewLohndaten.CalcHitInfo(e.OriginalSource as DependencyObject);

                // The hit test works from the element under the pointer. Any position outside a
                // Status cell closes the flyout.
                if (hitInfo.InRowCell && hitInfo.Column.FieldName == "Status")
                {
                    // Pointer moves inside the same row do not recreate the flyout.
                    if (currentRowHandle != hitInfo.RowHandle)
                    {
                        currentRowHandle = hitInfo.RowHandle;
                        // The cast expects rows backed by a DataView. Any other row type throws,
                        // and the catch below logs it.
                        DataRowView currentRow = (DataRowView)gridControlLohndaten.GetRow(hitInfo.RowHandle);
                        
                        if (currentRow != null)
                        {
                            // The flyout is anchored to the hovered cell element.
                            flyoutControlHilfe.PlacementTarget = tableViewLohndaten.GetCellElementByRowHandleAndColumn(hitInfo.RowHandle, hitInfo.Column);
                            AALStrukHelp struk = new AALStrukHelp();
                            struk.VisibilityTitelBild = Visibility.Visible;
                            struk.TitelBild = AOUImgResources.ImgInformation;
                            // The title and body text come from the row's data through
                            // AOLOTools.GetStatusText.
                            AOLOStrukturen.AALStructStatusLohnabrechnung strukt = AOLOTools.GetStatusText(currentRow);
                            struk.Titel = strukt.Titel;
                            struk.TextBlock = strukt.TextBlock;
                            struk.VisibilityLink = Visibility.Collapsed;
                            flyoutControlHilfe.Content = struk;
                            flyoutControlHilfe.Style = Resources["AMOHelpFlyoutControlOnElementRightStyle"] as Style;
                            flyoutControlHilfe.IsOpen = true;
                        }
                        else
                        {
                            // currentRowHandle keeps the new handle here, so the flyout stays
                            // closed until the pointer reaches another row.
                            flyoutControlHilfe.IsOpen = false;
                        }
                    }
                }
                else
                {
                    // Resetting the handle means returning to the same row opens the flyout again.
                    currentRowHandle = int.MinValue;
                    flyoutControlHilfe.IsOpen = false;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

        }
    }
}
