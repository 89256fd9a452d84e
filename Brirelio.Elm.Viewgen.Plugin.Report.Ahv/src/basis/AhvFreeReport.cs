/*
 * Points the basis AHV-free persons report at its embedded stylesheet and messages file, and marks
 * it as handling the basis version. The version subclasses change only the version.
 */
using Brirelio.Elm.Viewgen.Shared;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Ahv.basis
{
    /// <summary>
    /// Translator for Ahv-free persons report
    /// </summary>
    public class AhvFreeReport : AbstractReport
    {
        public override string GetStylesheet()
        {
            return BasePath() + @".reports.AhvReport-freePersons.xsl";
        }

        protected override string GetMessagesFileName()
        {
            return @"AhvReport-freePersons-messages.xml";
        }

        public override Version GetSupportedVersion()
        {
            return Version.basis;
        }
    }
}
