/*
 * A grid-based WPF user control that moves focus to grid rows or buttons when view-model messages
 * arrive, keeps the grid's column layout in an XML file in a per-user configuration folder, and
 * exports the grid to xlsx. The constructor registers the message handlers, builds the controls
 * and then restores the saved layout. AOCleanup is the counterpart: it saves the layout, cleans up
 * the view model and drops the registrations.
 */
using GalneLor.Utilities;
using AOMessage = GalneLor.Utilities.AOMessage;
using GalneLor.Global;
using CommunityToolkit.Mvvm.Messaging;

using DevExpress.Xpf.Editors;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    public partial class UCMitarbeiterstammView : UserControl, IAOCleanup
    {
        public UCMitarbeiterstammView()
        {
            // The weak messenger does not keep this control alive through these registrations;
            // they are removed again in AOCleanup.
            WeakReferenceMessenger.Default.Register<AOMessage.SetFocusedOnGridRowUCMitarbeiterstammViewModelMessage>(this, (r, m) =>
            {
                SetFocusedOnGirdRow(m.Index);
            });
            WeakReferenceMessenger.Default.Register<AOMessage.SetFocusedRowUCMitarbeiterstammViewModelMessage>(this, (r, m) =>
            {
                SetFocusedRow(m.Index);
            });
            WeakReferenceMessenger.Default.Register<AOMessage.SetFocusEelementUCMitarbeiterstammViewMessage>(this, (r, m) =>
            {
                SetFocusOnElement(m.ControlName);
            });
            InitializeComponent();
            // Must come after InitializeComponent, because the grid it restores is created there.
            RestoreFromXML();
        }

        private void SetFocusOnElement(string pAction)
        {
            // Focus goes to the close button first, so any control name not matched below leaves
            // focus there.
            AALGlobal.PutFocusOnControl(buttonSchliessen);

            switch (pAction)
            {
                case "buttonMitarbeiterErfassen":
                    {
                        AALGlobal.PutFocusOnControl(buttonMitarbeiterErfassen);
                    }
                    break;
                case "buttonMitarbeiterAendern":
                    {
                        AALGlobal.PutFocusOnControl(buttonMitarbeiterAendern);
                    }
                    break;
                default:
                    break;
            }
        }

        private void SetFocusedOnGirdRow(int row)
        {
            if (tableViewMitarbeiter != null)
            {
                // A negative row skips the move, but the table view still receives focus.
                if (row >= 0)
                {
                    tableViewMitarbeiter.MoveFocusedRow(row);
                }
                AALGlobal.PutFocusOnControl(tableViewMitarbeiter);
            }
        }

        private void SetFocusedRow(int ListIndex)
        {
            // A list index in the bound source is converted to a grid row handle, which can differ
            // once rows are sorted or grouped; a negative handle leaves the focused row unchanged.
            int index = gridControlMitarbeiter.GetRowHandleByListIndex(ListIndex);
            if (index >= 0)
            {
                tableViewMitarbeiter.FocusedRowHandle = index;
            }
            AALGlobal.PutFocusOnControl(tableViewMitarbeiter);
        }

        public void WriteToXML()
        {
            try
            {
                // The folder is created first so the save has a target; any failure is only
                // logged, so closing never throws.
                if (!AALGlobal.PathExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad))
                {
                    Directory.CreateDirectory(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad);
                }
                gridControlMitarbeiter.SaveLayoutToXml(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad +
                                                       "\\" + AALGlobal.GLBenutzerKonfiguartionsXmlGridLOMitarbeiter);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message);
            }
        }
        public void RestoreFromXML()
        {
            try
            {
                // Reads the same path that WriteToXML writes; with no file, the grid keeps its
                // default layout.
                if (AALGlobal.FileExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad +
                                        "\\" + AALGlobal.GLBenutzerKonfiguartionsXmlGridLOMitarbeiter))
                {
                    gridControlMitarbeiter.RestoreLayoutFromXml(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad +
                                                                "\\" + AALGlobal.GLBenutzerKonfiguartionsXmlGridLOMitarbeiter);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message);
            }
        }

        private void ContextMenuWxportToExcel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DevExpress.Xpf.Dialogs.DXSaveFileDialog dlg = new DevExpress.Xpf.Dialogs.DXSaveFileDialog();
                dlg.Filter = "xlsx files (*.xlsx)|*.xlsx";
                dlg.FilterIndex = 2;
                dlg.RestoreDirectory = true;
                // ShowDialog returns a nullable bool, so a cancelled or undecided dialog exports
                // nothing.
                if (dlg.ShowDialog() == true && !string.IsNullOrEmpty(dlg.FileName))
                {
                    tableViewMitarbeiter.ExportToXlsx(dlg.FileName);
                }
            }
            catch (Exception ex)
            {
                // The innermost exception is logged with its stack trace instead of being shown to
                // the user.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        public void AOCleanup()
        {
            // The layout is saved even when no DataContext is set.
            WriteToXML();
            if (DataContext != null)
            {
                ((IAOCleanup)DataContext).AOCleanup();
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedOnGridRowUCMitarbeiterstammViewModelMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusedRowUCMitarbeiterstammViewModelMessage>(this);
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetFocusEelementUCMitarbeiterstammViewMessage>(this);

                // Also removes any other registrations this control holds beyond the three message
                // types above.
                WeakReferenceMessenger.Default.UnregisterAll(this);
                DataContext = null;
            }
        }
    }
}
