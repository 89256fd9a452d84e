/*
 * Names the basis report's stylesheet and messages file, and declares basis as the version it
 * supports.
 */
namespace Brirelio.Elm.Viewgen.Plugin.Report.Uvgz.basis;


using Brirelio.Elm.Viewgen.Shared;

public class UvgzReport : AbstractReport
{
    public override string GetStylesheet()
    {
        // The result is BasePath() with the fixed XSL resource suffix appended.
        return this.BasePath() + ".reports.UvgzReport.xsl";
    }

    protected override string GetMessagesFileName()
    {
        return "UvgzReport-messages.xml";
    }

    public override Shared.Version GetSupportedVersion() {
        return Shared.Version.basis;
    }
}
