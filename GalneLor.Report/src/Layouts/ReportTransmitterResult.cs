using DevExpress.XtraReports.UI;

namespace GalneLor.Report
{
    /// <summary>
    /// Built-in layout of report type 6500 (transmitter result), given by AORETool.GetStandardReport. Its data
    /// source is the ResultQST list of the report's data provider; the rows are QSTResult.QSTPersonen.ListPerson.
    /// </summary>
    public class ReportTransmitterResult : XtraReport
    {
        public ReportTransmitterResult()
        {
            Name = "ReportTransmitterResult";
            DataMember = "QSTResult.QSTPersonen.ListPerson";
        }
    }
}
