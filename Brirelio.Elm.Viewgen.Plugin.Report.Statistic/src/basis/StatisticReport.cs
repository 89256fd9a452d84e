/*
 * Supplies the statistic report's stylesheet path, messages file and XSLT arguments to the shared
 * report base. Each generate call first records the request's temporary directory, and the
 * argument step writes the logo image there.
 */
using System;
using Brirelio.Elm.Viewgen.Shared;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Statistic.basis
{
	/// <summary>
	/// ELM Report for Statistic Data.
	/// </summary>
	public class StatisticReport : AbstractReport
	{
		/// <summary>
		/// Stays empty until GenerateAsFile or GenerateAsPdf copies ReportInfo.TempDirectory into
		/// it. AddToArgumentList reads it as the logo file's location.
		/// </summary>
		private string tmpDir = "";
		public override string GetStylesheet()
		{
			return BasePath() + ".reports.StatisticReportLS.xsl";
		}
		
		protected override string GetMessagesFileName()
		{
			return "StatisticReport-messages.xml";
		}

		public override Brirelio.Elm.Viewgen.Shared.Version GetSupportedVersion() 
		{
			return Brirelio.Elm.Viewgen.Shared.Version.basis;
		}

		protected override System.Collections.SortedList AddToArgumentList(
			System.Collections.SortedList xsltArgumentList)
		{
			string logoImagePath = base.CreateTemporaryFileFromResource(BasePath() + ".images.bfslogo.gif" , tmpDir);

			// SortedList.Add throws ArgumentException on a duplicate key, so the incoming list
			// must not already hold logo-image or ELM-Version.
			xsltArgumentList.Add ("logo-image", logoImagePath);

			// basis and any version without a case add no ELM-Version argument, leaving the
			// stylesheet on its default.
			switch (GetSupportedVersion())
			{
				// GetSupportedVersion is virtual, so the version subclasses reach their own cases
				// here: the sd20130514 report adds "4.0" and the sd20200220 report adds "5.0".
				case Brirelio.Elm.Viewgen.Shared.Version.ELM22:
					xsltArgumentList.Add ("ELM-Version", "2.2");
					break;
				case Brirelio.Elm.Viewgen.Shared.Version.ELM30:
					xsltArgumentList.Add ("ELM-Version", "3.0");
					break;
				case Brirelio.Elm.Viewgen.Shared.Version.sd20130514:
					xsltArgumentList.Add ("ELM-Version", "4.0");
					break;
				case Brirelio.Elm.Viewgen.Shared.Version.sd20200220:
					xsltArgumentList.Add ("ELM-Version", "5.0");
					break;
			}

			return xsltArgumentList;
		}

		public override void GenerateAsFile(Brirelio.Elm.Viewgen.Shared.ViewgenDocument vd, ReportInfo reportInfo)
		{
			tmpDir = reportInfo.TempDirectory;
			base.GenerateAsFile(vd, reportInfo);
		}

		public override void GenerateAsPdf(ViewgenDocument vd, ReportInfo reportInfo, System.IO.Stream outputStream)
		{
			tmpDir = reportInfo.TempDirectory;
			base.GenerateAsPdf(vd, reportInfo, outputStream);
		}
	}
}
