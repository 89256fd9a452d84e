/*
 * Moves the basis statistic report to version sd20200220, so its argument list gets ELM-Version
 * 5.0. PDF conversion throws NotImplementedException whenever XmlDocumentToPDF is reached.
 */
using System;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Statistic.sd20200220
{
	/// <summary>
	/// ELM Report for Statistic Data.
	/// </summary>
	public class StatisticReport : basis.StatisticReport
	{
		public override Brirelio.Elm.Viewgen.Shared.Version GetSupportedVersion()
		{
			return Brirelio.Elm.Viewgen.Shared.Version.sd20200220;
		}

		protected override void XmlDocumentToPDF(Brirelio.Elm.Viewgen.Shared.ViewgenDocument vd, System.Collections.SortedList argumentList, System.IO.Stream outputStream)
		{
			throw new NotImplementedException("StatisticReport for ELM v5.0 is not activated yet!");
		}
	}
}
