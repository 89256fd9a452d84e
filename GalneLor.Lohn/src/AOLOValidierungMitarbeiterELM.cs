/*
 * Checks employee payroll data before ELM reports are created and returns validation messages. A
 * single-employee entry point reads or clones the first employee in the request. When an
 * institution is set up to receive the statistics report, it runs the statistics field checks on
 * that employee. A list entry point calls it once per employee and pairs each message with its
 * employee. A separate entry point groups QST entries by employee and looks for entry or exit
 * reasons reported more than once per canton. Message texts come from
 * AOLOTools.GetLohnlaufValidierungsMeldungen by number, and exceptions are logged through
 * AALGlobalLog and, except in the institution lookup, rethrown.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Validierung der Daten vor der Erstellung der ELM Meldungen
    /// </summary>
    public class AOLOValidierungMitarbeiterELM
    {
        /// <summary>
        /// Validates only ListMitarbeiter[0]; callers wanting every employee go through
        /// LohnMeldungMitarbeiterValidierungELMListe, which passes a one-element list per call. The
        /// result is never null: it is empty when there are no employees or no statistics recipient
        /// is configured.
        /// </summary>
        public static List<AALValidierungsMeldung> LohnMeldungMitarbeiterValidierungELM(AALTransStrukValidierung pTransStrukValidierung)
        {
            AMAMOLOMitarbeiter mactMitarbeiter = new AMAMOLOMitarbeiter();
            List<AALValidierungsMeldung> listValidierungsMeldung = null; // Meldungen für einen Mitarbeiter
            // Collects the messages of every check run here; each check's own list is merged into
            // it only when non-null.
            List<AALValidierungsMeldung> listValidierungsMeldungReturn = new List<AALValidierungsMeldung>(); // Alle Meldungen

            // A null or empty employee list skips the database entirely and yields an empty
            // result.
            if (pTransStrukValidierung.ListMitarbeiter != null && pTransStrukValidierung.ListMitarbeiter.Count > 0)
            {
                try
                {
                    // The context is opened per call and disposed at the end of the using block,
                    // so nothing loaded here outlives the call.
                    using (AOMandantLohnContextCore contextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(contextMandantLohn);
                        // With the flag set, the employee is loaded again through SelectOneNeu, so
                        // the checks see the database state rather than the values passed in;
                        // otherwise a DeepClone of the passed employee is checked.
                        if (pTransStrukValidierung.MitarbeiterVonDBNeuLesen)
                        {
                            // Mitarbeiter von DB lesen
                            mactMitarbeiter = AMADBLOMitarbeiter.SelectOneNeu(contextMandantLohn, pTransStrukValidierung.ListMitarbeiter[0]);
                        }
                        else
                        {
                            // Mitarbeiter übergeben
                            mactMitarbeiter = pTransStrukValidierung.ListMitarbeiter[0].DeepClone<AMAMOLOMitarbeiter>();
                        }
                        // Meldung Mitarbeiterstatistik
                        if (pTransStrukValidierung.ListInstitution != null && pTransStrukValidierung.ListInstitution.Count > 0 && InstitutionAlsEmpfaengerVorhanden(pTransStrukValidierung.ListInstitution, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.Statistik))
                        {
                            // Reset before each check so a null result from the check cannot leave
                            // an earlier list to be added twice.
                            listValidierungsMeldung = null;
                            // Runs only when some institution has a recipient detail for
                            // VersicherungsArt.Statistik with Uebermitteln set; with no such
                            // recipient, no statistics message can appear.
                            listValidierungsMeldung = LohnMeldungMitarbeiterValidierungELMStatistic(contextMandantLohn, mactMitarbeiter);
                            if (listValidierungsMeldung != null)
                            {
                                listValidierungsMeldungReturn.AddRange(listValidierungsMeldung);
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    // GetBaseException logs the innermost cause, and the exception is then passed
                    // on to the caller.
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }

            return listValidierungsMeldungReturn;
        }

        /// <summary>
        /// Runs the single-employee validation once per entry in ListMitarbeiter and returns one
        /// AOLOMitarbeiterMeldung per message, each tied to the employee it belongs to.
        /// ListMitarbeiter must be non-null here, since the foreach below reads it without a check.
        /// </summary>
        public static List<AOLOMitarbeiterMeldung> LohnMeldungMitarbeiterValidierungELMListe(AALTransStrukValidierung pTransStrukValidierung)
        {
            // Alle Mitarbeitermeldungen
            List<AOLOMitarbeiterMeldung> listReturn = new List<AOLOMitarbeiterMeldung>();
            // Alle Meldungen eines Mitarbeiters
            List<AALValidierungsMeldung> listMeldungenMitarbeiter = new List<AALValidierungsMeldung>();
            // Holds the employee of the current iteration; it is stored in each message of that
            // iteration.
            AMAMOLOMitarbeiter mitarbeiter = null;
            // Reused for every employee as the one-element ListMitarbeiter of the inner call,
            // which reads only index 0.
            List<AMAMOLOMitarbeiter> listMitarbeiterUebergabe = new List<AMAMOLOMitarbeiter>();

            using (AOMandantLohnContextCore contextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(contextMandantLohn);
                foreach (var itemMitarbeiter in pTransStrukValidierung.ListMitarbeiter)
                {
                    // Cleared before the Add below so the inner call sees the current employee at
                    // index 0 and not the previous one.
                    listMitarbeiterUebergabe.Clear();
                    // Fehlermeldungen löschen
                    listMeldungenMitarbeiter.Clear();
                    // This read uses SelectOneValidierung; when the flag is passed on below, the
                    // inner call loads the employee once more through SelectOneNeu on its own
                    // context.
                    if (pTransStrukValidierung.MitarbeiterVonDBNeuLesen)
                    {
                        // Mitarbeiter von DB lesen
                        mitarbeiter = AMADBLOMitarbeiter.SelectOneValidierung(contextMandantLohn, itemMitarbeiter);
                    }
                    else
                    {
                        // Mitarbeiter übergeben
                        mitarbeiter = itemMitarbeiter.DeepClone<AMAMOLOMitarbeiter>();
                    }
                    // Meldungsvalidierung
                    listMitarbeiterUebergabe.Add(mitarbeiter);
                    // A fresh request is built per employee with MeldungsArt fixed at 200, while
                    // ErsatzMeldung, the institutions and the read flag are taken over from the
                    // caller's request.
                    listMeldungenMitarbeiter = LohnMeldungMitarbeiterValidierungELM(new AALTransStrukValidierung()
                    {
                        MeldungsArt = 200
                        ,
                        ErsatzMeldung = pTransStrukValidierung.ErsatzMeldung
                        ,
                        ListMitarbeiter = listMitarbeiterUebergabe
                        ,
                        ListInstitution = pTransStrukValidierung.ListInstitution
                        ,
                        MitarbeiterVonDBNeuLesen = pTransStrukValidierung.MitarbeiterVonDBNeuLesen
                    });

                    // The inner call never returns null, so this check only guards the loop.
                    if (listMeldungenMitarbeiter != null)
                    {
                        foreach (var itemFehler in listMeldungenMitarbeiter)
                        {
                            // Each message gets its own wrapper, but all wrappers of one iteration
                            // share the same employee object.
                            AOLOMitarbeiterMeldung mitarbeiterMeldung = new AOLOMitarbeiterMeldung();
                            mitarbeiterMeldung.Meldung = itemFehler;
                            mitarbeiterMeldung.Mitarbeiter = mitarbeiter;
                            listReturn.Add(mitarbeiterMeldung);
                        }
                    }
                }
                // Returned inside the using block; the context is still disposed on the way out.
                return listReturn;
            }
        }

        /// <summary>
        /// Checks that Beruf, Arbeitsvertrag, berufliche Stellung and Ausbildung are filled for the
        /// statistics report and yields at most one message, number 30000, however many fields are
        /// missing. The context is only tested for null and not otherwise read.
        /// </summary>
        private static List<AALValidierungsMeldung> LohnMeldungMitarbeiterValidierungELMStatistic(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter)
        {
            List<AALValidierungsMeldung> listEreignisse = new List<AALValidierungsMeldung>();
            AALValidierungsMeldung validierungsMeldung = null;
            bool fehlerErkannt = false;
            // A null context or employee returns an empty list without any check.
            if (pContextMandantLohn != null && pMitarbeiter != null)
            {
                try
                {
                    // Passed to the message lookup without any values set.
                    AALValidierungsMeldungParameter valMeldungsparam = new AALValidierungsMeldungParameter();

                    // Beruf
                    if (string.IsNullOrEmpty(pMitarbeiter.AMAMIBeruf))
                    {
                        // Once a field fails, the remaining checks are skipped by the
                        // !fehlerErkannt guard, so only the first missing field decides the
                        // outcome.
                        fehlerErkannt = true;
                    }
                    // Arbeitsvertragsart
                    if (!fehlerErkannt && pMitarbeiter.AMAMIArbeitsvertrag == (int)AMAMOLOMitarbeiter.AMAMOEnumArbeitsvertrag.NichtDefiniert)
                    {
                        fehlerErkannt = true;
                    }
                    // Berufliche Stellung
                    if (!fehlerErkannt && pMitarbeiter.AMAMIBeruflicheStellung == (int)AMAMOLOMitarbeiter.AMAMOEnumBeruflicheStellung.NichtDefiniert)
                    {
                        fehlerErkannt = true;
                    }
                    // Ausbildung
                    if (!fehlerErkannt && pMitarbeiter.AMAMIAusbildung == (int)AMAMOLOMitarbeiter.AMAMOEnumAusbildung.NichtDefiniert)
                    {
                        fehlerErkannt = true;
                    }

                    // Example: Beruf "" and Ausbildung NichtDefiniert set the flag at the first
                    // check, and one message 30000 is added.
                    if (fehlerErkannt)
                    {
                        validierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(valMeldungsparam, 30000);
                        // Domaene 8 marks this message as coming from the statistics check, next
                        // to Domaene 9 used for the entry and exit reason checks below.
                        validierungsMeldung.Domaene = 8;
                        listEreignisse.Add(validierungsMeldung);
                        validierungsMeldung = null;
                    }

                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }

            return listEreignisse;
        }

        /// <summary>
        /// Prüft ob für den übergebenen Meldeempfänger eine Institution hinterlegt ist
        /// </summary>
        /// <param name="pListInstitution"></param>
        /// <param name="pVersicherungsArt"></param>
        /// <returns></returns>
        private static bool InstitutionAlsEmpfaengerVorhanden(List<AALStrukEmpfaengerInstitution> pListInstitution, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt pVersicherungsArt)
        {
            // Stays false unless a matching recipient detail is found.
            bool returnWert = false;
            try
            {
                // A null or empty list, or institutions without recipient details, yield false.
                if (pListInstitution != null && pListInstitution.Count > 0)
                {
                    foreach (var itemListInstitution in pListInstitution)
                    {
                        if (itemListInstitution.ListEmpfaengerDetail != null && itemListInstitution.ListEmpfaengerDetail.Count > 0)
                        {
                            // A detail matches only if both the insurance type and the
                            // Uebermitteln flag fit; the first match ends the search.
                            if (itemListInstitution.ListEmpfaengerDetail.Where(w => w.VersicherungArt == (int)pVersicherungsArt && w.Uebermitteln).Count() > 0)
                            {
                                returnWert = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed here, so the caller sees false rather than an
                // exception.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return returnWert;
        }

        /// <summary>
        /// Prüft die Meldungsgründe bei mehreren Mitarbeiterdatensätzen je Kanton
        /// </summary>
        /// <param name="pTransStrukValidierungEMAGrund"></param>
        /// <returns></returns>
        public static List<AOLOMitarbeiterMeldung> LohnMeldungMitarbeiterValidierungEMAGrundList(AALTransStrukValidierungEMAGrund pTransStrukValidierungEMAGrund)
        {
            // Alle Mitarbeitermeldungen
            List<AOLOMitarbeiterMeldung> listReturn = new List<AOLOMitarbeiterMeldung>();
            // Alle Meldungen eines Mitarbeiters
            List<AALValidierungsMeldung> listMeldungenMitarbeiter = new List<AALValidierungsMeldung>();
            // Not reset per employee; it keeps its last value when the lookup below finds no
            // entry.
            AMAMOLOMitarbeiter mitarbeiter = null;

            // A null or empty ListELMQST returns an empty list.
            if (pTransStrukValidierungEMAGrund.ListELMQST != null && pTransStrukValidierungEMAGrund.ListELMQST.Count > 0)
            {

                try
                {
                    // Builds one item per distinct Mitarbeiter.AMAMIMitarbeiterID, in the order
                    // the IDs first appear, so each employee is checked once even if it has
                    // several entries across cantons.
                    var listMitarbeiter = (from g in pTransStrukValidierungEMAGrund.ListELMQST
                                           group g by new
                                           {
                                               g.Mitarbeiter.AMAMIMitarbeiterID
                                           } into s
                                           select new
                                           {
                                               s.Key
                                           }).ToList();

                    if (listMitarbeiter != null && listMitarbeiter.Count > 0)
                    {
                        foreach (var itemMitarbeiter in listMitarbeiter)
                        {
                            // Meldung erstellen
                            listMeldungenMitarbeiter = LohnMeldungMitarbeiterValidierungEMAGrundEinAustritt(pTransStrukValidierungEMAGrund.ListELMQST, itemMitarbeiter.Key.AMAMIMitarbeiterID);
                            // The called method never returns null; an employee without findings
                            // yields an empty list and no messages.
                            if (listMeldungenMitarbeiter != null)
                            {
                                // The lookup matches on MitarbeiterQST.AMAMIMitarbeiterID, while
                                // the grouping above used Mitarbeiter.AMAMIMitarbeiterID; the
                                // first entry found supplies the employee stored with the
                                // messages.
                                AALStrukTransELMQST eintragMitarbeiter = pTransStrukValidierungEMAGrund.ListELMQST.Where(w => w.MitarbeiterQST.AMAMIMitarbeiterID == itemMitarbeiter.Key.AMAMIMitarbeiterID).FirstOrDefault();
                                if (eintragMitarbeiter != null)
                                {
                                    mitarbeiter = eintragMitarbeiter.Mitarbeiter;
                                }
                                // One AOLOMitarbeiterMeldung per message, all referring to the
                                // same employee.
                                foreach (var itemFehler in listMeldungenMitarbeiter)
                                {
                                    AOLOMitarbeiterMeldung mitarbeiterMeldung = new AOLOMitarbeiterMeldung();
                                    mitarbeiterMeldung.Meldung = itemFehler;
                                    mitarbeiterMeldung.Mitarbeiter = mitarbeiter;
                                    listReturn.Add(mitarbeiterMeldung);
                                }
                            }
                        }
                    }


                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }
            return listReturn;
        }

        /// <summary>
        /// Prüft die Meldungsgründe bei mehreren Mitarbeiterdatensätzen je Kanton
        /// </summary>
        /// <param name="pListELMQST"></param>
        /// <param name="pMitarbeiterID"></param>
        /// <returns></returns>
        private static List<AALValidierungsMeldung> LohnMeldungMitarbeiterValidierungEMAGrundEinAustritt(List<AALStrukTransELMQST> pListELMQST, int pMitarbeiterID)
        {
            // For one employee, reports at most one message 30001 (entry reason reported more than
            // once for a canton) and at most one 30002 (exit reason reported more than once),
            // checking canton-change mutations first and plain entry and exit entries afterwards.
            List<AALValidierungsMeldung> listEreignisse = new List<AALValidierungsMeldung>();
            AALValidierungsMeldung validierungsMeldung = null;
            // Once set, these flags stop any further search of the same kind, including the
            // fallback passes further down.
            bool eintrittGefunden = false;
            bool austrittGefunden = false;

            // An ID of zero or below, or an empty list, returns no messages.
            if (pListELMQST != null && pListELMQST.Count > 0 && pMitarbeiterID > 0)
            {
                try
                {
                    AALValidierungsMeldungParameter valMeldungsparam = new AALValidierungsMeldungParameter();


                    // Narrows the entries to this employee; the checks below work only on this
                    // subset.
                    List<AALStrukTransELMQST> listMitarbeiterEA = new List<AALStrukTransELMQST>(pListELMQST.Where(w => w.Mitarbeiter.AMAMIMitarbeiterID == pMitarbeiterID));
                    if (listMitarbeiterEA != null && listMitarbeiterEA.Count > 0)
                    {

                        // Canton changes are Mutation entries that carry both an entry reason and
                        // an exit reason.
                        List<AALStrukTransELMQST> listKantonswechsel = new List<AALStrukTransELMQST>(listMitarbeiterEA.Where(w => w.MitarbeiterQST.AMAMQSTDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Mutation && w.MitarbeiterQST.AMAMQSTEintrittsGrund != null && w.MitarbeiterQST.AMAMQSTAustrittsGrund != null));
                        if (listKantonswechsel != null && listKantonswechsel.Count > 0)
                        {
                            foreach (var itemKantonswechsel in listKantonswechsel)
                            {
                                // The entry check for a mutation only applies when its new canton
                                // is to be transmitted and its entry reason is to be reported.
                                if (!eintrittGefunden)
                                {
                                    if (itemKantonswechsel.QSTKantonCDUebermitteln && itemKantonswechsel.MitarbeiterQST.AMAMQSTEMAEintrittsGrundMelden == true)
                                    {
                                        // Gab es mehr wie 1 Eintritt
                                        if (listMitarbeiterEA.Where(w => (w.MitarbeiterQST.AMAMQSTDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Eintritt || w.MitarbeiterQST.AMAMQSTDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Mutation) && w.QSTKantonCD == itemKantonswechsel.QSTKantonCD && w.MitarbeiterQST.AMAMQSTEintrittsGrund != null && w.MitarbeiterQST.AMAMQSTEMAEintrittsGrundMelden == true).Count() > 1)
                                        {
                                            // Meldung
                                            validierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(valMeldungsparam, 30001);
                                            // Example: a mutation into canton A and an Eintritt
                                            // entry for canton A, both with an entry reason to
                                            // report, give a count of 2 and raise 30001.
                                            validierungsMeldung.Domaene = 9;
                                            listEreignisse.Add(validierungsMeldung);
                                            validierungsMeldung = null;
                                            eintrittGefunden = true;
                                        }
                                    }
                                }
                                // The exit side mirrors the entry side but uses the old canton
                                // (QSTKantonCDAltUebermitteln and QSTKantonCDAltKantonswechsel).
                                if (!austrittGefunden)
                                {
                                    // The count below takes Austritt entries whose QSTKantonCD
                                    // equals this mutation's old canton, plus mutations with the
                                    // same old canton. Both kinds must have an exit reason that is
                                    // to be reported, because the parentheses group only the two
                                    // kind tests.
                                    if (itemKantonswechsel.QSTKantonCDAltUebermitteln && itemKantonswechsel.MitarbeiterQST.AMAMQSTEMAAustrittsGrundMelden == true)
                                    {
                                        // Gab es mehr wie 1 Austritt
                                        if (listMitarbeiterEA.Where(w => (w.MitarbeiterQST.AMAMQSTDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Austritt && w.QSTKantonCD == itemKantonswechsel.QSTKantonCDAltKantonswechsel ||
                                                                            w.MitarbeiterQST.AMAMQSTDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Mutation && w.QSTKantonCDAltKantonswechsel == itemKantonswechsel.QSTKantonCDAltKantonswechsel) && w.MitarbeiterQST.AMAMQSTAustrittsGrund != null && w.MitarbeiterQST.AMAMQSTEMAAustrittsGrundMelden == true).Count() > 1)
                                        {
                                            // Meldung
                                            validierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(valMeldungsparam, 30002);
                                            // Example: two mutations leaving canton B, each with
                                            // an exit reason to report, give a count of 2 and
                                            // raise 30002.
                                            validierungsMeldung.Domaene = 9;
                                            listEreignisse.Add(validierungsMeldung);
                                            validierungsMeldung = null;
                                            austrittGefunden = true;
                                        }
                                    }
                                }
                            }
                        }
                        // Runs only if the mutation pass found no duplicate entry. It compares
                        // plain Eintritt entries with each other, without the transmission flag or
                        // a non-null entry reason.
                        if (!eintrittGefunden)
                        {
                            // Only Eintritt entries whose entry reason is to be reported take
                            // part.
                            List<AALStrukTransELMQST> listEintritt = new List<AALStrukTransELMQST>(listMitarbeiterEA.Where(w => w.MitarbeiterQST.AMAMQSTDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Eintritt && w.MitarbeiterQST.AMAMQSTEMAEintrittsGrundMelden == true));
                            foreach (var itemEintritt in listEintritt)
                            {
                                if (!eintrittGefunden)
                                {
                                    // Gab es mehr wie 1 Eintritt
                                    if (listEintritt.Where(w => w.QSTKantonCD == itemEintritt.QSTKantonCD).Count() > 1)
                                    {
                                        // Meldung
                                        validierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(valMeldungsparam, 30001);
                                        // Example: two Eintritt entries for canton A give a count
                                        // of 2 and raise 30001; entries for different cantons
                                        // raise nothing.
                                        validierungsMeldung.Domaene = 9;
                                        listEreignisse.Add(validierungsMeldung);
                                        validierungsMeldung = null;
                                        eintrittGefunden = true;
                                    }
                                }
                            }
                        }
                        // Runs only if the mutation pass found no duplicate exit; it groups plain
                        // Austritt entries by their QSTKantonCD.
                        if (!austrittGefunden)
                        {
                            // Only Austritt entries whose exit reason is to be reported take part.
                            List<AALStrukTransELMQST> listAustritt = new List<AALStrukTransELMQST>(listMitarbeiterEA.Where(w => w.MitarbeiterQST.AMAMQSTDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Austritt && w.MitarbeiterQST.AMAMQSTEMAAustrittsGrundMelden == true));
                            foreach (var itemAustritt in listAustritt)
                            {
                                if (!austrittGefunden)
                                {
                                    // Gab es mehr wie 1 Austritt
                                    if (listAustritt.Where(w => w.QSTKantonCD == itemAustritt.QSTKantonCD).Count() > 1)
                                    {
                                        // Meldung
                                        validierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(valMeldungsparam, 30002);
                                        // The first canton with two or more such exits raises
                                        // 30002, and the flag stops the loop from raising it
                                        // again.
                                        validierungsMeldung.Domaene = 9;
                                        listEreignisse.Add(validierungsMeldung);
                                        validierungsMeldung = null;
                                        austrittGefunden = true;
                                    }
                                }
                            }
                        }


                    }

                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }

            // Holds zero, one or two messages: at most one of each number.
            return listEreignisse;
        }
    }
}
