/*
 * Builds the wage lines (AMAMOLOLohndatenLA) for one employee in one payroll run: a FAK
 * contribution line with employee and employer shares, an advance line that also links the
 * selected open advances to the payroll header, merged counter lines for gross items that are not
 * paid out, and recalculated percentage lines based on employment level or a global wage basis.
 * Each method sets a blnFALOSicherheit flag as soon as a precondition fails, and every later step
 * checks it and is skipped. Every method catches all exceptions, logs the base exception and
 * returns whatever result it held at that point. The last two methods change the passed-in wage
 * lines in place and return the filtered subset of those same objects.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using System.Diagnostics;

namespace GalneLor.Lohn
{
    public static partial class AOLOLohndatenErstellen
    {
        #region FAK

        /// <summary>
        /// Fak Daten ermitteln
        /// </summary>
        private static List<AMAMOLOLohndatenLA> LohndatenFAKBeitragANundAGErmitteln(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, AMAMOLOMitarbeiter pMitarbeiter,
                                                                                            AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, List<AMAMOLOLohndatenMitarbeiterVersicherung>? pListLohndatenMitarbeiterVersicherung, List<AMAMOLOLohndatenLA> pListLohdatenLA,
                                                                                            decimal? pAHVLohn)
        {
            // Once this flag is true, every later block is skipped and the method returns an empty
            // list, so each lookup below only runs when all earlier ones succeeded.
            bool blnFALOSicherheit = false;
            List<AMAMOLOLohndatenLA> listLADatenFAK = new List<AMAMOLOLohndatenLA>();
            AMAMOLOLohndatenLA? lohndatenFAKBeitragAN = null;
            AMAMOLOLohndatenMitarbeiterVersicherung? lohndatenMitarbeiterVersicherung = null;
            AMAMOLOVersicherungFAKAnsatz? versicherungFAKAnsatz = null;
            AMAMOLOMandantArbeitsstaette? mitarbeiterArbeitsstaette = null;
            AMAMOLOLohnart? lohnart = null;

            decimal decFAKBeitragAN = 0; // Beitrag angestellter an Fak
            decimal decFAKBeitragAG = 0; // Beitrag Arbeitgeber an Fak

            // The two rates above are percentages of the AHV wage; these two hold the rounded
            // amounts derived from them.
            decimal decFAKBeitragLAWert = 0; // Arbeitnehmer Beitrag
            decimal decFAKBeitragAGWert = 0; // Arbeitgeber Beitrag

            bool blnFAKBefreit = false;

            try
            {
                #region Befreit aus FAK


                // The employee's year record is loaded only when none is cached and is stored back
                // on pMitarbeiter, so later calls for the same employee reuse it instead of
                // querying again.
                if (pMitarbeiter.AMAMOListMitarbeiterLohnjahr == null || (pMitarbeiter.AMAMOListMitarbeiterLohnjahr != null && pMitarbeiter.AMAMOListMitarbeiterLohnjahr.Count == 0))
                    pMitarbeiter.AMAMOListMitarbeiterLohnjahr = new List<AMAMOLOMitarbeiterLohnjahr>(AMADBLOMitarbeiterLohnjahr.SelectEinLohnjahr(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, pLohndatenKopf.AMAKJJahr));
                // The exemption flag is read only when exactly one year record exists; with zero
                // or several records the employee counts as not exempt.
                if (pMitarbeiter.AMAMOListMitarbeiterLohnjahr != null && pMitarbeiter.AMAMOListMitarbeiterLohnjahr.Count == 1)
                    blnFAKBefreit = pMitarbeiter.AMAMOListMitarbeiterLohnjahr[0].AMAMLJFAKBefreitePerson;

                // An exempt employee gets no FAK line at all; the method returns an empty list.
                if (blnFAKBefreit)
                {
                    blnFALOSicherheit = true;
                }
                #endregion Befreit aus FAK

                #region Die letzte mitarbeiter Versicherung holen
                if (!blnFALOSicherheit)
                {
                    // Without any insurance entries for the employee there is nothing to compute.
                    if (pListLohndatenMitarbeiterVersicherung == null || pListLohndatenMitarbeiterVersicherung.Count == 0)
                        blnFALOSicherheit = true;

                    if (!blnFALOSicherheit)
                    {
                        // Takes the first entry of insurance type FAK; any further FAK entries are
                        // ignored.
                        lohndatenMitarbeiterVersicherung = pListLohndatenMitarbeiterVersicherung!
                                                                            .Where(w => w.AMALVVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK).FirstOrDefault();
                        if (lohndatenMitarbeiterVersicherung == null)
                            blnFALOSicherheit = true;
                    }
                    // Versicherung nach dem Pensionsjahr holen
                    if (!blnFALOSicherheit && (GetVersicherung(pContextMandantLohn, pLohndatenKopf.AMAKJJahr,
                         lohndatenMitarbeiterVersicherung!.AMAVEVersicherungID) == null))
                        blnFALOSicherheit = true;

                    // Fak Ansaetze holen
                    if (!blnFALOSicherheit)
                    {
                        // The work site is looked up by the employee's work site ID; if that ID is
                        // null, .Value throws, the catch logs it and an empty list is returned.
                        mitarbeiterArbeitsstaette = AMADBLOMandantArbeitsstaette.SelectOne(pContextMandantLohn, new AMAMOLOMandantArbeitsstaette() { AMAASArbeitsstaetteID = pMitarbeiter.AMAMIArbeitsstaetteID!.Value });
                        if (mitarbeiterArbeitsstaette == null)
                            blnFALOSicherheit = true;
                    }
                    if (!blnFALOSicherheit)
                    {
                        // The rate record is keyed by year, the insurance ID and the canton code
                        // of the work site, so employees at work sites in different cantons can
                        // get different rates.
                        versicherungFAKAnsatz = AMADBLOVersicherungFAKAnsatz.SelectOne(pContextMandantLohn,
                                                                                        new AMAMOLOVersicherungFAKAnsatz()
                                                                                        {
                                                                                            AMAKJJahr = pLohndatenKopf.AMAKJJahr,
                                                                                            AMAVEVersicherungID = lohndatenMitarbeiterVersicherung!.AMAVEVersicherungID,
                                                                                            AMAFAKantonCD = mitarbeiterArbeitsstaette!.AMAASKantonCD
                                                                                        });
                        if (versicherungFAKAnsatz == null)
                            blnFALOSicherheit = true;
                    }
                    if (!blnFALOSicherheit)
                    {
                        // When the employee share is not active, the employee rate is zero; the
                        // employer rate is always taken from the record.
                        decFAKBeitragAN = versicherungFAKAnsatz!.AMAVEFBeitragANAktiv ? Convert.ToDecimal(versicherungFAKAnsatz!.AMAVEFBeitragAN) : 0; // Faktor angestellter
                        decFAKBeitragAG = Convert.ToDecimal(versicherungFAKAnsatz!.AMAVEFBeitragAG); // Faktor Arbeitgeber

                        // Nothing is produced when the employee share is switched off and the
                        // employer rate is zero. If the employee share is switched off but the
                        // employer rate is non-zero, the line is still built, and the employee
                        // rate counts as zero.
                        if (!versicherungFAKAnsatz.AMAVEFBeitragANAktiv && versicherungFAKAnsatz!.AMAVEFBeitragAG == 0)
                            blnFALOSicherheit = true;
                    }
                    if (!blnFALOSicherheit)
                    {
                        // A line can only be built with a wage type number for the employee share;
                        // if it is null or zero, nothing is produced, even when the employer rate
                        // is non-zero.
                        if (versicherungFAKAnsatz!.AMAVEFBeitragANLANr == null || versicherungFAKAnsatz.AMAVEFBeitragANLANr == 0)
                            blnFALOSicherheit = true;
                    }
                    if (!blnFALOSicherheit) // Lohnart Datensatz
                    {
                        // The wage type record is fetched for the line's year; a null result is
                        // tolerated, and the line is then built without its type copied from it.
                        lohnart = GetLohnart(pContextMandantLohn, pLohndatenKopf.AMAKJJahr, versicherungFAKAnsatz!.AMAVEFBeitragANLANr!.Value);

                        // A null AHV wage counts as 0. Example: AHV wage 5000 and employee rate
                        // 1.2 give 5000 / 100 * 1.2 = 60 before rounding by AOUTools.Rundung; the
                        // employer amount is derived the same way.
                        decFAKBeitragLAWert = AOUTools.Rundung((pAHVLohn ?? 0) / 100 * decFAKBeitragAN);
                        decFAKBeitragAGWert = AOUTools.Rundung((pAHVLohn ?? 0) / 100 * decFAKBeitragAG);

                        // A single line carries both shares: the employee part in the regular
                        // fields and the employer part in the AG fields.
                        lohndatenFAKBeitragAN = new AMAMOLOLohndatenLA()
                        {
                            AMAKJJahr = pLohndatenKopf.AMAKJJahr,
                            AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID,
                            AMALKLaufNr = pLohndatenKopf.AMALKLaufNr,
                            AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID,
                            AMALALohnartNr = versicherungFAKAnsatz.AMAVEFBeitragANLANr!.Value,
                            LohndatenMitarbeiter = pLohndatenMitarbeiter,
                            Lohnart = lohnart,
                        };

                        if (lohndatenFAKBeitragAN.Lohnart != null)
                        {
                            lohndatenFAKBeitragAN.AMALALohnartTyp = lohndatenFAKBeitragAN.Lohnart.AMALALohnartTyp;
                        }

                        lohndatenFAKBeitragAN.AMALLMengeBasis = pAHVLohn ?? 0;
                        lohndatenFAKBeitragAN.AMALLAnsatz = decFAKBeitragAN;
                        // The employee amount is stored as a deduction, so 60 becomes -60, while
                        // the employer amount below keeps its positive sign.
                        lohndatenFAKBeitragAN.AMALLBetrag = decFAKBeitragLAWert * -1; // Vorzeichen Negativ
                        lohndatenFAKBeitragAN.AMALLAnsatzAG = decFAKBeitragAG;
                        lohndatenFAKBeitragAN.AMALLBetragAG = decFAKBeitragAGWert;

                        // The line is dropped only when base, employee amount and employer amount
                        // are all zero, for example when the AHV wage is null or 0.
                        if (!(lohndatenFAKBeitragAN.AMALLMengeBasis == 0 && lohndatenFAKBeitragAN.AMALLBetrag == 0 && lohndatenFAKBeitragAN.AMALLBetragAG == 0))
                        {
                            listLADatenFAK.Add(lohndatenFAKBeitragAN);
                        }
                    }
                }
                #endregion Die letzte mitarbeiter Versicherung holen
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so a caller gets the same empty list
                // for a failure as for an employee without a FAK contribution.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), false);
            }
            return listLADatenFAK;
        }
        #endregion FAK

        #region Vorschuesse
        /// <summary>
        /// Lohndaten Vorschuesse
        /// </summary>
        private static AMAMOLOLohndatenLA? LohndatenVorschussErmitteln(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, AMAMOLOMitarbeiter pMitarbeiter,
                                                                                   AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, AALStrukMitarbeiterOffeneVorschuesse? pMitarbeiterOffeneVorschuesse)
        {
            // Null is returned for every case that yields no line: no open advances, no selected
            // advances, or no advance wage type.
            bool blnFALOSicherheit = false;
            AMAMOLOLohndatenLA? LADatenVorschusse = null;
            AMAMOLOLohndatenLA? lohndatenVorschuss = null;
            AMAMOLOLohnart? lohnart = null;

            try
            {
                #region Vorschuesse

                // Without an open-advances structure, nothing is built and null is returned.
                if (pMitarbeiterOffeneVorschuesse == null)
                    blnFALOSicherheit = true;
                if (!blnFALOSicherheit)
                {
                    // An empty or missing detail list also leads to null.
                    if (pMitarbeiterOffeneVorschuesse!.ListAALStrukMitarbeiterOffeneVorschuesseDetail == null || pMitarbeiterOffeneVorschuesse!.ListAALStrukMitarbeiterOffeneVorschuesseDetail.Count == 0)
                        blnFALOSicherheit = true;
                }
                if (!blnFALOSicherheit)
                {
                    // The employee needs an advance wage type number, and that wage type must
                    // exist for the year; otherwise null is returned.
                    if (pMitarbeiter.AMAMIVorschussLANr == null)
                        blnFALOSicherheit = true;
                    else
                    {
                        lohnart = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart()
                        {
                            AMAKJJahr = pLohndatenKopf.AMAKJJahr,
                            AMALALohnartNr = pMitarbeiter.AMAMIVorschussLANr!.Value
                        });
                        if (lohnart == null)
                            blnFALOSicherheit = true;
                    }
                }
                if (!blnFALOSicherheit)
                {
                    // One line is built for the employee's advance wage type; quantity, rate and
                    // amount start as null, and the amount is set from the details only after the
                    // loop.
                    lohndatenVorschuss = new AMAMOLOLohndatenLA()
                    {
                        AMAKJJahr = pLohndatenKopf.AMAKJJahr,
                        AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID,
                        AMALKLaufNr = pLohndatenKopf.AMALKLaufNr,
                        AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID,
                        AMALALohnartNr = pMitarbeiter.AMAMIVorschussLANr!.Value,
                        LohndatenMitarbeiter = pLohndatenMitarbeiter,
                        Lohnart = lohnart,
                    };

                    if (lohndatenVorschuss.Lohnart != null)
                    {
                        lohndatenVorschuss.AMALALohnartTyp = lohndatenVorschuss.Lohnart.AMALALohnartTyp;
                    }
                    lohndatenVorschuss.AMALLMengeBasis = null;
                    lohndatenVorschuss.AMALLAnsatz = null;
                    lohndatenVorschuss.AMALLBetrag = null;

                    // Only entries that are selected and carry an advance record are processed;
                    // all others are skipped.
                    foreach (AALStrukMitarbeiterOffeneVorschuesseDetail itemOffeneVorschuss in pMitarbeiterOffeneVorschuesse!.ListAALStrukMitarbeiterOffeneVorschuesseDetail)
                    {
                        #region Vorschuesse Tabellen Update

                        if (itemOffeneVorschuss.MitarbeiterVorschuss != null && itemOffeneVorschuss.Selektiert)
                        {
                            // Advances and expense advances become detail entries of the line; the
                            // AMAMOLOLohndatenLAVorschuss object copies the line's keys together
                            // with the advance ID and amount.
                            if (itemOffeneVorschuss.MitarbeiterVorschuss.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss || itemOffeneVorschuss.MitarbeiterVorschuss.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Spesenvorschuss)
                            {
                                /// Vorschuesse in die Lohnperiode angefuegt
                                AMAMOLOLohndatenLAVorschuss lohndatenVorschuss1 = new AMAMOLOLohndatenLAVorschuss()
                                {
                                    AMAKJJahr = lohndatenVorschuss.AMAKJJahr,
                                    AMAAPPeriodeID = lohndatenVorschuss.AMAAPPeriodeID,
                                    AMALKLaufNr = lohndatenVorschuss.AMALKLaufNr,
                                    AMAMIMitarbeiterID = lohndatenVorschuss.AMAMIMitarbeiterID,
                                    AMALALohnartNr = lohndatenVorschuss.AMALALohnartNr,
                                    AMAMVVorschussID = itemOffeneVorschuss.MitarbeiterVorschuss.AMAMVVorschussID,
                                    AMALVBetrag = itemOffeneVorschuss.MitarbeiterVorschuss.AMAMVBetrag,
                                    Vorschuss = itemOffeneVorschuss.MitarbeiterVorschuss,
                                };

                                // The detail collection is created on the first matching advance,
                                // so it stays null when only repayments or unselected entries
                                // exist.
                                if (lohndatenVorschuss.ListLADetail == null)
                                    lohndatenVorschuss.ListLADetail = new System.Collections.ObjectModel.ObservableCollection<AMAMOLohndatenLADetail>();

                                AMAMOLohndatenLADetail detailVorschuss = new AMAMOLohndatenLADetail()
                                {
                                    DetailTyp = (int)AMAMOLohndatenLADetail.AMAMOEnumLohndatenLADetailTyp.Vorschuss,
                                    DetailObjekt = lohndatenVorschuss1,
                                    Betrag = lohndatenVorschuss1.AMALVBetrag,
                                    Bezeichnung = string.Empty
                                };
                                lohndatenVorschuss.ListLADetail.Add(detailVorschuss);

                                // The database link to the payroll header and the status update
                                // happen right here for each advance, before the total is
                                // computed; if a later step throws, the updates already done
                                // remain while null is returned.
                                AMADBLOMitarbeiterVorschuss.UpdateBeziehungZuLohndatenKopfUndStatus(pContextMandantLohn, false, itemOffeneVorschuss.MitarbeiterVorschuss, pLohndatenKopf);
                            }
                            else if (itemOffeneVorschuss.MitarbeiterVorschuss.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Rueckzahlung)
                            {
                                // Repayments are linked to the payroll header the same way but add
                                // no detail to this line.
                                AMADBLOMitarbeiterVorschuss.UpdateBeziehungZuLohndatenKopfUndStatus(pContextMandantLohn, false, itemOffeneVorschuss.MitarbeiterVorschuss, pLohndatenKopf);
                            }
                        }
                        #endregion Vorschuesse Tabellen Update
                    }

                    // The line is returned only if at least one advance detail was added; when
                    // only repayments were processed the result is null, although their database
                    // updates have been done.
                    if (lohndatenVorschuss != null)
                    {
                        if (lohndatenVorschuss.ListLADetail != null)
                        {
                            if (lohndatenVorschuss.ListLADetail.Count > 0)
                            {
                                if (!blnFALOSicherheit)
                                {
                                    // The amount is the negated sum computed from the details; see
                                    // LohndatenVorschussTotalErmitteln.
                                    if (lohndatenVorschuss != null)
                                        lohndatenVorschuss.AMALLBetrag = LohndatenVorschussTotalErmitteln(lohndatenVorschuss);
                                }
                                /// DatenRueckgabe
                                LADatenVorschusse = lohndatenVorschuss;
                            }
                        }
                    }
                }
                #endregion Vorschuesse
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), false);
            }
            return LADatenVorschusse;
        }

        /// <summary>
        /// Vorschusss total ermitteln
        /// </summary>
        private static decimal LohndatenVorschussTotalErmitteln(AMAMOLOLohndatenLA pLohzeileVorschuss)
        {
            // Returns 0 for a null line, a null detail list or no matching details, and also when
            // an exception occurs, because the total is assigned only after the loop.
            decimal vorschussTotal = 0;
            try
            {
                if (pLohzeileVorschuss != null && pLohzeileVorschuss.ListLADetail != null)
                {
                    decimal decVorschussSumme = 0;
                    /// Betrag vom LohndetailVorschuss zusaemmenzaelen, falls in LohndetailVorschuss Negativ
                    /// Betrag Negativ ans hier aufrechnen.
                    foreach (AMAMOLohndatenLADetail item in pLohzeileVorschuss.ListLADetail)
                    {
                        // Only details of detail type Vorschuss that have an object are counted;
                        // the object is cast to AMAMOLOLohndatenLAVorschuss, and any other object
                        // type would throw and lead to 0.
                        if (item.DetailTyp == (int)AMAMOLohndatenLADetail.AMAMOEnumLohndatenLADetailTyp.Vorschuss && item.DetailObjekt != null)
                        {
                            AMAMOLOLohndatenLAVorschuss vorschussDetail = (AMAMOLOLohndatenLAVorschuss)item.DetailObjekt;
                            // Only advances whose type value equals 2 are summed, with a null
                            // amount counting as 0; advances of any other type add nothing.
                            if (vorschussDetail.Vorschuss.AMAMVVorschussTyp == 2)
                                decVorschussSumme += vorschussDetail.Vorschuss.AMAMVBetrag ?? 0;
                        }
                    }
                    // The sum is negated, so details of 300 and 200 that match give -500.
                    vorschussTotal = decVorschussSumme * -1;
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), false);
            }
            return vorschussTotal;
        }
        #endregion Vorschuesse

        #region Geldwerte Leistungen
        /// <summary>
        /// Geldwerte Leistungen
        /// </summary>
        private static List<AMAMOLOLohndatenLA> LohndatenGeldwerteLeistungen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf,
                                                                                             AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, List<AMAMOLOLohndatenLA> pListLohdatenLA)
        {
            // Every amount copied into a counter line is multiplied by -1, so a source amount of
            // 400 becomes -400.
            int intVorzeichen = -1; // Feste Vorzeicheneinstellung Geldwerte Leistung immer pos
            {
                // Lines are collected here and merged by target wage type number, so the result
                // holds at most one line per target number.
                List<AMAMOLOLohndatenLA> listLAGeldwerteLeistungen = new List<AMAMOLOLohndatenLA>();
                AMAMOLOLohndatenLA? _geldwerteLeistungLohnZeile = null;

                try
                {
                    #region Geldwerte Leistungen

                    // Without employee payroll data, an empty list is returned.
                    if (pLohndatenMitarbeiter != null)
                    {
                        /// Lohnart Typ 10 Netto Loenne
                        /// Auszahlungsrelevant == 2 (Sachleistung)  
                        foreach (AMAMOLOLohndatenLA itemLALohn in pListLohdatenLA.Where(w => (w.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn) &&
                            (w.Lohnart.AMALAAuszahlungsrelevant == (int)AMAMOLOLohnart.AMAMOEnumLohnartAuszahlungsrelevant.Nein)).ToList())
                        {
                            // Only source lines whose wage type names a target wage type number
                            // produce a counter line.
                            if (itemLALohn.Lohnart.AMALAAuszahlungsrelevantLANr != null)
                            {
                                _geldwerteLeistungLohnZeile = new AMAMOLOLohndatenLA()
                                {
                                    AMAKJJahr = pLohndatenKopf.AMAKJJahr,
                                    AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID,
                                    AMALKLaufNr = pLohndatenKopf.AMALKLaufNr,
                                    AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID,
                                    LohndatenMitarbeiter = pLohndatenMitarbeiter,
                                };
                                if (itemLALohn.Lohnart != null)
                                {
                                    // The target number comes from the source wage type, but the
                                    // type value is copied from the source line's wage type and
                                    // not from the target wage type.
                                    _geldwerteLeistungLohnZeile.AMALALohnartNr = itemLALohn.Lohnart.AMALAAuszahlungsrelevantLANr.GetValueOrDefault();
                                    _geldwerteLeistungLohnZeile.AMALALohnartTyp = itemLALohn.Lohnart.AMALALohnartTyp;
                                }
                                // The target wage type record is looked up for the same year and
                                // attached to the new line.
                                _geldwerteLeistungLohnZeile.Lohnart = GetLohnart(pContextMandantLohn, _geldwerteLeistungLohnZeile.AMAKJJahr, _geldwerteLeistungLohnZeile.AMALALohnartNr);

                                _geldwerteLeistungLohnZeile.AMALLMengeBasis = null; // Keine Mengenbasis an die Lohnart uebergeben
                                _geldwerteLeistungLohnZeile.AMALLAnsatz = null;     // Keine Mengenbasis an die Lohnart uebergeben


                                // A null source amount stays null here and counts as 0 when merged
                                // into an existing line.
                                _geldwerteLeistungLohnZeile.AMALLBetrag = itemLALohn.AMALLBetrag * intVorzeichen;

                                // Lines with the same target number are merged by adding their
                                // amounts; for example, sources of 400 and 100 pointing to the
                                // same target give one line of -500, and it keeps the other fields
                                // of the first line.
                                int intIndexListLAGeldwerteLeistungen = listLAGeldwerteLeistungen.FindIndex(x => x.AMALALohnartNr == _geldwerteLeistungLohnZeile.AMALALohnartNr);

                                if (intIndexListLAGeldwerteLeistungen < 0)
                                    listLAGeldwerteLeistungen.Add(_geldwerteLeistungLohnZeile);
                                else
                                    listLAGeldwerteLeistungen[intIndexListLAGeldwerteLeistungen].AMALLBetrag = (listLAGeldwerteLeistungen[intIndexListLAGeldwerteLeistungen].AMALLBetrag ?? 0) + (_geldwerteLeistungLohnZeile.AMALLBetrag ?? 0);
                            }
                        }
                    }
                    #endregion Geldwerte Leistungen
                }
                catch (Exception e)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), false);
                }
                return listLAGeldwerteLeistungen;
            }
        }
        #endregion Geldwerte Leistungen

        #region VordefinierteVariable
        /// <summary>
        /// LohndatenVordefinierteVariable
        /// </summary>
        private static List<AMAMOLOLohndatenLA> LohndatenVordefinierteVariable(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf,
                                                                                AMAMOLOMitarbeiter pMitarbeiter, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, List<AMAMOLOLohndatenLA> pListLohdatenLA)
        {
            // Works on the caller's own line objects: the filtered list holds references from
            // pListLohdatenLA, so the recalculated amounts also appear in the caller's list.
            List<AMAMOLOLohndatenLA> listVarVordefLohn = new List<AMAMOLOLohndatenLA>();
            bool blnFALOSicherheit = false;

            try
            {
                #region Vordefinierte Variable

                // If any of the three inputs is null, an empty list is returned.
                if (pMitarbeiter != null && pLohndatenMitarbeiter != null && pListLohdatenLA != null)
                {
                    // alle aktiven LA's lesen die entweder
                    // nettolohn und Ansatz, dann Ansatz suchen und mit Prozentsatz neu berechnen
                    // vordefi und Ansatz, dann Ansatz suchen und neu berechnen
                    listVarVordefLohn = pListLohdatenLA.Where(w => ((w.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn || w.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege)
                                                                             && (w.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Prozent
                                                                                && w.Lohnart.AMALABerechnungsProzentSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsProzentSubTyp.VordefinierterWert))
                                                                            || (w.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen
                                                                                && w.Lohnart.AMALABerechnungsIndividuellSubTyp == (int)AMAMOLOLohnart.AMAMOEnumBerechnungsIndividuellSubTyp.InProzent
                                                                                && w.Lohnart.AMALABerechIndivAnsatzTyp == (int)AMAMOLOLohnart.AMAMOEnumBerechIndivAnsatzTyp.ProzentWertVordefinierteProgrammvarable)
                                                                     ).ToList();
                    if (listVarVordefLohn == null || listVarVordefLohn.Count == 0)
                        blnFALOSicherheit = true;

                    if (!blnFALOSicherheit)
                    {
                        // The employment level is fetched once and used for every matching line.
                        int? intArbeitsPensum = Utilities.AOLOTools.GetMitarbeiterBeschaeftigungsgrad(pContextMandantLohn, pLohndatenKopf.AMAKJJahr,
                                                                                                             pLohndatenKopf.AMAAPPeriodeID, pMitarbeiter, false);
                        /// Variable Vordefinierte Lohnzeilen berechnen
                        foreach (AMAMOLOLohndatenLA itemLAVariabelVordefiniert in listVarVordefLohn!)
                        {
                            // Only lines whose percentage refers to the employment level are
                            // recalculated; the others are returned unchanged.
                            if (itemLAVariabelVordefiniert.Lohnart.AMALABerechnungsProzentReferenz == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsProzentGeschaeftsfall.Beschaeftigungsgrad)
                            {
                                /// Ansatz setzten
                                itemLAVariabelVordefiniert.AMALLAnsatz = intArbeitsPensum != null ? (decimal?)intArbeitsPensum : null;
                                // Example: base 6000 at an employment level of 80 gives 6000 / 100
                                // * 80 = 4800 before rounding; the signed amount is then derived
                                // from the wage type by LohnartBerechnenVorzeichen.
                                itemLAVariabelVordefiniert.DisplayBetrag = AOUTools.Rundung((itemLAVariabelVordefiniert.AMALLMengeBasis ?? 0) / 100 * Convert.ToDecimal(itemLAVariabelVordefiniert.AMALLAnsatz ?? 0));
                                itemLAVariabelVordefiniert.AMALLBetrag = AALGlobalLohn.LohnartBerechnenVorzeichen(itemLAVariabelVordefiniert.Lohnart, itemLAVariabelVordefiniert.DisplayBetrag ?? 0);
                            }
                        }
                    }
                }
                #endregion Vordefinierte Variable
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), false);
            }
            // After an exception inside the loop, the list is returned with only the lines
            // processed so far recalculated.
            return listVarVordefLohn;
        }
        #endregion VordefinierteVariable

        #region GlobaleLohnbasis
        /// <summary>
        /// Globale Lohnbasis Berechnung
        /// </summary>
        private static List<AMAMOLOLohndatenLA> LohndatenGlobaleLohnbasis(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, AMAMOLOMitarbeiter pMitarbeiter,
                                                                                   AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, List<AMAMOLOLohndatenLA> pListLohdatenLA, List<AMAMOLOLohndatenBasen> pListLohndatenBasen)
        {
            // Like the method above, this changes the matched lines from pListLohdatenLA in place
            // and returns them.
            List<AMAMOLOLohndatenLA> listLohnlaGlobaleLohnbasis = new List<AMAMOLOLohndatenLA>();
            bool blnFALOSicherheit = false;

            try
            {
                #region Globale Lohnbasis

                // All four inputs must be non-null; otherwise an empty list is returned.
                if (pMitarbeiter != null && pLohndatenMitarbeiter != null && pListLohdatenLA != null && pListLohndatenBasen != null)
                {
                    // alle aktive LA suchen die Ansatz nach Lohnart übergreifend hat.
                    listLohnlaGlobaleLohnbasis = pListLohdatenLA.Where(w => (w.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen
                                                                             && w.Lohnart.AMALABerechnungsIndividuellSubTyp == (int)AMAMOLOLohnart.AMAMOEnumBerechnungsIndividuellSubTyp.InProzent
                                                                             && w.Lohnart.AMALABerechIndivMengeBasisTyp == (int)AMAMOLOLohnart.AMAMOEnumBerechIndivMengeBasisTyp.GlobaleLohnbasis))
                                                                             .ToList();
                    if (listLohnlaGlobaleLohnbasis == null || listLohnlaGlobaleLohnbasis.Count == 0)
                        blnFALOSicherheit = true;

                    if (!blnFALOSicherheit)
                    {
                        foreach (AMAMOLOLohndatenLA item in listLohnlaGlobaleLohnbasis!)
                        {
                            // The base is reset for each line, so a missing basis record never
                            // carries over a value from the previous line.
                            decimal? decQLSumme = null;
                            if (item.Lohnart != null)
                            {
                                /// Selektiert das Ergebnis aus dem Basisfeld der gesuchten Lohnart
                                if (item.Lohnart.AMALABerechnungsLohnLANr != null)
                                {
                                    // The first basis record with the referenced wage type number
                                    // supplies the base; if none exists, the base becomes null and
                                    // the amount 0.
                                    AMAMOLOLohndatenBasen? lohndatenbasen = pListLohndatenBasen
                                                                            .Where(w => w.AMALALohnartNr == item.Lohnart.AMALABerechnungsLohnLANr.GetValueOrDefault())
                                                                            .FirstOrDefault();
                                    if (lohndatenbasen != null)
                                        decQLSumme = lohndatenbasen.AMALBBetrag;

                                    // A fixed percentage from the wage type replaces the line's
                                    // rate; for other rate types the rate already on the line is
                                    // kept.
                                    if (item.Lohnart.AMALABerechIndivAnsatzTyp == (int)AMAMOLOLohnart.AMAMOEnumBerechIndivAnsatzTyp.FixerProzentWert)
                                    {
                                        item.AMALLAnsatz = Convert.ToDecimal(item.Lohnart.AMALABerechnungsProzentWert);
                                    }
                                    item.AMALLMengeBasis = decQLSumme;
                                    // Example: a basis amount of 10000 at a rate of 2.5 gives
                                    // 10000 / 100 * 2.5 = 250 before rounding, and the sign is
                                    // applied by LohnartBerechnenVorzeichen below.
                                    item.DisplayBetrag = AOUTools.Rundung((item.AMALLMengeBasis ?? 0) / 100 * Convert.ToDecimal(item.AMALLAnsatz ?? 0));
                                    item.AMALLBetrag = AALGlobalLohn.LohnartBerechnenVorzeichen(item.Lohnart, item.DisplayBetrag ?? 0);
                                }
                            }
                        }
                    }
                }
                #endregion Globale Lohnbasis
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString(), false);
            }
            // After an exception, the selected lines are returned as far as they were processed.
            return listLohnlaGlobaleLohnbasis;
        }
        #endregion GlobaleLohnbasis
    }
}
