using DevExpress.XtraReports.UI;

namespace GalneLor.Report
{
    /// <summary>
    /// Built-in layout of report type 6200 (wage-type recap), given by AORETool.GetStandardReport. Its data
    /// source is the ListeLohnartenRekapitulation of the report's data provider; the rows are ListeLohnartenRekapZeile.
    /// </summary>
    public class ReportLohnartenRekapitulation : XtraReport
    {
        public ReportLohnartenRekapitulation()
        {
            Name = "ReportLohnartenRekapitulation";
            DataMember = "ListeLohnartenRekapZeile";
        }
    }
}
