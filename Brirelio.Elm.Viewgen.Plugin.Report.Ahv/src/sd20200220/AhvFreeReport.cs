/*
 * Keeps the basis AHV-free report's stylesheet and messages file and changes only the supported
 * version to sd20200220.
 */
using Brirelio.Elm.Viewgen.Shared;
using Brirelio.Elm.Viewgen.Plugin.Report.Ahv.basis;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Ahv.sd20200220
{
    /// <summary>
    /// Translator for Ahv-free persons report
    /// </summary>
    public class AhvFreeReport : basis.AhvFreeReport
    {
        public override Version GetSupportedVersion()
        {
            return Version.sd20200220;
        }
    }
}
