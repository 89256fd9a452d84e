/*
 * Inherits the basis facade, changing only the supported version and the report it builds.
 */
using Brirelio.Elm.Viewgen.Plugin.Report.Fak.basis;
using Brirelio.Elm.Viewgen.Shared;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Fak.sd20130514
{
    public class FakReportFacade : basis.FakReportFacade
    {
        public override Version GetSupportedVersion()
        {
            return Version.sd20130514;
        }

        /// <summary>
        /// The unqualified FakReport is this namespace's class, not basis.FakReport, because C#
        /// searches the enclosing namespace before any using directive.
        /// </summary>
        protected override Shared.AbstractReport GetReport()
        {
            return new FakReport();
        }
    }
}
