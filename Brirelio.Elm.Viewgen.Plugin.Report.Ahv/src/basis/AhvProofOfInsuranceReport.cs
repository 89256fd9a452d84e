/*
 * Translates the basis proof-of-insurance form and passes the AHV logo to the stylesheet as a
 * file. GenerateAsFile and GenerateAsPdf store the caller's temporary directory in tmpDir before
 * handing over to the base class. AddToArgumentList then uses that directory to write the logo
 * resource out as a temporary file.
 */
using System.Collections;
using System.IO;
using Brirelio.Elm.Viewgen.Shared;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Ahv.basis
{
    /// <summary>
    /// Translator for proof of insurance form (Versicherungsnachweis)
    /// </summary>
    public class AhvProofOfInsuranceReport : AbstractReport
    {
        /// <summary>
        /// Empty until a Generate method runs; afterwards it holds the directory from the most
        /// recent call.
        /// </summary>
        private string tmpDir = "";

        public override string GetStylesheet()
        {
            return BasePath() + @".reports.AhvNachweis.xsl";
        }

        protected override string GetMessagesFileName()
        {
            // this is not really used, and 'raw' revisions may lack this messages file
            return "dummy.xml";
        }

        public override Version GetSupportedVersion()
        {
            return Version.basis;
        }

        protected override SortedList AddToArgumentList(SortedList xsltArgumentList)
        {
            // SortedList.Add throws if the list already holds an ahvLogo key.
            xsltArgumentList.Add("ahvLogo", CreateTemporaryFileFromResource(BasePath() + @".images.ahvLogo.jpg", tmpDir));
            return xsltArgumentList;
        }

        public override void GenerateAsFile(ViewgenDocument vd, ReportInfo reportInfo)
        {
            tmpDir = reportInfo.TempDirectory;
            base.GenerateAsFile(vd, reportInfo);
        }

        public override void GenerateAsPdf(ViewgenDocument vd, ReportInfo reportInfo, Stream outputStream)
        {
            tmpDir = reportInfo.TempDirectory;
            base.GenerateAsPdf(vd, reportInfo, outputStream);
        }
   }
}
