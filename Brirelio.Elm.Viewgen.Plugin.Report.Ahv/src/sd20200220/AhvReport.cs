/*
 * Inherits all translation behaviour from the basis AhvReport and changes only the supported
 * version to sd20200220.
 */
using Brirelio.Elm.Viewgen.Shared;
using Brirelio.Elm.Viewgen.Plugin.Report.Ahv.basis;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Ahv.sd20200220
{
    /// <summary>
    /// Translator for Ahv report
    /// </summary>
    public class AhvReport : basis.AhvReport
    {
        public override Version GetSupportedVersion()
        {
            return Version.sd20200220;
        }
    }
}
