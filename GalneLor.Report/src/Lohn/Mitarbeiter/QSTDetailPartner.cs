/*
 * Builds the QST partner data for a report: the Partner type groups name, birth date, insurance
 * number, an address and income details, which start as empty strings, a null date, false or empty
 * nested objects. The address type can fill itself from an AMAMOLOMitarbeiterQST record, either
 * looked up through AMADBLOMitarbeiterQST.SelectOne or taken as passed, copying the single partner
 * address fields and composing a multi-line KompletteAdresse through GetKomplettePartnerAdresse.
 * Exceptions in either method are written to AALGlobalLog and not rethrown, so callers get an
 * empty address or empty text instead of an exception.
 */
using System;

using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;

namespace GalneLor.Report.Lohn.Mitarbeiter
{
    public class QSTDetailPartner
    {
        /// <summary>
        /// Adresse and Einkommen_des_Partners are created here, so both can be read right after
        /// construction without a null check; Geburtsdatum is the only member set to null.
        /// </summary>
        public QSTDetailPartner()
        {
            Name = string.Empty;
            Vorname = string.Empty;
            Adresse = new QSTDetailPartnerAdresse();
            Geburtsdatum = null;
            Sozialversicherungsnummer = string.Empty;
            Einkommen_des_Partners = new QSTDetailPartnerEinkommen();
        }

        public string Name { get; set; }
        public string Vorname { get; set; }
        public QSTDetailPartnerAdresse Adresse { get; set; }
        public DateTime? Geburtsdatum { get; set; }
        public string Sozialversicherungsnummer { get; set; }
        public QSTDetailPartnerEinkommen Einkommen_des_Partners { get; set; }
    }

    public class QSTDetailPartnerAdresse
    {
        public QSTDetailPartnerAdresse()
        {
            KompletteAdresse = string.Empty;
            Zusatz = string.Empty;
            Strasse = string.Empty;
            Postfach = string.Empty;
            Plz = string.Empty;
            Ort = string.Empty;
            Land = string.Empty;
        }

        public string KompletteAdresse { get; set; }
        public string Zusatz { get; set; }
        public string Strasse { get; set; }
        public string Postfach { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }
        public string Land { get; set; }

        /// <summary>
        /// Returns a partner address, never null: if the context or record is null, the lookup
        /// yields nothing, or an exception occurs, the caller gets the empty instance created at
        /// the start. With pAufDBLesen true (the default) the record is looked up through SelectOne
        /// using the passed one; with false the passed object is used as it is.
        /// </summary>
        public static QSTDetailPartnerAdresse GetDatenQSTPartnerAdresse(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterQST pMitarbeiterQST, bool pAufDBLesen = true)
        {
            // Default result with all parts empty; it is replaced only once a record is available.
            QSTDetailPartnerAdresse aDatenQSTDetailsMitarbeiter = new QSTDetailPartnerAdresse();
            AMAMOLOMitarbeiterQST aMitarbeiterQST = null;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterQST != null)
                {
                    if (pAufDBLesen == true)
                    {
                        aMitarbeiterQST = AMADBLOMitarbeiterQST.SelectOne(pContextMandantLohn, pMitarbeiterQST);
                    }
                    else
                    {
                        aMitarbeiterQST = pMitarbeiterQST;
                    }

                    if (aMitarbeiterQST != null)
                    {
                        // The object initializer completes before the assignment, so an exception
                        // thrown while building it leaves the empty default in place rather than a
                        // half-filled address. Land receives the country code field, and Postfach
                        // goes through ConcatPostfach, the same call used for the composed text.
                        aDatenQSTDetailsMitarbeiter = new QSTDetailPartnerAdresse()
                        {
                            KompletteAdresse = GetKomplettePartnerAdresse(aMitarbeiterQST),
                            Zusatz = aMitarbeiterQST.AMAMQSTPartnerZusatz,
                            Strasse = aMitarbeiterQST.AMAMQSTPartnerStrasse,
                            Postfach = AOUTools.ConcatPostfach(aMitarbeiterQST.AMAMQSTPartnerPostfach),
                            Plz = aMitarbeiterQST.AMAMQSTPartnerPlz,
                            Ort = aMitarbeiterQST.AMAMQSTPartnerOrt,
                            Land = aMitarbeiterQST.AMAMQSTPartnerLandCD,
                        };
                    }
                }
            }
            catch (Exception exc)
            {
                // Logs the innermost exception via GetBaseException, then falls through to return
                // whatever aDatenQSTDetailsMitarbeiter holds at that point.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, exc.GetBaseException().ToString());
            }
            return aDatenQSTDetailsMitarbeiter;
        }

        /// <summary>
        /// Composes the address as lines joined with Environment.NewLine in this order: first name
        /// and name, Zusatz, Strasse, Postfach, then Plz and Ort on one line; empty or null parts
        /// are skipped with their line break, and the country is not included. Example: Vorname
        /// "X", Name "Y", Strasse "Weg 1", no Zusatz or Postfach, Plz "8000", Ort "Z" gives the
        /// three lines "X Y", "Weg 1" and "8000 Z". A null record returns an empty string.
        /// </summary>
        private static string GetKomplettePartnerAdresse(AMAMOLOMitarbeiterQST pMitarbeiterQST)
        {
            string aKomplettePartnerAdresse = string.Empty;
            string aKomplettePartnerAdresseTxt = string.Empty;
            string aVornameNameTxt = string.Empty;
            string aPlzOrtTxt = string.Empty;

            try
            {
                if (pMitarbeiterQST != null)
                {
                    // If only one of Vorname or Name is set, that part stands alone, with no
                    // leading or trailing space.
                    if (!string.IsNullOrEmpty(pMitarbeiterQST.AMAMQSTPartnerVorname))
                    {
                        aVornameNameTxt = pMitarbeiterQST.AMAMQSTPartnerVorname;
                    }
                    if (!string.IsNullOrEmpty(pMitarbeiterQST.AMAMQSTPartnerName))
                    {
                        if (!string.IsNullOrEmpty(aVornameNameTxt))
                        {
                            aVornameNameTxt = aVornameNameTxt + " " + pMitarbeiterQST.AMAMQSTPartnerName;
                        }
                        else
                        {
                            aVornameNameTxt = pMitarbeiterQST.AMAMQSTPartnerName;
                        }
                    }
                    // The name line is the first part appended, so it always opens the text when
                    // present.
                    if (!string.IsNullOrEmpty(aVornameNameTxt))
                    {
                        if (!string.IsNullOrEmpty(aKomplettePartnerAdresseTxt))
                        {
                            aKomplettePartnerAdresseTxt = aKomplettePartnerAdresseTxt + Environment.NewLine + aVornameNameTxt;
                        }
                        else
                        {
                            aKomplettePartnerAdresseTxt = aVornameNameTxt;
                        }
                    }
                    if (!string.IsNullOrEmpty(pMitarbeiterQST.AMAMQSTPartnerZusatz))
                    {
                        if (!string.IsNullOrEmpty(aKomplettePartnerAdresseTxt))
                        {
                            aKomplettePartnerAdresseTxt = aKomplettePartnerAdresseTxt + Environment.NewLine + pMitarbeiterQST.AMAMQSTPartnerZusatz;
                        }
                        else
                        {
                            aKomplettePartnerAdresseTxt = pMitarbeiterQST.AMAMQSTPartnerZusatz;
                        }
                    }
                    if (!string.IsNullOrEmpty(pMitarbeiterQST.AMAMQSTPartnerStrasse))
                    {
                        if (!string.IsNullOrEmpty(aKomplettePartnerAdresseTxt))
                        {
                            aKomplettePartnerAdresseTxt = aKomplettePartnerAdresseTxt + Environment.NewLine + pMitarbeiterQST.AMAMQSTPartnerStrasse;
                        }
                        else
                        {
                            aKomplettePartnerAdresseTxt = pMitarbeiterQST.AMAMQSTPartnerStrasse;
                        }
                    }
                    // The emptiness test is on the raw Postfach value, but the text appended is
                    // the ConcatPostfach result.
                    if (!string.IsNullOrEmpty(pMitarbeiterQST.AMAMQSTPartnerPostfach))
                    {
                        if (!string.IsNullOrEmpty(aKomplettePartnerAdresseTxt))
                        {
                            aKomplettePartnerAdresseTxt = aKomplettePartnerAdresseTxt + Environment.NewLine + AOUTools.ConcatPostfach(pMitarbeiterQST.AMAMQSTPartnerPostfach);
                        }
                        else
                        {
                            aKomplettePartnerAdresseTxt = AOUTools.ConcatPostfach(pMitarbeiterQST.AMAMQSTPartnerPostfach);
                        }
                    }

                    // Plz and Ort are collected separately in aPlzOrtTxt and appended as one final
                    // line, joined by a space; if either is missing, the other stands alone on
                    // that line.
                    if (!string.IsNullOrEmpty(pMitarbeiterQST.AMAMQSTPartnerPlz))
                    {
                        if (!string.IsNullOrEmpty(aPlzOrtTxt))
                        {
                            aPlzOrtTxt = aPlzOrtTxt + "-" + pMitarbeiterQST.AMAMQSTPartnerPlz;
                        }
                        else
                        {
                            aPlzOrtTxt = pMitarbeiterQST.AMAMQSTPartnerPlz;
                        }
                    }
                    if (!string.IsNullOrEmpty(pMitarbeiterQST.AMAMQSTPartnerOrt))
                    {
                        if (!string.IsNullOrEmpty(aPlzOrtTxt))
                        {
                            aPlzOrtTxt = aPlzOrtTxt + " " + pMitarbeiterQST.AMAMQSTPartnerOrt;
                        }
                        else
                        {
                            aPlzOrtTxt = pMitarbeiterQST.AMAMQSTPartnerOrt;
                        }
                    }
                    if (!string.IsNullOrEmpty(aPlzOrtTxt))
                    {
                        if (!string.IsNullOrEmpty(aKomplettePartnerAdresseTxt))
                        {
                            aKomplettePartnerAdresseTxt = aKomplettePartnerAdresseTxt + Environment.NewLine + aPlzOrtTxt;
                        }
                        else
                        {
                            aKomplettePartnerAdresseTxt = aPlzOrtTxt;
                        }
                    }
                    // Copied to the result only after all parts are added, so an exception midway
                    // returns string.Empty rather than a partial address.
                    aKomplettePartnerAdresse = aKomplettePartnerAdresseTxt;
                }
            }
            catch (Exception exc)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, exc.GetBaseException().ToString());
            }

            return aKomplettePartnerAdresse;
        }
    }

    /// <summary>
    /// Income details of the partner as plain values; the flag starts false, texts empty, and
    /// Beginn_der_Taetigkeit and Ende_der_Taetigkeit null until set.
    /// </summary>
    public class QSTDetailPartnerEinkommen
    {
        public QSTDetailPartnerEinkommen()
        {
            Bezieht_der_Partner_ein_Einkommen = false;
            Typ = string.Empty;
            Beschaeftigungsart = string.Empty;
            Arbeitsort_Kantonskuerzel = string.Empty;
            Arbeitsort_Kanton = string.Empty;
            Arbeitsort_Landkuerzel = string.Empty;
            Arbeitsort_Land = string.Empty;
            Beginn_der_Taetigkeit = null;
            Ende_der_Taetigkeit = null;
        }

        public bool Bezieht_der_Partner_ein_Einkommen { get; set; }
        public string Typ { get; set; }
        public string Beschaeftigungsart { get; set; }
        public string Arbeitsort_Kantonskuerzel { get; set; }
        public string Arbeitsort_Kanton { get; set; }
        public string Arbeitsort_Landkuerzel { get; set; }
        public string Arbeitsort_Land { get; set; }
        public DateTime? Beginn_der_Taetigkeit { get; set; }
        public DateTime? Ende_der_Taetigkeit { get; set; }
    }
}
