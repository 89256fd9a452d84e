/*
 * Builds a report-ready view of one employee's family data. Marital status and relationship to the
 * owner are turned from codes into display text, the validity date and two flags are copied, and
 * the children list is filled by MitarbeiterKind. GetDatenMitarbeiterFamilie either reloads the
 * employee through AMADBLOMitarbeiter.SelectOne or, with pAufDBLesen false, uses the object it was
 * given. It then passes that same record to the children lookup so the employee is not read twice.
 * A failure is logged and yields a Familie with default values instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;

namespace GalneLor.Report.Lohn.Mitarbeiter
{
    public class Familie
    {
        /// <summary>
        /// Objekt Familie initialisieren
        /// </summary>
        public Familie()
        {
            // These defaults are what callers receive when the employee is null, cannot be found
            // or reading fails: text fields empty, flag fields false, no date, and Kinder null
            // rather than an empty list.
            this.Zivilstand = string.Empty;
            this.Zivilstand_gueltig_ab = null;
            this.Alleinerziehend = false;
            this.LandwirtschaftlicherAngestellter = false;
            this.VerwandschaftsgradZumInhaber = string.Empty;
            this.Kinder = null;

        }   //  public Familie()

        public string Zivilstand { get; set; }

        public DateTime? Zivilstand_gueltig_ab { get; set; }

        public bool Alleinerziehend { get; set; }

        public bool LandwirtschaftlicherAngestellter { get; set; }

        public string VerwandschaftsgradZumInhaber { get; set; }

        public List<MitarbeiterKind> Kinder { get; set; }

        /// <summary>
        /// Mitarbeiter Familie lesen
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankverbindung</param>
        /// <param name="pMitarbeiter">Mitarbeiter</param>
        /// <param name="pAufDBLesen">Lesen von Datenbank ja/nein (wenn die Selektion des Mitarbeiters vorgängig schon üfegeführt wurde und vorhanden ist, kann die nochmalige Suche in der Datenbank vermieden werden.</param>
        /// <returns>neues Objekt der Klasse Mitarbeiter-Familie</returns>
        public static Familie GetDatenMitarbeiterFamilie(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter, bool pAufDBLesen = true)
        {
            Familie familie = new Familie();
            AMAMOLOMitarbeiter mitarbeiter = null;
            try
            {
                if (pMitarbeiter != null)
                {
                    // With true the given object only serves as the lookup key and the stored
                    // record is read again; a null result from SelectOne leaves the default
                    // Familie.
                    if (pAufDBLesen == true)
                    {
                        mitarbeiter = AMADBLOMitarbeiter.SelectOne(pContextMandantLohn, pMitarbeiter);
                    }
                    else
                    {
                        mitarbeiter = pMitarbeiter;
                    }
                    if (mitarbeiter != null)
                    {
                        // Values are collected in a separate object and swapped in only at the
                        // end, so an exception halfway through returns the untouched defaults, not
                        // a partly filled result.
                        Familie tmpFamilie = new Familie();
                        // Codes of zero or below keep the empty string; Convert.ToString also
                        // turns a null converter result into an empty string.
                        if (mitarbeiter.AMAMIZivilstand > 0)
                        {
                            tmpFamilie.Zivilstand = Convert.ToString(new AOLOZivilstandCodeToStringConverter().Convert(mitarbeiter.AMAMIZivilstand,
                                                                                                                        typeof(string),
                                                                                                                        null,
                                                                                                                        CultureInfo.CurrentCulture));
                        }   //  if (mitarbeiter.AMAMIZivilstand > 0)
                        tmpFamilie.Zivilstand_gueltig_ab = mitarbeiter.AMAMIZivilstandGueltigAb;
                        tmpFamilie.Alleinerziehend = mitarbeiter.AMAMIAlleinerziehend;
                        tmpFamilie.LandwirtschaftlicherAngestellter = mitarbeiter.AMAMILandwirtschaftlicherAngestellter;
                        // Same rule as the marital status: only a positive code is converted,
                        // otherwise the text stays empty.
                        if (mitarbeiter.AMAMIVerwandschaftsgradInhaber > 0)
                        {
                            tmpFamilie.VerwandschaftsgradZumInhaber = Convert.ToString(new AOLOVerwandtschaftsGradCodeToStringConverter().Convert(mitarbeiter.AMAMIVerwandschaftsgradInhaber,
                                                                                                                                                       typeof(string),
                                                                                                                                                       null,
                                                                                                                                                       CultureInfo.CurrentCulture));
                        }   //  if (mitarbeiter.AMAMIVerwandschaftsgradInhaber > 0)
                        // Passing false hands over the record already loaded here, so the children
                        // lookup does not query the employee again.
                        tmpFamilie.Kinder = MitarbeiterKind.GetDatenMitarbeiterKind(pContextMandantLohn, mitarbeiter, false);
                        familie = tmpFamilie;

                    }   //  if (mitarbeiter != null)
                }   //  if (pMitarbeiter != null)
            }
            catch (Exception ex)
            {
                // Errors are logged with their innermost exception and not rethrown, and the
                // returned object is never null.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return familie;

        }   //  public static Familie GetDatenMitarbeiterFamilie(AOMandantLohnContextCore pContextMandantLohn,AMAMOLOMitarbeiter pMitarbeiter,bool pAufDBLesen = true)

    }   //  public class Familie
}
