using DevExpress.XtraReports.UI;
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Static data access for the report layouts of the client (table AMALOReport). The layout of
    /// a report is kept as text in AMAREReportDefintion; the XtraReport in the NotMapped property
    /// Report is written into it on save and loaded from it by SelectOne_NEU. Writes are only
    /// marked on the context; the caller runs SaveChanges.
    /// </summary>
    public class AMADBLOReport
    {
        #region Select

        /// <summary>
        /// Reads the report by its ID and loads its layout. A layout that cannot be loaded sets
        /// the error of the structure; a report that is not found leaves Report null without error.
        /// </summary>
        public static AALStrukSelectReport SelectOne_NEU(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOReport pReport)
        {
            AALStrukSelectReport lStruk = new AALStrukSelectReport();

            if (pContextMandantLohn != null && pReport != null)
            {
                try
                {
                    lStruk.Report = pContextMandantLohn.AMAMOLOReport.AsNoTracking().FirstOrDefault(one => one.AMAREReportID == pReport.AMAREReportID);
                }
                catch (Exception lCodeEx)
                {
                    AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                    throw;
                }

                if (lStruk.Report != null && !string.IsNullOrEmpty(lStruk.Report.AMAREReportDefintion))
                {
                    try
                    {
                        XtraReport lXtraReport = new XtraReport();
                        using (MemoryStream lStream = new MemoryStream(Encoding.UTF8.GetBytes(lStruk.Report.AMAREReportDefintion)))
                        {
                            lXtraReport.LoadLayout(lStream);
                        }
                        lStruk.Report.Report = lXtraReport;
                    }
                    catch (Exception lLayoutEx)
                    {
                        lStruk.StrukError.Error = true;
                        lStruk.StrukError.HResult = lLayoutEx.HResult;
                        lStruk.StrukError.Message = lLayoutEx.GetBaseException().Message;
                    }
                }
            }
            return lStruk;
        }

        public static ObservableCollection<AMAMOLOReport> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    return new ObservableCollection<AMAMOLOReport>(pContextMandantLohn.AMAMOLOReport.AsNoTracking()
                        .OrderBy(o => o.AMAREReportTyp).ThenBy(o => o.AMAREReportID).ToList());
                }
                return new ObservableCollection<AMAMOLOReport>();
            }
            catch (Exception lCodeEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        /// <summary>
        /// The reports of one report type (AMAMOEnumReportTyp), by ID.
        /// </summary>
        public static ObservableCollection<AMAMOLOReport> SelectAll(AOMandantLohnContextCore pContextMandantLohn, int pReportTyp)
        {
            return new ObservableCollection<AMAMOLOReport>(SelectAll(pContextMandantLohn).Where(w => w.AMAREReportTyp == pReportTyp));
        }

        /// <summary>
        /// All reports with their layout text, for the backup file.
        /// </summary>
        public static List<AMAMOLOReport> SelectAllForXML(AOMandantLohnContextCore pContextMandantLohn)
        {
            return SelectAll(pContextMandantLohn).ToList();
        }

        /// <summary>
        /// Number of stored reports of the report type.
        /// </summary>
        public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn, int pReportTyp)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    return new AOMandantRepositoryCore(pContextMandantLohn).Count<AMAMOLOReport>(one => one.AMAREReportTyp == pReportTyp);
                }
                return 0;
            }
            catch (Exception lCodeEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        /// <summary>
        /// 1 when the report is still stored, else 0.
        /// </summary>
        public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOReport pReport)
        {
            try
            {
                if (pContextMandantLohn != null && pReport != null)
                {
                    return new AOMandantRepositoryCore(pContextMandantLohn).Count<AMAMOLOReport>(one => one.AMAREReportID == pReport.AMAREReportID);
                }
                return 0;
            }
            catch (Exception lCodeEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        #endregion

        #region Insert / Update / Delete

        /// <summary>
        /// Marks a new report for insert under the next free ID (highest ID + 1) and returns it.
        /// </summary>
        public static AMAMOLOReport Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOReport pReport)
        {
            if (pContextMandantLohn == null || pReport == null)
            {
                return null;
            }

            try
            {
                AOMandantRepositoryCore lREPMandantLohn = new AOMandantRepositoryCore(pContextMandantLohn);

                pReport.AMAREReportID = lREPMandantLohn.Max<AMAMOLOReport>(m => m.AMAREReportID) + 1;
                SetReportDefinition(pReport);

                ADBHistorie lHistorie = ADBHistorie.SetHistorieForInsert();
                pReport.AHIErsteller = lHistorie.AHIErsteller;
                pReport.AHIErstellDatum = lHistorie.AHIErstellDatum;
                pReport.AHIAenderer = lHistorie.AHIAenderer;
                pReport.AHIAenderungsDatum = lHistorie.AHIAenderungsDatum;

                return lREPMandantLohn.Insert<AMAMOLOReport>(pReport);
            }
            catch (Exception lCodeEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        /// <summary>
        /// Restore of a backup: the rows keep their IDs, layouts and stamps.
        /// </summary>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOReport> pListReport)
        {
            try
            {
                if (pContextMandantLohn != null && pListReport != null && pListReport.Count > 0)
                {
                    new AOMandantRepositoryCore(pContextMandantLohn).InsertList<AMAMOLOReport>(pListReport);
                }
            }
            catch (Exception lCodeEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        /// <summary>
        /// Writes the layout of Report into the definition text, then inserts (new mode) or
        /// updates the row.
        /// </summary>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOReport pReport, bool pNeuModus)
        {
            if (pContextMandantLohn == null || pReport == null)
            {
                return;
            }

            if (pNeuModus)
            {
                Insert(pContextMandantLohn, pReport);
                return;
            }

            try
            {
                SetReportDefinition(pReport);

                if (String.IsNullOrEmpty(pReport.AHIErsteller))
                {
                    AMAMOLOReport lReportDB = pContextMandantLohn.AMAMOLOReport.AsNoTracking().FirstOrDefault(one => one.AMAREReportID == pReport.AMAREReportID);
                    if (lReportDB != null)
                    {
                        pReport.AHIErsteller = lReportDB.AHIErsteller;
                        pReport.AHIErstellDatum = lReportDB.AHIErstellDatum;
                    }
                }

                ADBHistorie lHistorie = ADBHistorie.SetHistorieForUpdate();
                pReport.AHIAenderer = lHistorie.AHIAenderer;
                pReport.AHIAenderungsDatum = lHistorie.AHIAenderungsDatum;

                new AOMandantRepositoryCore(pContextMandantLohn).Update<AMAMOLOReport>(pReport);
            }
            catch (Exception lCodeEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        /// <summary>
        /// The "ignore the standard layout" flag holds for the whole report type, so the other
        /// reports of the type take the flag of this one; when this report is the default, the
        /// others of the type stop being it.
        /// </summary>
        public static void UpdateVorlageAndDefault(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOReport pReport)
        {
            if (pContextMandantLohn == null || pReport == null)
            {
                return;
            }

            try
            {
                List<AMAMOLOReport> lListAndere = pContextMandantLohn.AMAMOLOReport
                    .Where(w => w.AMAREReportTyp == pReport.AMAREReportTyp && w.AMAREReportID != pReport.AMAREReportID).ToList();

                foreach (AMAMOLOReport lReport in lListAndere)
                {
                    lReport.AMAREVorgabeIgnorieren = pReport.AMAREVorgabeIgnorieren;
                    if (pReport.AMAREDefaultReport == true)
                    {
                        lReport.AMAREDefaultReport = false;
                    }
                    pContextMandantLohn.Entry(lReport).State = EntityState.Modified;
                }
            }
            catch (Exception lCodeEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOReport pReport)
        {
            try
            {
                if (pContextMandantLohn != null && pReport != null)
                {
                    new AOMandantRepositoryCore(pContextMandantLohn).DeleteWhere<AMAMOLOReport>(one => one.AMAREReportID == pReport.AMAREReportID);
                }
            }
            catch (Exception lCodeEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lCodeEx.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        /// <summary>
        /// The layout of the XtraReport, when there is one, becomes the stored definition text.
        /// </summary>
        private static void SetReportDefinition(AMAMOLOReport pReport)
        {
            if (pReport.Report != null)
            {
                using (MemoryStream lStream = new MemoryStream())
                {
                    pReport.Report.SaveLayout(lStream);
                    pReport.AMAREReportDefintion = Encoding.UTF8.GetString(lStream.ToArray());
                }
            }
        }

        #endregion
    }
}
