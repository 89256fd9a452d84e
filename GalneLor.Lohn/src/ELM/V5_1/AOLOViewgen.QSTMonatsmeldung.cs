/*
 * Builds the QST declaration categories for a monthly report from per-employee transmission
 * records. Entry and withdrawal declarations are chosen per employee and canton, and mutation
 * declarations per employee only. QSTKorrekturGrund does the same for correction runs, building
 * one category object from correction detail rows. Each builder reports an item only when its flag
 * is set, takes the matching valid-from date (or the type's default when it is unset), and maps
 * numeric reason codes onto the transmitter's reason enumerations. Any exception is logged through
 * AALGlobalLog and swallowed, so callers get null, an empty result or whatever was built before
 * the failure. The methods share no state and can be called in any order.
 */
using GalneLor.Global;
using GalneLor.Lohn.Version_5_1;
using GalneLor.Model;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Brirelio.Transmitter._20200220.Reference;

namespace GalneLor.Lohn.ELM.V5_1
{
    public static partial class AOLOViewgen
    {
        #region "ELM QST Monatsmeldung"

        /// <summary>
        /// Returns the entry declaration for one employee in one canton, or null when the list is
        /// null or empty, no record matches, or no matching record has both the report flag and a
        /// reason code set.
        /// </summary>
        private static DeclarationCategoryDetailEntryType MonatsmeldungQSTEMAEintritt(List<AALStrukTransELMQST> pListEMAQST, int pMitarbeiterID, string pKantonCD)
        {
            // Stays null unless a qualifying record is found; the catch below also leaves it at
            // whatever value it held when the exception occurred.
            DeclarationCategoryDetailEntryType vMonatsMeldung = null;

            try
            {
                if (pListEMAQST is not null && pListEMAQST.Count > 0)
                {
                    // Matches on both employee ID and current QST canton, so an employee with
                    // records in two cantons gets a separate entry result for each canton code
                    // passed in.
                    List<AALStrukTransELMQST> vListELMMA = new(pListEMAQST.Where(w => w.Mitarbeiter.AMAMIMitarbeiterID == pMitarbeiterID && w.QSTKantonCD == pKantonCD));

                    if (vListELMMA is not null && vListELMMA.Count > 0)
                    {
                        // Every qualifying record replaces the previous result, so the last one in
                        // list order wins: records with codes 100 then 105 yield a single
                        // declaration with reason cantonChange.
                        foreach (AALStrukTransELMQST qst in vListELMMA)
                        {
                            if (qst.MitarbeiterQST is not null)
                            {
                                // IS-918: Nur melden, wenn Flag gesetzt ist
                                if (qst.MitarbeiterQST.AMAMQSTEMAEintrittsGrundMelden == true)
                                {
                                    // A set report flag without a reason code produces nothing, so
                                    // the flag alone is not enough to report an entry.
                                    if (qst.MitarbeiterQST.AMAMQSTEintrittsGrund.HasValue)
                                    {
                                        // ValidAsOf falls back to the default value of its type
                                        // when no valid-from date is stored.
                                        DeclarationCategoryDetailEntryType vDeklaration = new()
                                        {
                                            ValidAsOf = qst.MitarbeiterQST.AMAMQSTEMAEintrittsGrundGueltigAb.GetValueOrDefault(),
                                        };

                                        // Only codes 100, 105 and 110 are mapped; any other code
                                        // still returns a declaration, with Reason left at its
                                        // default enumeration value.
                                        switch (qst.MitarbeiterQST.AMAMQSTEintrittsGrund)
                                        {
                                            case 100:
                                                vDeklaration.Reason = DeclarationCategoryReasonEntryType.entryCompany;
                                                break;

                                            case 110:
                                                vDeklaration.Reason = DeclarationCategoryReasonEntryType.others;
                                                break;

                                            case 105:
                                                vDeklaration.Reason = DeclarationCategoryReasonEntryType.cantonChange;
                                                break;
                                        }

                                        vMonatsMeldung = vDeklaration;
                                    }
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the innermost exception, for example a record whose Mitarbeiter is null
                // throwing inside the filter, and lets the method return null or the last
                // declaration built.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            }

            return vMonatsMeldung;
        }

        /// <summary>
        /// Returns the withdrawal declaration for one employee and canton, following the same rules
        /// as the entry builder but with withdrawal flags, dates and codes.
        /// </summary>
        private static DeclarationCategoryDetailWithdrawalType MonatsmeldungQSTEMAAustritt(List<AALStrukTransELMQST> pListEMAQST, int pMitarbeiterID, string pKantonCD)
        {
            DeclarationCategoryDetailWithdrawalType vMonatsMeldung = null;

            try
            {
                if (pListEMAQST is not null && pListEMAQST.Count > 0)
                {
                    // Because && binds tighter than ||, a record matches if the canton is current
                    // and no old canton is recorded, or if the old canton equals the requested
                    // one. With current canton B and old canton A, the record counts for A but not
                    // for B, so a canton change is reported as a withdrawal from the old canton.
                    // If the current canton matches and the old-canton field is null, Trim throws
                    // and the catch returns null.
                    List<AALStrukTransELMQST> vListELMMA = new(pListEMAQST.Where(w => w.Mitarbeiter.AMAMIMitarbeiterID == pMitarbeiterID && (w.QSTKantonCD == pKantonCD && w.QSTKantonCDAltKantonswechsel.Trim() == string.Empty || w.QSTKantonCDAltKantonswechsel == pKantonCD)));

                    if (vListELMMA is not null && vListELMMA.Count > 0)
                    {
                        // As with entries, each qualifying record overwrites the result, and the
                        // last one in list order is returned.
                        foreach (AALStrukTransELMQST qst in vListELMMA)
                        {
                            if (qst.MitarbeiterQST is not null)
                            {
                                // IS-918: Nur melden, wenn Flag gesetzt ist
                                if (qst.MitarbeiterQST.AMAMQSTEMAAustrittsGrundMelden == true)
                                {
                                    // The report flag needs a reason code as well; without one the
                                    // record is skipped.
                                    if (qst.MitarbeiterQST.AMAMQSTAustrittsGrund.HasValue)
                                    {
                                        DeclarationCategoryDetailWithdrawalType vDeklaration = new()
                                        {
                                            ValidAsOf = qst.MitarbeiterQST.AMAMQSTEMAAustrittsGrundGueltigAb.GetValueOrDefault(),
                                        };

                                        // Codes 300, 305, 310, 320 and 325 are mapped; an unmapped
                                        // code keeps the declaration but leaves Reason at its
                                        // enumeration default.
                                        switch (qst.MitarbeiterQST.AMAMQSTAustrittsGrund)
                                        {
                                            case 300:
                                                vDeklaration.Reason = DeclarationCategoryReasonWithdrawalType.withdrawalCompany;
                                                break;

                                            case 305:
                                                vDeklaration.Reason = DeclarationCategoryReasonWithdrawalType.naturalization;
                                                break;

                                            case 310:
                                                vDeklaration.Reason = DeclarationCategoryReasonWithdrawalType.settledC;
                                                break;

                                            case 325:
                                                vDeklaration.Reason = DeclarationCategoryReasonWithdrawalType.others;
                                                break;

                                            case 320:
                                                vDeklaration.Reason = DeclarationCategoryReasonWithdrawalType.cantonChange;
                                                break;
                                        }

                                        vMonatsMeldung = vDeklaration;
                                    }
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed, so a failure yields null or the last withdrawal built
                // before it.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            }

            return vMonatsMeldung;
        }

        /// <summary>
        /// Collects mutation declarations for one employee across all of that employee's records,
        /// with no canton filter. The result is never null: it is empty when nothing qualifies.
        /// </summary>
        private static List<DeclarationCategoryDetailMutationType> MonatsmeldungQSTEMAMutationen(List<AALStrukTransELMQST> pListEMAQST, int pMitarbeiterID)
        {
            // Created outside the try, so an exception partway through still returns the
            // declarations added before it.
            List<DeclarationCategoryDetailMutationType> vListDeklarationen = new();

            try
            {
                if (pListEMAQST is not null && pListEMAQST.Count > 0)
                {
                    List<AALStrukTransELMQST> vListELMMA = new(pListEMAQST.Where(w => w.Mitarbeiter.AMAMIMitarbeiterID == pMitarbeiterID));

                    if (vListELMMA is not null && vListELMMA.Count > 0)
                    {
                        foreach (AALStrukTransELMQST qst in vListELMMA)
                        {
                            // Records without QST data cannot carry mutation flags and are
                            // skipped, not treated as errors.
                            if (qst.MitarbeiterQST is null)
                            {
                                continue;
                            }

                            // IS-918: Nur melden, wenn Flag gesetzt ist
                            if (qst.MitarbeiterQST.AMAMQSTEMAMutZivilstandMelden == true)
                            {
                                // Reason is fixed by which flag is set rather than by a numeric
                                // code, so no code mapping is needed here.
                                DeclarationCategoryDetailMutationType vDeklaration = new()
                                {
                                    ValidAsOf = qst.MitarbeiterQST.AMAMQSTEMAMutZivilstandGueltigAb.GetValueOrDefault(),
                                    Reason = DeclarationCategoryReasonMutationType.civilstate
                                };

                                vListDeklarationen.Add(vDeklaration);
                            }

                            // IS-918: Nur melden, wenn Flag gesetzt ist
                            if (qst.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerMelden == true)
                            {
                                // Partner-work changes use their own valid-from date, which may
                                // differ from the other mutations of the same record.
                                DeclarationCategoryDetailMutationType vDeklaration = new()
                                {
                                    ValidAsOf = qst.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerGueltigAb.GetValueOrDefault(),
                                    Reason = DeclarationCategoryReasonMutationType.partnerWork
                                };

                                vListDeklarationen.Add(vDeklaration);
                            }

                            // IS-918: Nur melden, wenn Flag gesetzt ist
                            if (qst.MitarbeiterQST.AMAMQSTEMAMutWohnadresseMelden == true)
                            {
                                // Residence change, dated by its own valid-from field.
                                DeclarationCategoryDetailMutationType vDeklaration = new()
                                {
                                    ValidAsOf = qst.MitarbeiterQST.AMAMQSTEMAMutWohnadresseGueltigAb.GetValueOrDefault(),
                                    Reason = DeclarationCategoryReasonMutationType.residence
                                };

                                vListDeklarationen.Add(vDeklaration);
                            }

                            // IS-918: Nur melden, wenn Flag gesetzt ist
                            if (qst.MitarbeiterQST.AMAMQSTEMAMutKinderabzugMelden == true)
                            {
                                // Children-deduction change, dated by its own valid-from field.
                                DeclarationCategoryDetailMutationType vDeklaration = new()
                                {
                                    ValidAsOf = qst.MitarbeiterQST.AMAMQSTEMAMutKinderabzugGueltigAb.GetValueOrDefault(),
                                    Reason = DeclarationCategoryReasonMutationType.childrenDeduction
                                };

                                vListDeklarationen.Add(vDeklaration);
                            }

                            // IS-918: Nur melden, wenn Flag gesetzt ist
                            if (qst.MitarbeiterQST.AMAMQSTEMAMutKirchensteuerMelden == true)
                            {
                                // Church-tax change, dated by its own valid-from field.
                                DeclarationCategoryDetailMutationType vDeklaration = new()
                                {
                                    ValidAsOf = qst.MitarbeiterQST.AMAMQSTEMAMutKirchensteuerGueltigAb.GetValueOrDefault(),
                                    Reason = DeclarationCategoryReasonMutationType.churchTax
                                };

                                vListDeklarationen.Add(vDeklaration);
                            }

                            // IS-918: Nur melden, wenn Flag gesetzt ist
                            if(qst.MitarbeiterQST.AMAMQSTEMAMutAndereMelden == true)
                            {
                                // Catch-all mutation, added whenever its flag is set, whatever
                                // else the record reports.
                                DeclarationCategoryDetailMutationType vDeklaration = new()
                                {
                                    ValidAsOf = qst.MitarbeiterQST.AMAMQSTEMAMutAndereGueltigAb.GetValueOrDefault(),
                                    Reason = DeclarationCategoryReasonMutationType.others
                                };

                                vListDeklarationen.Add(vDeklaration);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed; the partially filled list is still returned.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            }

            return vListDeklarationen;
        }
        #endregion


        /// <summary>
        ///  Deklarationsgrund beim QST-Korrekturlauf
        /// </summary>
        private static DeclarationCategoryType QSTKorrekturGrund(List<AMAMOLOQSTKorrekturDetail> pListKorrekturDetail, string pAktuellerKanton)
        {
            // Returns null for a null or empty list. Otherwise it returns an object even when no
            // row falls into any group, in which case Entry, Withdrawal and Mutation all stay
            // unset.
            DeclarationCategoryType vRetKorrekturDetail = null;

            try
            {
                if (pListKorrekturDetail is not null && pListKorrekturDetail.Count > 0)
                {
                    vRetKorrekturDetail = new();

                    //Gruppe Eintritt
                    List<AMAMOLOQSTKorrekturDetail> vListKorrekturEintritt = new(pListKorrekturDetail.Where(w => w.AMAQKDMutationsTyp == 10 && w.AMAQKDDeklarationsKategorie == 100));
                    if (vListKorrekturEintritt is not null && vListKorrekturEintritt.Count > 0)
                    {
                        // One entry object is shared by all entry rows, so each row overwrites the
                        // previous one.
                        DeclarationCategoryDetailEntryType vEintritt = new();

                        foreach (AMAMOLOQSTKorrekturDetail qstKorrektur in vListKorrekturEintritt)
                        {
                            // The date always comes from the last row, but Reason changes only on
                            // a mapped code. For a row with code 105 followed by a row with code
                            // 999, the result has the second row's date and reason cantonChange.
                            vEintritt.ValidAsOf = qstKorrektur.AMAQKDGueltigAb.GetValueOrDefault();
                            // Entry codes use the same mapping as MonatsmeldungQSTEMAEintritt:
                            // 100, 105 and 110.
                            switch (qstKorrektur.AMAQKDKorrekturGrund)
                            {
                                case 100:
                                    vEintritt.Reason = DeclarationCategoryReasonEntryType.entryCompany;
                                    break;
                                case 110:
                                    vEintritt.Reason = DeclarationCategoryReasonEntryType.others;
                                    break;
                                case 105:
                                    vEintritt.Reason = DeclarationCategoryReasonEntryType.cantonChange;
                                    break;
                            }
                        }

                        vRetKorrekturDetail.Entry = vEintritt;
                    }

                    // Gruppe Austritt
                    List<AMAMOLOQSTKorrekturDetail> vListKorrekturAustritt = new(pListKorrekturDetail.Where(w => w.AMAQKDMutationsTyp == 10 && w.AMAQKDDeklarationsKategorie == 300));
                    if (vListKorrekturAustritt is not null && vListKorrekturAustritt.Count > 0)
                    {
                        // Withdrawal rows also share one object, with the same last-row-wins
                        // behaviour for the date.
                        DeclarationCategoryDetailWithdrawalType vAustritt = new();

                        foreach (AMAMOLOQSTKorrekturDetail qstKorrektur in vListKorrekturAustritt)
                        {
                            vAustritt.ValidAsOf = qstKorrektur.AMAQKDGueltigAb.GetValueOrDefault();
                            // Same code mapping as MonatsmeldungQSTEMAAustritt: 300, 305, 310, 320
                            // and 325.
                            switch (qstKorrektur.AMAQKDKorrekturGrund)
                            {
                                case 300:
                                    vAustritt.Reason = DeclarationCategoryReasonWithdrawalType.withdrawalCompany;
                                    break;
                                case 305:
                                    vAustritt.Reason = DeclarationCategoryReasonWithdrawalType.naturalization;
                                    break;
                                case 310:
                                    vAustritt.Reason = DeclarationCategoryReasonWithdrawalType.settledC;
                                    break;
                                case 325:
                                    vAustritt.Reason = DeclarationCategoryReasonWithdrawalType.others;
                                    break;
                                case 320:
                                    vAustritt.Reason = DeclarationCategoryReasonWithdrawalType.cantonChange;
                                    break;
                            }
                        }

                        vRetKorrekturDetail.Withdrawal = vAustritt;
                    }

                    // Gruppe Mutationen
                    List<AMAMOLOQSTKorrekturDetail> vListKorrekturMutation = new(pListKorrekturDetail.Where(w => w.AMAQKDMutationsTyp == 10 && w.AMAQKDDeklarationsKategorie == 200));
                    if (vListKorrekturMutation is not null && vListKorrekturMutation.Count > 0)
                    {
                        List<DeclarationCategoryDetailMutationType> vListMutation = new();

                        // Unlike entry and withdrawal, each mutation row becomes its own
                        // declaration, so the order and count of rows carry over to the output.
                        foreach (AMAMOLOQSTKorrekturDetail qstKorrektur in vListKorrekturMutation)
                        {
                            DeclarationCategoryDetailMutationType vMutation = new();

                            vMutation.ValidAsOf = qstKorrektur.AMAQKDGueltigAb.GetValueOrDefault();
                            // Mutation codes 200, 205, 220, 225, 230 and 240 are mapped; any other
                            // code still adds a declaration with the default Reason.
                            switch (qstKorrektur.AMAQKDKorrekturGrund)
                            {
                                case 200:
                                    vMutation.Reason = DeclarationCategoryReasonMutationType.civilstate;
                                    break;
                                case 205:
                                    vMutation.Reason = DeclarationCategoryReasonMutationType.partnerWork;
                                    break;
                                case 220:
                                    vMutation.Reason = DeclarationCategoryReasonMutationType.residence;
                                    break;
                                case 225:
                                    vMutation.Reason = DeclarationCategoryReasonMutationType.childrenDeduction;
                                    break;
                                case 230:
                                    vMutation.Reason = DeclarationCategoryReasonMutationType.churchTax;
                                    break;
                                case 240:
                                    vMutation.Reason = DeclarationCategoryReasonMutationType.others;
                                    break;
                            }

                            vListMutation.Add(vMutation);
                        }
                        // Set only after the loop finishes, so an exception inside the loop leaves
                        // Mutation unset while Entry and Withdrawal keep what was already
                        // assigned.
                        vRetKorrekturDetail.Mutation = new(vListMutation);
                    }
                }

            }
            catch (Exception ex)
            {
                // The returned object may be partly filled if a group failed after
                // vRetKorrekturDetail was created.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            }

            return vRetKorrekturDetail;
        }


    }
}
