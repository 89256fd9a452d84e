/*
 * Builds the company-wide total for the wage-account report. When the selection asks for the
 * summary type or includes the company total, one FirmenTotalLohnkonti is created and filled with
 * rows from LohnkontoZeile.GetDatenListLohnkontoZeile. Otherwise, or on any error, the returned
 * list is empty.
 */
using System.Diagnostics;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Report.Lohn.Lohnkonto;

public class FirmenTotalLohnkonti
{
    public FirmenTotalLohnkonti()
    {
        ListeLohnkontoZeile = new List<LohnkontoZeile>();
    }

    public List<LohnkontoZeile> ListeLohnkontoZeile { get; set; }



    /// <summary>
    /// Listen für Berichte werden erstellt
    /// </summary>
    public static List<FirmenTotalLohnkonti> GetDatenFirmenTotalLohnkonti(AOMandantLohnContextCore pContextMandantLohn, AALStrukRepSelektionLohnkonto pStrukRepSelektionLohnkonto)
    {
        List<FirmenTotalLohnkonti> result = new List<FirmenTotalLohnkonti>();

        try
        {
            // Either flag is enough. With neither set, no total object is built and the caller
            // gets an empty list.
            if (pStrukRepSelektionLohnkonto.Lohnkonti == Lohnkontotypen.Zusammenfassung || pStrukRepSelektionLohnkonto.InklFirmentotal)
            {

                var pFirmenTotalLohnkonti = new FirmenTotalLohnkonti();

                // Year, wage types, period range and the cumulative flag all come from the
                // selection. The third argument is passed as null.
                pFirmenTotalLohnkonti.ListeLohnkontoZeile = LohnkontoZeile.GetDatenListLohnkontoZeile(pContextMandantLohn, pStrukRepSelektionLohnkonto.Kalenderjahr, null, pStrukRepSelektionLohnkonto.ListLohnart,
                        pStrukRepSelektionLohnkonto.PeriodeIDVon, pStrukRepSelektionLohnkonto.PeriodeIDBis,
                        pStrukRepSelektionLohnkonto.InklKumulierteWerte);


                result.Add(pFirmenTotalLohnkonti);
            }


        }
        catch (Exception error)
        {
            // The object is added only after its rows are loaded, so an exception logged here
            // always leaves the returned list empty.
            AALGlobalLog.Write(TraceLevel.Error, error.GetBaseException().ToString(), true, "");
        }
        return result;
    }

}
