/*
 * Looks up a payroll accounting period through AMADBLOAbrechnungsPeriode.SelectOne in the caller's
 * context, passing the user language from GLBenutzerKonfigurationen, and copies AMAAPPeriodeID and
 * Bezeichnung into a report record. A null context or period, a missing row or an exception leaves
 * Periode at 0 and Bezeichnung empty; exceptions are logged, not rethrown.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using DevExpress.Data;
using System;
using System.Diagnostics;

namespace GalneLor.Report.Lohn.Abrechnungsperiode
{
    public class Abrechnungsperiode
    {
        #region Constructors

        public Abrechnungsperiode()
        {
            Periode = 0;
            Bezeichnung = string.Empty;
        }

        #endregion Constructors

        #region Public properties

        public int Periode { get; set; }

        public string Bezeichnung { get; set; }

        #endregion Public properties

        /// <summary>
        /// The caller owns pContextMandantLohn; this method neither opens nor disposes it.
        /// </summary>
        public static Abrechnungsperiode GetDatenAbrechnungsperiode(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOAbrechnungsPeriode pAbrechnungsperiode)
        {
            Abrechnungsperiode lAbrechnungsperiode = new Abrechnungsperiode();

            try
            {
                if (pContextMandantLohn != null && pAbrechnungsperiode != null)
                {
                    AMAMOLOAbrechnungsPeriode lTemp = AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn: pContextMandantLohn,
                                                                                          pAbrechungsPeriode: pAbrechnungsperiode,
                                                                                          pBenutzerSprache: AALGlobal.GLBenutzerKonfigurationen.Sprache
                                                                                          );

                    if (lTemp != null)
                    {
                        lAbrechnungsperiode.Periode = lTemp.AMAAPPeriodeID;
                        lAbrechnungsperiode.Bezeichnung = lTemp.Bezeichnung;
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            return lAbrechnungsperiode;
        }
    }
}
