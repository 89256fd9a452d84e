/*
 * Resolves a ledger account (AALStrukFibuKonto) into a report record of account number and
 * description. If the caller supplies a non-empty account list, the account is matched by KontoNr
 * within that list. Otherwise a single account is fetched through AOUTools.GetOneFibuKonten, using
 * the given context, the cutoff date and the global AMAMLFibuVerknuepfung setting. An account that
 * cannot be found keeps its number and gets the resource text TXT_Unbekannt as its description.
 * Errors are logged, and an empty record is returned.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace GalneLor.Report.Fibu.Kontoplan
{
    public class Kontoplan
    {
        #region Constructors

        public Kontoplan()
        {
            this.KontoNr = string.Empty;
            this.Bezeichnung = string.Empty;
        }

        #endregion Constructors

        #region Public properties


        public string KontoNr { get; set; }

        public string Bezeichnung { get; set; }

        #endregion Public properties

        /// <summary>
        /// A null pKonto returns a record with empty strings. Passing a preloaded list lets
        /// repeated calls look accounts up in memory instead of calling GetOneFibuKonten for each
        /// account.
        /// </summary>
        public static Kontoplan GetDatenKonto(AOMandantLohnContextCore pContextMandantLohn, AALStrukFibuKonto pKonto, List<AALStrukFibuKonto> pListKontoplan, 
                                              DateTime pFibuStichdatum)
        {
            Kontoplan lKontoplan = new Kontoplan();

            try
            {
                if (pKonto != null)
                {
                    if(pListKontoplan == null || pListKontoplan.Count == 0)
                    {
                        AALStrukFibuKonto lKonto = AOUTools.GetOneFibuKonten(pContextMandantLohn: pContextMandantLohn,
                                                                             pVerknuepfung: AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung,
                                                                             pFibuStichDatum: pFibuStichdatum,
                                                                             pKonto: pKonto,
                                                                             pListKontoplan: null);

                        if (lKonto != null)
                        {
                            lKontoplan = new Kontoplan()
                            {
                                KontoNr = lKonto.KontoNr,
                                Bezeichnung = lKonto.Bezeichnung,
                            };

                            lKonto = null;
                        }
                        else
                        {
                            lKontoplan = new Kontoplan()
                            {
                                KontoNr = pKonto.KontoNr,
                                Bezeichnung = AOResource.TXT_Unbekannt,
                            };
                        }

                    }
                    else if (pListKontoplan != null) 
                    {
                        // Find returns the first entry whose KontoNr is equal by ordinal string
                        // comparison, so later duplicates are ignored, and "1000" does not match
                        // "1000 ".
                        AALStrukFibuKonto? lTempKonto = pListKontoplan.Find(f => f.KontoNr == pKonto.KontoNr);
                        if (lTempKonto != null)
                        {
                            lKontoplan = new Kontoplan()
                            {
                                KontoNr = lTempKonto.KontoNr,
                                Bezeichnung = lTempKonto.Bezeichnung,
                            };

                            lTempKonto = null;
                        }
                        else
                        {
                            lKontoplan = new Kontoplan()
                            {
                                KontoNr = pKonto.KontoNr,
                                Bezeichnung = AOResource.TXT_Unbekannt,
                            };
                        }
                    }                    
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            return lKontoplan;
        }
    }
}
