/*
 * Turns the stored QST corrections of one payroll run into report rows. The corrections for the
 * given employee pay data are loaded and sorted newest first by correction year, then by period.
 * Each one becomes a row with a "period year" label and its old and new values side by side. A
 * null context or null pay data gives an empty list. An exception is logged and returns the rows
 * built so far.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;

namespace GalneLor.Report.Lohn.Quellensteuer
{
  /// <summary>
  /// Each ALT/NEU pair holds the value before and after the correction; amounts and rates stay null
  /// unless set.
  /// </summary>
  public class QSTKorrektur
  {
    public QSTKorrektur() 
    {
      KorrekturJahr           = 0;
      KorrekturPeriodeID      = 0;
      Monat_Jahr              = string.Empty;
      QSTCodeALT              = string.Empty;
      QSTCodeNEU              = string.Empty;
      QSTLohnALT              = null;
      QSTLohnNEU              = null;
      QSTSBLohnALT            = null;
      QSTSBLohnNEU            = null;
      QSTSteuersatzALT        = null;
      QSTSteuersatzNEU        = null;
      QSTBetragNEU            = null;
      QSTBetragALT            = null;
      QSTBetragDifferenz      = null;
    }
    public int KorrekturJahr { get; set; }
    public int KorrekturPeriodeID { get; set; }
    public string Monat_Jahr { get; set; }
    public string QSTCodeALT { get; set; }
    public string QSTCodeNEU { get; set; }
    public decimal? QSTLohnALT { get; set; }
    public decimal? QSTLohnNEU { get; set; }
    public decimal? QSTSBLohnALT { get; set; }
    public decimal? QSTSBLohnNEU { get; set; }
    public double? QSTSteuersatzALT { get; set; }
    public double? QSTSteuersatzNEU { get; set; }
    public decimal? QSTBetragNEU { get; set; }
    public decimal? QSTBetragALT { get; set; }
    public decimal? QSTBetragDifferenz { get; set; }

    #region Methoden

    public static List<QSTKorrektur> GetDatenQSTKorrektur(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
    {
      List<QSTKorrektur> ReturnListRepSource = new List<QSTKorrektur>();

      try
      {
        if ((pContextMandantLohn != null) && (pLohndatenMitarbeiter != null)) 
        {
          List<AMAMOLOQSTKorrektur> listKorrekturen = new List<AMAMOLOQSTKorrektur>(AMADBLOQSTKorrektur.SelectAllEinerLohnabrechnung(pContextMandantLohn, pLohndatenMitarbeiter));
          if (listKorrekturen != null)
          {
            // Sort example: corrections for (2023, 11), (2024, 2) and (2024, 5) come out as
            // 2024/5, 2024/2, 2023/11.
            listKorrekturen = new List<AMAMOLOQSTKorrektur>(listKorrekturen.OrderByDescending(o => o.AMAQKKorrekturJahr).ThenByDescending(o => o.AMAQKKorrekturPeriodeID).ToList());

            foreach (var item in listKorrekturen) 
            {
              QSTKorrektur repSource = new QSTKorrektur();

              // A missing year or period becomes 0, and the label is then built from period 0 and
              // year "0".
              repSource.KorrekturJahr = item.AMAQKKorrekturJahr.GetValueOrDefault();
              repSource.KorrekturPeriodeID = item.AMAQKKorrekturPeriodeID.GetValueOrDefault();

              // The label is the period name, a space and the year, for example the name of period
              // 3 followed by " 2024".
              string strPeriode = AMADBLOAbrechnungsPeriode.GetAbrechnungsPeriodenBezeichnung(repSource.KorrekturPeriodeID);
              repSource.Monat_Jahr = strPeriode + " " + repSource.KorrekturJahr.ToString();

              repSource.QSTCodeALT = item.AMAQKQSTCodeAlt;
              repSource.QSTCodeNEU = item.AMAQKQSTCodeNeu;

              repSource.QSTLohnALT = item.AMAQKQSTLohnAlt;
              repSource.QSTLohnNEU = item.AMAQKQSTLohnNeu;

              repSource.QSTSBLohnALT = item.AMAQKQSTSatzbestimmendesEinkommenAlt;
              repSource.QSTSBLohnNEU = item.AMAQKQSTSatzbestimmendesEinkommenNeu;

              repSource.QSTSteuersatzALT = item.AMAQKQSTSteuersatzAlt;
              repSource.QSTSteuersatzNEU = item.AMAQKQSTSteuersatzNeu;

              // Old and new amounts fall back to 0 when null, but the difference is copied as it
              // is and can stay null.
              if (item.AMAQKQSTBetragAlt != null) { repSource.QSTBetragALT = item.AMAQKQSTBetragAlt; } else { repSource.QSTBetragALT = 0; }
              if (item.AMAQKQSTBetragNeu != null) { repSource.QSTBetragNEU = item.AMAQKQSTBetragNeu; } else { repSource.QSTBetragNEU = 0; }
              repSource.QSTBetragDifferenz = item.AMAQKQSTBetragDifferenz;

              ReturnListRepSource.Add(repSource);
            }
          }
        }
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
      }

      return ReturnListRepSource;
    }
    #endregion 

  }
}
