/*
 * Builds the payout section of an employee's payroll report. It loads the employee's normal
 * payouts, groups them by payout date and returns one LohndatenAuszahlung per distinct date. Each
 * date holds one LohndatenAuszahlungZahladresse per payout of that date, carrying the amounts, the
 * rate and a list of payment addresses fetched through Mitarbeiter.MitarbeiterAuszahlungsadresse.
 * A payout without a payout ID gets a single placeholder address text instead of a lookup. Errors
 * are logged and not thrown, so callers receive whatever was built before the failure.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Report.Lohn.Lohndaten
{
    /// <summary>Rückfragebogen zur Absicherung von Ansätzen und Beträgen der Lohndaten
    /// Basisinformationen für Report werden aus der DB gelesen
    /// </summary>
    public class LohndatenAuszahlung
    {
        #region Methods
        /// <summary>
        /// The payouts are grouped by date first. Then, for each date, the whole payout list is
        /// scanned again, so the work grows with the number of dates times the number of payouts.
        /// Example: payouts dated A (100), A (50) and B (30) give two results. A has two address
        /// entries and B has one, in the order in which each date first appears in the loaded list.
        /// </summary>
        public static List<LohndatenAuszahlung> GetDatenListLohndatenAuszahlung(AOMandantLohnContextCore pContextMandantLohn, 
                                                                                AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            // Created before the try block so the method returns an empty list, not null, when
            // nothing is found or loading fails.
            List<LohndatenAuszahlung> listLohndatenAuszahlung = new List<LohndatenAuszahlung>();

            try
            {
                // Lade alle Auszahlungen des Mitarbeiters vom gewünschten Typ
                List<AMAMOLOLohndatenMitarbeiterAuszahlung> listlohndatenMitarbeiterAuszahlung = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(
                                AMADBLOLohndatenMitarbeiterAuszahlung.SelectAll(pContextMandantLohn,
                                                                                pLohndatenMitarbeiter,
                                                                                AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.NormaleAuszahlung));

                // Prüfe ob eine Liste an Auszahlungen vorhanden ist
                if (listlohndatenMitarbeiterAuszahlung != null && listlohndatenMitarbeiterAuszahlung.Count > 0)
                {
                    // Gruppiere diese Liste nach Auszahlungsdatum
                    var Gruppengebildet = listlohndatenMitarbeiterAuszahlung
                                            .GroupBy(u => new { u.AMALMAAuszahlungsDatum })
                                            .Select(grp => new { grp.Key })
                                            .ToList();

                    // Fallabfrage Hat die Gruppierung erfolgreich geklappt ?
                    if (Gruppengebildet != null)
                    {
                        // Gehe über alle gebildeten Gruppen in Auszahlungsdatum
                        foreach (var grp in Gruppengebildet)
                        {
                            // Erweitere die Liste um einen Lohndatensatz
                            LohndatenAuszahlung lohndatenAuszahlung = new LohndatenAuszahlung();
                            // Each result gets its own new list, so address entries of different
                            // dates are not shared.
                            lohndatenAuszahlung.ListZahladressen = new List<LohndatenAuszahlungZahladresse>();
                            // The date may be null. Payouts with a null date form their own group,
                            // because comparing two null DateTime? values with == yields true.
                            lohndatenAuszahlung.Auszahlungsdatum = grp.Key.AMALMAAuszahlungsDatum;

                            // Gehe über die Liste der Auszahlungen
                            foreach (AMAMOLOLohndatenMitarbeiterAuszahlung lohndatenMitarbeiterAuszahlung in listlohndatenMitarbeiterAuszahlung)
                            {
                                // Fallabfrage ist der aktuelle Satz in Auszahlungen zu dieser Gruppe vorhanden ?
                                if (grp.Key.AMALMAAuszahlungsDatum == lohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsDatum)
                                {
                                    // One address entry is created per matching payout, even when
                                    // several payouts share the same date.
                                    LohndatenAuszahlungZahladresse lohndatenAuszahlungZahladresse = new LohndatenAuszahlungZahladresse();
                                    // The amounts in main and foreign currency and the rate are
                                    // copied as stored; no conversion happens here.
                                    lohndatenAuszahlungZahladresse.Auszahlungsbetrag = lohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetrag;
                                    lohndatenAuszahlungZahladresse.AuszahlungsbetragFW = lohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetragFW;
                                    lohndatenAuszahlungZahladresse.Kurs = lohndatenMitarbeiterAuszahlung.AMALMAKurs;

                                    // Fallabfrage Ansprechpartner für Zahlungstexte vorhanden
                                    if (lohndatenMitarbeiterAuszahlung.AMAMAAuszahlungsID != null && lohndatenMitarbeiterAuszahlung.AMAMAAuszahlungsID > 0)
                                    {
                                        // The lookup key carries only the employee ID and the
                                        // payout ID. The cast to int relies on the null check
                                        // above.
                                        AMAMOLOMitarbeiterAuszahlung mitarbeiterAuszahlung = new AMAMOLOMitarbeiterAuszahlung() 
                                        { 
                                            AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID, 
                                            AMAMAAuszahlungsID = (int)lohndatenMitarbeiterAuszahlung.AMAMAAuszahlungsID 
                                        };

                                        // Versuche eine Liste der Zahlungsadressen zu laden
                                        List<Mitarbeiter.MitarbeiterAuszahlungsadresse> listMitarbeiterAuszahlungsadresse_tmp = Mitarbeiter.MitarbeiterAuszahlungsadresse.GetDatenEineMitarbeiterAuszahlungsadressen(pContextMandantLohn, mitarbeiterAuszahlung);

                                        // Fallabfrage Ist das erfolgreich ?
                                        if (listMitarbeiterAuszahlungsadresse_tmp != null && listMitarbeiterAuszahlungsadresse_tmp.Count > 0)
                                        {
                                            // The list is only assigned when the lookup returned
                                            // entries. An empty or null result leaves
                                            // ListAuszahlung null, so this payout shows no
                                            // address.
                                            lohndatenAuszahlungZahladresse.ListAuszahlung = listMitarbeiterAuszahlungsadresse_tmp;
                                        }
                                    }
                                    else
                                    {
                                        // Fallabfrage Wurde bisher noch keine Liste erstellt weil Ansprechpartner nicht hinterlegt ?
                                        if (lohndatenAuszahlungZahladresse.ListAuszahlung == null)
                                        {
                                            // A newly created entry has no list yet, so one is
                                            // created before the placeholder is added.
                                            lohndatenAuszahlungZahladresse.ListAuszahlung = new List<Mitarbeiter.MitarbeiterAuszahlungsadresse>();
                                        }

                                        // Auffüllen der Liste mit "Zahladresse_unbestimmt"
                                        Mitarbeiter.MitarbeiterAuszahlungsadresse mitarbeiterAuszahlungsadresse = new Mitarbeiter.MitarbeiterAuszahlungsadresse();
                                        // Without a payout ID the entry gets exactly one address,
                                        // whose only filled field is the resource text for an
                                        // undetermined payment address.
                                        mitarbeiterAuszahlungsadresse.TextZahladresse = Resources.Resources.AOResource.TXT_Zahladresse_unbestimmt;
                                        lohndatenAuszahlungZahladresse.ListAuszahlung.Add(mitarbeiterAuszahlungsadresse);
                                    }

                                    // Erweitere die Liste der Zahlungsadressen
                                    lohndatenAuszahlung.ListZahladressen.Add(lohndatenAuszahlungZahladresse);
                                }
                            }

                            // Erweitere die Liste um einen Eintrag der Lohndaten
                            listLohndatenAuszahlung.Add(lohndatenAuszahlung);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the innermost exception is logged. The date group being built when the
                // error happened is not added, while groups finished earlier stay in the result.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            // Empty when the employee has no normal payouts.
            return listLohndatenAuszahlung;
        }
        #endregion Methods

        #region Eigenschaften
        /// <summary>
        /// Auszahlungsdatum der aktuellen Auszahlungsgruppe
        /// </summary>
        public DateTime? Auszahlungsdatum { get; set; }

        /// <summary>
        /// Liste der Zahlungsadressen
        /// </summary>
        public List<LohndatenAuszahlungZahladresse>? ListZahladressen { get; set; }
        #endregion Eigenschaften
    }
}
