/*
 * Keeps the basis facade's name, description and test pattern, but declares version sd20130514.
 */
namespace Brirelio.Elm.Viewgen.Plugin.Report.Uvgz.sd20130514;

using Brirelio.Elm.Viewgen.Plugin.Report.Uvgz.basis;

public class UvgzReportFacade : Brirelio.Elm.Viewgen.Plugin.Report.Uvgz.basis.UvgzReportFacade
{
    public override Brirelio.Elm.Viewgen.Shared.Version GetSupportedVersion() {
        return Brirelio.Elm.Viewgen.Shared.Version.sd20130514;
    }

    /// <summary>
    /// Without this override, the basis report with the basis version would be created.
    /// </summary>
    protected override Brirelio.Elm.Viewgen.Shared.AbstractReport GetReport() {
        return new UvgzReport();
    }
}
