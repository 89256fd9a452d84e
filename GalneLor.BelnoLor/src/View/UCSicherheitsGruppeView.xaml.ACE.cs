/*
 * Code-behind for a user control around gridSicherheitsGruppe that reacts to four messenger
 * messages: a focus request, focusing a row by list index, focusing a row by position, and
 * application close. The grid layout is restored from an XML file right after InitializeComponent.
 * It is written back to the same path when the close message arrives, so column settings carry
 * over between runs.
 */
using GalneLor.Global;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;


namespace GalneLor.BelnoLor.View
{
    /// <summary>
    /// Interaktionslogik für UCSicherheitsGruppeView.xaml
    /// </summary>
    public partial class UCSicherheitsGruppeView : UserControl
    {
        public UCSicherheitsGruppeView()
        {
            // Message GenericMessageString Set Focus Element
            WeakReferenceMessenger.Default.Register<SetFocusEelementUCSicherheitsGruppeViewModelMessage>(this, (r, m) =>
            {
                SetFocusOnElement(m.ControlName);
            });
            // Message GenericMessageString On Application Close
            WeakReferenceMessenger.Default.Register<OnApplicationCloseUCCenterViewMessage>(this, (r, m) =>
            {
                // Every recipient of OnApplicationCloseUCCenterViewMessage receives it; this view
                // uses it to save its grid layout.
                OnCloseApplication();
            });
            // Message GenericMessageString Set FocusedRow Element
            WeakReferenceMessenger.Default.Register<SetFocusedRowUCSicherheitsGruppeViewModelMessage>(this, (r, m) =>
            {
                // Index here is a position in the bound list and is converted to a row handle in
                // SetFocusedRow.
                SetFocusedRow(m.Index);
            });

            // Message GenericMessageString Set Focused ON GridRow Element
            WeakReferenceMessenger.Default.Register<SetFocusedOnGridRowUCSicherheitsGruppeViewModelMessage>(this, (r, m) =>
            {
                // Index here goes straight to MoveFocusedRow without any conversion.
                SetFocusedOnGirdRow(m.Index);
            });

            InitializeComponent();
            // This must follow InitializeComponent, because gridSicherheitsGruppe is created
            // there.
            RestoreFromXML();
        }

        private void SetFocusedOnGirdRow(int row)
        {
            // A negative value skips the row move, but the table view still gets focus.
            if (row >= 0)
            {
                tableViewSicherheitsGruppe.MoveFocusedRow(row);
            }
            tableViewSicherheitsGruppe.Focus();
            return;
        }

        private void SetFocusedRow(int ListIndex)
        {
            // List index and row handle can differ once the grid is sorted or filtered, so the
            // handle is looked up rather than taken from ListIndex.
            int _rowHandle = gridSicherheitsGruppe.GetRowHandleByListIndex(ListIndex);
            // A negative handle leaves the focused row unchanged; the view is focused either way.
            if (_rowHandle >= 0)
            {
                tableViewSicherheitsGruppe.FocusedRowHandle = _rowHandle;
            }
            tableViewSicherheitsGruppe.Focus();
            return;
        }

        private void OnCloseApplication()
        {
            WriteToXML();
        }
        /// <summary>
        /// Eigenschaften des GriControl rauschreiben
        /// </summary>
        public void WriteToXML()
        {
            // Failures such as an unwritable folder are logged at Error level and are not rethrown
            // to the message sender.
            try
            {
                // Eigenschaften des GriControl rauschreiben
                if (AALGlobal.PathExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad) == false)
                {
                    // CreateDirectory also creates any missing parent folders.
                    System.IO.Directory.CreateDirectory(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad);
                }

                // The path is the configuration folder, a backslash and the grid file name;
                // RestoreFromXML builds the same path from the same constants.
                gridSicherheitsGruppe.SaveLayoutToXml(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlGridSicherheitsGruppe);

            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
            }
        }
        /// <summary>
        /// Eigenschaften des GridControl einlesen 
        /// </summary>
        public void RestoreFromXML()
        {
            // Without a saved file nothing is read and the grid keeps its XAML layout; a file that
            // cannot be read is logged, not rethrown.
            try
            {
                // Eigenschaften des GridControl aus XML wieder einlesen
                if (AALGlobal.FileExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlGridSicherheitsGruppe))
                {
                    gridSicherheitsGruppe.RestoreLayoutFromXml(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlGridSicherheitsGruppe);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
            }
        }

        private void SetFocusOnElement(string pAction)
        {
            // Every name, matching or not, ends with the table view focused.
            if (pAction == nameof(tableViewSicherheitsGruppe))
            {
                tableViewSicherheitsGruppe.Focus();
                return;
            }
            tableViewSicherheitsGruppe.Focus();
        }
    }
}
