/*
 * Static input checks: password length, dates, e-mail addresses, file and folder names, the check
 * digits of several identifier formats, and IBANs. Each public method catches its own exceptions
 * and logs them through AALGlobalLog, so callers get a fallback value instead of an exception;
 * that fallback differs per method (true for file and folder names, false for the check-digit
 * tests, null for the password message). The identifier checks expect formatted strings of a fixed
 * length and read their digits from fixed positions, so separators at the skipped positions are
 * never examined.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using GalneLor.Resources.Resources;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Data;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Prüfroutinen für Eingaben.
    /// </summary>
    public static class AOUValidate
    {

        #region Validation Rule

        /// <summary>
        /// Überprüft das Passwort auf den erlaubten Zeichenlängen
        /// </summary>
        /// <param name="pKennwort"></param>
        /// <returns></returns>
        public static string ValidateKennwort(string pKennwort)
        {
            // Null means accepted; otherwise the caller gets the resource text to show.
            string rMessage = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(pKennwort))
                {
                    // The allowed length is 6 to 12 characters inclusive; both bounds cannot fail
                    // together, so at most one message is set.
                    if (pKennwort.Length < 6)
                    {
                        rMessage = AOResource.VAL_Passwort_ZuKurz;
                    }
                    if (pKennwort.Length > 12)
                    {
                        rMessage = AOResource.VAL_Passwort_ZuLang;
                    }
                }
                else
                {
                    // Null, empty or whitespace-only input gets the must-enter message.
                    rMessage = AOResource.VAL_Login_Passwort_Muss;
                }
            }
            catch (Exception pException)
            {
                GalneLor.Global.AALGlobalLog.Write(TraceLevel.Error, pException.GetBaseException().ToString());
            }

            return rMessage;
        }

        /// <summary>
        /// Datum auf gültigkeit überprüfen
        /// </summary>
        /// <param name="pDateString"></param>
        /// <returns></returns>
        public static bool IsDate(this string pDateString)
        {
            bool rBool = false;
            try
            {
                DateTime dateValue;
                // Parses with the current culture, so whether a day-month-year text counts as a
                // date depends on the regional settings.
                rBool = DateTime.TryParse(pDateString, out dateValue);
            }
            catch (Exception pException)
            {
                GalneLor.Global.AALGlobalLog.Write(TraceLevel.Error, pException.GetBaseException().ToString());
            }
            return rBool;
        }

        /// <summary>
        /// Flag is true and Message null unless the date lies before year 1900; then Flag becomes
        /// false and Message gets the resource text. Count is always set to 0.
        /// </summary>
        public static Global.AALStrukTest IsDateGreaterThan(DateTime pDatum)
        {
            Global.AALStrukTest rReturn = new Global.AALStrukTest();
            try
            {
                rReturn.Message = null;
                rReturn.Flag = true;
                rReturn.Count = 0;


                // pDatum is already a DateTime, so the IsDate round trip through current-culture
                // text only filters out values that do not parse back; the year comparison
                // decides.
                if ((IsDate(pDatum.ToString()) && pDatum < new DateTime(1900, 1, 1)))
                {
                    rReturn.Flag = false;
                    rReturn.Message = AOResource.VAL_DatumGoesserAls;
                }


            }
            catch (Exception pException)
            {
                GalneLor.Global.AALGlobalLog.Write(TraceLevel.Error, pException.GetBaseException().ToString());
            }
            return rReturn;
        }

        /// <summary>
        /// Überprüfen ob e-Mail-Adresse in Richtige Format ist.
        /// </summary>
        /// <param name="pEMail">die e-Mail-Adresse</param>
        /// <returns>True-> Wenn Format richtig ist.</returns>
        public static bool IsEmailFormat(string pEMail)
        {
            bool rBool = true;
            try
            {
                // ValidateEmail catches its own failures and reports them as false, so the true
                // default here is only kept if it throws anyway.
                rBool = ValidateEmail(pEMail);
            }
            catch (Exception pException)
            {
                GalneLor.Global.AALGlobalLog.Write(TraceLevel.Error, pException.GetBaseException().ToString());
            }
            return rBool;
        }

        /// <summary>
        /// Validiert eine E-Mail-Adresse und gibt true zurück, wenn die E-Mail-Adresse gültig ist, ansonsten false.
        /// </summary>
        /// <param name="pEMail">Die zu überprüfende E-Mail-Adresse.</param>
        /// <returns>Ob man abespeichert kann.</returns>
        private static bool ValidateEmail(string pEMail)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(pEMail))
                    return false;

                // Splitting must yield exactly two parts, so an address without @ or with two,
                // such as a@b@c, fails.
                string[] emailSplit = pEMail.Split('@');
                if (emailSplit.Length != 2)
                    return false;

                string name = emailSplit[0];
                string domain = emailSplit[1];
                // Both sides must contain more than whitespace, so @x.ch and a@ fail.
                if (string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(domain))
                    return false;

                // Only the domain is converted to its ASCII punycode form, so an umlaut domain can
                // pass the ASCII pattern while non-ASCII letters in the name still fail; GetAscii
                // throws on an invalid domain label, and the catch turns that into false.
                System.Globalization.IdnMapping idn = new System.Globalization.IdnMapping();
                string domainAscii = idn.GetAscii(domain); // konvertiert Umlaute wie ä, ö, ü in ASCII-Zeichen

                string email = name + "@" + domainAscii;
                Regex regex = new Regex(@"^[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?\.)+[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?$");
                return regex.IsMatch(email);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Überprüfen ob Dateinamen in gültige Formate ist.
        /// </summary>
        /// <param name="pDateiname">Der Dateiname</param>
        /// <returns>True-> Gültige Dateinamen.</returns>
        public static bool IsDateinameFormat(string pDateiname)
        {
            bool rBool = true;
            try
            {
                // Null or empty names are reported as valid.
                if (!string.IsNullOrEmpty(pDateiname))
                {
                    string reservedFileNamesRegex =
                        new string(System.IO.Path.GetInvalidFileNameChars());

                    // The platform's invalid file-name characters are escaped into a single
                    // character class, so any one of them anywhere in the name makes it invalid.
                    Regex regex = new Regex("[" + Regex.Escape(reservedFileNamesRegex) + "]");

                    string wert = pDateiname;
                    // The year and billing-period placeholders are removed before the test, so
                    // characters inside those tokens do not count.
                    wert = wert.Replace(AOUGlobalDefition.GLUPlatzhalter_Jahr, "");
                    wert = wert.Replace(AOUGlobalDefition.GLUPlatzhalter_Abrechnungsperiode, "");

                    if (regex.IsMatch(wert))
                    {
                        rBool = false;
                    }
                    else
                    {
                        rBool = true;
                    }
                }
            }
            catch (Exception pException)
            {
                GalneLor.Global.AALGlobalLog.Write(TraceLevel.Error, pException.GetBaseException().ToString());
            }
            return rBool;
        }

        /// <summary>
        /// Überprüfen ob für den Verzeinichnissnamen gültig ist.
        /// </summary>
        /// <param name="pVerzeichnisname">Dateiname</param>
        /// <returns>True-> Gültig.</returns>
        public static bool IsVerzeichnisNameOK(string pVerzeichnisname)
        {
            bool rBool = true;
            try
            {
                if (!string.IsNullOrEmpty(pVerzeichnisname))
                {
                    // Extends the platform's invalid path characters with / : * ?; backslash is
                    // not added, so a nested name such as Lohn\Export passes unless the platform
                    // list contains it.
                    string reservedFileNamesRegex = new string(System.IO.Path.GetInvalidPathChars());
                    reservedFileNamesRegex = reservedFileNamesRegex + "/:*?";
                    Regex regex = new Regex("[" + Regex.Escape(reservedFileNamesRegex) + "]");

                    string wert = pVerzeichnisname;

                    if (regex.IsMatch(wert))
                    {
                        rBool = false;
                    }
                    else
                    {
                        rBool = true;
                    }
                }
            }
            catch (Exception pException)
            {
                GalneLor.Global.AALGlobalLog.Write(TraceLevel.Error, pException.GetBaseException().ToString());
            }
            return rBool;
        }

        /// <summary>
        /// Prüfen ob die Prüfzieffer von der UIDER-Nummer ok ist.
        /// </summary>
        /// <param name="pUIDEHRA">die UER-Nummer</param>
        /// <returns>True -> PrüfZiffer ok</returns>
        public static bool IsUIDEHRAPruefZifferOK(string pUIDEHRA)
        {
            bool rBool = false;
            try
            {
                if (!string.IsNullOrEmpty(pUIDEHRA))
                {
                    // Any length other than 18 returns false without further checks.
                    if (pUIDEHRA.Length == 18)
                    {
                        // Reads positions 3-5, 7, 9-11, 13-15 and 17 into an 11-character string;
                        // the other positions are not checked. The eleventh character is the check
                        // digit, and the first ten feed the calculation.
                        string strEHraNummer = pUIDEHRA.Substring(3, 3) + pUIDEHRA.Substring(7, 1) + pUIDEHRA.Substring(9, 3) + pUIDEHRA.Substring(13, 3) + pUIDEHRA.Substring(17, 1);
                        if (Global.AALGlobal.IsNumeric(strEHraNummer))
                        {
                            //die Prüfziffer umwandeln in Integetr
                            int iPruefZiffer = Convert.ToInt32(strEHraNummer.Substring(10, 1));
                            //eHRA ohne ID-Teil und ohne Prüfziffer bilden damit wir weiterrechnen koennen
                            strEHraNummer = strEHraNummer.Substring(0, 10);

                            int[] pruefTab = { 0, 9, 4, 6, 8, 2, 7, 1, 3, 5 };
                            int pruefSumme = 0;
                            foreach (char c in strEHraNummer)
                            {
                                // Each digit is added to the running value, taken modulo 10, and
                                // replaced by the table entry at that index; the final value p
                                // gives the expected digit (10 - p) % 10, so p = 0 expects 0 and p
                                // = 3 expects 7.
                                pruefSumme = pruefTab[(pruefSumme + (c - '0')) % 10]; // (c - '0') ist die Ziffer
                            }
                            int pruefZiffer = (10 - pruefSumme) % 10;

                            if (pruefZiffer == iPruefZiffer)
                            {
                                rBool = true;
                            }
                        }
                    }
                }
            }
            catch (Exception pException)
            {
                GalneLor.Global.AALGlobalLog.Write(TraceLevel.Error, pException.GetBaseException().ToString());
            }
            return rBool;
        }

        /// <summary>
        /// Prüfen ob die Prüfzieffer von der UIDBFS-Nummer ok ist.
        /// </summary>
        /// <param name="pUIDBFS">die UIDBFS-Nummer</param>
        /// <returns>True -> PrüfZiffer ok</returns>
        public static bool IsUIDBFSPruefZifferOK(string pUIDBFS)
        {
            bool rBool = false;
            int prueziffer = 0;
            try
            {
                if (!string.IsNullOrEmpty(pUIDBFS))
                {
                    if (pUIDBFS.Length == 15)
                    {
                        // Reads positions 4-6, 8-10 and 12-14 of the 15 characters into nine
                        // digits; the ninth is the check digit.
                        string BFSNummer = pUIDBFS.Substring(4, 3) + pUIDBFS.Substring(8, 3) + pUIDBFS.Substring(12, 3);
                        if (Global.AALGlobal.IsNumeric(BFSNummer))
                        {
                            int pos_0 = Convert.ToInt32(BFSNummer.Substring(0, 1)) * 5;
                            int pos_1 = Convert.ToInt32(BFSNummer.Substring(1, 1)) * 4;
                            int pos_2 = Convert.ToInt32(BFSNummer.Substring(2, 1)) * 3;
                            int pos_3 = Convert.ToInt32(BFSNummer.Substring(3, 1)) * 2;
                            int pos_4 = Convert.ToInt32(BFSNummer.Substring(4, 1)) * 7;
                            int pos_5 = Convert.ToInt32(BFSNummer.Substring(5, 1)) * 6;
                            int pos_6 = Convert.ToInt32(BFSNummer.Substring(6, 1)) * 5;
                            int pos_7 = Convert.ToInt32(BFSNummer.Substring(7, 1)) * 4;
                            // The first eight digits are weighted 5,4,3,2,7,6,5,4 and summed
                            // modulo 11; the expected digit is 11 minus the remainder, or 0 for
                            // remainder 0. Example: 12345678 gives 5+8+9+8+35+36+35+32 = 168, and
                            // 168 % 11 = 3, so 8 is expected. A remainder of 1 yields 10, which no
                            // single digit matches, so such numbers always fail.
                            int summe = (pos_0 + pos_1 + pos_2 + pos_3 + pos_4 + pos_5 + pos_6 + pos_7) % 11;
                            if (summe != 0)
                            {
                                prueziffer = 11 - summe;
                            }
                            if (prueziffer == Convert.ToInt32(BFSNummer.Substring(8, 1)))
                            {
                                rBool = true;
                            }
                        }
                    }
                }
            }
            catch (Exception pException)
            {
                GalneLor.Global.AALGlobalLog.Write(TraceLevel.Error, pException.GetBaseException().ToString());
            }
            return rBool;
        }

        /// <summary>
        /// Prüfen ob die Prüfzieffer von der BUR-/R-Nummer ok ist.
        /// </summary>
        /// <param name="pBURNummer">die BUR-Nummer</param>
        /// <returns>True -> PrüfZiffer ok</returns>
        public static bool IsBURNummerPruefZifferOK(string pBURNummer)
        {
            bool rBool = false;
            int prueziffer = 0;
            try
            {
                // Characters 1 to 8 are converted before the null and length checks; a non-digit,
                // null or a string shorter than nine characters throws here, and the catch returns
                // false. The first character is never examined.
                if (Global.AALGlobal.IsNumeric(Convert.ToInt32(pBURNummer.Substring(1, 8))))
                {
                    string BURNummer = pBURNummer;
                    if (!string.IsNullOrEmpty(BURNummer))
                    {
                        if (BURNummer.Length == 9)
                        {
                            int pos_0 = Convert.ToInt32(BURNummer.Substring(1, 1)) * 5;
                            int pos_1 = Convert.ToInt32(BURNummer.Substring(2, 1)) * 4;
                            int pos_2 = Convert.ToInt32(BURNummer.Substring(3, 1)) * 3;
                            int pos_3 = Convert.ToInt32(BURNummer.Substring(4, 1)) * 2;
                            int pos_4 = Convert.ToInt32(BURNummer.Substring(5, 1)) * 7;
                            int pos_5 = Convert.ToInt32(BURNummer.Substring(6, 1)) * 6;
                            int pos_6 = Convert.ToInt32(BURNummer.Substring(7, 1)) * 5;
                            // Same scheme as the UID check, on positions 1 to 7 with weights
                            // 5,4,3,2,7,6,5 and position 8 as check digit; remainder 0 expects 0,
                            // and remainder 1 can never match.
                            int summe = (pos_0 + pos_1 + pos_2 + pos_3 + pos_4 + pos_5 + pos_6) % 11;
                            if (summe != 0)
                            {
                                prueziffer = 11 - summe;
                            }
                            if (prueziffer == Convert.ToInt32(BURNummer.Substring(8, 1)))
                            {
                                rBool = true;
                            }
                        }
                    }
                }
            }
            catch (Exception pException)
            {
                GalneLor.Global.AALGlobalLog.Write(TraceLevel.Error, pException.GetBaseException().ToString());
            }
            return rBool;
        }

        /// <summary>
        /// Prüfen ob die Prüfziffer der EAN13/GLN-Nummer OK ist.
        /// </summary>
        /// <param name="pNummer">Die EAN13/GLN-Nummer</param>
        /// <returns>True -> Prüfziffer OK</returns>
        public static bool IsPrueffZifferEAN13OK(string pNummer)
        {
            bool rBool = false;
            int iPruefZiffer = 0;
            try
            {
                if (!string.IsNullOrEmpty(pNummer))
                {
                    if (pNummer.Length == 16)
                    {
                        // Reads positions 0-2, 4-7, 9-12 and 14-15 of the 16 characters into 13
                        // digits; positions 3, 8 and 13 are skipped.
                        string sBurNummer = pNummer.Substring(0, 3) + pNummer.Substring(4, 4) + pNummer.Substring(9, 4) + pNummer.Substring(14, 2);
                        if (!Global.AALGlobal.IsNumeric(sBurNummer))
                            return rBool;

                        string Nummer = sBurNummer;
                        if (!string.IsNullOrEmpty(Nummer) && Nummer.Length == 13)
                        {

                            int pos_0 = Convert.ToInt32(Nummer.Substring(0, 1));
                            int pos_1 = Convert.ToInt32(Nummer.Substring(1, 1)) * 3;
                            int pos_2 = Convert.ToInt32(Nummer.Substring(2, 1));
                            int pos_3 = Convert.ToInt32(Nummer.Substring(3, 1)) * 3;
                            int pos_4 = Convert.ToInt32(Nummer.Substring(4, 1));
                            int pos_5 = Convert.ToInt32(Nummer.Substring(5, 1)) * 3;
                            int pos_6 = Convert.ToInt32(Nummer.Substring(6, 1));
                            int pos_7 = Convert.ToInt32(Nummer.Substring(7, 1)) * 3;
                            int pos_8 = Convert.ToInt32(Nummer.Substring(8, 1));
                            int pos_9 = Convert.ToInt32(Nummer.Substring(9, 1)) * 3;
                            int pos_10 = Convert.ToInt32(Nummer.Substring(10, 1));
                            int pos_11 = Convert.ToInt32(Nummer.Substring(11, 1)) * 3;
                            // Digits at even indexes count once and at odd indexes three times;
                            // the expected check digit is the distance from the sum up to the next
                            // multiple of ten. Example: 4006381333931 sums to 89, so 10 - 9 = 1
                            // matches the last digit.
                            int summe = (pos_0 + pos_1 + pos_2 + pos_3 + pos_4 + pos_5 + pos_6 + pos_7 + pos_8 + pos_9 + pos_10 + pos_11) % 10;
                            if (summe != 0)
                            {
                                iPruefZiffer = 10 - summe;
                            }
                            else
                            {
                                iPruefZiffer = 0;
                            }
                            if (iPruefZiffer == Convert.ToInt32(Nummer.Substring(12, 1)))
                            {
                                rBool = true;
                            }
                        }
                    }
                }
            }
            catch (Exception pException)
            {
                GalneLor.Global.AALGlobalLog.Write(TraceLevel.Error, pException.GetBaseException().ToString());
            }
            return rBool;
        }

        /// <summary>
        /// Prüfen ob die Prüfzieffer von der IBAN-Nummer OK ist.
        /// </summary>
        /// <param name="pIBAN">die IBAN-Nummer</param>
        /// <returns>True -> PrüfZiffer OK</returns>
        public static bool IsIBANPrueffZifferOK(string pIBAN)
        {
            bool rBool = false;

            int laenge = 0;
            int index = 0;
            int zahl = 0;
            int mod = 0;

            try
            {
                if (!string.IsNullOrEmpty(pIBAN))
                {
                    // Upper-cases first so that lowercase letters are treated as uppercase, then
                    // passes the text through AOUTools.LeerzeichenEntfernen before the length is
                    // taken.
                    string IBANNummer = pIBAN.ToUpper();
                    IBANNummer = GalneLor.Utilities.AOUTools.LeerzeichenEntfernen(IBANNummer);

                    laenge = IBANNummer.Length;

                    // Moves the first four characters to the end before the numeric conversion; a
                    // string shorter than four characters throws here and returns false.
                    IBANNummer = IBANNummer.Substring(4, laenge - 4) + IBANNummer.Substring(0, 4);
                    do
                    {
                        char zeichen = Convert.ToChar(IBANNummer.Substring(index, 1));
                        if (!Char.IsNumber(zeichen))
                        {
                            if (Char.IsUpper(zeichen))
                            {
                                // Each letter becomes two digits, A as 10 up to Z as 35, so the
                                // string grows by one character and laenge is raised to keep the
                                // loop reaching the end.
                                zahl = (zeichen - 'A') + 10;
                                IBANNummer = IBANNummer.Remove(index, 1);
                                IBANNummer = IBANNummer.Insert(index, zahl.ToString());
                                laenge += 1;
                            }
                            else
                            {
                                rBool = false;
                                break;
                            }
                        }
                        index += 1;
                    } while (index < laenge);

                    // Works through the long number piecewise: the first nine digits always fit in
                    // an int, their remainder modulo 97 (at most two digits) goes back in front,
                    // and the rest follows. Example: a string starting with 123456789 then starts
                    // with 39, since 123456789 % 97 = 39.
                    while (IBANNummer.Length > 9)
                    {
                        zahl = Convert.ToInt32(IBANNummer.Substring(0, 9));
                        IBANNummer = IBANNummer.Remove(0, 9);
                        mod = zahl % 97;
                        IBANNummer = IBANNummer.Insert(0, mod.ToString());
                    }

                    zahl = Convert.ToInt32(IBANNummer);
                    mod = zahl % 97;

                    // Valid only when the whole number modulo 97 equals 1.
                    if (mod == 1) rBool = true;
                }
            }
            catch (Exception pException)
            {
                GalneLor.Global.AALGlobalLog.Write(TraceLevel.Error, pException.GetBaseException().ToString());
            }
            return rBool;
        }

        #endregion
    }
}
