/*
 * Builds the report selection for a report type and checks whether individual reports exist. Each
 * method opens its own mandant database context from the global connection string and logs any
 * exception instead of throwing. GetListReport loads the stored reports and preselects the one
 * flagged as default. Unless the first record says to ignore the preset, it also prepends a
 * placeholder entry with ID -1 and the standard-report text, which becomes the selection when no
 * default exists. CheckExistIndivReport returns true when the stored count for the type is
 * positive.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using System.Diagnostics;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Sonstige Programmteile für das RE-Modul
    /// </summary>
    public static class AORETools
    {
        #region -> Methoden

        #region -> GetListReport

        /// <summary>
        /// ermittelt das Dataset RE_Report
        /// </summary>
        /// <param name="pModulID">ModulID</param>
        /// <param name="pReportTyp">ReportTyp</param>
        /// <returns>Datastruktur</returns>
        public static AALStrukAuswahlReport GetListReport(int pModulID, int pReportTyp)
        {
            AALStrukAuswahlReport rStruk = new ();
            // Set only when the first loaded report asks to ignore the preset; it then suppresses
            // the placeholder entry.
            bool usereport = false;

            try
            {
                //das Datenset einlesen
                using (AOMandantLohnContextCore contextMandantLohn = new (AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(contextMandantLohn);
                    List<AMAMOLOReport> listReport = new (AMADBLOReport.SelectAll(contextMandantLohn, pReportTyp));

                    if (listReport != null && listReport.Count > 0)
                    {
                        // Only the first record's flag decides this for the whole list.
                        if (listReport[0].AMAREVorgabeIgnorieren == true)
                        {
                            usereport = true;
                        }

                        // The first report flagged as default, if any, becomes the preselection.
                        AMAMOLOReport? r = listReport.Where(w => w.AMAREDefaultReport == true).FirstOrDefault();
                        if (r != null)
                        {
                            rStruk.AuswahlReport = r;
                        }
                    }

                    if (!usereport)
                    {
                        AMAMOLOReport Satznull = new()
                        {
                            AMAREReportID = -1,
                            AMAREBezeichnung = AOResource.TXT_Standard_Report
                        };
                        // Inserting at index 0 puts the standard entry first in the list, and its
                        // ID -1 keeps it apart from stored reports.
                        listReport.Insert(0, Satznull);
                        
                        if (rStruk.AuswahlReport == null)
                        {
                            rStruk.AuswahlReport = Satznull;
                        }
                    }
                    else
                    {
                        // With the preset ignored and exactly one report loaded, that report is
                        // selected even without a default flag. With several reports and no
                        // default, AuswahlReport stays unset.
                        if (listReport != null && listReport.Count == 1)
                        {
                            rStruk.AuswahlReport = listReport[0];
                        }
                    }

                    rStruk.ListReport = new (listReport);
                }
            }
            catch (Exception ex)
            {
                // After a failure, rStruk is returned only as far as it was filled, so ListReport
                // may be unset.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return rStruk;
        }
        #endregion

        #region CheckExistIndivReport

        /// <summary>
        /// ermittelt ob indiv. Reports verwendet werden
        /// </summary>
        /// <param name="pReportTyp">Reporttyp</param>
        /// <returns>true=indiv.Reports vorhanden</returns>
        public static bool CheckExistIndivReport(int pReportTyp)
        {
            bool rUsereport = false;

            try
            {
                // A report type of zero or below returns false without touching the database.
                if (pReportTyp > 0)
                {
                    int anzahl = 0;

                    //das Datenset einlesen
                    using (AOMandantLohnContextCore contextMandantLohn = new (AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(contextMandantLohn);
                        anzahl = AMADBLOReport.CheckExist(contextMandantLohn, pReportTyp);
                    }

                    // Example: a count of 2 gives true and a count of 0 gives false.
                    if (anzahl > 0)
                    {
                        rUsereport = true;
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return rUsereport;
        }
        #endregion

        #endregion
    }
}
