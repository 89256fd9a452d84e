/*
 * Registers the detailed FAK report for sd20200220 with the same name, description and test
 * pattern as the sd20130514 facade; only the version and the report class differ.
 */
using Brirelio.Elm.Viewgen.Shared;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Fak.sd20200220
{
    public class FakDetailedReportFacade : Shared.AbstractReportFacade
    {

        public override string GetName()
        {
            return "FakDetailedReport";
        }

        public override Version GetSupportedVersion()
        {
            return Version.sd20200220;
        }

        public override string GetDescription()
        {
            return "FAK report (detailed)";
        }

        protected override Shared.AbstractReport GetReport()
        {
            // FakDetailedReport here is the sd20200220 class, because it shares this namespace.
            return new FakDetailedReport();
        }

        protected override string GetTestPattern()
        {
            return "FAK-CAF-Salary";
        }
    }
}
