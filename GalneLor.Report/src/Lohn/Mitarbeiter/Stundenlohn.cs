/*
 * Collects an employee's hourly-wage supplements for a report: whether the holiday, public-holiday
 * and 13th-month supplements are active, their amounts, which supplements include one another, and
 * the payout periodicity as text. The active flags and amounts come straight from the employee
 * record. All six inclusion flags are derived from a single calculation formula ID by
 * AOLOTools.SetStdLohnBerechnungsFlag. As in the other readers, the employee is reloaded or taken
 * as given, and a null input, a missing record or an exception returns the defaults.
 */
using System;
using System.Globalization;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;

namespace GalneLor.Report.Lohn.Mitarbeiter
{
    public class Stundenlohn
    {
        /// <summary>
        /// Objekt Stundenlohn initialisieren
        /// </summary>
        public Stundenlohn()
        {
            // Defaults are: supplements inactive, amounts null, inclusion flags false and an empty
            // periodicity. The inclusion properties are nullable but start as false here.
            this.Ferienentschaedigung_Aktiv = false;
            this.Ferienentschaedigung = null;
            this.FerienentschaedigungInklFeiertag_Aktiv = false;
            this.FerienentschaedigungInkl13Monatslohn_Aktiv = false;
            this.Feiertagsentschaedigung_Aktiv = false;
            this.Feiertagsentschaedigung = null;
            this.FeiertagsentschaedigungInklFerien_Aktiv = false;
            this.FeiertagsentschaedigungInkl13Monatslohn_Aktiv = false;
            this.Anteil13Monatslohn_Aktiv = false;
            this.Anteil13Monatslohn = null;
            this.Anteil13MonatslohnInklFerien_Aktiv = false;
            this.Anteil13MonatslohnInklFeiertag_Aktiv = false;
            this.Auszahlungsperiodizitaet = string.Empty;

        }   //  public Stundenlohn()

        /// <summary>
        /// Ferienentschädigung aktiv ja/nein
        /// </summary>
        public bool Ferienentschaedigung_Aktiv { get; set; }

        /// <summary>
        /// Ferienentschädigung in Währung
        /// </summary>
        public double? Ferienentschaedigung { get; set; }

        /// <summary>
        /// Ferien inkl. Feiertag ja/nein
        /// </summary>
        public bool? FerienentschaedigungInklFeiertag_Aktiv { get; set; }

        /// <summary>
        /// Ferien inkl. 13. Monatslohn ja/nein
        /// </summary>
        public bool? FerienentschaedigungInkl13Monatslohn_Aktiv { get; set; }

        /// <summary>
        /// Feiertagsentschädigung aktiv ja/nein
        /// </summary>
        public bool Feiertagsentschaedigung_Aktiv { get; set; }

        /// <summary>
        /// Feiertagsentschädigung in Währung
        /// </summary>
        public double? Feiertagsentschaedigung { get; set; }

        /// <summary>
        /// Feiertag inkl. Ferien ja/nein
        /// </summary>
        public bool? FeiertagsentschaedigungInklFerien_Aktiv { get; set; }

        /// <summary>
        /// Feiertag inkl. 13. Monatslohn ja/nein
        /// </summary>
        public bool? FeiertagsentschaedigungInkl13Monatslohn_Aktiv { get; set; }

        /// <summary>
        /// 13. Monatslohn (Gratifikation ... ) aktiv ja/nein
        /// </summary>
        public bool Anteil13Monatslohn_Aktiv { get; set; }

        /// <summary>
        /// 13. Monatslohn (Gratifikation ... ) in Währung
        /// </summary>
        public double? Anteil13Monatslohn { get; set; }

        /// <summary>
        /// 13. Monatslohn inkl. Ferien ja/nein
        /// </summary>
        public bool? Anteil13MonatslohnInklFerien_Aktiv { get; set; }

        /// <summary>
        /// 13. Monatslohn inkl. Feiertag ja/nein
        /// </summary>
        public bool? Anteil13MonatslohnInklFeiertag_Aktiv { get; set; }

        /// <summary>
        /// Display text of the payout type code; it stays empty when the code is null or not
        /// positive.
        /// </summary>
        public string Auszahlungsperiodizitaet { get; set; }

        /// <summary>
        /// Mitarbeiter Stundenlohn Daten lesen
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankverbindung</param>
        /// <param name="pMitarbeiter">Mitarbeiter</param>
        /// <param name="pAufDBLesen">Lesen von Datenbank ja/nein (wenn die Selektion des Mitarbeiters vorgängig schon üfegeführt wurde und vorhanden ist, kann die nochmalige Suche in der Datenbank vermieden werden.</param>
        /// <returns>neues Objekt der Klasse Mitarbeiter-Stundenlohn</returns>
        public static Stundenlohn GetDatenMitarbeiterStundenlohn(AOMandantLohnContextCore pContextMandantLohn,
                                                                 AMAMOLOMitarbeiter pMitarbeiter,
                                                                 bool pAufDBLesen = true)
        {
            Stundenlohn stundenlohn = new Stundenlohn();
            AMAMOLOMitarbeiter mitarbeiter = null;
            try
            {
                if (pMitarbeiter != null)
                {
                    // With true the stored record is read again using the given object as key; a
                    // null result leaves the defaults in place.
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
                        // Built separately and swapped in only after every field is set, so a
                        // failure part way returns the defaults instead of a partial result.
                        Stundenlohn tmpStundenlohn = new Stundenlohn();
                        // The source active flags are nullable and null counts as inactive through
                        // ?? false, while the amounts are copied unchanged, including null.
                        tmpStundenlohn.Ferienentschaedigung_Aktiv = mitarbeiter.AMAMIStdLohnFerienZuschlagAktiv ?? false;
                        tmpStundenlohn.Ferienentschaedigung = mitarbeiter.AMAMIStdLohnFerienZuschlag;
                        tmpStundenlohn.Feiertagsentschaedigung_Aktiv = mitarbeiter.AMAMIStdLohnFeiertagZuschlagAktiv ?? false;
                        tmpStundenlohn.Feiertagsentschaedigung = mitarbeiter.AMAMIStdLohnFeiertagZuschlag;
                        tmpStundenlohn.Anteil13Monatslohn_Aktiv = mitarbeiter.AMAMIStdLohn13MonatslohnZuschlagAktiv ?? false;
                        tmpStundenlohn.Anteil13Monatslohn = mitarbeiter.AMAMIStdLohn13MonatslohnZuschlag;

                        // One formula ID determines all six inclusion flags at once, so they are
                        // not read from separate employee fields. They are taken as returned,
                        // regardless of whether the matching supplement is active above.
                        AALStrukStdLohnBerechnungsFlag tmpStdLBerechnungsFlag = AOLOTools.SetStdLohnBerechnungsFlag(mitarbeiter.AMAMIStdLohnBerechungsformelID);
                        tmpStundenlohn.FerienentschaedigungInklFeiertag_Aktiv = tmpStdLBerechnungsFlag.StdLohnFerienInklFeiertagAktiv;
                        tmpStundenlohn.FerienentschaedigungInkl13Monatslohn_Aktiv = tmpStdLBerechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv;
                        tmpStundenlohn.FeiertagsentschaedigungInklFerien_Aktiv = tmpStdLBerechnungsFlag.StdLohnFeiertagInklFerienAktiv;
                        tmpStundenlohn.FeiertagsentschaedigungInkl13Monatslohn_Aktiv = tmpStdLBerechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv;
                        tmpStundenlohn.Anteil13MonatslohnInklFerien_Aktiv = tmpStdLBerechnungsFlag.StdLohn13MonatslohnInklFerienAktiv;
                        tmpStundenlohn.Anteil13MonatslohnInklFeiertag_Aktiv = tmpStdLBerechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv;

                        // A null or non-positive payout code leaves Auszahlungsperiodizitaet
                        // empty; only a positive value reaches the converter, and a null converter
                        // result also becomes empty through Convert.ToString.
                        if (mitarbeiter.AMAMIArtDerAuszahlung != null)
                        {
                            if (mitarbeiter.AMAMIArtDerAuszahlung > 0)
                            {
                                tmpStundenlohn.Auszahlungsperiodizitaet = Convert.ToString(new AOLOQSTAuszahlungsTypCodeToStringConverter().Convert(mitarbeiter.AMAMIArtDerAuszahlung,
                                                                                                                                                    typeof(string),
                                                                                                                                                    null,
                                                                                                                                                    CultureInfo.CurrentCulture));
                            }
                        }

                        stundenlohn = tmpStundenlohn;

                    }   //  if (mitarbeiter != null)
                }   //  if (pMitarbeiter != null)
            }
            catch (Exception ex)
            {
                // The exception is logged with its innermost cause and not rethrown; the caller
                // gets the default object, never null.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return stundenlohn;

        }   //  public static Stundenlohn GetDatenMitarbeiterStundenlohn(AOMandantLohnContextCore pContextMandantLohn,AMAMOLOMitarbeiter pMitarbeiter,bool pAufDBLesen = true)

    }   //  public class Stundenlohn 
}
