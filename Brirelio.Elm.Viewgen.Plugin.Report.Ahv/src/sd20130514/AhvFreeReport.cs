using Brirelio.Elm.Viewgen.Shared;
using Brirelio.Elm.Viewgen.Plugin.Report.Ahv.basis;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Ahv.sd20130514
{
    /// <summary>
    /// Translator for Ahv-free persons report
    /// </summary>
    public class AhvFreeReport : basis.AhvFreeReport
    {
        /// <summary>
        /// Returns the version that me supports: Version.sd20130514
        /// </summary>
        /// <returns>see above</returns>
        public override Version GetSupportedVersion()
        {
            // The sd20130514 subclass changes only this value, so it reuses the base stylesheet
            // and messages file.
            return Version.sd20130514;
        }
    }
}
