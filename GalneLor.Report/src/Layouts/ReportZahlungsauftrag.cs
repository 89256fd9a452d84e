using DevExpress.XtraReports.UI;

namespace GalneLor.Report
{
    /// <summary>
    /// Built-in layout of report type 6300 (payment order), given by AORETool.GetStandardReport. Its data
    /// source is the ListeZahlungsauftrag of the report's data provider; the rows are Zahlungsauftrag.ListeAuszahlungen.
    /// </summary>
    public class ReportZahlungsauftrag : XtraReport
    {
        public ReportZahlungsauftrag()
        {
            Name = "ReportZahlungsauftrag";
            DataMember = "Zahlungsauftrag.ListeAuszahlungen";
        }
    }
}
