/*
 * Manages the child records shown in the employee detail view model: editing, deleting and
 * reloading them, and opening the child detail dialog. Edit and new requests both go through
 * StartKindDetail, which fills the dialog's view model with the values it needs before calling
 * ShowDialog. Those values include the employee, the most recent QST entry, the work site, the FAK
 * insurance and the child itself. MNeuModus decides whether database calls are made at all;
 * NurAnzeigen blocks deletion. The child list ListMitarbeiterKinder and the selection
 * AktuellesKind are shared with the other parts of the class.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;

namespace GalneLor.Lohn
{
    public partial class WIMitarbeiterDetailNeuViewModel
    {
        #region Kind
        // Kind Edit
        private void KindEditExecute()
        {
            // Nothing happens without a selected child. Outside MNeuModus the child is first
            // looked up by SelectOne in the mandant database; if it is not found, a not-found
            // message appears instead of the dialog. In MNeuModus the dialog opens without that
            // lookup.
            if (AktuellesKind != null)
            {
                if (!MNeuModus)
                {
                    AMAMOLOMitarbeiterKind tmpAMAMOLOMitarbeiterKind = null;
                    // ----
                    using (AOMandantLohnContextCore db = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        // Prüfung, ob die Datenbankverbindung noch steht, und wenn nicht, dann Verbindung wieder öffen
                        AOMandantLohnContextCore.CheckDbConnectionOpen(db);

                        tmpAMAMOLOMitarbeiterKind = AMADBLOMitarbeiterKind.SelectOne(db, AktuellesKind, null);
                    }
                    // ----
                    if (tmpAMAMOLOMitarbeiterKind != null)
                    {
                        // Both branches open the dialog in edit mode, storing false in
                        // MKindNeuModus before passing it on.
                        MKindNeuModus = false;
                        StartKindDetail(MKindNeuModus);
                    }
                    else
                    {
                        AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                    }
                }
                else
                {
                    MKindNeuModus = false;
                    StartKindDetail(MKindNeuModus);
                }
            }
        }
        // ----
        private void StartKindDetail(bool pKindNeuModus)
        {
            var dlg = new WIMitarbeiterKindDetailView();
            // The dialog's existing DataContext is reused only when its type is exactly
            // WIMitarbeiterKindDetailViewModel. A null value, a subclass or any other object is
            // replaced by a new view model, which is then set as the DataContext.
            WIMitarbeiterKindDetailViewModel? wIMitarbeiterKindDetailViewModel = null;

            // ViewModel muss vorher gesetzt werden!!!
            if (dlg.DataContext != null && dlg.DataContext.GetType() == typeof(WIMitarbeiterKindDetailViewModel))
            {
                wIMitarbeiterKindDetailViewModel = (WIMitarbeiterKindDetailViewModel)dlg.DataContext;
            }
            else
            {
                wIMitarbeiterKindDetailViewModel = new WIMitarbeiterKindDetailViewModel();
                dlg.DataContext = wIMitarbeiterKindDetailViewModel;
            }

            wIMitarbeiterKindDetailViewModel.StartAufruf = AGlobalEnumKinderAufruf.MitarbeiterDetail;
            // Each Start property is cleared before it is filled, so a reused view model keeps no
            // value from an earlier call when the matching source here is null or empty.
            wIMitarbeiterKindDetailViewModel.StartMitarbeiter = null;
            // ----
            if (Mitarbeiter != null)
            {
                wIMitarbeiterKindDetailViewModel.StartMitarbeiter = Mitarbeiter.DeepClone<AMAMOLOMitarbeiter>();
            }
            wIMitarbeiterKindDetailViewModel.StartMitarbeiterQST = null;
            // ----
            if (ListQSTMitarbeiter != null && ListQSTMitarbeiter.Count > 0)
            {
                // Picks the entry with the highest year and, within that year, the highest period.
                // For example, entries 2023/12 and 2024/1 give 2024/1. The Count > 0 test ensures
                // FirstOrDefault returns an element before MitarbeiterQST is read from it.
                AMAMOLOMitarbeiterQST? tmpAMAMOLOMitarbeiterQST = ListQSTMitarbeiter.OrderByDescending(o => o.MitarbeiterQST.AMAMQJJahr).ThenByDescending(o => o.MitarbeiterQST.AMAMQPeriodeID).FirstOrDefault().MitarbeiterQST;
                if (tmpAMAMOLOMitarbeiterQST != null)
                {
                    wIMitarbeiterKindDetailViewModel.StartMitarbeiterQST = tmpAMAMOLOMitarbeiterQST;
                }
            }
            wIMitarbeiterKindDetailViewModel.StartMitarbeiterNeuModus = MNeuModus;
            wIMitarbeiterKindDetailViewModel.StartMitarbeiterKindNeuModus = pKindNeuModus;
            wIMitarbeiterKindDetailViewModel.StartQSTPflichtig = QSTPflichtig;
            wIMitarbeiterKindDetailViewModel.StartMitarbeiterArbeitsstaette = null;
            // ----
            if (SelectedArbeitsstaetteDetail != null)
            {
                if (SelectedArbeitsstaetteDetail.MandantArbeitsstaette != null)
                {
                    // Three cases: an already loaded MandantArbeitsstaette is passed through
                    // DeepClone; otherwise a positive AMAASArbeitsstaetteID is looked up in the
                    // database; an ID of 0 or less leaves the value null.
                    wIMitarbeiterKindDetailViewModel.StartMitarbeiterArbeitsstaette = SelectedArbeitsstaetteDetail.MandantArbeitsstaette.DeepClone<AMAMOLOMandantArbeitsstaette>();
                }
                else
                {
                    if (SelectedArbeitsstaetteDetail.AMAASArbeitsstaetteID > 0)
                    {
                        // ----
                        using (AOMandantLohnContextCore db = new(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(db);

                            // The result of this lookup is handed to the dialog as
                            // StartMitarbeiterArbeitsstaette.
                            wIMitarbeiterKindDetailViewModel.StartMitarbeiterArbeitsstaette = AMADBLOMandantArbeitsstaette.SelectOne(db, new AMAMOLOMandantArbeitsstaette
                            {
                                AMAASArbeitsstaetteID = SelectedArbeitsstaetteDetail.AMAASArbeitsstaetteID,
                            });
                        }
                    }
                }
            }
            wIMitarbeiterKindDetailViewModel.StartVersicherungFAK = null;
            // ----
            if (VersicherungFAKSelectedItem != null)
            {
                wIMitarbeiterKindDetailViewModel.StartVersicherungFAK = VersicherungFAKSelectedItem;
            }
            // ----
            if (pKindNeuModus)
            {
                // A new child record starts with only the employee's MitarbeiterID and the Name
                // property of this view model set.
                var tmpAMAMOLOMitarbeiterKind = new AMAMOLOMitarbeiterKind();
                // ----
                tmpAMAMOLOMitarbeiterKind.AMAMIMitarbeiterID = MitarbeiterID;
                tmpAMAMOLOMitarbeiterKind.AMAMKName = Name;
                // ----
                wIMitarbeiterKindDetailViewModel.StartMitarbeiterKind = tmpAMAMOLOMitarbeiterKind.DeepClone<AMAMOLOMitarbeiterKind>();
            }
            else
            {
                // In edit mode AktuellesKind is passed; KindEditExecute only reaches this call
                // after checking it for null.
                wIMitarbeiterKindDetailViewModel.StartMitarbeiterKind = AktuellesKind.DeepClone<AMAMOLOMitarbeiterKind>();
            }
            // ----
            dlg.Owner = StartOwnerWindow;
            dlg.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            // ShowDialog blocks until the dialog closes; its result is not read here, and the
            // child list is not reloaded by this method.
            dlg.ShowDialog();
            // ----
            var cleanup = dlg as IAOCleanup;
            // Only dialogs that implement IAOCleanup get the cleanup call; for others the cast
            // yields null and nothing runs.
            cleanup?.AOCleanup();
            // ----
            wIMitarbeiterKindDetailViewModel = null;
            dlg = null;
        }
        // ----
        // Kind Delete
        private bool KindDeleteCanExecute()
        {
            // Deletion is offered only in edit mode and only when a child is selected.
            if (NurAnzeigen)
            {
                // Löschen ist nur im Bearbeitungsmodus möglich!!!!
                return false;
            }

            if (AktuellesKind != null)
            {
                return true;
            }
            return false;
        }
        private void KindDeleteExecute()
        {
            // tmpError stays empty in MNeuModus, because no database delete is attempted there, so
            // the child is only removed from the list.
            string tmpError = string.Empty;
            // ----
            if (DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, AOResource.MSG_Box_MitarbeiterKind_Loeschen_Text,
                          AOResource.MSG_Box_MitarbeiterKind_Loeschen_Titel, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.No) == System.Windows.MessageBoxResult.Yes)
            {
                // The confirmation defaults to No; only an explicit Yes reaches the delete.
                try
                {
                    AALGlobal.SetMouseCursorToWait();
                    // ----
                    if (AktuellesKind != null)
                    {
                        // ----
                        using (AOMandantLohnContextCore db = new(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(db);

                            if (!MNeuModus)
                            {
                                tmpError = AMADBLOMitarbeiterKind.Loeschen(db, AktuellesKind);
                            }

                            // Nur wenn kein Fehler beim Löschen aufgetreten ist
                            if (string.IsNullOrEmpty(tmpError))
                            {
                                db.SaveChanges();
                                // The list entry is removed only after SaveChanges succeeds; an
                                // exception from SaveChanges jumps to the catch block and leaves
                                // the child listed.
                                ListMitarbeiterKinder.Remove(AktuellesKind);
                            }
                            else
                            {
                                // ----
                                AALGlobal.SetMouseCursorToNull();
                                // ----
                                DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(
                                                System.Windows.Application.Current.MainWindow,
                                                tmpError,
                                                AOResource.TXT_Hinweis,
                                                System.Windows.MessageBoxButton.OK,
                                                System.Windows.MessageBoxImage.Warning);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged rather than shown, and the finally block resets the
                    // wait cursor on every path.
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                }
                finally
                {
                    AALGlobal.SetMouseCursorToNull();
                }
            }
        }
        // ----
        // Kind Refresh
        private bool KindRefreshCanExecute()
        {
            // Refresh is disabled in MNeuModus and enabled otherwise.
            if (MNeuModus)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Reloads all children of the employee and then selects the first row; the selection has
        /// to follow the reload so that it points into the new list.
        /// </summary>
        private void KindRefreshExecute()
        {
            // ----
            AALGlobal.SetMouseCursorToWait();
            // ----
            using (AOMandantLohnContextCore db = new(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // Prüfung, ob die Datenbankverbindung noch steht, und wenn nicht, dann Verbindung wieder öffen
                AOMandantLohnContextCore.CheckDbConnectionOpen(db);
                // ----
                AlleMitarbeiterKindLesen(db);
                // ----
                SetSelektierungAufErsteZeileKind();
            }
            // ----
            AALGlobal.SetMouseCursorToNull();
        }
        #endregion
    }
}
