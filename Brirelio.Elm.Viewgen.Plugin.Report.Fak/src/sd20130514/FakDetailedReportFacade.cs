/*
 * Registers the detailed FAK report for version sd20130514 under its own name and description, and
 * returns a new FakDetailedReport from GetReport.
 */
using Brirelio.Elm.Viewgen.Shared;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Fak.sd20130514
{
    public class FakDetailedReportFacade : Shared.AbstractReportFacade
    {

        public override string GetName()
        {
            return "FakDetailedReport";
        }

        public override Version GetSupportedVersion()
        {
            return Version.sd20130514;
        }

        public override string GetDescription()
        {
            return "FAK report (detailed)";
        }

        protected override Shared.AbstractReport GetReport()
        {
            return new FakDetailedReport();
        }

        /// <summary>
        /// Uses the same test pattern as the plain FAK facades, so both report kinds are tested
        /// against the same input.
        /// </summary>
        protected override string GetTestPattern()
        {
            return "FAK-CAF-Salary";
        }
    }
}
