/*
 * Keeps the basis facade's name, description and test pattern, but reports sd20200220 and builds
 * that version's report.
 */
using Brirelio.Elm.Viewgen.Plugin.Report.Uvg.basis;
using Brirelio.Elm.Viewgen.Shared;
using Version = Brirelio.Elm.Viewgen.Shared.Version;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Uvg.sd20200220;

public class UvgReportFacade : basis.UvgReportFacade
{
    public override Version GetSupportedVersion()
    {
        return Version.sd20200220;
    }

    protected override AbstractReport GetReport()
    {
        // The sd20200220 UvgReport in this namespace takes precedence over the basis one imported
        // by using.
        return new UvgReport();
    }
}
