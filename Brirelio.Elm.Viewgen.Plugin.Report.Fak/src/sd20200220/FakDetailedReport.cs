/*
 * Repeats the sd20130514 detailed report's stylesheet and messages file and differs only in
 * reporting sd20200220 as its supported version.
 */
using Brirelio.Elm.Viewgen.Shared;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Fak.sd20200220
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
            return Version.sd20200220;
        }
    }
}
