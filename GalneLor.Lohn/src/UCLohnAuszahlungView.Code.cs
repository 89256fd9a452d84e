/*
 * Routes the grid events of the payouts screen to shared handlers. Every export menu item passes
 * its own table view to ExportToExcel, which asks for an xlsx path and writes that view's rows.
 * Double-clicks on the payment order and done payment order tables go to MasterZeileUmschalten,
 * which flips the clicked master row. Once a done payment order is expanded, its row goes to the
 * view model's command.
 */
using GalneLor.Global;
using DevExpress.Xpf.Dialogs;
using DevExpress.Xpf.Grid;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Code-behind of the payouts screen (UCLohnAuszahlungView.xaml; UCLohnAuszahlungView.xaml.cs
    /// holds view-model code): Excel export of each list, master rows opened by double-click, and
    /// the expanding of a done payment order handed to the view model.
    /// </summary>
    public partial class UCLohnAuszahlungView : UserControl
    {
        public UCLohnAuszahlungView()
        {
            InitializeComponent();
        }

        private static void ExportToExcel(TableView pTableView)
        {
            try
            {
                DXSaveFileDialog lDialog = new DXSaveFileDialog();
                lDialog.Filter = "xlsx files (*.xlsx)|*.xlsx";
                lDialog.RestoreDirectory = true;
                // If the dialog is cancelled or returns an empty file name, nothing is written.
                if (lDialog.ShowDialog() != true || string.IsNullOrEmpty(lDialog.FileName))
                    return;
                // The export writes the rows of the given table view, so each menu item exports
                // only its own list.
                pTableView.ExportToXlsx(lDialog.FileName);
            }
            catch (Exception ex)
            {
                // Any failure of the dialog or the export is only logged, and the screen carries
                // on.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        private void ContextMenuAuszahlungOhneZahlwegWxportToExcel_Click(object sender, RoutedEventArgs e) => ExportToExcel(tableViewAuszahlungOhneZahlweg);
        private void ContextMenuAuszahlungPendentWxportToExcel_Click(object sender, RoutedEventArgs e) => ExportToExcel(tableAuszahlungPendent);
        private void ContextMenuZahlungsauftragWxportToExcel_Click(object sender, RoutedEventArgs e) => ExportToExcel(tableViewZahlungsauftrag);
        private void ContextMenuAuszahlungPendentBarWxportToExcel_Click(object sender, RoutedEventArgs e) => ExportToExcel(tableAuszahlungPendentBar);
        private void ContextMenuErledigteZahlungsauftragWxportToExcel_Click(object sender, RoutedEventArgs e) => ExportToExcel(tableViewErledigteZahlungsauftraege);
        private void ContextMenuEAOhneZahlungsauftragWxportToExcel_Click(object sender, RoutedEventArgs e) => ExportToExcel(tableEAOhneZahlungsauftrag);
        private void ContextMenuEAOhneZahlwegWxportToExcel_Click(object sender, RoutedEventArgs e) => ExportToExcel(tableErledigteAuszahlungenOhneZahlweg);
        private void ContextMenuErledigteBarAuszahlungenWxportToExcel_Click(object sender, RoutedEventArgs e) => ExportToExcel(tableErledigteBarAuszahlungen);

        private static void MasterZeileUmschalten(object sender, RowDoubleClickEventArgs e)
        {
            // Only a TableView sender has a grid whose master rows can be switched.
            if (sender is not TableView lTableView)
                return;
            // Toggles the row under the double-click: a collapsed master row opens, an open one
            // closes.
            if (!lTableView.Grid.IsMasterRowExpanded(e.HitInfo.RowHandle))
                lTableView.Grid.ExpandMasterRow(e.HitInfo.RowHandle);
            else
                lTableView.Grid.CollapseMasterRow(e.HitInfo.RowHandle);
        }

        private void tableViewZahlungsauftrag_RowDoubleClick(object sender, RowDoubleClickEventArgs e) => MasterZeileUmschalten(sender, e);

        private void tableViewErledigteZahlungsauftraege_RowDoubleClick(object sender, RowDoubleClickEventArgs e) => MasterZeileUmschalten(sender, e);

        private void gridControlZahlungsauftrag_MasterRowExpanding(object sender, RowAllowEventArgs e)
        {
            // Every payment order may be expanded; no row is refused.
            e.Allow = true;
        }

        /// <summary>
        /// Runs after the row is open and passes its handle and row, wrapped in a
        /// RowAllowEventArgs, to the view model command. Nothing happens when the DataContext is
        /// not a UCLohnAuszahlungViewModel.
        /// </summary>
        private void gridControlEredigteZahlungsauftraege_MasterRowExpanded(object sender, RowEventArgs e)
        {
            (DataContext as UCLohnAuszahlungViewModel)?.ErledigteZahlungsauftraegeMasterRowExpandingCommand.Execute(new RowAllowEventArgs(e.RowHandle, e.Row));
        }
    }
}
