// Written from the callers (AOLOViewgen V4/V5_1 and AOLOAuswertungen): the check the year's evaluations run first.
using System.Diagnostics;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Resources.Resources;

namespace GalneLor.Lohn;

public static partial class AOLOTools
{
    /// <summary>
    /// Error is true when pay slips of the current calendar year (AALGlobal.GLLOKalenderJahr) are not yet checked.
    /// A database fault is logged and leaves Error false.
    /// </summary>
    public static AALStrukError TestNochNichtKontrollierteLohnabrechungenVorhanden()
    {
        AALStrukError lStrukError = new AALStrukError();
        try
        {
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
                if (AMADBLOLohndatenMitarbeiter.CountNochNichtKontrollierteLohnabrechnungen(lContext, AALGlobal.GLLOKalenderJahr, null, null) > 0)
                {
                    lStrukError.Error = true;
                    lStrukError.Message = AOResource.MSG_Box_NochNichtKontrollierte_Lohnabrechungen_vorhanden_Auswertung;
                }
            }
        }
        catch (System.Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
        return lStrukError;
    }
}
