/*
 * Facade for version sd20200220 that reports that version and hands out the sd20200220
 * StatisticReport, whose PDF conversion step throws NotImplementedException.
 */
using System;
using Brirelio.Elm.Viewgen.Shared;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Statistic.sd20200220
{
	/// <summary>
	/// ELM Report for Statistic Data.
	/// </summary>
	public class StatisticReportFacade : basis.StatisticReportFacade
	{
		public override Brirelio.Elm.Viewgen.Shared.Version GetSupportedVersion()
		{
			return Brirelio.Elm.Viewgen.Shared.Version.sd20200220;
		}

		protected override AbstractReport GetReport()
		{
			return new StatisticReport();
		}
	}
}
