/*
 * Wraps each profession string from AMADBLOMitarbeiter.SelectAllBerufe in its own
 * MitarbeiterBerufe row, keeping the order the select returns. An exception is logged and yields
 * the rows built so far.
 */
using System;
using System.Collections.Generic;
using GalneLor.Model;
using GalneLor.Datenbank;
using System.Diagnostics;
using GalneLor.Global;

namespace GalneLor.Report.Lohn.Mitarbeiter
{
    public class MitarbeiterBerufe
    {
        public MitarbeiterBerufe()
        {
            Beruf = string.Empty;
        }
        
        public string Beruf { get; set; }

        public static List<MitarbeiterBerufe> GetDatenMitarbeiterBerufe(AOMandantLohnContextCore pContextMandantLohn)
        {
            List<MitarbeiterBerufe> oListDaten = new List<MitarbeiterBerufe>();


            try
            {
                // A null result from SelectAllBerufe would make the List constructor throw; the
                // catch logs it and an empty list is returned.
                List<string> oListBerufe = new List<string>(AMADBLOMitarbeiter.SelectAllBerufe(pContextMandantLohn));
                if (oListBerufe != null)
                {
                    foreach (string oBeruf in oListBerufe)
                    {
                        MitarbeiterBerufe oMitarbeiterBerufe = new MitarbeiterBerufe();
                        oMitarbeiterBerufe.Beruf = oBeruf;
                        oListDaten.Add(oMitarbeiterBerufe);
                    }

                }
            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            return oListDaten;

        }
    }
}
