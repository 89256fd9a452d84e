using Brirelio.Elm.Viewgen.Shared;
using Brirelio.Elm.Viewgen.Plugin.Report.Ahv.basis;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Ahv.sd20130514
{
    /// <summary>
    /// Translator for Ahv report
    /// </summary>
    public class AhvReport : basis.AhvReport
    {
        /// <summary>
        /// Returns the version that me supports: Version.sd20130514
        /// </summary>
        /// <returns>see above</returns>
        public override Version GetSupportedVersion()
        {
            // Only the version differs from the base class, so the stylesheet and messages file
            // are inherited.
            return Version.sd20130514;
        }
    }
}
