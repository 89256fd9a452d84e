/*
 * Builds derived wage lines for a payroll run. The three Calc…Entschaedigung methods follow one
 * pattern: from a source wage line whose Lohnart names a target Lohnart number, they create a new
 * line keyed by the run header's year, period and run number plus the employee ID. Its base is the
 * source amount plus pBasisPlus, to which they apply an employee percentage and let
 * AALGlobalLohn.LohnartBerechnenVorzeichen set the sign. They differ only in which target-number
 * field and which employee surcharge they read. Lohndaten13Monatslohn instead rewrites the amounts
 * of the automatic 13th-month lines already in the list it receives, and every method logs
 * exceptions instead of throwing them.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GalneLor.Lohn
{
  /// <summary>
  /// Enthält konkrete Methoden zur Berechnung von automatischen Lohnarten
  /// </summary>
  public static partial class AOLOLohndatenErstellen
  {
    /// <summary>
    /// Berechnet den Ferienentschädigung
    /// </summary>
    /// <param name="pContextMandantLohn"></param>
    /// <param name="pMitarbeiter"></param>
    /// <param name="pLohndatenLA"></param>
    private static AMAMOLOLohndatenLA CalcFerienEntschaedigung(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, AMAMOLOMitarbeiter pMitarbeiter, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, AMAMOLOLohndatenLA pLohndatenLA, decimal pBasisPlus = 0)
    {
      // Stays null when any guard fails, so callers must treat null as "no Ferienentschädigung
      // line for this source line".
      AMAMOLOLohndatenLA retVal = null;
      try
      {
        if (pLohndatenKopf != null && pLohndatenMitarbeiter != null && pMitarbeiter != null && pLohndatenLA != null && pLohndatenLA.Lohnart != null)
        {
          // The source Lohnart must name a target Lohnart in AMALABerechnungsBasisLANr; without it
          // there is no number to book the result under.
          if (pLohndatenLA.Lohnart.AMALABerechnungsBasisLANr.HasValue == true)
          {

            retVal = new AMAMOLOLohndatenLA();
            // Schlüssel
            retVal.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
            retVal.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
            retVal.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
            retVal.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;

            // LA
            if (pLohndatenLA.Lohnart != null)
            {
              // The new line is booked under the target Lohnart number, not the source one, while
              // the Lohnart type is copied from the source.
              retVal.AMALALohnartNr = pLohndatenLA.Lohnart.AMALABerechnungsBasisLANr.GetValueOrDefault();
              retVal.AMALALohnartTyp = pLohndatenLA.Lohnart.AMALALohnartTyp;
            }
            retVal.LohndatenMitarbeiter = pLohndatenMitarbeiter;
            // The full Lohnart is looked up by year and target number, because the sign handling
            // at the end depends on the target Lohnart's settings.
            retVal.Lohnart = GetLohnart(pContextMandantLohn, retVal.AMAKJJahr, retVal.AMALALohnartNr);

            // Base is the source line's amount (null counts as 0) plus the optional extra
            // pBasisPlus supplied by the caller.
            retVal.AMALLMengeBasis = pLohndatenLA.AMALLBetrag.GetValueOrDefault() + pBasisPlus;
            retVal.AMALLAnsatz = Convert.ToDecimal(pMitarbeiter.AMAMIStdLohnFerienZuschlag);
            // The surcharge is a percentage of the base: for a base of 2000 and an Ansatz of 8.33,
            // 2000 / 100 * 8.33 = 166.60.
            retVal.DisplayBetrag = (retVal.AMALLMengeBasis / 100) * retVal.AMALLAnsatz;
            // DisplayBetrag keeps the unsigned value for display, while AMALLBetrag gets the sign
            // that the target Lohnart dictates.
            retVal.AMALLBetrag = AALGlobalLohn.LohnartBerechnenVorzeichen(retVal.Lohnart, retVal.DisplayBetrag);
          }
        }
      }
      catch (Exception ex)
      {
        // Exceptions are logged and not rethrown, so the caller receives whatever retVal holds at
        // that point, which is null if the failure happened before it was created.
        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false);
      }
      return retVal;
    }

    /// <summary>
    /// Berechnet den Feiertagsentschädigung
    /// </summary>
    /// <param name="pContextMandantLohn"></param>
    /// <param name="pMitarbeiter"></param>
    /// <param name="pLohndatenLA"></param>
    private static AMAMOLOLohndatenLA CalcFeiertagsEntschaedigung(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, AMAMOLOMitarbeiter pMitarbeiter, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, AMAMOLOLohndatenLA pLohndatenLA, decimal pBasisPlus = 0)
    {
      AMAMOLOLohndatenLA retVal = null;
      try
      {
        if (pLohndatenKopf != null && pLohndatenMitarbeiter != null && pMitarbeiter != null && pLohndatenLA != null && pLohndatenLA.Lohnart != null)
        {
          // Here the target Lohnart number comes from AMALABerechnungsLohnLANr instead of the
          // Basis field used for the Ferien variant.
          if (pLohndatenLA.Lohnart.AMALABerechnungsLohnLANr.HasValue == true)
          {

            retVal = new AMAMOLOLohndatenLA();
            // Schlüssel
            retVal.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
            retVal.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
            retVal.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
            retVal.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;

            // LA
            if (pLohndatenLA.Lohnart != null)
            {
              retVal.AMALALohnartNr = pLohndatenLA.Lohnart.AMALABerechnungsLohnLANr.GetValueOrDefault();
              retVal.AMALALohnartTyp = pLohndatenLA.Lohnart.AMALALohnartTyp;
            }
            retVal.LohndatenMitarbeiter = pLohndatenMitarbeiter;
            retVal.Lohnart = GetLohnart(pContextMandantLohn, retVal.AMAKJJahr, retVal.AMALALohnartNr);

            retVal.AMALLMengeBasis = pLohndatenLA.AMALLBetrag.GetValueOrDefault() + pBasisPlus;
            // The percentage is the employee's Feiertag surcharge; the base and sign steps are
            // identical to the Ferien calculation.
            retVal.AMALLAnsatz = Convert.ToDecimal(pMitarbeiter.AMAMIStdLohnFeiertagZuschlag);
            retVal.DisplayBetrag = (retVal.AMALLMengeBasis / 100) * retVal.AMALLAnsatz;
            retVal.AMALLBetrag = AALGlobalLohn.LohnartBerechnenVorzeichen(retVal.Lohnart, retVal.DisplayBetrag); 
          }
        }
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false);
      }
      return retVal;
    }

    /// <summary>
    /// Berechnet den 13Monatslohn Entschädigung
    /// </summary>
    /// <param name="pContextMandantLohn"></param>
    /// <param name="pMitarbeiter"></param>
    /// <param name="pLohndatenLA"></param>
    private static AMAMOLOLohndatenLA Calc13MonatslohnEntschaedigung(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, AMAMOLOMitarbeiter pMitarbeiter, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, AMAMOLOLohndatenLA pLohndatenLA, decimal pBasisPlus = 0)
    {
      AMAMOLOLohndatenLA retVal = null;
      try
      {
        if (pLohndatenKopf != null && pLohndatenMitarbeiter != null && pMitarbeiter != null && pLohndatenLA != null && pLohndatenLA.Lohnart != null)
        {
          // The target Lohnart number for this variant is taken from
          // AMALABerechnungsNichtPflichtigLANr.
          if (pLohndatenLA.Lohnart.AMALABerechnungsNichtPflichtigLANr.HasValue == true)
          {

            retVal = new AMAMOLOLohndatenLA();
            // Schlüssel
            retVal.AMAKJJahr = pLohndatenKopf.AMAKJJahr;
            retVal.AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID;
            retVal.AMALKLaufNr = pLohndatenKopf.AMALKLaufNr;
            retVal.AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID;

            // LA
            if (pLohndatenLA.Lohnart != null)
            {
              retVal.AMALALohnartNr = pLohndatenLA.Lohnart.AMALABerechnungsNichtPflichtigLANr.GetValueOrDefault();
              retVal.AMALALohnartTyp = pLohndatenLA.Lohnart.AMALALohnartTyp;
            }
            retVal.LohndatenMitarbeiter = pLohndatenMitarbeiter;
            retVal.Lohnart = GetLohnart(pContextMandantLohn, retVal.AMAKJJahr, retVal.AMALALohnartNr);

            retVal.AMALLMengeBasis = pLohndatenLA.AMALLBetrag.GetValueOrDefault() + pBasisPlus;
            // The percentage is the employee's 13th-month surcharge, so a base of 1000 with an
            // Ansatz of 8.33 gives 83.30 before the sign is applied.
            retVal.AMALLAnsatz = Convert.ToDecimal(pMitarbeiter.AMAMIStdLohn13MonatslohnZuschlag);
            retVal.DisplayBetrag = (retVal.AMALLMengeBasis / 100) * retVal.AMALLAnsatz;
            retVal.AMALLBetrag = AALGlobalLohn.LohnartBerechnenVorzeichen(retVal.Lohnart, retVal.DisplayBetrag); 
          }
        }
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false);
      }
      return retVal;
    }

    /// <summary>
    /// Updates the automatic 13th-month lines inside pListLohdatenLA in place; retVal is never
    /// filled, so callers see the new amounts only through the items of the list they passed in.
    /// </summary>
    private static List<AMAMOLOLohndatenLA> Lohndaten13Monatslohn(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, AMAMOLOMitarbeiter pMitarbeiter, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, List<AMAMOLOLohndatenLA> pListLohdatenLA)
    {
      List<AMAMOLOLohndatenLA> retVal = new List<AMAMOLOLohndatenLA>();
      List<AMAMOLOLohndatenLA> LAList13Monatslohn = new List<AMAMOLOLohndatenLA>();
      decimal betrag13Monatslohn = 0;
      // Set when the list holds no automatic 13th-month line, which skips the whole calculation.
      bool bError = false;
      try
      {
        if (pMitarbeiter != null && pLohndatenMitarbeiter != null && pListLohdatenLA != null)
        {
          //Lohnartenkonto mit automatischer 13Monatslohnberechnung holen
          LAList13Monatslohn = pListLohdatenLA.Where(w => w.Lohnart != null && w.Lohnart.AMALALohnartTyp == 10 && w.Lohnart.AMALABerechnungsTyp == 4 &&
          w.Lohnart.AMALABerechnungsAutomatischSubTyp == 3).ToList();

          if (LAList13Monatslohn == null || LAList13Monatslohn.Count == 0)
          {
            bError = true;
          }

          // The current-period base is the sum of all lines whose Lohnart is type 10 or 30 and
          // flagged 13th-month liable; null amounts are ignored, and an empty selection yields 0.
          if (bError == false)
          {
            //Basis des 13Monatslohns berechnen
            betrag13Monatslohn = Convert.ToDecimal(pListLohdatenLA.Where(x => (x.Lohnart != null && (x.Lohnart.AMALALohnartTyp == 10 || x.Lohnart.AMALALohnartTyp == 30) && x.Lohnart.AMALA13MonatslohnPflichtig == true)).Sum(s => s.AMALLBetrag));

            // Only lines not entered manually are recalculated, so manual correction amounts keep
            // their value.
            foreach (AMAMOLOLohndatenLA item in LAList13Monatslohn)
            {
              // 4.12.25 Manuell erfasste Beträge nicht mehr überschreiben --> Sonst können Korrekturbeträge nicht eingefügt werden
              if (item.AMALLManuellErfasst == false)
              {
                // Den 13Monatslohnwert prüfen --> ACHTUNG HEX KANN DOPPELT VERRECHNET WERDEN
                //Vormonate holen
                int nMonatBis = 1;
                int nPeriode = item.AMAAPPeriodeID;
                // Adds the 13th-month base already accumulated from month 1 up to this item's
                // period for the same employee, run number and entry/exit record.
                decimal betrag13MonatslohnVor = AMADBLOLohndatenLA.SumBasis13Monatslohn(pContextMandantLohn, item.AMAKJJahr, nMonatBis, nPeriode, pLohndatenKopf.AMALKLaufNr, pMitarbeiter.AMAMIMitarbeiterID, pLohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault());

                // The year-to-date entitlement is one twelfth of current plus earlier bases,
                // rounded: (5000 + 20000) / 12 = 2083.33.
                decimal betrag13MonatslohnZuVerrechnen = AOUTools.Rundung((betrag13Monatslohn + betrag13MonatslohnVor) / 12);

                //Vom 13Monatslohn müssen alle bereits verrechneten Lohnartenposten abgezogen werden, damit Doppelt nichts verrechnet wird.
                decimal sumbetrag13MonatslohnVor = AMADBLOLohndatenLA.Sum(pContextMandantLohn, item.AMAKJJahr, nMonatBis, nPeriode, pMitarbeiter.AMAMIMitarbeiterID, pLohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault(), item.AMALALohnartNr);

                // Subtracting the amounts already posted under this Lohnart in the same range
                // means only the difference is paid now, for example 2083.33 − 1666.67 = 416.66.
                item.AMALLBetrag = betrag13MonatslohnZuVerrechnen - sumbetrag13MonatslohnVor;
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Errors are logged only; items updated before the exception keep their new amounts.
        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false);
      }
      return retVal;
    }
  }
}
