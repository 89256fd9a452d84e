/*
 * Reads the substitute (Stv) address from the client payroll master record, both as separate
 * fields and as one multi-line text. GetDatenStellvertreterAdresse loads or takes the record and
 * fills every field directly. It gets KompletteAdresse from GetKompletteStvAdresse, passing the
 * loaded record with pAufDBLesen false so the record is read only once. GetKompletteStvAdresse
 * joins the non-empty parts with Environment.NewLine and builds the last line from country, postal
 * code and place. Both methods log exceptions and return empty results instead of throwing.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using System;
using System.Diagnostics;

namespace GalneLor.Report.Lohn.Unternehmen
{
    /// <summary>
    /// Klasse repräsentiert die Stellvertreteradresse aus den Mandanten-Lohnstammdaten
    /// </summary>
    public class StellvertreterAdresse
    {
        /// <summary>
        /// All fields start as empty strings, which is also what callers get when no record is
        /// found.
        /// </summary>
        public StellvertreterAdresse()
        {
            this.KompletteAdresse = string.Empty;
            this.Firmanname = string.Empty;
            this.Zusatzzeile = string.Empty;
            this.Name = string.Empty;
            this.Vorname = string.Empty;
            this.Adresszusatz = string.Empty;
            this.Strasse = string.Empty;
            this.Postfach = string.Empty;
            this.Plz = string.Empty;
            this.Ort = string.Empty;
            this.Land = string.Empty;
        }

        /// <summary>
        /// Geparste komplette Adresse als String
        /// </summary>
        public string KompletteAdresse { get; set; }

        /// <summary>
        /// Firmenname 
        /// </summary>
        public string Firmanname { get; set; }

        /// <summary>
        /// Zusatzzeile des Firmennamens
        /// </summary>
        public string Zusatzzeile { get; set; }

        /// <summary>
        /// Name through Land are plain copies of the Stv fields of the client record; only Postfach
        /// is passed through AOUTools.ConcatPostfach first.
        /// </summary>
        public string Name { get; set; }
        public string Vorname { get; set; }
        public string Adresszusatz { get; set; }
        public string Strasse { get; set; }
        public string Postfach { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }
        public string Land { get; set; }

        /// <summary>
        /// Methode liest die Stellvertreter Adresse aus der Mandanten-Lohnstammdatendatenbank
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankverbindung zur Mandanten-Lohnstammdatendatenbank</param>
        /// <param name="pMandantLohn">Übergebene Mandantenlohndaten</param>
        /// <param name="pAufDBLesen">Gibt an, ob die Daten aus der Datenbank geladen werden sollen (true), oder ob die in 
        /// pMandantLohn übergebenen Daten benutzt werden sollen (false)</param>
        /// <returns>Instanz der Klasse</returns>
        public static StellvertreterAdresse GetDatenStellvertreterAdresse(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantLohn pMandantLohn, bool pAufDBLesen = true)
        {
            // This default instance is returned unchanged when pMandantLohn is null, the record is
            // missing, or an exception occurs.
            StellvertreterAdresse pStellvertreterAdresse = new StellvertreterAdresse();
            AMAMOLOMandantLohn? vMandantLohn = null;

            try
            {
                if (pMandantLohn != null)
                {
                    // With pAufDBLesen true the record is reloaded through SelectOne; with false
                    // the passed object is reused.
                    if (pAufDBLesen == true)
                    { vMandantLohn = AMADBLOMandantLohn.SelectOne(pContextMandantLohn, pMandantLohn); }
                    else { vMandantLohn = pMandantLohn; }

                    if (vMandantLohn != null)
                    {
                        // The object initializer builds the new instance completely before it is
                        // assigned, so if GetKompletteStvAdresse or ConcatPostfach throws, the
                        // variable still holds the empty default.
                        pStellvertreterAdresse = new StellvertreterAdresse()
                        {
                            KompletteAdresse = GetKompletteStvAdresse(pContextMandantLohn, vMandantLohn, false),
                            Firmanname = vMandantLohn.AMAMLStvFirmenname,
                            Zusatzzeile = vMandantLohn.AMAMLStvFirmennameZusatz1,
                            Name = vMandantLohn.AMAMLStvName,
                            Vorname = vMandantLohn.AMAMLStvVorname,
                            Adresszusatz = vMandantLohn.AMAMLStvZusatz,
                            Strasse = vMandantLohn.AMAMLStvStrasse,
                            Postfach = AOUTools.ConcatPostfach(vMandantLohn.AMAMLStvPostfach),
                            Plz = vMandantLohn.AMAMLStvPlz,
                            Ort = vMandantLohn.AMAMLStvOrt,
                            Land = vMandantLohn.AMAMLStvLandCD
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, and the caller receives the empty default
                // instance.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return pStellvertreterAdresse;
        }

        /// <summary>
        /// Methode liefert eine Komplette Stellvertreteradresse als String zurück. Formatierung (Zeilenumbruch) erfolgt mit 
        /// Environment.NewLine
        /// </summary>
        /// <returns>Stellvertreter Adresse in einem String mit Zeilenumbruch</returns>
        public static string GetKompletteStvAdresse(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantLohn pMandantLohn, bool pAufDBLesen = true)
        {
            // Only pStrFirmenname accumulates the address lines; pStrVornameName and pStrPlzOrt
            // each collect one line before being appended to it.
            string pStrAdresse = string.Empty;
            string pStrFirmenname = string.Empty;
            string pStrVornameName = string.Empty;
            string pStrPlzOrt = string.Empty;
            AMAMOLOMandantLohn? vMandantLohn = null;

            try
            {
                // A null pMandantLohn skips everything and the method returns an empty string.
                if (pMandantLohn != null)
                {
                    if (pAufDBLesen == true)
                    { vMandantLohn = AMADBLOMandantLohn.SelectOne(pContextMandantLohn, pMandantLohn); }
                    else { vMandantLohn = pMandantLohn; }

                    if (vMandantLohn != null)
                    {
                        // Each part below is appended with a line break only when text is already
                        // present, so empty parts never produce blank lines and the first present
                        // part opens the text.
                        if (!string.IsNullOrEmpty(vMandantLohn.AMAMLStvFirmenname))
                        { pStrFirmenname = vMandantLohn.AMAMLStvFirmenname; }

                        if (!string.IsNullOrEmpty(vMandantLohn.AMAMLStvFirmennameZusatz1))
                        {
                            if (!string.IsNullOrEmpty(pStrFirmenname))
                            {
                                pStrFirmenname = pStrFirmenname +
                                    Environment.NewLine +
                                    vMandantLohn.AMAMLStvFirmennameZusatz1;
                            }
                            else { pStrFirmenname = vMandantLohn.AMAMLStvFirmennameZusatz1; }
                        }

                        // First and last name form one line separated by a space; if only one of
                        // them is present, that one is used alone.
                        if (!string.IsNullOrEmpty(vMandantLohn.AMAMLStvVorname))
                        { pStrVornameName = vMandantLohn.AMAMLStvVorname; }

                        if (!string.IsNullOrEmpty(vMandantLohn.AMAMLStvName))
                        {
                            if (!string.IsNullOrEmpty(pStrVornameName))
                            {
                                pStrVornameName = pStrVornameName + " " + vMandantLohn.AMAMLStvName;
                            }
                            else { pStrVornameName = vMandantLohn.AMAMLStvName; }
                        }

                        // The name line follows the company name and its addition line, so a full
                        // address runs: company, addition, name, address addition, street, post
                        // office box, place line.
                        if (!string.IsNullOrEmpty(pStrVornameName))
                        {
                            if (!string.IsNullOrEmpty(pStrFirmenname))
                            {
                                pStrFirmenname = pStrFirmenname + Environment.NewLine + pStrVornameName;
                            }
                            else { pStrFirmenname = pStrVornameName; }
                        }

                        if (!string.IsNullOrEmpty(vMandantLohn.AMAMLStvZusatz))
                        {
                            if (!string.IsNullOrEmpty(pStrFirmenname))
                            {
                                pStrFirmenname = pStrFirmenname + Environment.NewLine + vMandantLohn.AMAMLStvZusatz;
                            }
                            else { pStrFirmenname = vMandantLohn.AMAMLStvZusatz; }
                        }

                        if (!string.IsNullOrEmpty(vMandantLohn.AMAMLStvStrasse))
                        {
                            if (!string.IsNullOrEmpty(pStrFirmenname))
                            {
                                pStrFirmenname = pStrFirmenname + Environment.NewLine + vMandantLohn.AMAMLStvStrasse;
                            }
                            else { pStrFirmenname = vMandantLohn.AMAMLStvStrasse; }
                        }

                        // The post office box is added only when it is set, and it goes through
                        // AOUTools.ConcatPostfach before being appended.
                        if (!string.IsNullOrEmpty(vMandantLohn.AMAMLStvPostfach))
                        {
                            if (!string.IsNullOrEmpty(pStrFirmenname))
                            {
                                pStrFirmenname = pStrFirmenname +
                                    Environment.NewLine +
                                    AOUTools.ConcatPostfach(vMandantLohn.AMAMLStvPostfach);
                            }
                            else { pStrFirmenname = AOUTools.ConcatPostfach(vMandantLohn.AMAMLStvPostfach); }
                        }

                        // The last line starts with the country code, then a hyphen and the postal
                        // code, then a space and the place. For country "X", code "1234" and place
                        // "Y" it reads "X-1234 Y"; a missing part drops its separator, so without
                        // a country it is "1234 Y".
                        if (!string.IsNullOrEmpty(vMandantLohn.AMAMLStvLandCD))
                        { pStrPlzOrt = vMandantLohn.AMAMLStvLandCD; }

                        if (!string.IsNullOrEmpty(vMandantLohn.AMAMLStvPlz))
                        {
                            if (!string.IsNullOrEmpty(pStrPlzOrt))
                            {
                                pStrPlzOrt = pStrPlzOrt + "-" + vMandantLohn.AMAMLStvPlz;
                            }
                            else { pStrPlzOrt = vMandantLohn.AMAMLStvPlz; }
                        }

                        if (!string.IsNullOrEmpty(vMandantLohn.AMAMLStvOrt))
                        {
                            if (!string.IsNullOrEmpty(pStrPlzOrt))
                            {
                                pStrPlzOrt = pStrPlzOrt + " " + vMandantLohn.AMAMLStvOrt;
                            }
                            else { pStrPlzOrt = vMandantLohn.AMAMLStvOrt; }
                        }

                        // The place line is appended last, after street and post office box.
                        if (!string.IsNullOrEmpty(pStrPlzOrt))
                        {
                            if (!string.IsNullOrEmpty(pStrFirmenname))
                            {
                                pStrFirmenname = pStrFirmenname + Environment.NewLine + pStrPlzOrt;
                            }
                            else { pStrFirmenname = pStrPlzOrt; }
                        }
                    }

                    // Assigned even when the record was not found, in which case the result is an
                    // empty string.
                    pStrAdresse = pStrFirmenname;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }

            // Returns an empty string for a null pMandantLohn or after a logged exception.
            return pStrAdresse;
        }
    }
}
