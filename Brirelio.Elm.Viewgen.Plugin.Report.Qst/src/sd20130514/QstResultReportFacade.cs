/*
 * Facade for the sd20130514 result report: it inherits argument handling from the basis result
 * facade and creates the matching QstResultReport.
 */
using Brirelio.Elm.Viewgen.Plugin.Report.Qst.basis;
using Brirelio.Elm.Viewgen.Shared;
#pragma warning disable 1591
namespace Brirelio.Elm.Viewgen.Plugin.Report.Qst.sd20130514
{
	public class QstResultReportFacade : basis.QstResultReportFacade
	{
        public override Shared.Version GetSupportedVersion()
        {
            return Shared.Version.sd20130514;
        }

        protected override AbstractReport GetReport()
		{
			return new QstResultReport();
		}
		
	}
}
