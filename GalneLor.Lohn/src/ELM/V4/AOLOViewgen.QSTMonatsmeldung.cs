/*
 * Turns per-employee QST records and QST correction details into the entry, withdrawal and
 * mutation elements of a declaration category, and tests whether an old and a new QST category
 * differ. The entry and withdrawal builders narrow a list of AALStrukTransELMQST to one employee
 * and canton and return a single element taken from the last qualifying record. The mutation
 * builder narrows only by employee and emits one element per report flag that is set.
 * QSTKorrekturGrund instead reads correction details and fills all three parts of one
 * DeclarationCategoryType. Every method maps stored integers onto the generated reason enums by
 * comparing them with cast internal enum values, and catches exceptions, logs the innermost one
 * and returns its current result rather than throwing.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.Version_4;
using Brirelio.Transmitter._20130514.Reference;
using GalneLor.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Lohn.ELM.V4
{
    /// <summary>
    /// Viewgen für ELM-Version 4
    /// </summary>
    public static partial class AOLOViewgen
    {
        /// <summary>
        /// Prüft, ob sich die QST-Kategorie geändert hat.
        /// </summary>
        /// <param name="pQSTKategrieGeaendert">Einlesen des Structs AALStrukViewgenQSTKategorieGeaendert.</param>
        /// <returns>Retourniert true/false, wenn sich die QST-Kategorie geändert hat.</returns>
        private static bool HatQSTKategorieGeaendert(AALStrukViewgenQSTKategorieGeaendert pQSTKategrieGeaendert)
        {
            // Starts as false, so a null argument, a category type outside the three handled
            // cases, or a caught exception all report "unchanged".
            bool bRetGeaendert = false;
            try
            {
                // A null argument skips every comparison and falls through to return false.
                if (pQSTKategrieGeaendert != null)
                {
                    // A different category type counts as a change on its own, without looking at
                    // the type-specific values; for example ALT of type QSTCodeAutomatisch against
                    // NEU of type QSTOffeneKategorie returns true even if every other field is
                    // equal.
                    if (pQSTKategrieGeaendert.QSTKategorieALT.QSTCodeKategorieTyp != pQSTKategrieGeaendert.QSTKategorieNEU.QSTCodeKategorieTyp)
                    {
                        bRetGeaendert = true;
                    }
                    else
                    {
                        // The types are equal from here on, so only the value that belongs to that
                        // type is compared and the other two fields are ignored; a differing
                        // QSTOffeneKategorie under type QSTCodeAutomatisch therefore yields false.
                        // A shared type value matching none of the three branches also leaves the
                        // result false.
                        if (pQSTKategrieGeaendert.QSTKategorieALT.QSTCodeKategorieTyp == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTCodeKategorieTypKorrektur.QSTCodeAutomatisch)
                        {
                            // Under QSTCodeAutomatisch only the two QSTCode values decide the
                            // result.
                            if (pQSTKategrieGeaendert.QSTKategorieALT.QSTCode != pQSTKategrieGeaendert.QSTKategorieNEU.QSTCode)
                            {
                                bRetGeaendert = true;
                            }
                        }
                        else if (pQSTKategrieGeaendert.QSTKategorieALT.QSTCodeKategorieTyp == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTCodeKategorieTypKorrektur.QSTVordefinierteKategorie)
                        {
                            // Under QSTVordefinierteKategorie only the predefined-category values
                            // are compared.
                            if (pQSTKategrieGeaendert.QSTKategorieALT.QSTVordefinierteKategorie != pQSTKategrieGeaendert.QSTKategorieNEU.QSTVordefinierteKategorie)
                            {
                                bRetGeaendert = true;
                            }
                        }
                        else if (pQSTKategrieGeaendert.QSTKategorieALT.QSTCodeKategorieTyp == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTCodeKategorieTypKorrektur.QSTOffeneKategorie)
                        {
                            // Under QSTOffeneKategorie only the open-category values are compared.
                            if (pQSTKategrieGeaendert.QSTKategorieALT.QSTOffeneKategorie != pQSTKategrieGeaendert.QSTKategorieNEU.QSTOffeneKategorie)
                            {
                                bRetGeaendert = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // GetBaseException writes the innermost exception to the log; the method then
                // returns whatever the flag held, so a failure is reported to the caller as no
                // change.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            return bRetGeaendert;
        }

        /// <summary>
        /// Erstellt die Monatsmeldung -> QST-Eintritt
        /// </summary>
        /// <param name="pListEMAQST">Einlesen des Structs AALStrukTransELMQST</param>
        /// <param name="pMitarbeiterID">Einlesen der Mitarbeiter-ID</param>
        /// <param name="pKantonCD">Einlesen des Kantons.</param>
        /// <returns>Retourniert den Generic-Type DeclarationCategoryDetailEntryType</returns>
        private static DeclarationCategoryDetailEntryType MonatsmeldungQSTEMAEintritt(List<AALStrukTransELMQST> pListEMAQST, int pMitarbeiterID, string pKantonCD)
        {
            // Stays null when the list is null or empty, no record passes the filter, no record is
            // flagged for an entry report with a reason, or an exception occurs.
            DeclarationCategoryDetailEntryType objRetEntry = null;
            try
            {
                if (pListEMAQST != null && pListEMAQST.Count > 0)
                {
                    // Keeps only records of this employee in exactly this canton; a record of the
                    // same employee under another QSTKantonCD is ignored.
                    List<AALStrukTransELMQST> listEMAMitarbeiterQST = new List<AALStrukTransELMQST>(pListEMAQST.Where(w => w.Mitarbeiter.AMAMIMitarbeiterID == pMitarbeiterID && w.QSTKantonCD == pKantonCD));
                    if (listEMAMitarbeiterQST != null && listEMAMitarbeiterQST.Count > 0)
                    {
                        // Every qualifying record replaces the previous result, so with two
                        // qualifying records the second one's date and reason are returned.
                        foreach (AALStrukTransELMQST objEMQSTMitarbeiterQSTEintritt in listEMAMitarbeiterQST)
                        {
                            if (objEMQSTMitarbeiterQSTEintritt.MitarbeiterQST != null)
                            {
                                // Only records flagged for an entry report and carrying an entry
                                // reason produce an entry; other records leave the current result
                                // as it is.
                                if (objEMQSTMitarbeiterQSTEintritt.MitarbeiterQST.AMAMQSTEMAEintrittsGrundMelden == true)
                                {
                                    if (objEMQSTMitarbeiterQSTEintritt.MitarbeiterQST.AMAMQSTEintrittsGrund != null)
                                    {
                                        objRetEntry = new DeclarationCategoryDetailEntryType();
                                        // ValidAsOf takes the entry reason's valid-from date; a
                                        // missing date becomes the default DateTime value instead
                                        // of excluding the record.
                                        DeclarationCategoryDetailEntryType objRetDeclarationCategoryDetailEntryType = new DeclarationCategoryDetailEntryType
                                        {
                                            ValidAsOf = objEMQSTMitarbeiterQSTEintritt.MitarbeiterQST.AMAMQSTEMAEintrittsGrundGueltigAb.GetValueOrDefault(),
                                        };
                                        // The stored integer is matched against the cast
                                        // AMAMOEnumQSTEintrittsGrund values; an integer matching
                                        // none of the three leaves Reason unset, yet the entry is
                                        // still returned.
                                        if (objEMQSTMitarbeiterQSTEintritt.MitarbeiterQST.AMAMQSTEintrittsGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTEintrittsGrund.EintrittUnternehmen)
                                        {
                                            objRetDeclarationCategoryDetailEntryType.Reason = DeclarationCategoryReasonEntryType.entryCompany;
                                        }
                                        else if (objEMQSTMitarbeiterQSTEintritt.MitarbeiterQST.AMAMQSTEintrittsGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTEintrittsGrund.Andere)
                                        {
                                            objRetDeclarationCategoryDetailEntryType.Reason = DeclarationCategoryReasonEntryType.others;
                                        }
                                        else if (objEMQSTMitarbeiterQSTEintritt.MitarbeiterQST.AMAMQSTEintrittsGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTEintrittsGrund.Kantonswechsel)
                                        {
                                            objRetDeclarationCategoryDetailEntryType.Reason = DeclarationCategoryReasonEntryType.cantonChange;
                                        }
                                        objRetEntry = objRetDeclarationCategoryDetailEntryType;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            return objRetEntry;
        }

        /// <summary>
        /// Erstellt die Monatsmeldung -> QST-Austritt
        /// </summary>
        /// <param name="pListEMAQST">Einlesen des Structs AALStrukTransELMQST</param>
        /// <param name="pMitarbeiterID">Einlesen der Mitarbeiter-ID</param>
        /// <param name="pKantonCD">Einlesen des Kantons.</param>
        /// <returns>Retourniert den Generic-Type DeclarationCategoryDetailWithdrawalType</returns>
        private static DeclarationCategoryDetailWithdrawalType MonatsmeldungQSTEMAAustritt(List<AALStrukTransELMQST> pListEMAQST, int pMitarbeiterID, string pKantonCD)
        {
            // Stays null under the same conditions as the entry builder: no matching record, no
            // withdrawal flag, no withdrawal reason, or a caught exception.
            DeclarationCategoryDetailWithdrawalType objRetWithdrawal = null;
            try
            {
                if (pListEMAQST != null && pListEMAQST.Count > 0)
                {
                    // Because && binds tighter than ||, a record passes when it belongs to the
                    // employee and either has QSTKantonCD equal to pKantonCD with a blank or
                    // whitespace-only QSTKantonCDAltKantonswechsel, or has pKantonCD as its
                    // QSTKantonCDAltKantonswechsel. Example: a record with QSTKantonCD "A" and old
                    // canton "B" is selected for pKantonCD "B" but not for "A".
                    List<AALStrukTransELMQST> listEMAMitarbeiterQST = new List<AALStrukTransELMQST>(pListEMAQST.Where(w => w.Mitarbeiter.AMAMIMitarbeiterID == pMitarbeiterID && (w.QSTKantonCD == pKantonCD && w.QSTKantonCDAltKantonswechsel.Trim() == string.Empty || w.QSTKantonCDAltKantonswechsel == pKantonCD)));
                    if (listEMAMitarbeiterQST != null && listEMAMitarbeiterQST.Count > 0)
                    {
                        // As with entries, each qualifying record overwrites the previous result,
                        // so the last one in list order is returned.
                        foreach (AALStrukTransELMQST objEMQSTMitarbeiterQSTAustritt in listEMAMitarbeiterQST)
                        {
                            if (objEMQSTMitarbeiterQSTAustritt.MitarbeiterQST != null)
                            {
                                // Only records flagged for a withdrawal report and carrying a
                                // withdrawal reason produce a withdrawal.
                                if (objEMQSTMitarbeiterQSTAustritt.MitarbeiterQST.AMAMQSTEMAAustrittsGrundMelden == true)
                                {
                                    if (objEMQSTMitarbeiterQSTAustritt.MitarbeiterQST.AMAMQSTAustrittsGrund != null)
                                    {
                                        objRetWithdrawal = new DeclarationCategoryDetailWithdrawalType();
                                        // ValidAsOf takes the withdrawal reason's valid-from date;
                                        // a missing date becomes the default DateTime value.
                                        DeclarationCategoryDetailWithdrawalType objRetDeclarationCategoryDetailWithdrawalType = new DeclarationCategoryDetailWithdrawalType
                                        {
                                            ValidAsOf = objEMQSTMitarbeiterQSTAustritt.MitarbeiterQST.AMAMQSTEMAAustrittsGrundGueltigAb.GetValueOrDefault(),
                                        };
                                        // Six stored reasons are mapped onto withdrawal reasons;
                                        // any other integer leaves Reason unset while the
                                        // withdrawal is still returned.
                                        if (objEMQSTMitarbeiterQSTAustritt.MitarbeiterQST.AMAMQSTAustrittsGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTAustrittsGrund.AustrittUnternehmen)
                                        {
                                            objRetDeclarationCategoryDetailWithdrawalType.Reason = DeclarationCategoryReasonWithdrawalType.withdrawalCompany;
                                        }
                                        else if (objEMQSTMitarbeiterQSTAustritt.MitarbeiterQST.AMAMQSTAustrittsGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTAustrittsGrund.Einbuergerung)
                                        {
                                            objRetDeclarationCategoryDetailWithdrawalType.Reason = DeclarationCategoryReasonWithdrawalType.naturalization;
                                        }
                                        else if (objEMQSTMitarbeiterQSTAustritt.MitarbeiterQST.AMAMQSTAustrittsGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTAustrittsGrund.NiederlassungC)
                                        {
                                            objRetDeclarationCategoryDetailWithdrawalType.Reason = DeclarationCategoryReasonWithdrawalType.settledC;
                                        }
                                        else if (objEMQSTMitarbeiterQSTAustritt.MitarbeiterQST.AMAMQSTAustrittsGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTAustrittsGrund.TemporaereAnstellung)
                                        {
                                            objRetDeclarationCategoryDetailWithdrawalType.Reason = DeclarationCategoryReasonWithdrawalType.temporary;
                                        }
                                        else if (objEMQSTMitarbeiterQSTAustritt.MitarbeiterQST.AMAMQSTAustrittsGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTAustrittsGrund.Andere)
                                        {
                                            objRetDeclarationCategoryDetailWithdrawalType.Reason = DeclarationCategoryReasonWithdrawalType.others;
                                        }
                                        else if (objEMQSTMitarbeiterQSTAustritt.MitarbeiterQST.AMAMQSTAustrittsGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTAustrittsGrund.Kantonswechsel)
                                        {
                                            objRetDeclarationCategoryDetailWithdrawalType.Reason = DeclarationCategoryReasonWithdrawalType.cantonChange;
                                        }
                                        objRetWithdrawal = objRetDeclarationCategoryDetailWithdrawalType;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            return objRetWithdrawal;
        }

        /// <summary>
        /// Erstellt die Monatsmeldung -> QST-Mutationen
        /// </summary>
        /// <param name="pListEMAQST">Einlesen des Structs AALStrukTransELMQST</param>
        /// <param name="pMitarbeiterID">Einlesen der Mitarbeiter-ID</param>
        /// <returns>Retourniert eine Liste des Generic-Type DeclarationCategoryDetailMutationType</returns>
        private static List<DeclarationCategoryDetailMutationType> MonatsmeldungQSTEMAMutationen(List<AALStrukTransELMQST> pListEMAQST, int pMitarbeiterID)
        {
            // Created before the try, so the method always returns a list: empty when there is
            // nothing to report, and holding the items added so far if an exception interrupts the
            // loop.
            List<DeclarationCategoryDetailMutationType> objRetQSTMutationen = new List<DeclarationCategoryDetailMutationType>();
            try
            {
                if (pListEMAQST != null && pListEMAQST.Count > 0)
                {
                    // Filters by employee only; unlike the entry and withdrawal builders there is
                    // no canton condition, so mutations from all of the employee's records are
                    // collected.
                    List<AALStrukTransELMQST> listEMAMitarbeiterQST = new List<AALStrukTransELMQST>(pListEMAQST.Where(w => w.Mitarbeiter.AMAMIMitarbeiterID == pMitarbeiterID));
                    if (listEMAMitarbeiterQST != null && listEMAMitarbeiterQST.Count > 0)
                    {
                        // Each record can contribute up to nine items, one per set flag, in the
                        // fixed order of the checks below; a record with only the civil-state and
                        // residence flags set yields civilstate then residence, and a second such
                        // record appends two more.
                        foreach (AALStrukTransELMQST objEMQSTMitarbeiterQSTMutationen in listEMAMitarbeiterQST)
                        {
                            // Records without QST data are skipped so the remaining records are
                            // still processed.
                            if (objEMQSTMitarbeiterQSTMutationen.MitarbeiterQST == null)
                            {
                                continue;
                            }
                            // The checks are independent ifs, not else-ifs, so several flags on
                            // one record each produce their own item.
                            if (objEMQSTMitarbeiterQSTMutationen.MitarbeiterQST.AMAMQSTEMAMutZivilstandMelden == true)
                            {
                                // Each item's ValidAsOf comes from the valid-from date belonging
                                // to the same flag; a null date becomes the default DateTime
                                // value.
                                DeclarationCategoryDetailMutationType objRetDeclarationCategoryQSTMutation = new DeclarationCategoryDetailMutationType
                                {
                                    ValidAsOf = objEMQSTMitarbeiterQSTMutationen.MitarbeiterQST.AMAMQSTEMAMutZivilstandGueltigAb.GetValueOrDefault(),
                                    Reason = DeclarationCategoryReasonMutationType.civilstate,
                                };
                                objRetQSTMutationen.Add(objRetDeclarationCategoryQSTMutation);
                            }
                            if (objEMQSTMitarbeiterQSTMutationen.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerMelden == true)
                            {
                                DeclarationCategoryDetailMutationType objRetDeclarationCategoryQSTMutation = new DeclarationCategoryDetailMutationType
                                {
                                    ValidAsOf = objEMQSTMitarbeiterQSTMutationen.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerGueltigAb.GetValueOrDefault(),
                                    Reason = DeclarationCategoryReasonMutationType.partnerWork,
                                };
                                objRetQSTMutationen.Add(objRetDeclarationCategoryQSTMutation);
                            }
                            // partnerWorkIT has its own flag and date, separate from the
                            // partner-work flag checked just before, so both can be reported for
                            // one record.
                            if (objEMQSTMitarbeiterQSTMutationen.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerITMelden == true)
                            {
                                DeclarationCategoryDetailMutationType objRetDeclarationCategoryQSTMutation = new DeclarationCategoryDetailMutationType
                                {
                                    ValidAsOf = objEMQSTMitarbeiterQSTMutationen.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerITGueltigAb.GetValueOrDefault(),
                                    Reason = DeclarationCategoryReasonMutationType.partnerWorkIT,
                                };
                                objRetQSTMutationen.Add(objRetDeclarationCategoryQSTMutation);
                            }
                            if (objEMQSTMitarbeiterQSTMutationen.MitarbeiterQST.AMAMQSTEMAMutNebenerwerbMelden == true)
                            {
                                DeclarationCategoryDetailMutationType objRetDeclarationCategoryQSTMutation = new DeclarationCategoryDetailMutationType
                                {
                                    ValidAsOf = objEMQSTMitarbeiterQSTMutationen.MitarbeiterQST.AMAMQSTEMAMutNebenerwerbGueltigAb.GetValueOrDefault(),
                                    Reason = DeclarationCategoryReasonMutationType.sideline,
                                };
                                objRetQSTMutationen.Add(objRetDeclarationCategoryQSTMutation);
                            }
                            if (objEMQSTMitarbeiterQSTMutationen.MitarbeiterQST.AMAMQSTEMAMutWohnadresseMelden == true)
                            {
                                DeclarationCategoryDetailMutationType objRetDeclarationCategoryQSTMutation = new DeclarationCategoryDetailMutationType
                                {
                                    ValidAsOf = objEMQSTMitarbeiterQSTMutationen.MitarbeiterQST.AMAMQSTEMAMutWohnadresseGueltigAb.GetValueOrDefault(),
                                    Reason = DeclarationCategoryReasonMutationType.residence,
                                };
                                objRetQSTMutationen.Add(objRetDeclarationCategoryQSTMutation);
                            }
                            if (objEMQSTMitarbeiterQSTMutationen.MitarbeiterQST.AMAMQSTEMAMutKinderabzugMelden == true)
                            {
                                DeclarationCategoryDetailMutationType objRetDeclarationCategoryQSTMutation = new DeclarationCategoryDetailMutationType
                                {
                                    ValidAsOf = objEMQSTMitarbeiterQSTMutationen.MitarbeiterQST.AMAMQSTEMAMutKinderabzugGueltigAb.GetValueOrDefault(),
                                    Reason = DeclarationCategoryReasonMutationType.childrenDeduction,
                                };
                                objRetQSTMutationen.Add(objRetDeclarationCategoryQSTMutation);
                            }
                            if (objEMQSTMitarbeiterQSTMutationen.MitarbeiterQST.AMAMQSTEMAMutKirchensteuerMelden == true)
                            {
                                DeclarationCategoryDetailMutationType objRetDeclarationCategoryQSTMutation = new DeclarationCategoryDetailMutationType
                                {
                                    ValidAsOf = objEMQSTMitarbeiterQSTMutationen.MitarbeiterQST.AMAMQSTEMAMutKirchensteuerGueltigAb.GetValueOrDefault(),
                                    Reason = DeclarationCategoryReasonMutationType.churchTax,
                                };
                                objRetQSTMutationen.Add(objRetDeclarationCategoryQSTMutation);
                            }
                            if (objEMQSTMitarbeiterQSTMutationen.MitarbeiterQST.AMAMQSTEMAMutBeschaeftigungsgradMelden == true)
                            {
                                DeclarationCategoryDetailMutationType objRetDeclarationCategoryQSTMutation = new DeclarationCategoryDetailMutationType
                                {
                                    ValidAsOf = objEMQSTMitarbeiterQSTMutationen.MitarbeiterQST.AMAMQSTEMAMutBeschaeftigungsgradGueltigAb.GetValueOrDefault(),
                                    Reason = DeclarationCategoryReasonMutationType.activityRate,
                                };
                                objRetQSTMutationen.Add(objRetDeclarationCategoryQSTMutation);
                            }
                            // The others reason is checked last, so it is always the final item a
                            // record contributes.
                            if (objEMQSTMitarbeiterQSTMutationen.MitarbeiterQST.AMAMQSTEMAMutAndereMelden == true)
                            {
                                DeclarationCategoryDetailMutationType objRetDeclarationCategoryQSTMutation = new DeclarationCategoryDetailMutationType
                                {
                                    ValidAsOf = objEMQSTMitarbeiterQSTMutationen.MitarbeiterQST.AMAMQSTEMAMutAndereGueltigAb.GetValueOrDefault(),
                                    Reason = DeclarationCategoryReasonMutationType.others,
                                };
                                objRetQSTMutationen.Add(objRetDeclarationCategoryQSTMutation);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logging and returning the partial list means an exception drops the rest of the
                // current record and all later records without the caller being told.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            return objRetQSTMutationen;
        }


        /// <summary>
        /// Prüft, ob Einträge vorhanden sind. 
        /// </summary>
        /// <param name="pListKorrekturDetail">Einlesen der Liste des Typs AMAMOLOQSTKorrekturDetail</param>
        /// <param name="pAktuellerKanton">Einlesen des aktuellen Kanton</param>
        /// <returns>Retourniert bei Erfolg den Generic-Type DeclarationCategoryType <para />
        /// - Bei Misserfolg retourniert er null.</returns>
        private static DeclarationCategoryType QSTKorrekturGrund(List<AMAMOLOQSTKorrekturDetail> pListKorrekturDetail, string pAktuellerKanton)
        {
            // Null is returned only when the input list is null or empty, or when an exception
            // occurs before the category is created.
            DeclarationCategoryType objRetCategory = null;
            try
            {
                // A non-empty list always yields a category object; if no detail has MutationsTyp
                // AusKorrektur, Entry, Withdrawal and Mutation all stay unset.
                if (pListKorrekturDetail != null && pListKorrekturDetail.Count > 0)
                {
                    objRetCategory = new DeclarationCategoryType();
                    // Entry details are those with MutationsTyp AusKorrektur and
                    // DeklarationsKategorie Eintritt; details of any other mutation type are
                    // ignored by all three sections.
                    List<AMAMOLOQSTKorrekturDetail> listKorrekturMutationEntry = new List<AMAMOLOQSTKorrekturDetail>(pListKorrekturDetail.Where(w => w.AMAQKDMutationsTyp == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsTyp.AusKorrektur && w.AMAQKDDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Eintritt));
                    if (listKorrekturMutationEntry != null && listKorrekturMutationEntry.Count > 0)
                    {
                        // One entry object serves the whole loop, so a single entry results
                        // however many details match.
                        DeclarationCategoryDetailEntryType objRetEntry = new DeclarationCategoryDetailEntryType();
                        foreach (AMAMOLOQSTKorrekturDetail objKorrekturDetailEntry in listKorrekturMutationEntry)
                        {
                            // The date is overwritten by every detail, but Reason only when the
                            // integer matches; for details [Andere, unmatched value] the entry
                            // carries the second detail's date and the reason others.
                            objRetEntry.ValidAsOf = objKorrekturDetailEntry.AMAQKDGueltigAb.GetValueOrDefault();
                            // The correction reason is compared against the entry-reason enum. The
                            // stored value must therefore use the same numbering as
                            // AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTEintrittsGrund.
                            if (objKorrekturDetailEntry.AMAQKDKorrekturGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTEintrittsGrund.EintrittUnternehmen)
                            {
                                objRetEntry.Reason = DeclarationCategoryReasonEntryType.entryCompany;
                            }
                            else if (objKorrekturDetailEntry.AMAQKDKorrekturGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTEintrittsGrund.Andere)
                            {
                                objRetEntry.Reason = DeclarationCategoryReasonEntryType.others;
                            }
                            else if (objKorrekturDetailEntry.AMAQKDKorrekturGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTEintrittsGrund.Kantonswechsel)
                            {
                                objRetEntry.Reason = DeclarationCategoryReasonEntryType.cantonChange;
                            }
                        }
                        // Entry is assigned only when at least one entry detail exists.
                        objRetCategory.Entry = objRetEntry;
                    }
                    // Withdrawal details are selected the same way, with DeklarationsKategorie
                    // Austritt.
                    List<AMAMOLOQSTKorrekturDetail> listKorrekturEntryWithdrawal = new List<AMAMOLOQSTKorrekturDetail>(pListKorrekturDetail.Where(w => w.AMAQKDMutationsTyp == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsTyp.AusKorrektur && w.AMAQKDDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Austritt));
                    if (listKorrekturEntryWithdrawal != null && listKorrekturEntryWithdrawal.Count > 0)
                    {
                        // Same single-object pattern as the entry: the last detail's date wins,
                        // and the reason is that of the last detail whose integer matched.
                        DeclarationCategoryDetailWithdrawalType objRetWithdrawal = new DeclarationCategoryDetailWithdrawalType();
                        foreach (AMAMOLOQSTKorrekturDetail objKorrekturDetailWithdrawal in listKorrekturEntryWithdrawal)
                        {
                            objRetWithdrawal.ValidAsOf = objKorrekturDetailWithdrawal.AMAQKDGueltigAb.GetValueOrDefault();
                            // Withdrawal details compare their correction reason with
                            // AMAMOEnumQSTAustrittsGrund, so for these rows the stored integer
                            // follows that enum's numbering.
                            if (objKorrekturDetailWithdrawal.AMAQKDKorrekturGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTAustrittsGrund.AustrittUnternehmen)
                            {
                                objRetWithdrawal.Reason = DeclarationCategoryReasonWithdrawalType.withdrawalCompany;
                            }
                            else if (objKorrekturDetailWithdrawal.AMAQKDKorrekturGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTAustrittsGrund.Einbuergerung)
                            {
                                objRetWithdrawal.Reason = DeclarationCategoryReasonWithdrawalType.naturalization;
                            }
                            else if (objKorrekturDetailWithdrawal.AMAQKDKorrekturGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTAustrittsGrund.NiederlassungC)
                            {
                                objRetWithdrawal.Reason = DeclarationCategoryReasonWithdrawalType.settledC;
                            }
                            else if (objKorrekturDetailWithdrawal.AMAQKDKorrekturGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTAustrittsGrund.TemporaereAnstellung)
                            {
                                objRetWithdrawal.Reason = DeclarationCategoryReasonWithdrawalType.temporary;
                            }
                            else if (objKorrekturDetailWithdrawal.AMAQKDKorrekturGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTAustrittsGrund.Andere)
                            {
                                objRetWithdrawal.Reason = DeclarationCategoryReasonWithdrawalType.others;
                            }
                            else if (objKorrekturDetailWithdrawal.AMAQKDKorrekturGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTAustrittsGrund.Kantonswechsel)
                            {
                                objRetWithdrawal.Reason = DeclarationCategoryReasonWithdrawalType.cantonChange;
                            }
                        }
                        objRetCategory.Withdrawal = objRetWithdrawal;
                    }
                    // Mutation details differ from the other two sections: each produces its own
                    // element, so three matching details give a three-element array in input
                    // order.
                    List<AMAMOLOQSTKorrekturDetail> listKorrekturMutationMutation = new List<AMAMOLOQSTKorrekturDetail>(pListKorrekturDetail.Where(w => w.AMAQKDMutationsTyp == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsTyp.AusKorrektur && w.AMAQKDDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Mutation));
                    if (listKorrekturMutationMutation != null && listKorrekturMutationMutation.Count > 0)
                    {
                        List<DeclarationCategoryDetailMutationType> listRetMutation = new List<DeclarationCategoryDetailMutationType>();
                        foreach (AMAMOLOQSTKorrekturDetail objKorrekturDetailMutation in listKorrekturMutationMutation)
                        {
                            // A fresh object per detail, so Reason starts unset and no reason
                            // carries over from the previous detail.
                            DeclarationCategoryDetailMutationType objRetMutation = new DeclarationCategoryDetailMutationType
                            {
                                ValidAsOf = objKorrekturDetailMutation.AMAQKDGueltigAb.GetValueOrDefault(),
                            };
                            // The reason checks are independent ifs against
                            // AMAMOEnumQSTMutationsGrund; an integer matching none of them leaves
                            // Reason unset.
                            if (objKorrekturDetailMutation.AMAQKDKorrekturGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsGrund.Zivilstand)
                            {
                                objRetMutation.Reason = DeclarationCategoryReasonMutationType.civilstate;
                            }
                            if (objKorrekturDetailMutation.AMAQKDKorrekturGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsGrund.ArbeitPartner)
                            {
                                objRetMutation.Reason = DeclarationCategoryReasonMutationType.partnerWork;
                            }
                            if (objKorrekturDetailMutation.AMAQKDKorrekturGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsGrund.ArbeitPartnerItalien)
                            {
                                objRetMutation.Reason = DeclarationCategoryReasonMutationType.partnerWorkIT;
                            }
                            if (objKorrekturDetailMutation.AMAQKDKorrekturGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsGrund.Nebenerwerb)
                            {
                                objRetMutation.Reason = DeclarationCategoryReasonMutationType.sideline;
                            }
                            if (objKorrekturDetailMutation.AMAQKDKorrekturGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsGrund.Wohnadresse)
                            {
                                objRetMutation.Reason = DeclarationCategoryReasonMutationType.residence;
                            }
                            if (objKorrekturDetailMutation.AMAQKDKorrekturGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsGrund.Kinderabzug)
                            {
                                objRetMutation.Reason = DeclarationCategoryReasonMutationType.childrenDeduction;
                            }
                            if (objKorrekturDetailMutation.AMAQKDKorrekturGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsGrund.Kirchensteuer)
                            {
                                objRetMutation.Reason = DeclarationCategoryReasonMutationType.churchTax;
                            }
                            if (objKorrekturDetailMutation.AMAQKDKorrekturGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsGrund.Beschaeftigungsgrad)
                            {
                                objRetMutation.Reason = DeclarationCategoryReasonMutationType.activityRate;
                            }
                            if (objKorrekturDetailMutation.AMAQKDKorrekturGrund == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTMutationsGrund.Andere)
                            {
                                objRetMutation.Reason = DeclarationCategoryReasonMutationType.others;
                            }
                            // Added whether or not a reason was recognised, so the array length
                            // always equals the number of matching details.
                            listRetMutation.Add(objRetMutation);
                        }
                        // Assigned only when at least one mutation detail exists, so Mutation is
                        // never set to an empty array.
                        objRetCategory.Mutation = listRetMutation.ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception after the category was created returns it partly filled, for
                // example with Entry set but Withdrawal and Mutation missing.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            return objRetCategory;
        }
    }
}
