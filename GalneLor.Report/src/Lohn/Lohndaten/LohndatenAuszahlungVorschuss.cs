/*
 * Builds the advance-payment section of an employee's payroll report. The employee's advance
 * payouts are loaded and sorted newest first, and each becomes its own
 * LohndatenAuszahlungVorschuss holding exactly one LohndatenAuszahlungVorschussZahladresse. That
 * entry takes the amounts and the rate from the payout, plus a single text for where the money
 * went. The text is the first address found for the payout ID, replaced by a cash text when the
 * linked account is of the Bar kind. Unlike the normal payout section, nothing is grouped by date,
 * and errors are logged rather than thrown.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Report.Lohn.Lohndaten
{
    /// <summary>Rückfragebogen zur Absicherung von Ansätzen und Beträgen der Lohndaten
    /// Basisinformationen für Report werden aus der DB gelesen
    /// </summary>
    public class LohndatenAuszahlungVorschuss
    {
        #region Methods
        /// <summary>
        /// Example: three advances on dates A &lt; B &lt; C give three results in the order C, B,
        /// A, each with one address entry.
        /// </summary>
        public static List<LohndatenAuszahlungVorschuss> GetDatenListLohndatenAuszahlungVorschuss(AOMandantLohnContextCore pContextMandantLohn, 
                                                                                                   AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            // Created outside the try block so an empty list, not null, is returned when there are
            // no advances or loading fails.
            List<LohndatenAuszahlungVorschuss> listLohndatenAuszahlung = new List<LohndatenAuszahlungVorschuss>();

            try
            {
                // Lade alle Vorschußauszahlungen des Mitarbeiters 
                List<AMAMOLOLohndatenMitarbeiterAuszahlung> listlohndatenMitarbeiterAuszahlung = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(
                                AMADBLOLohndatenMitarbeiterAuszahlung.SelectAll(pContextMandantLohn,
                                                                                pLohndatenMitarbeiter,
                                                                                AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.Vorschuss));

                // Prüfe ob eine Liste an Auszahlungen vorhanden ist
                if (listlohndatenMitarbeiterAuszahlung != null && listlohndatenMitarbeiterAuszahlung.Count > 0)
                {
                    // Sorting by date descending puts the latest advance first. Payouts whose date
                    // is null sort last, because null compares lower than any date.
                    listlohndatenMitarbeiterAuszahlung = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(listlohndatenMitarbeiterAuszahlung.OrderByDescending(o => o.AMALMAAuszahlungsDatum));

                    // Gehe über die Liste der Auszahlungen
                    foreach (AMAMOLOLohndatenMitarbeiterAuszahlung AMAMOLOLohndatenMitarbeiterAuszahlung_tmp in listlohndatenMitarbeiterAuszahlung)
                    {
                        // Erweitere die Liste um einen VorschußDatensatz
                        LohndatenAuszahlungVorschuss lohndatenAuszahlung = new LohndatenAuszahlungVorschuss();
                        // This list receives exactly one entry further below.
                        lohndatenAuszahlung.ListZahladressen = new List<LohndatenAuszahlungVorschussZahladresse>();
                        lohndatenAuszahlung.Auszahlungsdatum = AMAMOLOLohndatenMitarbeiterAuszahlung_tmp.AMALMAAuszahlungsDatum;

                        {
                            LohndatenAuszahlungVorschussZahladresse lohndatenAuszahlungZahladresse = new LohndatenAuszahlungVorschussZahladresse();
                            // The amounts and the rate are copied as stored, without conversion.
                            lohndatenAuszahlungZahladresse.Auszahlungsbetrag = AMAMOLOLohndatenMitarbeiterAuszahlung_tmp.AMALMAAuszahlungsBetrag;
                            lohndatenAuszahlungZahladresse.AuszahlungsbetragFW = AMAMOLOLohndatenMitarbeiterAuszahlung_tmp.AMALMAAuszahlungsBetragFW;
                            lohndatenAuszahlungZahladresse.Kurs = AMAMOLOLohndatenMitarbeiterAuszahlung_tmp.AMALMAKurs;

                            // Fallabfrage Ansprechpartner für Zahlungstexte vorhanden
                            if (AMAMOLOLohndatenMitarbeiterAuszahlung_tmp.AMAMAAuszahlungsID != null && AMAMOLOLohndatenMitarbeiterAuszahlung_tmp.AMAMAAuszahlungsID > 0)
                            {
                                // The lookup key is the employee ID plus the payout ID. The int
                                // cast depends on the null check above.
                                AMAMOLOMitarbeiterAuszahlung mitarbeiterAuszahlung = new AMAMOLOMitarbeiterAuszahlung() 
                                { 
                                    AMAMIMitarbeiterID = pLohndatenMitarbeiter.AMAMIMitarbeiterID, 
                                    AMAMAAuszahlungsID = (int)AMAMOLOLohndatenMitarbeiterAuszahlung_tmp.AMAMAAuszahlungsID 
                                };

                                // Versuche eine Liste der Zahlungsadressen zu erstellen
                                List<Mitarbeiter.MitarbeiterAuszahlungsadresse> listMitarbeiterAuszahlungsadresse_tmp = Mitarbeiter.MitarbeiterAuszahlungsadresse.GetDatenEineMitarbeiterAuszahlungsadressen(pContextMandantLohn, mitarbeiterAuszahlung);

                                // Fallabfrage Ist das erfolgreich ?
                                if (listMitarbeiterAuszahlungsadresse_tmp != null && listMitarbeiterAuszahlungsadresse_tmp.Count > 0)
                                {
                                    // Only the text of the first returned address is used; further
                                    // addresses for the same payout ID are ignored.
                                    lohndatenAuszahlungZahladresse.TextZahladresse = listMitarbeiterAuszahlungsadresse_tmp[0].TextZahladresse;
                                }
                            }

                            // This is a second, independent source for the text. It is checked
                            // after the address lookup, so its result takes precedence.
                            if (AMAMOLOLohndatenMitarbeiterAuszahlung_tmp.AMAFIKID != null && AMAMOLOLohndatenMitarbeiterAuszahlung_tmp.AMAFIKID > 0)
                            {
                                // Loads the account by its ID alone. A null result leaves the text
                                // from the address lookup in place.
                                AMAMOLOFinanzInstitutKonto finanzInstitutKonto = AMADBLOFinanzInstitutKonto.SelectOne(pContextMandantLohn, new AMAMOLOFinanzInstitutKonto() { AMAFIKID = (int)AMAMOLOLohndatenMitarbeiterAuszahlung_tmp.AMAFIKID});

                                if (finanzInstitutKonto != null)
                                {
                                    // Only the Bar account kind changes the text. For other kinds
                                    // the address text stays, and if no address was found
                                    // TextZahladresse remains null.
                                    if (finanzInstitutKonto.AMAFIKArtFinanzInstitutKonto == (int)AMAMOLOFinanzInstitutKonto.AMAMOEnumArtFinanzInstitutKonto.Bar)  // Barauszahlung
                                    {
                                        // Example: a Bar account with ISO code CHF produces the
                                        // TXT_in text, a space, the Bar label, " - " and then
                                        // "CHF".
                                        string kontoTypBaraus = Resources.Resources.AOResource.TXT_in + " " + Resources.Resources.AOResource.COM_FinanzInstitutKontoArt_Bar + " - " + finanzInstitutKonto.AMAFIKWrgISOCode;
                                        lohndatenAuszahlungZahladresse.TextZahladresse = kontoTypBaraus;
                                    }
                                }
                            }

                            // Erweitere die Liste der Zahlungsadressen
                            lohndatenAuszahlung.ListZahladressen.Add(lohndatenAuszahlungZahladresse);
                        }

                        // Erweitere die Liste um einen Eintrag der Lohndaten
                        listLohndatenAuszahlung.Add(lohndatenAuszahlung);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the base exception is logged. Advances processed before the failure stay in
                // the result; the one in progress is dropped.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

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
        public List<LohndatenAuszahlungVorschussZahladresse>? ListZahladressen { get; set; }
        #endregion Eigenschaften
    }
}
