/*
 * Reads two sums from the stored pension data for one employee, entry and period and returns them
 * together: one for the contribution line's calculation-base wage type and one for its
 * calculation-wage type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using Microsoft.EntityFrameworkCore;

using GalneLor.Global;
using GalneLor.Datenbank;
using GalneLor.Model;


namespace GalneLor.Lohn
{
    public static partial class AOLOLohndatenErstellen
    {
        /// <summary>
        /// Sums the pension base and the wage amount for one employee and period. Any exception is
        /// logged and passed on to the caller.
        /// </summary>
        public static AALStrukSumBetragBasenBVG GetBVGBasenKumuliertNEU(AOMandantLohnContextCore pContextMandantLohn, int pLohnlaufTyp, int pJahr, int pPeriodeID, int pMitarbeiterID, int pEinAustrittID, AMAMOLOVersicherung? pVersicherung, AMAMOLOVersicherungDetail pVersicherungDetail, AMAMOLOLohnart pBeitragZeileLohnart, DateTime? pEintritt, DateTime? pAustritt)
        {
            AALStrukSumBetragBasenBVG xAALSumBetragBasen = new AALStrukSumBetragBasenBVG();
            DateTime? xEintritt = pEintritt;
            decimal xNetto = 0;
            decimal xZeile = 0;

            try
            {
                // The month comes from the entry date. With no entry date, GetValueOrDefault
                // yields DateTime.MinValue, so month 1 is used. A missing wage type number becomes
                // 0.
                xNetto = AMADBLOLohndatenBasen.Sum(pContextMandantLohn, pMitarbeiterID, pEinAustrittID, pVersicherung, pVersicherungDetail, null, pJahr, xEintritt.GetValueOrDefault().Month, pPeriodeID, pBeitragZeileLohnart.AMALABerechnungsBasisLANr.GetValueOrDefault());
                // This is the same query as the line above; only the wage type number differs,
                // taking the calculation wage instead of the calculation base.
                xZeile = AMADBLOLohndatenBasen.Sum(pContextMandantLohn, pMitarbeiterID, pEinAustrittID, pVersicherung, pVersicherungDetail, null, pJahr, xEintritt.GetValueOrDefault().Month, pPeriodeID, pBeitragZeileLohnart.AMALABerechnungsLohnLANr.GetValueOrDefault());
            }
            catch (Exception ex)
            {
                // GetBaseException logs the innermost cause rather than any wrapping exception.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
            // Assigned once both sums have been read.
            xAALSumBetragBasen.BetragBasis = xNetto;
            xAALSumBetragBasen.BetragLohn = xZeile;
            return xAALSumBetragBasen;
        }
    }
}
