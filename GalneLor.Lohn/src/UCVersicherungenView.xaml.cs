/*
 * A WPF user control with six DevExpress grids, one each for AHVALV, FAK, UVG, UVGZ, KTG and BVG,
 * that other code steers through messages. The constructor registers twelve handlers with the
 * weak-reference messenger, two per grid. One handler moves focus to a visible row position, and
 * the other maps an index in the bound list to a row handle and focuses it. Column layouts are
 * restored from per-user XML files once the grids exist. AOCleanup saves the layouts back, cleans
 * up the DataContext and drops the message registrations.
 */
using GalneLor.Utilities;
using AOMessage = GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using System;
using System.Windows;
using System.Windows.Controls;
using GalneLor.Global;
using System.Diagnostics;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Interaction logic for UCVersicherungenView.xaml
    /// </summary>
    public partial class UCVersicherungenView : UserControl, IAOCleanup
    {
        #region Nachrichten
        /// <summary>
        /// Handlers are registered before InitializeComponent, but their bodies read grid and view
        /// fields that InitializeComponent assigns. The lambdas ignore the recipient argument r and
        /// call instance methods on the captured this.
        /// </summary>
        public UCVersicherungenView()
        {
            // Nachrichten registrieren
            WeakReferenceMessenger.Default.Register<UCVersicherungenView, AOMessage.SetFocusedOnGridAHVALVRowUCVersicherungenViewMessage>(
                this, (r, m) => SetFocusedOnGirdAHVALV(m.Index)
                );
            WeakReferenceMessenger.Default.Register<UCVersicherungenView, AOMessage.SetFocusedRowAHVALVUCVersicherungenViewMessage>(
                this, (r, m) => SetFocusedRowAHVALV(m.Index)
                );
            WeakReferenceMessenger.Default.Register<UCVersicherungenView, AOMessage.SetFocusedOnGridFAKRowUCVersicherungenViewMessage>(
                this, (r, m) => SetFocusedOnGirdFAK(m.Index)
                );
            WeakReferenceMessenger.Default.Register<UCVersicherungenView, AOMessage.SetFocusedRowFAKUCVersicherungenViewMessage>(
                this, (r, m) => SetFocusedRowFAK(m.Index)
                );
            WeakReferenceMessenger.Default.Register<UCVersicherungenView, AOMessage.SetFocusedOnGridUVGRowUCVersicherungenViewMessage>(
                this, (r, m) => SetFocusedOnGirdUVG(m.Index)
                );
            WeakReferenceMessenger.Default.Register<UCVersicherungenView, AOMessage.SetFocusedRowUVGUCVersicherungenViewMessage>(
                this, (r, m) => SetFocusedRowUVG(m.Index)
                );
            WeakReferenceMessenger.Default.Register<UCVersicherungenView, AOMessage.SetFocusedOnGridUVGZRowUCVersicherungenViewMessage>(
                this, (r, m) => SetFocusedOnGirdUVGZ(m.Index)
                );
            WeakReferenceMessenger.Default.Register<UCVersicherungenView, AOMessage.SetFocusedRowUVGZUCVersicherungenViewMessage>(
                this, (r, m) => SetFocusedRowUVGZ(m.Index)
                );
            WeakReferenceMessenger.Default.Register<UCVersicherungenView, AOMessage.SetFocusedOnGridKTGRowUCVersicherungenViewMessage>(
                this, (r, m) => SetFocusedOnGirdKTG(m.Index)
                );
            WeakReferenceMessenger.Default.Register<UCVersicherungenView, AOMessage.SetFocusedRowKTGUCVersicherungenViewMessage>(
                this, (r, m) => SetFocusedRowKTG(m.Index)
                );
            WeakReferenceMessenger.Default.Register<UCVersicherungenView, AOMessage.SetFocusedOnGridBVGRowUCVersicherungenViewMessage>(
                this, (r, m) => SetFocusedOnGirdBVG(m.Index)
                );
            WeakReferenceMessenger.Default.Register<UCVersicherungenView, AOMessage.SetFocusedRowBVGUCVersicherungenViewMessage>(
                this, (r, m) => SetFocusedRowBVG(m.Index)
                );
            // Creates the gridControl and tableView fields used by every handler and by
            // RestoreFromXML, so it has to run before the layout restore on the next line.
            this.InitializeComponent();
            // Restores the layouts once per instance; a grid whose file is missing keeps the
            // layout defined in XAML.
            this.RestoreFromXML();
        }
        /// <summary>
        /// Treats row as a visible row position for MoveFocusedRow, not as a list index. A negative
        /// value such as -1 skips the move, but the view is still passed to
        /// AALGlobal.PutFocusOnControl.
        /// </summary>
        private void SetFocusedOnGirdAHVALV(int row)
        {
            if (row >= 0)
            {
                tableViewAHVALV.MoveFocusedRow(row);
            }
            AALGlobal.PutFocusOnControl(tableViewAHVALV);
        }
        /// <summary>
        /// Same pattern as the AHVALV handler, for the FAK view.
        /// </summary>
        private void SetFocusedOnGirdFAK(int row)
        {
            if (row >= 0)
            {
                tableViewFAK.MoveFocusedRow(row);
            }
            AALGlobal.PutFocusOnControl(tableViewFAK);
        }
        /// <summary>
        /// Same pattern for the UVG view: a negative row only refocuses it.
        /// </summary>
        private void SetFocusedOnGirdUVG(int row)
        {
            if (row >= 0)
            {
                tableViewUVG.MoveFocusedRow(row);
            }
            AALGlobal.PutFocusOnControl(tableViewUVG);
        }
        /// <summary>
        /// Same pattern for the UVGZ view.
        /// </summary>
        private void SetFocusedOnGirdUVGZ(int row)
        {
            if (row >= 0)
            {
                tableViewUVGZ.MoveFocusedRow(row);
            }
            AALGlobal.PutFocusOnControl(tableViewUVGZ);
        }
        /// <summary>
        /// Same pattern for the KTG view.
        /// </summary>
        private void SetFocusedOnGirdKTG(int row)
        {
            if (row >= 0)
            {
                tableViewKTG.MoveFocusedRow(row);
            }
            AALGlobal.PutFocusOnControl(tableViewKTG);
        }
        /// <summary>
        /// Same pattern for the BVG view.
        /// </summary>
        private void SetFocusedOnGirdBVG(int row)
        {
            if (row >= 0)
            {
                tableViewBVG.MoveFocusedRow(row);
            }
            AALGlobal.PutFocusOnControl(tableViewBVG);
        }
        /// <summary>
        /// Takes an index into the grid's bound source list rather than a screen position.
        /// GetRowHandleByListIndex converts it to the grid's row handle, which need not equal the
        /// list index once the grid is sorted or filtered. A negative handle, for example when no
        /// row matches the index, leaves the focused row unchanged, but the view still receives
        /// focus.
        /// </summary>
        private void SetFocusedRowAHVALV(int ListIndex)
        {
            var row = gridControlAHVALV.GetRowHandleByListIndex(ListIndex);
            if (row >= 0)
            {
                tableViewAHVALV.FocusedRowHandle = row;
            }
            // Calls the view's own Focus method directly, unlike the SetFocusedOnGird handlers,
            // which go through AALGlobal.PutFocusOnControl.
            tableViewAHVALV.Focus();
        }
        /// <summary>
        /// Same list-index-to-handle pattern for the FAK grid.
        /// </summary>
        private void SetFocusedRowFAK(int ListIndex)
        {
            var row = gridControlFAK.GetRowHandleByListIndex(ListIndex);
            if (row >= 0)
            {
                tableViewFAK.FocusedRowHandle = row;
            }
            tableViewFAK.Focus();
        }
        /// <summary>
        /// Same pattern for the UVG grid.
        /// </summary>
        private void SetFocusedRowUVG(int ListIndex)
        {
            var row = gridControlUVG.GetRowHandleByListIndex(ListIndex);
            if (row >= 0)
            {
                tableViewUVG.FocusedRowHandle = row;
            }
            tableViewUVG.Focus();
        }
        /// <summary>
        /// Same pattern for the UVGZ grid.
        /// </summary>
        private void SetFocusedRowUVGZ(int ListIndex)
        {
            var row = gridControlUVGZ.GetRowHandleByListIndex(ListIndex);
            if (row >= 0)
            {
                tableViewUVGZ.FocusedRowHandle = row;
            }
            tableViewUVGZ.Focus();
        }
        /// <summary>
        /// Same pattern for the KTG grid.
        /// </summary>
        private void SetFocusedRowKTG(int ListIndex)
        {
            var row = gridControlKTG.GetRowHandleByListIndex(ListIndex);
            if (row >= 0)
            {
                tableViewKTG.FocusedRowHandle = row;
            }
            tableViewKTG.Focus();
        }
        /// <summary>
        /// Same pattern for the BVG grid.
        /// </summary>
        private void SetFocusedRowBVG(int ListIndex)
        {
            var row = gridControlBVG.GetRowHandleByListIndex(ListIndex);
            if (row >= 0)
            {
                tableViewBVG.FocusedRowHandle = row;
            }
            tableViewBVG.Focus();
        }
        #endregion
        #region DevExpress
        /// <summary>
        /// Writes each grid's current layout to its own file in the per-user DevExpress folder,
        /// creating the folder first if needed. All six saves share one try block, so an exception
        /// ends the run at that point. For example, if the UVG save throws, the AHVALV and FAK
        /// files are already written, but UVG, UVGZ, KTG and BVG are not. The error message is then
        /// logged.
        /// </summary>
        public void WriteToXML()
        {
            try
            {
                if (!AALGlobal.PathExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad))
                {
                    // CreateDirectory also creates missing parent folders, so the whole configured
                    // path may be absent.
                    System.IO.Directory.CreateDirectory(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad);
                }
                // Each file path is the folder path, a literal backslash and the grid's file name;
                // the same concatenation is used in RestoreFromXML, so both read and write the
                // same files.
                gridControlAHVALV.SaveLayoutToXml(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOGridVersicherungAHVALV);
                gridControlFAK.SaveLayoutToXml(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOGridVersicherungFAK);
                gridControlUVG.SaveLayoutToXml(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOGridVersicherungUVG);
                gridControlUVGZ.SaveLayoutToXml(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOGridVersicherungUVGZ);
                gridControlKTG.SaveLayoutToXml(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOGridVersicherungKTG);
                gridControlBVG.SaveLayoutToXml(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOGridVersicherungBVG);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
            }
        }
        /// <summary>
        /// Checks each grid's file separately, so any subset of saved layouts can be restored. As
        /// in WriteToXML, one shared try block means an exception while restoring one grid skips
        /// all the grids after it, and only the message is logged.
        /// </summary>
        public void RestoreFromXML()
        {
            try
            {
                // Checking that the file exists first means a first run with no saved layouts
                // passes without an exception and without a log entry.
                if (AALGlobal.FileExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOGridVersicherungAHVALV))
                {
                    gridControlAHVALV.RestoreLayoutFromXml(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOGridVersicherungAHVALV);
                }
                if (AALGlobal.FileExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOGridVersicherungFAK))
                {
                    gridControlFAK.RestoreLayoutFromXml(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOGridVersicherungFAK);
                }
                if (AALGlobal.FileExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOGridVersicherungUVG))
                {
                    gridControlUVG.RestoreLayoutFromXml(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOGridVersicherungUVG);
                }
                if (AALGlobal.FileExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOGridVersicherungUVGZ))
                {
                    gridControlUVGZ.RestoreLayoutFromXml(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOGridVersicherungUVGZ);
                }
                if (AALGlobal.FileExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOGridVersicherungKTG))
                {
                    gridControlKTG.RestoreLayoutFromXml(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOGridVersicherungKTG);
                }
                if (AALGlobal.FileExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOGridVersicherungBVG))
                {
                    gridControlBVG.RestoreLayoutFromXml(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOGridVersicherungBVG);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
            }
        }
        #endregion
        #region Cleanup
        /// <summary>
        /// Saves the layouts first and unconditionally, so they are written even when DataContext
        /// is null. Everything after that runs only when a DataContext is set.
        /// </summary>
        public void AOCleanup()
        {
            WriteToXML();
            // The cast on the next line requires the DataContext to implement IAOCleanup;
            // otherwise it throws InvalidCastException before any message is unregistered.
            if (DataContext != null)
            {
                ((IAOCleanup)DataContext).AOCleanup();
                // These twelve calls each remove one message type registered in the constructor.
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedOnGridAHVALVRowUCVersicherungenViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedRowAHVALVUCVersicherungenViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedOnGridFAKRowUCVersicherungenViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedRowFAKUCVersicherungenViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedOnGridUVGRowUCVersicherungenViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedRowUVGUCVersicherungenViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedOnGridUVGZRowUCVersicherungenViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedRowUVGZUCVersicherungenViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedOnGridKTGRowUCVersicherungenViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedRowKTGUCVersicherungenViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedOnGridBVGRowUCVersicherungenViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedRowBVGUCVersicherungenViewMessage>(this);
                // UnregisterAll then removes any registration left for this recipient, including
                // ones not listed above.
                WeakReferenceMessenger.Default.UnregisterAll(this);
                // Clearing DataContext means a second AOCleanup call skips this block and only
                // saves the layouts again.
                this.DataContext = null;
            }
        }
        #endregion
    }
}
