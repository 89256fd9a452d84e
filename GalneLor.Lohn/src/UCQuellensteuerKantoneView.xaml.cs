/*
 * Code-behind for a grid list view: it moves the focused grid row in response to two messenger
 * messages and saves and restores the grid layout in an XML file under the user configuration
 * folder. The layout is restored once at construction and written again on each AOCleanup call,
 * which also hands cleanup on to the view model and ends the message registrations.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Utilities;
using AOMessage = GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Grid;
using System;
using System.Diagnostics;
using System.Windows.Controls;
using Label = System.Windows.Controls.Label;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Interaction logic for UCQuellensteuerKantoneView.xaml
    /// </summary>
    public partial class UCQuellensteuerKantoneView : UserControl, IAOCleanup
    {
        public UCQuellensteuerKantoneView()
        {
            //   Nachrichten wegen setzen des Fokus auf Control empfangen
            WeakReferenceMessenger.Default.Register<UCQuellensteuerKantoneView, AOMessage.SetFocusedOnGridRowUCQuellensteuerKantoneViewMessage>(this, (r, m) =>
            {
                // m.Index is handled as a visible row position, not as a list index.
                SetFocusedOnGirdRow(m.Index);
            });
            WeakReferenceMessenger.Default.Register<UCQuellensteuerKantoneView, AOMessage.SetFocusedRowUCQuellensteuerKantoneViewMessage>(this, (r, m) =>
            {
                // m.Index is a position in the data source list and is converted into a row handle
                // first.
                SetFocusedRow(m.Index);
            });

            InitializeComponent();
            // This must follow InitializeComponent, because gridControlQST does not exist before
            // then.
            RestoreFromXML();

        }

        private void SetFocusedOnGirdRow(int row)
        {
            // A negative row leaves the focused row unchanged, but the grid still receives
            // keyboard focus.
            if (row >= 0)
            {
                tableViewQST.MoveFocusedRow(row);
            }
            AALGlobal.PutFocusOnControl(tableViewQST);
        }
        private void SetFocusedRow(int ListIndex)
        {
            int rowfound;
            // The handle stays tied to the data item after sorting. For example, list index 3 that
            // is sorted to the top still maps to that item's row. A negative handle means that no
            // row was found.
            rowfound = gridControlQST.GetRowHandleByListIndex(ListIndex);
            if (rowfound >= 0)
            {
                tableViewQST.FocusedRowHandle = rowfound;
            }
            AALGlobal.PutFocusOnControl(tableViewQST);
        }


        //============================================
        // User View Werte in XML File scheiben
        //============================================
        #region "User View Werte in XML File scheiben"
        public void WriteToXML()
        {
            try
            {
                // The folder is created on demand, so the first save also works on a new profile.
                if (AALGlobal.PathExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad) == false) { System.IO.Directory.CreateDirectory(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad); }
                gridControlQST.SaveLayoutToXml(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlGridLOQuellensteuer);
            }
            catch (Exception ex)
            {
                // Only the message is logged and the exception is swallowed, so a failed save does
                // not stop cleanup.
                AALGlobalLog.Write(TraceLevel.Error, ex.Message);
            }
        }
        public void RestoreFromXML()
        {
            try
            {
                // The layout is restored only if the file exists. Otherwise, or on an error, the
                // grid keeps the layout from the XAML.
                if (AALGlobal.FileExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlGridLOQuellensteuer) == true)
                {
                    gridControlQST.RestoreLayoutFromXml(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlGridLOQuellensteuer);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message);
            }
        }
        #endregion

        //=============================================
        // Mit IAOCleanup.cs
        //=============================================
        public void AOCleanup()
        {
            // The layout is saved before the DataContext check, so it is written on every call,
            // even after cleanup has already run.
            WriteToXML();
            if (DataContext != null)
            {
                ((IAOCleanup)DataContext).AOCleanup();
                // After this block DataContext is null, so a repeated call skips unregistering and
                // the cleanup of the view model.
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedOnGridRowUCQuellensteuerKantoneViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedRowUCQuellensteuerKantoneViewMessage>(this);
                WeakReferenceMessenger.Default.UnregisterAll(this);
                DataContext = null;
            }
        }
    }
}
