/*
 * Renders the tax-at-source result report and passes two flags to its stylesheet:
 * doTableConfirmations, which is always true, and doTableMessagesWarnings, which each
 * GenerateAsPdf call refreshes from HasMessagesWarnings. The base HasMessagesWarnings returns
 * false, and versioned subclasses override it to inspect the document.
 */
using Brirelio.Elm.Viewgen.Shared;
using System.IO;
using System.Collections;
#pragma warning disable 1591
namespace Brirelio.Elm.Viewgen.Plugin.Report.Qst.basis
{
	public class QstResultReport : AbstractReport
	{
        private bool doTableConfirmations = true;
        /// <summary>
        /// Holds the value from the last GenerateAsPdf call and is false until the first one.
        /// </summary>
        private bool doTableMessagesWarnings = false;

        #region implemented abstract members of AbstractReport
        public override string GetStylesheet()
		{
			return this.BasePath() + ".reports.QstResultReportCPP.xsl";
		}

        protected override string GetMessagesFileName()
        {
            return "QstResultReport-messages.xml";
        }
        #endregion

        protected override System.Collections.SortedList AddToArgumentList(System.Collections.SortedList xsltArgumentList)
        {
            // SortedList.Add throws on a duplicate key, so these names must not already be in the
            // list and must not be added again by the base.
            xsltArgumentList.Add("doTableConfirmations", this.doTableConfirmations);
            xsltArgumentList.Add("doTableMessagesWarnings", this.doTableMessagesWarnings);
            return base.AddToArgumentList(xsltArgumentList);
        }


        #region implemented abstract members of AbstractPlugin
        public override Shared.Version GetSupportedVersion()
        {
            return Shared.Version.basis;
        }
        #endregion

        public override void GenerateAsPdf(ViewgenDocument vd, ReportInfo reportInfo, Stream outputStream)
        {
            // Set before the base call so the flag reflects the document being rendered.
            this.doTableMessagesWarnings = HasMessagesWarnings(vd);
            base.GenerateAsPdf(vd, reportInfo, outputStream);
        }

        protected virtual bool HasMessagesWarnings(ViewgenDocument vd)
        {
            return false;
        }

        protected override string AddSpecialCommonXsl(string commenXslStr, string tempDir)
        {
            string tmpFileName;
            commenXslStr = base.AddSpecialCommonXsl(commenXslStr, tempDir);
            // Includes the same common stylesheet as QstReport in place of the placeholder
            // comment.
            tmpFileName = CreateTemporaryFileFromResource(BasePath() + ".reports.QstReport-common.xsl", tempDir);
            commenXslStr = commenXslStr.Replace("<!--[include additional common]-->", "<xsl:include href=\"" + tmpFileName + "\"/>");
            return commenXslStr;
        }
    }
}
