/*
 * Hosts an employee pay account table view, offering an Excel export from its context menu and a
 * manual cleanup that forwards to the view model's own cleanup, then clears it, so a second call
 * does nothing.
 */
using GalneLor.Global;
using GalneLor.Utilities;
using DevExpress.Xpf.Dialogs;
using System;
using System.Diagnostics;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Interaktionslogik für UCMitarbeiterLohnKontoView.xaml
    /// </summary>
    public partial class UCMitarbeiterLohnKontoView : System.Windows.Controls.UserControl, IAOCleanup
    {
        public UCMitarbeiterLohnKontoView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Exportiert die Lohnkontodaten des Mitarbeiters in eine Excel-Datei
        /// </summary>
        private void ContextMenuWxportToExcel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                var fileDialog = new DXSaveFileDialog();
                fileDialog.Filter = "xlsx files (*.xlsx)|*.xlsx";
                fileDialog.FilterIndex = 2;
                fileDialog.RestoreDirectory = true;

                // ShowDialog returns a nullable bool, so only an explicit confirmation with a
                // non-empty file name starts the export.
                if (fileDialog.ShowDialog() == true && !string.IsNullOrEmpty(fileDialog.FileName))
                {
                    tableViewLohnkontoMitarbeiter.ExportToXlsx(fileDialog.FileName);
                }
            }
            catch (Exception ex)
            {
                // Export errors are logged as their innermost exception and not rethrown.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Räumt manuell auf
        /// </summary>
        public void AOCleanup()
        {
            // The DataContext must implement IAOCleanup, or the cast throws.
            if (DataContext != null)
            {
                ((IAOCleanup)DataContext).AOCleanup();
                // Drops every messenger registration held for this control.
                CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.UnregisterAll(this);
                DataContext = null;
            }
        }
    }
}
