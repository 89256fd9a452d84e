/*
 * Reuses the basis report's stylesheet and messages file, changing only the supported version to
 * sd20200220.
 */
using Brirelio.Elm.Viewgen.Plugin.Report.Uvg.basis;
using Brirelio.Elm.Viewgen.Shared;
using Version = Brirelio.Elm.Viewgen.Shared.Version;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Uvg.sd20200220;

public class UvgReport : basis.UvgReport
{
    public override Version GetSupportedVersion()
    {
        return Version.sd20200220;
    }
}
