/*
 * Handles the UVGZ, KTG and BVG detail lists of an insurance detail view model: deleting,
 * refreshing, opening the detail editor, and adding or replacing rows, with a BVG export to XML
 * and a reset of all edited fields. Each list pairs a collection (ListUVGZ, ListKTG, ListBVG) with
 * a selected item (AktuelleUVGZ, AktuelleKTG, AktuelleBVG), and the CanExecute methods gate
 * commands on that selection, on NurAnzeigen and on MNeuModus. Database work opens a short-lived
 * AOMandantLohnContextCore per call. The grid is told which row to focus by messages sent through
 * WeakReferenceMessenger. Exceptions are logged and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Xml;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Dialogs;
using DevExpress.Xpf.WindowsUI;

namespace GalneLor.Lohn
{
    public partial class UCVersicherungDetailViewModel: ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        #region UVGZ

        /// <summary>
        ///     Löschen des UVGZ.
        /// </summary>
        private void UVGZLoeschenExecute()
        {
            // The prompt defaults to No, so only an explicit Yes reaches the try block; any other
            // answer leaves both the list and the database unchanged.
            var lMSGButton = WinUIMessageBox.Show(Application.Current.MainWindow,
                AOResource.MSG_Box_VersicherungDetail_UVGZ_Loeschen_Text,
                AOResource.MSG_Box_VersicherungDetail_UVGZ_Loeschen_Titel,
                MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            if (lMSGButton == MessageBoxResult.Yes)
                try
                {
                    AALGlobal.SetMouseCursorToWait();

                    // With no selected row the command does nothing after the prompt.
                    if (AktuelleUVGZ != null)
                    {
                        // Outside new mode the row is deleted in the database first; in new mode
                        // the else branch drops it from ListUVGZ only, without opening a context.
                        if (!MNeuModus)
                        {
                            var lMessage = string.Empty;
                            // The context lives only for this delete and is disposed when the
                            // using block ends.
                            using (var lMandantBeitragDbContext =
                                   new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                AOMandantLohnContextCore.CheckDbConnectionOpen(lMandantBeitragDbContext);
                                // Loeschen reports its outcome as text: null or empty lets the
                                // delete proceed, while any other text is shown to the user as a
                                // warning and nothing is saved.
                                lMessage =
                                    AMADBLOVersicherungDetail.Loeschen(lMandantBeitragDbContext, AktuelleUVGZ);
                                if (string.IsNullOrEmpty(lMessage))
                                {
                                    // SaveChanges runs before the row leaves the list, so if
                                    // saving throws, the catch logs it and the row stays visible.
                                    lMandantBeitragDbContext.SaveChanges();
                                    ListUVGZ.Remove(AktuelleUVGZ);
                                }
                                else
                                {
                                    // The cursor is reset before the warning so the message box is
                                    // not shown under the wait cursor; the finally block resets it
                                    // again.
                                    AALGlobal.SetMouseCursorToNull();
                                    WinUIMessageBox.Show(Application.Current.MainWindow, lMessage,
                                        AOResource.TXT_Hinweis, MessageBoxButton.OK, MessageBoxImage.Warning);
                                }
                            }
                        }
                        else
                        {
                            ListUVGZ.Remove(AktuelleUVGZ);
                        }
                    }
                }
                catch (Exception lEx)
                {
                    // The base exception is logged and swallowed; this path shows no message box
                    // to the user.
                    AALGlobalLog.Write(TraceLevel.Error, lEx.GetBaseException().ToString(), true);
                }
                finally
                {
                    AALGlobal.SetMouseCursorToNull();
                }
        }

        /// <summary>
        ///     Ermittelt, ob die Methode aktualisieren ausgeführt werden darf
        /// </summary>
        private bool UVGZAktualisierenCanExecute()
        {
            // Refreshing is refused while the view model is in new mode.
            if (MNeuModus)
                return false;

            return true;
        }

        /// <summary>
        ///     Methode aktualisieren.
        /// </summary>
        private void UVGZAktualisierenExecute()
        {
            // AlleUVGZLesen fills ListUVGZ again.
            AlleUVGZLesen();
        }

        /// <summary>
        ///     Add a Versicherung object to the versichered ListViewUVGZ Collection.
        /// </summary>
        /// <param name="pVersicherungDetail">ValueList Objects to add.</param>
        public void AddVersicherungDetailUVGZInListe(AMAMOLOVersicherungDetail pVersicherungDetail)
        {
            // Debug.Assert is checked only in debug builds; in a release build a null ListUVGZ
            // throws at Add.
            Debug.Assert(ListUVGZ != null, nameof(ListUVGZ) + " != null");
            ListUVGZ.Add(pVersicherungDetail);
            // IndexOf returns the first position holding this object: for a list with three rows,
            // the appended row is found at index 3, and the message carries that index.
            var lAddedRowHandle = ListUVGZ.IndexOf(pVersicherungDetail);
            // The message goes to every recipient registered for this message type, which then
            // moves the focused grid row to the index.
            WeakReferenceMessenger.Default.Send(new SetFocusedRowUVGZUCVersicherungDetailViewMessage(lAddedRowHandle));
        }

        /// <summary>
        ///     Set a UVGZ object to the UVGZ Collection.
        /// </summary>
        /// <param name="pVersicherungDetail">ValueList Objects to add.</param>
        /// <param name="pRowCursorSetzen">true = Set the cursor on the new data record</param>
        public void SetVersicherungDetailUVGZInListe(AMAMOLOVersicherungDetail pVersicherungDetail,
            bool pRowCursorSetzen)
        {
            Debug.Assert(ListUVGZ != null, nameof(ListUVGZ) + " != null");
            // The slot comes from AktuelleUVGZ, not from the parameter, so the current selection
            // is the row that gets replaced; -1 (no selection, or selection not in the list) skips
            // everything.
            var lAddedRowHandle = ListUVGZ.IndexOf(AktuelleUVGZ);
            if (lAddedRowHandle >= 0)
            {
                // Example: with AktuelleUVGZ at index 2, RemoveAt(2) followed by Insert(2, …) puts
                // the new object into the same slot, and the other rows keep their positions.
                ListUVGZ.RemoveAt(lAddedRowHandle);
                ListUVGZ.Insert(lAddedRowHandle, pVersicherungDetail);
                // The focus message is sent only when pRowCursorSetzen is true; the list is
                // updated either way.
                if (lAddedRowHandle >= 0)
                    if (pRowCursorSetzen)
                        WeakReferenceMessenger.Default.Send(
                            new SetFocusedRowUVGZUCVersicherungDetailViewMessage(lAddedRowHandle));
            }
        }
        #endregion
        #region KTG

        /// <summary>
        ///     Ermittelt, ob ein neues KTG erfasst werden darf
        /// </summary>
        public bool KTGNeuCanExecute()
        {
            // A new KTG can be entered unless the view is display-only.
            if (NurAnzeigen)
                return false;

            return true;
        }
        /// <summary>
        /// Opens the detail editor for a new record; the flag is set first because
        /// StartVersicherungDetailDetail receives it as its mode.
        /// </summary>
        private void KTGNeuExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                //Edit
                MVersicherungDeatilNeuModus = true;
                StartVersicherungDetailDetail(MVersicherungDeatilNeuModus);
            }
            catch (Exception lEx)
            {
                // Errors from starting the editor are logged and not rethrown; the finally block
                // restores the cursor.
                AALGlobalLog.Write(TraceLevel.Error, lEx.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        ///     Ermittelt, ob das gewählte KTG geändert werden darf
        /// </summary>
        public bool KTGAendernCanExecute()
        {
            // Editing needs only a selected row; NurAnzeigen is not checked here.
            if (AktuelleKTG != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        ///     Ändern vom KTG
        /// </summary>
        private void KTGAendernExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                if (AktuelleKTG != null)
                {
                    // Outside new mode the selected row is read again from the database first; in
                    // new mode the editor opens straight away.
                    if (!MNeuModus)
                    {
                        AMAMOLOVersicherungDetail? lVersicherungDetail = null;
                        using (var lMandantDBContext =
                               new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(lMandantDBContext);
                            // SelectOne serves only as an existence check: the record it returns
                            // is not passed on, and the context is disposed before the editor
                            // starts.
                            lVersicherungDetail =
                                AMADBLOVersicherungDetail.SelectOne(lMandantDBContext, AktuelleKTG);
                        }

                        if (lVersicherungDetail != null)
                        {
                            //Edit
                            MVersicherungDeatilNeuModus = false;
                            StartVersicherungDetailDetail(MVersicherungDeatilNeuModus);
                        }
                        else
                        {
                            // If the row is not found in the database, a not-found message is
                            // shown instead of the editor.
                            AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                        }
                    }
                    else
                    {
                        //Edit
                        MVersicherungDeatilNeuModus = false;
                        StartVersicherungDetailDetail(MVersicherungDeatilNeuModus);
                    }
                }
            }
            catch (Exception lEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lEx.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        ///     Löschen des KTG.
        /// </summary>
        private bool KTGLoeschenCanExecute()
        {
            // Deleting needs a selected row and is refused in display-only mode.
            if (NurAnzeigen)
                return false;

            if (AktuelleKTG != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Works like the UVGZ delete but acts on AktuelleKTG and ListKTG: confirm, delete in the
        /// database unless in new mode, save, then remove from the list.
        /// </summary>
        private void KTGLoeschenExecute()
        {
            var lMSGButton = WinUIMessageBox.Show(Application.Current.MainWindow,
                AOResource.MSG_Box_VersicherungDetail_KTG_Loeschen_Text,
                AOResource.MSG_Box_VersicherungDetail_KTG_Loeschen_Titel,
                MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            if (lMSGButton == MessageBoxResult.Yes)
                try
                {
                    AALGlobal.SetMouseCursorToWait();

                    if (AktuelleKTG != null)
                    {
                        if (!MNeuModus)
                        {
                            var lMessage = string.Empty;
                            using (var lMandantBeitragDbContext =
                                   new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                AOMandantLohnContextCore.CheckDbConnectionOpen(lMandantBeitragDbContext);
                                // Loeschen returns null or empty text to allow the delete; any
                                // other text becomes the warning shown below.
                                lMessage =
                                    AMADBLOVersicherungDetail.Loeschen(lMandantBeitragDbContext, AktuelleKTG);
                                if (string.IsNullOrEmpty(lMessage))
                                {
                                    // The save comes before the list removal, so a failed save
                                    // keeps the row in ListKTG.
                                    lMandantBeitragDbContext.SaveChanges();
                                    ListKTG.Remove(AktuelleKTG);
                                }
                                else
                                {
                                    AALGlobal.SetMouseCursorToNull();
                                    WinUIMessageBox.Show(Application.Current.MainWindow, lMessage,
                                        AOResource.TXT_Hinweis, MessageBoxButton.OK, MessageBoxImage.Warning);
                                }
                            }
                        }
                        else
                        {
                            // In new mode the row is removed only from the list, with no database
                            // call.
                            ListKTG.Remove(AktuelleKTG);
                        }
                    }
                }
                catch (Exception lEx)
                {
                    AALGlobalLog.Write(TraceLevel.Error, lEx.GetBaseException().ToString(), true);
                }
                finally
                {
                    AALGlobal.SetMouseCursorToNull();
                }
        }

        /// <summary>
        ///     Ermittelt, ob die Methode aktualisieren ausgeführt werden darf
        /// </summary>
        private bool KTGAktualisierenCanExecute()
        {
            // Refreshing is refused in new mode.
            if (MNeuModus)
                return false;

            return true;
        }

        /// <summary>
        ///     Methode aktualisieren.
        /// </summary>
        private void KTGAktualisierenExecute()
        {
            // AlleKTGLesen fills ListKTG again.
            AlleKTGLesen();
        }

        /// <summary>
        ///     Add a Versicherung object to the versichered Collection.
        /// </summary>
        /// <param name="pVersicherungDetail">ValueList Objects to add.</param>
        public void AddVersicherungDetailKTGInListe(AMAMOLOVersicherungDetail pVersicherungDetail)
        {
            Debug.Assert(ListKTG != null, nameof(ListKTG) + " != null");
            ListKTG.Add(pVersicherungDetail);
            // IndexOf returns the first position of the object in ListKTG; that index is sent so
            // the KTG grid focuses the row.
            var lAddedRowHandle = ListKTG.IndexOf(pVersicherungDetail);
            WeakReferenceMessenger.Default.Send(new SetFocusedRowKTGUCVersicherungDetailViewMessage(lAddedRowHandle));
        }

        /// <summary>
        ///     Set a KTG object to the KTG Collection.
        /// </summary>
        /// <param name="pVersicherungDetail">ValueList Objects to add.</param>
        /// <param name="pRowCursorSetzen">true = Set the cursor on the new data record</param>
        public void SetVersicherungDetailKTGInListe(AMAMOLOVersicherungDetail pVersicherungDetail,
            bool pRowCursorSetzen)
        {
            Debug.Assert(ListKTG != null, nameof(ListKTG) + " != null");
            // The row to replace is found from AktuelleKTG, and -1 leaves the list untouched.
            var lAddedRowHandle = ListKTG.IndexOf(AktuelleKTG);
            if (lAddedRowHandle >= 0)
            {
                // Removing and inserting at the same index swaps the object without changing the
                // order of the other rows.
                ListKTG.RemoveAt(lAddedRowHandle);
                ListKTG.Insert(lAddedRowHandle, pVersicherungDetail);
                if (lAddedRowHandle >= 0)
                    if (pRowCursorSetzen)
                        WeakReferenceMessenger.Default.Send(
                            new SetFocusedRowKTGUCVersicherungDetailViewMessage(lAddedRowHandle));
            }
        }
        #endregion
        #region BVG

        /// <summary>
        ///     Ermittelt, ob ein neues BVG erfasst werden darf
        /// </summary>
        public bool BVGNeuCanExecute()
        {
            // A new BVG can be entered unless the view is display-only.
            if (NurAnzeigen) 
                return false;

            return true;
        }

        /// <summary>
        /// Opens the detail editor in new mode, as KTGNeuExecute does.
        /// </summary>
        private void BVGNeuExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                //Edit
                MVersicherungDeatilNeuModus = true;
                StartVersicherungDetailDetail(MVersicherungDeatilNeuModus);
            }
            catch (Exception lEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lEx.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        ///     Ermittelt, ob das gewählte BVG geändert werden darf
        /// </summary>
        public bool BVGAendernCanExecute()
        {
            // Editing needs only a selected row; NurAnzeigen is not checked.
            if (AktuelleBVG != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        ///     Ändern vom BVG
        /// </summary>
        private void BVGAendernExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                if (AktuelleBVG != null)
                {
                    // Outside new mode the row must still exist in the database before the editor
                    // opens; in new mode it opens directly.
                    if (!MNeuModus)
                    {
                        AMAMOLOVersicherungDetail? lVersicherungDetail = null;
                        using (var lMandantDBContext =
                               new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(lMandantDBContext);
                            // The record that is read serves only as a presence check, and the
                            // context is closed before the editor starts.
                            lVersicherungDetail =
                                AMADBLOVersicherungDetail.SelectOne(lMandantDBContext, AktuelleBVG);
                        }

                        if (lVersicherungDetail != null)
                        {
                            //Edit
                            MVersicherungDeatilNeuModus = false;
                            StartVersicherungDetailDetail(MVersicherungDeatilNeuModus);
                        }
                        else
                        {
                            // A missing database row leads to the not-found message and no editor.
                            AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                        }
                    }
                    else
                    {
                        //Edit
                        MVersicherungDeatilNeuModus = false;
                        StartVersicherungDetailDetail(MVersicherungDeatilNeuModus);
                    }
                }
            }
            catch (Exception lEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lEx.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        ///     Löschen des BVG.
        /// </summary>
        private bool BVGLoeschenCanExecute()
        {
            // Deleting needs a selected row and is refused in display-only mode.
            if (NurAnzeigen) 
                return false;

            if (AktuelleBVG != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same flow as the UVGZ and KTG deletes, applied to AktuelleBVG and ListBVG.
        /// </summary>
        private void BVGLoeschenExecute()
        {
            var lMSGButton = WinUIMessageBox.Show(Application.Current.MainWindow,
                AOResource.MSG_Box_VersicherungDetail_BVG_Loeschen_Text,
                AOResource.MSG_Box_VersicherungDetail_BVG_Loeschen_Titel,
                MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            if (lMSGButton == MessageBoxResult.Yes)
                try
                {
                    AALGlobal.SetMouseCursorToWait();

                    if (AktuelleBVG != null)
                    {
                        if (!MNeuModus)
                        {
                            var lMessage = string.Empty;
                            using (var lMandantBeitragDbContext =
                                   new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                AOMandantLohnContextCore.CheckDbConnectionOpen(lMandantBeitragDbContext);
                                lMessage =
                                    AMADBLOVersicherungDetail.Loeschen(lMandantBeitragDbContext, AktuelleBVG);
                                // Empty text from Loeschen means success: the changes are saved
                                // and the row leaves ListBVG; otherwise the text is shown as a
                                // warning.
                                if (string.IsNullOrEmpty(lMessage))
                                {
                                    lMandantBeitragDbContext.SaveChanges();
                                    ListBVG.Remove(AktuelleBVG);
                                }
                                else
                                {
                                    AALGlobal.SetMouseCursorToNull();
                                    WinUIMessageBox.Show(Application.Current.MainWindow, lMessage,
                                        AOResource.TXT_Hinweis, MessageBoxButton.OK, MessageBoxImage.Warning);
                                }
                            }
                        }
                        else
                        {
                            // In new mode the row is only removed from the list.
                            ListBVG.Remove(AktuelleBVG);
                        }
                    }
                }
                catch (Exception lEx)
                {
                    AALGlobalLog.Write(TraceLevel.Error, lEx.GetBaseException().ToString(), true);
                }
                finally
                {
                    AALGlobal.SetMouseCursorToNull();
                }
        }

        /// <summary>
        ///     Ermittelt, ob die Methode aktualisieren ausgeführt werden darf
        /// </summary>
        private bool BVGAktualisierenCanExecute()
        {
            // Refreshing is refused in new mode.
            if (MNeuModus)
                return false;

            return true;
        }

        /// <summary>
        ///     Methode aktualisieren.
        /// </summary>
        private void BVGAktualisierenExecute()
        {
            // AlleBVGLesen fills ListBVG again.
            AlleBVGLesen();
        }

        /// <summary>
        /// Writes the selected BVG detail and its BVG rows into an XML file chosen by the user;
        /// nothing is written if the dialog is cancelled or the row is missing from the database.
        /// </summary>
        private void BVGDetailExportExecute()
        {
            var lFilename = string.Empty;
            try
            {
                AALGlobal.SetMouseCursorToWait();

                var lDialog = new DXSaveFileDialog
                {
                    InitialDirectory = string.Empty, Filter = "xml files (*.xml)|*.xml", FilterIndex = 2,
                    RestoreDirectory = true
                };
                // Default file name, replaced by the insurance name when it is set; the detail
                // code is then appended: name "A" and code "B1" give "A_B1".
                lFilename = "ExportBVGVorsorgeloesung";
                if (Versicherung != null)
                    if (!string.IsNullOrEmpty(Versicherung.AMAVEName))
                        lFilename = Versicherung.AMAVEName;
                if (AktuelleBVG != null)
                    if (!string.IsNullOrEmpty(AktuelleBVG.AMAVEDCode))
                        lFilename = lFilename + "_" + AktuelleBVG.AMAVEDCode;
                lDialog.FileName = lFilename;
                // The wait cursor is cleared while the save dialog is open and set again only
                // after the user confirms.
                AALGlobal.SetMouseCursorToNull();

                var lResult = lDialog.ShowDialog();
                // ShowDialog returns a nullable bool, so only an explicit true together with a
                // non-empty file name continues.
                if (lResult == true && !string.IsNullOrEmpty(lDialog.FileName))
                {
                    AALGlobal.SetMouseCursorToWait();

                    //create Backup xml file
                    var lXmlDoc = new XmlDocument();
                    // The declaration is created without an encoding and then given utf-8, and it
                    // is appended before the root so it comes first in the document.
                    var lXmlDeclaration = lXmlDoc.CreateXmlDeclaration("1.0", null, null);
                    lXmlDeclaration.Encoding = "utf-8";
                    lXmlDoc.AppendChild(lXmlDeclaration);
                    XmlNode lXmlBackupFile = lXmlDoc.CreateElement("Backup");
                    lXmlDoc.AppendChild(lXmlBackupFile);
                    // The xsi namespace is declared on the root element "Backup".
                    lXmlDoc.DocumentElement.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");

                    //create block for ExportBVG
                    XmlNode lXmlExportBVG = lXmlDoc.CreateElement("ExportBVG");
                    // "ExportBVG" carries an Export attribute with the same text and a DBVersion
                    // attribute taken from the mandant parameter "MADBVE".
                    var lExportBVG = lXmlDoc.CreateAttribute("Export");
                    lExportBVG.Value = "ExportBVG";
                    lXmlExportBVG.Attributes.SetNamedItem(lExportBVG);
                    var lDBVersion = lXmlDoc.CreateAttribute("DBVersion");
                    var lMADBVEFromAO = AMADBParameter.GetMandantDBParameter("MADBVE");
                    lDBVersion.Value = lMADBVEFromAO;
                    lXmlExportBVG.Attributes.SetNamedItem(lDBVersion);
                    using (var lMandantLohnDbContext =
                           new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(lMandantLohnDbContext);

                        var lMAMOLOVersicherungDetailList = new List<AMAMOLOVersicherungDetail>();
                        var lMAMOLOVersicherungDetail =
                            AMADBLOVersicherungDetail.SelectOne(lMandantLohnDbContext, AktuelleBVG);
                        if (lMAMOLOVersicherungDetail != null)
                        {
                            // One "Lohn" element receives two blocks: the detail row under
                            // "AMALOVersicherungDetail" and its BVG rows under
                            // "AMALOVersicherungDetailBVG".
                            var lMAMOLOVersicherungDetailNode = lXmlDoc.CreateElement("Lohn");
                            lMAMOLOVersicherungDetailList.Add(lMAMOLOVersicherungDetail);
                            // DataFromDBToXML takes a list, so the single detail row is wrapped in
                            // a one-element list.
                            AOUDatensicherung.DataFromDBToXML(lXmlDoc, lMAMOLOVersicherungDetailNode,
                                lMAMOLOVersicherungDetailList, "AMALOVersicherungDetail");

                            // SelectAll returns the BVG rows for AktuelleBVG; they are copied into
                            // a List for the same serializer call.
                            var lMAMOLOVersicherungDetailBVGList = new List<AMAMOLOVersicherungDetailBVG>(
                                AMADBLOVersicherungDetailBVG.SelectAll(lMandantLohnDbContext, AktuelleBVG));
                            AOUDatensicherung.DataFromDBToXML(lXmlDoc, lMAMOLOVersicherungDetailNode,
                                lMAMOLOVersicherungDetailBVGList, "AMALOVersicherungDetailBVG");


                            // The nodes are attached to Backup only after both blocks are filled,
                            // and the file is saved to the path from the dialog.
                            lXmlExportBVG.AppendChild(lMAMOLOVersicherungDetailNode);
                            lXmlBackupFile.AppendChild(lXmlExportBVG);
                            lXmlDoc.Save(lDialog.FileName);
                            AALGlobal.SetMouseCursorToNull();

                            // The success message appears only after the file has been written.
                            WinUIMessageBox.Show(Application.Current.MainWindow,
                                AOResource.MSG_Box_Datei_Erfolgreich_erstellt,
                                AOResource.TXT_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                }

                AALGlobal.SetMouseCursorToNull();
            }
            catch (Exception lEx)
            {
                // Errors from the dialog, the database or file writing are logged and not
                // rethrown.
                AALGlobalLog.Write(TraceLevel.Error, lEx.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Export is offered only when not display-only, a BVG row is selected, the view is not in
        /// new mode, and the row's contribution type equals BerechneterBeitrag.
        /// </summary>
        public bool BVGDetailExportCanExecute()
        {
            if (NurAnzeigen) 
                return false;

            if (AktuelleBVG != null)
            {
                if (MNeuModus)
                    return false;

                // The stored contribution type is an int and is compared with the enum value cast
                // to int.
                if (AktuelleBVG.AMAVEDBVGBeitragsArt == (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.BerechneterBeitrag)
                    return true;

                return false;
            }

            return false;
        }

        /// <summary>
        ///     Add a Versicherung object to the versichered Collection.
        /// </summary>
        /// <param name="pVersicherungDetail">ValueList Objects to add.</param>
        public void AddVersicherungDetailBVGInListe(AMAMOLOVersicherungDetail pVersicherungDetail)
        {
            // Debug.Assert runs only in debug builds.
            Debug.Assert(ListBVG != null, nameof(ListBVG) + " != null");
            ListBVG.Add(pVersicherungDetail);
            // IndexOf returns the first position of the appended object; that index is sent so the
            // BVG grid focuses the new row.
            var lAddedRowHandle = ListBVG.IndexOf(pVersicherungDetail);
            WeakReferenceMessenger.Default.Send(new SetFocusedRowBVGUCVersicherungDetailViewMessage(lAddedRowHandle));
        }

        /// <summary>
        ///     Set a BVG object to the BVG Collection.
        /// </summary>
        /// <param name="pVersicherungDetail">ValueList Objects to add.</param>
        /// <param name="pRowCursorSetzen">true = Set the cursor on the new data record</param>
        public void SetVersicherungDetailBVGInListe(AMAMOLOVersicherungDetail pVersicherungDetail,
            bool pRowCursorSetzen)
        {
            Debug.Assert(ListBVG != null, nameof(ListBVG) + " != null");
            // The row to replace is located through AktuelleBVG; when the selection is not in
            // ListBVG, IndexOf gives -1 and nothing changes.
            var lAddedRowHandle = ListBVG.IndexOf(AktuelleBVG);
            if (lAddedRowHandle >= 0)
            {
                // RemoveAt and Insert at the same index keep the replaced row in place.
                ListBVG.RemoveAt(lAddedRowHandle);
                ListBVG.Insert(lAddedRowHandle, pVersicherungDetail);
                if (lAddedRowHandle >= 0)
                    if (pRowCursorSetzen)
                        WeakReferenceMessenger.Default.Send(
                            new SetFocusedRowBVGUCVersicherungDetailViewMessage(lAddedRowHandle));
            }
        }
        #endregion

        /// <summary>
        /// Resets every edit field to empty, zero or null and clears all detail lists and their
        /// selections.
        /// </summary>
        private void InitData()
        {
            Name = string.Empty;
            MitgiederNr = string.Empty;
            SubNr = string.Empty;
            VersichererNr = string.Empty;
            VertragsNr = string.Empty;
            KundenNr = string.Empty;
            Buchungskreis = string.Empty;
            Zusatz = string.Empty;
            Strasse = string.Empty;
            Plz = string.Empty;
            Postfach = string.Empty;
            Lokalitaet = string.Empty;
            OrdnungsNrPlz = null;
            Ort = string.Empty;
            LandCD = string.Empty;
            // LandCD defaults to the entry whose code is "CH"; if ListAdressStaaten has no such
            // entry, LandCD stays empty. ListAdressStaaten must not be null, or the foreach
            // throws.
            foreach (var lStaaten in ListAdressStaaten)
            {
                if (lStaaten.ASYSTStaatCode == "CH")
                {
                    LandCD = lStaaten.ASYSTStaatCode;
                    break;
                }
            }

            SachbearbeiterName = string.Empty;
            SachbearbeiterEMail = string.Empty;
            SachbearbeiterTelefon = string.Empty;
            
            AHVALVMannAlterAb = 0;
            AHVALVMannAlterBis = 0;
            AHVALVFrauAlterAb = 0;
            AHVALVFrauAlterBis = 0;
            AHVALVFrauAlterBisMonat = string.Empty;
            AHVBeitragAN = 0;
            AHVBeitragAG = 0;
            AHVFreibetrag = 0;
            ListAHVLohnart.Clear();
            AHVLANr = null;
            ALVBeitragAN = 0;
            ALVBeitragAG = 0;
            ALVHoechstlohnVon = 0;
            ALVHoechstlohnBis = 0;
            ListALVLohnart.Clear();
            ALVLANr = null;
            // Unlike the other values, these two ALVZ flags are reset to true.
            ALVZBeitragAktiv = true;
            ALVZObergrenzeAktiv = true;
            ALVZBeitragAN = 0;
            ALVZBeitragAG = 0;
            ALVZHoechstlohnVon = 0;
            ALVZHoechstlohnBis = 0;
            ListALVZLohnart.Clear();
            ALVZLANr = null;
            FAKZulageProRataBerechnen = null;
            ListFAKAnsatz.Clear();
            AktuelleFAKAnsatz = null;
            UVGHoechstlohnVon = 0;
            UVGHoechstlohnBis = 0;
            ListUVG.Clear();
            AktuelleUVG = null;
            // Each selection is cleared together with its list, so no selected row refers to a
            // list that has been emptied.
            AktuelleUVGZ = null;
            ListUVGZ.Clear();
            AktuelleKTG = null;
            ListKTG.Clear();
            AktuelleBVG = null;
            ListBVG.Clear();

        }
    }

}
