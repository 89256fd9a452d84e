/*
 * Static helpers that need no window: file and folder wrappers, number and text conversions,
 * language and theme settings, and password-protected zip files. The file wrappers turn a null or
 * empty path, or a path that does not exist, into false or a no-op instead of an exception. The
 * text helpers are pure string transforms: an RTF reader, an IBAN splitter and a SWIFT character
 * set filter. ZipCreateDatenSicherungsDatei writes the info entry and then the data entry through
 * ZipSchreibeEintrag, and ZipExtractDateiWithPasswordToStream reads one entry back. Both zip
 * methods log failures through AALGlobalLog and report them through their return value.
 */
using DevExpress.Xpf.Core;
using GalneLor.Resources.Resources;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;

namespace GalneLor.Global
{
    /// <summary>
    /// Helpers of AALGlobal that need no user interface: files and folders, numbers and texts,
    /// language, themes and the password zip files (backup, Fibu interface).
    /// </summary>
    public static partial class AALGlobal
    {
        #region Files and folders

        /// <summary>The Windows user running the program.</summary>
        public static WindowsIdentity GLCurrentWindowsUser
        {
            // Each read calls WindowsIdentity.GetCurrent and gets a new IDisposable identity
            // object; the getter keeps no reference to it.
            get { return WindowsIdentity.GetCurrent(); }
        }

        public static bool FileExist(string pPfadUndName)
        {
            return !string.IsNullOrEmpty(pPfadUndName) && File.Exists(pPfadUndName);
        }

        public static bool PathExist(string pPfad)
        {
            return !string.IsNullOrEmpty(pPfad) && Directory.Exists(pPfad);
        }

        public static void CreateDirectoryIfNotExist(string pPfad)
        {
            // An existing folder is left as it is, and CreateDirectory also creates any missing
            // parent folders.
            if (!string.IsNullOrEmpty(pPfad) && !Directory.Exists(pPfad))
            {
                Directory.CreateDirectory(pPfad);
            }
        }

        public static void DateiLoeschen(string pPfadUndName)
        {
            // A missing file or an empty path does nothing, but File.Delete can still throw for a
            // file that exists and is locked or read-only.
            if (FileExist(pPfadUndName))
            {
                File.Delete(pPfadUndName);
            }
        }

        public static void DeleteDirectory(string pPfad, bool pRekursiv)
        {
            // With pRekursiv false, Directory.Delete throws when the folder still holds files or
            // subfolders.
            if (PathExist(pPfad))
            {
                Directory.Delete(pPfad, pRekursiv);
            }
        }

        /// <summary>True when a file can be created in the folder.</summary>
        public static bool IsDirectoryWritable(string pPfad)
        {
            try
            {
                // A random name keeps the probe from hitting an existing file.
                string testDatei = Path.Combine(pPfad, Path.GetRandomFileName());
                // DeleteOnClose removes the probe file as soon as the stream is disposed, so a
                // successful check leaves nothing behind.
                using (FileStream fs = File.Create(testDatei, 1, FileOptions.DeleteOnClose))
                {
                }
                return true;
            }
            catch (Exception)
            {
                // Any failure counts as not writable: a missing folder, no rights, or a null path
                // rejected by Path.Combine.
                return false;
            }
        }

        /// <summary>Gives all users of the machine full access to the file (configuration, licence, log),
        /// unless the program was started with --skipModifyAccessRulesOnFileCreate.</summary>
        public static void SetFileBerechtigung(string pPfadUndName)
        {
            // The access control calls are Windows-only, so other systems return here, as do a set
            // skip flag and a missing file.
            if (GLStartParameterSkipModifyAccessRulesOnFileCreate || !OperatingSystem.IsWindows() || !FileExist(pPfadUndName))
                return;

            FileInfo fileInfo = new FileInfo(pPfadUndName);
            FileSecurity security = fileInfo.GetAccessControl();
            // WorldSid is the Everyone group. The rule is added next to the existing rules and
            // replaces none of them.
            security.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                FileSystemRights.FullControl, AccessControlType.Allow));
            fileInfo.SetAccessControl(security);
        }

        /// <summary>File name with extension of a path (separators \ and /).</summary>
        public static string GetFilename(string pPfadUndName)
        {
            if (string.IsNullOrEmpty(pPfadUndName))
                return string.Empty;
            // With no separator LastIndexOfAny gives -1, so Substring(0) returns the whole text.
            // "C:\a\b.txt" gives "b.txt", and a path ending in a separator gives an empty string.
            int pos = pPfadUndName.LastIndexOfAny(new[] { '\\', '/' });
            return pPfadUndName.Substring(pos + 1);
        }

        #endregion

        #region Numbers and texts

        public static bool IsNumeric(object pWert)
        {
            if (pWert == null)
                return false;
            // Boxed values of the built-in numeric types count as numeric without any parsing.
            if (pWert is sbyte || pWert is byte || pWert is short || pWert is ushort || pWert is int || pWert is uint
                || pWert is long || pWert is ulong || pWert is float || pWert is double || pWert is decimal)
                return true;
            // Any other value is turned into text and parsed with the invariant culture and
            // NumberStyles.Any, so "1,234.5" and "1e3" count as numeric, while a boolean ("True")
            // does not.
            return double.TryParse(Convert.ToString(pWert, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out _);
        }

        /// <summary>Cuts the text to at most pMaxLaenge characters (database column length).</summary>
        public static string TextAbschneiden(string pText, int pMaxLaenge)
        {
            if (pText != null && pText.Length > pMaxLaenge)
                return pText.Substring(0, pMaxLaenge);
            return pText;
        }

        /// <summary>AHV number (EAN-13, e.g. 756.1234.5678.97) as stored: digits only.</summary>
        public static string EAN13SplitNummer(string pNummer)
        {
            if (string.IsNullOrEmpty(pNummer))
                return pNummer;
            // Every character that is not a digit is dropped, so "756.1234.5678.97" becomes
            // "7561234567897". Null and empty input are returned unchanged.
            return new string(pNummer.Where(char.IsDigit).ToArray());
        }

        /// <summary>Number part of a company UID (CHE-123.456.789 gives 123456789).</summary>
        public static int UIDBFSSplitNummer(string pUID)
        {
            string ziffern = string.IsNullOrEmpty(pUID) ? string.Empty : new string(pUID.Where(char.IsDigit).ToArray());
            // No digits, or a digit run too large for an int, makes TryParse fail, and 0 is
            // returned.
            return int.TryParse(ziffern, out int nummer) ? nummer : 0;
        }

        public static double OpacityConvertPercentToDouble(int pOpacityInProzent)
        {
            // The percentage is clamped first, so any negative value gives 0.0 and anything at or
            // above OPCITY_MAX_PERCENT gives 1.0.
            return Math.Max(0, Math.Min(OPCITY_MAX_PERCENT, pOpacityInProzent)) / (double)OPCITY_MAX_PERCENT;
        }

        /// <summary>Text of an RTF document (client memo); a text that is no RTF is returned as it is.</summary>
        public static string ConvertRTFToPlainText(string pRtf)
        {
            // Only text that starts with {\rtf after leading whitespace is parsed; anything else,
            // including null, is returned as it came.
            if (string.IsNullOrEmpty(pRtf) || !pRtf.TrimStart().StartsWith(@"{\rtf", StringComparison.Ordinal))
                return pRtf;

            StringBuilder text = new StringBuilder();
            // Groups whose text is not part of the document (font and colour tables, pictures ...).
            Stack<bool> ignorieren = new Stack<bool>();
            bool ignoriert = false;
            int i = 0;
            while (i < pRtf.Length)
            {
                char c = pRtf[i];
                if (c == '{')
                {
                    // Each group starts with its parent's ignore state. The closing brace restores
                    // the parent's state, so an ignored table stops affecting text once its group
                    // ends.
                    ignorieren.Push(ignoriert);
                    i++;
                }
                else if (c == '}')
                {
                    // A stray closing brace with an empty stack resets the state to not ignored.
                    ignoriert = ignorieren.Count > 0 && ignorieren.Pop();
                    i++;
                }
                else if (c == '\\')
                {
                    i++;
                    // A backslash as the last character ends the scan.
                    if (i >= pRtf.Length)
                        break;
                    char n = pRtf[i];
                    if (n == '\\' || n == '{' || n == '}')
                    {
                        if (!ignoriert) text.Append(n);
                        i++;
                    }
                    else if (n == '\'')
                    {
                        // Here i points at the quote, so the two hex digits sit at i+1 and i+2 and
                        // are read as one Latin-1 byte. All three characters are skipped either
                        // way.
                        if (i + 2 < pRtf.Length && !ignoriert)
                            text.Append(Encoding.Latin1.GetString(new[] { Convert.ToByte(pRtf.Substring(i + 1, 2), 16) }));
                        i += 3;
                    }
                    else if (n == '*')
                    {
                        // A \* group is dropped up to its closing brace, because that brace
                        // restores the outer state.
                        ignoriert = true;
                        i++;
                    }
                    else if (char.IsLetter(n))
                    {
                        // A control word is its letters, an optional signed number and one space
                        // that ends it. For "\fs24 Hallo" the word is "fs", the number is "24",
                        // the space is consumed, and "Hallo" is then read as text.
                        int start = i;
                        while (i < pRtf.Length && char.IsLetter(pRtf[i])) i++;
                        string wort = pRtf.Substring(start, i - start);
                        int zahlStart = i;
                        if (i < pRtf.Length && pRtf[i] == '-') i++;
                        while (i < pRtf.Length && char.IsDigit(pRtf[i])) i++;
                        string zahl = pRtf.Substring(zahlStart, i - zahlStart);
                        if (i < pRtf.Length && pRtf[i] == ' ') i++;

                        switch (wort)
                        {
                            case "fonttbl":
                            case "colortbl":
                            case "stylesheet":
                            case "info":
                            case "pict":
                            case "header":
                            case "footer":
                                ignoriert = true;
                                break;
                            case "par":
                            case "line":
                                if (!ignoriert) text.Append(Environment.NewLine);
                                break;
                            case "tab":
                                if (!ignoriert) text.Append('\t');
                                break;
                            case "u":
                                if (!ignoriert && int.TryParse(zahl, out int code))
                                    text.Append((char)(code < 0 ? code + 65536 : code));
                                // the replacement character that follows \uN
                                if (i < pRtf.Length && pRtf[i] == '?') i++;
                                break;
                        }
                    }
                    else
                    {
                        // Other control symbols, such as \~ or \-, are skipped and add no text.
                        i++;
                    }
                }
                else if (c == '\r' || c == '\n')
                {
                    // Line breaks in the RTF source are not content; only \par and \line produce
                    // new lines.
                    i++;
                }
                else
                {
                    if (!ignoriert) text.Append(c);
                    i++;
                }
            }
            // Trim removes the new lines that a leading or trailing \par adds.
            return text.ToString().Trim();
        }

        /// <summary>
        /// Splits an IBAN (spaces allowed) into country code, check digits and the rest. For Swiss and
        /// Liechtenstein IBANs (21 characters) the rest is the 5-digit bank clearing number and the
        /// 12-character account number; for other countries the whole rest is the account number.
        /// </summary>
        public static AALStrukIBANNummer GetIBANStruktur(this string pIBAN)
        {
            AALStrukIBANNummer iban = new AALStrukIBANNummer();
            // Null is treated as empty, and spaces and case do not matter.
            string wert = (pIBAN ?? string.Empty).Replace(" ", string.Empty).ToUpperInvariant();
            // Fewer than four characters leaves every field of the result at its default.
            if (wert.Length < 4)
                return iban;

            iban.Laendercode = wert.Substring(0, 2);
            iban.Pruefziffer = wert.Substring(2, 2);
            // A Swiss or Liechtenstein IBAN of exactly 21 characters splits into 2+2+5+12
            // characters: the clearing number is at 4 to 8 and the account number at 9 to 20. The
            // same country code with another length falls through to the general case.
            if ((iban.Laendercode == "CH" || iban.Laendercode == "LI") && wert.Length == 21)
            {
                iban.Bankidentifikation = wert.Substring(4, 5);
                iban.Kontonummer = wert.Substring(9);
            }
            else
            {
                iban.Kontonummer = wert.Substring(4);
            }
            return iban;
        }

        /// <summary>
        /// Text in the SWIFT FIN character set X (letters, digits, / - ? : ( ) . , ' + space),
        /// umlauts written out, other characters left out, cut to the length of the field.
        /// </summary>
        public static string SWIFTZeichensatzKonvertierung(this string pText, GLEnumSWIFTZeichensatz pZeichensatz)
        {
            if (string.IsNullOrEmpty(pText))
                return pText;

            StringBuilder sb = new StringBuilder();
            foreach (char c in pText)
            {
                switch (c)
                {
                    // Umlauts and ß are written out before normalization, because decomposition
                    // would otherwise reduce ä to a.
                    case 'ä': sb.Append("ae"); break;
                    case 'ö': sb.Append("oe"); break;
                    case 'ü': sb.Append("ue"); break;
                    case 'Ä': sb.Append("Ae"); break;
                    case 'Ö': sb.Append("Oe"); break;
                    case 'Ü': sb.Append("Ue"); break;
                    case 'ß': sb.Append("ss"); break;
                    default:
                        // FormD splits an accented letter into the base letter and a combining
                        // mark, which the filter then drops, so é becomes e. Characters such as &
                        // or @ vanish completely.
                        string ohneAkzent = c.ToString().Normalize(NormalizationForm.FormD);
                        foreach (char b in ohneAkzent)
                        {
                            if ((b >= 'a' && b <= 'z') || (b >= 'A' && b <= 'Z') || (b >= '0' && b <= '9') || "/-?:().,'+ ".IndexOf(b) >= 0)
                                sb.Append(b);
                        }
                        break;
                }
            }
            string ergebnis = sb.ToString();
            // The enum value is the field length, 35 or 140. The cut comes after conversion, so
            // every written-out umlaut counts as two characters.
            int maxLaenge = (int)pZeichensatz;
            return ergebnis.Length > maxLaenge ? ergebnis.Substring(0, maxLaenge) : ergebnis;
        }

        #endregion

        #region Language, version, themes

        /// <summary>Sets the language of the texts and formats (e.g. "de-CH", "fr-CH").</summary>
        public static void SetSprache(string pSprache)
        {
            if (string.IsNullOrEmpty(pSprache))
                return;
            // An unknown culture name throws CultureNotFoundException.
            CultureInfo culture = new CultureInfo(pSprache);
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            // Setting the defaults as well makes threads started later use the same language;
            // AOResource.Culture controls the resource texts.
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            AOResource.Culture = culture;
        }

        public static string GetLogEintragMitVersion(string pText)
        {
            return string.Format("{0} (Version {1})", pText, GLCenterProdukteVersion);
        }

        /// <summary>The themes the user can choose.</summary>
        public static List<Theme> GetListTheme()
        {
            // The themes are copied into a new list, so changes the caller makes to it do not
            // touch Theme.Themes.
            return Theme.Themes.ToList();
        }

        #endregion

        #region Zip with password

        /// <summary>
        /// Writes a password protected zip file (AES 256) with the data file and, if given, the
        /// info file and the comment. Errors are returned, not thrown.
        /// </summary>
        public static AALStrukError ZipCreateDatenSicherungsDatei(AALStrukZipFileMitInfoStream pZipDatei)
        {
            AALStrukError error = new AALStrukError();
            try
            {
                // File.Create overwrites an existing zip file of the same name.
                using (FileStream fs = File.Create(pZipDatei.ZipDateiName))
                using (ZipOutputStream zip = new ZipOutputStream(fs))
                {
                    zip.SetLevel(9);
                    // Without a password, ZipSchreibeEintrag sets no AES key size either, so the
                    // entries are stored unencrypted.
                    if (!string.IsNullOrEmpty(pZipDatei.Passwort))
                        zip.Password = pZipDatei.Passwort;
                    if (!string.IsNullOrEmpty(pZipDatei.Kommentar))
                        zip.SetComment(pZipDatei.Kommentar);

                    // The info entry is written before the data entry. An entry with no name or no
                    // stream is skipped, so the zip can end up with one entry or none.
                    ZipSchreibeEintrag(zip, pZipDatei.DateiNameInfoImZip, pZipDatei.FileStreamInfo, pZipDatei.Passwort);
                    ZipSchreibeEintrag(zip, pZipDatei.DateiNameDatenImZip, pZipDatei.FileStreamDaten, pZipDatei.Passwort);
                    zip.Finish();
                }
            }
            catch (Exception ex)
            {
                // The file may already exist, partly written, when this runs; it is not deleted
                // here.
                error.Error = true;
                error.HResult = ex.HResult;
                error.Message = ex.Message;
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
            }
            return error;
        }

        private static void ZipSchreibeEintrag(ZipOutputStream pZip, string pName, MemoryStream pStream, string pPasswort)
        {
            if (string.IsNullOrEmpty(pName) || pStream == null)
                return;

            // ZipEntry.CleanName turns backslashes into slashes and strips a drive letter or a
            // leading slash, giving a relative entry name.
            ZipEntry entry = new ZipEntry(ZipEntry.CleanName(pName)) { DateTime = DateTime.Now };
            if (!string.IsNullOrEmpty(pPasswort))
                entry.AESKeySize = 256;
            pZip.PutNextEntry(entry);
            // The stream is rewound because the caller may have left its position at the end after
            // writing. The stream is not disposed here; the caller still owns it.
            pStream.Seek(0, SeekOrigin.Begin);
            pStream.CopyTo(pZip);
            pZip.CloseEntry();
        }

        /// <summary>
        /// Reads one file of a password protected zip file into memory. Returns null when the zip
        /// file or the entry cannot be opened (missing, damaged, wrong password).
        /// </summary>
        public static MemoryStream ZipExtractDateiWithPasswordToStream(string pZipPfadUndDateiName, string pDateiNameImZip, string pPassword)
        {
            try
            {
                using (ZipFile zip = new ZipFile(pZipPfadUndDateiName))
                {
                    // The password must be set before any entry is opened. A wrong password makes
                    // GetInputStream throw, and the catch below returns null.
                    zip.Password = pPassword;
                    // Cleaning the name the same way as when writing lets names with backslashes
                    // match their stored entries.
                    ZipEntry entry = zip.GetEntry(ZipEntry.CleanName(pDateiNameImZip));
                    if (entry == null)
                        return null;

                    // The returned stream outlives the ZipFile, and the caller must dispose it.
                    MemoryStream result = new MemoryStream();
                    using (Stream input = zip.GetInputStream(entry))
                    {
                        input.CopyTo(result);
                    }
                    // Rewinding lets the caller read the content from the start without seeking.
                    result.Seek(0, SeekOrigin.Begin);
                    return result;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                return null;
            }
        }

        #endregion
    }
}
