/*
 * Describes the basis FAK report to the shared facade by its name, description, test pattern and
 * supported version, and creates a new basis FakReport on each GetReport call.
 */
using Brirelio.Elm.Viewgen.Shared;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Fak.basis
{
    public class FakReportFacade : Shared.AbstractReportFacade
    {
        public override string GetName()
        {
            return "FakReport";
        }

        public override Version GetSupportedVersion()
        {
            return Version.basis;
        }

        public override string GetDescription()
        {
            return "FAK report";
        }

        protected override string GetTestPattern()
        {
            return "FAK-CAF-Salary";
        }

        /// <summary>
        /// The sd20130514 and sd20200220 subclasses override this together with
        /// GetSupportedVersion, so each facade and its report state the same version.
        /// </summary>
        protected override Shared.AbstractReport GetReport()
        {
            return new FakReport();
        }
    }
}
