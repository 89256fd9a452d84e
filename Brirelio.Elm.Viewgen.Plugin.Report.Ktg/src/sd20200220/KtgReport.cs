/*
 * Reuses the basis KTG report as it is, changing only the version it says it supports, sd20200220.
 */
using System;
using System.Xml.XPath;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Ktg.sd20200220
{
    public class KtgReport : basis.KtgReport
    {
        public override Viewgen.Shared.Version GetSupportedVersion()
        {
            return Shared.Version.sd20200220;
        }
    }
}
