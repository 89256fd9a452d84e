using DevExpress.XtraReports.UI;

namespace GalneLor.Report
{
    /// <summary>
    /// Built-in layout of report type 6150 (company data), given by AORETool.GetStandardReport. Its data
    /// source is the ListeUnternehmensdaten of the report's data provider; one record per page.
    /// </summary>
    public class ReportUnternehmensdaten : XtraReport
    {
        public ReportUnternehmensdaten()
        {
            Name = "ReportUnternehmensdaten";
            DataMember = "";
        }
    }
}
