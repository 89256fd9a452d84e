/*
 * Builds the posting lines of an accounting receipt from one payroll run and stores them. For each
 * employee of the payroll header, the code reads that employee's wage-type rows. It skips rows
 * whose wage type is a helper line or is flagged as having no ledger effect. Each remaining row
 * becomes a debit/credit line, booked against the receipt's clearing account or the wage type's
 * own accounts, plus a second employer line when the receipt's contribution control is 20. Line
 * IDs continue from the highest ID already stored for the receipt, and all lines are bulk-inserted
 * at the end, after which the header is linked to the receipt, marked as posted and saved.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Lohn;

public static partial class AOLOTools {
    //Erstellt die Details zum Beleg Lohndaten
    public static void BuchungsbelegLohndatenDetailErstellen(AOMandantLohnContextCore pContextMandantLohn
        , AMAMOLOBuchungsbeleg pBuchungsbeleg, AMAMOLOLohndatenKopf pLohndatenKopf) {
        // Multiplying by -1 turns a negative amount positive once the debit and credit sides have
        // been swapped, for example -250.00 * -1 = 250.00; as a decimal the product stays exact.
        const decimal lcfIntSollHaben = -1; //Bei Soll = -1 muss der Betrag negiert werden

        // Set only by the parameter check; when it is true the method returns without building,
        // writing, saving or throwing anything.
        bool lBolRaiseError = false;

        try {
            // Collects the lines of every employee and every wage-type row so that they can be
            // written in one bulk insert at the end instead of row by row.
            List<AMAMOBuchungsbelegDetailDB> llstBuchungsbelegDetail
                = new List<AMAMOBuchungsbelegDetailDB>();

            #region CheckParammeters
            //Prüft ob Buchungsbeleg und Lohndatenkopf vorhanden sind
            if (pBuchungsbeleg is null || pLohndatenKopf is null) {
                lBolRaiseError = true;
            }
            #endregion


            // All further work, including the final SaveChanges, happens only when both the
            // receipt and the payroll header are present.
            if (!lBolRaiseError) {
                // A receipt without a date yields the default DateTime value; this date decides
                // which ledger accounts are valid, both for the list loaded below and for every
                // single-account lookup.
                DateTime ldatBuchungsbelegDatum
                    = pBuchungsbeleg.AMABBBelegdatum.GetValueOrDefault();

                // The account list for the client's ledger link is loaded once here and handed to
                // every GetOneFibuKonten call below, so each lookup works against the same set of
                // accounts for the receipt date.
                List<AALStrukFibuKonto>? llstFibuKonten
                    = GalneLor.Utilities.AOUTools.GetListFibuKonten(pContextMandantLohn,
                                                       AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung,
                                                       ldatBuchungsbelegDatum);

                // The spread copies the employee rows of this payroll header into a new list
                // before iterating.
                List<AMAMOLOLohndatenMitarbeiter> mitarbeiters
                    = [.. AMADBLOLohndatenMitarbeiter.SelectAll(pContextMandantLohn, pLohndatenKopf)];

                if (mitarbeiters is not null) {
                    // Numbering starts after the highest line ID already stored for this receipt
                    // and runs on across all employees and wage types; with 12 stored, the first
                    // new line gets 13 and an employer line that follows it gets 14.
                    int lintBuchungsbelegDetailID
                        = AMADBLOBuchungsbelegDetail.SelectHoechsteID(pContextMandantLohn, pBuchungsbeleg);

                    // Employees are processed in the order the query returns them, which fixes the
                    // order in which line IDs are handed out.
                    foreach (AMAMOLOLohndatenMitarbeiter mitarbeiter in mitarbeiters) {
                        // The wage-type rows of this employee; each row can produce up to two
                        // posting lines, one for the employee side and one for the employer side.
                        List<AMAMOLOLohndatenLA> lohnartens
                            = [.. AMADBLOLohndatenLA.SelectAll(pContextMandantLohn
                                                                 , mitarbeiter, false, false, false)];

                        if (lohnartens is not null) {
                            foreach (AMAMOLOLohndatenLA lohndatenLA in lohnartens) {
                                bool lboFibuKeineAuswirkung;

                                #region AMAMOLOLohnart bei Bedarf nachlesen

                                // The wage type is loaded by year and number only when the row
                                // does not already carry it, and it is stored on the row; the
                                // checks that follow read its type, accounts and texts and depend
                                // on it being set.
                                if (lohndatenLA.Lohnart is null) {
                                    lohndatenLA.Lohnart
                                        = AMADBLOLohnart.SelectOne(pContextMandantLohn,
                                                           new AMAMOLOLohnart {
                                                               AMAKJJahr = lohndatenLA.AMAKJJahr
                                                               , AMALALohnartNr = lohndatenLA.AMALALohnartNr
                                                           });
                                }

                                #endregion

                                // A row is left out of the posting when its wage type is a helper
                                // line, or otherwise when its no-ledger-effect flag is true; any
                                // other flag value keeps the row in.
                                if (lohndatenLA.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Hilfszeilen) {
                                    lboFibuKeineAuswirkung = true;
                                }
                                else {
                                    if (lohndatenLA.Lohnart.AMALAFibuKeineAuswirkungAktiv == true) {
                                        lboFibuKeineAuswirkung = true;
                                    }
                                    else {
                                        lboFibuKeineAuswirkung = false;
                                    }
                                }

                                // Only rows that pass are turned into posting lines; skipped rows
                                // consume no line ID.
                                if (!lboFibuKeineAuswirkung) {
                                    var lostrcBuchungsbelegDetail
                                        = new AMAMOBuchungsbelegDetailDB();

                                    // The ID is taken before the amount is known to be non-zero,
                                    // so a line dropped further down for a zero or missing amount
                                    // still uses up its number.
                                    lintBuchungsbelegDetailID += 1;

                                    #region Daten übernehmen

                                    #region AMABBelegID

                                    lostrcBuchungsbelegDetail.AMABBBelegID
                                        = pBuchungsbeleg.AMABBBelegID;

                                    #endregion

                                    #region AMABBDID

                                    lostrcBuchungsbelegDetail.AMABBDID
                                        = lintBuchungsbelegDetailID;

                                    #endregion

                                    #region AMAMIMitarbeiterID

                                    // The key fields copied in these regions link the posting line
                                    // back to the receipt, the employee and the wage type of the
                                    // year.
                                    lostrcBuchungsbelegDetail.AMAMIMitarbeiterID
                                        = mitarbeiter.AMAMIMitarbeiterID;

                                    #endregion

                                    #region AMAKJJahr

                                    lostrcBuchungsbelegDetail.AMAKJJahr
                                        = lohndatenLA.AMAKJJahr;

                                    #endregion

                                    #region AMALALohnartNr

                                    lostrcBuchungsbelegDetail.AMALALohnartNr
                                        = lohndatenLA.AMALALohnartNr;

                                    #endregion

                                    // Declared here but assigned only in the history step further
                                    // down.
                                    ADBHistorie lodrcHistorie;

                                    // The wage type's own account is used whenever contribution
                                    // control is 10 or the wage type is not a deduction;
                                    // deductions under control 20 take the employer account in the
                                    // else branch, and a deduction under any other control value
                                    // leaves both account fields unset.
                                    if (pBuchungsbeleg.AMABBBeitragsSteuerung == 10
                                        || lohndatenLA.Lohnart.AMALALohnartTyp != (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege) {
                                        #region Betrag kleiner Null 

                                        // A negative amount swaps the sides: the clearing account
                                        // is debited and the wage type account credited, with
                                        // clearing control 10; for example -500.00 books debit
                                        // clearing, credit wage account, and is stored as 500.00
                                        // after the negation below.
                                        if (lohndatenLA.AMALLBetrag < 0) {
                                            lostrcBuchungsbelegDetail.AMALAFibuKontoSoll
                                                = pBuchungsbeleg.AMABBFibuDurchlaufkonto;

                                            #region AMALAFibuKontoHaben

                                            // A missing or empty account number, or one that the
                                            // lookup does not find, is written as the text
                                            // 'Unbekannt' in place of an account number, so the
                                            // line is still stored.
                                            if (lohndatenLA.Lohnart.AMALAFibuKonto != null
                                                && string.IsNullOrEmpty(lohndatenLA.Lohnart.AMALAFibuKonto) == false) {
                                                AALStrukFibuKonto lstrcFibuKonto
                                                    = new AALStrukFibuKonto { KontoNr
                                                        = lohndatenLA.Lohnart.AMALAFibuKonto };

                                                // The lookup is given the client's ledger link, the
                                                // receipt date, the account number to find and the
                                                // preloaded list; only whether it returns null is
                                                // used here.
                                                if (GalneLor.Utilities.AOUTools.GetOneFibuKonten(pContextMandantLohn,
                                                                                    AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung,
                                                                                    ldatBuchungsbelegDatum,
                                                                                    lstrcFibuKonto, llstFibuKonten) is not null) {
                                                    lostrcBuchungsbelegDetail.AMALAFibuKontoHaben
                                                        = lohndatenLA.Lohnart.AMALAFibuKonto;
                                                }
                                                else {
                                                    lostrcBuchungsbelegDetail.AMALAFibuKontoHaben
                                                        = "Unbekannt";
                                                }
                                            }
                                            else {
                                                lostrcBuchungsbelegDetail.AMALAFibuKontoHaben
                                                    = "Unbekannt";
                                            }

                                            #endregion

                                            lostrcBuchungsbelegDetail.AMABBDDurchlaufKontoSteuerung
                                                = 10;
                                        } //if (lohndatenLA.AMALLBetrag < 0)
                                        else {
                                            #region AMALAFibuKontoSoll

                                            // Zero, positive and missing amounts all land here,
                                            // since a null amount does not compare below zero; the
                                            // wage type account is debited and, below, the
                                            // clearing account credited with clearing control 20,
                                            // so 500.00 books debit wage account, credit clearing.
                                            if (lohndatenLA.Lohnart.AMALAFibuKonto != null
                                                && string.IsNullOrEmpty(lohndatenLA.Lohnart.AMALAFibuKonto) == false) {
                                                AALStrukFibuKonto lstrcFibuKonto
                                                    = new AALStrukFibuKonto { KontoNr
                                                        = lohndatenLA.Lohnart.AMALAFibuKonto };

                                                if (GalneLor.Utilities.AOUTools.GetOneFibuKonten(pContextMandantLohn,
                                                                                    AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung,
                                                                                    ldatBuchungsbelegDatum,
                                                                                    lstrcFibuKonto, llstFibuKonten) is not null) {
                                                    lostrcBuchungsbelegDetail.AMALAFibuKontoSoll
                                                        = lohndatenLA.Lohnart.AMALAFibuKonto;
                                                }
                                                else {
                                                    lostrcBuchungsbelegDetail.AMALAFibuKontoSoll
                                                        = "Unbekannt";
                                                }
                                            }
                                            else {
                                                lostrcBuchungsbelegDetail.AMALAFibuKontoSoll
                                                    = "Unbekannt";
                                            }

                                            #endregion

                                            // The receipt's clearing account is the
                                            // counter-account for every non-negative amount in
                                            // this branch.
                                            lostrcBuchungsbelegDetail.AMALAFibuKontoHaben
                                                = pBuchungsbeleg.AMABBFibuDurchlaufkonto;

                                            lostrcBuchungsbelegDetail.AMABBDDurchlaufKontoSteuerung
                                                = 20;
                                        } // else (lohndatenLA.AMALLBetrag < 0)
                                        #endregion

                                    } // if (pBuchungsbeleg.AMABBBeitragsSteuerung == 10 || ...)
                                    else {
                                        // Reached only for deductions; the same side rules apply
                                        // as above, but the employer account of the wage type
                                        // takes the place of its own account.
                                        if (pBuchungsbeleg.AMABBBeitragsSteuerung == 20) {
                                            #region Betrag kleiner Null 

                                            // For example, a deduction of -120.00 debits the
                                            // clearing account and credits the employer account,
                                            // with clearing control 10 and a stored amount of
                                            // 120.00.
                                            if (lohndatenLA.AMALLBetrag < 0) {
                                                lostrcBuchungsbelegDetail.AMALAFibuKontoSoll
                                                    = pBuchungsbeleg.AMABBFibuDurchlaufkonto;

                                                #region AMALAFibuKontoHaben

                                                // Same fallback as above: a missing, empty or
                                                // unknown employer account becomes 'Unbekannt'.
                                                if (lohndatenLA.Lohnart.AMALAFibuKontoAG != null
                                                    && string.IsNullOrEmpty(lohndatenLA.Lohnart.AMALAFibuKontoAG) == false) {
                                                    AALStrukFibuKonto lstrcFibuKonto
                                                        = new AALStrukFibuKonto { KontoNr
                                                            = lohndatenLA.Lohnart.AMALAFibuKontoAG };

                                                    if (GalneLor.Utilities.AOUTools.GetOneFibuKonten(pContextMandantLohn,
                                                                                        AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung,
                                                                                        ldatBuchungsbelegDatum,
                                                                                        lstrcFibuKonto, llstFibuKonten) is not null) {
                                                        lostrcBuchungsbelegDetail.AMALAFibuKontoHaben
                                                            = lohndatenLA.Lohnart.AMALAFibuKontoAG;
                                                    }
                                                    else {
                                                        lostrcBuchungsbelegDetail.AMALAFibuKontoHaben
                                                            = "Unbekannt";
                                                    }
                                                }
                                                else {
                                                    lostrcBuchungsbelegDetail.AMALAFibuKontoHaben
                                                        = "Unbekannt";
                                                }

                                                #endregion

                                                lostrcBuchungsbelegDetail.AMABBDDurchlaufKontoSteuerung
                                                    = 10;
                                            } //if (lohndatenLA.AMALLBetrag < 0)
                                            else {
                                                #region AMALAFibuKontoSoll

                                                // For a zero, positive or missing deduction amount,
                                                // the employer account is debited and the clearing
                                                // account credited, with clearing control 20.
                                                if (lohndatenLA.Lohnart.AMALAFibuKontoAG != null
                                                    && string.IsNullOrEmpty(lohndatenLA.Lohnart.AMALAFibuKontoAG) == false) {
                                                    AALStrukFibuKonto lstrcFibuKonto
                                                        = new AALStrukFibuKonto { KontoNr
                                                            = lohndatenLA.Lohnart.AMALAFibuKontoAG };

                                                    if (GalneLor.Utilities.AOUTools.GetOneFibuKonten(pContextMandantLohn,
                                                                                        AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung,
                                                                                        ldatBuchungsbelegDatum,
                                                                                        lstrcFibuKonto, llstFibuKonten) is not null) {
                                                        lostrcBuchungsbelegDetail.AMALAFibuKontoSoll
                                                            = lohndatenLA.Lohnart.AMALAFibuKontoAG;
                                                    }
                                                    else {
                                                        lostrcBuchungsbelegDetail.AMALAFibuKontoSoll
                                                            = "Unbekannt";
                                                    }
                                                }
                                                else {
                                                    lostrcBuchungsbelegDetail.AMALAFibuKontoSoll
                                                        = "Unbekannt";
                                                }
                                                #endregion

                                                #region AMABBDFibuKontoHaben

                                                lostrcBuchungsbelegDetail.AMALAFibuKontoHaben
                                                    = pBuchungsbeleg.AMABBFibuDurchlaufkonto;

                                                #endregion

                                                lostrcBuchungsbelegDetail.AMABBDDurchlaufKontoSteuerung
                                                    = 20;
                                            } // else (lohndatenLA.AMALLBetrag < 0)
                                            #endregion
                                        } // if (pBuchungsbeleg.AMABBBeitragsSteuerung == 20)
                                    } // else

                                    #region AMABBDBetrag

                                    // The stored amount is never negative, because the sign is
                                    // carried by which account is debited and which is credited;
                                    // -75.50 becomes 75.50, and a missing amount stays null.
                                    if (lohndatenLA.AMALLBetrag < 0) {
                                        lostrcBuchungsbelegDetail.AMABBDBetrag
                                            = lohndatenLA.AMALLBetrag * lcfIntSollHaben;
                                    }
                                    else {
                                        lostrcBuchungsbelegDetail.AMABBDBetrag
                                            = lohndatenLA.AMALLBetrag;
                                    }

                                    #endregion

                                    #region AMABBDKurs

                                    // No foreign currency is involved: the rate and the
                                    // foreign-currency amount stay empty and the line is booked in
                                    // CHF.
                                    lostrcBuchungsbelegDetail.AMABBDKurs
                                        = null;

                                    #endregion

                                    #region AMABBDBetragFW

                                    lostrcBuchungsbelegDetail.AMABBDBetragFW
                                        = null;

                                    #endregion

                                    #region AMABBDKWrgISOCode

                                    lostrcBuchungsbelegDetail.AMABBDKWrgISOCode
                                        = "CHF";

                                    #endregion

                                    #region AMABBDBuchungstext

                                    // The employee line's text is the wage type name, unlike the
                                    // employer line, which prefers the wage type's ledger booking
                                    // text.
                                    lostrcBuchungsbelegDetail.AMABBDBuchungstext
                                        = lohndatenLA.Lohnart.AMALABezeichnung;

                                    #endregion

                                    #region AMABBDBelegdatum

                                    lostrcBuchungsbelegDetail.AMABBDBelegdatum
                                        = pBuchungsbeleg.AMABBBelegdatum;

                                    #endregion

                                    #region AMAMBDTyp

                                    // Marks this as the employee-side line; the optional second
                                    // line further down is typed as the employer side.
                                    lostrcBuchungsbelegDetail.AMABBDTyp = (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumBuchungsbelegDetailTyp.LohnabrechnungArbeitnehmer;

                                    #endregion

                                    #region AMAAPPeriodeID

                                    // Period and run number tie the posting line back to the
                                    // payroll data it came from.
                                    lostrcBuchungsbelegDetail.AMAAPPeriodeID
                                        = lohndatenLA.AMAAPPeriodeID;

                                    #endregion

                                    #region AMALKLaufNr

                                    lostrcBuchungsbelegDetail.AMALKLaufNr
                                        = lohndatenLA.AMALKLaufNr;

                                    #endregion

                                    #region Historie

                                    // Creator and timestamps come from one history object, so the
                                    // four audit fields of the line agree; the local is cleared
                                    // afterwards.
                                    lodrcHistorie
                                        = ADBHistorie.SetHistorieForInsert();

                                    lostrcBuchungsbelegDetail.AHIErsteller
                                        = lodrcHistorie.AHIErsteller;

                                    lostrcBuchungsbelegDetail.AHIErstellDatum
                                        = lodrcHistorie.AHIErstellDatum;

                                    lostrcBuchungsbelegDetail.AHIAenderer
                                        = lodrcHistorie.AHIAenderer;

                                    lostrcBuchungsbelegDetail.AHIAenderungsDatum
                                        = lodrcHistorie.AHIAenderungsDatum;

                                    lodrcHistorie
                                        = null;

                                    #endregion

                                    #endregion

                                    #region Buchungsbeleg Detail in Buchungslisten hinzufügen

                                    #region Arbeitgeber Aufwand

                                    // Only lines with a non-zero amount are kept; a zero or null
                                    // amount drops the employee line here, while the employer line
                                    // below is still considered on its own.
                                    if (lohndatenLA.AMALLBetrag is not null
                                        && lohndatenLA.AMALLBetrag != 0) {
                                        llstBuchungsbelegDetail
                                            .Add(lostrcBuchungsbelegDetail);
                                    }

                                    #endregion

                                    #endregion

                                    #region Arbeitgeber

                                    #region AMABBDTyp

                                    // Under contribution control 20, each passing row gets a
                                    // second, employer-side line with its own next ID; it is built
                                    // whatever the wage type, but debit and credit accounts are
                                    // set only for deductions and stay unset for other types.
                                    if (pBuchungsbeleg.AMABBBeitragsSteuerung == 20) {
                                        #region Initialisiern + Daten übernehmen

                                        var lostrcBuchungsbelegDetailAG
                                            = new AMAMOBuchungsbelegDetailDB();

                                        // Takes the number right after the employee line, so the
                                        // two lines of one row are numbered consecutively, for
                                        // example 13 and 14.
                                        lintBuchungsbelegDetailID += 1;

                                        #region AMABBelegID

                                        lostrcBuchungsbelegDetailAG.AMABBBelegID
                                            = pBuchungsbeleg.AMABBBelegID;

                                        #endregion

                                        #region AMABBDID

                                        lostrcBuchungsbelegDetailAG.AMABBDID
                                            = lintBuchungsbelegDetailID;

                                        #endregion

                                        #region AMAMIMitarbeiterID

                                        lostrcBuchungsbelegDetailAG.AMAMIMitarbeiterID
                                            = mitarbeiter.AMAMIMitarbeiterID;

                                        #endregion

                                        #region AMAKJJahr

                                        lostrcBuchungsbelegDetailAG.AMAKJJahr
                                            = lohndatenLA.AMAKJJahr;

                                        #endregion

                                        #region AMALALohnartNr

                                        lostrcBuchungsbelegDetailAG.AMALALohnartNr
                                            = lohndatenLA.AMALALohnartNr;

                                        #endregion

                                        #endregion

                                        ADBHistorie lodrcHistorieAG;

                                        #region AMALALohnartTyp

                                        // For deductions, the employer line books directly between
                                        // the wage type's two accounts without touching the
                                        // clearing account, and clearing control is 0 in both
                                        // branches.
                                        if (lohndatenLA.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege) {
                                            #region Betrag AG

                                            // A negative employer amount debits the employer
                                            // account and credits the wage type account; -80.00
                                            // therefore books debit employer account, credit wage
                                            // account.
                                            if (lohndatenLA.AMALLBetragAG < 0) {
                                                #region Buchungssatz AMABBDFibuKonto

                                                if (lohndatenLA.Lohnart.AMALAFibuKontoAG != null && string.IsNullOrEmpty(lohndatenLA.Lohnart.AMALAFibuKontoAG) == false) {
                                                    AALStrukFibuKonto lstrcFibuKonto
                                                        = new AALStrukFibuKonto { KontoNr
                                                            = lohndatenLA.Lohnart.AMALAFibuKontoAG };

                                                    if (GalneLor.Utilities.AOUTools.GetOneFibuKonten(pContextMandantLohn,
                                                                                        AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung,
                                                                                        ldatBuchungsbelegDatum,
                                                                                        lstrcFibuKonto, llstFibuKonten) is not null) {
                                                        lostrcBuchungsbelegDetailAG.AMALAFibuKontoSoll
                                                            = lohndatenLA.Lohnart.AMALAFibuKontoAG;
                                                    }
                                                    else {
                                                        lostrcBuchungsbelegDetailAG.AMALAFibuKontoSoll
                                                            = "Unbekannt";
                                                    }
                                                }
                                                else {
                                                    lostrcBuchungsbelegDetailAG.AMALAFibuKontoSoll
                                                        = "Unbekannt";
                                                }

                                                #endregion

                                                #region Gegenkonto

                                                // The counter-account is the wage type's own
                                                // account; if it is missing, empty or unknown, it is
                                                // again written as 'Unbekannt'.
                                                if (lohndatenLA.Lohnart.AMALAFibuKonto != null
                                                    && string.IsNullOrEmpty(lohndatenLA.Lohnart.AMALAFibuKonto) == false) {
                                                    AALStrukFibuKonto lstrcFibuKonto
                                                        = new AALStrukFibuKonto { KontoNr
                                                            = lohndatenLA.Lohnart.AMALAFibuKonto };

                                                    if (GalneLor.Utilities.AOUTools.GetOneFibuKonten(pContextMandantLohn,
                                                                                        AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung,
                                                                                        ldatBuchungsbelegDatum,
                                                                                        lstrcFibuKonto, llstFibuKonten) is not null) {
                                                        lostrcBuchungsbelegDetailAG.AMALAFibuKontoHaben
                                                            = lohndatenLA.Lohnart.AMALAFibuKonto;
                                                    }
                                                    else {
                                                        lostrcBuchungsbelegDetailAG.AMALAFibuKontoHaben
                                                            = "Unbekannt";
                                                    }
                                                }
                                                else {
                                                    lostrcBuchungsbelegDetailAG.AMALAFibuKontoHaben
                                                        = "Unbekannt";
                                                }

                                                #endregion

                                                lostrcBuchungsbelegDetailAG.AMABBDDurchlaufKontoSteuerung
                                                    = 00;
                                            } //if (lohndatenLA.AMALLBetragAG < 0)
                                            else {
                                                #region Kontoname

                                                // A zero, positive or missing employer amount
                                                // reverses the sides: the wage type account is
                                                // debited and the employer account credited.
                                                if (lohndatenLA.Lohnart.AMALAFibuKonto != null
                                                    && string.IsNullOrEmpty(lohndatenLA.Lohnart.AMALAFibuKonto) == false) {
                                                    AALStrukFibuKonto lstrcFibuKonto
                                                        = new AALStrukFibuKonto { KontoNr
                                                            = lohndatenLA.Lohnart.AMALAFibuKonto };

                                                    if (GalneLor.Utilities.AOUTools.GetOneFibuKonten(pContextMandantLohn,
                                                                                        AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung,
                                                                                        ldatBuchungsbelegDatum,
                                                                                        lstrcFibuKonto, llstFibuKonten) is not null) {
                                                        lostrcBuchungsbelegDetailAG.AMALAFibuKontoSoll
                                                            = lohndatenLA.Lohnart.AMALAFibuKonto;
                                                    }
                                                    else {
                                                        lostrcBuchungsbelegDetailAG.AMALAFibuKontoSoll
                                                            = "Unbekannt";
                                                    }
                                                }

                                                else {
                                                    lostrcBuchungsbelegDetailAG.AMALAFibuKontoSoll
                                                        = "Unbekannt";
                                                }

                                                #endregion

                                                #region Gegenkonto

                                                // The counter-account here is the employer account,
                                                // with the same 'Unbekannt' fallback.
                                                if (lohndatenLA.Lohnart.AMALAFibuKontoAG != null && string.IsNullOrEmpty(lohndatenLA.Lohnart.AMALAFibuKontoAG) == false) {
                                                    AALStrukFibuKonto lstrcFibuKonto
                                                        = new AALStrukFibuKonto { KontoNr
                                                            = lohndatenLA.Lohnart.AMALAFibuKontoAG };

                                                    if (GalneLor.Utilities.AOUTools.GetOneFibuKonten(pContextMandantLohn,
                                                                                        AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung,
                                                                                        ldatBuchungsbelegDatum,
                                                                                        lstrcFibuKonto, llstFibuKonten) is not null) {
                                                        lostrcBuchungsbelegDetailAG.AMALAFibuKontoHaben
                                                            = lohndatenLA.Lohnart.AMALAFibuKontoAG;
                                                    }
                                                    else {
                                                        lostrcBuchungsbelegDetailAG.AMALAFibuKontoHaben
                                                            = "Unbekannt";
                                                    }
                                                }
                                                else {
                                                    lostrcBuchungsbelegDetailAG.AMALAFibuKontoHaben
                                                        = "Unbekannt";
                                                }

                                                #endregion

                                                // Clearing control stays 0 as in the negative
                                                // branch, since neither account on this line is the
                                                // clearing account.
                                                lostrcBuchungsbelegDetailAG.AMABBDDurchlaufKontoSteuerung
                                                    = 00;
                                            } // else (lohndatenLA.AMALLBetragAG < 0)
                                            #endregion
                                        } // if (lohndatenLA.Lohnart.AMALALohnartTyp == 20)
                                        #endregion

                                        #region Buchungssatz AMABBDBetrag

                                        // As with the main line, a negative employer amount is
                                        // negated because the sides are swapped above. For
                                        // example, -80.00 is stored as 80.00.
                                        lostrcBuchungsbelegDetailAG.AMABBDBetrag
                                            = lohndatenLA.AMALLBetragAG < 0
                                                ? lohndatenLA.AMALLBetragAG * lcfIntSollHaben
                                                : lohndatenLA.AMALLBetragAG;

                                        #endregion

                                        #region Buchungssatz AMABBDKurs

                                        // As on the employee line, no foreign-currency fields are
                                        // set and the currency is CHF.
                                        lostrcBuchungsbelegDetailAG.AMABBDKurs
                                            = null;

                                        #endregion

                                        #region Buchungssatz AMABBDBetragFW

                                        lostrcBuchungsbelegDetailAG.AMABBDBetragFW
                                            = null;

                                        #endregion

                                        #region Buchungssatz AMABBDKWrgISOCode

                                        lostrcBuchungsbelegDetailAG.AMABBDKWrgISOCode
                                            = "CHF";

                                        #endregion

                                        #region Buchungssatz AMABBDText

                                        // Each text part falls back to an empty string when null.
                                        string lstrFibuBuchungstext = lohndatenLA.Lohnart.AMALAFibuBuchungstext ?? string.Empty;
                                        string lstrAbkuerzung_Arbeitgeber = GalneLor.Resources.Resources.AOResource.TXT_Abkuerzung_Arbeitgeber_Beitrag ?? string.Empty;
                                        string lstrAMALABezeichnung = lohndatenLA.Lohnart.AMALABezeichnung ?? string.Empty;
                                        // A non-empty ledger booking text of the wage type wins;
                                        // otherwise the text is the employer abbreviation
                                        // resource, a colon and the wage type name, so
                                        // abbreviation X with name Y gives 'X: Y'.
                                        if (!string.IsNullOrEmpty(lstrFibuBuchungstext)) {
                                            lostrcBuchungsbelegDetailAG.AMABBDBuchungstext = lstrFibuBuchungstext;
                                        } else {
                                            lostrcBuchungsbelegDetailAG.AMABBDBuchungstext = $"{lstrAbkuerzung_Arbeitgeber}: {lstrAMALABezeichnung}";
                                        }

                                        #endregion

                                        #region Buchungssatz AMABBDBelegdatum

                                        lostrcBuchungsbelegDetailAG.AMABBDBelegdatum
                                            = pBuchungsbeleg.AMABBBelegdatum;

                                        #endregion

                                        #region Buchungssatz AMAMBDTyp

                                        // Typed as the employer side, which tells it apart from
                                        // the employee line of the same row that carries the same
                                        // employee, year and wage type.
                                        lostrcBuchungsbelegDetailAG.AMABBDTyp = (int)AMAMOLOBuchungsbelegDetail.AMAMOEnumBuchungsbelegDetailTyp.LohnabrechnungArbeitgeber;

                                        #endregion

                                        #region Buchungssatz AMAAPPeriodeID

                                        lostrcBuchungsbelegDetailAG.AMAAPPeriodeID
                                            = lohndatenLA.AMAAPPeriodeID;

                                        #endregion

                                        #region Buchungssatz AMALKLaufNr

                                        lostrcBuchungsbelegDetailAG.AMALKLaufNr
                                            = lohndatenLA.AMALKLaufNr;

                                        #endregion

                                        #region Buchungssatz Historie

                                        // A separate history object for this line; its values are
                                        // copied into the four audit fields and the local is then
                                        // cleared.
                                        lodrcHistorieAG
                                            = ADBHistorie.SetHistorieForInsert();

                                        lostrcBuchungsbelegDetailAG.AHIErsteller
                                            = lodrcHistorieAG.AHIErsteller;

                                        lostrcBuchungsbelegDetailAG.AHIErstellDatum
                                            = lodrcHistorieAG.AHIErstellDatum;

                                        lostrcBuchungsbelegDetailAG.AHIAenderer
                                            = lodrcHistorieAG.AHIAenderer;

                                        lostrcBuchungsbelegDetailAG.AHIAenderungsDatum
                                            = lodrcHistorieAG.AHIAenderungsDatum;

                                        lodrcHistorieAG
                                            = null;

                                        #endregion

                                        #region Buchungsbeleg Detail in Buchungslisten hinzufügen

                                        #region Arbeitgeber Aufwand

                                        // Like the employee line, the employer line is kept only
                                        // for a non-zero amount, so a row can contribute no line,
                                        // one line or both.
                                        if (lohndatenLA.AMALLBetragAG is not null && lohndatenLA.AMALLBetragAG != 0) {
                                            llstBuchungsbelegDetail.Add(lostrcBuchungsbelegDetailAG);
                                        }

                                        #endregion

                                        #endregion
                                    } // if (pBuchungsbeleg.AMABBBeitragsSteuerung == 20)
                                    #endregion

                                    #endregion
                                } // if (!lboFibuKeineAuswirkung)
                            } // foreach (AMAMOLOLohndatenLA lohndatenLA in lohnartens)
                        } // if (lohnartens is not null)
                    } // foreach (AMAMOLOLohndatenMitarbeiter mitarbeiter in mitarbeiters)

                    // When no line survived, nothing is inserted and the header stays unchanged;
                    // only SaveChanges runs in that case.
                    if(llstBuchungsbelegDetail != null && llstBuchungsbelegDetail.Count > 0) {
                        // All collected lines go in one bulk insert; this call receives no context
                        // argument, unlike the header update below.
                        AMADBLOBuchungsbelegDetail.DoBulkCopy(false, llstBuchungsbelegDetail);

                        #region AMABBBelegID

                        // After the insert, the header is linked to the receipt and marked as
                        // posted, then updated through the context.
                        pLohndatenKopf.AMABBBelegID = pBuchungsbeleg.AMABBBelegID;

                        #endregion

                        #region AMAVerarbeitungsStatus

                        pLohndatenKopf.AMALKVerarbeitungsStatus = (int)AMAMOLOLohndatenKopf.AMAMOEnumVerarbeitungsStatus.Verbucht;

                        #endregion

                        AMADBLOLohndatenKopf.Update(pContextMandantLohn, pLohndatenKopf, false);
                    }
                    // Runs whenever the inputs were present, even when no lines were created, and
                    // persists the header update made through the context.
                    pContextMandantLohn.SaveChanges();
                }
            }
        } // try
        catch (Exception ex) {
            // Failures are logged with the innermost exception and passed on to the caller; a run
            // can still end partly written, depending on where the error happened.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            // A bare throw passes the original exception on with its stack trace intact.
            throw;
        }
    } // public static void BuchungsbelegLohndatenDetailErstellen(
} // public static class AOLOTools 
