/*
 * Facade for the sd20200220 version: it inherits argument handling from the basis facade and
 * creates the sd20200220 QstReport.
 */
using Brirelio.Elm.Viewgen.Plugin.Report.Qst.basis;
using Brirelio.Elm.Viewgen.Shared;
using System;

#pragma warning disable 1591
namespace Brirelio.Elm.Viewgen.Plugin.Report.Qst.sd20200220
{
	public class QstReportFacade : basis.QstReportFacade
	{
        public override Shared.Version GetSupportedVersion()
        {
            return Shared.Version.sd20200220;
        }

        protected override AbstractReport GetReport()
		{
			return new QstReport();
		}
	}
}
