/*
 * Reuses the basis FAK report's stylesheet and messages file unchanged, and reports only
 * sd20130514 as its supported version.
 */
using Brirelio.Elm.Viewgen.Plugin.Report.Fak.basis;
using Brirelio.Elm.Viewgen.Shared;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Fak.sd20130514
{
    public class FakReport : basis.FakReport
    {
        public override Version GetSupportedVersion()
        {
            return Version.sd20130514;
        }
    }
}
