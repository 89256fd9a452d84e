/*
 * Command handlers and helpers for the employee detail view model, covering the advance receipt,
 * refreshing advances, the employee's task list and the payout list. Commands that touch the
 * database open a short-lived context on the client's payroll connection string and dispose it at
 * the end of the using block. While MNeuModus is set, task changes stay in the in-memory lists and
 * skip the database. Task create, edit and copy all go through StartAufgabeDetail, which hands
 * deep clones to a modal dialog. Grid row focus is driven by messages sent through
 * WeakReferenceMessenger rather than by touching the view directly.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Report.Lohn;
using GalneLor.Report.Lohn.Auswertungen.Mitarbeiter;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.WindowsUI;
using DevExpress.XtraReports.UI;
using Microsoft.EntityFrameworkCore;
using MimeKit.Utils;
using Brirelio;
using Brirelio.Transmitter._20200220;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace GalneLor.Lohn
{
    public partial class WIMitarbeiterDetailNeuViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        #region Commands

        //Btn Mitarbeiter Vorschuss Quittung
        private void MitarbeiterVorschussQuittungExecute()
        {
            // The wait cursor is set before the try, so the finally block restores it on every
            // path, including the early return and a logged exception.
            AALGlobal.SetMouseCursorToWait();
            try
            {
                //Report Vorlage auswählen.
                if (AktuellerVorschuss != null && AktuellerVorschuss.MitarbeiterVorschuss != null)
                {
                    // Lets the user pick a report template; a null result skips building data and
                    // showing the preview.
                    XtraReport? report = AORETool.ShowAuswahlReport(60, 6130);
                    if (report != null)
                    {
                        // The receipt data builder takes a list of payout structures, so the
                        // single advance is wrapped in a one-element list with the payroll payout
                        // left null.
                        List<AALStrukAuszahlung> listStrukAuszahlung = new List<AALStrukAuszahlung>();
                        AALStrukAuszahlung strukAuszahlung = new AALStrukAuszahlung();
                        strukAuszahlung.LohndatenMitarbeiterAuszahlung = null;
                        strukAuszahlung.MitarbeiterVorschuss = AktuellerVorschuss.MitarbeiterVorschuss;
                        listStrukAuszahlung.Add(strukAuszahlung);
                        report.DataSource = MitarbeiterBarQuittung.GetDatenMitarbeiterBarQuittung(listStrukAuszahlung);
                        AORETool.ShowRibbonPrintPreview(report, null);
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                // Exceptions are logged with the base exception text and not rethrown, so the
                // command simply ends without a preview.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        //Alle Mitarbeiter Vorschüsse in DB aktualisieren.
        private bool MitarbeiterVorschussAktualisierenCanExecute()
        {
            // Reloading advances is disabled while in new mode.
            if (MNeuModus)
            {
                return false;
            }
            return true;
        }
        private void MitarbeiterVorschussAktualisierenExecute()
        {
            //Prüfen ob DB Verbindung noch offen ist. Tritt auf wenn mehrere Fenster gleichzeitig geöffnet sind
            using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(context);
                // Order matters: the advance list is reloaded first, then the first row is
                // focused, and the totals are computed last so they reflect the reloaded list.
                AlleMitarbeiterVorschuesseLesen(context);
                SetSelektierungAufErsteZeileVorschuss();
                GetVorschussTotale();
            }
        }

        //Aufgabe anzeichen/Execute Befehle
        private bool AufgabeNeuCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }
            return true;
        }
        private void AufgabeNeuExecute()
        {
            // New mode is stored on the field and also passed on, so StartAufgabeDetail builds a
            // fresh task bound to MitarbeiterID instead of cloning the current one.
            MAufgabeNeuModus = true;
            StartAufgabeDetail(MAufgabeNeuModus);
        }
        private bool AufgabeEditCanExecute()
        {
            if (AktuelleAufgabe != null)
            {
                return true;
            }
            return false;
        }
        private void AufgabeEditExecute()
        {
            if (AktuelleAufgabe != null)
            {
                // Outside new mode, the current task is re-read from the database only to confirm
                // it still exists; the dialog still receives a clone of AktuelleAufgabe, not the
                // fetched record.
                if (!MNeuModus)
                {
                    AMAMOLOAufgabe aufgabe = null;
                    using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(context);
                        aufgabe = AMADBLOAufgabe.SelectOne(context, AktuelleAufgabe);
                    }
                    if (aufgabe != null)
                    {
                        MAufgabeNeuModus = false;
                        StartAufgabeDetail(MAufgabeNeuModus);
                    }
                    else
                    {
                        // The dialog is not opened when the task is no longer found in the
                        // database.
                        AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                    }
                }
                else
                {
                    // In new mode the tasks exist only in the list, so no database lookup is made
                    // before editing.
                    MAufgabeNeuModus = false;
                    StartAufgabeDetail(MAufgabeNeuModus);
                }
            }
        }
        /// <summary>
        /// Builds the modal task dialog, fills its Start properties, shows it, and then cleans it
        /// up. pKopierModus only has an effect on the non-new path, because the new path builds a
        /// blank task.
        /// </summary>
        private void StartAufgabeDetail(bool pAufgabeNeuModus, bool pKopierModus = false)
        {
            WIMitarbeiterAufgabeDetailView dlgDetail = new WIMitarbeiterAufgabeDetailView();
            WIMitarbeiterAufgabeDetailViewModel dlgDetailViewModel;
            // The existing DataContext is reused only when its runtime type is exactly
            // WIMitarbeiterAufgabeDetailViewModel; a subclass or any other type gets replaced by a
            // new instance.
            if (dlgDetail.DataContext != null && dlgDetail.DataContext.GetType() == typeof(WIMitarbeiterAufgabeDetailViewModel))
            {
                dlgDetailViewModel = (WIMitarbeiterAufgabeDetailViewModel)dlgDetail.DataContext;
            }
            else
            {
                dlgDetailViewModel = new WIMitarbeiterAufgabeDetailViewModel();
                dlgDetail.DataContext = dlgDetailViewModel;
            }

            //für Maske Mitarbeiter Aufgabe.
            dlgDetailViewModel.StartKopierModus = false;
            dlgDetailViewModel.StartMitarbeiter = null;
            if (Mitarbeiter != null)
            {
                // The dialog receives deep clones of the employee and the task, so it works on
                // copies rather than on this view model's instances.
                dlgDetailViewModel.StartMitarbeiter = Mitarbeiter.DeepClone<AMAMOLOMitarbeiter>();
            }
            dlgDetailViewModel.StartMitarbeiterNeuModus = MNeuModus;
            dlgDetailViewModel.StartMitarbeiterAufgabeNeuModus = pAufgabeNeuModus;
            if (pAufgabeNeuModus)
            {
                AMAMOLOAufgabe aufgabe = new AMAMOLOAufgabe();
                aufgabe.AMAMIMitarbeiterID = MitarbeiterID;
                dlgDetailViewModel.StartMitarbeiterAufgabe = aufgabe.DeepClone<AMAMOLOAufgabe>();
            }
            else
            {
                // AktuelleAufgabe must be non-null here. The edit and copy callers check it before
                // calling, and the new path never reaches this line.
                dlgDetailViewModel.StartMitarbeiterAufgabe = AktuelleAufgabe.DeepClone<AMAMOLOAufgabe>();
                if (pKopierModus)
                {
                    dlgDetailViewModel.StartKopierModus = true;
                }
            }
            //sage der Mitarbeiter Aufgabe Dialog wird von Mitarbeiter Detail View aufgerufen.
            dlgDetailViewModel.StartAufrufAus = AOLOTools.AMAMOEnumAufrufAufgabeDetail.AusMitarbeiterDetail;
            dlgDetail.Owner = StartOwnerWindow;
            dlgDetail.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // ShowDialog blocks until the dialog closes, so the cleanup below runs only after the
            // user has finished.
            dlgDetail.ShowDialog();
            //ViewModel Aufräumen.
            IAOCleanup? cleanup = dlgDetail as IAOCleanup;
            if (cleanup != null)
            {
                cleanup.AOCleanup();
            }
            dlgDetailViewModel = null;
            dlgDetail = null;
        }
        private bool AufgabeDeleteCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }
            if (AktuelleAufgabe != null)
            {
                return true;
            }
            return false;
        }
        private void AufgabeDeleteExecute()
        {
            // No is the default button, so confirming the deletion needs an explicit Yes.
            MessageBoxResult dlgResult = WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_MitarbeiterAufgabe_Loeschen_Text,
                            AOResource.MSG_Box_MitarbeiterAufgabe_Loeschen_Titel, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);
            if (dlgResult == MessageBoxResult.Yes)
            {
                try
                {
                    AALGlobal.SetMouseCursorToWait();
                    if (AktuelleAufgabe != null)
                    {
                        // Outside new mode, the task is deleted and saved in the database before
                        // it leaves the list. If that throws, the list removal is skipped and the
                        // error is only logged.
                        if (!MNeuModus)
                        {
                            using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                AOMandantLohnContextCore.CheckDbConnectionOpen(context);
                                AMADBLOAufgabe.Loeschen(context, AktuelleAufgabe);
                                context.SaveChanges();
                            }
                        }
                        // In new mode this removal from the list is the whole deletion.
                        ListMitarbeiterAufgaben.Remove(AktuelleAufgabe);
                    }
                    return;
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                }
                finally
                {
                    AALGlobal.SetMouseCursorToNull();
                }
            }
        }
        /// <summary>
        /// Follows the same path as AufgabeEditExecute, but passes pKopierModus true so the dialog
        /// starts in copy mode on a clone of the current task.
        /// </summary>
        private void AufgabeKopierenExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                if (AktuelleAufgabe != null)
                {
                    if (!MNeuModus)
                    {
                        // The fetched record is used only as an existence check; a missing record
                        // shows the not-found message instead of opening the dialog.
                        AMAMOLOAufgabe aufgabe = null;
                        using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(context);
                            aufgabe = AMADBLOAufgabe.SelectOne(context, AktuelleAufgabe);
                        }
                        if (aufgabe != null)
                        {
                            MAufgabeNeuModus = false;
                            StartAufgabeDetail(MAufgabeNeuModus,true);
                        }
                        else
                        {
                            AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                        }
                    }
                    else
                    {
                        MAufgabeNeuModus = false;
                        StartAufgabeDetail(MAufgabeNeuModus,true);
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
        public bool AufgabeKopierenCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }
            if (AktuelleAufgabe != null)
            {
                return true;
            }
            return false;
        }
        private bool AufgabeRefreshCanExecute()
        {
            // Refreshing tasks is disabled in new mode.
            if (MNeuModus)
            {
                return false;
            }
            return true;
        }
        private void AufgabeRefreshExecute()
        {
            using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // Reloads the tasks and then focuses the first row, in that order, so the focus
                // message refers to the new list.
                AlleMitarbeiterAufgabenLesen(context);
                SetSelektierungAufErsteZeileAufgabe();
            }
        }
        private void AufgabeErledigtExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                if (AktuelleAufgabe != null)
                {
                    // Tasks already marked done are left untouched, which matches
                    // AufgabeErledigtCanExecute.
                    if (!AktuelleAufgabe.AMAAUAufgabeErledigt)
                    {
                        // The flag is set in memory before the database update, so the update
                        // writes the task with the done state.
                        AktuelleAufgabe.AMAAUAufgabeErledigt = true;
                        if (AktuelleAufgabe.Mitarbeiter != null)
                        {
                            // The task's employee reference is captured before Update and written
                            // back afterwards. If the task has none, the existing _mitarbeiter
                            // field value is assigned instead.
                            _mitarbeiter = AktuelleAufgabe.Mitarbeiter;
                        }
                        if (!MNeuModus)
                        {
                            using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                AOMandantLohnContextCore.CheckDbConnectionOpen(context);
                                AMADBLOAufgabe.Update(context, AktuelleAufgabe, false);
                                context.SaveChanges();
                            }
                        }
                        AktuelleAufgabe.Mitarbeiter = _mitarbeiter;
                        // Pushes the changed task back into the list so the grid shows the done
                        // state, also in new mode where nothing is saved.
                        SetMitarbeiterAufgabeInListe(AktuelleAufgabe);
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
        public bool AufgabeErledigtCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }
            if (AktuelleAufgabe != null)
            {
                // Only editable, not yet done tasks can be marked done.
                if (AktuelleAufgabe.AMAAUAufgabeErledigt == false)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Rebuilds ListMitarbeiterAuszahlung from the database for the current employee, wraps
        /// each payout in a structure row, and then recomputes the warning icons. The list is
        /// cleared first, so an exception partway leaves it partly filled and only logged.
        /// </summary>
        private void AlleMitarbeiterAuszahlungLesen(AOMandantLohnContextCore pContextMandantLohn)
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                ListMitarbeiterAuszahlung.Clear();
                List<AMAMOLOMitarbeiterAuszahlung> lstMitarbeiterAuszahlung =
                    new List<AMAMOLOMitarbeiterAuszahlung>(AMADBLOMitarbeiterAuszahlung.SelectAll(pContextMandantLohn, Mitarbeiter, true));
                if (lstMitarbeiterAuszahlung != null)
                {
                    foreach (AMAMOLOMitarbeiterAuszahlung _Auszahlung in lstMitarbeiterAuszahlung)
                    {
                        AOLOStrukturen.AALStrukMitarbeiterAuszahlung strukMitarbeiterAuszahlung = new AOLOStrukturen.AALStrukMitarbeiterAuszahlung();
                        strukMitarbeiterAuszahlung.MitarbeiterAuszahlung = _Auszahlung;
                        ListMitarbeiterAuszahlung.Add(strukMitarbeiterAuszahlung);
                    }
                    // Warnings depend on every row, so they are computed once after all rows are
                    // added.
                    ListMitarbeiterAuszahlungNachberarbeiten();
                }
                return;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
        /// <summary>
        /// Returns the small warning image when any payout in the given list has a lower AMAMASort
        /// than the given payout and AMAMAVerteilmodus equal to 3. Otherwise it returns null,
        /// including for a null or empty list.
        /// </summary>
        private ImageSource CheckIsMitarbeiterAuszahlungAktiv(List<AOLOStrukturen.AALStrukMitarbeiterAuszahlung> pListStrukMitarbeiterAuszahlung,AMAMOLOMitarbeiterAuszahlung pAktuelleMitarbeiterAuszahlung)
        {
            ImageSource retValue = null;
            try
            {
                if(pListStrukMitarbeiterAuszahlung!=null && 
                   pListStrukMitarbeiterAuszahlung.Count>0 && 
                   pAktuelleMitarbeiterAuszahlung!=null)
                {
                    if (pListStrukMitarbeiterAuszahlung.Where(w => w.MitarbeiterAuszahlung.AMAMASort < pAktuelleMitarbeiterAuszahlung.AMAMASort &&
                                                                   w.MitarbeiterAuszahlung.AMAMAVerteilmodus == 3).Count() > 0)
                    {
                        retValue = AOUImgResources.ImgWarnungSmall;
                    }
                }
        }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            return retValue;
        }
        /// <summary>
        /// Applies the same rule as CheckIsMitarbeiterAuszahlungAktiv to every row. For example,
        /// sorts 1 (mode 3), 2 and 3 give no icon on row 1 and a warning on rows 2 and 3. Each row
        /// is compared against all rows, so the cost grows quadratically.
        /// </summary>
        private void ListMitarbeiterAuszahlungNachberarbeiten()
        {
            try
            {
                if (ListMitarbeiterAuszahlung != null)
                {
                    if (ListMitarbeiterAuszahlung.Count > 0)
                    {
                        foreach (AOLOStrukturen.AALStrukMitarbeiterAuszahlung _item in ListMitarbeiterAuszahlung)
                        {
                            // The icon is reset first so a row that no longer qualifies loses any
                            // earlier warning.
                            _item.BildStatus = null;
                            if (ListMitarbeiterAuszahlung.Where(w => w.MitarbeiterAuszahlung.AMAMASort < _item.MitarbeiterAuszahlung.AMAMASort &&
                                                                     w.MitarbeiterAuszahlung.AMAMAVerteilmodus == 3).Count() > 0)
                            {
                                _item.BildStatus = AOUImgResources.ImgWarnungSmall;
                            }
                        }
                    }
                }
         }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }
        private void SetSelektierungAufErsteZeileAuszahlung()
        {
            if (ListMitarbeiterAuszahlung != null && ListMitarbeiterAuszahlung.Count > 0)
            {
                // Asks the view to focus row 0; nothing is sent for an empty list.
                WeakReferenceMessenger.Default.Send(new SetFocusedOnGridAuszahlungRowWIMitarbeiterDetailViewMessage(0));
            }
        }
        /// <summary>
        /// Adds a payout row and fills in a zero sort value or a zero payout ID as the current
        /// maximum plus 1, or 1 when the list is empty. For example, existing sorts 1, 2 and 5 give
        /// the new payout sort 6. Non-zero values are kept as given and are not checked for
        /// duplicates.
        /// </summary>
        public void AddMitarbeiterAuszahlungInListe(AMAMOLOMitarbeiterAuszahlung pMitarbeiterAuszahlung)
        {
            if (pMitarbeiterAuszahlung != null)
            {
                if (pMitarbeiterAuszahlung.AMAMASort == 0)
                {
                    if (ListMitarbeiterAuszahlung.Count == 0)
                    {
                        pMitarbeiterAuszahlung.AMAMASort = 1;
                    }
                    else
                    {
                        // Max reads MitarbeiterAuszahlung on every row, so every row must carry a
                        // payout object.
                        int maxSortValue = ListMitarbeiterAuszahlung.Max(m => m.MitarbeiterAuszahlung.AMAMASort);
                        pMitarbeiterAuszahlung.AMAMASort = maxSortValue + 1;
                    }
                }
                if (pMitarbeiterAuszahlung.AMAMAAuszahlungsID == 0)
                {
                    if (ListMitarbeiterAuszahlung.Count == 0)
                    {
                        pMitarbeiterAuszahlung.AMAMAAuszahlungsID = 1;
                    }
                    else
                    {
                        int maxSortValue = ListMitarbeiterAuszahlung.Max(m => m.MitarbeiterAuszahlung.AMAMAAuszahlungsID);
                        pMitarbeiterAuszahlung.AMAMAAuszahlungsID = maxSortValue + 1;
                    }
                }
                var strukMitarbeiterAuszahlung = new AOLOStrukturen.AALStrukMitarbeiterAuszahlung();
                strukMitarbeiterAuszahlung.MitarbeiterAuszahlung = pMitarbeiterAuszahlung;
                ListMitarbeiterAuszahlung.Add(strukMitarbeiterAuszahlung);
                // The index of the new row is looked up after adding it and sent to the view so
                // the grid focuses the new row.
                int intNeueZeile = ListMitarbeiterAuszahlung.IndexOf(strukMitarbeiterAuszahlung);
                WeakReferenceMessenger.Default.Send(new SetFocusedRowGridAuszahlungWIMitarbeiterDetailViewMessage(intNeueZeile));
            }
        }
        /// <summary>
        /// Replaces the row of AktuelleAuszahlung at the same position with a new structure
        /// wrapping the given payout, then refocuses that position. Nothing happens if either value
        /// is null or the current row is not in the list.
        /// </summary>
        public void SetMitarbeiterAuszahlungInListe(AMAMOLOMitarbeiterAuszahlung pMitarbeiterAuszahlung)
        {
            if (AktuelleAuszahlung != null && pMitarbeiterAuszahlung != null)
            {
                int intIndex = ListMitarbeiterAuszahlung.IndexOf(AktuelleAuszahlung);
                if (intIndex >= 0)
                {
                    // Remove and insert at the same index keeps the row order, so the grid focus
                    // can go to the same position.
                    ListMitarbeiterAuszahlung.RemoveAt(intIndex);
                    var strukMitarbeiterAuszahlung = new AOLOStrukturen.AALStrukMitarbeiterAuszahlung();
                    strukMitarbeiterAuszahlung.MitarbeiterAuszahlung = pMitarbeiterAuszahlung;
                    ListMitarbeiterAuszahlung.Insert(intIndex, strukMitarbeiterAuszahlung);
                    WeakReferenceMessenger.Default.Send(new SetFocusedRowGridAuszahlungWIMitarbeiterDetailViewMessage(intIndex));
                }
            }
        }
        public void SetKinderListeVonQST(List<AMAMOLOMitarbeiterKind> pListKinder)
        {
            try
            {
                if (pListKinder != null)
                {
                    // A null list leaves the current children collection as it is; otherwise the
                    // collection is replaced by a new ObservableCollection copied from the given
                    // list.
                    ListMitarbeiterKinder = new ObservableCollection<AMAMOLOMitarbeiterKind>(pListKinder);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }
        #endregion
    }
}
