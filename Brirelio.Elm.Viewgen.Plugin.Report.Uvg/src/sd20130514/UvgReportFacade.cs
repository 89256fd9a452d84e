/*
 * Keeps the basis facade's name, description and test pattern, but reports sd20130514 and builds
 * that version's report.
 */
using Brirelio.Elm.Viewgen.Plugin.Report.Uvg.basis;
using Brirelio.Elm.Viewgen.Shared;
using Version = Brirelio.Elm.Viewgen.Shared.Version;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Uvg.sd20130514;

public class UvgReportFacade : basis.UvgReportFacade
{
    public override Version GetSupportedVersion()
    {
        return Version.sd20130514;
    }

    protected override AbstractReport GetReport()
    {
        // The sd20130514 UvgReport in this namespace takes precedence over the basis one imported
        // by using.
        return new UvgReport();
    }
}
