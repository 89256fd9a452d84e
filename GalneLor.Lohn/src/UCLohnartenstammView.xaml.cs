/*
 * Code-behind for a view holding a DevExpress grid (gridControlLohnart with tableViewLohnart),
 * whose focus the view model steers through messages. The constructor registers two
 * WeakReferenceMessenger handlers, builds the XAML and then reloads the user's saved grid layout
 * from the DevExpress configuration folder. Incoming messages move the focused row, one by visible
 * row position and one by list index, and then give keyboard focus to the table view. AOCleanup is
 * the counterpart: it saves the layout, cascades cleanup to the DataContext and drops the
 * registrations. A print handler opens the table view's print preview over the main window.
 */
using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace GalneLor.Lohn;

/// <summary>
/// Interaktionslogik für UCLohnartenstamm.xaml
/// </summary>
public partial class UCLohnartenstammView : UserControl, IAOCleanup, System.Windows.Markup.IComponentConnector
{
        public UCLohnartenstammView()
        {        
           
            WeakReferenceMessenger.Default.Register<SetFocusedOnGridRowUCLohnartenstammViewMessage>(this,
             (r, m) =>
             {
                 // Forwards the row index carried by the message; negative values are handled
                 // inside SetFocusedOnGirdRow.
                 SetFocusedOnGirdRow(m.Index);
             });

            WeakReferenceMessenger.Default.Register<SetFocusedRowUCLohnartenstammViewMessage>(this,
             (r, m) =>
             {
                 SetFocusedRow(m.Index);
             });

            InitializeComponent();

            RestoreFromXML();
        }

    private void SetFocusedOnGirdRow(int row)
        {
            // A negative row leaves the current focused row in place, but keyboard focus is still
            // moved to the grid below.
            if (row >= 0)
            { tableViewLohnart.MoveFocusedRow(row);
            }
            AALGlobal.PutFocusOnControl(tableViewLohnart);
        }

        private void SetFocusedRow(int ListIndex)
        {
            // Converts an index in the bound list into a grid row handle, which can differ from
            // the list index once the grid is sorted or filtered. A negative handle means no
            // matching row, and the focused row is then left as is.
            int rowhandle = gridControlLohnart.GetRowHandleByListIndex(ListIndex);

            if (rowhandle >= 0)
            {
                tableViewLohnart.FocusedRowHandle = rowhandle;
            }

            AALGlobal.PutFocusOnControl(tableViewLohnart);
        }

        public void WriteToXML()
        {
            // Konfiguration des Grids abspeichern
            try
            {
                // The folder is created first because SaveLayoutToXml writes a file and needs its
                // directory to exist.
                if (!AALGlobal.PathExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad))
                {
                    Directory.CreateDirectory(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad);
                }
                gridControlLohnart.SaveLayoutToXml(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + "\\" + AALGlobal.GLBenutzerKonfiguartionsXmlGridLOLohnart);
            }
            catch (Exception ex)
            {
                // Errors are only logged, so a failed save never stops the calling cleanup.
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true, "");
            }
        }

        public void RestoreFromXML()
        {
            // Konfiguration des Grids holen

            try
            {
                // Without a saved file, such as on first use, the XAML default layout stays in
                // place.
                if (AALGlobal.FileExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + "\\" + AALGlobal.GLBenutzerKonfiguartionsXmlGridLOLohnart))
                {
                    gridControlLohnart.RestoreLayoutFromXml(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + "\\" + AALGlobal.GLBenutzerKonfiguartionsXmlGridLOLohnart);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true, "");
            }
        }

        public void AOCleanup()
        {
            WriteToXML();

            // The cascade to the view model and the messenger unregistration both happen only
            // inside this branch, so with a null DataContext just the layout is saved.
            if (DataContext is not null)
            {
                (DataContext as IAOCleanup).AOCleanup();
                WeakReferenceMessenger.Default.Unregister<SetFocusedOnGridRowUCLohnartenstammViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<SetFocusedRowUCLohnartenstammViewMessage>(this);
                WeakReferenceMessenger.Default.UnregisterAll(this);
                DataContext = null;
            }
        }

    // Print Lohnart
    private void LObarButtonItemLohnartDrucken_ItemClick(object sender, ItemClickEventArgs e)
    {
           // Neu in V23.1 Standard Printing
           tableViewLohnart.ShowPrintPreviewDialog(Application.Current.MainWindow);
       }
    }
