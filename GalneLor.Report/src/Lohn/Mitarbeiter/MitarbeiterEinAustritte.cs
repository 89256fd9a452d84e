/*
 * Collects an employee's entry and exit history for reports. The employee is reloaded or taken as
 * passed, and each entry/exit record is mapped to an EinAustritte row with entry date, exit date
 * and remark. The LetzterEintritt and LetzterAustritt dates are set separately, from the record
 * returned by AOUTools.GetMitarbeiterAktuellerEintritt rather than from the list. An exception is
 * logged and returns whatever was filled so far.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;

namespace GalneLor.Report.Lohn.Mitarbeiter
{
    public class MitarbeiterEinAustritte
    {
        public MitarbeiterEinAustritte()
        {
            LetzterEintritt = null;
            LetzterAustritt = null;
            ListeEinAustritt = new List<EinAustritte>();
        }

        public DateTime? LetzterEintritt { get; set; }

        public DateTime? LetzterAustritt { get; set; }

        public List<EinAustritte> ListeEinAustritt { get; set; }

        /// <summary>
        /// Returns an object with an empty list and null dates for a null employee or a failed
        /// lookup.
        /// </summary>
        public static MitarbeiterEinAustritte GetDatenMitarbeiterEinAustritte(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter, bool pAufDBLesen = true)
        {
            MitarbeiterEinAustritte oDaten = new MitarbeiterEinAustritte();
            List<AMAMOLOMitarbeiterEinAustritt>? oListMitarbeiterEinAustritte = null;
            AMAMOLOMitarbeiter? oMitarbeiter = null;

            try
            {
                if (pMitarbeiter != null)
                {
                    if (pAufDBLesen == true)
                    {
                        oMitarbeiter = AMADBLOMitarbeiter.SelectOne(pContextMandantLohn, pMitarbeiter);
                    }
                    else
                    {
                        oMitarbeiter = pMitarbeiter;
                    }

                    if (oMitarbeiter != null)
                    {
                        // The entry/exit list already on the employee object is preferred; only
                        // when it is null are the records loaded from the database.
                        if (oMitarbeiter.AMAMOListEinAustritt != null)
                        {
                            oListMitarbeiterEinAustritte = new List<AMAMOLOMitarbeiterEinAustritt>(oMitarbeiter.AMAMOListEinAustritt);
                        }
                        else
                        {
                            oListMitarbeiterEinAustritte = new List<AMAMOLOMitarbeiterEinAustritt>(AMADBLOMitarbeiterEinAustritt.SelectAll(pContextMandantLohn, oMitarbeiter));
                        }

                        if (oListMitarbeiterEinAustritte != null)
                        {
                            // No sorting is applied, so rows keep the order of the source list.
                            foreach (AMAMOLOMitarbeiterEinAustritt oMitarbeiterEinAustritt in oListMitarbeiterEinAustritte)
                            {
                                var oTmpEinAustritt = new EinAustritte();

                                oTmpEinAustritt.Eintritt = oMitarbeiterEinAustritt.AMAAEDatumEintritt;
                                oTmpEinAustritt.Austritt = oMitarbeiterEinAustritt.AMAAEDatumAustritt;
                                oTmpEinAustritt.Bemerkung = oMitarbeiterEinAustritt.AMAAEBemerkung;
                                oDaten.ListeEinAustritt.Add(oTmpEinAustritt);

                            }
                        }

                        // The current entry/exit pair comes from a separate lookup, so these dates
                        // can be set even when the history list is empty. If the lookup returns
                        // null, both dates stay null.
                        var oMitarbeiterEinAustrittAktuell = AOUTools.GetMitarbeiterAktuellerEintritt(pContextMandantLohn, oMitarbeiter);

                        if (oMitarbeiterEinAustrittAktuell != null)
                        {
                            oDaten.LetzterEintritt = oMitarbeiterEinAustrittAktuell.AMAAEDatumEintritt;
                            oDaten.LetzterAustritt = oMitarbeiterEinAustrittAktuell.AMAAEDatumAustritt;
                        }
                    }

                }
            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            return oDaten;

        }


    }

    /// <summary>
    /// One history row; the nullable dates carry through whatever the record holds, so an open
    /// employment keeps whatever Austritt value the record has.
    /// </summary>
    public class EinAustritte
    {
        public EinAustritte()
        {
            Eintritt = null;
            Austritt = null;
            Bemerkung = string.Empty;
        }

        public DateTime? Eintritt { get; set; }

        public DateTime? Austritt { get; set; }

        public string Bemerkung { get; set; }
    }

}
