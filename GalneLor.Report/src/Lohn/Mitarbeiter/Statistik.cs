/*
 * Turns an employee's statistics codes for contract type, professional position and education into
 * display text, and copies the occupation as stored, for use in a report.
 * GetDatenMitarbeiterStatistik reloads the employee via AMADBLOMitarbeiter.SelectOne or, with
 * pAufDBLesen false, uses the given object. It then fills a temporary Statistik and returns it. A
 * null input, a missing record or any exception yields a Statistik whose four fields are all empty
 * strings.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;

namespace GalneLor.Report.Lohn.Mitarbeiter
{
    public class Statistik
    {
        /// <summary>
        /// Objekt Statistik initialisieren
        /// </summary>
        public Statistik()
        {
            this.Arbeitsvertrag = string.Empty;
            this.BeruflicheStellung = string.Empty;
            this.Ausbildung = string.Empty;
            this.Beruf = string.Empty;

        }   //  public Statistik()

        public string Arbeitsvertrag { get; set; }

        public string BeruflicheStellung { get; set; }

        public string Ausbildung { get; set; }

        public string Beruf { get; set; }

        /// <summary>
        /// Mitarbeiter Statistik lesen
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankverbindung</param>
        /// <param name="pMitarbeiter">Mitarbeiter</param>
        /// <param name="pAufDBLesen">Lesen von Datenbank ja/nein (wenn die Selektion des Mitarbeiters vorgängig schon üfegeführt wurde und vorhanden ist, kann die nochmalige Suche in der Datenbank vermieden werden.</param>
        /// <returns>neues Objekt der Klasse Mitarbeiter-Statistik</returns>
        public static Statistik GetDatenMitarbeiterStatistik(AOMandantLohnContextCore pContextMandantLohn,
                                                             AMAMOLOMitarbeiter pMitarbeiter,
                                                             bool pAufDBLesen = true)
        {
            Statistik statistik = new Statistik();
            AMAMOLOMitarbeiter mitarbeiter = null;
            try
            {
                if (pMitarbeiter != null)
                {
                    // With true the stored record is read using the given object as key; with
                    // false the caller's already loaded object is used as it is.
                    if (pAufDBLesen == true)
                    {
                        mitarbeiter = AMADBLOMitarbeiter.SelectOne(pContextMandantLohn, pMitarbeiter);
                    }
                    else
                    {
                        mitarbeiter = pMitarbeiter;
                    }
                    // A null from SelectOne skips all mapping, so the default object with empty
                    // strings is returned.
                    if (mitarbeiter != null)
                    {
                        // Fields are filled separately and assigned only at the end, so an
                        // exception in one of the converters leaves the result at its defaults.
                        Statistik tmpStat = new Statistik();
                        // Each code is converted only when positive; zero or negative codes keep
                        // the empty string, and a null converter result also ends up empty through
                        // Convert.ToString.
                        if (mitarbeiter.AMAMIArbeitsvertrag > 0)
                        {
                            tmpStat.Arbeitsvertrag = Convert.ToString(new AOLOArbeitsvertragCodeToStringConverter().Convert(mitarbeiter.AMAMIArbeitsvertrag,
                                                                                                                            typeof(string),
                                                                                                                            null,
                                                                                                                            CultureInfo.CurrentCulture));
                        }   //  if(mitarbeiter.AMAMIArbeitsvertrag>0)
                        // Same rule as for the contract type: only a positive code is turned into
                        // text.
                        if(mitarbeiter.AMAMIBeruflicheStellung>0)
                        {
                            tmpStat.BeruflicheStellung = Convert.ToString(new AOLOBeruflicheStellungCodeToStringConverter().Convert(mitarbeiter.AMAMIBeruflicheStellung,
                                                                                                                                    typeof(string),
                                                                                                                                    null,
                                                                                                                                    CultureInfo.CurrentCulture));
                        }   //  if (mitarbeiter.AMAMIBeruflicheStellung > 0)
                        if (mitarbeiter.AMAMIAusbildung > 0)
                        {
                            tmpStat.Ausbildung = Convert.ToString(new AOLOAusbildungCodeToStringConverter().Convert(mitarbeiter.AMAMIAusbildung,
                                                                                                                    typeof(string),
                                                                                                                    null,
                                                                                                                    CultureInfo.CurrentCulture));
                        }   //  if(mitarbeiter.AMAMIAusbildung>0)
                        // The occupation is free text and is copied without a code check or
                        // conversion, unlike the three fields above.
                        tmpStat.Beruf = mitarbeiter.AMAMIBeruf;
                        statistik = tmpStat;

                    }   // if (mitarbeiter != null)
                }   //  if (pMitarbeiter != null)
            }
            catch (Exception ex)
            {
                // The exception is logged with its innermost cause and not rethrown; the caller
                // gets the default object, never null.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return statistik;

        }   //  public static Statistik GetDatenMitarbeiterStatistik(AOMandantLohnContextCore pContextMandantLohn,AMAMOLOMitarbeiter pMitarbeiter,bool pAufDBLesen = true)

    }   //  public class Statistik
}
