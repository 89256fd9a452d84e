/*
 * Supplies the UVG report's stylesheet, messages file and basis version to the AbstractReport base
 * class.
 */
using Brirelio.Elm.Viewgen.Shared;
using Version = Brirelio.Elm.Viewgen.Shared.Version;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Uvg.basis;

public class UvgReport : AbstractReport
{
    public override string GetStylesheet()
    {
        // The stylesheet name is whatever BasePath() returns with ".reports.UvgReport.xsl"
        // appended.
        return BasePath() + ".reports.UvgReport.xsl";
    }

    protected override string GetMessagesFileName()
    {
        return "UvgReport-messages.xml";
    }

    public override Version GetSupportedVersion()
    {
        return Version.basis;
    }
}
