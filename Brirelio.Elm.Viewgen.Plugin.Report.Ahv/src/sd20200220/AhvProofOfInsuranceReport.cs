using Brirelio.Elm.Viewgen.Shared;
using Brirelio.Elm.Viewgen.Plugin.Report.Ahv.basis;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Ahv.sd20200220
{
    /// <summary>
    /// Translator for proof of insurance form
    /// </summary>
    public class AhvProofOfInsuranceReport : basis.AhvProofOfInsuranceReport
    {
        public override Version GetSupportedVersion()
        {
            // Only the version differs from the base class, so the logo and temp directory
            // handling are inherited.
            return Version.sd20200220;
        }
    }
}
