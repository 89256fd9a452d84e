using DevExpress.XtraReports.UI;

namespace GalneLor.Report
{
    /// <summary>
    /// Built-in layout of report type 6210 (employee wage account), given by AORETool.GetStandardReport. Its data
    /// source is the ListeMitarbeiterLohnkonto of the report's data provider; the rows are ListeMitarbeiterMitLohnkonti.
    /// </summary>
    public class ReportMitarbeiterLohnkonto : XtraReport
    {
        public ReportMitarbeiterLohnkonto()
        {
            Name = "ReportMitarbeiterLohnkonto";
            DataMember = "ListeMitarbeiterMitLohnkonti";
        }
    }
}
