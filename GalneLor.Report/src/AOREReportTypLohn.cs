/*
 * Builds a fixed catalogue of report types, each pairing a numeric ID with a display text read
 * from the resource class. Every call returns it as a new list sorted by that text. The converter
 * in this document looks IDs up in this list.
 */
using GalneLor.Resources;
using System.Collections.Generic;
using System.Linq;

namespace GalneLor.Report
{
    public class AOREReportTypLohn
    {
        public AOREReportTypLohn()
        {
        }

        /// <summary>
        /// Numeric report type code. The eleven entries built below all use distinct values, so a
        /// lookup by ID finds at most one row.
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// Display text taken from the resource class when the list is built; the returned list is
        /// sorted by it.
        /// </summary>
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Each call creates new objects, so a caller may change the returned list or its entries
        /// without affecting any other caller.
        /// </summary>
        public static List<AOREReportTypLohn> GetListReportTypLohn()
        {
            List<AOREReportTypLohn> lDefaultRowset = new();

            lDefaultRowset.Add(new AOREReportTypLohn() { ID = 6100, Bezeichnung = Resources.Resources.AOResource.COM_ReportTypLohn_Mitarbeiterstammblatt });
            lDefaultRowset.Add(new AOREReportTypLohn() { ID = 6102, Bezeichnung = Resources.Resources.AOResource.COM_ReportTypLohn_MitarbeiterstammblattLeer });
            lDefaultRowset.Add(new AOREReportTypLohn() { ID = 6105, Bezeichnung = Resources.Resources.AOResource.COM_ReportTypLohn_Mitarbeiterliste });
            lDefaultRowset.Add(new AOREReportTypLohn() { ID = 6130, Bezeichnung = Resources.Resources.AOResource.COM_ReportTypLohn_MitarbeiterVorschussBarQuittung });
            lDefaultRowset.Add(new AOREReportTypLohn() { ID = 6150, Bezeichnung = Resources.Resources.AOResource.COM_ReportTypLohn_Unternehmensdaten });
            lDefaultRowset.Add(new AOREReportTypLohn() { ID = 6180, Bezeichnung = Resources.Resources.AOResource.COM_ReportTypLohn_Lohnartenstamm });
            lDefaultRowset.Add(new AOREReportTypLohn() { ID = 6010, Bezeichnung = Resources.Resources.AOResource.COM_ReportTypLohn_Lohnabrechnung });
            lDefaultRowset.Add(new AOREReportTypLohn() { ID = 6210, Bezeichnung = Resources.Resources.AOResource.COM_ReportTypLohn_MitarbeiterLohnkonto });
            lDefaultRowset.Add(new AOREReportTypLohn() { ID = 6200, Bezeichnung = Resources.Resources.AOResource.COM_ReportTypLohn_LohnartenRekap });
            lDefaultRowset.Add(new AOREReportTypLohn() { ID = 6300, Bezeichnung = Resources.Resources.AOResource.COM_ReportTypLohn_Zahlungsauftrag });
            lDefaultRowset.Add(new AOREReportTypLohn() { ID = 6400, Bezeichnung = Resources.Resources.AOResource.COM_ReportTypLohn_Buchungsbeleg });

            // Order is by display text, not by ID, so the order of the Add calls above does not
            // matter. For example, 6010 lands wherever its text sorts, not first. OrderBy is
            // stable and compares strings with the default culture-aware comparer, and the new
            // List materializes the lazy query.
            return new List<AOREReportTypLohn>(lDefaultRowset.OrderBy(o => o.Bezeichnung));
        }
    }
}
