/*
 * Handles the employee's withholding-tax (QST) entries: creating and editing them through a wizard
 * dialog, deleting them, and reloading them, plus the enable rule for the EMA reset command. New
 * and edit both open the wizard through StartQSTWizard, which copies the detail form's current
 * field values onto the employee it passes to the wizard. It returns true only when the wizard's
 * DialogResult is true. Edit and delete accept only the newest entry, ordered by year, then
 * period, then QST ID; outside MNeuModus, editing is also refused once payroll data references the
 * entry. After a successful wizard or a delete, four Set* methods run in a fixed order to
 * recompute locks and dependent employee fields from ListQSTMitarbeiter.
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
        #region QST
        // QST-Daten des Mitarbeiters
        private bool QSTNeuCanExecute()
        {
            // New entries can be created only in edit mode, whether or not an entry is selected.
            if (NurAnzeigen)
            {
                // Neu ist nur im Bearbeitungsmodus möglich!!!!
                return false;
            }
            return true;
        }
        // ----
        private void QSTNeuExecute()
        {
            // The four follow-up calls run only when the wizard returns true. Each receives a new
            // List built from ListQSTMitarbeiter, so changes those methods make to the list they
            // receive do not touch the bound collection. SetMitarbeiterDatenAnhandQSTAngaben gets
            // QSTStammdatenSperren as it stands after the two calls before it.
            try
            {
                // ----
                MQSTNeuModus = true;
                // ---- Fenster zur Neu Eingabe der QST-Daten
                if (StartQSTWizard(MQSTNeuModus))
                {
                    // QST-Relevante Felder am Mitarbeiter bei neuem QST-Datensatz im Detail sofort vorher dsichtbar machen
                    SetFeldQSTRelevantePersonInaktiv(MitarbeiterID, new List<AALStrukQSTMitarbeiter>(ListQSTMitarbeiter));
                    // ----
                    SetQSTAngabenSperren(null, QSTPflichtig, new List<AALStrukQSTMitarbeiter>(ListQSTMitarbeiter));
                    // ----
                    SetMitarbeiterDatenAnhandQSTAngaben(QSTStammdatenSperren, new List<AALStrukQSTMitarbeiter>(ListQSTMitarbeiter));
                    // ----
                    SetTextFuerGesperrteQSTDaten();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged, and the cursor is reset in the finally block.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
        // ----
        private bool StartQSTWizard(bool pMitarbeiterQSTNeuModus)
        {
            // Stays false unless the dialog closes with DialogResult true; an exception anywhere
            // in this method also returns false.
            bool bWizardOK = false;
            // ----
            try
            {
                // ---- Fenster zur Darstellung des Wizard-Fensters
                var dlg = new WIMitarbeiterQSTErstellenView();
                // As with the child dialog, an existing DataContext is reused only when its type
                // is exactly WIMitarbeiterQSTErstellenViewModel; otherwise a new one is created
                // and assigned.
                WIMitarbeiterQSTErstellenViewModel? tmpWIMitarbeiterQSTErstellenViewModel = null;

                // ViewModel muss vorher gesetzt werden!!!
                if (dlg.DataContext != null && dlg.DataContext.GetType() == typeof(WIMitarbeiterQSTErstellenViewModel))
                {
                    tmpWIMitarbeiterQSTErstellenViewModel = (WIMitarbeiterQSTErstellenViewModel)dlg.DataContext;
                }
                else
                {
                    tmpWIMitarbeiterQSTErstellenViewModel = new WIMitarbeiterQSTErstellenViewModel();
                    dlg.DataContext = tmpWIMitarbeiterQSTErstellenViewModel;
                }

                // ---- Aufgrund der Daten die in dieser DetailNeu-ViewModel ev. sich geändert haben, müssen die Daten hier im vorherein gesetzt werden;
                // ---- ansonsten kann man im OK-Button auf den ersten Zusammenfassung diese Daten nicht wegwischen.
                tmpWIMitarbeiterQSTErstellenViewModel.StartMitarbeiterNeuModus = MNeuModus;
                // The wizard learns both modes: whether the employee is new (MNeuModus) and
                // whether a new QST entry is being created.
                tmpWIMitarbeiterQSTErstellenViewModel.StartMitarbeiterQSTNeuModus = pMitarbeiterQSTNeuModus;
                tmpWIMitarbeiterQSTErstellenViewModel.StartVersicherungFAK = VersicherungFAKSelectedItem;
                // ----
                if (!MNeuModus)
                {
                    // Outside MNeuModus, Mitarbeiter itself is passed rather than a DeepClone
                    // result. The field assignments that follow are therefore made on that object.
                    // In MNeuModus they go onto a new, otherwise empty AMAMOLOMitarbeiter.
                    tmpWIMitarbeiterQSTErstellenViewModel.StartMitarbeiter = Mitarbeiter;
                }
                else
                {
                    tmpWIMitarbeiterQSTErstellenViewModel.StartMitarbeiter = new AMAMOLOMitarbeiter();
                }
                // ----
                tmpWIMitarbeiterQSTErstellenViewModel.StartMitarbeiter.AMAMIArbeitsstaetteID       = ArbeitsstaetteID;
                // Copies the form's current work site, workload, working-time, address and
                // residence values onto the passed employee, so the wizard sees edits that have
                // not been saved yet.
                tmpWIMitarbeiterQSTErstellenViewModel.StartMitarbeiter.AMAMIArbeitsstaetteDetailID = ArbeitsstaetteDetailID;
                tmpWIMitarbeiterQSTErstellenViewModel.StartMitarbeiter.AMAMIBeschaeftigungsGrad    = BeschaeftigungsGrad;
                tmpWIMitarbeiterQSTErstellenViewModel.StartMitarbeiter.AMAMIFerientagProJahr       = FerientageProJahr;
                tmpWIMitarbeiterQSTErstellenViewModel.StartMitarbeiter.AMAMIIndivArbeitsZeitProWoche= IndivArbeitsZeitProWoche;
                tmpWIMitarbeiterQSTErstellenViewModel.StartMitarbeiter.AMAMIIndivLektionenProWoche  = IndivLektionenProWoche;
                tmpWIMitarbeiterQSTErstellenViewModel.StartMitarbeiter.AMAMIZusatz                 = Zusatz;
                tmpWIMitarbeiterQSTErstellenViewModel.StartMitarbeiter.AMAMIStrasse                = Strasse;
                tmpWIMitarbeiterQSTErstellenViewModel.StartMitarbeiter.AMAMIPostfach               = Postfach;
                tmpWIMitarbeiterQSTErstellenViewModel.StartMitarbeiter.AMAMILokalitaet             = Lokalitaet;
                tmpWIMitarbeiterQSTErstellenViewModel.StartMitarbeiter.AMAMILandCD                 = LandCD;
                tmpWIMitarbeiterQSTErstellenViewModel.StartMitarbeiter.AMAMIOrdnungsNrPlz          = OrdnungsNrPlz;
                tmpWIMitarbeiterQSTErstellenViewModel.StartMitarbeiter.AMAMIPlz                    = Plz;
                tmpWIMitarbeiterQSTErstellenViewModel.StartMitarbeiter.AMAMIOrt                    = Ort;
                tmpWIMitarbeiterQSTErstellenViewModel.StartMitarbeiter.AMAMIGemeindeNr             = WohnGemeindeNr;
                tmpWIMitarbeiterQSTErstellenViewModel.StartMitarbeiter.AMAMIWohnkantonCD           = WohnkantonCD;
                // ----
                if (ZivilstandSelectedItem != null) 
                {
                    // Zivilstand is set only when a value is selected; otherwise the employee's
                    // existing value, or the default of a new object, stays in place.
                    tmpWIMitarbeiterQSTErstellenViewModel.StartMitarbeiter.AMAMIZivilstand          = ZivilstandSelectedItem.ID;
                }
                // ----
                tmpWIMitarbeiterQSTErstellenViewModel.StartMitarbeiter.AMAMIGeburtsdatum          = Geburtsdatum;
                // The live ListMitarbeiterKinder collection is handed over as it is, not as a new
                // list.
                tmpWIMitarbeiterQSTErstellenViewModel.StartMitarbeiter.AMAMIZivilstandGueltigAb   = ZivilstandGueltigAb;
                // ----
                tmpWIMitarbeiterQSTErstellenViewModel.StartListKinder = ListMitarbeiterKinder;
                // ----
                tmpWIMitarbeiterQSTErstellenViewModel.StartListMitarbeiterQST = null;
                // ----
                if (ListQSTMitarbeiter != null && ListQSTMitarbeiter.Count > 0)
                {
                    // ----
                    List<AMAMOLOMitarbeiterQST>? tmpListMitarbeiterQST = new List<AMAMOLOMitarbeiterQST>();
                    // ----
                    foreach (AALStrukQSTMitarbeiter item in ListQSTMitarbeiter)
                    {
                        // The wizard gets the bare MitarbeiterQST records unwrapped from each
                        // AALStrukQSTMitarbeiter. When there are no entries,
                        // StartListMitarbeiterQST stays null rather than empty.
                        tmpListMitarbeiterQST.Add(item.MitarbeiterQST);
                    }
                    // ----
                    tmpWIMitarbeiterQSTErstellenViewModel.StartListMitarbeiterQST = tmpListMitarbeiterQST;
                }
                // ----
                // ---- Beim Editieren des bestehenden Wizard-Fensters den vorhandenen Datensatz übergeben
                if (!pMitarbeiterQSTNeuModus && AktuelleQSTMitarbeiter != null)
                {
                    // Only edit mode with a selected entry passes that entry; new mode, or edit
                    // mode without a selection, passes null.
                    tmpWIMitarbeiterQSTErstellenViewModel.StartMitarbeiterQST = AktuelleQSTMitarbeiter.MitarbeiterQST;
                }
                else
                {
                    tmpWIMitarbeiterQSTErstellenViewModel.StartMitarbeiterQST = null;
                }
                // ----
                dlg.Owner = StartOwnerWindow;
                dlg.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                // The wizard's StartOwnerWindow is set to its own window, while the wizard itself
                // is owned by this view model's StartOwnerWindow.
                tmpWIMitarbeiterQSTErstellenViewModel.StartOwnerWindow = dlg;
                // ----
                dlg.ShowDialog();
                // ----
                if (tmpWIMitarbeiterQSTErstellenViewModel.DialogResult == true)
                {
                    // DialogResult is a nullable bool; both false and null count as cancelled.
                    bWizardOK = true;
                }
                else
                {
                    bWizardOK = false;
                }
                // ----
                var cleanup = dlg as IAOCleanup;
                // Cleanup runs only for dialogs that implement IAOCleanup.
                cleanup?.AOCleanup();
                // ----
                dlg = null;
                tmpWIMitarbeiterQSTErstellenViewModel = null;
            }
            catch (Exception ex)
            {
                // A failure while building or showing the wizard is logged, and the method returns
                // false.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
            // ----
            return bWizardOK;
        }
        // ----
        private bool QSTEditCanExecute()
        {
            // Editing needs only a selected entry; the newest-entry and payroll checks happen when
            // the command runs.
            if (AktuelleQSTMitarbeiter != null)
            {
                return true;
            }
            return false;
        }
        private void QSTEditExecute()
        {
            // Set by any failed check. It stops the remaining checks, the wizard and the follow-up
            // recalculation.
            bool bDatumPLSchonVorhanden = false;
            bool bWizardOK = false;
            // ----
            if (AktuelleQSTMitarbeiter != null)
            {
                // Outside MNeuModus three checks run in order: first whether payroll data uses the
                // entry (CheckExist > 0), then whether a newer entry exists, and finally whether
                // the entry can still be read from the database. Each shows its own message and
                // stops the sequence.
                if (!MNeuModus)
                {
                    AMAMOLOMitarbeiterQST? tmpAMOOMitarbeiterQST = null;
                    // ----
                    using (AOMandantLohnContextCore db = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        // Prüfung, ob die Datenbankverbindung noch steht, und wenn nicht, dann Verbindung wieder öffen
                        AOMandantLohnContextCore.CheckDbConnectionOpen(db);
                        // ----
                        // Prüfung, ob die QST-Mitarbeiterdaten in Lohnabrechnungen verwendet werden
                        if (AMADBLOLohndatenMitarbeiter.CheckExist(db, AktuelleQSTMitarbeiter.MitarbeiterQST) > 0)
                        {
                            // ----
                            bDatumPLSchonVorhanden = true;
                            // ----
                            AALGlobal.SetMouseCursorToNull();
                            DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(
                                            System.Windows.Application.Current.MainWindow,
                                            AOResource.VAL_Mitarbeiter_QSTAngaben_InLohnabrechnnung_aendern,
                                            AOResource.TXT_Hinweis,
                                            System.Windows.MessageBoxButton.OK,
                                            System.Windows.MessageBoxImage.Warning);
                        }
                        // ----
                        if (!bDatumPLSchonVorhanden)
                        {
                            // Nur die neuste QST-Angabe darf geändert werden!!!
                            if (ListQSTMitarbeiter != null && ListQSTMitarbeiter.Count > 0 && 
                                ListQSTMitarbeiter.Where(w =>
                                                        w.MitarbeiterQST.AMAMQJJahr > AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQJJahr ||
                                                        (w.MitarbeiterQST.AMAMQJJahr == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQJJahr && w.MitarbeiterQST.AMAMQPeriodeID > AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQPeriodeID) ||
                                                        (w.MitarbeiterQST.AMAMQJJahr == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQJJahr && w.MitarbeiterQST.AMAMQPeriodeID == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQPeriodeID && w.MitarbeiterQST.AMAMQQSTID > AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQQSTID)
                                                        ).FirstOrDefault() != null)
                            {
                                // ----
                                bDatumPLSchonVorhanden = true;
                                // ----
                                AALGlobal.SetMouseCursorToNull();
                                // Newer means a higher year, or the same year with a higher
                                // period, or the same year and period with a higher QST ID.
                                // Example: with the selected entry at 2024, period 3, ID 10, an
                                // entry at 2024/3/12 is newer and blocks the edit, while
                                // 2023/12/99 does not.
                                DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(
                                                System.Windows.Application.Current.MainWindow,
                                                AOResource.VAL_Mitarbeiter_QSTAngaben_NichtDieNeuste_aendern,
                                                AOResource.TXT_Hinweis,
                                                System.Windows.MessageBoxButton.OK,
                                                System.Windows.MessageBoxImage.Warning);
                            }
                        }
                        // ----
                        if (!bDatumPLSchonVorhanden)
                        {
                            // Re-reading the entry confirms it still exists; a null result leads
                            // to the not-found message.
                            tmpAMOOMitarbeiterQST = AMADBLOMitarbeiterQST.SelectOne(db, AktuelleQSTMitarbeiter.MitarbeiterQST);
                        }
                    }
                    // ----
                    if (!bDatumPLSchonVorhanden)
                    {
                        if (tmpAMOOMitarbeiterQST != null)
                        {
                            MQSTNeuModus = false;
                            // ----
                            bWizardOK = StartQSTWizard(MQSTNeuModus);
                        }
                        else
                        {
                            AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                        }
                    }
                }
                else
                {
                    // ----
                    // Nur die neuste QST-Angabe darf geändert werden!!!
                    if (ListQSTMitarbeiter != null && ListQSTMitarbeiter.Count > 0 &&
                        ListQSTMitarbeiter.Where(w =>
                                                w.MitarbeiterQST.AMAMQJJahr > AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQJJahr||
                                                (w.MitarbeiterQST.AMAMQJJahr == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQJJahr && w.MitarbeiterQST.AMAMQPeriodeID > AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQPeriodeID) || 
                                                (w.MitarbeiterQST.AMAMQJJahr == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQJJahr && w.MitarbeiterQST.AMAMQPeriodeID == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQPeriodeID && w.MitarbeiterQST.AMAMQQSTID > AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQQSTID)
                                                ).FirstOrDefault() != null)
                    {
                        // ----
                        bDatumPLSchonVorhanden = true;
                        // ----
                        AALGlobal.SetMouseCursorToNull();
                        // In MNeuModus nothing is in the database yet, so only the newest-entry
                        // rule is checked before the wizard opens.
                        DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(
                                        System.Windows.Application.Current.MainWindow,
                                        AOResource.VAL_Mitarbeiter_QSTAngaben_NichtDieNeuste_aendern,
                                        AOResource.TXT_Hinweis,
                                        System.Windows.MessageBoxButton.OK,
                                        System.Windows.MessageBoxImage.Warning);
                    }
                    // ----
                    if (!bDatumPLSchonVorhanden)
                    {
                        // ----
                        MQSTNeuModus = false;
                        // ----
                        bWizardOK = StartQSTWizard(MQSTNeuModus);
                    }
                }
            }
            // ----
            if (!bDatumPLSchonVorhanden)
            {
                // The recalculation runs only when no check failed and the wizard was confirmed;
                // its order and list copies match QSTNeuExecute.
                if (bWizardOK)
                {
                    // QST-Relevante Felder am Mitarbeiter bei neuem QST-Datensatz im Detail sofort vorher dsichtbar machen
                    SetFeldQSTRelevantePersonInaktiv(MitarbeiterID, new List<AALStrukQSTMitarbeiter>(ListQSTMitarbeiter));
                    // ----
                    SetQSTAngabenSperren(null, QSTPflichtig, new List<AALStrukQSTMitarbeiter>(ListQSTMitarbeiter));
                    // ----
                    SetMitarbeiterDatenAnhandQSTAngaben(QSTStammdatenSperren, new List<AALStrukQSTMitarbeiter>(ListQSTMitarbeiter));
                    // ----
                    SetTextFuerGesperrteQSTDaten();
                }
            }
        }
        // ----
        // QST-Löschen
        private bool QSTDeleteCanExecute()
        {
            // Deletion is offered only in edit mode and only when an entry is selected.
            if (NurAnzeigen)
            {
                // Löschen ist nur im Bearbeitungsmodus möglich!!!!
                return false;
            }

            if (AktuelleQSTMitarbeiter != null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// The detail area is dimmed before the confirmation and returns to full opacity at the end
        /// on every path, including No and exceptions.
        /// </summary>
        private void QSTDeleteExecute()
        {
            // Detail-Bereich "überblenden"
            SetOpacity(AALGlobal.GLAktuellerOpacityValue);
            // ----
            string tmpError = string.Empty;
            // ----
            if (DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, AOResource.MSG_Box_MitarbeiterQST_Loeschen_Text,
                          AOResource.MSG_Box_MitarbeiterQST_Loeschen_Titel, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.No) == System.Windows.MessageBoxResult.Yes)
            {
                try
                {
                    AALGlobal.SetMouseCursorToWait();
                    // ----
                    if (AktuelleQSTMitarbeiter != null && AktuelleQSTMitarbeiter.MitarbeiterQST != null)
                    {
                        // ----
                        using (AOMandantLohnContextCore db = new(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            // The newest-entry rule is checked against the in-memory list before
                            // any database delete. A failed check puts the resource message into
                            // tmpError, which skips the delete.
                            AOMandantLohnContextCore.CheckDbConnectionOpen(db);

                            // Nur die neuste QST-Angabe darf gelöscht werden!!!
                            if (ListQSTMitarbeiter != null && ListQSTMitarbeiter.Count > 0 &&
                                ListQSTMitarbeiter.Where(w =>
                                                        w.MitarbeiterQST.AMAMQJJahr > AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQJJahr ||
                                                        (w.MitarbeiterQST.AMAMQJJahr == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQJJahr && w.MitarbeiterQST.AMAMQPeriodeID > AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQPeriodeID) ||
                                                        (w.MitarbeiterQST.AMAMQJJahr == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQJJahr && w.MitarbeiterQST.AMAMQPeriodeID == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQPeriodeID && w.MitarbeiterQST.AMAMQQSTID > AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQQSTID)
                                                        ).FirstOrDefault() != null)
                            {
                                // The newer-record test matches the edit test, comparing by
                                // year, period, then ID.
                                tmpError = AOResource.VAL_MitarbeiterQST_Loeschen;
                            }

                            if (string.IsNullOrEmpty(tmpError))
                            {
                                // In MNeuModus no database delete is made, so an entry that passes
                                // the check is only removed from the list.
                                if (!MNeuModus)
                                {
                                    tmpError = AMADBLOMitarbeiterQST.Loeschen(db, AktuelleQSTMitarbeiter.MitarbeiterQST);
                                }
                            }

                            // Nur wenn kein Fehler beim Löschen aufgetreten ist
                            if (string.IsNullOrEmpty(tmpError))
                            {
                                // The recalculation after this block runs whether or not the
                                // delete succeeded. Unlike after the wizard, SetQSTAngabenSperren
                                // receives the open db context here instead of null.
                                db.SaveChanges();
                                // The entry is removed only after SaveChanges succeeds.
                                ListQSTMitarbeiter.Remove(AktuelleQSTMitarbeiter);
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
                            // ---
                            // QST-Relevante Felder am Mitarbeiter bei gelöschtem QST-Datensatz im Detail sofort sichtbar machen
                            SetFeldQSTRelevantePersonInaktiv(MitarbeiterID, new List<AALStrukQSTMitarbeiter>(ListQSTMitarbeiter));
                            // ----
                            SetQSTAngabenSperren(db, QSTPflichtig, new List<AALStrukQSTMitarbeiter>(ListQSTMitarbeiter));
                            // ----
                            SetMitarbeiterDatenAnhandQSTAngaben(QSTStammdatenSperren, new List<AALStrukQSTMitarbeiter>(ListQSTMitarbeiter));
                            // ----
                            SetTextFuerGesperrteQSTDaten();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged; if one occurs before the recalculation, that
                    // recalculation does not run.
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                }
                finally
                {
                    AALGlobal.SetMouseCursorToNull();
                }
            }
            // Detail-Bereich wieder normal dartstellen
            SetOpacity(100);
        }
        // ----
        // QST Refresh
        private bool QSTRefreshCanExecute()
        {
            // Refresh is disabled in MNeuModus.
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
        /// Reloads all QST entries of the employee; unlike the child refresh, no row is selected
        /// afterwards.
        /// </summary>
        private void QSTRefreshExecute()
        {
            // ----
            AALGlobal.SetMouseCursorToWait();
            // ----
            using (AOMandantLohnContextCore db = new(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // Prüfung, ob die Datenbankverbindung noch steht, und wenn nicht, dann Verbindung wieder öffen
                AOMandantLohnContextCore.CheckDbConnectionOpen(db);
                // ----
                AlleMitarbeiterQSTLesen(db);
            }
            // ----
            AALGlobal.SetMouseCursorToNull();
        }
        // EMA zurücksetzen
        private bool QSTEMAZuruecksetzenCanExecute()
        {
            // Resetting EMA data is allowed whenever the view is not display-only, with no
            // selection required.
            if (NurAnzeigen)
            {
                // Daten zurücksetzen ist nur im Bearbeitungsmodus möglich!!!!
                return false;
            }
            return true;
        }
        #endregion
    }
}
