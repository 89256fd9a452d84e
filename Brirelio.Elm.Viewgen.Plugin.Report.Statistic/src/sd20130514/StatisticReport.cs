using System;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Statistic.sd20130514
{
	/// <summary>
	/// ELM Report for Statistic Data.
	/// </summary>
	public class StatisticReport : basis.StatisticReport
	{
		public override Brirelio.Elm.Viewgen.Shared.Version GetSupportedVersion()
		{
			// The base argument list maps this value to "4.0" for the stylesheet.
			return Brirelio.Elm.Viewgen.Shared.Version.sd20130514;
		}
	}
}
