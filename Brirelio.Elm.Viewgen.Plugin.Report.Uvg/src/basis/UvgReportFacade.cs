/*
 * Describes the basis UVG report to the AbstractReportFacade base: its name, description,
 * supported version, test pattern and the report object it creates.
 */
using Brirelio.Elm.Viewgen.Shared;
using Version = Brirelio.Elm.Viewgen.Shared.Version;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Uvg.basis;

public class UvgReportFacade : AbstractReportFacade
{
    public override string GetName()
    {
        return "UvgReport";
    }

    public override Version GetSupportedVersion()
    {
        return Version.basis;
    }

    public override string GetDescription()
    {
        return "UVG Report";
    }

    protected override string GetTestPattern()
    {
        return "UVG-LAA-Salary";
    }

    /// <summary>
    /// Versioned facades override this so that they hand out their own report.
    /// </summary>
    protected override AbstractReport GetReport()
    {
        return new UvgReport();
    }
}
