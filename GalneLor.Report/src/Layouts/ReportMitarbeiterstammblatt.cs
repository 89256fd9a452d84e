using DevExpress.XtraReports.UI;

namespace GalneLor.Report
{
    /// <summary>
    /// Built-in layout of report type 6100 (employee master sheet), given by AORETool.GetStandardReport. Its data
    /// source is the ListeMitarbeiterstammblatt of the report's data provider; the rows are ListeMitarbeiter.
    /// </summary>
    public class ReportMitarbeiterstammblatt : XtraReport
    {
        public ReportMitarbeiterstammblatt()
        {
            Name = "ReportMitarbeiterstammblatt";
            DataMember = "ListeMitarbeiter";
        }
    }
}
