using DevExpress.XtraReports.UI;

namespace GalneLor.Report
{
    /// <summary>
    /// Built-in layout of report type 6180 (wage types), given by AORETool.GetStandardReport. Its data
    /// source is the ListeLohnartenstamm of the report's data provider; the rows are ListeLohnarten.
    /// </summary>
    public class ReportLohnartenstamm : XtraReport
    {
        public ReportLohnartenstamm()
        {
            Name = "ReportLohnartenstamm";
            DataMember = "ListeLohnarten";
        }
    }
}
