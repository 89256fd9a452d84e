/*
 * Keeps the basis FAK report's stylesheet and messages file and changes only the supported version
 * to sd20200220.
 */
using Brirelio.Elm.Viewgen.Shared;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Fak.sd20200220
{
    public class FakReport : basis.FakReport
    {
        public override Version GetSupportedVersion()
        {
            return Version.sd20200220;
        }
    }
}
