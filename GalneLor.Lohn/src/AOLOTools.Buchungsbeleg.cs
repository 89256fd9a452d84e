/*
 * Creates accounting documents (Buchungsbelege) from selected payroll data and payouts, first
 * checking that the ledger accounts they need can be found, and also derives a display text for
 * where an advance is paid out. BuchungsbelegErstellen is the entry point: it checks the input
 * and, for Normal documents, runs BuchungsbelegErstellenValidierung on its own mandant context,
 * letting the user continue or cancel at the first missing account. It then inserts the document
 * header and either hands the selected records to the detail methods (Normal) or only stamps the
 * new document ID and status Verbucht onto them (Anderweitig). Validation, detail creation and
 * updates all share that one context, and everything after the header insert is committed by one
 * final SaveChanges. SetZahlstellenTextMitarbeiterVorschuss stands apart and opens its own
 * context.
 */
using System.Data;
using System.Diagnostics;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Resources;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using DevExpress.XtraReports;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;
using MessageBox = DevExpress.Xpf.WindowsUI.WinUIMessageBox;

namespace GalneLor.Lohn
{
    public static partial class AOLOTools
    {
        /// <summary>
        /// Returns the display text of the payout target for an advance, or an empty string when
        /// the advance is null, nothing matches or an exception is logged.
        /// pListMitarbeiterAuszahlung is an optional cache: when it is given, the payout is looked
        /// up there and the database is not asked.
        /// </summary>
        public static string SetZahlstellenTextMitarbeiterVorschuss(AMAMOLOMitarbeiterVorschuss pMitarbeiterVorschuss, List<AMAMOLOMitarbeiterAuszahlung> pListMitarbeiterAuszahlung)
        {
            // Stays empty unless one of the lookups below finds a record, so callers always get a
            // non-null string.
            string zahlstelle = string.Empty;
            try
            {
                if (pMitarbeiterVorschuss != null)
                {
                    using AOMandantLohnContextCore cntMan = new(AALGlobal.GLDatenbankMandantConnectionString);
                    // The connection is opened even when the payout comes from the passed list,
                    // since the account lookup further down may still need it.
                    AOMandantLohnContextCore.CheckDbConnectionOpen(cntMan);

                    if (pMitarbeiterVorschuss.AMAMAAuszahlungsID != null)
                    {
                        // Stays null when the list is given but holds no entry for this employee
                        // and payout ID; in that case there is no fallback to the database.
                        AMAMOLOMitarbeiterAuszahlung mitarbeiterAuszahlung = null;
                        if (pListMitarbeiterAuszahlung != null)
                        {
                            // Both employee ID and payout ID must match, and the first match wins
                            // if the list holds duplicates.
                            mitarbeiterAuszahlung = pListMitarbeiterAuszahlung?.Where(w => w.AMAMIMitarbeiterID == pMitarbeiterVorschuss.AMAMIMitarbeiterID && w.AMAMAAuszahlungsID == pMitarbeiterVorschuss.AMAMAAuszahlungsID)?.FirstOrDefault();
                        }
                        else
                        {
                            // A null AMAMAAuszahlungsID cannot reach this point, so
                            // GetValueOrDefault here always yields the real ID.
                            mitarbeiterAuszahlung = AMADBLOMitarbeiterAuszahlung.SelectOne(cntMan, new AMAMOLOMitarbeiterAuszahlung() { AMAMIMitarbeiterID = pMitarbeiterVorschuss.AMAMIMitarbeiterID, AMAMAAuszahlungsID = pMitarbeiterVorschuss.AMAMAAuszahlungsID.GetValueOrDefault() });
                        }

                        if (mitarbeiterAuszahlung != null)
                        {
                            zahlstelle = mitarbeiterAuszahlung.DisplayText;
                        }
                    }

                    // This check runs after the payout lookup and overwrites its text, so the bank
                    // account takes precedence. For example, if both IDs are set and both records
                    // are found, the result is konto.DisplayText.
                    if (pMitarbeiterVorschuss.AMAFIKID != null)
                    {
                        AMAMOLOFinanzInstitutKonto? konto = AMADBLOFinanzInstitutKonto.SelectOne(cntMan, new AMAMOLOFinanzInstitutKonto { AMAFIKID = pMitarbeiterVorschuss.AMAFIKID.GetValueOrDefault() }, null);
                        if (konto != null)
                        {
                            zahlstelle = konto.DisplayText;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Fehlermeldung in die Log-Datei schreiben
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            return zahlstelle;
        }

        /// <summary>
        /// Checks that every ledger account the document would post to can be found, and stops at
        /// the first account that is missing. It checks only when the mandant is directly linked to
        /// the finance system; otherwise the new error object comes back as it was created.
        /// Exceptions are logged and not passed on, so the caller still gets the error object,
        /// together with any flag already set on it.
        /// </summary>
        public static AALStrukError BuchungsbelegErstellenValidierung(AOMandantLohnContextCore pContextMandantLohn, AALStrukBuchungsbelegErstellen pStrukBuchungsbelegErstellen)
        {
            AALStrukError error = new AALStrukError();
            // Collects the reasons to skip all checks: there is no input structure, or the finance
            // link is VerknuepfungDritte or KeineVerknuepfung.
            bool inconsistency = false;
            try
            {
                // Strukturen prüfen
                if (pStrukBuchungsbelegErstellen == null)
                {
                    inconsistency = true;
                }

                // Validierung nur wenn keine Direct-Verknüpfung
                if (AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung == (int)AMAMOLOMandantLohn.AMAMOEnumFibuVerknuepfung.VerknuepfungDritte || AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung == (int)AMAMOLOMandantLohn.AMAMOEnumFibuVerknuepfung.KeineVerknuepfung)
                {
                    inconsistency = true;
                }

                if (inconsistency == false)
                {
                    // A missing document date becomes DateTime.MinValue. The date selects which
                    // ledger accounts are valid, and the list is loaded once here and passed to
                    // every single-account lookup below.
                    DateTime beleg_datum = pStrukBuchungsbelegErstellen.Buchungsbeleg.AMABBBelegdatum.GetValueOrDefault();
                    List<AALStrukFibuKonto> listFibuKonten = AOUTools.GetListFibuKonten(pContextMandantLohn, AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung, beleg_datum);

                    // Lohndatenberechnung
                    if (pStrukBuchungsbelegErstellen.ListSelektLohndatenKopf != null && pStrukBuchungsbelegErstellen.ListSelektLohndatenKopf.Count > 0)
                    {
                        foreach (AMAMOLOLohndatenKopf? itemLohdatenKopfColection in pStrukBuchungsbelegErstellen.ListSelektLohndatenKopf)
                        {
                            // The wage type catalogue is loaded per payroll header for that
                            // header's year, so each header is checked against the wage types of
                            // its own year.
                            List<AMAMOLOLohnart> listAllLohnarten = new List<AMAMOLOLohnart>(AMADBLOLohnart.SelectAll(pContextMandantLohn, itemLohdatenKopfColection.AMAKJJahr));
                            // Allg Lohnarten
                            if (listAllLohnarten != null && listAllLohnarten.Count > 0)
                            {
                                // Lohndatendetail
                                List<AMAMOLOLohndatenLA> listAllLohndatenLohnart = new List<AMAMOLOLohndatenLA>(AMADBLOLohndatenLA.SelectAll(pContextMandantLohn, itemLohdatenKopfColection));
                                // The filters below apply only when there are detail rows. Any
                                // other Beitragssteuerung value leaves the rows unfiltered.
                                if (listAllLohndatenLohnart != null && listAllLohndatenLohnart.Count > 0)
                                {
                                    // Fibu Art 10 und 20
                                    if (pStrukBuchungsbelegErstellen.Buchungsbeleg.AMABBBeitragsSteuerung == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegBeitragssteuerung.NurArbeitnehmerBeitrag)
                                    {
                                        // Only the employee amount counts here. A row with Betrag
                                        // 0 and BetragAG 50 is dropped, but it is kept under
                                        // ArbeitnehmerUndArbeitgeberBeitrag by the next filter.
                                        listAllLohndatenLohnart = new List<AMAMOLOLohndatenLA>(listAllLohndatenLohnart.Where(w => w.AMALLBetrag != null && w.AMALLBetrag != 0));
                                    }
                                    if (pStrukBuchungsbelegErstellen.Buchungsbeleg.AMABBBeitragsSteuerung == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegBeitragssteuerung.ArbeitnehmerUndArbeitgeberBeitrag)
                                    {
                                        listAllLohndatenLohnart = new List<AMAMOLOLohndatenLA>(listAllLohndatenLohnart.Where(w => (w.AMALLBetrag != null && w.AMALLBetrag != 0) || (w.AMALLBetragAG != null && w.AMALLBetragAG != 0)));
                                    }
                                }

                                // Detail Gruppiert nach Art und Summiert
                                if (listAllLohndatenLohnart != null && listAllLohndatenLohnart.Count > 0)
                                {
                                    // Reduces the rows to the distinct wage type numbers in
                                    // ascending order, so each wage type is checked once, however
                                    // many employees use it.
                                    var lohndatenLA_Group =
                                        listAllLohndatenLohnart.GroupBy(g => new { g.AMALALohnartNr }).Select(s => new { s.Key.AMALALohnartNr }).OrderBy(o => o.AMALALohnartNr).ToList();

                                    foreach (var itemLohdatenLA in lohndatenLA_Group)
                                    {
                                        // Hier richtige Lohnart suchen
                                        AMAMOLOLohnart itemLohnart = listAllLohnarten.Find(w => w.AMALALohnartNr == itemLohdatenLA.AMALALohnartNr);
                                        // A wage type number with no catalogue entry for that year
                                        // is skipped without an error.
                                        if (itemLohnart != null)
                                        {
                                            // Prüfen ob bei dieser Lohnart keine Aktion durchgeführt werden soll
                                            bool keineFibuAction = false;
                                            // Entscheid Lohnart FIBU, ob keine Buchung nur in Kostenstelle
                                            if (itemLohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.KostenNetto)
                                            {
                                                // Wage types of type KostenNetto are not booked to
                                                // the ledger, so their account is not checked.
                                                keineFibuAction = true;
                                            }
                                            // Prüfen ob Fibu Aktion verhindert werden soll (ein-/ausgeschaltet)
                                            if (itemLohnart.AMALAFibuKeineAuswirkungAktiv == true)
                                            {
                                                keineFibuAction = true;
                                            }
                                            // Hier FibuKonten vorhanden?
                                            if (keineFibuAction == false)
                                            {
                                                AALStrukFibuKonto struKtoNr = new AALStrukFibuKonto
                                                {
                                                    KontoNr = itemLohnart.AMALAFibuKonto
                                                };

                                                // A null result stops the whole check at once. Only
                                                // this first missing account is reported, and later
                                                // headers and payouts are not examined.
                                                AALStrukFibuKonto? fibuKonto = AOUTools.GetOneFibuKonten(pContextMandantLohn, AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung, beleg_datum, struKtoNr, listFibuKonten);
                                                if (fibuKonto == null)
                                                {
                                                    error.Error = true;
                                                    error.Message = AOResource.VAl_Buchungsbeleg_Erstellen_Lohndaten_Fibu_Konto_Nicht_Gefunden;
                                                    return error;
                                                }

                                                // Bei der Lohnart die Steuerung Arbeitgeber angezogen hat und auch Arbeitgeber Anteil hat
                                                if (pStrukBuchungsbelegErstellen.Buchungsbeleg.AMABBBeitragsSteuerung == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegBeitragssteuerung.ArbeitnehmerUndArbeitgeberBeitrag && itemLohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Sozialversicherung && keineFibuAction == false)
                                                {
                                                    // For social insurance wage types with employer
                                                    // contributions switched on, the separate employer
                                                    // account AMALAFibuKontoAG must also be found.
                                                    AALStrukFibuKonto struKtoNr1 = new AALStrukFibuKonto
                                                    {
                                                        KontoNr = itemLohnart.AMALAFibuKontoAG
                                                    };
                                                    if (AOUTools.GetOneFibuKonten(pContextMandantLohn, AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung, beleg_datum, struKtoNr1, listFibuKonten) == null)
                                                    {
                                                        error.Error = true;
                                                        error.Message = AOResource.VAl_Buchungsbeleg_Erstellen_Lohndaten_Fibu_Konto_Nicht_Gefunden;
                                                        return error;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Fibukonto aus Zahlungen holen
                    if (pStrukBuchungsbelegErstellen.ListSelektAuszahlungen != null && pStrukBuchungsbelegErstellen.ListSelektAuszahlungen.Count > 0)
                    {
                        foreach (AALStrukBuchenAuszahlung itemAuszahlungen in pStrukBuchungsbelegErstellen.ListSelektAuszahlungen)
                        {
                            // The bank account comes from the payout's payment order, using its
                            // AMAFIKID, or 0 when that is null.
                            AMAMOLOFinanzInstitutKonto? finanzKonto = AMADBLOFinanzInstitutKonto.SelectOne(pContextMandantLohn, new AMAMOLOFinanzInstitutKonto() { AMAFIKID = itemAuszahlungen.Zahlungsauftrag.AMAFIKID.GetValueOrDefault() }, null);
                            // Bank accounts without a ledger account number are skipped, so only
                            // configured numbers have to be found.
                            if (finanzKonto != null && !string.IsNullOrEmpty(finanzKonto.AMAFIKFibuKonto))
                            {
                                AALStrukFibuKonto struKtoNr = new AALStrukFibuKonto
                                {
                                    KontoNr = finanzKonto.AMAFIKFibuKonto
                                };

                                AALStrukFibuKonto fibuKonto = AOUTools.GetOneFibuKonten(pContextMandantLohn, AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung, beleg_datum, struKtoNr, listFibuKonten);
                                if (fibuKonto == null)
                                {
                                    error.Error = true;
                                    error.Message = AOResource.VAl_Buchungsbeleg_Erstellen_Auszahlungen_Fibu_Konto_Nicht_Gefunden;
                                    return error;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Fehlermeldung in die Log-Datei schreiben
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            return error;
        }

        /// <summary>
        /// Creates one accounting document for the selected payroll headers and payouts. Nothing is
        /// written when the document is missing, when both selections are empty, or when the user
        /// declines after a failed validation. Any exception is logged and then rethrown.
        /// </summary>
        public static void BuchungsbelegErstellen(AALStrukBuchungsbelegErstellen pStrukBuchungsbelegErstellen)
        {
            bool inconsistency = false;
            bool noLohndaten = false;
            bool noZahlungen = false;
            try
            {
                // Strukturen prüfen
                if (pStrukBuchungsbelegErstellen == null)
                {
                    inconsistency = true;
                }
                if (pStrukBuchungsbelegErstellen.Buchungsbeleg == null)
                {
                    inconsistency = true;
                }
                // Lohndaten
                if (pStrukBuchungsbelegErstellen.ListSelektLohndatenKopf == null || pStrukBuchungsbelegErstellen.ListSelektLohndatenKopf.Count == 0)
                {
                    noLohndaten = true;
                }
                // Zahlungen
                if (pStrukBuchungsbelegErstellen.ListSelektAuszahlungen == null || pStrukBuchungsbelegErstellen.ListSelektAuszahlungen.Count == 0)
                {
                    noZahlungen = true;
                }
                // Only the case where both lists are empty is rejected. A document with payroll
                // data alone or payouts alone is accepted.
                if (noLohndaten == true)
                {
                    if (noZahlungen == true)
                    {
                        inconsistency = true;
                    }
                }

                if (inconsistency == false)
                {
                    using AOMandantLohnContextCore cntMan = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                    AOMandantLohnContextCore.CheckDbConnectionOpen(cntMan);

                    // Lohndaten
                    if (pStrukBuchungsbelegErstellen.BuchungsbelegTyp == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegTyp.Normal)
                    {
                        // Validation runs only for Normal documents, and it uses the same context
                        // that the inserts below use.
                        AALStrukError error = BuchungsbelegErstellenValidierung(cntMan, pStrukBuchungsbelegErstellen);
                        {
                            if (error.Error == true)
                            {
                                AALGlobal.SetMouseCursorToNull();

                                // The dialog defaults to No. Answering No cancels before anything
                                // is inserted, while Yes goes on and creates the document despite
                                // the missing account.
                                if (MessageBox.Show(System.Windows.Application.Current.MainWindow, error.Message, AOResource.TXT_Frage, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.No) == System.Windows.MessageBoxResult.No)
                                {
                                    inconsistency = true;
                                }
                            }
                        }
                    }

                    if (inconsistency == false)
                    {
                        // The header is saved at once and its AMABBBelegID is used by all later
                        // steps. Because of this save, the header row stays stored even if a later
                        // step throws before the final SaveChanges.
                        AMAMOLOBuchungsbeleg itemBuchungsbeleg = AMADBLOBuchungsbeleg.Insert(cntMan, pStrukBuchungsbelegErstellen.Buchungsbeleg);
                        cntMan.SaveChanges();

                        // Lohndaten
                        if (pStrukBuchungsbelegErstellen.BuchungsbelegTyp == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegTyp.Normal)
                        {
                            // Lohndaten
                            if (pStrukBuchungsbelegErstellen.ListSelektLohndatenKopf != null && pStrukBuchungsbelegErstellen.ListSelektLohndatenKopf.Count > 0)
                            {
                                foreach (AMAMOLOLohndatenKopf itemLohndaten in pStrukBuchungsbelegErstellen.ListSelektLohndatenKopf)
                                {
                                    // Each payroll header is passed on separately with the new
                                    // document, while payouts further down are passed on as one
                                    // list.
                                    BuchungsbelegLohndatenDetailErstellen(cntMan, itemBuchungsbeleg, itemLohndaten);
                                }
                            }

                            // Auszahlungen
                            if (pStrukBuchungsbelegErstellen.ListSelektAuszahlungen != null && pStrukBuchungsbelegErstellen.ListSelektAuszahlungen.Count > 0)
                            {
                                BuchungsbelegAuszahlungDetailErstellen(cntMan, itemBuchungsbeleg, pStrukBuchungsbelegErstellen.ListSelektAuszahlungen);
                            }
                        }

                        // Zahlung
                        if (pStrukBuchungsbelegErstellen.BuchungsbelegTyp == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegTyp.Anderweitig)
                        {
                            // Lohndaten
                            if (pStrukBuchungsbelegErstellen.ListSelektLohndatenKopf != null && pStrukBuchungsbelegErstellen.ListSelektLohndatenKopf.Count > 0)
                            {
                                foreach (AMAMOLOLohndatenKopf itemLohndaten in pStrukBuchungsbelegErstellen.ListSelektLohndatenKopf)
                                {
                                    itemLohndaten.AMABBBelegID = itemBuchungsbeleg.AMABBBelegID;
                                    itemLohndaten.AMALKVerarbeitungsStatus = (int)AMAMOLOLohndatenKopf.AMAMOEnumVerarbeitungsStatus.Verbucht;
                                    // Update gets the context and the changed header, and nothing
                                    // is committed until the final SaveChanges.
                                    AMADBLOLohndatenKopf.Update(cntMan, itemLohndaten);
                                }
                            }
                            // Auszahlungen
                            if (pStrukBuchungsbelegErstellen.ListSelektAuszahlungen != null && pStrukBuchungsbelegErstellen.ListSelektAuszahlungen.Count > 0)
                            {
                                foreach (AALStrukBuchenAuszahlung itemAuszahlungen in pStrukBuchungsbelegErstellen.ListSelektAuszahlungen)
                                {
                                    // Extern
                                    if (itemAuszahlungen.Typ == (int)AALStrukBuchenAuszahlung.AALEnumBuchenAuszahlungTyp.Zahlungsauftrag)
                                    {
                                        //Zahlungsauftrag
                                        itemAuszahlungen.Zahlungsauftrag.AMABBBelegID = itemBuchungsbeleg.AMABBBelegID;
                                        itemAuszahlungen.Zahlungsauftrag.AMAZAStatus = (int)AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus.Verbucht;
                                        itemAuszahlungen.Zahlungsauftrag.AMAZAVerbuchungsDatum =
                                            DateTime.Now;

                                        AMADBLOZahlungsAuftrag.Update(cntMan, itemAuszahlungen.Zahlungsauftrag);

                                        // Da nur ein Mitarbeiter 1:1 mit Zahlungsauftrag
                                        // Lohndaten
                                        AMADBLOLohndatenMitarbeiterAuszahlung.UpdateStatusUndBelegIDEinesZahlungsauftrag(cntMan
                                            , itemAuszahlungen.Zahlungsauftrag, itemBuchungsbeleg.AMABBBelegID
                                            , AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Verbucht);

                                        //Vorschüsse
                                        AMADBLOMitarbeiterVorschuss.UpdateStatusUndBelegIDEinesZahlungsauftrag(cntMan
                                            , itemAuszahlungen.Zahlungsauftrag, itemBuchungsbeleg.AMABBBelegID
                                            , AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Verbucht);
                                    }

                                    // Auszahlung Global
                                    if (itemAuszahlungen.Typ == (int)AALStrukBuchenAuszahlung.AALEnumBuchenAuszahlungTyp.SonstigeAuszahlungen)
                                    {
                                        // Each detail is handled according to its origin: payroll
                                        // payouts update the payroll payout record, and advances
                                        // update the advance record.
                                        foreach (AALStrukBuchenAuszahlungDetail itemAuszahlungenDetail in itemAuszahlungen.ListAuszahlungsDetail)
                                        {
                                            // Lohndaten
                                            if (itemAuszahlungenDetail.Herkunft == (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Lohnabrechnung)
                                            {
                                                itemAuszahlungenDetail.LohndatenMitarbeiterAuszahlung.AMABBBelegID = itemBuchungsbeleg.AMABBBelegID;
                                                itemAuszahlungenDetail.LohndatenMitarbeiterAuszahlung.AMALMAStatus = (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Verbucht;

                                                AMADBLOLohndatenMitarbeiterAuszahlung.Update(cntMan, itemAuszahlungenDetail.LohndatenMitarbeiterAuszahlung);
                                            }

                                            // Vorschuss
                                            if (itemAuszahlungenDetail.Herkunft == (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Vorschuss)
                                            {
                                                itemAuszahlungenDetail.MitarbeiterVorschuss.AMABBBelegID = itemBuchungsbeleg.AMABBBelegID;
                                                itemAuszahlungenDetail.MitarbeiterVorschuss.AMAMVAuszahlungsStatus = (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Verbucht;

                                                AMADBLOMitarbeiterVorschuss.Update(cntMan, itemAuszahlungenDetail.MitarbeiterVorschuss);
                                            }
                                        }
                                    }

                                    // Intern
                                    if (itemAuszahlungen.Typ == (int)AALStrukBuchenAuszahlung.AALEnumBuchenAuszahlungTyp.AusserordentlicheRueckzahlung)
                                    {
                                        // For extraordinary repayments only details whose origin
                                        // is an advance are updated, and all other details are
                                        // left as they are.
                                        foreach (AALStrukBuchenAuszahlungDetail itemAuszahlungenDetail in itemAuszahlungen.ListAuszahlungsDetail)
                                        {
                                            // Vorschuss
                                            if (itemAuszahlungenDetail.Herkunft == (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Vorschuss)
                                            {
                                                itemAuszahlungenDetail.MitarbeiterVorschuss.AMABBBelegID = itemBuchungsbeleg.AMABBBelegID;
                                                itemAuszahlungenDetail.MitarbeiterVorschuss.AMAMVAuszahlungsStatus = (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Verbucht;

                                                AMADBLOMitarbeiterVorschuss.Update(cntMan, itemAuszahlungenDetail.MitarbeiterVorschuss);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // A single save commits every status and document ID change above
                        // together. An exception before this point leaves those changes unsaved
                        // and is logged and passed on to the caller.
                        cntMan.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                // Fehlermeldung in die Log-Datei schreiben
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                // A bare throw rethrows the original exception with its stack trace, after the
                // base exception has been logged, so the caller sees the failure. The two other
                // methods here only log.
                throw;
            }
        }
    }
}
