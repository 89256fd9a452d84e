/*
 * Clears and writes the database rows that a payroll calculation produces for one payslip.
 * LohndatenLoeschen removes the earlier results so that a rerun starts empty. The private insert
 * helpers then store wage lines with their child and advance details, bases, insurance maximum
 * wages, withholding tax, bases after exit, payouts and opening rows for bases after exit. Most
 * helpers number their rows one after another before passing them to the database layer. Every
 * helper catches its own exceptions and logs them, so a failure in one does not stop the caller
 * from running the others.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.Input;

namespace GalneLor.Lohn
{
    public static partial class AOLOLohndatenErstellen
    {
        #region static Lists
        /// <summary>
        /// These lists are public and static, so one instance is shared by every caller for the
        /// life of the process and any code can change it.
        /// </summary>
        public static List<AMAMOLOLohnart> MListLohnarten = new List<AMAMOLOLohnart>();

        public static List<AMAMOLOVersicherung> MListVersicherungen = new List<AMAMOLOVersicherung>();

        public static List<AMAMOLOVersicherungDetail> MListVersicherungenDetail = new List<AMAMOLOVersicherungDetail>();

        public static List<AMAMOLOAbrechnungsPeriode> MListAbrechnungsPeriode = new List<AMAMOLOAbrechnungsPeriode>();

        #endregion

        #region Insert, List und Select

        /// <summary>
        /// Deletes what the calculation writes for a payslip (lines, child and advance lines, bases,
        /// maximum wages, withholding tax, bases after exit and the payouts not yet released), so that
        /// a recalculation starts clean. The payslip row and its insurances, which the run took from
        /// the employee and the calculation reads, stay.
        /// </summary>
        public static void LohndatenLoeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            // With no payslip there is nothing to delete, so the method returns quietly instead of
            // throwing.
            if (pLohndatenMitarbeiter == null)
                return;
            // The child and advance rows are deleted before the wage lines they were written for
            // in LohndatenLAInsert.
            AMADBLOLohndatenLAKind.Loeschen(pContextMandantLohn, pLohndatenMitarbeiter);
            AMADBLOLohndatenLAVorschuss.Loeschen(pContextMandantLohn, pLohndatenMitarbeiter);
            AMADBLOLohndatenLA.Loeschen(pContextMandantLohn, pLohndatenMitarbeiter);
            AMADBLOLohndatenBasen.Loeschen(pContextMandantLohn, pLohndatenMitarbeiter);
            AMADBLOLohndatenVersicherungHL.Loeschen(pContextMandantLohn, pLohndatenMitarbeiter);
            AMADBLOLohndatenQST.Loeschen(pContextMandantLohn, pLohndatenMitarbeiter);
            AMADBLOLohndatenBasenNachAustritt.Loeschen(pContextMandantLohn, pLohndatenMitarbeiter);
            // Only provisional payouts are deleted, so payouts that have already been released
            // survive a recalculation.
            AMADBLOLohndatenMitarbeiterAuszahlung.LoeschenNurProvisorische(pContextMandantLohn, pLohndatenMitarbeiter);
        }

        /// <summary>
        /// Writes each wage line and then its detail rows. A child-allowance detail becomes a child
        /// row, and an advance or expense detail becomes an advance row.
        /// </summary>
        private static void LohndatenLAInsert(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOLohndatenLA> pListLohndatenLA)
        {
            AMAMOLOLohndatenLA l_LohndatenLA = new AMAMOLOLohndatenLA();
            List<AMAMOLohndatenLADetail>? l_ListLADetail = null;

            try
            {
                if (pContextMandantLohn != null && pListLohndatenLA != null)
                {
                    foreach (AMAMOLOLohndatenLA l_Item in pListLohndatenLA)
                    {
                        // Lines with wage type number 0 or below are skipped together with all of
                        // their details.
                        if (l_Item.AMALALohnartNr > 0) //nur gültige Lohnbestandteile jetzt speichern...
                        {
                            l_ListLADetail = null;
                            if (l_Item.ListLADetail != null)
                            {
                                // The loop walks a copy of the detail list taken before the line
                                // is inserted, not the list object that Insert receives.
                                l_ListLADetail = new List<AMAMOLohndatenLADetail>(l_Item.ListLADetail);
                            }

                            AMADBLOLohndatenLA.Insert(pContextMandantLohn, l_Item);

                            if (l_ListLADetail != null)
                            {
                                foreach (AMAMOLohndatenLADetail l_ItemLADetail in l_ListLADetail)
                                {
                                    // Details with amount 0 are not stored, and detail types other
                                    // than child and advance are not stored here at all.
                                    if (l_ItemLADetail.Betrag != 0) //nur gültige Details jetzt speichern...
                                    {
                                        if (l_ItemLADetail.DetailTyp == (int)AMAMOLohndatenLADetail.AMAMOEnumLohndatenLADetailTyp.Kind) //Kinderzulage als Details (AMAMOLOLohndatenLAKind)...
                                        {
                                            if (l_ItemLADetail.DetailObjekt != null)
                                            {
                                                AMAMOLOLohndatenLAKind l_LohndatenLAKindItem = (AMAMOLOLohndatenLAKind)l_ItemLADetail.DetailObjekt;
                                                // The amount on the child row is overwritten with
                                                // the detail's amount, so the detail's value is the
                                                // one saved.
                                                l_LohndatenLAKindItem.AMALKBetrag = l_ItemLADetail.Betrag;
                                                AMADBLOLohndatenLAKind.Insert(pContextMandantLohn, l_LohndatenLAKindItem);
                                            }
                                        }
                                        else if (l_ItemLADetail.DetailTyp == (int)AMAMOLohndatenLADetail.AMAMOEnumLohndatenLADetailTyp.Vorschuss) //Vorschuss/Spesen der Zwischenabrechnung als Details (AMAMOLOLohndatenLAVorschuss)...
                                        {
                                            if (l_ItemLADetail.DetailObjekt != null)
                                            {
                                                AMAMOLOLohndatenLAVorschuss l_LohndatenLAVorschussItem = (AMAMOLOLohndatenLAVorschuss)l_ItemLADetail.DetailObjekt;
                                                // The same rule holds for advances: the saved amount
                                                // is always the detail's amount.
                                                l_LohndatenLAVorschussItem.AMALVBetrag = l_ItemLADetail.Betrag;
                                                AMADBLOLohndatenLAVorschuss.Insert(pContextMandantLohn, l_LohndatenLAVorschussItem);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception e)
            {
                // The error is logged and not rethrown, so the caller continues. Rows inserted
                // before the failure are not undone here.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }

        }

        /// <summary>
        /// Assigns running numbers only to bases with a wage type number above 0. The whole list,
        /// including the unnumbered entries, is then inserted.
        /// </summary>
        private static void LohndatenBasenInsert(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOLohndatenBasen> pListLohndatenBasen)
        {
            try
            {
                if (pContextMandantLohn != null && pListLohndatenBasen != null)
                {
                    int l_LaufNr = 0;
                    foreach (AMAMOLOLohndatenBasen l_Item in pListLohndatenBasen)
                    {
                        // For wage types 5, 0 and 7, the numbers become 1, unchanged and 2.
                        if (l_Item.AMALALohnartNr > 0)
                        {
                            l_LaufNr++;
                            l_Item.AMALBBasenLaufNr = l_LaufNr;
                        }
                    }

                    AMADBLOLohndatenBasen.InsertList(pContextMandantLohn, pListLohndatenBasen);
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Passes the maximum-wage rows through without numbering them. A null context or list
        /// means nothing is written.
        /// </summary>
        private static void LohndatenVersicherungHLInsert(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOLohndatenVersicherungHL> pListLohndatenVersicherungHL)
        {
            try
            {
                if (pContextMandantLohn != null && pListLohndatenVersicherungHL != null)
                {
                    AMADBLOLohndatenVersicherungHL.InsertList(pContextMandantLohn, pListLohndatenVersicherungHL);
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Numbers every withholding-tax row from 1 upward in list order, with no filter. An empty
        /// list still reaches InsertList.
        /// </summary>
        private static void LohndatenMitarbeiterQSTInsert(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOLohndatenQST> pListLohndatenQST)
        {
            try
            {
                if (pContextMandantLohn != null && pListLohndatenQST != null)
                {
                    int l_LaufNr = 0;
                    foreach (AMAMOLOLohndatenQST l_Item in pListLohndatenQST)
                    {
                        l_LaufNr++;
                        l_Item.AMALAQSTLaufNr = l_LaufNr;
                    }

                    AMADBLOLohndatenQST.InsertList(pContextMandantLohn, pListLohndatenQST);
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Stores payouts with IDs that continue after the highest ID already stored. It then works
        /// out the payslip type from the saved data and writes that type back onto the payslip.
        /// </summary>
        private static void LohndatenMitarbeiterAuszahlungInsert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, List<AMAMOLOLohndatenMitarbeiterAuszahlung> pListLohndatenMitarbeiterAuszahlung)
        {
            try
            {
                // An empty list is skipped here, because the lookup below needs a first element.
                if (pContextMandantLohn != null && pListLohndatenMitarbeiterAuszahlung != null && pListLohndatenMitarbeiterAuszahlung.Count > 0)
                {
                    // The first payout serves as the key for the lookup of the highest existing
                    // number. If that number is 3 and there are two payouts, they receive 4 and 5.
                    int l_MAIDMax = AMADBLOLohndatenMitarbeiterAuszahlung.SelectHoechsteLaufNr(pContextMandantLohn, pListLohndatenMitarbeiterAuszahlung[0]); //NEU 2024-01-22...
                    foreach (AMAMOLOLohndatenMitarbeiterAuszahlung l_Item in pListLohndatenMitarbeiterAuszahlung)
                    {
                        l_MAIDMax++;

                        l_Item.AMALMAID = l_MAIDMax;
                    }

                    AMADBLOLohndatenMitarbeiterAuszahlung.InsertList(pContextMandantLohn, pListLohndatenMitarbeiterAuszahlung);
                    // The payouts are saved before the type is determined so that
                    // GetTypLohnabrechung can read them from the context.
                    pContextMandantLohn.SaveChanges(); //Speichern für Typ-Bestimmung...

                    AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungTyp l_LohnabrechnungTyp = AOLOTools.GetTypLohnabrechung(pContextMandantLohn, pLohndatenMitarbeiter);
                    pLohndatenMitarbeiter.AMALMLohnabrechnungTyp = (int)l_LohnabrechnungTyp;
                    // Only the payslip's type field is set here before the update. The meaning of
                    // the false argument is defined by AMADBLOLohndatenMitarbeiter.Update.
                    AMADBLOLohndatenMitarbeiter.Update(pContextMandantLohn, pLohndatenMitarbeiter, false);
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Numbers every after-exit base row from 1 upward in list order, then inserts the whole
        /// list.
        /// </summary>
        private static void LohndatenBasenNachAustrittInsert(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOLohndatenBasenNachAustritt> pListLohndatenBasenNachAustritt)
        {
            try
            {
                if (pContextMandantLohn != null && pListLohndatenBasenNachAustritt != null)
                {
                    int l_LaufNr = 0;
                    foreach (AMAMOLOLohndatenBasenNachAustritt l_Item in pListLohndatenBasenNachAustritt)
                    {
                        l_LaufNr++;
                        l_Item.AMALNBasenLaufNr = l_LaufNr;
                    }

                    AMADBLOLohndatenBasenNachAustritt.InsertList(pContextMandantLohn, pListLohndatenBasenNachAustritt);
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Turns after-exit bases into opening rows, but only for an employee whose exit date lies
        /// in a year before the global calendar year. An employee with no exit date, or one who
        /// left in the current year, gets none.
        /// </summary>
        private static void LohndatenBasenNachAustrittEroeffnungInsert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, 
            AMAMOLOMitarbeiter pMitarbeiter, List<AMAMOLOLohndatenBasenNachAustritt> pListLohndatenBasenNachAustritt)
        {
            try
            {
                if(pMitarbeiter != null && pListLohndatenBasenNachAustritt != null)
                {
                    if (pMitarbeiter.BeschaeftigungBis != null)
                    {
                        if(pMitarbeiter.BeschaeftigungBis.Value.Year < AALGlobal.GLLOKalenderJahr)  //Austritt in einem vorgängigen Jahr...
                        {
                            // Numbering starts one above the highest number already stored for the
                            // header's year and this employee. If that number is 2 and there are
                            // three bases, they receive 3, 4 and 5.
                            int l_LaufNr = AMADBLOLohndatenBasenNachAustrittEroeffnung.SelectHoechsteLaufNr(pContextMandantLohn, new AMAMOLOLohndatenBasenNachAustrittEroeffnung() 
                            { AMAKJJahr = pLohndatenKopf.AMAKJJahr, AMAMIMitarbeiterID = pMitarbeiter.AMAMIMitarbeiterID }) + 1; //Wegen Verwechslungsgefahr UEG-Datenerfassung/UEG-Basen //AB 2.1.9.7
                            foreach (AMAMOLOLohndatenBasenNachAustritt l_Item in pListLohndatenBasenNachAustritt)
                            {
                                AMAMOLOLohndatenBasenNachAustrittEroeffnung l_NachAustrittEroeffnung = new AMAMOLOLohndatenBasenNachAustrittEroeffnung();
                                l_NachAustrittEroeffnung.AMAKJJahr = l_Item.AMAKJJahr;
                                l_NachAustrittEroeffnung.AMAMIMitarbeiterID = l_Item.AMAMIMitarbeiterID;
                                l_NachAustrittEroeffnung.AMALALohnartNr = l_Item.AMALALohnartNr;
                                l_NachAustrittEroeffnung.AMAVEVersicherungID = l_Item.AMAVEVersicherungID;
                                l_NachAustrittEroeffnung.AMAVEDVersicherungDetailID = l_Item.AMAVEDVersicherungDetailID;

                                // The insurance scope and the prior-year basis and wage amounts
                                // become the opening amounts of the new row.
                                l_NachAustrittEroeffnung.AMALEUVGVersicherungsumfang = l_Item.AMALBUVGVersicherungsumfang;
                                l_NachAustrittEroeffnung.AMALEEroeffungsBetragBasis = l_Item.AMALNBetragBasisVJ;
                                l_NachAustrittEroeffnung.AMALEEroeffungsBetragLohn = l_Item.AMALNBetragLohnVJ;

                                // An existing row is updated or a new one is inserted under this
                                // number. The returned object replaces the local one.
                                l_NachAustrittEroeffnung = AMADBLOLohndatenBasenNachAustrittEroeffnung.InsertOderUpdate(pContextMandantLohn, l_NachAustrittEroeffnung, l_LaufNr);
                                l_LaufNr++;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A failure partway through leaves the rows already written. It is logged only and
                // is not passed on to the caller.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }
        }
        #endregion
    }
}
