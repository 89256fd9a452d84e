using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;

namespace GalneLor.Report
{
    /// <summary>
    /// Built-in layout of report type 6400 (booking voucher), given by AORETool.GetStandardReport. Its data
    /// source is the ListeBuchungsbeleg of the report's data provider; the rows are Buchungsbeleg.ListLohndaten.
    /// </summary>
    public class ReportBuchungsbeleg : XtraReport
    {
        public ReportBuchungsbeleg()
        {
            Name = "ReportBuchungsbeleg";
            DataMember = "Buchungsbeleg.ListLohndaten";
            // Debit/credit columns: BetragSollHaben or KontoSollHaben
            Parameters.Add(new Parameter { Name = "parameterLohndatenSollHaben", Type = typeof(string), Value = "BetragSollHaben", Visible = false });
            // Wage lines per wage type (ProLohnart) or per employee (ProMitarbeiter)
            Parameters.Add(new Parameter { Name = "parameterLohndatenDarstellungsart", Type = typeof(string), Value = "ProLohnart", Visible = false });
            // Payout part: Belastungskonto, Zahlungsnachweis or Beide
            Parameters.Add(new Parameter { Name = "parameterAuszahlungInhalt", Type = typeof(string), Value = "Beide", Visible = false });
            // Payouts start on a new page
            Parameters.Add(new Parameter { Name = "parameterAuszahlungNeueSeite", Type = typeof(bool), Value = false, Visible = false });
        }
    }
}
