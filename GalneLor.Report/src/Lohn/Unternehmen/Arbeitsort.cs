/*
 * Builds report data for the mandant's Arbeitsstaette records. GetDatenUnternehmensArbeitsort
 * loads either one record by ID or all of them and copies their fields into Arbeitsort objects.
 * Each nested ArbeitsortAdresse is filled by GetDatenArbeitsortAdresse, which calls
 * GetKompletteAdresse to join the parts into one multi-line string. Where a Gemeinde number is
 * set, the loader looks it up through ASYDBUmwandlungPlzGemeinde and writes its name, number and
 * Kanton onto that address. Every method catches its own exceptions, logs the base exception
 * through AALGlobalLog and returns what it had built so far, so callers get partly filled or
 * default objects instead of an exception.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace GalneLor.Report.Lohn.Unternehmen
{
    /// <summary>
    /// One work location of the report. The constructor sets every string to empty and the numbers
    /// to 0, so a member is null only where the source record itself held null.
    /// </summary>
    public class Arbeitsort
    {
        public Arbeitsort()
        {
            Arbeitsortadresse = new ArbeitsortAdresse();
            StandortID = string.Empty;
            BURNummer = string.Empty;
            AnzahlFerientage = 0;
            StundenProWoche = new decimal();
            LektionenProWoche = new decimal();
        }

        // Attribute
        public ArbeitsortAdresse Arbeitsortadresse { get; set; }
        public string StandortID { get; set; }
        public string BURNummer { get; set; }
        /// <summary>
        /// Nullable so that a missing value in the source record passes through unchanged, although
        /// the constructor starts it at 0.
        /// </summary>
        public int? AnzahlFerientage { get; set; }
        public decimal? StundenProWoche { get; set; }
        /// <summary>
        /// Decimal for both sources: the Arbeitsstaette value goes through Convert.ToDecimal, and
        /// the detail row value is assigned directly.
        /// </summary>
        public decimal? LektionenProWoche { get; set; }



        // Datenobjekt abfüllen
        public static List<Arbeitsort> GetDatenUnternehmensArbeitsort(AOMandantLohnContextCore pContextMandantLohn, int pArbeitsstaetteID = 0)
        {
            // Builds one Arbeitsort per loaded record, in the order the database layer returns
            // them. With pArbeitsstaetteID above 0 the list holds at most that one record; 0 or a
            // negative value loads all records.
            List<Arbeitsort> returnValue = new List<Arbeitsort>();
            List<AMAMOLOMandantArbeitsstaette> listArbeitsstaetten = new List<AMAMOLOMandantArbeitsstaette>();

            // An exception anywhere in the loop is logged and ends the loop, so the returned list
            // then holds only the work locations finished before the failing one.
            try
            {
                if (pArbeitsstaetteID > 0)
                {
                    // An ID that matches no record leaves the list empty, so the method returns an
                    // empty list, not null.
                    AMAMOLOMandantArbeitsstaette arbeitsstaetteFiltered = AMADBLOMandantArbeitsstaette.SelectOne(pContextMandantLohn, new AMAMOLOMandantArbeitsstaette() { AMAASArbeitsstaetteID = pArbeitsstaetteID });
                    if (arbeitsstaetteFiltered != null)
                    {
                        listArbeitsstaetten.Add(arbeitsstaetteFiltered);
                    }
                }
                else
                {
                    listArbeitsstaetten = new List<AMAMOLOMandantArbeitsstaette>(AMADBLOMandantArbeitsstaette.SelectAll(pContextMandantLohn));
                }

                // Arbeitsort in das Objekt Arbeitsort abfüllen
                foreach (AMAMOLOMandantArbeitsstaette arbeitsstaette in listArbeitsstaetten)
                {
                    // The address is built with pAufDBLesen false, so GetDatenArbeitsortAdresse
                    // uses this already loaded record instead of reading it again.
                    Arbeitsort datenArbeitsort = new Arbeitsort();

                    // Datenobjekte hinzufügen
                    datenArbeitsort.Arbeitsortadresse = ArbeitsortAdresse.GetDatenArbeitsortAdresse(pContextMandantLohn, arbeitsstaette, false);
                    datenArbeitsort.StandortID = arbeitsstaette.AMAASInterneNr;
                    datenArbeitsort.BURNummer = arbeitsstaette.AMAASBURNummer;
                    datenArbeitsort.AnzahlFerientage = arbeitsstaette.AMAASFerientagProJahr;
                    datenArbeitsort.StundenProWoche = arbeitsstaette.AMAASArbeitsZeitProWoche;
                    // Null stays null; any other lesson count goes through Convert.ToDecimal, e.g.
                    // an integer 28 becomes 28m.
                    datenArbeitsort.LektionenProWoche = arbeitsstaette.AMAASLektionenProWoche == null ? null : Convert.ToDecimal(arbeitsstaette.AMAASLektionenProWoche);
                    // Only the first detail row (index 0) is used. Its hours and lessons replace
                    // the values just taken from the Arbeitsstaette record, even where the detail
                    // values are null. Example: the record says 42 hours and detail[0] says 40.5,
                    // so StundenProWoche ends as 40.5.
                    if (arbeitsstaette.AMAMOListMandantArbeitsstaetteDetail != null && arbeitsstaette.AMAMOListMandantArbeitsstaetteDetail.Count > 0)
                    {
                        datenArbeitsort.StundenProWoche = arbeitsstaette.AMAMOListMandantArbeitsstaetteDetail[0].AMAADArbeitsZeitProWoche;
                        datenArbeitsort.LektionenProWoche = arbeitsstaette.AMAMOListMandantArbeitsstaetteDetail[0].AMAADLektionenProWoche;
                    }

                    // The Gemeinde fields are set only when the number is present and above 0;
                    // otherwise they keep the empty strings from the ArbeitsortAdresse
                    // constructor.
                    if (arbeitsstaette.AMAASGemeindeNr != null)
                    {
                        if (arbeitsstaette.AMAASGemeindeNr > 0)
                        {
                            ASYMOStrukGemeinde strukGemeinde = new ASYMOStrukGemeinde();
                            strukGemeinde.GemeindeNr = (int)arbeitsstaette.AMAASGemeindeNr;
                            // The search struct carries only the Gemeinde number. If nothing is
                            // found, GemeindeName, GemeindeNr and Kanton stay empty.
                            ASYMOStrukGemeinde gemeinde = ASYDBUmwandlungPlzGemeinde.SelectOneFromListOrDB(null, strukGemeinde);
                            if (gemeinde != null)
                            {
                                datenArbeitsort.Arbeitsortadresse.GemeindeName = gemeinde.GemeindeName;
                                // Stored as text to match the string-typed address fields, e.g.
                                // number 351 becomes "351".
                                datenArbeitsort.Arbeitsortadresse.GemeindeNr = gemeinde.GemeindeNr.ToString();
                                datenArbeitsort.Arbeitsortadresse.Kanton = gemeinde.KantonCD;
                            }
                        }
                    }

                    returnValue.Add(datenArbeitsort);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return returnValue;
        }
    }

    /// <summary>
    /// Address part of a work location, with every field starting as an empty string. GemeindeNr,
    /// GemeindeName and Kanton are not filled by GetDatenArbeitsortAdresse; the Gemeinde lookup in
    /// GetDatenUnternehmensArbeitsort sets them.
    /// </summary>
    public class ArbeitsortAdresse
    {
        public ArbeitsortAdresse()
        {
            KompletteAdresse = string.Empty;
            Adresszusatz = string.Empty;
            Strasse = string.Empty;
            Postfach = string.Empty;
            Plz = string.Empty;
            Ort = string.Empty;
            Land = string.Empty;
            GemeindeNr = string.Empty;
            GemeindeName = string.Empty;
            Kanton = string.Empty;
        }

        // Attribute
        public string KompletteAdresse { get; set; }
        public string Adresszusatz { get; set; }
        public string Strasse { get; set; }
        public string Postfach { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }
        public string Land { get; set; }
        public string GemeindeNr { get; set; }
        public string GemeindeName { get; set; }
        public string Kanton { get; set; }

        // Adresse ermitteln
        public static ArbeitsortAdresse GetDatenArbeitsortAdresse(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantArbeitsstaette pArbeitsstaette, bool pAufDBLesen = true)
        {
            // Returns an all-empty ArbeitsortAdresse, not null, in three cases: pArbeitsstaette is
            // null, the database read finds nothing, or an exception is caught. With pAufDBLesen
            // true (the default), the passed object serves only as the key for SelectOne.
            ArbeitsortAdresse returnValue = new ArbeitsortAdresse();

            AMAMOLOMandantArbeitsstaette arbeitsstaette = null;

            try
            {
                if (pArbeitsstaette != null)
                {
                    // Einzelnes Objekt aus der DB laden
                    if (pAufDBLesen)
                    {
                        arbeitsstaette = AMADBLOMandantArbeitsstaette.SelectOne(pContextMandantLohn, pArbeitsstaette);
                    }
                    // oder das übergebene Objekt verwenden
                    else
                    {
                        arbeitsstaette = pArbeitsstaette;
                    }

                    if (arbeitsstaette != null)
                    {
                        // Filled in a separate object and assigned to returnValue only at the end,
                        // so an exception part way through leaves the caller with the all-empty
                        // default rather than a half-filled address.
                        ArbeitsortAdresse adresse = new ArbeitsortAdresse();

                        // Komplette Adresse aneinandersetzen
                        adresse.KompletteAdresse = GetKompletteAdresse(arbeitsstaette);
                        adresse.Adresszusatz = arbeitsstaette.AMAASZusatz;
                        adresse.Strasse = arbeitsstaette.AMAASStrasse;
                        // ConcatPostfach is called here even for an empty Postfach, whereas
                        // GetKompletteAdresse calls it only when the Postfach is non-empty.
                        adresse.Postfach = Utilities.AOUTools.ConcatPostfach(arbeitsstaette.AMAASPostfach);

                        // Daten für Plz und Ort speziell holen falls diese im Strukturdatenservice verfügbar sind, ansonsten direkt aus dem Objekt entnehmen
                        if (arbeitsstaette.ASYMOPlz != null)
                        {
                            // ASYMOPlz takes precedence over the record's own Plz and Ort. The
                            // number is turned into text without the > 0 check that
                            // GetKompletteAdresse applies, so a 0 there gives Plz "0".
                            adresse.Plz = arbeitsstaette.ASYMOPlz.ASYPZPlz.ToString();
                            adresse.Ort = arbeitsstaette.ASYMOPlz.ASYPZOrt27;
                        }
                        else
                        {
                            // Without ASYMOPlz, Plz and Ort keep their empty strings when the
                            // record's own values are null or empty.
                            if (!string.IsNullOrEmpty(arbeitsstaette.AMAASPlz))
                            {
                                adresse.Plz = arbeitsstaette.AMAASPlz.ToString();
                            }
                            if (!string.IsNullOrEmpty(arbeitsstaette.AMAASOrt))
                            {
                                adresse.Ort = arbeitsstaette.AMAASOrt;
                            }
                        }

                        adresse.Land = arbeitsstaette.AMAASLandCD;

                        returnValue = adresse;
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return returnValue;
        }

        // Komplette Adresse wird hier zusammengesucht
        private static string GetKompletteAdresse(AMAMOLOMandantArbeitsstaette pArbeitsstaette)
        {
            // Joins the non-empty parts with Environment.NewLine in this order: Zusatz, Strasse,
            // Postfach, then one postal line of country code, Plz and Ort. Empty parts are
            // skipped, so no blank lines appear. Returns an empty string for a null record or
            // after a caught exception.
            string returnValue = string.Empty;
            string adresse = string.Empty;
            string plzOrt = string.Empty;

            try
            {
                if (pArbeitsstaette != null)
                {
                    // Adresszusatz
                    if (!string.IsNullOrEmpty(pArbeitsstaette.AMAASZusatz))
                    {
                        adresse = pArbeitsstaette.AMAASZusatz;
                    }

                    // Strasse
                    if (!string.IsNullOrEmpty(pArbeitsstaette.AMAASStrasse))
                    {
                        if (!string.IsNullOrEmpty(adresse))
                        {
                            adresse += Environment.NewLine + pArbeitsstaette.AMAASStrasse;
                        }
                        else
                        {
                            adresse = pArbeitsstaette.AMAASStrasse;
                        }
                    }

                    // Postfach
                    if (!string.IsNullOrEmpty(pArbeitsstaette.AMAASPostfach))
                    {
                        string strPostfach = Utilities.AOUTools.ConcatPostfach(pArbeitsstaette.AMAASPostfach);
                        if (!string.IsNullOrEmpty(adresse))
                        {
                            adresse += Environment.NewLine + strPostfach;
                        }
                        else
                        {
                            adresse = strPostfach;
                        }
                    }

                    // Plz
                    if (!string.IsNullOrEmpty(pArbeitsstaette.AMAASLandCD))
                    {
                        // The country code starts the postal line even when no Plz follows, and is
                        // then joined to Ort with only a space. Example: "CH", empty Plz and Ort
                        // "Bern" give "CH Bern". The VersicherungsAdresse version drops the
                        // country in that case.
                        plzOrt = pArbeitsstaette.AMAASLandCD;
                    }

                    // Plz und Ort prüfen ob diese im Strukturdatenservice vorhanden sind, ansonsten aus dem Objekt beziehen
                    if (pArbeitsstaette.ASYMOPlz != null)
                    {
                        // Same precedence as in GetDatenArbeitsortAdresse: the ASYMOPlz values
                        // replace the record's Plz and Ort. A Plz of 0 or less is left out of the
                        // line.
                        if (pArbeitsstaette.ASYMOPlz.ASYPZPlz > 0)
                        {
                            if (!string.IsNullOrEmpty(plzOrt))
                            {
                                // A hyphen goes between country code and Plz. Example: "CH", Plz
                                // 3000 and Ort "Bern" give "CH-3000 Bern"; without a country code
                                // it is "3000 Bern".
                                plzOrt += "-" + pArbeitsstaette.ASYMOPlz.ASYPZPlz.ToString();
                            }
                            else
                            {
                                plzOrt = pArbeitsstaette.ASYMOPlz.ASYPZPlz.ToString();
                            }
                        }
                        if (!string.IsNullOrEmpty(pArbeitsstaette.ASYMOPlz.ASYPZOrt27))
                        {
                            if (!string.IsNullOrEmpty(plzOrt))
                            {
                                plzOrt += " " + pArbeitsstaette.ASYMOPlz.ASYPZOrt27;
                            }
                            else
                            {
                                plzOrt = pArbeitsstaette.ASYMOPlz.ASYPZOrt27;
                            }
                        }
                    }
                    else
                    {
                        // Fallback to the record's own text values, joined the same way: hyphen
                        // after the country code, space before Ort.
                        if (!string.IsNullOrEmpty(pArbeitsstaette.AMAASPlz))
                        {
                            if (!string.IsNullOrEmpty(plzOrt))
                            {
                                plzOrt += "-" + pArbeitsstaette.AMAASPlz.ToString();
                            }
                            else
                            {
                                plzOrt = pArbeitsstaette.AMAASPlz.ToString();
                            }
                        }
                        if (!string.IsNullOrEmpty(pArbeitsstaette.AMAASOrt))
                        {
                            if (!string.IsNullOrEmpty(plzOrt))
                            {
                                plzOrt += " " + pArbeitsstaette.AMAASOrt;
                            }
                            else
                            {
                                plzOrt = pArbeitsstaette.AMAASOrt;
                            }
                        }
                    }

                    // PlzOrt zur Adresse zufügen
                    if (!string.IsNullOrEmpty(plzOrt))
                    {
                        // The postal line is always the last line. Example: Strasse "Hauptstrasse
                        // 1" followed by "CH-3000 Bern" gives two lines.
                        if (!string.IsNullOrEmpty(adresse))
                        {
                            adresse += Environment.NewLine + plzOrt;
                        }
                        else
                        {
                            adresse = plzOrt;
                        }
                    }
                    returnValue = adresse;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return returnValue;
        }
    }
}
