using System;
using Brirelio.Elm.Viewgen.Shared;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Statistic.sd20130514
{
	/// <summary>
	/// ELM Report for Statistic Data.
	/// </summary>
	public class StatisticReportFacade : basis.StatisticReportFacade
	{
		public override Brirelio.Elm.Viewgen.Shared.Version GetSupportedVersion()
		{
			return Brirelio.Elm.Viewgen.Shared.Version.sd20130514;
		}

		/// <summary>
		/// Must return this namespace's report; the base report would report basis instead.
		/// </summary>
		protected override AbstractReport GetReport()
		{
			return new StatisticReport();
		}
	}
}
