/*
 * Extends the basis facade for sd20200220, overriding only the supported version and the report
 * that GetReport creates.
 */
using Brirelio.Elm.Viewgen.Shared;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Fak.sd20200220
{
    public class FakReportFacade : basis.FakReportFacade
    {
        public override Version GetSupportedVersion()
        {
            return Version.sd20200220;
        }

        /// <summary>
        /// Creates sd20200220.FakReport, the class in this namespace.
        /// </summary>
        protected override Shared.AbstractReport GetReport()
        {
            return new FakReport();
        }
    }
}
