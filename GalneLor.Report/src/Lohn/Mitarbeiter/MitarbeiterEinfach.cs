/*
 * Combines the Anschrift, Personalien and Beschaeftigung report sections for one employee or for a
 * list of employees. GetDatenMitarbeiterEinfach loads the employee once, then passes it to each
 * section builder with pAufDBLesen false so the sections do not reload it. For Anschrift and
 * Personalien, it also opens a system-database context that lives only while those two are built.
 * GetDatenListMitarbeiter calls GetDatenMitarbeiterEinfach once per employee, and each call
 * reloads that employee.
 */
using System;
using System.Collections.Generic;
using GalneLor.Model;
using GalneLor.Datenbank;
using GalneLor.Report.Lohn.Mitarbeiter;
using GalneLor.Global;
using System.Diagnostics;

namespace GalneLor.Report.Lohn.Mitarbeiter
{
    public class MitarbeiterEinfach
    {
        public MitarbeiterEinfach()
        {
            Anschrift = new Anschrift();
            Personalien = new Personalien();
            Beschaeftigung = new Beschaeftigung();
        }

        public Anschrift Anschrift { get; set; }

        public Personalien Personalien { get; set; }

        public Beschaeftigung Beschaeftigung { get; set; }

        public static MitarbeiterEinfach GetDatenMitarbeiterEinfach(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter, bool pAufDBLesen = true)
        {
            MitarbeiterEinfach oDaten = new MitarbeiterEinfach();
            // The sections are built on a temporary object, and oDaten is replaced only after all
            // three succeed. On an exception the result keeps its default, empty sections.
            MitarbeiterEinfach oDatenTmp = new MitarbeiterEinfach();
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

                        // The system context is created from the global connection string and
                        // disposed by the using block right after Anschrift and Personalien are
                        // built. CheckDbConnectionOpen runs before either builder uses it.
                        using (AOSystemContextCore oContextMandantSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                        {
                            AOSystemContextCore.CheckDbConnectionOpen(oContextMandantSystem);

                            oDatenTmp.Anschrift = Lohn.Mitarbeiter.Anschrift.GetDatenMitarbeiterAnschrift(pContextMandantLohn, oContextMandantSystem, oMitarbeiter, false);
                            oDatenTmp.Personalien = Lohn.Mitarbeiter.Personalien.GetDatenMitarbeiterPersonalien(pContextMandantLohn, oContextMandantSystem, oMitarbeiter, false);
                        }



                        // Beschaeftigung needs only the mandant context, so it is built after the
                        // system context has been disposed.
                        oDatenTmp.Beschaeftigung = Lohn.Mitarbeiter.Beschaeftigung.GetDatenMitarbeiterBeschaeftigung(pContextMandantLohn, oMitarbeiter, false);

                        oDaten = oDatenTmp;
                    }

                }
            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            return oDaten;

        }

        /// <summary>
        /// Returns one entry per input employee in input order; a null list gives an empty result.
        /// </summary>
        public static List<MitarbeiterEinfach> GetDatenListMitarbeiter(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOMitarbeiter> pListMitarbeiter)
        {
            List<MitarbeiterEinfach> oDaten = new List<MitarbeiterEinfach>();

            try
            {
                if (pListMitarbeiter != null)
                {
                    // Iterating over a copy keeps changes to the caller's list from breaking the
                    // loop. A null entry produces a default empty MitarbeiterEinfach rather than
                    // being skipped.
                    foreach (AMAMOLOMitarbeiter oMitarbeiter in new List<AMAMOLOMitarbeiter>(pListMitarbeiter))
                    {
                        MitarbeiterEinfach oMitarbeiterEinfach = GetDatenMitarbeiterEinfach(pContextMandantLohn, oMitarbeiter);

                        oDaten.Add(oMitarbeiterEinfach);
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
}
