/*
 * Turns a selection of payouts into detail rows of one accounting voucher and marks the payouts as
 * booked. Each row sits between the voucher's transit account (Durchlaufkonto) and a bank ledger
 * account. Each selected entry is handled by its Typ: 10 is a whole payment order with all its
 * employee payouts and advances, 20 is single payouts or advances from payroll, and 30 is
 * extraordinary repayments of advances; other Typ values produce nothing. All rows share one
 * running detail ID, one voucher date and one list of ledger accounts valid on that date. Rows
 * collect in a list that is bulk-copied once at the end, followed by SaveChanges on the context,
 * and any exception is logged and rethrown.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Diese Klasse enthaelt alle kleinen Hilfsfunktionen fuer die Lohn
    /// </summary>
    public static partial class AOLOTools
    {

        #region BuchungsbelegAuszahlungDetail

        /// <summary>
        /// Buchungsbeleg Auszahlungen im DetailTable erstellen
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pBuchungsbeleg"></param>
        /// <param name="pListSelektierteAuszahlungen"></param>
        public static void BuchungsbelegAuszahlungDetailErstellen(AOMandantLohnContextCore pContextMandantLohn, Model.AMAMOLOBuchungsbeleg pBuchungsbeleg, List<AALStrukBuchenAuszahlung> pListSelektierteAuszahlungen)
        {
            // Used only to flip the sign of negative amounts. A payout of -150.00 is stored as
            // 150.00, and the direction is carried by swapping the accounts instead, since rows
            // hold no negative amounts.
            int iMultiplikationsFaktor = -1;
            // Set when either the voucher or the selection is null. The method then ends without
            // reading, writing or saving anything and without raising an error.
            bool bReturn = false;
            // Collects every row with a non-zero amount across all selected entries. Nothing is
            // inserted while the loop runs; all kept rows go into one bulk copy after it.
            List<Model.AMAMOBuchungsbelegDetailDB> xListBuchungsbelegDetail = new List<Model.AMAMOBuchungsbelegDetailDB>();
            try
            {
                if (pBuchungsbeleg is null || pListSelektierteAuszahlungen is null)
                {
                    bReturn = true;
                }
                // The highest stored detail ID of this voucher is read once and then incremented
                // before each row is built. For example, a stored maximum of 12 and three new rows
                // give IDs 13, 14 and 15. The counter also advances for rows later dropped for a
                // zero or null amount, so the kept rows can skip IDs.
                if (!bReturn)
                {
                    // Select Hoechst BelegDetailID
                    int iIndexDetail = AMADBLOBuchungsbelegDetail.SelectHoechsteID(pContextMandantLohn, pBuchungsbeleg);

                    // Fibu-Kontenliste (fuer die pruefung ob das FibuKonto in der Liste vorhanden ist)
                    // erstmal nur Mandant bezogen
                    System.DateTime dBelegDatum = pBuchungsbeleg.AMABBBelegdatum.GetValueOrDefault();
                    // The voucher date falls back to DateTime.MinValue when it is not set, and
                    // that date decides which ledger accounts count as valid. The account list is
                    // read once here for the tenant's ledger link and handed to every later
                    // GetOneFibuKonten call, so all rows of this voucher are checked against the
                    // same list.
                    List<AALStrukFibuKonto> listFibuKonten =
                        AOUTools.GetListFibuKonten(pContextMandantLohn, AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung, dBelegDatum);

                    // alle selektierten Auszahlungen durchlaufen
                    foreach (AALStrukBuchenAuszahlung iAuszahlung in pListSelektierteAuszahlungen)
                    {
                        // 10 Zahlungsauftrag
                        if (iAuszahlung.Typ == 10)
                        {
                            // Typ 10: the bank account of the payment order is read first. An
                            // order without AMAFIKID asks for ID 0 through GetValueOrDefault
                            // rather than skipping the lookup.
                            Model.AMAMOLOFinanzInstitutKonto xFinInstitutKonto = AMADBLOFinanzInstitutKonto.SelectOne(pContextMandantLohn,
                                new Model.AMAMOLOFinanzInstitutKonto { AMAFIKID = iAuszahlung.Zahlungsauftrag.AMAFIKID.GetValueOrDefault() }
                                );
                            // mit Details auslesen
                            Model.AMAMOLOZahlungsAuftrag xZahlungsAuftrag =
                                AMADBLOZahlungsAuftrag.SelectOneInklusivAuszahlungsDetails(pContextMandantLohn, iAuszahlung.Zahlungsauftrag);
                            // Rows are created and the order is marked as booked only when both
                            // the order with its details and its bank account are found. If either
                            // is missing, the entry is passed over without error and its status
                            // stays as it was. Inside this block xFinInstitutKonto is therefore
                            // never null.
                            if (xZahlungsAuftrag != null && xFinInstitutKonto != null)
                            {

                                // Detail MitarbeiterAuszahlungen
                                if (xZahlungsAuftrag.ListLohndatenMitarbeiterAuszahlung != null)
                                {
                                    // One row per employee payout of the order. A null payout list
                                    // skips only this part; the advances and the status update
                                    // below still run.
                                    foreach (Model.AMAMOLOLohndatenMitarbeiterAuszahlung iMitarAusz in xZahlungsAuftrag.ListLohndatenMitarbeiterAuszahlung)
                                    {
                                        // Every row is filled completely before the amount check
                                        // at its end, so a row with a zero or null amount still
                                        // uses up a detail ID.
                                        Model.AMAMOBuchungsbelegDetailDB xBuchungsbelegDetail = new Model.AMAMOBuchungsbelegDetailDB();
                                        // Pre-increment keeps IDs unique within the voucher across
                                        // all three Typ branches, since they share this one
                                        // counter.
                                        iIndexDetail++;
                                        // Each row points to the voucher being filled; the same
                                        // BelegID is later written to the sources to tie them to
                                        // it.
                                        xBuchungsbelegDetail.AMABBBelegID = pBuchungsbeleg.AMABBBelegID;
                                        xBuchungsbelegDetail.AMABBDID = iIndexDetail;
                                        xBuchungsbelegDetail.AMAKJJahr = iMitarAusz.AMAKJJahr;
                                        // No wage type is set on any row made in this method;
                                        // payouts and advances are booked as amounts only.
                                        xBuchungsbelegDetail.AMALALohnartNr = null;
                                        xBuchungsbelegDetail.AMAMIMitarbeiterID = iMitarAusz.AMAMIMitarbeiterID;
                                        // Positive and negative amounts differ only in which side
                                        // gets which account. A null amount fails both >= 0 and <
                                        // 0, so it lands in the else branch and gets a null
                                        // Betrag, and the row is then dropped by the filter at the
                                        // end.
                                        if (iMitarAusz.AMALMAAuszahlungsBetrag >= 0)
                                        {
                                            // Non-negative payout: the transit account is debited
                                            // (Soll) and the bank's ledger account is credited
                                            // (Haben).
                                            xBuchungsbelegDetail.AMALAFibuKontoSoll = pBuchungsbeleg.AMABBFibuDurchlaufkonto;

                                            // The bank's ledger account is used only if it is
                                            // filled and the lookup finds it among the accounts
                                            // valid on the voucher date. Otherwise that side gets
                                            // the literal text Unbekannt, stored as the account
                                            // number. In Typ 10 the null test here always passes
                                            // because of the guard above.
                                            if (xFinInstitutKonto != null && !string.IsNullOrEmpty(xFinInstitutKonto.AMAFIKFibuKonto))
                                            {
                                                // FibuKonten, gueltig fuer das Datum
                                                AALStrukFibuKonto fibuKonto = new AALStrukFibuKonto { KontoNr = xFinInstitutKonto.AMAFIKFibuKonto };
                                                // GetOneFibuKonten receives the ledger link, the
                                                // voucher date, the account number and the list read
                                                // before the loop; only a null result counts as not
                                                // found.
                                                if (AOUTools.GetOneFibuKonten(pContextMandantLohn,
                                                        AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung,
                                                        dBelegDatum, fibuKonto, listFibuKonten) != null)
                                                {
                                                    xBuchungsbelegDetail.AMALAFibuKontoHaben = xFinInstitutKonto.AMAFIKFibuKonto;
                                                }
                                                else
                                                {
                                                    xBuchungsbelegDetail.AMALAFibuKontoHaben = "Unbekannt";
                                                }
                                            }
                                            else
                                            {
                                                // A bank account with an empty ledger account number
                                                // gives Unbekannt without any lookup.
                                                xBuchungsbelegDetail.AMALAFibuKontoHaben = "Unbekannt";
                                            }
                                            // Steuerung records on which side the transit account
                                            // stands. In every branch of this method, 10 goes with
                                            // the transit account in Soll and 20 with it in Haben.
                                            xBuchungsbelegDetail.AMABBDDurchlaufKontoSteuerung = 10;
                                        }
                                        else
                                        {
                                            // Negative payout: the sides are mirrored. The bank's
                                            // ledger account, or Unbekannt, goes to Soll and the
                                            // transit account to Haben, with the same validity
                                            // check as above.
                                            if (xFinInstitutKonto != null && !string.IsNullOrEmpty(xFinInstitutKonto.AMAFIKFibuKonto))
                                            {
                                                // FibuKonten, gueltig fuer das Datum
                                                AALStrukFibuKonto fibuKonto = new AALStrukFibuKonto { KontoNr = xFinInstitutKonto.AMAFIKFibuKonto };
                                                if (AOUTools.GetOneFibuKonten(pContextMandantLohn,
                                                        AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung,
                                                        dBelegDatum, fibuKonto, listFibuKonten) != null)
                                                {
                                                    xBuchungsbelegDetail.AMALAFibuKontoSoll = xFinInstitutKonto.AMAFIKFibuKonto;
                                                }
                                                else
                                                {
                                                    xBuchungsbelegDetail.AMALAFibuKontoSoll = "Unbekannt";
                                                }
                                            }
                                            else
                                            {
                                                xBuchungsbelegDetail.AMALAFibuKontoSoll = "Unbekannt";
                                            }
                                            xBuchungsbelegDetail.AMALAFibuKontoHaben = pBuchungsbeleg.AMABBFibuDurchlaufkonto;
                                            // 20 because the transit account is in Haben in this
                                            // branch.
                                            xBuchungsbelegDetail.AMABBDDurchlaufKontoSteuerung = 20;
                                        }
                                        // soll/haben kann keinen Negativen Betrag haben
                                        if (iMitarAusz.AMALMAAuszahlungsBetrag < 0)
                                        {
                                            // Example: AuszahlungsBetrag -150.00 and BetragFW
                                            // -140.00 give Betrag 150.00 and BetragFW 140.00, with
                                            // Soll = bank account and Haben = transit account. A
                                            // null BetragFW stays null after the multiplication.
                                            xBuchungsbelegDetail.AMABBDBetrag = iMitarAusz.AMALMAAuszahlungsBetrag * iMultiplikationsFaktor;
                                            xBuchungsbelegDetail.AMABBDBetragFW = iMitarAusz.AMALMAAuszahlungsBetragFW * iMultiplikationsFaktor;
                                        }
                                        else
                                        {
                                            // Non-negative amounts, including zero, are copied
                                            // unchanged; zero rows are built but not kept.
                                            xBuchungsbelegDetail.AMABBDBetrag = iMitarAusz.AMALMAAuszahlungsBetrag;
                                            xBuchungsbelegDetail.AMABBDBetragFW = iMitarAusz.AMALMAAuszahlungsBetragFW;
                                        }
                                        // Exchange rate and currency code are copied as they are.
                                        // Only the two amounts change sign, so a rate is never
                                        // negated.
                                        xBuchungsbelegDetail.AMABBDKurs = iMitarAusz.AMALMAKurs;
                                        xBuchungsbelegDetail.AMABBDKWrgISOCode = iMitarAusz.AMALMAWrgISOCode;
                                        // In Typ 10 the bank account is always present here, so
                                        // the text is always the resource text, a comma and the
                                        // account's name.
                                        if (xFinInstitutKonto == null)
                                        {
                                            xBuchungsbelegDetail.AMABBDBuchungstext = AOResource.TXT_Auszahlung;
                                        }
                                        else
                                        {
                                            xBuchungsbelegDetail.AMABBDBuchungstext = AOResource.TXT_Auszahlung + ", " + xFinInstitutKonto.AMAFIKKontoBezeichnung;
                                        }
                                        // The row date is the payout date of the employee payout,
                                        // not the voucher date; the voucher date only selects the
                                        // valid ledger accounts.
                                        xBuchungsbelegDetail.AMABBDBelegdatum = iMitarAusz.AMALMAAuszahlungsDatum;
                                        // Row type LohnabrechnungAuszahlung sets payout rows apart
                                        // from advance rows, which get VorschussAuszahlung.
                                        xBuchungsbelegDetail.AMABBDTyp = (int)Model.AMAMOLOBuchungsbelegDetail.AMAMOEnumBuchungsbelegDetailTyp.LohnabrechnungAuszahlung;
                                        // Period and run number are taken from the payout, linking
                                        // the row to its payroll run.
                                        xBuchungsbelegDetail.AMAAPPeriodeID = iMitarAusz.AMAAPPeriodeID;
                                        xBuchungsbelegDetail.AMALKLaufNr = iMitarAusz.AMALKLaufNr;
                                        // Historie
                                        ADBHistorie xHistorie = ADBHistorie.SetHistorieForInsert();
                                        // A fresh history object per row fills creator, creation
                                        // date, changer and change date with the values
                                        // SetHistorieForInsert gives.
                                        xBuchungsbelegDetail.AHIErsteller = xHistorie.AHIErsteller;
                                        xBuchungsbelegDetail.AHIErstellDatum = xHistorie.AHIErstellDatum;
                                        xBuchungsbelegDetail.AHIAenderer = xHistorie.AHIAenderer;
                                        xBuchungsbelegDetail.AHIAenderungsDatum = xHistorie.AHIAenderungsDatum;
                                        xHistorie = null;
                                        // nur mit Betrag ungleich 0 in Liste uebernehmen
                                        if (iMitarAusz.AMALMAAuszahlungsBetrag != null && iMitarAusz.AMALMAAuszahlungsBetrag != 0)
                                        {
                                            // Only rows with a non-zero, non-null amount are kept.
                                            // In Typ 10 the payouts are marked through one call
                                            // per order further down, not per kept row.
                                            xListBuchungsbelegDetail.Add(xBuchungsbelegDetail);
                                        }
                                    }
                                }

                                // Detail Mitarbeiter-Vorschuss
                                if (xZahlungsAuftrag.ListMitarbeiterVorschuss != null)
                                {
                                    // Advances of the same order follow the rules of the payouts
                                    // above, with their own amount fields. They have no year,
                                    // period or run number, a row type for advance payouts, and a
                                    // text without the bank name.
                                    foreach (Model.AMAMOLOMitarbeiterVorschuss iMitarVorschuss in xZahlungsAuftrag.ListMitarbeiterVorschuss)
                                    {
                                        Model.AMAMOBuchungsbelegDetailDB xBuchungsbelegDetail = new Model.AMAMOBuchungsbelegDetailDB();
                                        iIndexDetail++;
                                        xBuchungsbelegDetail.AMABBBelegID = pBuchungsbeleg.AMABBBelegID;
                                        xBuchungsbelegDetail.AMABBDID = iIndexDetail;
                                        // Year is left empty for advances in Typ 10, while Typ 30
                                        // takes it from the advance.
                                        xBuchungsbelegDetail.AMAKJJahr = null;
                                        xBuchungsbelegDetail.AMALALohnartNr = null;
                                        xBuchungsbelegDetail.AMAMIMitarbeiterID = iMitarVorschuss.AMAMIMitarbeiterID;
                                        // Same sign split as for payouts. A null AMAMVBetrag falls
                                        // into the else branch and the row is dropped at the end.
                                        if (iMitarVorschuss.AMAMVBetrag >= 0)
                                        {
                                            xBuchungsbelegDetail.AMALAFibuKontoSoll = pBuchungsbeleg.AMABBFibuDurchlaufkonto;

                                            if (xFinInstitutKonto != null && !string.IsNullOrEmpty(xFinInstitutKonto.AMAFIKFibuKonto))
                                            {
                                                // FibuKonten, gueltig fuer das Datum
                                                AALStrukFibuKonto fibuKonto = new AALStrukFibuKonto { KontoNr = xFinInstitutKonto.AMAFIKFibuKonto };
                                                if (AOUTools.GetOneFibuKonten(pContextMandantLohn,
                                                        AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung,
                                                        dBelegDatum, fibuKonto, listFibuKonten) != null)
                                                {
                                                    xBuchungsbelegDetail.AMALAFibuKontoHaben = xFinInstitutKonto.AMAFIKFibuKonto;
                                                }
                                                else
                                                {
                                                    xBuchungsbelegDetail.AMALAFibuKontoHaben = "Unbekannt";
                                                }
                                            }
                                            else
                                            {
                                                xBuchungsbelegDetail.AMALAFibuKontoHaben = "Unbekannt";
                                            }
                                            xBuchungsbelegDetail.AMABBDDurchlaufKontoSteuerung = 10;
                                        }
                                        else
                                        {
                                            if (xFinInstitutKonto != null && !string.IsNullOrEmpty(xFinInstitutKonto.AMAFIKFibuKonto))
                                            {
                                                // FibuKonten, gueltig fuer das Datum
                                                AALStrukFibuKonto fibuKonto = new AALStrukFibuKonto { KontoNr = xFinInstitutKonto.AMAFIKFibuKonto };
                                                if (AOUTools.GetOneFibuKonten(pContextMandantLohn,
                                                        AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung,
                                                        dBelegDatum, fibuKonto, listFibuKonten) != null)
                                                {
                                                    xBuchungsbelegDetail.AMALAFibuKontoSoll = xFinInstitutKonto.AMAFIKFibuKonto;
                                                }
                                                else
                                                {
                                                    xBuchungsbelegDetail.AMALAFibuKontoSoll = "Unbekannt"; ;
                                                }
                                            }
                                            else
                                            {
                                                xBuchungsbelegDetail.AMALAFibuKontoSoll = "Unbekannt";
                                            }
                                            xBuchungsbelegDetail.AMALAFibuKontoHaben = pBuchungsbeleg.AMABBFibuDurchlaufkonto;
                                            xBuchungsbelegDetail.AMABBDDurchlaufKontoSteuerung = 20;
                                        }
                                        // soll/haben kann keinen Negativen Betrag haben
                                        if (iMitarVorschuss.AMAMVBetrag < 0)
                                        {
                                            // Example: an advance of -500.00 is stored as 500.00
                                            // with Soll = bank account and Haben = transit
                                            // account.
                                            xBuchungsbelegDetail.AMABBDBetrag = iMitarVorschuss.AMAMVBetrag * iMultiplikationsFaktor;
                                            xBuchungsbelegDetail.AMABBDBetragFW = iMitarVorschuss.AMAMVBetragFW * iMultiplikationsFaktor;
                                        }
                                        else
                                        {
                                            xBuchungsbelegDetail.AMABBDBetrag = iMitarVorschuss.AMAMVBetrag;
                                            xBuchungsbelegDetail.AMABBDBetragFW = iMitarVorschuss.AMAMVBetragFW;
                                        }
                                        xBuchungsbelegDetail.AMABBDKurs = iMitarVorschuss.AMAMVKurs;
                                        xBuchungsbelegDetail.AMABBDKWrgISOCode = iMitarVorschuss.AMAMVKWrgISOCode;
                                        // Unlike the payout rows above, the text carries no bank
                                        // name even though the bank account is known here.
                                        xBuchungsbelegDetail.AMABBDBuchungstext = AOResource.TXT_Auszahlung;
                                        // The payout or repayment date of the advance becomes the
                                        // row date.
                                        xBuchungsbelegDetail.AMABBDBelegdatum = iMitarVorschuss.AMAMVAusRueckZahlungdatum;
                                        xBuchungsbelegDetail.AMABBDTyp = (int)Model.AMAMOLOBuchungsbelegDetail.AMAMOEnumBuchungsbelegDetailTyp.VorschussAuszahlung;
                                        // Period and run number stay empty for advances booked
                                        // through a payment order.
                                        xBuchungsbelegDetail.AMAAPPeriodeID = null;
                                        xBuchungsbelegDetail.AMALKLaufNr = null;
                                        // Historie
                                        ADBHistorie xHistorie = ADBHistorie.SetHistorieForInsert();
                                        xBuchungsbelegDetail.AHIErsteller = xHistorie.AHIErsteller;
                                        xBuchungsbelegDetail.AHIErstellDatum = xHistorie.AHIErstellDatum;
                                        xBuchungsbelegDetail.AHIAenderer = xHistorie.AHIAenderer;
                                        xBuchungsbelegDetail.AHIAenderungsDatum = xHistorie.AHIAenderungsDatum;
                                        xHistorie = null;
                                        // nur mit Betrag ungleich 0 in Liste uebernehmen
                                        if (iMitarVorschuss.AMAMVBetrag != null && iMitarVorschuss.AMAMVBetrag != 0)
                                        {
                                            // Kept only with a non-zero amount. The advance record
                                            // itself is not changed here but by the per-order call
                                            // below.
                                            xListBuchungsbelegDetail.Add(xBuchungsbelegDetail);
                                        }
                                    }
                                }

                                // Zahlungsauftrag auch als verbucht kennzeichnen
                                xZahlungsAuftrag.AMABBBelegID = pBuchungsbeleg.AMABBBelegID;
                                // The order is marked as booked even when none of its rows passed
                                // the amount filter, for example when every payout and advance in
                                // it is zero. It then carries this voucher's BelegID with no row
                                // for it in the voucher.
                                xZahlungsAuftrag.AMAZAStatus = (int)Model.AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus.Verbucht;
                                // The booking time is the local system time at this moment, not
                                // the voucher date.
                                xZahlungsAuftrag.AMAZAVerbuchungsDatum = System.DateTime.Now;
                                // This call receives false as its third argument, as does every
                                // Update in this method. SaveChanges is called once after all
                                // entries are processed.
                                AMADBLOZahlungsAuftrag.Update(pContextMandantLohn, xZahlungsAuftrag, false);
                                // The payouts of the order get status Verbucht and this voucher's
                                // BelegID through one call per order, not one per row.
                                AMADBLOLohndatenMitarbeiterAuszahlung.UpdateStatusUndBelegIDEinesZahlungsauftrag(pContextMandantLohn, xZahlungsAuftrag,
                                    pBuchungsbeleg.AMABBBelegID,
                                    Model.AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Verbucht);
                                // Advances of the order are marked the same way, using the
                                // Verbucht value of the payout status enum.
                                AMADBLOMitarbeiterVorschuss.UpdateStatusUndBelegIDEinesZahlungsauftrag(pContextMandantLohn, xZahlungsAuftrag,
                                    pBuchungsbeleg.AMABBBelegID,
                                    Model.AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Verbucht);
                            }
                        }

                        // 20 - Auszahlungen aus Lohn
                        if (iAuszahlung.Typ == 20 && iAuszahlung.ListAuszahlungsDetail != null)
                        {
                            // Typ 20: each selected detail names either an employee payout
                            // (Herkunft 1) or an advance (Herkunft 2). An entry without a detail
                            // list produces nothing. Each source is read again from the database
                            // before it is booked.
                            foreach (AALStrukBuchenAuszahlungDetail iAuszahlungsDetail in iAuszahlung.ListAuszahlungsDetail)
                            {
                                // Herkunft 1: the payout in the detail serves only as a key. The
                                // stored record is read, and a record that is not found is skipped
                                // without error.
                                if (iAuszahlungsDetail.Herkunft == 1 && iAuszahlungsDetail.LohndatenMitarbeiterAuszahlung != null)
                                {
                                    // MitarbeiterAusbezahlung mit den AuszahlungsParameter
                                    Model.AMAMOLOLohndatenMitarbeiterAuszahlung xMitarAusz = AMADBLOLohndatenMitarbeiterAuszahlung.SelectOne(pContextMandantLohn,
                                        iAuszahlungsDetail.LohndatenMitarbeiterAuszahlung);
                                    // wenn gefunden die Detailbuchung erstellen
                                    if (xMitarAusz != null)
                                    {
                                        // The row is built like the Typ 10 payout rows, but the
                                        // bank account is found through the employee's payout
                                        // method instead of a payment order.
                                        Model.AMAMOBuchungsbelegDetailDB xBuchungsbelegDetail = new Model.AMAMOBuchungsbelegDetailDB();
                                        iIndexDetail++;
                                        xBuchungsbelegDetail.AMABBBelegID = pBuchungsbeleg.AMABBBelegID;
                                        xBuchungsbelegDetail.AMABBDID = iIndexDetail;
                                        xBuchungsbelegDetail.AMAKJJahr = xMitarAusz.AMAKJJahr;
                                        xBuchungsbelegDetail.AMALALohnartNr = null;
                                        xBuchungsbelegDetail.AMAMIMitarbeiterID = xMitarAusz.AMAMIMitarbeiterID;
                                        // Bankenkonto oder Mitarbeiter-Konto suchen
                                        // wenn Bank - Banken-FibuKonto, wenn Mitarbeiter-Mitarbeiter-FibuKonto
                                        Model.AMAMOLOFinanzInstitutKonto xFinInstitutKonto = null;
                                        // Only a payout method through a bank (not cash) leads
                                        // to a bank account; cash keeps
                                        // xFinInstitutKonto null, which gives "Unbekannt" as the
                                        // bank side and a text without bank name.
                                        if (xMitarAusz.AMAMAAuszahlungsID != null)
                                        {
                                            // The employee's payout method is read by employee and
                                            // payout ID; the cast is covered by the null test just
                                            // above.
                                            Model.AMAMOLOMitarbeiterAuszahlung xMitarbeiterAuszahlung = AMADBLOMitarbeiterAuszahlung.SelectOne(pContextMandantLohn,
                                                new Model.AMAMOLOMitarbeiterAuszahlung
                                                {
                                                    AMAMIMitarbeiterID = xMitarAusz.AMAMIMitarbeiterID,
                                                    AMAMAAuszahlungsID = (int)xMitarAusz.AMAMAAuszahlungsID
                                                });
                                            // A payout method that is not found is treated like
                                            // cash and leaves the bank account null.
                                            if (xMitarbeiterAuszahlung != null && xMitarbeiterAuszahlung.AMAMAAuszahlungsTyp != (int)Model.AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.Bar)
                                            {
                                                // A payout method without AMAFIKID asks for ID 0
                                                // through GetValueOrDefault.
                                                xFinInstitutKonto = AMADBLOFinanzInstitutKonto.SelectOne(pContextMandantLohn,
                                                    new Model.AMAMOLOFinanzInstitutKonto { AMAFIKID = xMitarbeiterAuszahlung.AMAFIKID.GetValueOrDefault() });
                                            }
                                        }
                                        // Sign split as in Typ 10. Here the null test on
                                        // xFinInstitutKonto matters, since cash payouts have no
                                        // bank account.
                                        if (xMitarAusz.AMALMAAuszahlungsBetrag >= 0)
                                        {
                                            xBuchungsbelegDetail.AMALAFibuKontoSoll = pBuchungsbeleg.AMABBFibuDurchlaufkonto;

                                            if (xFinInstitutKonto != null && !string.IsNullOrEmpty(xFinInstitutKonto.AMAFIKFibuKonto))
                                            {
                                                // FibuKonten, gueltig fuer das Datum
                                                AALStrukFibuKonto fibuKonto = new AALStrukFibuKonto { KontoNr = xFinInstitutKonto.AMAFIKFibuKonto };
                                                if (AOUTools.GetOneFibuKonten(pContextMandantLohn,
                                                        AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung,
                                                        dBelegDatum, fibuKonto, listFibuKonten) != null)
                                                {
                                                    xBuchungsbelegDetail.AMALAFibuKontoHaben = xFinInstitutKonto.AMAFIKFibuKonto;
                                                }
                                                else
                                                {
                                                    xBuchungsbelegDetail.AMALAFibuKontoHaben = "Unbekannt";
                                                }
                                            }
                                            else
                                            {
                                                xBuchungsbelegDetail.AMALAFibuKontoHaben = "Unbekannt";
                                            }
                                            xBuchungsbelegDetail.AMABBDDurchlaufKontoSteuerung = 10;
                                        }
                                        else
                                        {
                                            if (xFinInstitutKonto != null && !string.IsNullOrEmpty(xFinInstitutKonto.AMAFIKFibuKonto))
                                            {
                                                // FibuKonten, gueltig fuer das Datum
                                                AALStrukFibuKonto fibuKonto = new AALStrukFibuKonto { KontoNr = xFinInstitutKonto.AMAFIKFibuKonto };
                                                if (AOUTools.GetOneFibuKonten(pContextMandantLohn,
                                                        AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung,
                                                        dBelegDatum, fibuKonto, listFibuKonten) != null)
                                                {
                                                    xBuchungsbelegDetail.AMALAFibuKontoSoll = xFinInstitutKonto.AMAFIKFibuKonto;
                                                }
                                                else
                                                {
                                                    xBuchungsbelegDetail.AMALAFibuKontoSoll = "Unbekannt";
                                                }
                                            }
                                            else
                                            {
                                                xBuchungsbelegDetail.AMALAFibuKontoSoll = "Unbekannt"; ;
                                            }
                                            xBuchungsbelegDetail.AMALAFibuKontoHaben = pBuchungsbeleg.AMABBFibuDurchlaufkonto;
                                            xBuchungsbelegDetail.AMABBDDurchlaufKontoSteuerung = 20;
                                        }

                                        // soll/haben kann keinen Negativen Betrag haben
                                        if (xMitarAusz.AMALMAAuszahlungsBetrag < 0)
                                        {
                                            // Example: -80.00 is stored as 80.00 with the bank
                                            // account, or Unbekannt, in Soll.
                                            xBuchungsbelegDetail.AMABBDBetrag = xMitarAusz.AMALMAAuszahlungsBetrag * iMultiplikationsFaktor;
                                            xBuchungsbelegDetail.AMABBDBetragFW = xMitarAusz.AMALMAAuszahlungsBetragFW * iMultiplikationsFaktor;
                                        }
                                        else
                                        {
                                            xBuchungsbelegDetail.AMABBDBetrag = xMitarAusz.AMALMAAuszahlungsBetrag;
                                            xBuchungsbelegDetail.AMABBDBetragFW = xMitarAusz.AMALMAAuszahlungsBetragFW;
                                        }
                                        xBuchungsbelegDetail.AMABBDKurs = xMitarAusz.AMALMAKurs;
                                        xBuchungsbelegDetail.AMABBDKWrgISOCode = xMitarAusz.AMALMAWrgISOCode;
                                        // Without a bank account the text is the resource text
                                        // alone.
                                        if (xFinInstitutKonto == null)
                                        {
                                            xBuchungsbelegDetail.AMABBDBuchungstext = AOResource.TXT_Auszahlung;
                                        }
                                        else
                                        {
                                            xBuchungsbelegDetail.AMABBDBuchungstext = AOResource.TXT_Auszahlung + ", " + xFinInstitutKonto.AMAFIKKontoBezeichnung;
                                        }
                                        xBuchungsbelegDetail.AMABBDBelegdatum = xMitarAusz.AMALMAAuszahlungsDatum;
                                        xBuchungsbelegDetail.AMABBDTyp = (int)Model.AMAMOLOBuchungsbelegDetail.AMAMOEnumBuchungsbelegDetailTyp.LohnabrechnungAuszahlung;
                                        // Period and run number come from the re-read payout
                                        // record.
                                        xBuchungsbelegDetail.AMAAPPeriodeID = xMitarAusz.AMAAPPeriodeID;
                                        xBuchungsbelegDetail.AMALKLaufNr = xMitarAusz.AMALKLaufNr;
                                        // Historie
                                        ADBHistorie xHistorie = ADBHistorie.SetHistorieForInsert();
                                        xBuchungsbelegDetail.AHIErsteller = xHistorie.AHIErsteller;
                                        xBuchungsbelegDetail.AHIErstellDatum = xHistorie.AHIErstellDatum;
                                        xBuchungsbelegDetail.AHIAenderer = xHistorie.AHIAenderer;
                                        xBuchungsbelegDetail.AHIAenderungsDatum = xHistorie.AHIAenderungsDatum;
                                        xHistorie = null;
                                        // nur mit Betrag ungleich 0 in Liste uebernehmen
                                        if (xMitarAusz.AMALMAAuszahlungsBetrag != null && xMitarAusz.AMALMAAuszahlungsBetrag != 0)
                                        {
                                            // Unlike Typ 10, the payout is marked as booked only
                                            // when its row is kept. A payout with a zero or null
                                            // amount keeps its old status and BelegID.
                                            xListBuchungsbelegDetail.Add(xBuchungsbelegDetail);
                                            // Auszahlung als Verbucht kennzeichnen
                                            xMitarAusz.AMALMAStatus = (int)Model.AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Verbucht;
                                            xMitarAusz.AMABBBelegID = pBuchungsbeleg.AMABBBelegID;
                                            // The changed payout is passed to Update on the same
                                            // context; the final SaveChanges follows after all
                                            // entries.
                                            AMADBLOLohndatenMitarbeiterAuszahlung.Update(pContextMandantLohn, xMitarAusz, false);
                                        }
                                    }
                                }

                                // Herkunft 2: the advance is re-read from the database. A detail
                                // with another Herkunft, or with no advance set, matches neither
                                // test and is ignored.
                                if (iAuszahlungsDetail.Herkunft == 2 && iAuszahlungsDetail.MitarbeiterVorschuss != null)
                                {
                                    Model.AMAMOLOMitarbeiterVorschuss xMitarVorschuss = AMADBLOMitarbeiterVorschuss.SelectOne(pContextMandantLohn, iAuszahlungsDetail.MitarbeiterVorschuss);
                                    // wenn gefunden die Detailbuchung erstellen
                                    if (xMitarVorschuss != null)
                                    {
                                        Model.AMAMOBuchungsbelegDetailDB xBuchungsbelegDetail = new Model.AMAMOBuchungsbelegDetailDB();
                                        iIndexDetail++;
                                        xBuchungsbelegDetail.AMABBBelegID = pBuchungsbeleg.AMABBBelegID;
                                        xBuchungsbelegDetail.AMABBDID = iIndexDetail;
                                        // Year, period and run number stay empty for advances in
                                        // Typ 20, as in Typ 10.
                                        xBuchungsbelegDetail.AMAKJJahr = null;
                                        xBuchungsbelegDetail.AMALALohnartNr = null;
                                        xBuchungsbelegDetail.AMAMIMitarbeiterID = xMitarVorschuss.AMAMIMitarbeiterID;
                                        // Bankenkonto oder Mitarbeiter-Konto suchen
                                        // wenn Bank - Banken-FibuKonto, wenn Mitarbeiter-Mitarbeiter-FibuKonto
                                        Model.AMAMOLOFinanzInstitutKonto xFinInstitutKonto = null;
                                        // The bank account comes from the advance's own AMAFIKID.
                                        // Without one, the side that needs a bank account gets
                                        // Unbekannt.
                                        if (xMitarVorschuss.AMAFIKID != null)
                                        {
                                            xFinInstitutKonto = AMADBLOFinanzInstitutKonto.SelectOne(pContextMandantLohn,
                                                    new Model.AMAMOLOFinanzInstitutKonto { AMAFIKID = (int)xMitarVorschuss.AMAFIKID });
                                        }
                                        // Same sides as for payouts: a non-negative amount debits
                                        // the transit account and credits the bank account
                                        // (Steuerung 10).
                                        if (xMitarVorschuss.AMAMVBetrag >= 0)
                                        {
                                            xBuchungsbelegDetail.AMALAFibuKontoSoll = pBuchungsbeleg.AMABBFibuDurchlaufkonto;
                                            if (xFinInstitutKonto != null && !string.IsNullOrEmpty(xFinInstitutKonto.AMAFIKFibuKonto))
                                            {
                                                // FibuKonten, gueltig fuer das Datum
                                                AALStrukFibuKonto fibuKonto = new AALStrukFibuKonto { KontoNr = xFinInstitutKonto.AMAFIKFibuKonto };
                                                if (AOUTools.GetOneFibuKonten(pContextMandantLohn,
                                                        AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung,
                                                        dBelegDatum, fibuKonto, listFibuKonten) != null)
                                                {
                                                    xBuchungsbelegDetail.AMALAFibuKontoHaben = xFinInstitutKonto.AMAFIKFibuKonto;
                                                }
                                                else
                                                {
                                                    xBuchungsbelegDetail.AMALAFibuKontoHaben = "Unbekannt";
                                                }
                                            }
                                            else
                                            {
                                                xBuchungsbelegDetail.AMALAFibuKontoHaben = "Unbekannt";
                                            }
                                            xBuchungsbelegDetail.AMABBDDurchlaufKontoSteuerung = 10;
                                        }
                                        else
                                        {
                                            if (xFinInstitutKonto != null && !string.IsNullOrEmpty(xFinInstitutKonto.AMAFIKFibuKonto))
                                            {
                                                // FibuKonten, gueltig fuer das Datum
                                                AALStrukFibuKonto fibuKonto = new AALStrukFibuKonto { KontoNr = xFinInstitutKonto.AMAFIKFibuKonto };
                                                if (AOUTools.GetOneFibuKonten(pContextMandantLohn,
                                                        AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung,
                                                        dBelegDatum, fibuKonto, listFibuKonten) != null)
                                                {
                                                    xBuchungsbelegDetail.AMALAFibuKontoSoll = xFinInstitutKonto.AMAFIKFibuKonto;
                                                }
                                                else
                                                {
                                                    xBuchungsbelegDetail.AMALAFibuKontoSoll = "Unbekannt";
                                                }
                                            }
                                            else
                                            {
                                                xBuchungsbelegDetail.AMALAFibuKontoSoll = "Unbekannt";
                                            }
                                            xBuchungsbelegDetail.AMALAFibuKontoHaben = pBuchungsbeleg.AMABBFibuDurchlaufkonto;
                                            xBuchungsbelegDetail.AMABBDDurchlaufKontoSteuerung = 20;
                                        }
                                        // soll/haben kann keinen Negativen Betrag haben
                                        if (xMitarVorschuss.AMAMVBetrag < 0)
                                        {
                                            // Example: an advance of -300.00 becomes 300.00 with
                                            // Soll = bank account and Haben = transit account.
                                            xBuchungsbelegDetail.AMABBDBetrag = xMitarVorschuss.AMAMVBetrag * iMultiplikationsFaktor;
                                            xBuchungsbelegDetail.AMABBDBetragFW = xMitarVorschuss.AMAMVBetragFW * iMultiplikationsFaktor;
                                        }
                                        else
                                        {
                                            xBuchungsbelegDetail.AMABBDBetrag = xMitarVorschuss.AMAMVBetrag;
                                            xBuchungsbelegDetail.AMABBDBetragFW = xMitarVorschuss.AMAMVBetragFW;
                                        }
                                        xBuchungsbelegDetail.AMABBDKurs = xMitarVorschuss.AMAMVKurs;
                                        xBuchungsbelegDetail.AMABBDKWrgISOCode = xMitarVorschuss.AMAMVKWrgISOCode;
                                        // Unlike the Typ 10 advances, the bank name is added to
                                        // the text when a bank account is found.
                                        if (xFinInstitutKonto == null)
                                        {
                                            xBuchungsbelegDetail.AMABBDBuchungstext = AOResource.TXT_Auszahlung;
                                        }
                                        else
                                        {
                                            xBuchungsbelegDetail.AMABBDBuchungstext = AOResource.TXT_Auszahlung + ", " + xFinInstitutKonto.AMAFIKKontoBezeichnung;
                                        }
                                        xBuchungsbelegDetail.AMABBDBelegdatum = xMitarVorschuss.AMAMVAusRueckZahlungdatum;
                                        // Advance rows from payroll get the same row type as
                                        // advances booked through a payment order.
                                        xBuchungsbelegDetail.AMABBDTyp = (int)Model.AMAMOLOBuchungsbelegDetail.AMAMOEnumBuchungsbelegDetailTyp.VorschussAuszahlung;
                                        xBuchungsbelegDetail.AMAAPPeriodeID = null;
                                        xBuchungsbelegDetail.AMALKLaufNr = null;
                                        // Historie
                                        ADBHistorie xHistorie = ADBHistorie.SetHistorieForInsert();
                                        xBuchungsbelegDetail.AHIErsteller = xHistorie.AHIErsteller;
                                        xBuchungsbelegDetail.AHIErstellDatum = xHistorie.AHIErstellDatum;
                                        xBuchungsbelegDetail.AHIAenderer = xHistorie.AHIAenderer;
                                        xBuchungsbelegDetail.AHIAenderungsDatum = xHistorie.AHIAenderungsDatum;
                                        xHistorie = null;
                                        // nur mit Betrag ungleich 0 in Liste uebernehmen
                                        if (xMitarVorschuss.AMAMVBetrag != null && xMitarVorschuss.AMAMVBetrag != 0)
                                        {
                                            // A kept row marks the advance as booked, using the
                                            // Verbucht value of the payout enum, and ties it to
                                            // this voucher. Zero or null amounts leave the advance
                                            // as it was.
                                            xListBuchungsbelegDetail.Add(xBuchungsbelegDetail);
                                            // Mitarbeiter-Vorschuss als Verbucht kennzeichnen
                                            xMitarVorschuss.AMAMVAuszahlungsStatus = (int)Model.AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Verbucht;
                                            xMitarVorschuss.AMABBBelegID = pBuchungsbeleg.AMABBBelegID;
                                            AMADBLOMitarbeiterVorschuss.Update(pContextMandantLohn, xMitarVorschuss, false);
                                        }
                                    }
                                }
                            }
                        }

                        // 30 - Ausserordentliche Ruckzahlungen
                        if (iAuszahlung.Typ == 30 && iAuszahlung.ListAuszahlungsDetail != null)
                        {
                            // Typ 30 handles extraordinary repayments. Only details of Herkunft 2
                            // with an advance are used; a payout of Herkunft 1 in such a list is
                            // ignored.
                            foreach (AALStrukBuchenAuszahlungDetail iAuszahlungsDetail in iAuszahlung.ListAuszahlungsDetail)
                            {
                                // nur Mitarbeiter-Vorschuesse beruecksichtigen
                                if (iAuszahlungsDetail.Herkunft == 2 && iAuszahlungsDetail.MitarbeiterVorschuss != null)
                                {
                                    // The advance is re-read, and a record that is not found gives
                                    // no row.
                                    Model.AMAMOLOMitarbeiterVorschuss xMitarVorschuss = AMADBLOMitarbeiterVorschuss.SelectOne(pContextMandantLohn, iAuszahlungsDetail.MitarbeiterVorschuss);
                                    // wenn gefunden die Detailbuchung erstellen
                                    if (xMitarVorschuss != null)
                                    {
                                        Model.AMAMOBuchungsbelegDetailDB xBuchungsbelegDetail = new Model.AMAMOBuchungsbelegDetailDB();
                                        iIndexDetail++;
                                        xBuchungsbelegDetail.AMABBBelegID = pBuchungsbeleg.AMABBBelegID;
                                        xBuchungsbelegDetail.AMABBDID = iIndexDetail;
                                        // Year, period and run number are taken from the advance
                                        // here, unlike in Typ 10 and Typ 20.
                                        xBuchungsbelegDetail.AMAKJJahr = xMitarVorschuss.AMAKJJahr;
                                        xBuchungsbelegDetail.AMALALohnartNr = null;
                                        xBuchungsbelegDetail.AMAMIMitarbeiterID = xMitarVorschuss.AMAMIMitarbeiterID;
                                        // Bankenkonto oder Mitarbeiter-Konto suchen
                                        // wenn Bank - Banken-FibuKonto, wenn Mitarbeiter-Mitarbeiter-FibuKonto
                                        Model.AMAMOLOFinanzInstitutKonto xFinInstitutKonto = null;
                                        // As in Typ 20, the bank account comes from the advance's
                                        // own AMAFIKID.
                                        if (xMitarVorschuss.AMAFIKID != null)
                                        {
                                            xFinInstitutKonto = AMADBLOFinanzInstitutKonto.SelectOne(pContextMandantLohn,
                                                    new Model.AMAMOLOFinanzInstitutKonto { AMAFIKID = (int)xMitarVorschuss.AMAFIKID });
                                        }
                                        // The sides are the reverse of Typ 10 and 20. A
                                        // non-negative amount puts the bank account, or Unbekannt,
                                        // in Soll and the transit account in Haben, so Steuerung
                                        // is 20. Example: a repayment of 200.00 gives Soll = bank
                                        // account, Haben = transit account and Betrag 200.00.
                                        if (xMitarVorschuss.AMAMVBetrag >= 0)
                                        {
                                            if (xFinInstitutKonto != null && !string.IsNullOrEmpty(xFinInstitutKonto.AMAFIKFibuKonto))
                                            {
                                                // FibuKonten, gueltig fuer das Datum
                                                AALStrukFibuKonto fibuKonto = new AALStrukFibuKonto { KontoNr = xFinInstitutKonto.AMAFIKFibuKonto };
                                                if (AOUTools.GetOneFibuKonten(pContextMandantLohn,
                                                        AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung,
                                                        dBelegDatum, fibuKonto, listFibuKonten) != null)
                                                {
                                                    xBuchungsbelegDetail.AMALAFibuKontoSoll = xFinInstitutKonto.AMAFIKFibuKonto;
                                                }
                                                else
                                                {
                                                    xBuchungsbelegDetail.AMALAFibuKontoSoll = "Unbekannt";
                                                }
                                            }
                                            else
                                            {
                                                xBuchungsbelegDetail.AMALAFibuKontoSoll = "Unbekannt"; ;
                                            }
                                            xBuchungsbelegDetail.AMALAFibuKontoHaben = pBuchungsbeleg.AMABBFibuDurchlaufkonto;
                                            xBuchungsbelegDetail.AMABBDDurchlaufKontoSteuerung = 20;
                                        }
                                        else
                                        {
                                            // Negative repayment: transit account in Soll, bank
                                            // account in Haben, Steuerung 10. For example, -200.00
                                            // is stored as 200.00 with these sides.
                                            xBuchungsbelegDetail.AMALAFibuKontoSoll = pBuchungsbeleg.AMABBFibuDurchlaufkonto;
                                            if (xFinInstitutKonto != null && !string.IsNullOrEmpty(xFinInstitutKonto.AMAFIKFibuKonto))
                                            {
                                                // FibuKonten, gueltig fuer das Datum
                                                AALStrukFibuKonto fibuKonto = new AALStrukFibuKonto { KontoNr = xFinInstitutKonto.AMAFIKFibuKonto };
                                                if (AOUTools.GetOneFibuKonten(pContextMandantLohn,
                                                        AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung,
                                                        dBelegDatum, fibuKonto, listFibuKonten) != null)
                                                {
                                                    xBuchungsbelegDetail.AMALAFibuKontoHaben = xFinInstitutKonto.AMAFIKFibuKonto;
                                                }
                                                else
                                                {
                                                    xBuchungsbelegDetail.AMALAFibuKontoHaben = "Unbekannt";
                                                }
                                            }
                                            else
                                            {
                                                xBuchungsbelegDetail.AMALAFibuKontoHaben = "Unbekannt";
                                            }
                                            xBuchungsbelegDetail.AMABBDDurchlaufKontoSteuerung = 10;
                                        }
                                        // soll/haben kann keinen Negativen Betrag haben
                                        if (xMitarVorschuss.AMAMVBetrag < 0)
                                        {
                                            // Negative amounts are made positive as everywhere
                                            // else, since the sides chosen above already carry the
                                            // direction.
                                            xBuchungsbelegDetail.AMABBDBetrag = xMitarVorschuss.AMAMVBetrag * iMultiplikationsFaktor;
                                            xBuchungsbelegDetail.AMABBDBetragFW = xMitarVorschuss.AMAMVBetragFW * iMultiplikationsFaktor;
                                        }
                                        else
                                        {
                                            xBuchungsbelegDetail.AMABBDBetrag = xMitarVorschuss.AMAMVBetrag;
                                            xBuchungsbelegDetail.AMABBDBetragFW = xMitarVorschuss.AMAMVBetragFW;
                                        }
                                        xBuchungsbelegDetail.AMABBDKurs = xMitarVorschuss.AMAMVKurs;
                                        xBuchungsbelegDetail.AMABBDKWrgISOCode = xMitarVorschuss.AMAMVKWrgISOCode;
                                        if (xFinInstitutKonto == null)
                                        {
                                            // Repayment rows use their own resource text, with the
                                            // bank name added when a bank account is found.
                                            xBuchungsbelegDetail.AMABBDBuchungstext = AOResource.TXT_Ausserordentliche_Rueckzahlung;
                                        }
                                        else
                                        {
                                            xBuchungsbelegDetail.AMABBDBuchungstext = AOResource.TXT_Ausserordentliche_Rueckzahlung + ", " + xFinInstitutKonto.AMAFIKKontoBezeichnung;
                                        }
                                        xBuchungsbelegDetail.AMABBDBelegdatum = xMitarVorschuss.AMAMVAusRueckZahlungdatum;
                                        // Row type VorschussAusserordentlicheRueckzahlung sets
                                        // these rows apart from advance payouts.
                                        xBuchungsbelegDetail.AMABBDTyp = (int)Model.AMAMOLOBuchungsbelegDetail.AMAMOEnumBuchungsbelegDetailTyp.VorschussAusserordentlicheRueckzahlung;
                                        xBuchungsbelegDetail.AMAAPPeriodeID = xMitarVorschuss.AMAAPPeriodeID;
                                        xBuchungsbelegDetail.AMALKLaufNr = xMitarVorschuss.AMALKLaufNr;
                                        // Historie
                                        ADBHistorie xHistorie = ADBHistorie.SetHistorieForInsert();
                                        xBuchungsbelegDetail.AHIErsteller = xHistorie.AHIErsteller;
                                        xBuchungsbelegDetail.AHIErstellDatum = xHistorie.AHIErstellDatum;
                                        xBuchungsbelegDetail.AHIAenderer = xHistorie.AHIAenderer;
                                        xBuchungsbelegDetail.AHIAenderungsDatum = xHistorie.AHIAenderungsDatum;
                                        xHistorie = null;
                                        // nur mit Betrag ungleich 0 in Liste uebernehmen
                                        if (xMitarVorschuss.AMAMVBetrag != null && xMitarVorschuss.AMAMVBetrag != 0)
                                        {
                                            // As in Typ 20, the advance is marked booked only when
                                            // its row is kept. The status set is Verbucht, the
                                            // same value used for payouts.
                                            xListBuchungsbelegDetail.Add(xBuchungsbelegDetail);
                                            // Mitarbeiter-Vorschuss als Verbucht kennzeichnen
                                            xMitarVorschuss.AMAMVAuszahlungsStatus = (int)Model.AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Verbucht;
                                            xMitarVorschuss.AMABBBelegID = pBuchungsbeleg.AMABBBelegID;
                                            AMADBLOMitarbeiterVorschuss.Update(pContextMandantLohn, xMitarVorschuss, false);
                                        }

                                    }
                                }
                            }
                        }
                    }

                    // Wenn aus den den selektierten zahlungsauftraegen was verbucht wurde, dann speichern
                    if (xListBuchungsbelegDetail != null && xListBuchungsbelegDetail.Count > 0)
                    {
                        // Rows are written in one bulk copy only when at least one row was kept.
                        // An empty list skips the copy, but SaveChanges below still runs. The bulk
                        // copy is not given the context.
                        AMADBLOBuchungsbelegDetail.DoBulkCopy(false, xListBuchungsbelegDetail);
                    }

                    // alle Aenderungen persistieren
                    pContextMandantLohn.SaveChanges();
                }
            }
            catch (Exception ebe)
            { 
                // All errors are logged and passed on to the caller; changes made before the error
                // may or may not be stored depending on where it happened.
                AALGlobalLog.Write(TraceLevel.Error, ebe.GetBaseException().ToString(), false, "");
                // throw; passes the same exception on with its stack trace intact. The log entry
                // holds the innermost exception from GetBaseException.
                throw;
            }
        }
        #endregion
    }
}
