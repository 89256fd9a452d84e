using GalneLor.BelnoLor.ViewModel;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Grid;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.BelnoLor.View
{
    /// <summary>
    /// Interaction logic for UCMandatView.xaml
    /// </summary>
    public partial class UCMandatView : UserControl
    {

        #region contructor und method

        /// <summary>
        /// konstruktor
        /// </summary>
        public UCMandatView()
        {

            // eventhandler
            WeakReferenceMessenger.Default.Register<SetFocusEelementUCMandantViewModelMessage>(this, (r, m) =>
            {
                SetFocusOnElement(m.ControlName);
            });

            // The handlers use controls that InitializeComponent assigns, so a message delivered
            // before that call returns would find those fields still null. WeakReferenceMessenger
            // holds this control weakly, so these registrations do not keep it alive.
            WeakReferenceMessenger.Default.Register<OnApplicationCloseUCCenterViewMessage>(this, (r, m) =>
            {
                OnCloseApplication();
            });

            WeakReferenceMessenger.Default.Register<SetFocusedRowUCMandantViewModelMessage>(this, (r, m) =>
            {
                SetFocusedRow(m.Index);
            });

            WeakReferenceMessenger.Default.Register<SetFocusedOnGridRowUCMandantViewModelMessage>(this, (r, m) =>
            {
                SetFocusedOnGirdRow(m.Index);
            });

            WeakReferenceMessenger.Default.Register<RefreshGridUCMandantViewModelMessage>(this, (r, m) =>
            {
                RefreshRow();
            });

            // initialisiere oberfläche
            this.InitializeComponent();

            // wiederherstellen von devexpress grid einstellungen
            RestoreFromXML();

        }

        /// <summary>
        /// gridrefresh
        /// </summary>
        private void RefreshRow()
        {
            // This reloads the rows from the data source and keeps the user's column layout and
            // focus settings.
            gridControlMandant.RefreshData();
        }

        /// <summary>
        /// setze den focus auf eine datensatz
        /// </summary>
        /// <param name="row"></param>
        private void SetFocusedOnGirdRow(int row)
        {
            // Here the index is a visible row position, not a list index. A negative value skips
            // the move, but the grid still gets keyboard focus.
            if (row >= 0)
            {
                this.tableViewMandant.MoveFocusedRow(row);
            }

            // focus auf die Liste setzen
            this.tableViewMandant.Focus();

        }

        /// <summary>
        /// sucht index im grid
        /// </summary>
        /// <param name="ListIndex"></param>
        private void SetFocusedRow(int ListIndex)
        {
            // ermittelt rowhandle vom grid
            var pRowHandle = this.gridControlMandant.GetRowHandleByListIndex(ListIndex);

            // GetRowHandleByListIndex maps a position in the bound list to a grid row handle,
            // which differs once the grid is sorted, filtered or grouped. A negative handle means
            // no matching data row, so the current focus is kept.
            if (pRowHandle >= 0)
            {
                this.tableViewMandant.FocusedRowHandle = pRowHandle;
            }

            // focus auf die Liste setzen
            this.tableViewMandant.Focus();
        }

        /// <summary>
        /// closing Applikation
        /// rufe Methode um grideinstellungen zu speichern
        /// </summary>
        private void OnCloseApplication()
        {
            // speichere grid in xml datei
            WriteToXML();
        }

        /// <summary>
        /// Schreibe grid zum user in xml datei
        /// </summary>
        public void WriteToXML()
        {
            // erstelle verzeichnis falls es nicht vorhanden ist
            try
            {
                // The layout file is written into this folder, so it must exist first.
                if (AALGlobal.PathExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad) == false)
                {
                    Directory.CreateDirectory(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad);
                }

                // speichere grid auf rechneraccount und nicht die programmkennung
                this.gridControlMandant.SaveLayoutToXml(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + "\\" + AALGlobal.GLBenutzerKonfiguartionsXmlGridMandant);

            }
            catch (System.Exception pException)
            {
                // Errors are only logged, so a failed layout save never stops the application from
                // closing.
                AALGlobalLog.Write(TraceLevel.Error, pException.Message, true, "");
            }
        }

        /// <summary>
        /// holt grid vom user aus der xml datei
        /// </summary>
        public void RestoreFromXML()
        {

            // This runs after InitializeComponent because the grid and its XAML columns must exist
            // for the saved layout to map onto them.
            try
            {
                // hole grid von rechneraccount und nicht von programmkennung
                var FileName = AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + "\\" + AALGlobal.GLBenutzerKonfiguartionsXmlGridMandant;

                // On first start, or after the file is deleted, there is no file, and the column
                // layout from the XAML is used unchanged.
                if (AALGlobal.FileExist(FileName))
                {
                    // hole grid aus der xml datei
                    gridControlMandant.RestoreLayoutFromXml(FileName);
                }
            }
            catch (System.Exception pException)
            {
                // A missing or unreadable layout is logged and the screen opens with the default
                // layout.
                AALGlobalLog.Write(TraceLevel.Error, pException.Message, true, "");
            }

        }

        /// <summary>
        /// setze focus auf ein gewissem control bzw auf einen gewissen untercontrol
        /// </summary>
        /// <param name="pAction"></param>
        private void SetFocusOnElement(string pAction)
        {
            if (pAction == "tableViewMandant")
            {
                this.tableViewMandant.Focus();
            }
            else
            {
                this.tableViewMandant.Focus();
            }
        }

        #endregion

    }
}
