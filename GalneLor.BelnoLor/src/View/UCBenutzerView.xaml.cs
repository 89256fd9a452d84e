/*
 * Code-behind for the user list grid. The constructor subscribes to four messages: a focus request
 * for a control, an application-close notice, and two row messages. Both row messages send their
 * Index to SetFocusedRow. After InitializeComponent, the grid's saved layout is restored from an
 * XML file, and the close message writes the layout back to that same file. Errors during saving
 * or restoring are logged, not rethrown, so a damaged or unwritable layout file never stops the
 * control from loading or the application from closing.
 */
using GalneLor.BelnoLor.ViewModel;
using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Intrinsics.X86;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.BelnoLor.View
{
    public partial class UCBenutzerView : UserControl
    {

        public UCBenutzerView()
        {
            WeakReferenceMessenger.Default.Register<object, SetFocusEelementUCBenutzerViewModelMessage>(this, (r, m) =>
            {
                this.SetFocusOnElement(m.ControlName);
            });

            WeakReferenceMessenger.Default.Register<object, OnApplicationCloseUCCenterViewMessage>(this, (r, m) =>
            {
                this.OnCloseApplication();
            });

            WeakReferenceMessenger.Default.Register<object, SetFocusedRowUCBenutzerViewModelMessage>(this, (r, m) =>
            {
                this.SetFocusedRow(m.Index);
            });

            // This message also calls SetFocusedRow, so its Index is treated as a list index.
            WeakReferenceMessenger.Default.Register<object, SetFocusedOnGridRowUCBenutzerViewModelMessage>(this, (r, m) =>
            {
                this.SetFocusedRow(m.Index);
            });

            InitializeComponent();
            // Restoring needs gridBenutzer, which exists only after InitializeComponent.
            this.RestoreFromXML();
        }


        /// <summary>
        /// A negative row skips moving the focused row, but the table view still gets focus.
        /// </summary>
        private void SetFocusedOnGirdRow(int row)
        {
            if (row >= 0)
            {
                this.tableViewBenutzer.MoveFocusedRow(row);
            }
            this.tableViewBenutzer.Focus();
        }

        /// <summary>
        /// The list index is converted to the grid's row handle, since the two can differ. If the
        /// lookup gives a negative handle, the focused row is left unchanged, and the view is
        /// focused anyway.
        /// </summary>
        private void SetFocusedRow(int ListIndex)
        {
            int _rowIndex= this.gridBenutzer.GetRowHandleByListIndex(ListIndex);
            if (_rowIndex >= 0)
            {
                this.tableViewBenutzer.FocusedRowHandle = _rowIndex;
            }
            this.tableViewBenutzer.Focus();
        }

        private void OnCloseApplication()
        {
            this.WriteToXML();
        }

        /// <summary>
        /// The folder is created first if it is missing, because saving into a folder that does not
        /// exist would fail. The file path is the folder, a backslash, and the file name, the same
        /// path RestoreFromXML reads.
        /// </summary>
        public void WriteToXML()
        {
            try
            {               
                if(!AALGlobal.PathExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad)) {
                    System.IO.Directory.CreateDirectory(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad);
                }
                this.gridBenutzer.SaveLayoutToXml(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + "\\"  + AALGlobal.GLBenutzerKonfiguartionsXmlGridBenutzer);
            }
            catch (Exception ex) 
            {
                // Only the exception message is logged; the grid keeps its current layout.
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true, "");
            }

        }

        public void RestoreFromXML()
        {
            try
            {
                // If the file is missing, as before the first save, restoring is skipped and the
                // layout defined in XAML stays.
                if (AALGlobal.FileExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + "\\" + AALGlobal.GLBenutzerKonfiguartionsXmlGridBenutzer))
                {
                    this.gridBenutzer.RestoreLayoutFromXml(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + "\\" + AALGlobal.GLBenutzerKonfiguartionsXmlGridBenutzer);
                }
            }
            catch (Exception ex) 
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true, "");
            }
        }

        private void SetFocusOnElement(string pAction)
        {
            // Both branches focus tableViewBenutzer, so the control name has no effect.
            if (pAction == "tableViewBenutzer")
            {
                this.tableViewBenutzer.Focus();
            }
            else
            {
                this.tableViewBenutzer.Focus();
            }
        }
    }

}
