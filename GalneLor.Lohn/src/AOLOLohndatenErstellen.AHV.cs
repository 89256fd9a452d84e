using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using System.Diagnostics;

namespace GalneLor.Lohn;

public static partial class AOLOLohndatenErstellen
{
    /// <summary>
    /// AHV (pAHV true) or ALV (pAHV false) liability of an employee in a period. The age limits come
    /// from the insurance (contributions start on 1 January after the birthday of AlterAb; the
    /// pension starts on the first day of the month after the birthday of AlterBis), for women
    /// (Geschlecht 2) those of women. The period is the month pPeriodeID of pJahr; for an exit
    /// before the period (payment after exit) the exit date decides. An annual wage (pay kind 30)
    /// counts as a pensioner's wage for the whole year the pension starts in, the calculation
    /// splits it by months. A special case set on the employee (AHV or ALV) deducts nothing.
    /// </summary>
    public static AALStrukAHVALVPflichtig GetAHVPflichtigkeit(int pLohnlaufTyp, int pJahr, int pPeriodeID, int pArtDerLohnzahlung,
        DateTime? pGeburtsdatum, int pGeschlecht, bool pAHVSonderfall, bool pALVSonderfall, AMAMOLOVersicherung pVersicherung,
        DateTime? pAustritt, bool pAHV)
    {
        AALStrukAHVALVPflichtig lResult = new AALStrukAHVALVPflichtig();
        lResult.AHVALVPlichtigkeit = AMAMOLOLohndatenMitarbeiter.AALEnumAHVALVPflichtig.Pflichtig;

        if (pGeburtsdatum.HasValue && pVersicherung != null)
        {
            bool lFrau = pGeschlecht == (int)AMAMOLOMitarbeiter.AMAMOEnumGeschlecht.Weiblich;
            int lAlterAb = lFrau ? pVersicherung.AMAVEAHVFrauAlterAb : pVersicherung.AMAVEAHVMannAlterAb;
            int lAlterBis = lFrau ? pVersicherung.AMAVEAHVFrauAlterBis : pVersicherung.AMAVEAHVMannAlterBis;
            DateTime lGeburtsdatum = pGeburtsdatum.Value;

            lResult.AHVALVRenteAbDatum = new DateTime(lGeburtsdatum.Year + lAlterBis, lGeburtsdatum.Month, 1).AddMonths(1);

            DateTime lStichtag = new DateTime(pJahr, Math.Clamp(pPeriodeID, 1, 12), 1);
            if (pAustritt.HasValue && pAustritt.Value < lStichtag)
                lStichtag = pAustritt.Value;

            if (lGeburtsdatum.Year + lAlterAb >= lStichtag.Year)
                lResult.AHVALVPlichtigkeit = AMAMOLOLohndatenMitarbeiter.AALEnumAHVALVPflichtig.Jugendlich;
            else if (lStichtag >= lResult.AHVALVRenteAbDatum
                     || (pArtDerLohnzahlung == (int)AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Jahreslohn && lResult.AHVALVRenteAbDatum.Value.Year == pJahr))
                lResult.AHVALVPlichtigkeit = AMAMOLOLohndatenMitarbeiter.AALEnumAHVALVPflichtig.Retenbezueger;
        }

        if (pAHV ? pAHVSonderfall : pALVSonderfall)
            lResult.AHVALVPlichtigkeit = AMAMOLOLohndatenMitarbeiter.AALEnumAHVALVPflichtig.Sonderfall;

        return lResult;
    }

    /// <summary>
    /// Year-to-date AHV basis and charged AHV wage of the employment period from the entry month up
    /// to pPeriodeID (the basis records of the AHV wage type's basis and wage numbers), and for a
    /// pensioner the allowance for the months since the pension start (none when waived).
    /// </summary>
    public static AALStrukSumBetragBasenAHV GetAHVBasenKumuliert(AOMandantLohnContextCore pContextMandantLohn, int pArtDerLohnzahlung,
        bool pFreibetragVerzicht, AALStrukAHVALVPflichtig pAHVALVPflichtig, int pJahr, int pPeriodeID, int pMitarbeiterID, int pEinAustrittID,
        AMAMOLOVersicherung pVersicherung, AMAMOLOLohnart pBeitragZeileLohnart, DateTime? pEintritt, DateTime? pAustritt, bool pAHV)
    {
        AALStrukSumBetragBasenAHV lBasen = new AALStrukSumBetragBasenAHV();
        try
        {
            if (pBeitragZeileLohnart != null)
            {
                lBasen.BetragBasisAHV = AMADBLOLohndatenBasen.Sum(pContextMandantLohn, pMitarbeiterID, pEinAustrittID, pVersicherung, null, null, pJahr, pEintritt.GetValueOrDefault().Month, pPeriodeID, pBeitragZeileLohnart.AMALABerechnungsBasisLANr.GetValueOrDefault());
                lBasen.BetragLohnAHV = AMADBLOLohndatenBasen.Sum(pContextMandantLohn, pMitarbeiterID, pEinAustrittID, pVersicherung, null, null, pJahr, pEintritt.GetValueOrDefault().Month, pPeriodeID, pBeitragZeileLohnart.AMALABerechnungsLohnLANr.GetValueOrDefault());
            }

            if (pAHV && pVersicherung != null && pAHVALVPflichtig != null
                && pAHVALVPflichtig.AHVALVPlichtigkeit == AMAMOLOLohndatenMitarbeiter.AALEnumAHVALVPflichtig.Retenbezueger)
            {
                DateTime? lAb = pEintritt;
                if (pAHVALVPflichtig.AHVALVRenteAbDatum.HasValue && (lAb == null || lAb < pAHVALVPflichtig.AHVALVRenteAbDatum))
                    lAb = pAHVALVPflichtig.AHVALVRenteAbDatum;
                lBasen.FreibetragAHV = CalcAHVFreibetrag(pContextMandantLohn, pArtDerLohnzahlung, pFreibetragVerzicht, lAb, pAustritt, pJahr, pPeriodeID, decimal.Zero, pVersicherung.AMAVEAHVFreiBetragProJahr.GetValueOrDefault());
            }
        }
        catch (Exception lException)
        {
            AALGlobalLog.Write(TraceLevel.Error, lException.GetBaseException().ToString(), false);
        }
        return lBasen;
    }

    /// <summary>
    /// The pensioner's AHV allowance up to the period: a twelfth of the yearly allowance for every
    /// month of pJahr from the start (pEintritt, else January) to pPeriodeID or the exit month,
    /// less the allowance already used (pFreibetragBezogen). Zero when it is waived.
    /// </summary>
    public static decimal CalcAHVFreibetrag(AOMandantLohnContextCore pContextMandantLohn, int pArtDerLohnzahlung, bool pFreibetragVerzicht,
        DateTime? pEintritt, DateTime? pAustritt, int pJahr, int pPeriodeID, decimal pFreibetragBezogen, decimal pFreibetragProJahr)
    {
        if (pFreibetragVerzicht)
            return 0;

        int lVonMonat = 1;
        if (pEintritt.HasValue && pEintritt.Value.Year == pJahr)
            lVonMonat = pEintritt.Value.Month;
        else if (pEintritt.HasValue && pEintritt.Value.Year > pJahr)
            return 0;

        int lBisMonat = Math.Clamp(pPeriodeID, 1, 12);
        if (pAustritt.HasValue && pAustritt.Value.Year == pJahr && pAustritt.Value.Month < lBisMonat)
            lBisMonat = pAustritt.Value.Month;
        else if (pAustritt.HasValue && pAustritt.Value.Year < pJahr)
            return 0;

        int lMonate = lBisMonat - lVonMonat + 1;
        if (lMonate <= 0)
            return 0;

        return Math.Max(0, pFreibetragProJahr / 12 * lMonate - pFreibetragBezogen);
    }
}
