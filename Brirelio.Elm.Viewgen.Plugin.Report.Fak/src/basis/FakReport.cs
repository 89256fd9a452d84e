/*
 * Supplies the basis-version FAK report's settings to AbstractReport: a stylesheet path made by
 * appending a fixed suffix to BasePath(), a messages file name and the version it supports.
 */
namespace Brirelio.Elm.Viewgen.Plugin.Report.Fak.basis
{
    public class FakReport : Viewgen.Shared.AbstractReport
    {

        public override string GetStylesheet()
        {
            return BasePath() + ".reports.FakReport.xsl";
        }

        protected override string GetMessagesFileName()
        {
            return "FakReport-messages.xml";
        }

        public override Shared.Version GetSupportedVersion()
        {
            return Shared.Version.basis;
        }
    }
}
