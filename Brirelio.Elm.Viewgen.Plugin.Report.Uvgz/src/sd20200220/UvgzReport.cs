/*
 * Reuses the basis report's stylesheet and messages file unchanged, and overrides only the
 * supported version to sd20200220.
 */
namespace Brirelio.Elm.Viewgen.Plugin.Report.Uvgz.sd20200220;

public class UvgzReport : Brirelio.Elm.Viewgen.Plugin.Report.Uvgz.basis.UvgzReport
{

    public override Brirelio.Elm.Viewgen.Shared.Version GetSupportedVersion() {
        return Brirelio.Elm.Viewgen.Shared.Version.sd20200220;
    }
}
