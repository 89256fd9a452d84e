/*
 * Loads an employee's detail data into the view model and moves keyboard focus to the control of
 * the selected tab. It covers advance totals, children, advances with status texts, tasks, wage
 * records and entry/exit records. Readers either use a lohn context passed in by the caller or
 * open and dispose their own from the mandant connection string, and they replace the list
 * properties with fresh query results. Advance totals come from the in-memory advance list in new
 * mode and from the database otherwise, and are published as formatted strings. Every reader logs
 * exceptions instead of rethrowing them, and most show the wait cursor while they run. Focus
 * changes are sent as messages naming a control through the default weak-reference messenger.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using MimeKit;
using DevExpress.Utils;
using GalneLor.Datenbank;

namespace GalneLor.Lohn
{
    public partial class WIMitarbeiterDetailNeuViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        #region Memberfunktionen

        /// <summary>
        /// Eigenschaften (Saldo, Summe gewähre Vorschüsse, Summe Rückzahlungen, geplante Rückzahlungen) holen.
        /// </summary>
        private void GetVorschussTotale()
        {
            // Holds the advance rows the totals are computed from; if no source supplies rows it
            // stays empty and every total remains at zero.
            List<AMAMOLOMitarbeiterVorschuss> lstVorschuss = new List<AMAMOLOMitarbeiterVorschuss>();
            AALGlobal.SetMouseCursorToWait();
            decimal lvgewaehrteVorschuesse = 0.0m;
            decimal lverfolgteRueckzahlungen = 0.0m;
            decimal lvsaldokorrekturen = 0.0m;
            decimal lvsaldoZuGunstenArbeitgeber = 0.0m;
            decimal lvgeplanteRueckzahlungen = 0.0m;
            decimal lvungeregelteRueckzahlungen = 0.0m;

            // All six display properties are first reset to a formatted zero, so a category that
            // is zero now, an empty list or an exception further down never leaves a figure from
            // an earlier call on screen; the later assignments only overwrite categories whose sum
            // is not zero.
            GewaehrteVorschuesse = lvgewaehrteVorschuesse.ToString("#,###,###,###,###,##0.00;");
            ErfolgteRueckzahlungen = lverfolgteRueckzahlungen.ToString("#,###,###,###,###,##0.00;");
            Saldokorrekturen = lvsaldokorrekturen.ToString("#,###,###,###,###,##0.00;");
            SaldoZuGunstenArbeitgeber = lvsaldoZuGunstenArbeitgeber.ToString("#,###,###,###,###,##0.00;");
            GeplanteRueckzahlungen = lvgeplanteRueckzahlungen.ToString("#,###,###,###,###,##0.00;");
            UngeregelteRueckzahlungen = lvungeregelteRueckzahlungen.ToString("#,###,###,###,###,##0.00;");

            // Raw sums per category, which feed each other below: the saldo uses the first three,
            // and the unregulated amount uses the saldo and the planned repayments, so they must
            // be computed in this order.
            decimal vorschuesseEffektiv = 0.0m;
            decimal rueckzahlungen = 0.0m;
            decimal rueckzahlungenSalden = 0.0m;
            decimal saldoZuLasten = 0.0m;
            decimal geplanteRueckzahlungen = 0.0m;
            decimal ungeregelteRueckzahlungen = 0.0m;
            try
            {
                
                #region Vorschüsse holen
                // In new mode the advances exist only as wrappers in ListMitarbeiterVorschuss, so
                // their inner rows are collected; otherwise the rows are read from the database
                // through a short-lived context, and the in-memory list is not consulted.
                if (MNeuModus)
                {
                    if (ListMitarbeiterVorschuss != null)
                    {
                        foreach (AALStrukMitarbeiterVorschuss strukVorschuss in ListMitarbeiterVorschuss)
                        {
                            lstVorschuss.Add(strukVorschuss.MitarbeiterVorschuss);
                        }
                    }
                }
                else
                {
                    using (AOMandantLohnContextCore dbMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        // CheckDbConnectionOpen runs before the query, as in every method here
                        // that opens its own context.
                        AOMandantLohnContextCore.CheckDbConnectionOpen(dbMandantLohn);
                        lstVorschuss = new List<AMAMOLOMitarbeiterVorschuss>(AMADBLOMitarbeiterVorschuss.SelectAll(dbMandantLohn, Mitarbeiter)
                                                );
                    }
                }
                #endregion

                if (lstVorschuss != null)
                {
                    if (lstVorschuss.Count > 0)
                    {
                        #region effektiv ausbezahlte Vorschüsse
                        // Only rows of type Vorschuss count as paid advances, whatever their
                        // status; Sum over the nullable amount skips null amounts and yields 0 for
                        // an empty selection.
                        vorschuesseEffektiv = lstVorschuss.Where(w => (w.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss))
                                                          .Sum(s => s.AMAMVBetrag) ?? 0;
                        if (vorschuesseEffektiv != 0)
                        {
                            GewaehrteVorschuesse = vorschuesseEffektiv.ToString("#,###,###,###,###,##0.00;");
                        }
                        #endregion

                        #region Rückzahlungen 
                        // Verbucht am Lohn
                        decimal lvrueckzahlungenaktiv = lstVorschuss.Where(w => (w.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Rueckzahlung &&
                                                                                 w.AMAMVVorschussStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Rueckzahlung_ImLohnlaufVerrechnet))
                                                                    .Sum(s => s.AMAMVBetrag) ?? 0;
                        // Verrechnet mit Bruttolohn
                        decimal lvrueckzahlungenpassiv = lstVorschuss.Where(w => (w.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.AusserordentlicheRueckzahlung &&
                                                                                  w.AMAMVVorschussStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.AusserordentlicheRueckzahlung_InLohnlaufAvisiert))
                                                                     .Sum(s => s.AMAMVBetrag) ?? 0;
                        // Repayments count only in two settled states: ordinary repayments settled
                        // in a payroll run and extraordinary ones advised in a payroll run. The
                        // combined sum is sign-flipped for display, e.g. rows summing to -300 show
                        // as 300 in ErfolgteRueckzahlungen.
                        rueckzahlungen = lvrueckzahlungenaktiv + lvrueckzahlungenpassiv;
                        if (rueckzahlungen != 0)
                        {
                            rueckzahlungen = rueckzahlungen * -1;
                            ErfolgteRueckzahlungen = rueckzahlungen.ToString("#,###,###,###,###,##0.00;");
                        }
                        #endregion

                        #region Saldokorrekturen 
                        // Saldo Übertrag
                        rueckzahlungenSalden = lstVorschuss.Where(w => (w.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Saldokorrektur))
                                                           .Sum(s => s.AMAMVBetrag) ?? 0;
                        // Saldokorrektur rows are taken with their stored sign and no status
                        // filter.
                        if (rueckzahlungenSalden != 0)
                        {
                            Saldokorrekturen = rueckzahlungenSalden.ToString("#,###,###,###,###,##0.00;");
                        }
                        #endregion

                        #region Saldo zugunsten Arbeitgeber 
                        // Multiplying by -1 undoes the display flip, so the saldo adds the stored
                        // repayment sum: advances 1000, repayment rows -300 (shown as 300) and
                        // corrections 50 give 1000 + (300 * -1) + 50 = 750.
                        saldoZuLasten = vorschuesseEffektiv + (rueckzahlungen * -1) + rueckzahlungenSalden;
                        if (saldoZuLasten != 0)
                        {
                            SaldoZuGunstenArbeitgeber = saldoZuLasten.ToString("#,###,###,###,###,##0.00;");
                        }
                        #endregion

                        #region Ungeregelte Rückzahlungen
                        // ungeregelte Rückzahlungen
                        decimal lvgeplanteRueckzahlungenauszahlungausstehend = lstVorschuss.Where(w => (w.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Rueckzahlung &&
                                                                                  w.AMAMVVorschussStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Rueckzahlung_VerrechnungAustehend))
                                                                    .Sum(s => s.AMAMVBetrag) ?? 0;

                        // Planned repayments are the unsettled counterparts of the two settled
                        // states: ordinary repayments awaiting settlement and extraordinary ones
                        // marked for advice in the payroll statement.
                        decimal lvgeplanteRueckzahlungenzahlungsauftragausstehend = lstVorschuss.Where(w => (w.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.AusserordentlicheRueckzahlung &&
                                                                                   w.AMAMVVorschussStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.AusserordentlicheRueckzahlung_AvisierungInLohnabrechnung))
                                                                    .Sum(s => s.AMAMVBetrag) ?? 0;

                        geplanteRueckzahlungen = lvgeplanteRueckzahlungenauszahlungausstehend + lvgeplanteRueckzahlungenzahlungsauftragausstehend;
                        // Unlike the settled repayments, the planned sum is flipped before the
                        // zero check, unconditionally; e.g. rows summing to -200 give 200.
                        geplanteRueckzahlungen = geplanteRueckzahlungen * -1;
                        if (geplanteRueckzahlungen != 0)
                        {
                            GeplanteRueckzahlungen = geplanteRueckzahlungen.ToString("#,###,###,###,###,##0.00;");
                        }

                        // The unregulated remainder is the saldo plus the stored planned sum: with
                        // saldo 750 and planned rows -200, 750 + (200 * -1) = 550 is shown in
                        // UngeregelteRueckzahlungen.
                        ungeregelteRueckzahlungen = saldoZuLasten + (geplanteRueckzahlungen * -1);
                        if (ungeregelteRueckzahlungen != 0)
                        {
                            UngeregelteRueckzahlungen = ungeregelteRueckzahlungen.ToString("#,###,###,###,###,##0.00;");
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, database access included, is logged with its innermost exception
                // and swallowed; totals not reached keep the zero set at the start.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                // The wait cursor is reset on every path, including after an exception.
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Alle Kinder des aktuellen Mitarbeiters holen.
        /// </summary>
        private void AlleMitarbeiterKindLesen(AOMandantLohnContextCore pContextMandantLohn)
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                // Reads through the caller's context, which this method leaves open for the
                // caller; the property is then replaced by the SelectAll result, with null as its
                // third argument.
                ListMitarbeiterKinder.Clear();
                ListMitarbeiterKinder = AMADBLOMitarbeiterKind.SelectAll(pContextMandantLohn, Mitarbeiter, null);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Alle Vorschüsse des aktuellen Mitarbeiters holen.
        /// </summary>
        private void AlleMitarbeiterVorschuesseLesen(AOMandantLohnContextCore pContextMandantLohn)
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                // With a null context nothing is read and the existing advance list is left
                // unchanged; only the cursor is toggled.
                if (pContextMandantLohn != null)
                {
                    ListMitarbeiterVorschuss.Clear();
                    // Each row is wrapped in an AALStrukMitarbeiterVorschuss that carries display
                    // texts next to the row, and the wrappers are appended to the cleared list in
                    // query order.
                    List<AMAMOLOMitarbeiterVorschuss> lvvorschuesse = new List<AMAMOLOMitarbeiterVorschuss>(AMADBLOMitarbeiterVorschuss.SelectAll(pContextMandantLohn, Mitarbeiter));
                    if (lvvorschuesse != null)
                    {
                        foreach (AMAMOLOMitarbeiterVorschuss vorschuss in lvvorschuesse)
                        {
                            AALStrukMitarbeiterVorschuss StrukVorschuss = new AALStrukMitarbeiterVorschuss();
                            StrukVorschuss.MitarbeiterVorschuss = vorschuss;

                            // The converter supplies a text for the status code, which is used
                            // below as a format string with the period description as its {0}
                            // argument.
                            string lvstatus = Convert.ToString(new AOLOVorschussStatusCodeToStringConverter().Convert(StrukVorschuss.MitarbeiterVorschuss.AMAMVVorschussStatus, typeof(int), null, CultureInfo.CurrentCulture));

                            // Only three payout states get a text; for any other payout state
                            // AuszahlungsStatusText is not assigned here.
                            if (StrukVorschuss.MitarbeiterVorschuss.AMAMVAuszahlungsStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussAuszahlungsStatus.Erfasst_Ausstehend)
                            {
                                StrukVorschuss.AuszahlungsStatusText = Resources.Resources.AOResource.TXT_InZahlungsauftrag;
                            }
                            if (StrukVorschuss.MitarbeiterVorschuss.AMAMVAuszahlungsStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussAuszahlungsStatus.Ausbezahlt)
                            {
                                StrukVorschuss.AuszahlungsStatusText = Resources.Resources.AOResource.TXT_Ausbezahlt;
                            }
                            if (StrukVorschuss.MitarbeiterVorschuss.AMAMVAuszahlungsStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussAuszahlungsStatus.Verbucht)
                            {
                                StrukVorschuss.AuszahlungsStatusText = Resources.Resources.AOResource.TXT_Verbucht;
                            }
                            // Stays empty unless the row has one of the listed booked statuses and
                            // year, period ID and run number are all present; the status text then
                            // receives an empty argument.
                            string periodeBezeichnung = string.Empty;
                            // wenn verbucht dann Buchungsinformationen setzen
                            if (StrukVorschuss.MitarbeiterVorschuss.AMAMVVorschussStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Vorschuss_ImLohnlaufAusgewiessen ||
                                StrukVorschuss.MitarbeiterVorschuss.AMAMVVorschussStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Rueckzahlung_ImLohnlaufVerrechnet ||
                                StrukVorschuss.MitarbeiterVorschuss.AMAMVVorschussStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.AusserordentlicheRueckzahlung_InLohnlaufAvisiert ||
                                StrukVorschuss.MitarbeiterVorschuss.AMAMVVorschussStatus == 71)
                            {
                                // All three keys are needed: the period is looked up by year and
                                // period ID in the user's configured language, and the run number
                                // is appended.
                                if (StrukVorschuss.MitarbeiterVorschuss.AMAKJJahr != null)
                                {
                                    if (StrukVorschuss.MitarbeiterVorschuss.AMAAPPeriodeID != null)
                                    {
                                        if (StrukVorschuss.MitarbeiterVorschuss.AMALKLaufNr != null)
                                        {
                                            AMAMOLOAbrechnungsPeriode lvperiode = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode()
                                            {
                                                AMAKJJahr = (int)StrukVorschuss.MitarbeiterVorschuss.AMAKJJahr,
                                                AMAAPPeriodeID = (int)StrukVorschuss.MitarbeiterVorschuss.AMAAPPeriodeID
                                            }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                                            if (lvperiode != null)
                                            {
                                                // Built as '<year>-<period name>/<run number>', e.g.
                                                // year Y, period name P and run 3 give 'Y-P/3'.
                                                periodeBezeichnung = StrukVorschuss.MitarbeiterVorschuss.AMAKJJahr.ToString() + "-" + lvperiode.Bezeichnung + "/" + StrukVorschuss.MitarbeiterVorschuss.AMALKLaufNr.ToString();
                                            }
                                            else
                                            {
                                                // If no period row is found, the numeric period ID
                                                // replaces the name, so the text still shows year,
                                                // period and run.
                                                periodeBezeichnung = StrukVorschuss.MitarbeiterVorschuss.AMAKJJahr.ToString() + "-" + StrukVorschuss.MitarbeiterVorschuss.AMAAPPeriodeID.ToString() + "/" + StrukVorschuss.MitarbeiterVorschuss.AMALKLaufNr.ToString();
                                            }
                                        }
                                    }
                                }
                            }
                            // If the converter text has no {0} placeholder, the period description
                            // is dropped and the status text is the converter text alone.
                            StrukVorschuss.StatusText = string.Format(lvstatus, periodeBezeichnung);
                            // The payment-office text is derived from the row by a shared helper,
                            // with null as its second argument.
                            StrukVorschuss.ZahlstelleText = AOLOTools.SetZahlstellenTextMitarbeiterVorschuss(StrukVorschuss.MitarbeiterVorschuss, null);
                            ListMitarbeiterVorschuss.Add(StrukVorschuss);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure stops the loop, so the list keeps only the entries added before it.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Alle Aufgaben des aktuellen Mitarbeiters holen.
        /// </summary>
        private void AlleMitarbeiterAufgabenLesen(AOMandantLohnContextCore pContextMandantLohn)
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                // As with the children, the tasks are read through the caller's context and the
                // property is replaced by the query result.
                ListMitarbeiterAufgaben.Clear();
                ListMitarbeiterAufgaben = AMADBLOAufgabe.SelectAllMitarbeiterAufgaben(pContextMandantLohn, Mitarbeiter);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Alle Lohndaten des Mitarbeiters lesen.
        /// </summary>
        private void AlleMitarbeiterLALesen()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                // Opens and disposes its own context instead of taking one, so callers need no
                // open context.
                using (AOMandantLohnContextCore dbMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(dbMandantLohn);

                    ListMitarbeiterLA.Clear();
                    // Loads only the wage records of the globally selected calendar year, with
                    // their wage type included, keyed by the employee ID rather than the employee
                    // object.
                    ListMitarbeiterLA = AMADBLOMitarbeiterLA.SelectAllIncludeLohnart(dbMandantLohn, Mitarbeiter.AMAMIMitarbeiterID, AALGlobal.GLLOKalenderJahr);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Alle Ein- und Austritte des Mitarbeiters lesen.
        /// </summary>
        private void AlleMitarbeiterEinAustrittLesen()
        {
            AALGlobal.SetMouseCursorToWait();
            try
            {
                using (AOMandantLohnContextCore dbMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(dbMandantLohn);
                    ListMitarbeiterEinAustritt.Clear();
                    // Replaces the entry/exit list from a fresh context; the editability flags are
                    // not set here but by AlleMitarbeiterEinAustrittLesenNachbearbeiten, which
                    // reads this list.
                    ListMitarbeiterEinAustritt = AMADBLOMitarbeiterEinAustritt.SelectAll(dbMandantLohn, Mitarbeiter);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Decides for each entry/exit record whether its dates may still be edited, from payroll
        /// data counts taken through the caller's context; it works on whatever
        /// ListMitarbeiterEinAustritt holds at the time and does not change the cursor.
        /// </summary>
        private void AlleMitarbeiterEinAustrittLesenNachbearbeiten(AOMandantLohnContextCore pContextMandantLohn)
        {
            try
            {
                if (ListMitarbeiterEinAustritt != null)
                {
                    foreach (AMAMOLOMitarbeiterEinAustritt einAustritt in ListMitarbeiterEinAustritt)
                    {
                        // Both dates start editable on every pass, so a record whose counts have
                        // dropped to zero becomes editable again.
                        einAustritt.EintrittsdatumMutierbar = true;
                        einAustritt.AustrittsdatumMutierbar = true;
                        // A positive payroll data count for the record locks its entry date.
                        if (AMADBLOLohndatenMitarbeiter.Count(pContextMandantLohn, einAustritt) > 0)
                        {
                            einAustritt.EintrittsdatumMutierbar = false;
                        }
                        // The exit date is checked only when one is set, counting with the exit
                        // date as an extra argument; a record without exit date keeps
                        // AustrittsdatumMutierbar true whatever its payroll data.
                        if (einAustritt.AMAAEDatumAustritt != null)
                        {
                            if (AMADBLOLohndatenMitarbeiter.Count(pContextMandantLohn, einAustritt, (DateTime)einAustritt.AMAAEDatumAustritt) > 0)
                            {
                                einAustritt.AustrittsdatumMutierbar = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the loop: records already handled keep their new flags, later
                // ones their previous values.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Applies the same editability rule to the single AktuellerEinAustritt record, using its
        /// own context.
        /// </summary>
        private void MitarbeiterEinAustrittLesenNachbearbeiten()
        {
            try
            {
                if (AktuellerEinAustritt != null)
                {
                    AktuellerEinAustritt.EintrittsdatumMutierbar = true;
                    AktuellerEinAustritt.AustrittsdatumMutierbar = true;
                    // In new mode no database check is made, so both dates stay editable.
                    if (!MNeuModus)
                    {
                        using (AOMandantLohnContextCore dbMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(dbMandantLohn);

                                if (AMADBLOLohndatenMitarbeiter.Count(dbMandantLohn, AktuellerEinAustritt) > 0)
                                {
                                    AktuellerEinAustritt.EintrittsdatumMutierbar = false;
                                }
                                if (AktuellerEinAustritt.AMAAEDatumAustritt != null)
                                {
                                    if (AMADBLOLohndatenMitarbeiter.Count(dbMandantLohn, AktuellerEinAustritt, (DateTime)AktuellerEinAustritt.AMAAEDatumAustritt) > 0)
                                    {
                                        AktuellerEinAustritt.AustrittsdatumMutierbar = false;
                                    }
                                }
                            
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Focus beim Öffnen des Mitarbeiterdetails setzen.
        /// </summary>
        private void SetFocusOnTab()
        {
            // Each case sends the name of a control to focus through the default weak-reference
            // messenger to whichever recipient is registered for that message type; the view model
            // gets no answer whether focus was set.
            switch (SelectedIndex)
            {
                case MTabIndexAllgemein:
                    WeakReferenceMessenger.Default.Send(new SetFocusEelementWIMitarbeiterDetailViewMessage("textName"));
                    break;
                case MTabIndexZusatzAngaben:
                    WeakReferenceMessenger.Default.Send(new SetFocusEelementWIMitarbeiterDetailViewMessage("textEditEMailGeschaeft"));
                    break;
                case MTabIndexEinAustritt:
                    WeakReferenceMessenger.Default.Send(new SetFocusEelementWIMitarbeiterDetailViewMessage("tableViewMitarbeiterEinAustritt"));
                    break;
                case MTabIndexFamilieKinder:
                    WeakReferenceMessenger.Default.Send(new SetFocusEelementWIMitarbeiterDetailViewMessage("listBoxEditZivilstand"));
                    break;
                case MTabIndexQST:
                    // Tabs with sub-tabs delegate to a helper that picks the control from the
                    // sub-tab index.
                    SetFocusOnQSTTab();
                    break;
                case MTabIndexVersicherungen:
                    SetFocusOnVersicherungTab();
                    break;
                // The literal index 6 and the wage data tab send no focus message.
                case 6:
                    break;
                case MTabIndexLohndaten:
                    break;
                case MTabIndexStatistik:
                    WeakReferenceMessenger.Default.Send(new SetFocusEelementWIMitarbeiterDetailViewMessage("listEditBoxArbeitsvertrag"));
                    break;
                case MTabIndexLohnausweis:
                    SetFocusOnLohnausweisTab();
                    break;
                // An unknown index leaves focus unchanged.
                default:
                    break;
            }
        }


        /// <summary>
        /// Asks the view to focus row 0 of the entry/exit grid; with a null or empty list no
        /// message is sent.
        /// </summary>
        private void SetSelektierungAufErsteZeileEinAustritt()
        {
            if (ListMitarbeiterEinAustritt != null)
            {
                if (ListMitarbeiterEinAustritt.Count > 0)
                {
                    WeakReferenceMessenger.Default.Send(new SetFocusedOnGridEinAustrittRowWIMitarbeiterDetailViewMessage(0));
                }
            }
        }

        /// <summary>
        /// Focus beim Öffnen des Tabs QST auf Mitarbeiterdetails setzen.
        /// </summary>
        private void SetFocusOnQSTTab()
        {
            // Only sub-tabs 0 and 1 are handled; any other index sends nothing.
            switch (SelectedQSTTabIndex)
            {
                case 0:
                    WeakReferenceMessenger.Default.Send(new SetFocusEelementWIMitarbeiterDetailViewMessage("listEditBoxQSTKonfession"));
                    break;
                case 1:
                    WeakReferenceMessenger.Default.Send(new SetFocusEelementWIMitarbeiterDetailViewMessage("textPartnerName"));
                    break;
            }
        }

        /// <summary>
        /// Focus beim Öffnen des Tabs Versicherung auf Mitarbeiterdetails setzen.
        /// </summary>
        private void SetFocusOnVersicherungTab()
        {
            // Sub-tabs 0 to 2 each focus one insurer lookup; an index outside 0 to 5 sends
            // nothing.
            switch (SelectedVersicherungTabIndex)
            {
                case 0:
                    WeakReferenceMessenger.Default.Send(new SetFocusEelementWIMitarbeiterDetailViewMessage("lookUpAHVALVVersicherer"));
                    break;
                case 1:
                    WeakReferenceMessenger.Default.Send(new SetFocusEelementWIMitarbeiterDetailViewMessage("lookUpFAKVersicherer"));
                    break;
                case 2:
                    WeakReferenceMessenger.Default.Send(new SetFocusEelementWIMitarbeiterDetailViewMessage("lookUpUVGVersicherer"));
                    break;
                // With more than one UVGZ row the grid gets focus, otherwise the single lookup: a
                // count of 2 focuses tableViewUVGZ, a count of 1 or 0 the lookup.
                case 3:
                    if(ListVersicherungUVGZ.Count > 1)
                    {
                        WeakReferenceMessenger.Default.Send(new SetFocusEelementWIMitarbeiterDetailViewMessage("tableViewUVGZ"));
                    }
                    else
                    {
                        WeakReferenceMessenger.Default.Send(new SetFocusEelementWIMitarbeiterDetailViewMessage("lookUpUVGZVersicherer"));
                    }
                    break;
                case 4:
                    // The same choice for KTG: more than one row focuses the grid, otherwise the
                    // lookup.
                    if (ListVersicherungKTG.Count > 1)
                    {
                        WeakReferenceMessenger.Default.Send(new SetFocusEelementWIMitarbeiterDetailViewMessage("tableViewKTG"));
                    }
                    else
                    {
                        WeakReferenceMessenger.Default.Send(new SetFocusEelementWIMitarbeiterDetailViewMessage("lookUpKTGVersicherer"));
                    }
                    break;
                case 5:
                    if (ListVersicherungKTG.Count > 1)
                    {
                        WeakReferenceMessenger.Default.Send(new SetFocusEelementWIMitarbeiterDetailViewMessage("tableViewBVG"));
                    }
                    else
                    {
                        WeakReferenceMessenger.Default.Send(new SetFocusEelementWIMitarbeiterDetailViewMessage("lookUpBVGVersicherer"));
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Focus beim Öffnen des Tabs Lohnausweis auf Mitarbeiterdetails setzen.
        /// </summary>
        private void SetFocusOnLohnausweisTab()
        {
            // Only sub-tabs 0 and 1 are handled; any other index sends nothing.
            switch (SelectedLohnausweisTabIndex)
            {
                case 0:
                    WeakReferenceMessenger.Default.Send(new SetFocusEelementWIMitarbeiterDetailViewMessage("listBoxEditLohnausweisRenten"));
                    break;
                case 1:
                    WeakReferenceMessenger.Default.Send(new SetFocusEelementWIMitarbeiterDetailViewMessage("checkPrivatanteilGeschaeftswagen"));
                    break;
            }
        }
        #endregion

    }
}
