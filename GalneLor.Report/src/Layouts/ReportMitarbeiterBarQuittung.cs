using DevExpress.XtraReports.UI;

namespace GalneLor.Report
{
    /// <summary>
    /// Built-in layout of report type 6130 (cash receipt), given by AORETool.GetStandardReport. Its data
    /// source is the ListeMitarbeiterVorschussBarQuittung of the report's data provider; the rows are ListeMitarbeiterBarQuittung.
    /// </summary>
    public class ReportMitarbeiterBarQuittung : XtraReport
    {
        public ReportMitarbeiterBarQuittung()
        {
            Name = "ReportMitarbeiterBarQuittung";
            DataMember = "ListeMitarbeiterBarQuittung";
        }
    }
}
