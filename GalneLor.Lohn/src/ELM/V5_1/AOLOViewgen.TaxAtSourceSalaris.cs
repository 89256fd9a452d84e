/*
 * Builds the withholding-tax salary sections of a monthly salary declaration for one employee, one
 * section per tax canton, and returns them as a list. It first settles the period and loads the
 * payroll records for it. Depending on the exit reason in the employee's transaction, it may add
 * or substitute a December record of the previous year. When payroll records exist, each distinct
 * canton in them yields a section with personal particulars, a Current block whose amounts are
 * summed from booked wage types, and the corrections of that run. When none exist, sections are
 * built only from the transactions in pListEMAQST, with particulars and a Current block but no
 * amounts. Canton codes go through GetAdressKanton and GetKanton, and entry, exit, mutation and
 * correction reasons come from the Monatsmeldung helpers and QSTKorrekturGrund.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.Version_5_1;
using GalneLor.Lohn.Viewgen.Shared;
using GalneLor.Model;
using GalneLor.Utilities;
using Brirelio.Transmitter._20200220.Reference;

namespace GalneLor.Lohn.ELM.V5_1;

public static partial class AOLOViewgen
{
    /// <summary>
    /// Builds one withholding-tax salary section per tax canton for the given employee and period.
    /// It returns null when no section is built: for a zero or negative year or employee ID, or when
    /// no payroll data and no matching transaction exist. Any exception is logged and thrown on, so
    /// callers never get a partly built list.
    /// </summary>
    public static List<TaxAtSourceSalaryType> GetTaxAtSourceSalaris(AOMandantLohnContextCore pContextMandantLohn, List<AALStrukTransELMQST> pListEMAQST, List<AMAMOLOMandantQST> pListMandantQST, int pMitarbeiterID, int pKalenderJahr, int pPeriodeID)
    {
        // The list is created only when the first section is about to be added, in either of the
        // two build paths. Because it stays null until then, the method returns null, not an empty
        // list, when no canton yields a section.
        List<TaxAtSourceSalaryType> listTaxAtSource = null;
        // Filled only in the payroll path, with one entry per distinct canton code. Each entry
        // pairs the code with the newest payroll record of that canton. The transaction-only path
        // never reads it.
        List<AALStrukViewgenQST> listQSTKantone = new List<AALStrukViewgenQST>();
        // Set to the overall latest payroll record once the list is final. Whether it is still
        // null afterwards decides between the payroll path and the transaction-only path further
        // down.
        AMAMOLOLohndatenMitarbeiter lohndaten = null;
        // True only when the list was replaced by the previous year's December record. It then
        // blocks the branch that reports an employee as still employed without a payroll run in
        // the requested month.
        bool vorjahresLohndaten = false;

        try
        {
            // Both the year and the employee ID must be positive, or nothing below runs and null
            // is returned. pPeriodeID is not range-checked here. Only 0 gets special treatment,
            // and any other value goes on as it is into the month strings and date construction
            // below.
            if (pKalenderJahr > 0 && pMitarbeiterID > 0)
            {
                // An evaluation passes no period (0): the year is taken up to the employee's newest
                // run in it.
                if (pPeriodeID == 0)
                    pPeriodeID = AMADBLOLohndatenMitarbeiter.SelectNeusteLohnabrechnungMitarbeierImLohnjahr(pContextMandantLohn, pKalenderJahr, pMitarbeiterID)?.AMAAPPeriodeID ?? 0;

                // Everything after this treats the last element of the list as the newest record,
                // through LastOrDefault. If the newest-run lookup above found nothing, pPeriodeID
                // is still 0 and the query runs with period 0.
                List<AMAMOLOLohndatenMitarbeiter> listLohndaten = AMADBLOLohndatenMitarbeiter.SelectAlleNeustenLohnabrechnungProPeriode(pContextMandantLohn, pMitarbeiterID, pKalenderJahr, pPeriodeID);

                // A null or empty list skips this branch and is handled by the fallback below. Two
                // or more records are used unchanged. Only a single record can get the previous
                // December placed in front of it.
                if (listLohndaten != null && listLohndaten.Count == 1)
                {
                    // This extra December lookup runs only when exactly one current-period payroll
                    // record exists and the employee's transaction carries exit reason 320. With
                    // any other count, the list is left as loaded.
                    AALStrukTransELMQST transQST = pListEMAQST?.FirstOrDefault(w => w.Mitarbeiter.AMAMIMitarbeiterID == pMitarbeiterID);
                    // Only the first transaction with this employee ID is looked at, so later
                    // transactions of the same employee do not influence the decision. A null
                    // transaction list, a missing transaction or missing withholding data on it
                    // all skip the December lookup.
                    if (transQST != null && transQST.MitarbeiterQST != null && transQST.MitarbeiterQST.AMAMQSTAustrittsGrund == 320)
                    {
                        // Same query as above, for year pKalenderJahr - 1 and period 12. For a
                        // requested year 2024, this loads the newest runs of December 2023.
                        List<AMAMOLOLohndatenMitarbeiter> listVorjahr = AMADBLOLohndatenMitarbeiter.SelectAlleNeustenLohnabrechnungProPeriode(pContextMandantLohn, pMitarbeiterID, pKalenderJahr - 1, 12);
                        // If the previous December has no payroll, the single current record stays
                        // alone and the method continues with it.
                        if (listVorjahr != null && listVorjahr.Count > 0)
                        {
                            // The previous December record is relabelled as year pKalenderJahr,
                            // period 0, and inserted at the front. It then takes part in canton
                            // grouping without ever matching the current-period filter below, and
                            // LastOrDefault still picks the real current record. This mutates the
                            // loaded entity, so anything else holding this instance sees the
                            // changed year and period.
                            AMAMOLOLohndatenMitarbeiter lohndatenDezember = listVorjahr.Last();
                            lohndatenDezember.AMAKJJahr = pKalenderJahr;
                            lohndatenDezember.AMAAPPeriodeID = 0;
                            listLohndaten.Insert(0, lohndatenDezember);
                        }
                    }
                }

                // The fallback runs only when nothing was found for the current period. It applies
                // only when the exit reason is not 320, the opposite of the branch above, so the
                // two paths never both add December data.
                if (listLohndaten == null || listLohndaten.Count == 0)
                {
                    // This repeats the first-transaction lookup of the branch above. With a null
                    // pListEMAQST, transQST is null and listLohndaten keeps its null or empty
                    // value.
                    AALStrukTransELMQST transQST = pListEMAQST?.FirstOrDefault(w => w.Mitarbeiter.AMAMIMitarbeiterID == pMitarbeiterID);
                    if (transQST != null && transQST.MitarbeiterQST != null && transQST.MitarbeiterQST.AMAMQSTAustrittsGrund != 320)
                    {
                        // listLohndaten is replaced outright by the December result. The
                        // current-period result it held was null or empty anyway.
                        listLohndaten = AMADBLOLohndatenMitarbeiter.SelectAlleNeustenLohnabrechnungProPeriode(pContextMandantLohn, pMitarbeiterID, pKalenderJahr - 1, 12);
                        if (listLohndaten != null && listLohndaten.Count > 0)
                        {
                            // Only the last December record is kept. vorjahresLohndaten marks that
                            // the data belongs to the previous year, which later suppresses the
                            // "still employed without payroll" reporting path.
                            AMAMOLOLohndatenMitarbeiter lohndatenLetzte = listLohndaten.Last();
                            // The same list instance is emptied and refilled with its own last
                            // element, so exactly one record remains. For example, a December
                            // query that returns three runs leaves only the third.
                            listLohndaten.Clear();
                            listLohndaten.Add(lohndatenLetzte);
                            vorjahresLohndaten = true;
                        }
                    }
                }

                // An empty list still enters this block. In that case grouping yields no canton,
                // listQSTKantone stays empty and LastOrDefault leaves lohndaten null, which sends
                // the method to the transaction-only path.
                if (listLohndaten != null)
                {
                    // Every payroll record must have MitarbeiterQST loaded here, or the grouping
                    // throws and the whole method ends in the catch block; the latest record gets
                    // it loaded through its own year and period first. Each distinct canton
                    // becomes one salary section, in first-appearance order.
                    AMAMOLOLohndatenMitarbeiter lohndatenOhneQST = listLohndaten.LastOrDefault();
                    // Only the last record is repaired. If no period record matches its year and
                    // period, its MitarbeiterQST stays null. Earlier records in the list are never
                    // loaded here.
                    if (lohndatenOhneQST != null && lohndatenOhneQST.MitarbeiterQST == null)
                    {
                        // The period record is looked up by the payroll record's own year and
                        // period ID, passing the user's configured language.
                        AMAMOLOAbrechnungsPeriode periodeOhneQST = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode() { AMAKJJahr = lohndatenOhneQST.AMAKJJahr, AMAAPPeriodeID = lohndatenOhneQST.AMAAPPeriodeID }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                        if (periodeOhneQST != null)
                        {
                            // The withholding data is attached to the record instance itself, so
                            // the grouping below and every later read of lohndaten.MitarbeiterQST
                            // see it.
                            lohndatenOhneQST.MitarbeiterQST = AMADBLOMitarbeiterQST.SelectOne(pContextMandantLohn, periodeOhneQST, pMitarbeiterID, true);
                        }
                    }
                    // A null canton code forms its own group like any other key, and
                    // GetAdressKanton later maps it to AG. For example, records in ZH, ZH and BE,
                    // in that order, give the canton list ZH, BE.
                    List<string> listKantone = listLohndaten.GroupBy(g => g.MitarbeiterQST.AMAMQSTKantonCD).Select(s => s.Key).ToList();
                    foreach (string kantonCD in listKantone)
                    {
                        // Each entry carries the canton code and that canton's newest record. The
                        // section loop below reads both.
                        AALStrukViewgenQST qstKanton = new AALStrukViewgenQST();
                        qstKanton.QSTKantonCD = kantonCD;
                        // For each canton, the newest record of that canton is kept. Later steps
                        // read municipality, entry and exit data and category from it, not from
                        // the overall latest record.
                        qstKanton.LohndatenMitarbeiter = listLohndaten.LastOrDefault(w => w.MitarbeiterQST.AMAMQSTKantonCD == qstKanton.QSTKantonCD);
                        listQSTKantone.Add(qstKanton);
                    }
                    // lohndaten is the overall latest record across all cantons. Personal
                    // particulars, address and residence in every section come from it, whichever
                    // canton the section is for.
                    lohndaten = listLohndaten.LastOrDefault();
                }

                // A null lohndaten means no payroll record survived the steps above, including the
                // case of an empty list. The else-if branch further down then tries the
                // transactions instead.
                if (lohndaten != null)
                {
                    // Loads the normal or back-payment withholding data of the same payroll run.
                    // It is only used for the total activity rate of other activities, and a null
                    // result just omits that rate.
                    AMAMOLOLohndatenQST lohndatenQST = AMADBLOLohndatenQST.SelectOneNormalOderNachzahlung(pContextMandantLohn, new AMAMOLOLohndatenMitarbeiter() { AMAKJJahr = lohndaten.AMAKJJahr, AMAAPPeriodeID = lohndaten.AMAAPPeriodeID, AMALKLaufNr = lohndaten.AMALKLaufNr, AMAMIMitarbeiterID = lohndaten.AMAMIMitarbeiterID });

                    // Each canton section is built from the same employee-level particulars. Only
                    // canton, municipality, current-month figures and corrections vary per canton.
                    foreach (AALStrukViewgenQST itemQSTKanton in listQSTKantone)
                    {
                        // This is reached once per canton, but only the first pass creates the
                        // list.
                        if (listTaxAtSource == null)
                        {
                            listTaxAtSource = new List<TaxAtSourceSalaryType>();
                        }

                        // The withholding data of the overall latest record is used in every
                        // section for particulars, workplace, kind of residence, category method
                        // and the special-code flag. The canton record's own data is read only for
                        // municipality, church tax, wage-type choice and the reporting checks
                        // below.
                        AMAMOLOMitarbeiterQST mitarbeiterQST = lohndaten.MitarbeiterQST;

                        TaxAtSourceSalaryType salary = new TaxAtSourceSalaryType();
                        // The institution reference is derived from the section's canton code by
                        // the shared helper, so within one result it varies only with that code.
                        salary.institutionIDRef = AOLOViewgenShared.IDRefQSTKantonConcat(itemQSTKanton.QSTKantonCD);

                        // salary is new here, so AdditionalParticulars is always null and the
                        // second check never blocks. The whole particulars block depends only on
                        // mitarbeiterQST being present.
                        if (mitarbeiterQST != null && salary.AdditionalParticulars == null)
                        {
                            // AdditionalParticulars is created even when none of the optional
                            // parts below apply. A section whose mitarbeiterQST is present
                            // therefore always has a non-null AdditionalParticulars, possibly with
                            // nothing in it.
                            salary.AdditionalParticulars = new AdditionalParticularsType();

                            // Confession values outside 1 to 5 still set DenominationSpecified but
                            // leave Denomination at its enum default.
                            if (mitarbeiterQST.AMAMQSTKonfession > 0)
                            {
                                salary.AdditionalParticulars.DenominationSpecified = true;
                                switch (mitarbeiterQST.AMAMQSTKonfession)
                                {
                                    case 1:
                                        salary.AdditionalParticulars.Denomination = DenominationType.reformedEvangelical;
                                        break;
                                    case 2:
                                        salary.AdditionalParticulars.Denomination = DenominationType.romanCatholic;
                                        break;
                                    case 3:
                                        salary.AdditionalParticulars.Denomination = DenominationType.christianCatholic;
                                        break;
                                    case 4:
                                        salary.AdditionalParticulars.Denomination = DenominationType.jewishCommunity;
                                        break;
                                    case 5:
                                        salary.AdditionalParticulars.Denomination = DenominationType.otherOrNone;
                                        break;
                                }
                            }

                            // OtherActivities is created for any positive value, even when the
                            // rate condition below fails. In that case it carries no rate.
                            if (mitarbeiterQST.AMAMQSTWeitereBeschaeftigung > 0)
                            {
                                salary.AdditionalParticulars.OtherActivities = new OtherActivitiesType();
                                // The rate is written only for other-employer types 20 or 30 with
                                // a positive total activity level. The value is taken from the
                                // payroll run's stored rate, not from the employee master value
                                // checked in the condition.
                                if ((mitarbeiterQST.AMAMQSTWeitereAGErsatzeinkuenfteTyp == 20 || mitarbeiterQST.AMAMQSTWeitereAGErsatzeinkuenfteTyp == 30)
                                    && mitarbeiterQST.AMAMQSTWeitereAGTotalBeschGrad > 0 && lohndatenQST != null)
                                {
                                    // The cast to object makes Convert.ToDecimal use its object
                                    // overload, which turns a null value into 0 before the value
                                    // is formatted.
                                    salary.AdditionalParticulars.OtherActivities.TotalActivityRate = AOUTools.FormatDecimal2(Convert.ToDecimal((object)lohndatenQST.AMALAQSTBGWeitereArbeitgeber));
                                    salary.AdditionalParticulars.OtherActivities.TotalActivityRateSpecified = true;
                                }
                            }

                            // Value 2 writes an empty marker and value 1 writes a concubinage
                            // element with sole custody. Any other value omits SingleParentFamily
                            // entirely.
                            if (mitarbeiterQST.AMAMQSTKonkubinat >= 1 && mitarbeiterQST.AMAMQSTKonkubinat <= 2)
                            {
                                salary.AdditionalParticulars.SingleParentFamily = new SingleParentFamilyType();
                                if (mitarbeiterQST.AMAMQSTKonkubinat == 2)
                                {
                                    salary.AdditionalParticulars.SingleParentFamily.Item = new EmptyType();
                                }
                                else if (mitarbeiterQST.AMAMQSTKonkubinat == 1)
                                {
                                    // The concubinage choice is always SoleCustody. No other
                                    // choice of ItemChoiceType7 is produced here.
                                    ConcubinageType concubinage = new ConcubinageType();
                                    concubinage.ItemElementName = ItemChoiceType7.SoleCustody;
                                    concubinage.Item = new EmptyType();
                                    salary.AdditionalParticulars.SingleParentFamily.Item = concubinage;
                                }
                            }

                            // Marital status 3 or 7 produces a partner block. The partner's social
                            // insurance number has three outcomes: formatted number, empty marker
                            // when flagged unknown, or no element when the number is missing but
                            // not flagged unknown.
                            if (mitarbeiterQST.AMAMQSTZivilstand == 3 || mitarbeiterQST.AMAMQSTZivilstand == 7)
                            {
                                MarriagePartnerType partner = new MarriagePartnerType();
                                // Any value other than false, including true, takes the else
                                // branch and writes the empty marker.
                                if (mitarbeiterQST.AMAMQSTPartnerSozVerNrUnbekannt == false)
                                {
                                    if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTPartnerSozialversicherungsNr))
                                    {
                                        partner.SocialInsuranceIdentification = new SocialInsuranceIdentificationType();
                                        // The stored number is written only in the form returned
                                        // by AOUTools.SozialversicherungsNrFormat.
                                        partner.SocialInsuranceIdentification.Item = AOUTools.SozialversicherungsNrFormat(mitarbeiterQST.AMAMQSTPartnerSozialversicherungsNr);
                                    }
                                }
                                else
                                {
                                    partner.SocialInsuranceIdentification = new SocialInsuranceIdentificationType();
                                    partner.SocialInsuranceIdentification.Item = new EmptyType();
                                }
                                // Partner names are copied as they are, without the empty-string
                                // checks applied to the address lines below.
                                partner.Lastname = mitarbeiterQST.AMAMQSTPartnerName;
                                partner.Firstname = mitarbeiterQST.AMAMQSTPartnerVorname;
                                // A missing birth date becomes DateTime.MinValue rather than being
                                // omitted.
                                partner.DateOfBirth = mitarbeiterQST.AMAMQSTPartnerGeburtsdatum.GetValueOrDefault();

                                // A shared address is copied from the employee's address stored in
                                // the payroll record. A separate address comes from the partner
                                // fields. If the flag is null, neither check matches and no
                                // address or residence is written.
                                if (mitarbeiterQST.AMAMQSTPartnerGleicheAdresse == true)
                                {
                                    // The AddressType is created whenever the shared flag is true.
                                    // Each line is set only when non-empty, so an empty string
                                    // leaves its property null.
                                    partner.Address = new AddressType();
                                    if (!string.IsNullOrEmpty(lohndaten.AMALMZusatz))
                                    {
                                        partner.Address.ComplementaryLine = lohndaten.AMALMZusatz;
                                    }
                                    if (!string.IsNullOrEmpty(lohndaten.AMALMStrasse))
                                    {
                                        partner.Address.Street = lohndaten.AMALMStrasse;
                                    }
                                    if (!string.IsNullOrEmpty(lohndaten.AMALMPostfach))
                                    {
                                        partner.Address.Postbox = lohndaten.AMALMPostfach;
                                    }
                                    if (!string.IsNullOrEmpty(lohndaten.AMALMLokalitaet))
                                    {
                                        partner.Address.Locality = lohndaten.AMALMLokalitaet;
                                    }
                                    if (!string.IsNullOrEmpty(lohndaten.AMALMPlz))
                                    {
                                        partner.Address.ZIPCode = lohndaten.AMALMPlz;
                                    }
                                    if (!string.IsNullOrEmpty(lohndaten.AMALMOrt))
                                    {
                                        partner.Address.City = lohndaten.AMALMOrt;
                                    }
                                    if (!string.IsNullOrEmpty(lohndaten.AMALMLandCD))
                                    {
                                        // The country code is turned into a country name for the
                                        // address. If the lookup gives null or empty, Country
                                        // stays unset, while the code itself still drives the
                                        // residence below.
                                        string land = AOUTools.GetLandBezeichung(lohndaten.AMALMLandCD);
                                        if (!string.IsNullOrEmpty(land))
                                        {
                                            partner.Address.Country = land;
                                        }
                                    }
                                    // A Swiss residence is reported as the canton found through
                                    // the postal-code order number. With no order number or no
                                    // lookup hit, no residence is written. Any other country code,
                                    // including an empty one, is written as the residence item as
                                    // it stands.
                                    if (lohndaten.AMALMLandCD == "CH")
                                    {
                                        if (lohndaten.AMALMOrdnungsNrPlz > 0)
                                        {
                                            // The > 0 check above means the nullable order number
                                            // has a value here, so GetValueOrDefault returns it
                                            // unchanged.
                                            ASYMOPlz plz = ASYDBPlz.SelectOneFromListOrDB(null, new ASYMOPlz() { ASYPZONrp = lohndaten.AMALMOrdnungsNrPlz.GetValueOrDefault() });
                                            if (plz != null)
                                            {
                                                TaxAtSourceResidencePartnerType residence = new TaxAtSourceResidencePartnerType();
                                                // The canton code of the postal-code record goes
                                                // through GetAdressKanton, so a code it does not
                                                // recognise is reported as AG.
                                                residence.Item = GetAdressKanton(plz.ASYPZKantonCD);
                                                partner.Residence = residence;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // This branch takes every country code that is not exactly
                                        // "CH". A lowercase "ch" is therefore written as a country
                                        // code and not resolved to a canton.
                                        TaxAtSourceResidencePartnerType residence = new TaxAtSourceResidencePartnerType();
                                        residence.Item = lohndaten.AMALMLandCD;
                                        partner.Residence = residence;
                                    }
                                }

                                // The shared and separate address branches cannot both run,
                                // because the flag cannot be both true and false. False is the
                                // only value that reads the partner's own address fields.
                                if (mitarbeiterQST.AMAMQSTPartnerGleicheAdresse == false)
                                {
                                    partner.Address = new AddressType();
                                    if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTPartnerZusatz))
                                    {
                                        partner.Address.ComplementaryLine = mitarbeiterQST.AMAMQSTPartnerZusatz;
                                    }
                                    if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTPartnerStrasse))
                                    {
                                        partner.Address.Street = mitarbeiterQST.AMAMQSTPartnerStrasse;
                                    }
                                    if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTPartnerPostfach))
                                    {
                                        partner.Address.Postbox = mitarbeiterQST.AMAMQSTPartnerPostfach;
                                    }
                                    if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTPartnerLokalitaet))
                                    {
                                        partner.Address.Locality = mitarbeiterQST.AMAMQSTPartnerLokalitaet;
                                    }
                                    if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTPartnerPlz))
                                    {
                                        partner.Address.ZIPCode = mitarbeiterQST.AMAMQSTPartnerPlz;
                                    }
                                    if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTPartnerOrt))
                                    {
                                        partner.Address.City = mitarbeiterQST.AMAMQSTPartnerOrt;
                                    }
                                    if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTPartnerLandCD))
                                    {
                                        string land = AOUTools.GetLandBezeichung(mitarbeiterQST.AMAMQSTPartnerLandCD);
                                        if (!string.IsNullOrEmpty(land))
                                        {
                                            partner.Address.Country = land;
                                        }
                                    }
                                    if (mitarbeiterQST.AMAMQSTPartnerLandCD == "CH")
                                    {
                                        if (mitarbeiterQST.AMAMQSTPartnerOrdnungsNrPlz > 0)
                                        {
                                            // Same postal-code lookup as for the shared address,
                                            // here keyed by the partner's own order number.
                                            ASYMOPlz plz = ASYDBPlz.SelectOneFromListOrDB(null, new ASYMOPlz() { ASYPZONrp = mitarbeiterQST.AMAMQSTPartnerOrdnungsNrPlz.GetValueOrDefault() });
                                            if (plz != null)
                                            {
                                                TaxAtSourceResidencePartnerType residence = new TaxAtSourceResidencePartnerType();
                                                residence.Item = GetAdressKanton(plz.ASYPZKantonCD);
                                                partner.Residence = residence;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // As above, anything but "CH" is written unchanged as the
                                        // partner's country code.
                                        TaxAtSourceResidencePartnerType residence = new TaxAtSourceResidencePartnerType();
                                        residence.Item = mitarbeiterQST.AMAMQSTPartnerLandCD;
                                        partner.Residence = residence;
                                    }
                                }

                                // WorkOrCompensatory is created whenever the income flag is set.
                                // Workplace and dates are filled only for income types 1 and 2, so
                                // other types produce an empty element.
                                if (mitarbeiterQST.AMAMQSTPartnerEinkommenAuswahl == true)
                                {
                                    partner.WorkOrCompensatory = new WorkOrCompensatoryType();
                                    // For income types 1 and 2, the workplace canton goes through
                                    // GetKanton, so an unrecognised or missing canton code is
                                    // reported as AG.
                                    if (mitarbeiterQST.AMAMQSTPartnerEinkommen == 1 || mitarbeiterQST.AMAMQSTPartnerEinkommen == 2)
                                    {
                                        // A missing start date becomes DateTime.MinValue. The end
                                        // date is marked specified only when one exists.
                                        partner.WorkOrCompensatory.Workplace = GetKanton(mitarbeiterQST.AMAMQSTPartnerArbeitsortkantonCD);
                                        partner.WorkOrCompensatory.Start = mitarbeiterQST.AMAMQSTPartnerTaetigkeitBeginn.GetValueOrDefault();
                                        if (mitarbeiterQST.AMAMQSTPartnerTaetigkeitEnde.HasValue)
                                        {
                                            partner.WorkOrCompensatory.EndSpecified = true;
                                            partner.WorkOrCompensatory.End = mitarbeiterQST.AMAMQSTPartnerTaetigkeitEnde.GetValueOrDefault();
                                        }
                                    }
                                }

                                // The partner is attached only inside the marital-status check, so
                                // for any other status MarriagePartner stays null.
                                salary.AdditionalParticulars.MarriagePartner = partner;
                            }

                            // Children are loaded again for every canton section because the query
                            // sits inside the canton loop. Only children with withholding-tax
                            // child data can qualify.
                            List<AMAMOLOMitarbeiterKind> listKinderAbzugsberechtigt = new List<AMAMOLOMitarbeiterKind>();
                            // The employee is passed as a new object that carries only the ID,
                            // together with mitarbeiterQST. The result is copied into a new list
                            // before filtering.
                            List<AMAMOLOMitarbeiterKind> listKinder = new List<AMAMOLOMitarbeiterKind>(AMADBLOMitarbeiterKind.SelectAll(pContextMandantLohn, new AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = pMitarbeiterID }, mitarbeiterQST));
                            if (listKinder.Count > 0)
                            {
                                foreach (AMAMOLOMitarbeiterKind kind in listKinder)
                                {
                                    bool abzugsberechtigt = false;
                                    // Children without withholding-tax child data never qualify,
                                    // whatever their dates.
                                    if (kind.MitarbeiterQSTKind != null)
                                    {
                                        // abzugVon is forced to a value with GetValueOrDefault, so
                                        // a missing start date becomes DateTime.MinValue and
                                        // counts as open from the beginning.
                                        DateTime? abzugVon = kind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtVon.GetValueOrDefault();
                                        DateTime? abzugBis = kind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtBis;
                                        // When the ignore flag is set, the month check is skipped
                                        // and only the year-end check below can admit the child.
                                        if (kind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtIgnorieren == false)
                                        {
                                            // A child qualifies if the first day of the reported
                                            // month lies within its deduction period, or after its
                                            // start when the period has no end. This throws if
                                            // pPeriodeID is not 1 to 12.
                                            DateTime? periodeDatum = new DateTime(pKalenderJahr, pPeriodeID, 1);
                                            if (abzugBis.HasValue)
                                            {
                                                if (AOUCalculateDate.Between(periodeDatum, abzugVon, abzugBis))
                                                {
                                                    abzugsberechtigt = true;
                                                }
                                            }
                                            else if (abzugVon <= periodeDatum)
                                            {
                                                // For example, with a start of 1 February 2024 and
                                                // no end, the report for 2024 period 3 compares 1
                                                // March with 1 February and admits the child. Period
                                                // 1 compares 1 January and does not.
                                                abzugsberechtigt = true;
                                            }
                                        }
                                        // A child also qualifies if its deduction ended anywhere
                                        // in the reporting year, including when it is flagged to
                                        // be ignored. For example, an end of 31 March still lists
                                        // the child in the November report.
                                        if (!abzugsberechtigt)
                                        {
                                            DateTime jahrBeginn = new DateTime(pKalenderJahr, 1, 1);
                                            DateTime jahrEnde = new DateTime(pKalenderJahr, 12, 31);
                                            if (abzugBis.HasValue && AOUCalculateDate.Between(abzugBis, jahrBeginn, jahrEnde))
                                            {
                                                abzugsberechtigt = true;
                                            }
                                        }
                                    }
                                    if (abzugsberechtigt)
                                    {
                                        listKinderAbzugsberechtigt.Add(kind);
                                    }
                                }
                            }

                            if (listKinderAbzugsberechtigt.Count > 0)
                            {
                                // Qualifying children are reported in the order the query returned
                                // them.
                                List<ChildType> listChildren = new List<ChildType>();
                                foreach (AMAMOLOMitarbeiterKind kind in listKinderAbzugsberechtigt)
                                {
                                    ChildType child = new ChildType();
                                    child.Lastname = kind.AMAMKName;
                                    child.Firstname = kind.AMAMKVorname;
                                    // Without a birth date, DateOfBirth keeps the ChildType
                                    // default.
                                    if (kind.AMAMKGeburtsdatum.HasValue)
                                    {
                                        child.DateOfBirth = kind.AMAMKGeburtsdatum.GetValueOrDefault();
                                    }
                                    // MitarbeiterQSTKind is non-null here because only children
                                    // that have it can pass the check above.
                                    child.Start = kind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtVon.GetValueOrDefault();
                                    // End and its Specified flag are set together, so an
                                    // open-ended deduction has no End.
                                    if (kind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtBis.HasValue)
                                    {
                                        child.EndSpecified = true;
                                        child.End = kind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtBis.GetValueOrDefault();
                                    }
                                    listChildren.Add(child);
                                }
                                // The children are copied into a new list before being attached.
                                salary.AdditionalParticulars.Children = new List<ChildType>(listChildren);
                            }
                        }

                        // Canton and municipality come from the canton-specific record. A missing
                        // municipality number is written as 0.
                        salary.TaxAtSourceCanton = GetAdressKanton(itemQSTKanton.QSTKantonCD);
                        // The municipality is read from the canton's newest record, not from the
                        // overall latest record, so two canton sections can report different
                        // municipalities.
                        salary.TaxAtSourceMunicipalityID = itemQSTKanton.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTGemeindeNr.GetValueOrDefault();
                        // CurrentMonth is built as YYYY-MM. For example, year 2024 with period 3
                        // gives "2024-03", and period 11 gives "2024-11".
                        salary.CurrentMonth = pKalenderJahr.ToString();
                        if (pPeriodeID.ToString().Length == 1)
                        {
                            salary.CurrentMonth = salary.CurrentMonth + "-0" + pPeriodeID.ToString();
                        }
                        else
                        {
                            salary.CurrentMonth = salary.CurrentMonth + "-" + pPeriodeID.ToString();
                        }

                        // This picks the first canton whose newest record belongs to exactly the
                        // requested year and period. It can belong to a different canton than the
                        // one being built. A relabelled December record, with period 0, never
                        // matches.
                        AMAMOLOLohndatenMitarbeiter lohndatenPeriode = listQSTKantone
                            .Where(s => s.LohndatenMitarbeiter.AMAKJJahr == pKalenderJahr && s.LohndatenMitarbeiter.AMAAPPeriodeID == pPeriodeID)
                            .Select(s => s.LohndatenMitarbeiter)
                            .FirstOrDefault();

                        // meldungAktuell decides whether a Current block is written.
                        // ohneLohnabrechnung suppresses the amounts while still writing the block.
                        // kategorieMelden allows entry, exit and mutation details.
                        bool meldungAktuell = false;
                        bool ohneLohnabrechnung = false;
                        bool kategorieMelden = false;

                        // A null lohndatenPeriode means no canton's newest record is from the
                        // requested month. One example is the previous-year fallback, where the
                        // single record keeps its December year and period.
                        if (lohndatenPeriode != null)
                        {
                            // With a payroll run in the month, entry, exit and mutation details
                            // are always allowed, whichever branch below sets meldungAktuell.
                            kategorieMelden = true;
                            // Run type 20 is reported for its own canton unless the post-exit
                            // benefit type is 10.
                            if (lohndatenPeriode.LohndatenKopf.AMALKLohnlaufTyp == 20
                                && lohndatenPeriode.AMALMQSTLeistungsanspruchNachAustrittTyp != 10
                                && itemQSTKanton.QSTKantonCD == lohndatenPeriode.MitarbeiterQST.AMAMQSTKantonCD)
                            {
                                meldungAktuell = true;
                            }
                            else
                            {
                                // Run type 10 is reported for its own canton unless the canton's
                                // declaration category is 300, except when the exit reason is 300.
                                bool kantonPruefen = itemQSTKanton.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTDeklarationsKategorie != 300
                                    || itemQSTKanton.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAustrittsGrund == 300;

                                // kantonPruefen reads the section's canton record, while the run
                                // type and the canton match read lohndatenPeriode. For example,
                                // declaration category 300 with exit reason 300 passes, and
                                // category 300 with any other exit reason fails.
                                if (kantonPruefen
                                    && itemQSTKanton.QSTKantonCD == lohndatenPeriode.MitarbeiterQST.AMAMQSTKantonCD
                                    && lohndatenPeriode.LohndatenKopf.AMALKLohnlaufTyp == 10)
                                {
                                    meldungAktuell = true;
                                }
                                else if (pListEMAQST != null && pListEMAQST.FirstOrDefault(w => w.Mitarbeiter.AMAMIMitarbeiterID == pMitarbeiterID) != null)
                                {
                                    // This reports the section without amounts whenever the
                                    // employee has any transaction. It applies even when the run
                                    // type is neither 10 nor 20, or when the section's canton
                                    // differs from the run's canton.
                                    meldungAktuell = true;
                                    ohneLohnabrechnung = true;
                                }
                            }
                        }
                        else
                        {
                            // No payroll exists for the requested month in any canton. A block
                            // without amounts is written only if the employee was still employed
                            // at the period start and the data is from this year, or if a
                            // transaction exists with exit reason other than 320.
                            kategorieMelden = false;
                            bool imArbeitsverhaeltnis = false;
                            // Only the requested year and period are used, so the employment check
                            // below refers to that month and not to the canton record's own
                            // period.
                            AMAMOLOAbrechnungsPeriode abrechnungsPeriode = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode() { AMAKJJahr = pKalenderJahr, AMAAPPeriodeID = pPeriodeID }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                            // The entry/exit record is found through the ID stored on the canton
                            // record. A missing ID is searched as 0.
                            AMAMOLOMitarbeiterEinAustritt einAustritt = AMADBLOMitarbeiterEinAustritt.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterEinAustritt() { AMAMIMitarbeiterID = pMitarbeiterID, AMAAEEinAustrittID = itemQSTKanton.LohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault() });

                            // Without a period record for the requested month,
                            // imArbeitsverhaeltnis stays false. Only the transaction check at the
                            // end can then still produce a Current block.
                            if (abrechnungsPeriode != null)
                            {
                                // Employment is checked against the period start date. Entry and
                                // exit from the payroll record take precedence over the entry/exit
                                // record. With no exit date at all, an entry on or before the
                                // period end counts as employed.
                                if (itemQSTKanton.LohndatenMitarbeiter.AMALMAustritt.HasValue)
                                {
                                    // The period start date is the value tested, and the payroll
                                    // record's entry and exit form the range.
                                    imArbeitsverhaeltnis = AOUCalculateDate.Between(abrechnungsPeriode.AMAAPDatumVon, itemQSTKanton.LohndatenMitarbeiter.AMALMEintritt, itemQSTKanton.LohndatenMitarbeiter.AMALMAustritt);
                                }
                                else if (einAustritt != null && einAustritt.AMAAEDatumAustritt.HasValue)
                                {
                                    imArbeitsverhaeltnis = AOUCalculateDate.Between(abrechnungsPeriode.AMAAPDatumVon, einAustritt.AMAAEDatumEintritt, einAustritt.AMAAEDatumAustritt);
                                }
                                else if (itemQSTKanton.LohndatenMitarbeiter.AMALMEintritt <= abrechnungsPeriode.AMAAPDatumBis)
                                {
                                    // This third branch compares the entry with the period end,
                                    // not the start, so a mid-month entry still counts. For
                                    // example, an entry on 15 March with no exit counts as
                                    // employed in the March report.
                                    imArbeitsverhaeltnis = true;
                                }
                            }

                            if (imArbeitsverhaeltnis && !vorjahresLohndaten)
                            {
                                // itemQSTKanton came from this same list, so this lookup always
                                // finds a record.
                                if (listLohndaten.LastOrDefault(w => w.MitarbeiterQST.AMAMQSTKantonCD == itemQSTKanton.QSTKantonCD) != null)
                                {
                                    meldungAktuell = true;
                                    ohneLohnabrechnung = true;
                                    // Without a transaction list, the block is still written
                                    // without amounts, but without category details.
                                    if (pListEMAQST != null)
                                    {
                                        // This check matches a transaction by its transaction
                                        // canton. The next one matches by the canton in the
                                        // transaction's withholding data.
                                        if (pListEMAQST.FirstOrDefault(w => w.Mitarbeiter.AMAMIMitarbeiterID == pMitarbeiterID && w.QSTKantonCD == itemQSTKanton.QSTKantonCD) != null)
                                        {
                                            kategorieMelden = true;
                                        }
                                        if (pListEMAQST.FirstOrDefault(w => w.Mitarbeiter.AMAMIMitarbeiterID == pMitarbeiterID && w.MitarbeiterQST.AMAMQSTKantonCD == itemQSTKanton.QSTKantonCD) != null)
                                        {
                                            kategorieMelden = true;
                                        }
                                        // Any transaction of the employee also enables category
                                        // details, so the two canton-specific checks above only
                                        // matter in combination with it.
                                        if (!kategorieMelden && pListEMAQST.FirstOrDefault(w => w.Mitarbeiter.AMAMIMitarbeiterID == pMitarbeiterID) != null)
                                        {
                                            kategorieMelden = true;
                                        }
                                    }
                                }
                            }
                            else if (pListEMAQST != null)
                            {
                                // Reached when the employee is not found in employment for the
                                // month, or when the data is from the previous year. Again only
                                // the employee's first transaction decides.
                                AALStrukTransELMQST transQST = pListEMAQST.FirstOrDefault(w => w.Mitarbeiter.AMAMIMitarbeiterID == pMitarbeiterID);
                                if (transQST != null && transQST.MitarbeiterQST != null && transQST.MitarbeiterQST.AMAMQSTAustrittsGrund != 320)
                                {
                                    meldungAktuell = true;
                                    ohneLohnabrechnung = true;
                                    kategorieMelden = true;
                                }
                            }
                        }

                        if (meldungAktuell)
                        {
                            // A section without meldungAktuell still gets particulars, canton,
                            // municipality and month, and it can still receive corrections below,
                            // but it has no Current block.
                            TaxAtSourceCurrentType current = new TaxAtSourceCurrentType();
                            // The workplace reference uses the latest record's workplace ID. A
                            // null ID gives just the prefix with nothing after it.
                            current.workplaceIDRef = AOLOViewgenShared.IDRefConcat(mitarbeiterQST.AMAMQArbeitsstaetteID.ToString());

                            // Entry and exit are looked up per canton, while mutations are looked
                            // up for the employee across all cantons. The same mutations therefore
                            // appear in every canton section.
                            if (kategorieMelden && pListEMAQST != null && pListEMAQST.Count > 0)
                            {
                                // A null entry adds nothing. DeclarationCategory is created by
                                // whichever of entry, withdrawal or mutations first has content,
                                // so it stays null when all three are empty.
                                DeclarationCategoryDetailEntryType entry = MonatsmeldungQSTEMAEintritt(pListEMAQST, pMitarbeiterID, itemQSTKanton.QSTKantonCD);
                                if (entry != null)
                                {
                                    if (current.DeclarationCategory == null)
                                    {
                                        current.DeclarationCategory = new DeclarationCategoryType();
                                    }
                                    current.DeclarationCategory.Entry = entry;
                                }

                                DeclarationCategoryDetailWithdrawalType withdrawal = MonatsmeldungQSTEMAAustritt(pListEMAQST, pMitarbeiterID, itemQSTKanton.QSTKantonCD);
                                if (withdrawal != null)
                                {
                                    if (current.DeclarationCategory == null)
                                    {
                                        current.DeclarationCategory = new DeclarationCategoryType();
                                    }
                                    current.DeclarationCategory.Withdrawal = withdrawal;
                                }

                                List<DeclarationCategoryDetailMutationType> listMutationen = MonatsmeldungQSTEMAMutationen(pListEMAQST, pMitarbeiterID);
                                if (listMutationen != null && listMutationen.Count > 0)
                                {
                                    if (current.DeclarationCategory == null)
                                    {
                                        current.DeclarationCategory = new DeclarationCategoryType();
                                    }
                                    // The mutations are copied into a new list rather than
                                    // attached as returned.
                                    current.DeclarationCategory.Mutation = new List<DeclarationCategoryDetailMutationType>(listMutationen);
                                }
                            }

                            // A missing workplace ID is looked up as 0. If no workplace or
                            // municipality is found, WorkMunicipalityID keeps its default.
                            AMAMOLOMandantArbeitsstaette arbeitsstaette = AMADBLOMandantArbeitsstaette.SelectOne(pContextMandantLohn, new AMAMOLOMandantArbeitsstaette() { AMAASArbeitsstaetteID = mitarbeiterQST.AMAMQArbeitsstaetteID.GetValueOrDefault() });
                            if (arbeitsstaette != null && arbeitsstaette.AMAASGemeindeNr.HasValue)
                            {
                                current.WorkMunicipalityID = arbeitsstaette.AMAASGemeindeNr.GetValueOrDefault();
                            }

                            // Items receives first the canton or the country code, then at most
                            // one kind-of-residence entry.
                            current.Residence = new TaxAtSourceResidenceType();
                            current.Residence.Items = new List<object>();
                            // Residence is either the Swiss canton of residence, or the country
                            // code plus an optional kind of residence. Status 1 writes an empty
                            // marker, status 2 writes a weekly-stay address, and any other status
                            // adds no kind element.
                            if (lohndaten.AMALMLandCD == "CH")
                            {
                                // For Swiss residents, the canton is the residence canton stored
                                // on the payroll record, passed through GetAdressKanton. No
                                // postal-code lookup is made here, unlike for the partner address.
                                current.Residence.Items.Add(GetAdressKanton(lohndaten.AMALMWohnkantonCD));
                            }
                            else
                            {
                                // Any value other than exactly "CH" is added as the country code
                                // string.
                                current.Residence.Items.Add(lohndaten.AMALMLandCD);
                                KindOfResidenceType kindOfResidence = new KindOfResidenceType();
                                if (mitarbeiterQST.AMAMQSTWohnsitzStatus == 1)
                                {
                                    kindOfResidence.Item = new EmptyType();
                                    current.Residence.Items.Add(kindOfResidence);
                                }
                                else if (mitarbeiterQST.AMAMQSTWohnsitzStatus == 2)
                                {
                                    // The weekly-stay address lines follow the same rule as the
                                    // partner address: only non-empty values are set.
                                    AddressType wochenaufenthalt = new AddressType();
                                    if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTWochenAufAdrZusatz))
                                    {
                                        wochenaufenthalt.ComplementaryLine = mitarbeiterQST.AMAMQSTWochenAufAdrZusatz;
                                    }
                                    if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTWochenAufAdrStrasse))
                                    {
                                        wochenaufenthalt.Street = mitarbeiterQST.AMAMQSTWochenAufAdrStrasse;
                                    }
                                    if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTWochenAufAdrPostfach))
                                    {
                                        wochenaufenthalt.Postbox = mitarbeiterQST.AMAMQSTWochenAufAdrPostfach;
                                    }
                                    if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTWochenAufAdrLokalitaet))
                                    {
                                        wochenaufenthalt.Locality = mitarbeiterQST.AMAMQSTWochenAufAdrLokalitaet;
                                    }
                                    if (mitarbeiterQST.AMAMQSTWochenAufAdrOrdnungsNrPlz > 0)
                                    {
                                        // The weekly-stay ZIP code and city are taken only from
                                        // the postal-code lookup. With no order number or no hit,
                                        // both stay unset.
                                        ASYMOPlz plz = ASYDBPlz.SelectOneFromListOrDB(null, new ASYMOPlz() { ASYPZONrp = mitarbeiterQST.AMAMQSTWochenAufAdrOrdnungsNrPlz.GetValueOrDefault() });
                                        if (plz != null)
                                        {
                                            // The ZIP code is converted with ToString, and the
                                            // city is taken from ASYPZOrt27 of the lookup result.
                                            wochenaufenthalt.ZIPCode = plz.ASYPZPlz.ToString();
                                            wochenaufenthalt.City = plz.ASYPZOrt27;
                                        }
                                    }
                                    if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTWochenAufAdrLandCD))
                                    {
                                        string land = AOUTools.GetLandBezeichung(mitarbeiterQST.AMAMQSTWochenAufAdrLandCD);
                                        if (!string.IsNullOrEmpty(land))
                                        {
                                            wochenaufenthalt.Country = land;
                                        }
                                    }
                                    kindOfResidence.Item = wochenaufenthalt;
                                    // The kind of residence is added only for status 1 or 2,
                                    // always after the country code.
                                    current.Residence.Items.Add(kindOfResidence);
                                }
                            }

                            current.TaxAtSourceCategory = new TaxAtSourceCategoryType();
                            // Method 1 reports the tax code. Method 2 reports a predefined
                            // category, with church-tax variants when SetQSTKonfession returns
                            // "Y". Method 3 reports an open category. Any other method leaves
                            // ItemElementName at its default with no item.
                            if (mitarbeiterQST.AMAMQSTAbrechnungsverfahren == 1)
                            {
                                // Method 1 writes the stored tax code as it is. A null code leaves
                                // Item null while ItemElementName is already set.
                                current.TaxAtSourceCategory.ItemElementName = ItemChoiceType8.TaxAtSourceCode;
                                current.TaxAtSourceCategory.Item = mitarbeiterQST.AMAMQSTCode;
                            }
                            else if (mitarbeiterQST.AMAMQSTAbrechnungsverfahren == 2)
                            {
                                // The church-tax flag depends on the year, canton and confession
                                // of the canton-specific record, while the category itself comes
                                // from the latest record.
                                string kirchensteuer = AOUTools.SetQSTKonfession(itemQSTKanton.LohndatenMitarbeiter.AMAKJJahr, itemQSTKanton.QSTKantonCD, itemQSTKanton.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKonfession.GetValueOrDefault());
                                // ItemElementName is set for method 2 even when the predefined
                                // category is not 1, 2 or 3, in which case Item stays null.
                                current.TaxAtSourceCategory.ItemElementName = ItemChoiceType8.CategoryPredefined;
                                if (mitarbeiterQST.AMAMQSTVordefinierteKategorie == 2)
                                {
                                    // Only the exact string "Y" selects the church-tax variant.
                                    // Any other value, null included, gives the variant without
                                    // it. For example, category 2 with "Y" gives HEY, and without
                                    // it HEN.
                                    current.TaxAtSourceCategory.Item = kirchensteuer == "Y" ? CategoryPredefinedType.HEY : CategoryPredefinedType.HEN;
                                }
                                else if (mitarbeiterQST.AMAMQSTVordefinierteKategorie == 3)
                                {
                                    current.TaxAtSourceCategory.Item = kirchensteuer == "Y" ? CategoryPredefinedType.MEY : CategoryPredefinedType.MEN;
                                }
                                else if (mitarbeiterQST.AMAMQSTVordefinierteKategorie == 1)
                                {
                                    // Category 1 has a single variant and does not depend on
                                    // church tax.
                                    current.TaxAtSourceCategory.Item = CategoryPredefinedType.SFN;
                                }
                            }
                            else if (mitarbeiterQST.AMAMQSTAbrechnungsverfahren == 3)
                            {
                                current.TaxAtSourceCategory.ItemElementName = ItemChoiceType8.CategoryOpen;
                                if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTOffeneKategorie))
                                {
                                    current.TaxAtSourceCategory.Item = mitarbeiterQST.AMAMQSTOffeneKategorie;
                                }
                            }

                            // Amounts start from whatever GetNullString parses to, and are
                            // overwritten below only by non-zero sums. A parse failure would throw
                            // into the catch block.
                            current.TaxableEarning = decimal.Parse(AOUTools.GetNullString());
                            current.TaxAtSource = decimal.Parse(AOUTools.GetNullString());
                            current.AscertainedTaxableEarning = decimal.Parse(AOUTools.GetNullString());

                            // Amounts are filled only when a payroll run exists for this case and
                            // the client has withholding settings for this canton. Otherwise the
                            // defaults above stand.
                            if (!ohneLohnabrechnung && pListMandantQST != null && pListMandantQST.Count > 0)
                            {
                                // Only the first client setting for the section's canton is used.
                                // If there is none, the amounts keep their defaults.
                                AMAMOLOMandantQST mandantQST = pListMandantQST.FirstOrDefault(w => w.AMAMQQSTKantonCD == itemQSTKanton.QSTKantonCD);
                                if (mandantQST != null)
                                {
                                    int lohnartNr = 0;
                                    // kantonQST is the canton record's data, which chooses the
                                    // wage type. The latest record's method only decides the
                                    // category reported above.
                                    AMAMOLOMitarbeiterQST kantonQST = itemQSTKanton.LohndatenMitarbeiter.MitarbeiterQST;
                                    // The wage type depends on the canton record's method. Method
                                    // 1 uses automatic or manual rate determination by type 1 or
                                    // 2, method 2 always uses automatic, and method 3 always uses
                                    // manual. Any other combination leaves the wage type number at
                                    // 0.
                                    if (kantonQST.AMAMQSTAbrechnungsverfahren == 1)
                                    {
                                        if (kantonQST.AMAMQSTSatzErmittlungsTyp == 1)
                                        {
                                            // A missing wage type number on the client setting
                                            // gives 0.
                                            lohnartNr = mandantQST.AMAMQAutoErmittlungLANr.GetValueOrDefault();
                                        }
                                        else if (kantonQST.AMAMQSTSatzErmittlungsTyp == 2)
                                        {
                                            lohnartNr = mandantQST.AMAMQManuelleErfassungLANr.GetValueOrDefault();
                                        }
                                    }
                                    else if (kantonQST.AMAMQSTAbrechnungsverfahren == 2)
                                    {
                                        lohnartNr = mandantQST.AMAMQAutoErmittlungLANr.GetValueOrDefault();
                                    }
                                    else if (kantonQST.AMAMQSTAbrechnungsverfahren == 3)
                                    {
                                        lohnartNr = mandantQST.AMAMQManuelleErfassungLANr.GetValueOrDefault();
                                    }

                                    // The wage type is looked up for the requested year. If
                                    // lohnartNr stayed 0 or nothing matches, lohnart is null and
                                    // every amount in this block keeps its default.
                                    AMAMOLOLohnart lohnart = AMADBLOLohnart.SelectOneNEU(pContextMandantLohn, new AMAMOLOLohnart() { AMAKJJahr = pKalenderJahr, AMALALohnartNr = lohnartNr });
                                    if (lohnart != null)
                                    {
                                        // The sum covers the section's canton and a single period,
                                        // because pPeriodeID is passed as both start and end. Its
                                        // base is the wage type's calculation base number, or 0
                                        // when that is unset.
                                        decimal qstLohn = AMADBLOLohndatenBasen.SumQST(pContextMandantLohn, pMitarbeiterID, mandantQST.AMAMQQSTKantonCD, pKalenderJahr, pPeriodeID, pPeriodeID, lohnart.AMALABerechnungsLohnLANr.GetValueOrDefault());
                                        // Back-payment differences are removed so only the current
                                        // month's own taxable earning is reported. For example, a
                                        // sum of 5200 with a back-payment difference of 200 is
                                        // reported as 5000.
                                        decimal diffNachzahlung = AMADBLOQSTKorrektur.DiffLohnNachzahlung(pContextMandantLohn, pKalenderJahr, mandantQST.AMAMQQSTKantonCD, pPeriodeID, pMitarbeiterID);
                                        qstLohn -= diffNachzahlung;
                                        if (qstLohn != decimal.Zero)
                                        {
                                            // Formatting is applied only to a non-zero result. If
                                            // the back-payment difference cancels the sum exactly,
                                            // the default stays in place.
                                            current.TaxableEarning = AOUTools.FormatDecimal2(qstLohn);
                                        }

                                        // Same single-period range as above, but over the wage
                                        // type's rate-determining income base.
                                        decimal satzbestimmenderLohn = AMADBLOLohndatenBasen.SumQSTSatzbestimmenderLohn(pContextMandantLohn, pMitarbeiterID, mandantQST.AMAMQQSTKantonCD, pKalenderJahr, pPeriodeID, pPeriodeID, lohnart.AMALABerechnungsQSTSatzEinkommenLANr.GetValueOrDefault());
                                        // If no rate-determining income is booked, the taxable
                                        // earning is reported in its place. When both are zero,
                                        // the default stays.
                                        if (satzbestimmenderLohn != decimal.Zero)
                                        {
                                            // For example, a rate-determining sum of 6100 is
                                            // reported as it is. A zero sum with a qstLohn of 5000
                                            // reports 5000 instead.
                                            current.AscertainedTaxableEarning = AOUTools.FormatDecimal2(satzbestimmenderLohn);
                                        }
                                        else if (qstLohn != decimal.Zero)
                                        {
                                            current.AscertainedTaxableEarning = AOUTools.FormatDecimal2(qstLohn);
                                        }

                                        // Here the booked items of the withholding wage type
                                        // itself are summed, keyed by its own number rather than a
                                        // base number. The arguments come in a different order
                                        // from the base sums above.
                                        decimal qstBetrag = AMADBLOLohndatenLA.SumQST(pContextMandantLohn, mandantQST.AMAMQQSTKantonCD, pKalenderJahr, pPeriodeID, pPeriodeID, pMitarbeiterID, lohnart.AMALALohnartNr);
                                        if (qstBetrag != decimal.Zero)
                                        {
                                            // Tax is booked as a deduction, so the sign is
                                            // flipped. For example, a booked -312.40 is reported
                                            // as 312.40.
                                            qstBetrag *= decimal.MinusOne;
                                            current.TaxAtSource = AOUTools.FormatDecimal2(qstBetrag);
                                        }

                                        // Sporadic benefits use a third base number of the same
                                        // wage type. SporadicBenefitsSpecified is set together
                                        // with the value, so a zero sum leaves the element
                                        // unspecified.
                                        decimal aperiodischeLeistungen = AMADBLOLohndatenBasen.SumQST(pContextMandantLohn, pMitarbeiterID, mandantQST.AMAMQQSTKantonCD, pKalenderJahr, pPeriodeID, pPeriodeID, lohnart.AMALABerechnungsQSTSBAperiodischLANr.GetValueOrDefault());
                                        if (aperiodischeLeistungen != decimal.Zero)
                                        {
                                            current.SporadicBenefits = AOUTools.FormatDecimal2(aperiodischeLeistungen);
                                            current.SporadicBenefitsSpecified = true;
                                        }

                                        // The special-code flag comes from the latest record's
                                        // withholding data, not from the canton record. Only true
                                        // writes the marker.
                                        if (mitarbeiterQST.AMAMQSTSpeziellQSTCode == true)
                                        {
                                            current.GrantTaxAtSourceCode = new EmptyType();
                                        }
                                    }
                                }
                            }

                            // Current is attached even if every amount kept its default.
                            salary.Current = current;
                        }

                        // Corrections follow only when a payroll run exists for the requested
                        // month. They are loaded for that run and repeated in every canton
                        // section, each filtered by old and new canton.
                        if (lohndatenPeriode != null)
                        {
                            // Corrections are loaded for the run found for the month, which can
                            // belong to a different canton than this section. Each section then
                            // filters them by its own canton.
                            List<AMAMOLOQSTKorrektur> listKorrekturen = new List<AMAMOLOQSTKorrektur>(AMADBLOQSTKorrektur.SelectAllEinerPeriodeUndMitarbeiter(pContextMandantLohn, lohndatenPeriode));
                            // An empty correction list leaves both Correction and
                            // CorrectionConfirmed null.
                            if (listKorrekturen.Count > 0)
                            {
                                // Type 10 rows become corrections with old and new values, ordered
                                // by the corrected period. Type 20 rows below become confirmed
                                // corrections.
                                List<AMAMOLOQSTKorrektur> listKorrekturMeldungen = listKorrekturen.Where(w => w.AMAQKKorrekturMeldungsTyp == 10).OrderBy(o => o.AMAQKKorrekturPeriodeID).ToList();
                                if (listKorrekturMeldungen.Count > 0)
                                {
                                    List<TaxAtSourceCorrectionType> listCorrections = new List<TaxAtSourceCorrectionType>();
                                    foreach (AMAMOLOQSTKorrektur korrektur in listKorrekturMeldungen)
                                    {
                                        TaxAtSourceCorrectionType correction = new TaxAtSourceCorrectionType();
                                        // Corrected months use the same YYYY-MM construction as
                                        // CurrentMonth. Year 2024 with corrected period 7 gives
                                        // "2024-07".
                                        correction.Month = korrektur.AMAQKKorrekturJahr.ToString();
                                        if (korrektur.AMAQKKorrekturPeriodeID.ToString().Length == 1)
                                        {
                                            correction.Month = correction.Month + "-0" + korrektur.AMAQKKorrekturPeriodeID.ToString();
                                        }
                                        else
                                        {
                                            correction.Month = correction.Month + "-" + korrektur.AMAQKKorrekturPeriodeID.ToString();
                                        }

                                        TaxAtSourceBaseType correctionOld = new TaxAtSourceBaseType();
                                        correctionOld.TaxAtSourceCategory = new TaxAtSourceCategoryType();
                                        // Old category type 1 or 4 reports the tax code, 2 a
                                        // predefined category, and 3 an open category. Church tax
                                        // uses the current canton record's confession, not an old
                                        // value.
                                        if (korrektur.AMAQSQSTCodeKategorieTypAlt == 1 || korrektur.AMAQSQSTCodeKategorieTypAlt == 4)
                                        {
                                            correctionOld.TaxAtSourceCategory.ItemElementName = ItemChoiceType8.TaxAtSourceCode;
                                            correctionOld.TaxAtSourceCategory.Item = korrektur.AMAQKQSTCodeAlt;
                                        }
                                        else if (korrektur.AMAQSQSTCodeKategorieTypAlt == 2)
                                        {
                                            string kirchensteuer = AOUTools.SetQSTKonfession(itemQSTKanton.LohndatenMitarbeiter.AMAKJJahr, itemQSTKanton.QSTKantonCD, itemQSTKanton.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKonfession.GetValueOrDefault());
                                            correctionOld.TaxAtSourceCategory.ItemElementName = ItemChoiceType8.CategoryPredefined;
                                            if (korrektur.AMAQKQSTVordefinierteKategorieAlt == 2)
                                            {
                                                correctionOld.TaxAtSourceCategory.Item = kirchensteuer == "Y" ? CategoryPredefinedType.HEY : CategoryPredefinedType.HEN;
                                            }
                                            else if (korrektur.AMAQKQSTVordefinierteKategorieAlt == 3)
                                            {
                                                correctionOld.TaxAtSourceCategory.Item = kirchensteuer == "Y" ? CategoryPredefinedType.MEY : CategoryPredefinedType.MEN;
                                            }
                                            else if (korrektur.AMAQKQSTVordefinierteKategorieAlt == 1)
                                            {
                                                correctionOld.TaxAtSourceCategory.Item = CategoryPredefinedType.SFN;
                                            }
                                        }
                                        else if (korrektur.AMAQSQSTCodeKategorieTypAlt == 3)
                                        {
                                            correctionOld.TaxAtSourceCategory.ItemElementName = ItemChoiceType8.CategoryOpen;
                                            if (!string.IsNullOrEmpty(korrektur.AMAQKQSTOffeneKategorieAlt))
                                            {
                                                correctionOld.TaxAtSourceCategory.Item = korrektur.AMAQKQSTOffeneKategorieAlt;
                                            }
                                        }

                                        // Old amounts are reported negated, and only in the
                                        // section of the old canton. Other sections get the
                                        // default values. For example, an old wage of 4800 is
                                        // reported as -4800.
                                        if (korrektur.AMAAQQSTKantonCDAlt == itemQSTKanton.QSTKantonCD)
                                        {
                                            // Each amount is first set to the parsed default and
                                            // then replaced only by a non-zero old value.
                                            correctionOld.TaxableEarning = decimal.Parse(AOUTools.GetNullString());
                                            if (korrektur.AMAQKQSTLohnAlt.GetValueOrDefault() != decimal.Zero)
                                            {
                                                correctionOld.TaxableEarning = AOUTools.FormatDecimal2(korrektur.AMAQKQSTLohnAlt.GetValueOrDefault() * decimal.MinusOne);
                                            }
                                            correctionOld.AscertainedTaxableEarning = decimal.Parse(AOUTools.GetNullString());
                                            // As with the current figures, the old
                                            // rate-determining income falls back to the old wage.
                                            // For example, an old wage of 4800 with no old
                                            // rate-determining income gives -4800 for both.
                                            if (korrektur.AMAQKQSTSatzbestimmendesEinkommenAlt.GetValueOrDefault() != decimal.Zero)
                                            {
                                                correctionOld.AscertainedTaxableEarning = AOUTools.FormatDecimal2(korrektur.AMAQKQSTSatzbestimmendesEinkommenAlt.GetValueOrDefault() * decimal.MinusOne);
                                            }
                                            else if (korrektur.AMAQKQSTLohnAlt.GetValueOrDefault() != decimal.Zero)
                                            {
                                                correctionOld.AscertainedTaxableEarning = AOUTools.FormatDecimal2(korrektur.AMAQKQSTLohnAlt.GetValueOrDefault() * decimal.MinusOne);
                                            }
                                            correctionOld.TaxAtSource = decimal.Parse(AOUTools.GetNullString());
                                            // For example, an old tax of 312.40 is reported as
                                            // -312.40.
                                            if (korrektur.AMAQKQSTBetragAlt.GetValueOrDefault() != decimal.Zero)
                                            {
                                                correctionOld.TaxAtSource = AOUTools.FormatDecimal2(korrektur.AMAQKQSTBetragAlt.GetValueOrDefault() * decimal.MinusOne);
                                            }
                                        }
                                        else
                                        {
                                            // Sections of other cantons still receive an Old
                                            // block, with default amounts and the category built
                                            // above.
                                            correctionOld.TaxableEarning = decimal.Parse(AOUTools.GetNullString());
                                            correctionOld.TaxAtSource = decimal.Parse(AOUTools.GetNullString());
                                            correctionOld.AscertainedTaxableEarning = decimal.Parse(AOUTools.GetNullString());
                                        }

                                        TaxAtSourceCorrectionNewType correctionNew = new TaxAtSourceCorrectionNewType();
                                        // The correction's declaration category is built per
                                        // canton. In the new canton the withdrawal is dropped, and
                                        // in the old canton the entry is dropped. When old and new
                                        // canton are the same, both are dropped.
                                        DeclarationCategoryType declarationCategory = QSTKorrekturGrund(korrektur.ListQSTKorrekturenDetail, itemQSTKanton.QSTKantonCD);
                                        // A null result from QSTKorrekturGrund leaves
                                        // correctionNew without a declaration category.
                                        if (declarationCategory != null)
                                        {
                                            if (itemQSTKanton.QSTKantonCD == korrektur.AMAAQQSTKantonCDNeu)
                                            {
                                                declarationCategory.Withdrawal = null;
                                            }
                                            if (itemQSTKanton.QSTKantonCD == korrektur.AMAAQQSTKantonCDAlt)
                                            {
                                                declarationCategory.Entry = null;
                                            }
                                            correctionNew.DeclarationCategory = declarationCategory;
                                        }

                                        correctionNew.TaxAtSourceCategory = new TaxAtSourceCategoryType();
                                        // The new side uses the same type mapping as the old side,
                                        // reading the Neu fields, and church tax again comes from
                                        // the section's canton record.
                                        if (korrektur.AMAQSQSTCodeKategorieTypNeu == 1 || korrektur.AMAQSQSTCodeKategorieTypNeu == 4)
                                        {
                                            correctionNew.TaxAtSourceCategory.ItemElementName = ItemChoiceType8.TaxAtSourceCode;
                                            correctionNew.TaxAtSourceCategory.Item = korrektur.AMAQKQSTCodeNeu;
                                        }
                                        else if (korrektur.AMAQSQSTCodeKategorieTypNeu == 2)
                                        {
                                            string kirchensteuer = AOUTools.SetQSTKonfession(itemQSTKanton.LohndatenMitarbeiter.AMAKJJahr, itemQSTKanton.QSTKantonCD, itemQSTKanton.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKonfession.GetValueOrDefault());
                                            correctionNew.TaxAtSourceCategory.ItemElementName = ItemChoiceType8.CategoryPredefined;
                                            if (korrektur.AMAQKQSTVordefinierteKategorieNeu == 2)
                                            {
                                                correctionNew.TaxAtSourceCategory.Item = kirchensteuer == "Y" ? CategoryPredefinedType.HEY : CategoryPredefinedType.HEN;
                                            }
                                            else if (korrektur.AMAQKQSTVordefinierteKategorieNeu == 3)
                                            {
                                                correctionNew.TaxAtSourceCategory.Item = kirchensteuer == "Y" ? CategoryPredefinedType.MEY : CategoryPredefinedType.MEN;
                                            }
                                            else if (korrektur.AMAQKQSTVordefinierteKategorieNeu == 1)
                                            {
                                                correctionNew.TaxAtSourceCategory.Item = CategoryPredefinedType.SFN;
                                            }
                                        }
                                        else if (korrektur.AMAQSQSTCodeKategorieTypNeu == 3)
                                        {
                                            correctionNew.TaxAtSourceCategory.ItemElementName = ItemChoiceType8.CategoryOpen;
                                            if (!string.IsNullOrEmpty(korrektur.AMAQKQSTOffeneKategorieNeu))
                                            {
                                                correctionNew.TaxAtSourceCategory.Item = korrektur.AMAQKQSTOffeneKategorieNeu;
                                            }
                                        }

                                        // New amounts keep their sign and appear only in the
                                        // section of the new canton. A canton change therefore
                                        // shows the old figures in one section and the new figures
                                        // in another.
                                        if (korrektur.AMAAQQSTKantonCDNeu == itemQSTKanton.QSTKantonCD)
                                        {
                                            // Here amounts keep their booked sign. For example, a
                                            // new wage of 5300 is reported as 5300 and, without a
                                            // new rate-determining income, also as the ascertained
                                            // earning.
                                            correctionNew.TaxableEarning = decimal.Parse(AOUTools.GetNullString());
                                            if (korrektur.AMAQKQSTLohnNeu.GetValueOrDefault() != decimal.Zero)
                                            {
                                                correctionNew.TaxableEarning = AOUTools.FormatDecimal2(korrektur.AMAQKQSTLohnNeu.GetValueOrDefault());
                                            }
                                            correctionNew.AscertainedTaxableEarning = decimal.Parse(AOUTools.GetNullString());
                                            if (korrektur.AMAQKQSTSatzbestimmendesEinkommenNeu.GetValueOrDefault() != decimal.Zero)
                                            {
                                                correctionNew.AscertainedTaxableEarning = AOUTools.FormatDecimal2(korrektur.AMAQKQSTSatzbestimmendesEinkommenNeu.GetValueOrDefault());
                                            }
                                            else if (korrektur.AMAQKQSTLohnNeu.GetValueOrDefault() != decimal.Zero)
                                            {
                                                correctionNew.AscertainedTaxableEarning = AOUTools.FormatDecimal2(korrektur.AMAQKQSTLohnNeu.GetValueOrDefault());
                                            }
                                            correctionNew.TaxAtSource = decimal.Parse(AOUTools.GetNullString());
                                            if (korrektur.AMAQKQSTBetragNeu.GetValueOrDefault() != decimal.Zero)
                                            {
                                                correctionNew.TaxAtSource = AOUTools.FormatDecimal2(korrektur.AMAQKQSTBetragNeu.GetValueOrDefault());
                                            }
                                        }
                                        else
                                        {
                                            // Sections other than the new canton's get default
                                            // amounts on the new side.
                                            correctionNew.TaxableEarning = decimal.Parse(AOUTools.GetNullString());
                                            correctionNew.TaxAtSource = decimal.Parse(AOUTools.GetNullString());
                                            correctionNew.AscertainedTaxableEarning = decimal.Parse(AOUTools.GetNullString());
                                        }

                                        // A missing category on one side is filled from the other.
                                        // Both sides then share the same object, so a later change
                                        // to one also shows on the other. If both are missing,
                                        // both stay empty.
                                        if (correctionOld.TaxAtSourceCategory.Item == null)
                                        {
                                            // If the old side has no Item, it takes over the new
                                            // side's category object. The next check then finds a
                                            // non-null Item on the new side, unless both were
                                            // null.
                                            correctionOld.TaxAtSourceCategory = correctionNew.TaxAtSourceCategory;
                                        }
                                        if (correctionNew.TaxAtSourceCategory.Item == null)
                                        {
                                            correctionNew.TaxAtSourceCategory = correctionOld.TaxAtSourceCategory;
                                        }

                                        correction.Old = correctionOld;
                                        correction.New = correctionNew;
                                        listCorrections.Add(correction);
                                    }

                                    // listCorrections gets one entry per type 10 row, so this
                                    // holds whenever listKorrekturMeldungen was non-empty.
                                    if (listCorrections.Count > 0)
                                    {
                                        salary.Correction = new List<TaxAtSourceCorrectionType>(listCorrections);
                                    }
                                }

                                // Type 10 rows appear in every section, but confirmed corrections
                                // are listed only in the section of their new canton.
                                List<AMAMOLOQSTKorrektur> listKorrekturBestaetigt = listKorrekturen.Where(w => w.AMAQKKorrekturMeldungsTyp == 20 && w.AMAAQQSTKantonCDNeu == itemQSTKanton.QSTKantonCD).OrderBy(o => o.AMAQKKorrekturPeriodeID).ToList();
                                if (listKorrekturBestaetigt.Count > 0)
                                {
                                    List<CorrectionConfirmedType> listConfirmed = new List<CorrectionConfirmedType>();
                                    foreach (AMAMOLOQSTKorrektur korrektur in listKorrekturBestaetigt)
                                    {
                                        CorrectionConfirmedType confirmed = new CorrectionConfirmedType();
                                        confirmed.Month = korrektur.AMAQKKorrekturJahr.ToString();
                                        if (korrektur.AMAQKKorrekturPeriodeID.ToString().Length == 1)
                                        {
                                            confirmed.Month = confirmed.Month + "-0" + korrektur.AMAQKKorrekturPeriodeID.ToString();
                                        }
                                        else
                                        {
                                            confirmed.Month = confirmed.Month + "-" + korrektur.AMAQKKorrekturPeriodeID.ToString();
                                        }

                                        // The confirmed difference is new minus old. For example,
                                        // old 5000 and new 5300 give 300, and an old tax of 400
                                        // with a new tax of 430 gives 30. Zero is left unchanged.
                                        decimal diffLohn = korrektur.AMAQKQSTLohnAlt.GetValueOrDefault() - korrektur.AMAQKQSTLohnNeu.GetValueOrDefault();
                                        if (diffLohn != decimal.Zero)
                                        {
                                            diffLohn *= decimal.MinusOne;
                                        }
                                        // Both Specified flags are always set, so a confirmed
                                        // correction reports even a zero difference explicitly.
                                        confirmed.TaxableEarning = AOUTools.FormatDecimal2(diffLohn);
                                        confirmed.TaxableEarningSpecified = true;

                                        decimal diffBetrag = korrektur.AMAQKQSTBetragAlt.GetValueOrDefault() - korrektur.AMAQKQSTBetragNeu.GetValueOrDefault();
                                        if (diffBetrag != decimal.Zero)
                                        {
                                            diffBetrag *= decimal.MinusOne;
                                        }
                                        confirmed.TaxAtSource = AOUTools.FormatDecimal2(diffBetrag);
                                        confirmed.TaxAtSourceSpecified = true;

                                        listConfirmed.Add(confirmed);
                                    }

                                    if (listConfirmed.Count > 0)
                                    {
                                        salary.CorrectionConfirmed = new List<CorrectionConfirmedType>(listConfirmed);
                                    }
                                }
                            }
                        }

                        // Every canton in listQSTKantone yields a section, even when neither a
                        // Current block nor corrections were added.
                        listTaxAtSource.Add(salary);
                    }
                }
                else if (pListEMAQST != null && pListEMAQST.Count > 0)
                {
                    // This path runs only when no payroll data was found at all. Sections are
                    // built purely from the transactions, one per transaction canton, and never
                    // contain amounts or corrections.
                    List<string> listMitarbeiterKantone = pListEMAQST
                        .Where(w => w.Mitarbeiter.AMAMIMitarbeiterID == pMitarbeiterID)
                        .GroupBy(g => g.QSTKantonCD)
                        .Select(s => s.Key)
                        .ToList();

                    // Transaction cantons are grouped by QSTKantonCD in first-appearance order,
                    // and each gives at most one section.
                    foreach (string mitarbeiterKantonCD in listMitarbeiterKantone)
                    {
                        // Within a canton, the newest transaction is used, ordered by year, then
                        // period, then ID. All transactions must have MitarbeiterQST loaded or the
                        // ordering throws.
                        AALStrukTransELMQST transQST = pListEMAQST
                            .Where(w => w.Mitarbeiter.AMAMIMitarbeiterID == pMitarbeiterID && w.QSTKantonCD == mitarbeiterKantonCD)
                            .OrderByDescending(o => o.MitarbeiterQST.AMAMQJJahr)
                            .ThenByDescending(o => o.MitarbeiterQST.AMAMQPeriodeID)
                            .ThenByDescending(o => o.MitarbeiterQST.AMAMQQSTID)
                            .FirstOrDefault();

                        // A canton is skipped when no transaction or no withholding data is found
                        // for it.
                        if (transQST == null || transQST.MitarbeiterQST == null)
                        {
                            continue;
                        }

                        if (listTaxAtSource == null)
                        {
                            // As in the payroll path, the list is created with the first section
                            // that passes the check above.
                            listTaxAtSource = new List<TaxAtSourceSalaryType>();
                        }

                        // From here on, the newest transaction's withholding data plays the role
                        // that the latest payroll record's data plays in the payroll path.
                        AMAMOLOMitarbeiterQST mitarbeiterQST = transQST.MitarbeiterQST;

                        TaxAtSourceSalaryType salary = new TaxAtSourceSalaryType();
                        // The institution reference uses the canton from the employee's
                        // withholding data, which can differ from the transaction canton used for
                        // grouping.
                        salary.institutionIDRef = AOLOViewgenShared.IDRefQSTKantonConcat(mitarbeiterQST.AMAMQSTKantonCD);

                        // salary is new, so this always runs. The denomination mapping is the same
                        // as in the payroll path.
                        if (salary.AdditionalParticulars == null)
                        {
                            salary.AdditionalParticulars = new AdditionalParticularsType();
                            if (mitarbeiterQST.AMAMQSTKonfession > 0)
                            {
                                salary.AdditionalParticulars.DenominationSpecified = true;
                                switch (mitarbeiterQST.AMAMQSTKonfession)
                                {
                                    case 1:
                                        salary.AdditionalParticulars.Denomination = DenominationType.reformedEvangelical;
                                        break;
                                    case 2:
                                        salary.AdditionalParticulars.Denomination = DenominationType.romanCatholic;
                                        break;
                                    case 3:
                                        salary.AdditionalParticulars.Denomination = DenominationType.christianCatholic;
                                        break;
                                    case 4:
                                        salary.AdditionalParticulars.Denomination = DenominationType.jewishCommunity;
                                        break;
                                    case 5:
                                        salary.AdditionalParticulars.Denomination = DenominationType.otherOrNone;
                                        break;
                                }
                            }
                        }

                        if (mitarbeiterQST.AMAMQSTWeitereBeschaeftigung > 0)
                        {
                            salary.AdditionalParticulars.OtherActivities = new OtherActivitiesType();
                            // Here the total activity rate comes from the master value, and
                            // TotalActivityRateSpecified is never set.
                            if ((mitarbeiterQST.AMAMQSTWeitereAGErsatzeinkuenfteTyp == 20 || mitarbeiterQST.AMAMQSTWeitereAGErsatzeinkuenfteTyp == 30)
                                && mitarbeiterQST.AMAMQSTWeitereAGTotalBeschGrad > 0)
                            {
                                salary.AdditionalParticulars.OtherActivities.TotalActivityRate = AOUTools.FormatDecimal2(Convert.ToDecimal((object)mitarbeiterQST.AMAMQSTWeitereAGTotalBeschGrad));
                            }
                        }

                        if (mitarbeiterQST.AMAMQSTKonkubinat >= 1 && mitarbeiterQST.AMAMQSTKonkubinat <= 2)
                        {
                            salary.AdditionalParticulars.SingleParentFamily = new SingleParentFamilyType();
                            if (mitarbeiterQST.AMAMQSTKonkubinat == 2)
                            {
                                salary.AdditionalParticulars.SingleParentFamily.Item = new EmptyType();
                            }
                            else if (mitarbeiterQST.AMAMQSTKonkubinat == 1)
                            {
                                ConcubinageType concubinage = new ConcubinageType();
                                concubinage.ItemElementName = ItemChoiceType7.SoleCustody;
                                concubinage.Item = new EmptyType();
                                salary.AdditionalParticulars.SingleParentFamily.Item = concubinage;
                            }
                        }

                        // The partner block follows the payroll path's rules, except for the
                        // source of the shared address.
                        if (mitarbeiterQST.AMAMQSTZivilstand == 3 || mitarbeiterQST.AMAMQSTZivilstand == 7)
                        {
                            MarriagePartnerType partner = new MarriagePartnerType();
                            if (mitarbeiterQST.AMAMQSTPartnerSozVerNrUnbekannt == false)
                            {
                                if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTPartnerSozialversicherungsNr))
                                {
                                    partner.SocialInsuranceIdentification = new SocialInsuranceIdentificationType();
                                    partner.SocialInsuranceIdentification.Item = AOUTools.SozialversicherungsNrFormat(mitarbeiterQST.AMAMQSTPartnerSozialversicherungsNr);
                                }
                            }
                            else
                            {
                                partner.SocialInsuranceIdentification = new SocialInsuranceIdentificationType();
                                partner.SocialInsuranceIdentification.Item = new EmptyType();
                            }
                            partner.Lastname = mitarbeiterQST.AMAMQSTPartnerName;
                            partner.Firstname = mitarbeiterQST.AMAMQSTPartnerVorname;
                            partner.DateOfBirth = mitarbeiterQST.AMAMQSTPartnerGeburtsdatum.GetValueOrDefault();

                            // Without payroll data, the shared partner address is copied from the
                            // employee master record of the transaction.
                            if (mitarbeiterQST.AMAMQSTPartnerGleicheAdresse == true)
                            {
                                partner.Address = new AddressType();
                                // The shared address is taken from transQST.Mitarbeiter, the
                                // employee object on the transaction, and only its non-empty lines
                                // are set.
                                if (!string.IsNullOrEmpty(transQST.Mitarbeiter.AMAMIZusatz))
                                {
                                    partner.Address.ComplementaryLine = transQST.Mitarbeiter.AMAMIZusatz;
                                }
                                if (!string.IsNullOrEmpty(transQST.Mitarbeiter.AMAMIStrasse))
                                {
                                    partner.Address.Street = transQST.Mitarbeiter.AMAMIStrasse;
                                }
                                if (!string.IsNullOrEmpty(transQST.Mitarbeiter.AMAMIPostfach))
                                {
                                    partner.Address.Postbox = transQST.Mitarbeiter.AMAMIPostfach;
                                }
                                if (!string.IsNullOrEmpty(transQST.Mitarbeiter.AMAMILokalitaet))
                                {
                                    partner.Address.Locality = transQST.Mitarbeiter.AMAMILokalitaet;
                                }
                                if (!string.IsNullOrEmpty(transQST.Mitarbeiter.AMAMIPlz))
                                {
                                    partner.Address.ZIPCode = transQST.Mitarbeiter.AMAMIPlz;
                                }
                                if (!string.IsNullOrEmpty(transQST.Mitarbeiter.AMAMIOrt))
                                {
                                    partner.Address.City = transQST.Mitarbeiter.AMAMIOrt;
                                }
                                if (!string.IsNullOrEmpty(transQST.Mitarbeiter.AMAMILandCD))
                                {
                                    string land = AOUTools.GetLandBezeichung(transQST.Mitarbeiter.AMAMILandCD);
                                    if (!string.IsNullOrEmpty(land))
                                    {
                                        partner.Address.Country = land;
                                    }
                                }
                                // The "CH" test and the postal-code lookup here read the country
                                // and order number of that same employee object.
                                if (transQST.Mitarbeiter.AMAMILandCD == "CH")
                                {
                                    if (transQST.Mitarbeiter.AMAMIOrdnungsNrPlz > 0)
                                    {
                                        ASYMOPlz plz = ASYDBPlz.SelectOneFromListOrDB(null, new ASYMOPlz() { ASYPZONrp = transQST.Mitarbeiter.AMAMIOrdnungsNrPlz.GetValueOrDefault() });
                                        if (plz != null)
                                        {
                                            TaxAtSourceResidencePartnerType residence = new TaxAtSourceResidencePartnerType();
                                            residence.Item = GetAdressKanton(plz.ASYPZKantonCD);
                                            partner.Residence = residence;
                                        }
                                    }
                                }
                                else
                                {
                                    TaxAtSourceResidencePartnerType residence = new TaxAtSourceResidencePartnerType();
                                    residence.Item = transQST.Mitarbeiter.AMAMILandCD;
                                    partner.Residence = residence;
                                }
                            }

                            // The separate partner address reads the partner fields of the
                            // transaction's withholding data, exactly as in the payroll path.
                            if (mitarbeiterQST.AMAMQSTPartnerGleicheAdresse == false)
                            {
                                partner.Address = new AddressType();
                                if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTPartnerZusatz))
                                {
                                    partner.Address.ComplementaryLine = mitarbeiterQST.AMAMQSTPartnerZusatz;
                                }
                                if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTPartnerStrasse))
                                {
                                    partner.Address.Street = mitarbeiterQST.AMAMQSTPartnerStrasse;
                                }
                                if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTPartnerPostfach))
                                {
                                    partner.Address.Postbox = mitarbeiterQST.AMAMQSTPartnerPostfach;
                                }
                                if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTPartnerLokalitaet))
                                {
                                    partner.Address.Locality = mitarbeiterQST.AMAMQSTPartnerLokalitaet;
                                }
                                if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTPartnerPlz))
                                {
                                    partner.Address.ZIPCode = mitarbeiterQST.AMAMQSTPartnerPlz;
                                }
                                if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTPartnerOrt))
                                {
                                    partner.Address.City = mitarbeiterQST.AMAMQSTPartnerOrt;
                                }
                                if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTPartnerLandCD))
                                {
                                    string land = AOUTools.GetLandBezeichung(mitarbeiterQST.AMAMQSTPartnerLandCD);
                                    if (!string.IsNullOrEmpty(land))
                                    {
                                        partner.Address.Country = land;
                                    }
                                }
                                if (mitarbeiterQST.AMAMQSTPartnerLandCD == "CH")
                                {
                                    if (mitarbeiterQST.AMAMQSTPartnerOrdnungsNrPlz > 0)
                                    {
                                        ASYMOPlz plz = ASYDBPlz.SelectOneFromListOrDB(null, new ASYMOPlz() { ASYPZONrp = mitarbeiterQST.AMAMQSTPartnerOrdnungsNrPlz.GetValueOrDefault() });
                                        if (plz != null)
                                        {
                                            TaxAtSourceResidencePartnerType residence = new TaxAtSourceResidencePartnerType();
                                            residence.Item = GetAdressKanton(plz.ASYPZKantonCD);
                                            partner.Residence = residence;
                                        }
                                    }
                                }
                                else
                                {
                                    TaxAtSourceResidencePartnerType residence = new TaxAtSourceResidencePartnerType();
                                    residence.Item = mitarbeiterQST.AMAMQSTPartnerLandCD;
                                    partner.Residence = residence;
                                }
                            }

                            if (mitarbeiterQST.AMAMQSTPartnerEinkommenAuswahl == true)
                            {
                                partner.WorkOrCompensatory = new WorkOrCompensatoryType();
                                if (mitarbeiterQST.AMAMQSTPartnerEinkommen == 1 || mitarbeiterQST.AMAMQSTPartnerEinkommen == 2)
                                {
                                    // Workplace again goes through GetKanton, with AG for unknown
                                    // codes.
                                    partner.WorkOrCompensatory.Workplace = GetKanton(mitarbeiterQST.AMAMQSTPartnerArbeitsortkantonCD);
                                    partner.WorkOrCompensatory.Start = mitarbeiterQST.AMAMQSTPartnerTaetigkeitBeginn.GetValueOrDefault();
                                    if (mitarbeiterQST.AMAMQSTPartnerTaetigkeitEnde.HasValue)
                                    {
                                        partner.WorkOrCompensatory.EndSpecified = true;
                                        partner.WorkOrCompensatory.End = mitarbeiterQST.AMAMQSTPartnerTaetigkeitEnde.GetValueOrDefault();
                                    }
                                }
                            }

                            salary.AdditionalParticulars.MarriagePartner = partner;
                        }

                        List<AMAMOLOMitarbeiterKind> listKinderAbzugsberechtigt = new List<AMAMOLOMitarbeiterKind>();
                        // Children qualify by the same rules as in the payroll path, here checked
                        // against the transaction's withholding data.
                        List<AMAMOLOMitarbeiterKind> listKinder = new List<AMAMOLOMitarbeiterKind>(AMADBLOMitarbeiterKind.SelectAll(pContextMandantLohn, new AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = pMitarbeiterID }, mitarbeiterQST));
                        if (listKinder.Count > 0)
                        {
                            foreach (AMAMOLOMitarbeiterKind kind in listKinder)
                            {
                                bool abzugsberechtigt = false;
                                if (kind.MitarbeiterQSTKind != null)
                                {
                                    DateTime? abzugVon = kind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtVon.GetValueOrDefault();
                                    DateTime? abzugBis = kind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtBis;
                                    if (kind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtIgnorieren == false)
                                    {
                                        DateTime? periodeDatum = new DateTime(pKalenderJahr, pPeriodeID, 1);
                                        if (abzugBis.HasValue)
                                        {
                                            if (AOUCalculateDate.Between(periodeDatum, abzugVon, abzugBis))
                                            {
                                                abzugsberechtigt = true;
                                            }
                                        }
                                        else if (abzugVon <= periodeDatum)
                                        {
                                            abzugsberechtigt = true;
                                        }
                                    }
                                    if (!abzugsberechtigt)
                                    {
                                        DateTime jahrBeginn = new DateTime(pKalenderJahr, 1, 1);
                                        DateTime jahrEnde = new DateTime(pKalenderJahr, 12, 31);
                                        if (abzugBis.HasValue && AOUCalculateDate.Between(abzugBis, jahrBeginn, jahrEnde))
                                        {
                                            abzugsberechtigt = true;
                                        }
                                    }
                                }
                                if (abzugsberechtigt)
                                {
                                    listKinderAbzugsberechtigt.Add(kind);
                                }
                            }
                        }

                        if (listKinderAbzugsberechtigt.Count > 0)
                        {
                            List<ChildType> listChildren = new List<ChildType>();
                            foreach (AMAMOLOMitarbeiterKind kind in listKinderAbzugsberechtigt)
                            {
                                ChildType child = new ChildType();
                                child.Lastname = kind.AMAMKName;
                                child.Firstname = kind.AMAMKVorname;
                                if (kind.AMAMKGeburtsdatum.HasValue)
                                {
                                    child.DateOfBirth = kind.AMAMKGeburtsdatum.GetValueOrDefault();
                                }
                                child.Start = kind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtVon.GetValueOrDefault();
                                if (kind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtBis.HasValue)
                                {
                                    child.EndSpecified = true;
                                    child.End = kind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtBis.GetValueOrDefault();
                                }
                                listChildren.Add(child);
                            }
                            salary.AdditionalParticulars.Children = new List<ChildType>(listChildren);
                        }

                        // Canton and municipality come from the withholding data, while grouping,
                        // entry and exit use the transaction canton.
                        salary.TaxAtSourceCanton = GetAdressKanton(mitarbeiterQST.AMAMQSTKantonCD);
                        salary.TaxAtSourceMunicipalityID = mitarbeiterQST.AMAMQSTGemeindeNr.GetValueOrDefault();
                        // CurrentMonth is built as in the payroll path. Period 4 of 2024 gives
                        // "2024-04".
                        salary.CurrentMonth = pKalenderJahr.ToString();
                        if (pPeriodeID.ToString().Length == 1)
                        {
                            salary.CurrentMonth = salary.CurrentMonth + "-0" + pPeriodeID.ToString();
                        }
                        else
                        {
                            salary.CurrentMonth = salary.CurrentMonth + "-" + pPeriodeID.ToString();
                        }

                        TaxAtSourceCurrentType current = new TaxAtSourceCurrentType();
                        // A Current block is always written on this path, so every section built
                        // here reports at least a category element and a residence.
                        current.workplaceIDRef = AOLOViewgenShared.IDRefConcat(mitarbeiterQST.AMAMQArbeitsstaetteID.ToString());

                        // The enclosing branch already required a non-empty pListEMAQST, so this
                        // check always passes here.
                        if (pListEMAQST != null && pListEMAQST.Count > 0)
                        {
                            // All of the employee's transactions are ordered newest first, so
                            // the first is the newest one and the second is the second
                            // newest.
                            List<AALStrukTransELMQST> listMitarbeiterQST = pListEMAQST
                                .Where(w => w.Mitarbeiter.AMAMIMitarbeiterID == pMitarbeiterID)
                                .OrderByDescending(o => o.MitarbeiterQST.AMAMQJJahr)
                                .ThenByDescending(o => o.MitarbeiterQST.AMAMQPeriodeID)
                                .ThenByDescending(o => o.MitarbeiterQST.AMAMQQSTID)
                                .ToList();

                            string kantonLetzterEintrag = string.Empty;
                            string kantonVorletzterEintrag = string.Empty;
                            // With fewer than two transactions, both canton markers stay empty. A
                            // canton-change entry or exit is then reported only if the transaction
                            // canton is also empty.
                            if (listMitarbeiterQST.Count >= 2)
                            {
                                // Index 0 is the newest transaction and index 1 the one before it,
                                // ordered by year, period and ID of their withholding data.
                                kantonLetzterEintrag = listMitarbeiterQST[0].MitarbeiterQST.AMAMQSTKantonCD;
                                kantonVorletzterEintrag = listMitarbeiterQST[1].MitarbeiterQST.AMAMQSTKantonCD;
                            }

                            // Entry and exit are looked up by the grouping canton, which is the
                            // transaction canton.
                            DeclarationCategoryDetailEntryType entry = MonatsmeldungQSTEMAEintritt(pListEMAQST, pMitarbeiterID, mitarbeiterKantonCD);
                            // For example, if the newest transaction's withholding canton is ZH
                            // and the one before is BE, a canton-change entry appears only in a
                            // section whose transaction canton is ZH. The matching exit appears
                            // only in a section whose transaction canton is BE.
                            if (entry != null)
                            {
                                // Other entry reasons are always reported. A canton-change entry
                                // is reported only in the section whose transaction canton equals
                                // the newest transaction's canton.
                                if (entry.Reason != DeclarationCategoryReasonEntryType.cantonChange || transQST.QSTKantonCD == kantonLetzterEintrag)
                                {
                                    if (current.DeclarationCategory == null)
                                    {
                                        current.DeclarationCategory = new DeclarationCategoryType();
                                    }
                                    current.DeclarationCategory.Entry = entry;
                                }
                            }

                            DeclarationCategoryDetailWithdrawalType withdrawal = MonatsmeldungQSTEMAAustritt(pListEMAQST, pMitarbeiterID, mitarbeiterKantonCD);
                            if (withdrawal != null)
                            {
                                // A canton-change exit is reported only in the section whose
                                // canton equals the second-newest transaction's canton, so the
                                // change is not repeated in every canton.
                                if (withdrawal.Reason != DeclarationCategoryReasonWithdrawalType.cantonChange || transQST.QSTKantonCD == kantonVorletzterEintrag)
                                {
                                    if (current.DeclarationCategory == null)
                                    {
                                        current.DeclarationCategory = new DeclarationCategoryType();
                                    }
                                    current.DeclarationCategory.Withdrawal = withdrawal;
                                }
                            }

                            // Mutations are not canton-specific, so each section on this path
                            // repeats the same list.
                            List<DeclarationCategoryDetailMutationType> listMutationen = MonatsmeldungQSTEMAMutationen(pListEMAQST, pMitarbeiterID);
                            if (listMutationen != null && listMutationen.Count > 0)
                            {
                                if (current.DeclarationCategory == null)
                                {
                                    current.DeclarationCategory = new DeclarationCategoryType();
                                }
                                current.DeclarationCategory.Mutation = new List<DeclarationCategoryDetailMutationType>(listMutationen);
                            }
                        }

                        // The workplace municipality is looked up the same way as in the payroll
                        // path.
                        AMAMOLOMandantArbeitsstaette arbeitsstaette = AMADBLOMandantArbeitsstaette.SelectOne(pContextMandantLohn, new AMAMOLOMandantArbeitsstaette() { AMAASArbeitsstaetteID = mitarbeiterQST.AMAMQArbeitsstaetteID.GetValueOrDefault() });
                        if (arbeitsstaette != null && arbeitsstaette.AMAASGemeindeNr.HasValue)
                        {
                            current.WorkMunicipalityID = arbeitsstaette.AMAASGemeindeNr.GetValueOrDefault();
                        }

                        current.Residence = new TaxAtSourceResidenceType();
                        current.Residence.Items = new List<object>();
                        // Residence is taken from the withholding-tax data rather than the
                        // employee address used in the payroll path.
                        if (mitarbeiterQST.AMAMQSTWohnsitzLandCD == "CH")
                        {
                            // The residence canton goes through GetAdressKanton, so an unknown or
                            // empty code is reported as AG.
                            current.Residence.Items.Add(GetAdressKanton(mitarbeiterQST.AMAMQSTWohnsitzKantonCD));
                        }
                        else
                        {
                            // For a non-Swiss residence, the stored country code is added as it
                            // stands, followed by the kind of residence for status 1 or 2.
                            current.Residence.Items.Add(mitarbeiterQST.AMAMQSTWohnsitzLandCD);
                            KindOfResidenceType kindOfResidence = new KindOfResidenceType();
                            if (mitarbeiterQST.AMAMQSTWohnsitzStatus == 1)
                            {
                                kindOfResidence.Item = new EmptyType();
                                current.Residence.Items.Add(kindOfResidence);
                            }
                            else if (mitarbeiterQST.AMAMQSTWohnsitzStatus == 2)
                            {
                                AddressType wochenaufenthalt = new AddressType();
                                if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTWochenAufAdrZusatz))
                                {
                                    wochenaufenthalt.ComplementaryLine = mitarbeiterQST.AMAMQSTWochenAufAdrZusatz;
                                }
                                if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTWochenAufAdrStrasse))
                                {
                                    wochenaufenthalt.Street = mitarbeiterQST.AMAMQSTWochenAufAdrStrasse;
                                }
                                if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTWochenAufAdrPostfach))
                                {
                                    wochenaufenthalt.Postbox = mitarbeiterQST.AMAMQSTWochenAufAdrPostfach;
                                }
                                if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTWochenAufAdrLokalitaet))
                                {
                                    wochenaufenthalt.Locality = mitarbeiterQST.AMAMQSTWochenAufAdrLokalitaet;
                                }
                                if (mitarbeiterQST.AMAMQSTWochenAufAdrOrdnungsNrPlz > 0)
                                {
                                    ASYMOPlz plz = ASYDBPlz.SelectOneFromListOrDB(null, new ASYMOPlz() { ASYPZONrp = mitarbeiterQST.AMAMQSTWochenAufAdrOrdnungsNrPlz.GetValueOrDefault() });
                                    if (plz != null)
                                    {
                                        wochenaufenthalt.ZIPCode = plz.ASYPZPlz.ToString();
                                        wochenaufenthalt.City = plz.ASYPZOrt27;
                                    }
                                }
                                if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTWochenAufAdrLandCD))
                                {
                                    string land = AOUTools.GetLandBezeichung(mitarbeiterQST.AMAMQSTWochenAufAdrLandCD);
                                    if (!string.IsNullOrEmpty(land))
                                    {
                                        wochenaufenthalt.Country = land;
                                    }
                                }
                                kindOfResidence.Item = wochenaufenthalt;
                                current.Residence.Items.Add(kindOfResidence);
                            }
                        }

                        current.TaxAtSourceCategory = new TaxAtSourceCategoryType();
                        // The category mapping matches the payroll path. Only the inputs for
                        // church tax differ.
                        if (mitarbeiterQST.AMAMQSTAbrechnungsverfahren == 1)
                        {
                            current.TaxAtSourceCategory.ItemElementName = ItemChoiceType8.TaxAtSourceCode;
                            current.TaxAtSourceCategory.Item = mitarbeiterQST.AMAMQSTCode;
                        }
                        else if (mitarbeiterQST.AMAMQSTAbrechnungsverfahren == 2)
                        {
                            // Church tax is determined by the requested year and the transaction
                            // canton.
                            string kirchensteuer = AOUTools.SetQSTKonfession(pKalenderJahr, transQST.QSTKantonCD, mitarbeiterQST.AMAMQSTKonfession.GetValueOrDefault());
                            current.TaxAtSourceCategory.ItemElementName = ItemChoiceType8.CategoryPredefined;
                            if (mitarbeiterQST.AMAMQSTVordefinierteKategorie == 2)
                            {
                                current.TaxAtSourceCategory.Item = kirchensteuer == "Y" ? CategoryPredefinedType.HEY : CategoryPredefinedType.HEN;
                            }
                            else if (mitarbeiterQST.AMAMQSTVordefinierteKategorie == 3)
                            {
                                current.TaxAtSourceCategory.Item = kirchensteuer == "Y" ? CategoryPredefinedType.MEY : CategoryPredefinedType.MEN;
                            }
                            else if (mitarbeiterQST.AMAMQSTVordefinierteKategorie == 1)
                            {
                                current.TaxAtSourceCategory.Item = CategoryPredefinedType.SFN;
                            }
                        }
                        else if (mitarbeiterQST.AMAMQSTAbrechnungsverfahren == 3)
                        {
                            current.TaxAtSourceCategory.ItemElementName = ItemChoiceType8.CategoryOpen;
                            if (!string.IsNullOrEmpty(mitarbeiterQST.AMAMQSTOffeneKategorie))
                            {
                                current.TaxAtSourceCategory.Item = mitarbeiterQST.AMAMQSTOffeneKategorie;
                            }
                        }

                        // Without payroll data, amounts always stay at their defaults.
                        current.TaxableEarning = decimal.Parse(AOUTools.GetNullString());
                        current.TaxAtSource = decimal.Parse(AOUTools.GetNullString());
                        current.AscertainedTaxableEarning = decimal.Parse(AOUTools.GetNullString());

                        salary.Current = current;
                        // Sections are added in the order of listMitarbeiterKantone.
                        listTaxAtSource.Add(salary);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Only the innermost exception is logged; the failure is passed on to the caller.
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
            // throw; rethrows the caught exception itself, with its original stack, not the base
            // exception that was logged.
            throw;
        }

        // Null when the guard failed or no section was built, otherwise the sections in canton
        // order.
        return listTaxAtSource;
    }
}
