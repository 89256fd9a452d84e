/*
 * Describes the basis UVGZ report to the shared facade layer by its name, description, test
 * pattern and version, and creates the UvgzReport it wraps.
 */
namespace Brirelio.Elm.Viewgen.Plugin.Report.Uvgz.basis;


using Brirelio.Elm.Viewgen.Shared;

public class UvgzReportFacade : AbstractReportFacade
{
    public override string GetName()
    {
        return "UvgzReport";
    }

    public override Shared.Version GetSupportedVersion() {
        return Shared.Version.basis;
    }

    public override string GetDescription()
    {
        return "UVGZ Report";
    }

    protected override string GetTestPattern() {
        return "UVGZ-LAAC-Salary";
    }

    /// <summary>
    /// Versioned facade subclasses override this so that they create their own version's report
    /// instead.
    /// </summary>
    protected override AbstractReport GetReport()
    {
        return new UvgzReport();
    }
}
