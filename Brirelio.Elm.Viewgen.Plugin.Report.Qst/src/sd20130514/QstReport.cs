/*
 * Reuses the basis tax-at-source report unchanged and reports the sd20130514 version.
 */
using Brirelio.Elm.Viewgen.Plugin.Report.Qst.basis;

namespace Brirelio.Elm.Viewgen.Plugin.Report.Qst.sd20130514;

public class QstReport : basis.QstReport
{
    public override Shared.Version GetSupportedVersion()
    {
        return Shared.Version.sd20130514;
    }
}
