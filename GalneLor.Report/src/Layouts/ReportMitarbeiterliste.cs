using DevExpress.XtraReports.UI;

namespace GalneLor.Report
{
    /// <summary>
    /// Built-in layout of report type 6105 (employee list), given by AORETool.GetStandardReport. Its data
    /// source is the ListeMitarbeiterliste of the report's data provider; the rows are ListeMitarbeiter.
    /// </summary>
    public class ReportMitarbeiterliste : XtraReport
    {
        public ReportMitarbeiterliste()
        {
            Name = "ReportMitarbeiterliste";
            DataMember = "ListeMitarbeiter";
        }
    }
}
