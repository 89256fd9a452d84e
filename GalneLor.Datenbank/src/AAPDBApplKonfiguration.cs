/*
 * Stores and loads application configuration records, encrypting the password and the mail
 * password on write and decrypting them on read. Each time, the record's ID as text is the second
 * argument to the encryption helper, so the ID must be fixed before encryption. Insert assigns the
 * next ID (highest existing plus one), inserts, saves, then calls Update. Update encrypts the
 * secrets, fills creator and change history, writes the record and, when user management is off,
 * calls into the user table handling. CheckPasswort compares an input against the password held in
 * the global configuration object. Failures are logged through the global log and rethrown.
 */
using GalneLor.Global;
using GalneLor.Model;
using System.Collections.ObjectModel;
using System.Diagnostics;

// -------------------------
// +++ Namespace
// -------------------------
namespace GalneLor.Datenbank
{
    /// <summary>
    /// Tabelle
    /// <para> Datei:     AAPDBApplKonfiguration.cs </para>
    /// <para> Version:   24.1.1.0 </para>
    /// <para> Datum:     27.01.2024 </para>
    /// </summary>
    public static class AAPDBApplKonfiguration
    {
        /// <summary>
        /// Prüfen, ob das eingegebene Passwort gültig ist.
        /// </summary>
        /// <param name="pPasswort"></param>
        /// <returns></returns>
        public static bool CheckPasswort(string? pPasswort)
        {
            // Returns false when the input is null or empty, when no global configuration is
            // loaded, or when it holds a null password.
            bool lGültig = false;

            if (!string.IsNullOrEmpty(pPasswort) && AALGlobal.GLAppKonfigurationDB != null && AALGlobal.GLAppKonfigurationDB.AAPAKPasswort != null)
            {
                // Both sides are trimmed, so a stored "abc" matches an input of " abc ".
                // Whitespace-only input passes the first check. It trims to "" and matches a
                // stored password of "".
                if (AALGlobal.GLAppKonfigurationDB.AAPAKPasswort.Trim() == pPasswort.Trim())
                { lGültig = true; }
                else
                {
                    lGültig = false;
                }
            }

            return lGültig;
        }

        /// <summary>
        /// Eine Datensatz selektieren
        /// </summary>
        /// <param name="pContextApplikation"></param>
        /// <param name="pApplKonfiguration"></param>
        /// <returns></returns>
        public static AAPMOApplKonfiguration? SelectOne(AOApplikationContextCore? pContextApplikation, AAPMOApplKonfiguration pApplKonfiguration)
        {
            try
            {
                if (pContextApplikation != null)
                {
                    AOApplikationRepositoryCore rep = new(pContextApplikation);

                    // Only the ID of the passed object is read. Both secrets are decrypted with
                    // that ID as the second argument, the same value Update encrypts with, so the
                    // returned object holds decrypted text.
                    foreach (AAPMOApplKonfiguration item in rep.Select<AAPMOApplKonfiguration>(one => one.AAPAKID == pApplKonfiguration.AAPAKID))
                    {
                        item.AAPAKPasswort = AALEncryption.Decrypt(item.AAPAKPasswort, item.AAPAKID.ToString());
                        item.AAPAKMailKennwort = AALEncryption.Decrypt(item.AAPAKMailKennwort, item.AAPAKID.ToString());

                        // Returning inside the loop yields only the first matching row; a null
                        // context or no match gives null.
                        return item;
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        /// <summary>
        /// Alle Datensätze selektieren
        /// </summary>
        /// <param name="pContextApplikation"></param>
        /// <returns>ObservableCollection<AAPMOApplKonfiguration></returns>
        public static ObservableCollection<AAPMOApplKonfiguration> SelectAll(AOApplikationContextCore? pContextApplikation)
        {
            ObservableCollection<AAPMOApplKonfiguration> collection = new();

            try
            {
                if (pContextApplikation != null)
                {
                    AOApplikationRepositoryCore rep = new(pContextApplikation);

                    IEnumerable<AAPMOApplKonfiguration> lEnum = rep.Select<AAPMOApplKonfiguration>();

                    collection.Clear();
                    foreach (AAPMOApplKonfiguration item in lEnum)
                    {
                        // Decrypted in place with the same ID-based argument as in SelectOne, so
                        // every item in the returned collection holds decrypted secrets.
                        item.AAPAKPasswort = AALEncryption.Decrypt(item.AAPAKPasswort, item.AAPAKID.ToString());
                        item.AAPAKMailKennwort = AALEncryption.Decrypt(item.AAPAKMailKennwort, item.AAPAKID.ToString());

                        collection.Add(item);
                    }
                }

                return collection;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        /// <summary>
        /// Einen Datensatz aktualisieren
        /// </summary>
        /// <param name="pContextApplikation"></param>
        /// <param name="pApplKonfiguration"></param>
        public static void Update(AOApplikationContextCore? pContextApplikation, AAPMOApplKonfiguration? pApplKonfiguration)
        {
            try
            {
                // Null arguments or an ID of zero or less make the call do nothing.
                if (pContextApplikation != null && pApplKonfiguration != null)
                {
                    AOApplikationRepositoryCore rep = new(pContextApplikation);

                    if (pApplKonfiguration.AAPAKID > 0)
                    {
                        // With password protection on, an empty password is replaced by a fixed
                        // literal before encryption. With it off, the password is stored as an
                        // empty string, not encrypted.
                        if (pApplKonfiguration.AAPAKPasswortSchutzAktiv)
                        {
                            if (string.IsNullOrEmpty(pApplKonfiguration.AAPAKPasswort))
                            {
                                pApplKonfiguration.AAPAKPasswort = "<MASTER_PASSWORD>";
                            }
                            // The caller's object is changed in place: after this call its secret
                            // fields hold encrypted text. Passing the same object to Update again
                            // would encrypt that text a second time, so reload it through
                            // SelectOne first.
                            pApplKonfiguration.AAPAKPasswort = AALEncryption.Encrypt(pApplKonfiguration.AAPAKPasswort, pApplKonfiguration.AAPAKID.ToString());
                        }
                        else
                        {
                            pApplKonfiguration.AAPAKPasswort = "";
                        }
                        // The mail password is encrypted whatever the protection flag says.
                        pApplKonfiguration.AAPAKMailKennwort = AALEncryption.Encrypt(pApplKonfiguration.AAPAKMailKennwort, pApplKonfiguration.AAPAKID.ToString());

                        // ---
                        // --- Historie füllen.
                        AAPMOApplKonfiguration? readApplKonfiguration = SelectOne(pContextApplikation, pApplKonfiguration);
                        // The stored row supplies creator and creation date, replacing whatever
                        // the caller sent for these fields. If no row is found, the caller's
                        // values stay.
                        if (readApplKonfiguration != null)
                        {
                            pApplKonfiguration.AHIErsteller = readApplKonfiguration.AHIErsteller;
                            pApplKonfiguration.AHIErstellDatum = readApplKonfiguration.AHIErstellDatum;
                            readApplKonfiguration = null;
                        }

                        // Last changer and change date come from the history helper; if it returns
                        // null, the caller's values stay.
                        ADBHistorie? historie = ADBHistorie.SetHistorieForUpdate();
                        if (historie != null)
                        {
                            pApplKonfiguration.AHIAenderer = historie.AHIAenderer;
                            pApplKonfiguration.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                            historie = null;
                        }
                        // ---

                        rep.Update(pApplKonfiguration);

                        // Runs only after the repository update, so the stored flag already
                        // matches when the user table is changed.
                        if (!pApplKonfiguration.AAPAKBenutzerVerwaltungAktiv)
                        {
                            // Wenn die User-Verwaltung deaktiv ist, dann bei Benutzer  nur den angemeldeten Admin aktiv belassen, die anderen deaktivieren.
                            AAPDBBenutzer.SetAngemeldeterBenutzerToAdmin(pContextApplikation);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        /// <summary>
        /// Den höchste ID wertmässig ermitten.
        /// </summary>
        /// <param name="pContextApplikation"></param>
        /// <returns></returns>
        public static int SelectHoechsteMID(AOApplikationContextCore? pContextApplikation)
        {
            int lResult = 0;

            try
            {
                if (pContextApplikation != null)
                {
                    // Counting first matters because Max on an empty int sequence throws. An empty
                    // table gives 0, so the first inserted record gets ID 1. Example: IDs 1, 2 and
                    // 5 give 5, and Insert then assigns 6.
                    if (pContextApplikation.AAPMOApplKonfiguration.Select(_appKonfiguration => _appKonfiguration.AAPAKID).Count() > 0)
                    {
                        lResult = pContextApplikation.AAPMOApplKonfiguration.Select(_appKonfiguration => _appKonfiguration.AAPAKID).Max();
                    }
                }

                return lResult;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        /// <summary>
        /// Einen Datensatz einfügen
        /// </summary>
        /// <param name="pContextApplikation"></param>
        /// <param name="pApplKonfiguration"></param>
        public static void Insert(AOApplikationContextCore pContextApplikation, AAPMOApplKonfiguration pApplKonfiguration)
        {
            try
            {
                if (pContextApplikation != null && pApplKonfiguration != null)
                {
                    AOApplikationRepositoryCore rep = new(pContextApplikation);

                    // The ID has to be set before the Update call below, because encryption there
                    // uses it.
                    pApplKonfiguration.AAPAKID = SelectHoechsteMID(pContextApplikation) + 1;

                    // ---
                    // --- Historie füllen.
                    ADBHistorie? historie = ADBHistorie.SetHistorieForInsert();
                    // All four history fields come from one insert-history call, so creator and
                    // last changer are the same at first.
                    pApplKonfiguration.AHIErsteller = historie.AHIErsteller;
                    pApplKonfiguration.AHIErstellDatum = historie.AHIErstellDatum;
                    pApplKonfiguration.AHIAenderer = historie.AHIAenderer;
                    pApplKonfiguration.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                    historie = null;
                    // ---

                    AAPMOApplKonfiguration pappKonfiguration = rep.Insert(pApplKonfiguration);

                    // Saving first makes the row exist when Update reloads it for creator data.
                    // The row is first written with the secrets as passed; Update then writes them
                    // encrypted.
                    pContextApplikation.SaveChanges();

                    // Update gets the object returned by the repository insert, not the argument
                    // itself.
                    Update(pContextApplikation, pappKonfiguration);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        /// <summary>
        /// Liste von Datensätzen einfügen
        /// </summary>
        /// <param name="pContextApplikation"></param>
        /// <param name="pListApplKonfiguration"></param>
        public static void InsertList(AOApplikationContextCore? pContextApplikation, List<AAPMOApplKonfiguration> pListApplKonfiguration)
        {
            try
            {
                if (pContextApplikation != null && pListApplKonfiguration != null && pListApplKonfiguration.Count > 0)
                {
                    // ---
                    // --- Historie füllen.
                    ADBHistorie? historie = ADBHistorie.SetHistorieForInsert();
                    // One history call serves the whole list, so every item gets identical history
                    // values. Unlike Insert, this path assigns no IDs and encrypts no secrets.
                    foreach (AAPMOApplKonfiguration item in pListApplKonfiguration)
                    {
                        item.AHIErsteller = historie.AHIErsteller;
                        item.AHIErstellDatum = historie.AHIErstellDatum;
                        item.AHIAenderer = historie.AHIAenderer;
                        item.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                    }
                    historie = null;
                    // ---

                    AOApplikationRepositoryCore rep = new(pContextApplikation);
                    rep.InsertList(pListApplKonfiguration);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw;
            }
        }

        /// <summary>
        /// Einen Datensatz löschen
        /// </summary>
        /// <param name="pContextApplikation"></param>
        /// <param name="pApplKonfiguration"></param>
        public static void Loeschen(AOApplikationContextCore? pContextApplikation, AAPMOApplKonfiguration pApplKonfiguration)
        {
            try
            {
                if (pContextApplikation != null && pApplKonfiguration != null)
                {
                    AOApplikationRepositoryCore rep = new(pContextApplikation);

                    // A record with an ID of zero or less is not deleted, and no error is raised.
                    if (pApplKonfiguration.AAPAKID > 0)
                    {
                        rep.Delete(pApplKonfiguration);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw;
            }
        }
    }
}
