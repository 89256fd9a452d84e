/*
 * Routes the QST contribution calculation for one employee's payroll run to the monthly or annual
 * model configured for the employee's canton. If the caller supplied no employee QST record, it
 * loads one for the billing period. The canton comes from that record, or else from a lookup of
 * its municipality number in the system database. The canton and the global calendar year then
 * select the client's canton settings, whose model type picks the calculation method. One error
 * flag gates each step, so a step runs only when every earlier step succeeded.
 */
using System; 
using System.Collections.Generic; 
using System.Data.SqlTypes;
using System.Diagnostics;
using GalneLor.Global;
using GalneLor.Datenbank;
using GalneLor.Model;


namespace GalneLor.Lohn
{
    public static partial class AOLOLohndatenErstellen
    {
        /// <summary>
        /// Returns an empty result, never null, when input, tax record, canton or canton settings
        /// are missing; an exception is logged and passed on.
        /// </summary>
        private static AALStrukLohndatenBerechnung LohndatenQSTBeitragBerechnenNeu(
            AOMandantLohnContextCore pContextMandantLohn,
            AALStrukINQSTBetragBerechnung pStrukINQSTBetragBerechnung)
        {
            // Stays this default object when the model type is neither monthly nor annual, not
            // only on errors.
            AALStrukLohndatenBerechnung AALStrukLohndatenBerechnungOUT = new AALStrukLohndatenBerechnung();
            bool boolFehler = false;
            string strKantonCD = string.Empty;
            AMAMOLOMandantQST MandantQSTLa = null;
            try
            {
                //Input prüfen
                if (pStrukINQSTBetragBerechnung == null ||
                    pStrukINQSTBetragBerechnung.LohndatenMitarbeiter == null ||
                    pStrukINQSTBetragBerechnung.LohndatenKopf == null)
                {
                    boolFehler = true;
                }
                
                //Mitarbeiter QST Bestimmen falls nicht vorhanden
                if (!boolFehler)
                {
                    if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST == null)
                    {
                        // The period is resolved from the header's year and period id; if none is
                        // found, the record stays null and the check below raises the error flag.
                        AMAMOLOAbrechnungsPeriode Abrechnungsperiode = GetAbrechnungsPeriode(pContextMandantLohn,
                                                    pStrukINQSTBetragBerechnung.LohndatenKopf.AMAKJJahr,
                                                    pStrukINQSTBetragBerechnung.LohndatenKopf.AMAAPPeriodeID);
                        if (Abrechnungsperiode != null)
                        {
                            bool boolLaufNachAustritt = false;
                            // Both conditions must hold: the run must be a payment after exit and
                            // the employee's after-exit entitlement type must equal 20; otherwise
                            // the regular record for the period is selected.
                            if (pStrukINQSTBetragBerechnung.LohndatenKopf.AMALKLohnlaufTyp == (int)AMAMOLOLohndatenKopf.AMAMOEnumLohnlaufTyp.LohnzahlungNachAustritt &&
                                pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMALMQSTLeistungsanspruchNachAustrittTyp == 20)
                            {
                                boolLaufNachAustritt = true;
                            }
                            // Written back onto the input, so the model methods called below and
                            // any later caller reuse this record instead of querying again.
                            pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST = AMADBLOMitarbeiterQST.SelectOne(pContextMandantLohn, Abrechnungsperiode,
                                                                                       pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.AMAMIMitarbeiterID,
                                                                                       boolLaufNachAustritt);
                        }
                    }
                    if (pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST == null)
                    {
                        boolFehler = true;
                    }
                }
                //ermitteln Kanton
                if (!boolFehler)
                {
                    //Kanton aus Mitarbeiter nehmen
                    if (!string.IsNullOrEmpty(pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKantonCD))
                    {
                        // A canton code on the employee record takes precedence, and no system
                        // database connection is opened.
                        strKantonCD = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKantonCD;
                    }
                    else
                    {
                        // A separate system database context is opened only for this lookup and
                        // disposed by the using block before the client settings are read.
                        using (AOSystemContextCore contextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                        {
                            AOSystemContextCore.CheckDbConnectionOpen(contextSystem);

                            //Kanton mit zugriff auf Systemdatenbank
                            ASYMOStrukGemeinde StrukOrtGemeinde = ASYDBUmwandlungPlzGemeinde.SelectOneFromListOrDB(contextSystem,
                                                                 new ASYMOStrukGemeinde { GemeindeNr = pStrukINQSTBetragBerechnung.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTGemeindeNr.GetValueOrDefault() });
                            if (StrukOrtGemeinde != null)
                            {
                                strKantonCD = StrukOrtGemeinde.KantonCD;
                            }
                            else
                            {
                                strKantonCD = string.Empty;
                                boolFehler = true;
                            }
                        }
                    }


                }
                
                //Kanton QST Eigenschaften holen
                if (!boolFehler)
                {
                    // The year is the global calendar year, not the AMAKJJahr from the payroll
                    // header used for the period lookup above.
                    MandantQSTLa = AMADBLOMandantQST.SelectOne(pContextMandantLohn, new AMAMOLOMandantQST()
                    {
                        AMAKJJahr = AALGlobal.GLLOKalenderJahr,
                        AMAMQQSTKantonCD = strKantonCD
                    });
                    if (MandantQSTLa == null)
                    {
                        boolFehler = true;
                    }
                }

                //BerechnungsModell bestimmen
                if (!boolFehler)
                {
                    //Monatsmodell
                    if (MandantQSTLa.AMAMQBerechnungsModellTyp == (int)AMAMOLOMandantQST.AMAMOEnumQSTBerechnungsModellTyp.Monatsmodell)
                    {
                        // Each model method gets the same input object, including any record
                        // filled in above; the canton and settings found here are not passed on.
                        AALStrukLohndatenBerechnungOUT = LohndatenQSTBeitragBerechnenMonatsmodell(pContextMandantLohn, pStrukINQSTBetragBerechnung);
                    }
                    //Jahresmodell
                    else if (MandantQSTLa.AMAMQBerechnungsModellTyp == (int)AMAMOLOMandantQST.AMAMOEnumQSTBerechnungsModellTyp.Jahresmodell)
                    {
                        AALStrukLohndatenBerechnungOUT = LohndatenQSTBeitragBerechnenJahresmodell(pContextMandantLohn, pStrukINQSTBetragBerechnung);
                    }
                }

            }
            catch (Exception ex)
            {
                // Errors are logged and passed on, so the caller never takes a failed calculation
                // for a run where no tax was due.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                // A bare throw keeps the original stack trace; only the base exception text is
                // logged.
                throw;
            }



            // The caller cannot tell an error from an unknown model type, because both return the
            // same default object.
            return AALStrukLohndatenBerechnungOUT;
        }


    }
}
