/*
 * Carries out the user actions of the payout screen for two grids: payment orders in status Bereit
 * and pending cash payouts. Most actions follow one path: set a wait cursor, open a fresh database
 * context, act on the current order, the clicked row or the multi-selected rows, save, then
 * rebuild the affected list through GetAuszahlungenZahlungsauftrag or GetAuszahlungenPendentBar.
 * Other views are told to reread through the flags MErledigteDatenNeuLesen and
 * MAuszahlungenPendentDatenNeuLesen or through a messenger message. The CanExecute methods gate
 * commands on AktuellerZahlungsauftrag, AktuelleAuszahlungPendentBar or
 * ListAuszahlungPendentBarMultiSelected. Because grid selection does not update them by itself,
 * the selection-changed command re-evaluates the pending-cash commands. Errors are logged, and
 * every method that sets the wait cursor resets it in finally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using GalneLor.Datenbank;
using GalneLor.Global;
using AMESAuszahlungStatus = GalneLor.Model.AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus;
using AMESVorschussStatus = GalneLor.Model.AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus;
using GalneLor.Report;
using GalneLor.Report.Lohn.Auswertungen.Auszahlung;
using GalneLor.Report.Lohn.Auswertungen.Mitarbeiter;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;
using Microsoft.EntityFrameworkCore;

namespace GalneLor.Lohn
{
    public partial class UCLohnAuszahlungViewModel : ObservableRecipient, IAOCleanup
    {
        #region UI Commands

        // Zahlungsauftrag:
        // "Ändern Zahlungsauftrag"-Aktion
        private void ZahlungsauftragAendernExecute()
        {
            // The wait cursor covers the existence check, the dialog and the reload. The finally
            // block resets it whether the edit succeeds, fails or is skipped.
            AALGlobal.SetMouseCursorToWait();

            try
            {
                // With no order row, or a row without its order entity, nothing happens apart from
                // the cursor reset.
                if (AktuellerZahlungsauftrag != null && AktuellerZahlungsauftrag.ZahlungsAuftrag != null)
                {
                    // CheckExist runs against a fresh context before the dialog opens. An order
                    // that another session deleted shows the not-found message instead of an
                    // editor on stale data.
                    int lCount = 0;

                    // This context lives only for the existence check and is disposed before the
                    // dialog opens, so no connection stays open while the user edits.
                    using (AOMandantLohnContextCore lDatenbankMandant = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(lDatenbankMandant);

                        lCount = AMADBLOZahlungsAuftrag.CheckExist(lDatenbankMandant, AktuellerZahlungsauftrag.ZahlungsAuftrag);
                    }

                    if (lCount > 0)
                    {
                        // The first argument is null and the current row is the order to edit. The
                        // outcome is read afterwards from MZahlungsAuftragDialogResult, not from a
                        // return value.
                        StartZahlungsauftragDetail(null, AktuellerZahlungsauftrag);

                        // The order list is reloaded only when the dialog reports success. A
                        // cancelled edit leaves the grid as it was.
                        if (MZahlungsAuftragDialogResult)
                        {
                            // The check context is already disposed, so the reload opens its own
                            // context.
                            using (AOMandantLohnContextCore lDatenbankMandant = new(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                AOMandantLohnContextCore.CheckDbConnectionOpen(lDatenbankMandant);

                                GetAuszahlungenZahlungsauftrag(lDatenbankMandant);
                            }
                        }
                    }
                    else
                    {
                        // With a count of zero the grid is not reloaded, so the order stays
                        // visible until the next refresh.
                        AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                    }
                }
            }
            catch (Exception e)
            {
                // Errors from the check, the dialog or the reload end here. The grid keeps
                // whatever state it had reached.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        // "Überweisen Zahlungsauftrag"-Aktion
        [RelayCommand(CanExecute = nameof(ZahlungsauftragUeberweisenCanExecute))]
        private void ZahlungsauftragUeberweisenExecute()
        {
            // Same sequence as the edit action: check that the order still exists, open the
            // transfer dialog, reload only on success.
            AALGlobal.SetMouseCursorToWait();

            try
            {
                if (AktuellerZahlungsauftrag != null && AktuellerZahlungsauftrag.ZahlungsAuftrag != null)
                {
                    int lCount = 0;

                    using (AOMandantLohnContextCore lDatenbankMandant = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(lDatenbankMandant);

                        // CheckExist returns a count, and any value above zero counts as existing.
                        lCount = AMADBLOZahlungsAuftrag.CheckExist(lDatenbankMandant, AktuellerZahlungsauftrag.ZahlungsAuftrag);
                    }

                    if (lCount > 0)
                    {
                        // StartZahlungsauftragUeberweisen sets
                        // MZahlungsAuftragUeberweisenDialogResult to true only when the dialog
                        // closed with DialogResult true.
                        StartZahlungsauftragUeberweisen(AktuellerZahlungsauftrag);

                        if (MZahlungsAuftragUeberweisenDialogResult)
                        {
                            using (AOMandantLohnContextCore lDatenbankMandant = new(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                AOMandantLohnContextCore.CheckDbConnectionOpen(lDatenbankMandant);

                                // The loader queries only orders in status Bereit. An order whose
                                // status the dialog changed therefore drops out of the list, and
                                // AktuellerZahlungsauftrag is cleared.
                                GetAuszahlungenZahlungsauftrag(lDatenbankMandant);

                                // The order transfer creates bookings. The completed data and the
                                // booking voucher screen are flagged or notified so that they
                                // reread.
                                MErledigteDatenNeuLesen = true;
                                WeakReferenceMessenger.Default.Send(new OnChangedLOBuchungsbelegUCBuchungsbelegMainViewModelMessage());
                            }
                        }
                    }
                    else
                    {
                        AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                    }
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Enables the transfer as soon as an order row is selected. Whether that row carries an
        /// order entity is checked only inside the command.
        /// </summary>
        public bool ZahlungsauftragUeberweisenCanExecute()
        {
            if (AktuellerZahlungsauftrag != null)
            {
                return true;
            }

            return false;
        }

        // "Löschen Zahlungsauftrag"-Aktion 
        [RelayCommand(CanExecute = nameof(ZahlungsauftragLoeschenCanExecute))]
        private void ZahlungsauftragLoeschenExecute()
        {
            // The conditions short-circuit, so the confirmation box only appears when an order
            // with an entity is selected. No is the preselected answer.
            try
            {
                if (AktuellerZahlungsauftrag != null &&
                    AktuellerZahlungsauftrag.ZahlungsAuftrag != null &&
                    WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Zahlungsauftrag_Loeschen_Text, AOResource.MSG_Box_Zahlungsauftrag_Loeschen_Titel, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) == MessageBoxResult.Yes)
                {
                    // The wait cursor is set only after the user confirms, so it never shows over
                    // the message box.
                    AALGlobal.SetMouseCursorToWait();

                    using (AOMandantLohnContextCore lDatenbankMandant = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(lDatenbankMandant);

                        // The order entity comes from the grid row and is handed to this new
                        // context for deletion.
                        AMADBLOZahlungsAuftrag.Loeschen(lDatenbankMandant, AktuellerZahlungsauftrag.ZahlungsAuftrag);

                        // The delete is saved before the reload so that the reload no longer
                        // returns the order. Its payouts go back to pending, so that view is
                        // marked for a reread.
                        lDatenbankMandant.SaveChanges();

                        // The same context rebuilds the ready list. This also sets
                        // AktuellerZahlungsauftrag to null, so the commands that depend on it are
                        // no longer enabled.
                        GetAuszahlungenZahlungsauftrag(lDatenbankMandant);

                        // The pending list is only flagged here. This method does not reload it.
                        MAuszahlungenPendentDatenNeuLesen = true;
                    }
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Shared by the delete command and by the command that removes a single payout from an
        /// order. Both need a current order.
        /// </summary>
        public bool ZahlungsauftragLoeschenCanExecute()
        {
            if (AktuellerZahlungsauftrag != null)
            {
                return true;
            }

            return false;
        }

        // Drucken Zahlungsauftrag 
        [RelayCommand(CanExecute = nameof(ZahlungsauftragDruckenCanExecute))]
        private void ZahlungsauftragDruckenExecute()
        {
            // The cursor stays on wait while the report choice and the data read run.
            AALGlobal.SetMouseCursorToWait();

            try
            {
                // Without a current order entity no report selection is offered.
                if (AktuellerZahlungsauftrag != null && AktuellerZahlungsauftrag.ZahlungsAuftrag != null)
                {
                    // The two numbers select the report offered for an order printout. They are
                    // passed on unchanged.
                    XtraReport lxtrReport = AORETool.ShowAuswahlReport(60, 6300);

                    // When no report comes back, the method ends without a preview.
                    if (lxtrReport != null)
                    {
                        // The print data is read by calendar year and order, not taken from the
                        // grid rows.
                        List<ZahlungsauftragDaten> lDaten = ZahlungsauftragDaten.GetDatenZahlungsauftrag(AALGlobal.GLLOKalenderJahr, AktuellerZahlungsauftrag.ZahlungsAuftrag);

                        // The report is bound to the order's data before the preview renders it.
                        lxtrReport.DataSource = lDaten;

                        AORETool.ShowRibbonPrintPreview(lxtrReport);
                    }
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Printing needs only a selected order row.
        /// </summary>
        public bool ZahlungsauftragDruckenCanExecute()
        {
            if (AktuellerZahlungsauftrag != null)
            {
                return true;
            }

            return false;
        }

        // "Aktualisieren Zahlungsauftrag"-Aktion 
        [RelayCommand(CanExecute = nameof(ZahlungsauftragAktualisierenCanExecute))]
        private void ZahlungsauftragAktualisierenExecute()
        {
            // Rebuilds the ready order list on demand.
            AALGlobal.SetMouseCursorToWait();

            try
            {
                // A fresh context on each refresh reads the current database state rather than
                // entities held from earlier loads.
                using (AOMandantLohnContextCore lDatenbankMandant = new(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lDatenbankMandant);

                    // Daten aktuell halten
                    GetAuszahlungenZahlungsauftrag(lDatenbankMandant);
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        public bool ZahlungsauftragAktualisierenCanExecute()
        {
            // Refresh is always enabled, including when the list is empty.
            return true;
        }

        // "Auszahlung aus Zahlungsauftrag entfernen"-Aktion              
        [RelayCommand(CanExecute = nameof(ZahlungsauftragLoeschenCanExecute))]
        private void ZahlungsauftragAuszahlungEntfernenExecute(AALStrukAuszahlung pRowData)
        {
            // Number of payroll payouts still linked to the order, read back after the removal.
            int lAnzahlPlanung = 0;
            // Number of advances still linked to the order, read back after the removal.
            int lAnzahlKontrolle = 0;
            // Stays false when the remaining rows share one payout date.
            bool lUnterschiedlicheAuszahlungsdaten = false;

            try
            {
                // pRowData is the grid row whose remove button was pressed. The user must confirm
                // first, and No is the preselected answer.
                if (pRowData != null && WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Auszahlungs_aus_Zahlungsauftrag_Entfernen_Text, AOResource.MSG_Box_Auszahlungs_aus_Zahlungsauftrag_Entfernen_Titel, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) == MessageBoxResult.Yes)
                {
                    AALGlobal.SetMouseCursorToWait();

                    using (AOMandantLohnContextCore lDatenbankMandant = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(lDatenbankMandant);

                        // Herkunft 1 rows carry a payroll payout and Herkunft 2 rows an advance.
                        // Any other value changes no record but still recounts and saves the
                        // order.
                        if (pRowData.Herkunft == (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Lohnabrechnung)
                        {
                            // LOHNDATEN_MITARBEITER_AUSZAHLUNG
                            if (pRowData.LohndatenMitarbeiterAuszahlung != null)
                            {
                                // Status auf PENDENT setzen
                                pRowData.LohndatenMitarbeiterAuszahlung.AMALMAStatus = (short)AMESAuszahlungStatus.Pendent;
                                // Clearing the order ID together with the status returns the
                                // payout to the pending list. Only then does the pending view need
                                // a reread.
                                pRowData.LohndatenMitarbeiterAuszahlung.AMAZAZahlungsAuftragID = null;

                                // The changed payout is registered with this context. The
                                // in-memory order is then adjusted to match, so the grid updates
                                // without a reload.
                                AMADBLOLohndatenMitarbeiterAuszahlung.Update(lDatenbankMandant, pRowData.LohndatenMitarbeiterAuszahlung);

                                // The row removal and the total only apply when an order is
                                // current. Example: a total of 1500 minus a removed payout of 400
                                // leaves 1100.
                                if (AktuellerZahlungsauftrag != null)
                                {
                                    // Aus Liste entfernen
                                    AktuellerZahlungsauftrag.ListAuszahlung.Remove(pRowData);

                                    // Total Betrag neu berechnen
                                    AktuellerZahlungsauftrag.TotalBetragFW = AktuellerZahlungsauftrag.TotalBetragFW - pRowData.LohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetragFW;
                                }
                            }
                        }
                        else if (pRowData.Herkunft == (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Vorschuss)
                        {
                            // MITARBEITER_VORSCHUSS
                            if (pRowData.MitarbeiterVorschuss != null)
                            {
                                // Status auf PENDENT setzen
                                pRowData.MitarbeiterVorschuss.AMAMVAuszahlungsStatus = (short)AMESAuszahlungStatus.Pendent;
                                // The advance status field takes its value from the payout status
                                // enum, so both kinds of row share the Pendent value.
                                pRowData.MitarbeiterVorschuss.AMAZAZahlungsAuftragID = null;

                                // The advance is registered with the context the same way as a
                                // payroll payout.
                                AMADBLOMitarbeiterVorschuss.Update(lDatenbankMandant, pRowData.MitarbeiterVorschuss);

                                if (AktuellerZahlungsauftrag != null)
                                {
                                    // Aus Liste entfernen
                                    AktuellerZahlungsauftrag.ListAuszahlung.Remove(pRowData);

                                    // Total Betrag neu berechnen
                                    AktuellerZahlungsauftrag.TotalBetragFW = AktuellerZahlungsauftrag.TotalBetragFW - pRowData.MitarbeiterVorschuss.AMAMVBetragFW;
                                }
                            }
                        }

                        // The count is read back from the database rather than decremented, so the
                        // Update for the removed payout is saved first for the query to see it.
                        // Planung counts payroll payouts (Herkunft 1) and Kontrolle counts
                        // advances (Herkunft 2).
                        lDatenbankMandant.SaveChanges();

                        // Example: an order with three payouts and one advance, after one payout
                        // is removed, counts 2 + 1 = 3.
                        if (AktuellerZahlungsauftrag != null)
                        {
                            // Anzahl Zahlungen neu berechnen
                            lAnzahlPlanung = AMADBLOLohndatenMitarbeiterAuszahlung.CountAnzahlZahlungImZahlungsauftrag(lDatenbankMandant, AktuellerZahlungsauftrag.ZahlungsAuftrag.AMAZAZahlungsAuftragID);
                            // Advances are counted by the same order ID, through their own table.
                            lAnzahlKontrolle = AMADBLOMitarbeiterVorschuss.CountAnzahlZahlungImZahlungsauftrag(lDatenbankMandant, AktuellerZahlungsauftrag.ZahlungsAuftrag.AMAZAZahlungsAuftragID);

                            // The count comes from the database, while the total comes from the
                            // subtraction in memory above.
                            AktuellerZahlungsauftrag.AnzahlZahlungen = lAnzahlPlanung + lAnzahlKontrolle;
                        }

                        // Runs even when AktuellerZahlungsauftrag is null, because the null check
                        // above covers only the recount. A removal must leave a current order set
                        // before this line.
                        if (AktuellerZahlungsauftrag.AnzahlZahlungen == 0)
                        {
                            // Zahlungsauftrag entfernen
                            AMADBLOZahlungsAuftrag.Loeschen(lDatenbankMandant, AktuellerZahlungsauftrag.ZahlungsAuftrag);

                            // Once the last payment is gone, the order itself is deleted. The
                            // ready list is then rebuilt from this context, which also clears
                            // AktuellerZahlungsauftrag.
                            GetAuszahlungenZahlungsauftrag(lDatenbankMandant);
                        }
                        else
                        {
                            // The recounted number and the reduced total are copied onto the order
                            // entity, so the stored order matches the grid.
                            AktuellerZahlungsauftrag.ZahlungsAuftrag.AMAZAAnzahlZahlungen = AktuellerZahlungsauftrag.AnzahlZahlungen;
                            AktuellerZahlungsauftrag.ZahlungsAuftrag.AMAZATotalBetragFW = AktuellerZahlungsauftrag.TotalBetragFW;

                            // The distinct payout dates of the remaining rows set the order's
                            // flag. One distinct date gives false, two or more give true. Example:
                            // dates 25th, 25th and 28th form two groups, so the flag is true.
                            var lGroupingAuszahlungsDatum = AktuellerZahlungsauftrag.ListAuszahlung.GroupBy(g => new { g.AuszahlungsDatum }).Select(s => new { s.Key }).ToList();

                            // An empty list gives no groups and leaves the flag false.
                            if (lGroupingAuszahlungsDatum != null && lGroupingAuszahlungsDatum.Count > 0)
                            {
                                // All remaining rows share one payout date.
                                if (lGroupingAuszahlungsDatum.Count == 1)
                                {
                                    lUnterschiedlicheAuszahlungsdaten = false;
                                }
                                else if (lGroupingAuszahlungsDatum.Count > 1)
                                {
                                    // At least two distinct payout dates remain in the order.
                                    lUnterschiedlicheAuszahlungsdaten = true;
                                }
                            }

                            // The flag is written in every case, so an order that had mixed dates
                            // can go back to false.
                            AktuellerZahlungsauftrag.ZahlungsAuftrag.AMAZAUnterschiedlicheAuszahlungsdaten = lUnterschiedlicheAuszahlungsdaten;

                            // Registers the changed count, total and flag of the order with the
                            // context.
                            AMADBLOZahlungsAuftrag.Update(lDatenbankMandant, AktuellerZahlungsauftrag.ZahlungsAuftrag);
                        }

                        // The status reset is saved before the recount. This SaveChanges writes
                        // the order update or delete. If an exception is thrown before the
                        // recount, nothing is saved.
                        MAuszahlungenPendentDatenNeuLesen = true;

                        lDatenbankMandant.SaveChanges();
                    } // using
                }
            }
            catch (Exception e)
            {
                // After an error, rows already removed from the in-memory list stay removed until
                // the next reload.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        // "CellValueChanged" für Zahlungsauftrag (Grid) ListAuszahlung 
        private void OnZahlungsauftragCellValueChanged(CellValueChangedEventArgs pParameter)
        {
            // Stays false when the order has zero or one distinct payout date.
            bool lUnterschiedlicheAuszahlungsdaten = false;

            try
            {
                // Only rows of the payout row type are processed. Any other row type is ignored.
                if (pParameter != null && pParameter.Row is AALStrukAuszahlung)
                {
                    AALStrukAuszahlung lData = (AALStrukAuszahlung)pParameter.Row;

                    // Every edited cell is saved immediately in its own short-lived context.
                    using (AOMandantLohnContextCore lDatenbankMandant = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(lDatenbankMandant);

                        if (lData.Herkunft == (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Lohnabrechnung)
                        {
                            // LOHNDATEN_MITARBEITER_AUSZAHLUNG
                            if (lData.LohndatenMitarbeiterAuszahlung != null)
                            {
                                // Only payroll payouts recompute the order's mixed-date flag. An
                                // edited advance date does not refresh
                                // AMAZAUnterschiedlicheAuszahlungsdaten.
                                lData.LohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsDatum = lData.AuszahlungsDatum;

                                // The edited date was copied onto the payout entity first, so this
                                // Update carries the new value.
                                AMADBLOLohndatenMitarbeiterAuszahlung.Update(lDatenbankMandant, lData.LohndatenMitarbeiterAuszahlung);

                                // The grid has already written the new date into the row, so
                                // grouping the list here sees the edited value. The grouping
                                // assumes AktuellerZahlungsauftrag is set.
                                var lGroupingAuszahlungsDatum = AktuellerZahlungsauftrag.ListAuszahlung.GroupBy(g => new { g.AuszahlungsDatum }).Select(s => new { s.Key }).ToList();

                                if (lGroupingAuszahlungsDatum == null)
                                {
                                    lUnterschiedlicheAuszahlungsdaten = false;
                                }
                                else
                                {
                                    // An empty payout list counts as having no differing dates.
                                    if (lGroupingAuszahlungsDatum.Count == 0)
                                    {
                                        lUnterschiedlicheAuszahlungsdaten = false;
                                    }
                                    else if (lGroupingAuszahlungsDatum.Count == 1)
                                    {
                                        lUnterschiedlicheAuszahlungsdaten = false;
                                    }
                                    else if (lGroupingAuszahlungsDatum.Count > 1)
                                    {
                                        // Example: rows dated the 25th, 25th and 28th form two
                                        // groups, so the flag becomes true.
                                        lUnterschiedlicheAuszahlungsdaten = true;
                                    }
                                }

                                // The flag is set on the entity of the current order, not on the
                                // edited row.
                                AktuellerZahlungsauftrag.ZahlungsAuftrag.AMAZAUnterschiedlicheAuszahlungsdaten = lUnterschiedlicheAuszahlungsdaten;

                                // The order update is registered in the same context as the payout
                                // update, so the following save writes both.
                                AMADBLOZahlungsAuftrag.Update(lDatenbankMandant, AktuellerZahlungsauftrag.ZahlungsAuftrag);
                            }

                        }
                        else if (lData.Herkunft == (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Vorschuss)
                        {
                            // MITARBEITER_VORSCHUSS
                            if (lData.MitarbeiterVorschuss != null)
                            {
                                // For advances, the edited grid date is stored in
                                // AMAMVAusRueckZahlungdatum.
                                lData.MitarbeiterVorschuss.AMAMVAusRueckZahlungdatum = lData.AuszahlungsDatum;

                                AMADBLOMitarbeiterVorschuss.Update(lDatenbankMandant, lData.MitarbeiterVorschuss);
                            }
                        }

                        // One save writes the row change and, for payroll rows, the order's flag
                        // as well.
                        lDatenbankMandant.SaveChanges();
                    }
                }
            }
            catch (Exception e)
            {
                // This handler never sets a wait cursor, so there is nothing to reset.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
            }
        }
        #endregion

        #region Auszahlung pendent bar
        // "Anpassen Zahlweg"-Aktion 
        [RelayCommand(CanExecute = nameof(AuszahlungPendentBarAnpassenCanExecute))]
        private void AuszahlungPendentBarAnpassenExecute()
        {
            // The cursor stays on wait while the route dialog is open and during the reload.
            AALGlobal.SetMouseCursorToWait();

            try
            {
                // Works on the current row only, not on the multi-selection.
                if (AktuelleAuszahlungPendentBar != null)
                {
                    using (AOMandantLohnContextCore lDatenbankMandant = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(lDatenbankMandant);

                        // The dialog is told it was opened from the pending cash tab. The result
                        // arrives in MZahlwegAnpassenDialogResult.
                        StartZahlwegAnpassenDetail(AktuelleAuszahlungPendentBar, AMAMOEnumAufrufFunktion.AuszahlungenPendentBar);

                        // A cancelled dialog changes nothing, and the reload is skipped.
                        if (MZahlwegAnpassenDialogResult)
                        {
                            // Daten aktuell halten
                            GetAuszahlungenPendentBar(lDatenbankMandant);

                            // The pending list has just been reloaded here, and the flag is set as
                            // well.
                            MAuszahlungenPendentDatenNeuLesen = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Changing the payment route works on one record only. The command is disabled while more
        /// than one row is multi-selected, even if a current row exists.
        /// </summary>
        public bool AuszahlungPendentBarAnpassenCanExecute()
        {
            if (AktuelleAuszahlungPendentBar != null)
            {
                // Example: with two rows multi-selected this returns false. With zero or one row,
                // a current row is enough.
                if (ListAuszahlungPendentBarMultiSelected != null && ListAuszahlungPendentBarMultiSelected.Count > 1)
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        // "Als erledigt markieren (Verbucht)"-Aktion
        [RelayCommand(CanExecute = nameof(AuszahlungPendentBarErledigtCanExecute))]
        private void AuszahlungPendentBarErledigtExecute()
        {
            try
            {
                // The question is asked before the selection is checked. With an empty selection,
                // a Yes answer still does nothing.
                if (WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Auszahlung_Bar_AlsVerbuchtMarkiert, AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) == MessageBoxResult.Yes &&
                    ListAuszahlungPendentBarMultiSelected != null &&
                    ListAuszahlungPendentBarMultiSelected.Count > 0)
                {
                    // The cursor switches to wait only after the user confirms.
                    AALGlobal.SetMouseCursorToWait();

                    using (AOMandantLohnContextCore lDatenbankMandant = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(lDatenbankMandant);

                        // All selected rows are processed with one context before anything is
                        // reloaded.
                        foreach (AALStrukAuszahlung lAuszahlungPendent in ListAuszahlungPendentBarMultiSelected)
                        {
                            // Herkunft 1 rows are not null-checked here, unlike the advance
                            // branch. A payroll row without a payout record throws, and the whole
                            // batch is not saved.
                            if (lAuszahlungPendent.Herkunft == (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Lohnabrechnung)
                            {
                                lAuszahlungPendent.LohndatenMitarbeiterAuszahlung.AMALMAStatus = (short)AMESAuszahlungStatus.Verbucht;

                                // Each booked payroll payout is registered with the same context.
                                AMADBLOLohndatenMitarbeiterAuszahlung.Update(lDatenbankMandant, lAuszahlungPendent.LohndatenMitarbeiterAuszahlung);
                            }
                            else if (lAuszahlungPendent.Herkunft == (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Vorschuss && lAuszahlungPendent.MitarbeiterVorschuss != null)
                            {
                                // The advance's payout status comes from the payout enum, while
                                // its advance status below comes from the advance enum.
                                lAuszahlungPendent.MitarbeiterVorschuss.AMAMVAuszahlungsStatus = (short)AMESAuszahlungStatus.Verbucht;
                                // An advance that is already a deduction keeps that status. All
                                // other advances become paid out once the cash payment is booked.
                                if (lAuszahlungPendent.MitarbeiterVorschuss.AMAMVVorschussStatus != (short)AMESVorschussStatus.Abbuchung)
                                {
                                    lAuszahlungPendent.MitarbeiterVorschuss.AMAMVVorschussStatus = (short)AMESVorschussStatus.Auszahlung;
                                }    

                                // Registers the status change of the advance with the same
                                // context.
                                AMADBLOMitarbeiterVorschuss.Update(lDatenbankMandant, lAuszahlungPendent.MitarbeiterVorschuss);
                            }
                        }

                        // All selected rows are saved in one SaveChanges, so the marking happens
                        // for all of them or for none.
                        lDatenbankMandant.SaveChanges();

                        // The reload queries only Pendent payouts and advances, so the booked rows
                        // drop out. It also empties the multi-selection.
                        GetAuszahlungenPendentBar(lDatenbankMandant);

                        // The completed data is flagged for a reread.
                        MErledigteDatenNeuLesen = true;
                        // Booked payouts move to the completed data and produce voucher entries,
                        // so both are refreshed.
                        WeakReferenceMessenger.Default.Send(new OnChangedLOBuchungsbelegUCBuchungsbelegMainViewModelMessage());
                    }
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Marking rows as booked needs at least one selected row.
        /// </summary>
        public bool AuszahlungPendentBarErledigtCanExecute()
        {
            if (ListAuszahlungPendentBarMultiSelected != null && ListAuszahlungPendentBarMultiSelected.Count > 0)
            {
                return true;
            }

            return false;
        }

        // "Druck Quittung"-Aktion
        [RelayCommand(CanExecute = nameof(AuszahlungPendentBarQuittungCanExecute))]
        private void AuszahlungPendentBarQuittungExecute()
        {
            // The cursor stays on wait during report selection and data preparation.
            AALGlobal.SetMouseCursorToWait();

            try
            {
                if (ListAuszahlungPendentBarMultiSelected != null && ListAuszahlungPendentBarMultiSelected.Count > 0)
                {
                    // Unlike the order printout, this receipt is built from the selected grid rows
                    // rather than from a database read by order.
                    XtraReport lxtrReport = AORETool.ShowAuswahlReport(60, 6130);

                    if (lxtrReport != null)
                    {
                        // A copy of the selection is passed so that a change of the grid selection
                        // during report creation does not affect the receipt data.
                        List<BarQuittung> lListMitarbeiterBarQuittung = MitarbeiterBarQuittung.GetDatenMitarbeiterBarQuittung(new List<AALStrukAuszahlung>(ListAuszahlungPendentBarMultiSelected));

                        // One receipt row per entry that GetDatenMitarbeiterBarQuittung returns is
                        // bound to the report.
                        lxtrReport.DataSource = lListMitarbeiterBarQuittung;

                        // Only a preview is shown. The payouts' status is not changed by printing.
                        AORETool.ShowRibbonPrintPreview(lxtrReport);
                    }
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Printing receipts needs at least one selected row.
        /// </summary>
        public bool AuszahlungPendentBarQuittungCanExecute()
        {
            if (ListAuszahlungPendentBarMultiSelected != null && ListAuszahlungPendentBarMultiSelected.Count > 0)
            {
                return true;
            }

            return false;
        }

        // "Aktualisieren"-Aktion
        [RelayCommand(CanExecute = nameof(AuszahlungPendentBarAktualisierenCanExecute))]
        private void AuszahlungPendentBarAktualisierenExecute()
        {
            // Rebuilds the pending cash list on demand.
            AALGlobal.SetMouseCursorToWait();

            try
            {
                // The fresh context shows the current database state, and the reload clears the
                // multi-selection.
                using (AOMandantLohnContextCore lDatenbankMandant = new(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lDatenbankMandant);

                    // Daten aktuell halten
                    GetAuszahlungenPendentBar(lDatenbankMandant);
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        public bool AuszahlungPendentBarAktualisierenCanExecute()
        {
            // Refresh of the pending list is always enabled.
            return true;
        }

        // "Auszahlungsdatum ändern"-Aktion
        [RelayCommand(CanExecute = nameof(AuszahlungPendentBarAuszahlungsDatumAendernCanExecute))]
        private void AuszahlungPendentBarAuszahlungsDatumAendernExecute()
        {
            try
            {
                // The date is repeated here as well as in CanExecute, because the command can be
                // run without a fresh CanExecute check.
                if (AuszahlungPendentBarAuszahlungsDatum.HasValue &&
                    ListAuszahlungPendentBarMultiSelected != null &&
                    ListAuszahlungPendentBarMultiSelected.Count > 0)
                {
                    // The cursor is set only once a date and a selection are present.
                    AALGlobal.SetMouseCursorToWait();

                    using (AOMandantLohnContextCore lDatenbankMandant = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(lDatenbankMandant);

                        // Every selected row receives the same date from
                        // AuszahlungPendentBarAuszahlungsDatum.
                        foreach (AALStrukAuszahlung lAuszahlungPendent in ListAuszahlungPendentBarMultiSelected)
                        {
                            // Each row is routed by its origin. Rows of any other origin are left
                            // unchanged.
                            if (lAuszahlungPendent.Herkunft == (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Lohnabrechnung)
                            {
                                if (lAuszahlungPendent.LohndatenMitarbeiterAuszahlung != null)
                                {
                                    // The same date is written to every selected row. Payroll
                                    // payouts store it as the payout date and advances store it as
                                    // the payout or repayment date.
                                    lAuszahlungPendent.LohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsDatum = AuszahlungPendentBarAuszahlungsDatum;

                                    // The new date is registered with the same context for each
                                    // payroll row.
                                    AMADBLOLohndatenMitarbeiterAuszahlung.Update(lDatenbankMandant, lAuszahlungPendent.LohndatenMitarbeiterAuszahlung);
                                }
                            }
                            else if (lAuszahlungPendent.Herkunft == (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Vorschuss)
                            {
                                if (lAuszahlungPendent.MitarbeiterVorschuss != null)
                                {
                                    lAuszahlungPendent.MitarbeiterVorschuss.AMAMVAusRueckZahlungdatum = AuszahlungPendentBarAuszahlungsDatum;

                                    // The new date is registered with the same context for each
                                    // advance row.
                                    AMADBLOMitarbeiterVorschuss.Update(lDatenbankMandant, lAuszahlungPendent.MitarbeiterVorschuss);
                                }
                            }
                        }

                        // All date changes are written by one save, so they all land together or
                        // none do.
                        lDatenbankMandant.SaveChanges();

                        // The list is reloaded after the save. It is re-sorted by the new payout
                        // dates, and the multi-selection is emptied.
                        GetAuszahlungenPendentBar(lDatenbankMandant);
                    }
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        public bool AuszahlungPendentBarAuszahlungsDatumAendernCanExecute()
        {
            // The selection is checked first. Without selected rows, the date does not matter.
            if (ListAuszahlungPendentBarMultiSelected != null && ListAuszahlungPendentBarMultiSelected.Count > 0)
            {
                // The date must also be set, otherwise the change would write null dates.
                if (AuszahlungPendentBarAuszahlungsDatum.HasValue)
                {
                    return true;
                }

                // Rows are selected but no date has been chosen yet.
                return false;
            }

            return false;
        }
        
        // "SelectionChanged"-Aktion für "Auszahlung pendent Bar" (Grid) 
        [RelayCommand]
        private void AuszahlungPendentBarCellValueSelectionChangedExecute()
        {
            // Runs on each grid selection change, so it must stay cheap.
            try
            {
                // Grid selection does not raise property changes that the commands observe, so
                // every command that depends on the selection is re-evaluated here by hand.
                AuszahlungPendentBarAnpassenCommand.NotifyCanExecuteChanged();
                // Booking depends on the multi-selection count.
                AuszahlungPendentBarErledigtCommand.NotifyCanExecuteChanged();
                // Receipt printing depends on the multi-selection count.
                AuszahlungPendentBarQuittungCommand.NotifyCanExecuteChanged();
                // The date change depends on both the selection and the chosen date. A change of
                // the date alone is not re-evaluated here.
                AuszahlungPendentBarAuszahlungsDatumAendernCommand.NotifyCanExecuteChanged();
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
            }
        }
        #endregion

    }
}
