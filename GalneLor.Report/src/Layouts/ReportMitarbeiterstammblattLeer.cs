using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;

namespace GalneLor.Report
{
    /// <summary>
    /// Built-in layout of report type 6102 (blank employee master sheet), given by AORETool.GetStandardReport. Its data
    /// source is the ListeMitarbeiterstammblattLeer of the report's data provider; one record per page.
    /// </summary>
    public class ReportMitarbeiterstammblattLeer : XtraReport
    {
        public ReportMitarbeiterstammblattLeer()
        {
            Name = "ReportMitarbeiterstammblattLeer";
            DataMember = "";
            // Withholding-tax section printed
            Parameters.Add(new Parameter { Name = "parameterInklQuellensteuer", Type = typeof(bool), Value = false, Visible = false });
            // Wage section printed
            Parameters.Add(new Parameter { Name = "parameterInklLohnangaben", Type = typeof(bool), Value = false, Visible = false });
        }
    }
}
