/*
 * Builds a flat, report-ready address for one employee. GetDatenMitarbeiterAdresse either reloads
 * the employee or uses the passed object as is, then copies the salutation, name and address
 * fields into a new MitarbeiterAdresse. It also calls GetKompletteAdresse, which assembles a
 * multi-line address block. That block reads the global mandant setting AALGlobal.GLMandantLohn to
 * choose between first-name-first and surname-first order. Both methods log any exception and
 * return their default result (an all-empty instance or an empty string) instead of throwing.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using System.Diagnostics;
using System.Globalization;

namespace GalneLor.Report.Lohn.Mitarbeiter
{
    /// <summary>
    /// Every string property starts as string.Empty, so a default instance returned on failure
    /// binds to reports without nulls.
    /// </summary>
    public class MitarbeiterAdresse
    {
        public MitarbeiterAdresse()
        {
            KompletteAdresse = string.Empty;
            Anrede = string.Empty;
            Name = string.Empty;
            Vorname = string.Empty;
            Zusatz = string.Empty;
            Strasse = string.Empty;
            Postfach = string.Empty;
            Plz = string.Empty;
            Ort = string.Empty;
            Land = string.Empty;
        }
        public string KompletteAdresse { get; set; }
        public string Anrede { get; set; }
        public string Name { get; set; }
        public string Vorname { get; set; }
        public string Zusatz { get; set; }
        public string Strasse { get; set; }
        public string Postfach { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }
        public string Land { get; set; }

        /// <summary>
        /// Returns the all-empty default when pMitarbeiter is null, when the lookup finds nothing,
        /// or when any step throws. With pAufDBLesen false, the caller's object is read directly
        /// and no database call is made.
        /// </summary>
        public static MitarbeiterAdresse GetDatenMitarbeiterAdresse(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter, bool pAufDBLesen = true)
        {
            MitarbeiterAdresse oDaten = new MitarbeiterAdresse();
            AMAMOLOMitarbeiter? oMitarbeiter = null;

            try
            {
                if (pMitarbeiter != null)
                {
                    if (pAufDBLesen == true)
                    {
                        // The employee is looked up through SelectOneEinfach using the passed
                        // object, and the loaded record replaces the argument for all further
                        // reads.
                        oMitarbeiter = AMADBLOMitarbeiter.SelectOneEinfach(pContextMandantLohn, pMitarbeiter);
                    }
                    else
                    {
                        oMitarbeiter = pMitarbeiter;
                    }

                    if (oMitarbeiter != null)
                    {
                        // Fields are filled on a separate instance and assigned to oDaten only at
                        // the end. An exception part-way through therefore returns the empty
                        // default rather than a half-filled address.
                        MitarbeiterAdresse oDatenTmp = new MitarbeiterAdresse();
                        oDatenTmp.KompletteAdresse = GetKompletteAdresse(oMitarbeiter);
                        // A salutation code of 0 or less leaves Anrede empty; only positive codes
                        // go through the converter.
                        if (oMitarbeiter.AMAMIAnrede > 0)
                        {
                            // The converter returns an object; System.Convert.ToString turns a
                            // null result into an empty string.
                            oDatenTmp.Anrede = System.Convert.ToString(new AOLOAnredeCodeToStringConverter().Convert(oMitarbeiter.AMAMIAnrede, typeof(string), null, CultureInfo.CurrentCulture));
                        }
                        oDatenTmp.Name = oMitarbeiter.AMAMIName;
                        oDatenTmp.Vorname = oMitarbeiter.AMAMIVorname;
                        oDatenTmp.Zusatz = oMitarbeiter.AMAMIZusatz;
                        oDatenTmp.Strasse = oMitarbeiter.AMAMIStrasse;
                        // The same ConcatPostfach call is used inside GetKompletteAdresse, so this
                        // field and the combined block show the same post-box text.
                        oDatenTmp.Postfach = AOUTools.ConcatPostfach(oMitarbeiter.AMAMIPostfach);
                        oDatenTmp.Plz = oMitarbeiter.AMAMIPlz;
                        oDatenTmp.Ort = oMitarbeiter.AMAMIOrt;
                        // Land receives the country code field unchanged, not a country name.
                        oDatenTmp.Land = oMitarbeiter.AMAMILandCD;

                        oDaten = oDatenTmp;
                    }
                }
            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            return oDaten;

        }

        
        /// <summary>
        /// Joins the non-empty parts with Environment.NewLine in this order: name, Zusatz, Strasse,
        /// Postfach, and a combined PLZ/Ort line. Empty or null parts are skipped, so the block has
        /// no blank lines. Returns an empty string for a null employee or on an exception.
        /// </summary>
        private static string GetKompletteAdresse(AMAMOLOMitarbeiter pMitarbeiter)
        {
            string strRueckgabe = string.Empty;
            string strGesamt = string.Empty;
            string strNachname = string.Empty;
            string strPlzOrt = string.Empty;

            try
            {
                if (pMitarbeiter != null)
                {

                    // Default name order is first name, then surname, separated by a space; if
                    // either is missing, the other stands alone.
                    if (string.IsNullOrEmpty(pMitarbeiter.AMAMIVorname) == false)
                    {
                        strNachname = pMitarbeiter.AMAMIVorname;
                    }

                    if (string.IsNullOrEmpty(pMitarbeiter.AMAMIName) == false)
                    {
                        if (string.IsNullOrEmpty(strNachname) == false)
                        {
                            strNachname = strNachname + " " + pMitarbeiter.AMAMIName;
                        }
                        else
                        {
                            strNachname = pMitarbeiter.AMAMIName;
                        }
                    }

                    // When the mandant setting AMAMLDarstellungNameVorname is exactly 2, the name
                    // is rebuilt with the surname first. For example, Vorname "Anna" and Name
                    // "Muster" give "Anna Muster" by default and "Muster Anna" with setting 2. A
                    // missing mandant, a null setting or any other value keeps the default order.
                    if (AALGlobal.GLMandantLohn != null)
                    {
                        if (AALGlobal.GLMandantLohn.AMAMLDarstellungNameVorname.HasValue)
                        {
                            if (AALGlobal.GLMandantLohn.AMAMLDarstellungNameVorname.Value == 2)
                            {
                                strNachname = string.Empty;

                                if (string.IsNullOrEmpty(pMitarbeiter.AMAMIName) == false)
                                {
                                    strNachname = pMitarbeiter.AMAMIName;
                                }

                                if (string.IsNullOrEmpty(pMitarbeiter.AMAMIVorname) == false)
                                {
                                    if (string.IsNullOrEmpty(strNachname) == false)
                                    {
                                        strNachname = strNachname + " " + pMitarbeiter.AMAMIVorname;
                                    }
                                    else
                                    {
                                        strNachname = pMitarbeiter.AMAMIVorname;
                                    }
                                }
                            }
                        }
                    }

                    // strGesamt is still empty at this point, so the name, if present, always
                    // becomes the first line.
                    if (string.IsNullOrEmpty(strNachname) == false)
                    {
                        if (string.IsNullOrEmpty(strGesamt) == false)
                        {
                            strGesamt = strGesamt + System.Environment.NewLine + strNachname;
                        }
                        else
                        {
                            strGesamt = strNachname;
                        }
                    }

                    // Each following part uses the same pattern: append after a newline if
                    // something already exists, otherwise start the block.
                    if (string.IsNullOrEmpty(pMitarbeiter.AMAMIZusatz) == false)
                    {
                        if (string.IsNullOrEmpty(strGesamt) == false)
                        {
                            strGesamt = strGesamt + System.Environment.NewLine + pMitarbeiter.AMAMIZusatz;
                        }
                        else
                        {
                            strGesamt = pMitarbeiter.AMAMIZusatz;
                        }
                    }


                    if (string.IsNullOrEmpty(pMitarbeiter.AMAMIStrasse) == false)
                    {
                        if (string.IsNullOrEmpty(strGesamt) == false)
                        {
                            strGesamt = strGesamt + System.Environment.NewLine + pMitarbeiter.AMAMIStrasse;
                        }
                        else
                        {
                            strGesamt = pMitarbeiter.AMAMIStrasse;
                        }
                    }


                    if (string.IsNullOrEmpty(pMitarbeiter.AMAMIPostfach) == false)
                    {
                        if (string.IsNullOrEmpty(strGesamt) == false)
                        {
                            strGesamt = strGesamt + System.Environment.NewLine + AOUTools.ConcatPostfach(pMitarbeiter.AMAMIPostfach);
                        }
                        else
                        {
                            strGesamt = AOUTools.ConcatPostfach(pMitarbeiter.AMAMIPostfach);
                        }
                    }


                    // strPlzOrt is still empty here, so a postcode starts the line.
                    if (string.IsNullOrEmpty(pMitarbeiter.AMAMIPlz) == false)
                    {
                        if (string.IsNullOrEmpty(strPlzOrt) == false)
                        {
                            strPlzOrt = strPlzOrt + "-" + pMitarbeiter.AMAMIPlz;
                        }
                        else
                        {
                            strPlzOrt = pMitarbeiter.AMAMIPlz;
                        }
                    }
                    // The place is joined to the postcode with a space. Plz "8000" and Ort
                    // "Zürich" give "8000 Zürich"; with no postcode the line is just "Zürich".
                    if (string.IsNullOrEmpty(pMitarbeiter.AMAMIOrt) == false)
                    {
                        if (string.IsNullOrEmpty(strPlzOrt) == false)
                        {
                            strPlzOrt = strPlzOrt + " " + pMitarbeiter.AMAMIOrt;
                        }
                        else
                        {
                            strPlzOrt = pMitarbeiter.AMAMIOrt;
                        }
                    }

                    // The postcode/place pair always forms one line at the end of the block, after
                    // any post box.
                    if (string.IsNullOrEmpty(strPlzOrt) == false)
                    {
                        if (string.IsNullOrEmpty(strGesamt) == false)
                        {
                            strGesamt = strGesamt + System.Environment.NewLine + strPlzOrt;
                        }
                        else
                        {
                            strGesamt = strPlzOrt;
                        }
                    }

                    // The result is assigned only after the whole block is built, so an exception
                    // returns an empty string rather than a partial address.
                    strRueckgabe = strGesamt;

                }

            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            return strRueckgabe;
        }
    }
}
