using System;
using System.Collections.Generic;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report.Lohn.Unternehmen;

namespace GalneLor.Report.Lohn.Mitarbeiter
{
    /// <summary>
    /// Report data for one employee's employment: grade, workplace, entry and exit dates, holidays
    /// and weekly working time. Every nullable member stays null when the employee cannot be read.
    /// </summary>
    public class Beschaeftigung
    {
        /// <summary>
        /// Objekt Beschaeftigung initialisieren
        /// </summary>
        public Beschaeftigung()
        {
            this.Beschaeftigungsgrad = null;
            // Workplace and entry/exit start as empty objects, not null, so a report can bind to
            // their members even when nothing was found.
            this.Arbeitsort = new Arbeitsort();
            this.EinAustritte = new MitarbeiterEinAustritte();
            this.AnzahlFerientage = null;
            this.WoechtlicheArbeitszeitStunden = null;
            this.WoechtlicheArbeitszeitLektionen = null;

        }   //  public Beschaeftigung()

        /// <summary>
        /// Beschäftigungsgrad in %
        /// </summary>
        public int? Beschaeftigungsgrad { get; set; }

        /// <summary>
        /// Arbeitsort
        /// </summary>
        public Arbeitsort Arbeitsort { get; set; }

        /// <summary>
        /// Mitarbeiter ein- und Austrittsdaten
        /// </summary>
        public MitarbeiterEinAustritte EinAustritte { get; set; }

        /// <summary>
        /// Anzahl Ferientagen / Jahr
        /// </summary>
        public int? AnzahlFerientage { get; set; }

        /// <summary>
        /// Tarifliche Arbeitszeit / Woche in Stunden
        /// </summary>
        public decimal? WoechtlicheArbeitszeitStunden { get; set; }

        /// <summary>
        /// Tarifliche Arbeitszeit / Woche in Lektionen
        /// </summary>
        public decimal? WoechtlicheArbeitszeitLektionen { get; set; }

        /// <summary>
        /// Mitarbeiter Beschäftigung lesen
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankverbindung</param>
        /// <param name="pMitarbeiter">Mitarbeiter</param>
        /// <param name="pAufDBLesen">Lesen von Datenbank ja/nein (wenn die Selektion des Mitarbeiters vorgängig schon üfegeführt wurde und vorhanden ist, kann die nochmalige Suche in der Datenbank vermieden werden.</param>
        /// <returns>neues Objekt der Klasse Mitarbeiter-Beschaeftigung</returns>
        public static Beschaeftigung GetDatenMitarbeiterBeschaeftigung(AOMandantLohnContextCore pContextMandantLohn,
                                                                       AMAMOLOMitarbeiter pMitarbeiter,
                                                                       bool pAufDBLesen = true)
        {
            // The default object is returned whenever the employee is null, not found, or reading
            // throws, so callers never receive null.
            Beschaeftigung beschaeftigung = new Beschaeftigung();
            AMAMOLOMitarbeiter mitarbeiter = null;
            try
            {
                if (pMitarbeiter != null)
                {
                    // With pAufDBLesen false the passed object is used as it stands, so it must
                    // already hold every field read below.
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
                        // The result is filled in a separate object and only handed over at the
                        // end, so an exception midway returns the empty default rather than a
                        // half-filled one.
                        Beschaeftigung tmpBeschaeftigung = new Beschaeftigung();
                        tmpBeschaeftigung.Beschaeftigungsgrad =
                            mitarbeiter.AMAMIBeschaeftigungsGrad;
                        tmpBeschaeftigung.AnzahlFerientage =
                            mitarbeiter.AMAMIFerientagProJahr;
                        tmpBeschaeftigung.WoechtlicheArbeitszeitStunden =
                            mitarbeiter.AMAMIIndivArbeitsZeitProWoche;
                        tmpBeschaeftigung.WoechtlicheArbeitszeitLektionen =
                            mitarbeiter.AMAMIIndivLektionenProWoche;
                        if (mitarbeiter.AMAMIArbeitsstaetteID != null)
                        {
                            // Only a positive workplace ID is looked up; null or zero leave the
                            // empty default workplace.
                            if (mitarbeiter.AMAMIArbeitsstaetteID > 0)
                            {
                                List<Arbeitsort> tmpArbeitsort = Arbeitsort.GetDatenUnternehmensArbeitsort(pContextMandantLohn,
                                                                                                            (int)mitarbeiter.AMAMIArbeitsstaetteID);
                                if (tmpArbeitsort != null)
                                {
                                    // The workplace is taken only when the lookup yields exactly
                                    // one entry; none or several keep the empty default.
                                    if (tmpArbeitsort.Count == 1)
                                    {
                                        tmpBeschaeftigung.Arbeitsort = tmpArbeitsort[0];

                                    }   //  if (tmpArbeitsort.Count == 1)
                                }   //  if (tmpArbeitsort != null)
                            }   //  if (mitarbeiter.AMAMIArbeitsstaetteID > 0)
                        }   //  if (mitarbeiter.AMAMIArbeitsstaetteID != null)
                        // Entry and exit data are read for the employee as loaded above, and
                        // with false, so that call does not reload it.
                        tmpBeschaeftigung.EinAustritte =
                            MitarbeiterEinAustritte.GetDatenMitarbeiterEinAustritte(pContextMandantLohn,
                                                                                    mitarbeiter,
                                                                                    false);
                        beschaeftigung = tmpBeschaeftigung;

                    }   // if (mitarbeiter != null)
                }   //  if (pMitarbeiter != null)
            }
            catch (Exception ex)
            {
                // Errors are only logged and not rethrown; the caller cannot tell a failure from
                // an employee without data.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return beschaeftigung;

        }   //  public static Beschaeftigung GetDatenMitarbeiterBeschaeftigung(AOMandantLohnContextCore pContextMandantLohn,AMAMOLOMitarbeiter pMitarbeiter,bool pAufDBLesen = true)

    }   //  public class Beschaeftigung
}
