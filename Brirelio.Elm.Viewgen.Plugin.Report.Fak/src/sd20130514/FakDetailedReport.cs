/*
 * Gives the sd20130514 detailed FAK report its own stylesheet and messages file, deriving straight
 * from AbstractReport rather than from basis.FakReport.
 */
using Brirelio.Elm.Viewgen.Shared;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Fak.sd20130514
{
    public class FakDetailedReport : Shared.AbstractReport
    {

        public override string GetStylesheet()
        {
            return BasePath() + ".reports.FakReport-detailedLS.xsl";
        }

        protected override string GetMessagesFileName()
        {
            return "FakReport-detailed-messages.xml";
        }

        public override Version GetSupportedVersion()
        {
            return Version.sd20130514;
        }
    }
}
