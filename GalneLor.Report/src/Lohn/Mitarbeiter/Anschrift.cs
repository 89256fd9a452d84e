/*
 * Builds the address block of one employee report. The employee is reread from the payroll
 * database or taken as passed. Its address comes from MitarbeiterAdresse. The municipality name
 * and number come from the postal-code record already on the employee, or else from a lookup of
 * that record in the system context. A non-null Anschrift is returned in every case, but on
 * missing input or an exception it holds only its empty defaults.
 */
using System;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using System.Diagnostics;

namespace GalneLor.Report.Lohn.Mitarbeiter
{
  /// <summary>
  /// Starts with an empty address, an empty municipality name and no municipality number, so fields
  /// that are never resolved stay empty rather than null.
  /// </summary>
  public class Anschrift
  {
    public Anschrift()
    {
      Adresse = new MitarbeiterAdresse();

      GemeindeName = string.Empty;
      GemeindeNr = null;
    }

    public MitarbeiterAdresse Adresse { get; set; }
    public string GemeindeName { get; set; }
    public int? GemeindeNr { get; set; }

    #region Methoden

    /// <summary>
    /// With pAufDBLesen false the passed object is used as it is, which is how
    /// Mitarbeiter.GetDatenMitarbeiter calls it after its own read. A null mandant context or a
    /// null employee returns the default object.
    /// </summary>
    public static Anschrift GetDatenMitarbeiterAnschrift(AOMandantLohnContextCore pContextMandantLohn, AOSystemContextCore pContextSystem, AMAMOLOMitarbeiter pMitarbeiter, bool pAufDBLesen = true)
    {

      Anschrift repAnschrift = new Anschrift();
      AMAMOLOMitarbeiter? MAMitarbeiter = null;

      try
      {
        if ((pContextMandantLohn != null) && (pMitarbeiter != null))
        {
          if (pAufDBLesen)
          {
            // DB Lesen
            MAMitarbeiter = AMADBLOMitarbeiter.SelectOne(pContextMandantLohn, pMitarbeiter);
          }
          else
          {
            MAMitarbeiter = pMitarbeiter;
          }

          if (MAMitarbeiter != null)
          {
            Anschrift mitarbeiterAnschrift = new Anschrift();
            // The address is built from the employee that may have been reread above.
            mitarbeiterAnschrift.Adresse = MitarbeiterAdresse.GetDatenMitarbeiterAdresse(pContextMandantLohn, MAMitarbeiter, false);

            // The municipality is resolved only for a positive ordering number; null or 0 leaves
            // GemeindeName empty and GemeindeNr null.
            if ((MAMitarbeiter.AMAMIOrdnungsNrPlz != null) && (MAMitarbeiter.AMAMIOrdnungsNrPlz > 0))
            {
              // hat Preimärkey schon eine Zuweisung?
              if ((MAMitarbeiter.ASYMOAdressePlz != null) && (MAMitarbeiter.ASYMOAdressePlz.Gemeinde != null))
              {
                mitarbeiterAnschrift.GemeindeName = MAMitarbeiter.ASYMOAdressePlz.Gemeinde.GemeindeName;
                mitarbeiterAnschrift.GemeindeNr = MAMitarbeiter.ASYMOAdressePlz.ASYPZBFSNr;
              }
              else
              {
                // Fallback lookup by the ordering number. If it finds no record, or a record
                // without a Gemeinde, both fields keep their defaults.
                ASYMOPlz? tmpPlz = ASYDBPlz.SelectOneFromListOrDB(pContextSystem, new ASYMOPlz() { ASYPZONrp = (int)MAMitarbeiter.AMAMIOrdnungsNrPlz! });
                if ((tmpPlz != null) && (tmpPlz.Gemeinde != null))
                {
                  mitarbeiterAnschrift.GemeindeName = tmpPlz.Gemeinde.GemeindeName;
                  mitarbeiterAnschrift.GemeindeNr = tmpPlz.ASYPZBFSNr;
                }
              }
            }
            // The result is replaced only once the employee was found.
            repAnschrift = mitarbeiterAnschrift;
          }
        }
      }
      catch (Exception ex)
      {
        // A partly filled mitarbeiterAnschrift is dropped here, because the assignment to
        // repAnschrift has not run yet.
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
      }

      // Informationen "Übergeben"
      return repAnschrift;
    }
    #endregion
  }
}
