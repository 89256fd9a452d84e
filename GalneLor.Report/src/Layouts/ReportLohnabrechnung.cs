using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;

namespace GalneLor.Report
{
    /// <summary>
    /// Built-in layout of report type 6010 (payslip), given by AORETool.GetStandardReport. Its data
    /// source is the ListeLohnabrechnung of the report's data provider; the rows are ListeMitarbeiterLohndatenMitListeLohndaten.
    /// </summary>
    public class ReportLohnabrechnung : XtraReport
    {
        public ReportLohnabrechnung()
        {
            Name = "ReportLohnabrechnung";
            DataMember = "ListeMitarbeiterLohndatenMitListeLohndaten";
            // Position of the additional text of a wage line (client setting AMAMLTextZuLohnabrechungsZeile)
            Parameters.Add(new Parameter { Name = "PositionierungZusatztextZuLohnart", Type = typeof(int), Value = 1, Visible = false });
        }
    }
}
