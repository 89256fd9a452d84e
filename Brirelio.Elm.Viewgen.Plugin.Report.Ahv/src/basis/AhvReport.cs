/*
 * Gives the base report the stylesheet, messages file name and supported version for the main AHV
 * report in its base form.
 */
using Brirelio.Elm.Viewgen.Shared;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Ahv.basis
{
    /// <summary>
    /// Translator for Ahv report
    /// </summary>
    public class AhvReport : AbstractReport
    {
        public override string GetStylesheet()
        {
            return BasePath() + @".reports.AhvReport.xsl";
        }

        protected override string GetMessagesFileName()
        {
            return @"AhvReport-messages.xml";
        }

        /// <summary>
        /// This returns Version.basis, the same version that AhvReportFacade reports.
        /// </summary>
        public override Version GetSupportedVersion()
        {
            return Version.basis; ;
        }
    }
}
