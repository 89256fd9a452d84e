/*
 * Reads and writes user records through a repository over an application database context, and
 * keeps the logged-in user in a global. The login check opens its own context and looks the user
 * up by name through SelectOne. It then compares the entered password with the stored one, which
 * SelectOne has already decrypted using the user ID as key. Update encrypts the password with the
 * same ID-based key before writing, and Insert assigns the next ID, saves, then calls Update. The
 * methods that catch exceptions log the innermost one and rethrow it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Datenbank-Klasse AAPMO-Benutzer
    /// </summary>
    public static class AAPDBBenutzer
    {
        /// <summary>
        /// Prüft ob die Login-Daten übereinstimmen
        /// </summary>
        /// <param name="pAnmeldename">Login-Name</param>
        /// <param name="pPasswort">Passwort</param>
        /// <returns>Ergebnis ob Login-Name und Passwort übereinstimmen</returns>
        public static bool CheckLogin(string pAnmeldename, string pPasswort)
        {
            // Stays false for an empty login name, an unknown user, a user without a stored
            // password and a password mismatch.
            var ret = false;
            try
            {
                // An empty or null login name returns false without opening a database connection.
                if (!string.IsNullOrEmpty(pAnmeldename))
                {
                    // A separate context is created and disposed here, so the lookup does not
                    // depend on any context held by the caller.
                    using (AOApplikationContextCore vContextApplikation = new(AALGlobal.GLDatenbankApplikationConnectionString))
                    {
                        AOApplikationContextCore.CheckDbConnectionOpen(vContextApplikation);

                        // The probe carries only the login name; with an ID of zero, SelectOne
                        // falls through to its case-insensitive name lookup.
                        var vBenutzer = new AAPMOBenutzer { AAPBEBenutzer = pAnmeldename };
                        var one = SelectOne(vContextApplikation, vBenutzer);
                        // Both sides are trimmed before comparing, so a stored "abc " matches an
                        // entered " abc"; the comparison itself is case-sensitive, unlike the name
                        // lookup.
                        if (one != null && one.AAPBEPasswort != null && one.AAPBEPasswort.Trim() == pPasswort.Trim())
                        {
                            // On success the found record, holding its decrypted password, becomes
                            // the global logged-in user.
                            AALGlobal.GLAngemeldeterBenutzer = one;
                            ret = true;
                        }
                    }
                }

                return ret;
            }
#pragma warning disable CS0168
            catch (Exception ex)
            {
                // The innermost exception is logged before rethrowing, so the caller still sees
                // the failure.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);

                throw;
            }
#pragma warning restore CS0168
        }

        /// <summary>
        /// Setzt den angemeldeten Benutzer auf den Systemadministrator wenn die Benutzerverwaltung in GalneLor-Konfiguration deaktiviert ist
        /// </summary>
        /// <param name="pContextApplikation">Datenbankcontext-Application</param>
        public static void SetAngemeldeterBenutzerToAdmin(AOApplikationContextCore pContextApplikation)
        {
            // Only runs when user management is switched off in the database configuration;
            // otherwise the global user is left as it is.
            if (!AALGlobal.GLAppKonfigurationDB.AAPAKBenutzerVerwaltungAktiv)
            {
                // The probe has no ID and no name, so SelectOne takes its admin-type branch and
                // returns the first admin with its security group loaded.
                var vBenutzer = AAPDBBenutzer.SelectOne(pContextApplikation, new AAPMOBenutzer() { AAPBEBenutzerTyp = (int)AAPMOBenutzer.BenutzerTypEnum.Admin });
                // If no admin exists, the previous global user stays in place.
                if (vBenutzer != null)
                {
                    AALGlobal.GLAngemeldeterBenutzer = vBenutzer;
                }
            }
        }

        /// <summary>
        /// Einen Datenbank-Benutzer finden
        /// </summary>
        /// <param name="pContextApplikation">Datenbankcontext-Application</param>
        /// <param name="pBenutzer">Datenbank-Objekt AAPMO-Benutzer</param>
        /// <returns>Ergebnis Datenbank-Benutzer</returns>
        public static AAPMOBenutzer SelectOne(AOApplikationContextCore pContextApplikation, AAPMOBenutzer pBenutzer)
        {
            try
            {
                // A null context returns null instead of throwing.
                if (pContextApplikation != null) 
                {
                    var vBenutzerRepo = new AOApplikationRepositoryCore(pContextApplikation);
                    IEnumerable<AAPMOBenutzer> vBenutzerList = new List<AAPMOBenutzer>();

                    // The probe's fields are checked in a fixed priority: ID, then login name,
                    // then type Gast or Admin; any other probe yields null. A probe with both ID 5
                    // and a name is looked up by ID 5 only.
                    if (pBenutzer.AAPBEBenutzerID > 0)
                    {
                        vBenutzerList = vBenutzerRepo.Select<AAPMOBenutzer>(one => one.AAPBEBenutzerID == pBenutzer.AAPBEBenutzerID);
                    }
                    else if (!string.IsNullOrEmpty(pBenutzer.AAPBEBenutzer))
                    {
                        // Login names are compared upper-cased, so "meier" finds "MEIER".
                        vBenutzerList = vBenutzerRepo.Select<AAPMOBenutzer>(one => one.AAPBEBenutzer.ToUpper() == pBenutzer.AAPBEBenutzer.ToUpper());
                    }
                    else if (pBenutzer.AAPBEBenutzerTyp == (int)AAPMOBenutzer.BenutzerTypEnum.Gast)
                    {
                        // Only the two type branches load the related security group.
                        vBenutzerList = vBenutzerRepo.Select<AAPMOBenutzer>(one => one.AAPBEBenutzerTyp == pBenutzer.AAPBEBenutzerTyp, "AAPMOSicherheitsGruppe");
                    }
                    else if (pBenutzer.AAPBEBenutzerTyp == (int)AAPMOBenutzer.BenutzerTypEnum.Admin)
                    {
                        vBenutzerList = vBenutzerRepo.Select<AAPMOBenutzer>(one => one.AAPBEBenutzerTyp == pBenutzer.AAPBEBenutzerTyp, "AAPMOSicherheitsGruppe");
                    }
                    else
                    {
                        return null;
                    }

                    // Only the first match is used; its password is decrypted in place on the
                    // returned object, keyed with the user ID string, the same key Update encrypts
                    // with.
                    foreach (var benutzer in vBenutzerList)
                    {
                        benutzer.AAPBEPasswort = AALEncryption.Decrypt(benutzer.AAPBEPasswort, benutzer.AAPBEBenutzerID.ToString());

                        return benutzer;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);

                throw;
            }
        }

        /// <summary>
        /// Alle Datenbank-Benutzer finden
        /// </summary>
        /// <param name="pContextApplikation">Datenbankcontext-Application</param>
        /// <returns>Ergebnis-Liste Datenbank-Benutzer</returns>
        public static ObservableCollection<AAPMOBenutzer> SelectAll(AOApplikationContextCore pContextApplikation)
        {
            // Stays empty when the context is null.
            ObservableCollection<AAPMOBenutzer> ret = new();
            try
            {
                if (pContextApplikation != null)
                {
                    var vBenutzerRepo = new AOApplikationRepositoryCore(pContextApplikation);
                    // Sorted by last name concatenated with first name; for example, last name
                    // "Ab" with first name "C" sorts as "AbC".
                    var vBenutzerList = vBenutzerRepo.Select<AAPMOBenutzer>(orderBy => orderBy.AAPBEName + orderBy.AAPBEVorname, "AAPMOSicherheitsGruppe");

                    ret.Clear();
                    foreach (var benutzer in vBenutzerList)
                    {
                        // Guest users are left out of the list; every other user gets its password
                        // decrypted with its ID as key.
                        if (benutzer.AAPBEBenutzerTyp != (int)AAPMOBenutzer.BenutzerTypEnum.Gast)
                        {
                            benutzer.AAPBEPasswort = AALEncryption.Decrypt(benutzer.AAPBEPasswort, benutzer.AAPBEBenutzerID.ToString());
                            ret.Add(benutzer);
                        }

                    }
                }
                return ret;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);

                throw;
            }
        }

        /// <summary>
        /// Einen Datenbank-Benutzer muttieren
        /// </summary>
        /// <param name="pContextApplikation">Datenbankcontext-Application</param>
        /// <param name="pBenutzer">Datenbank-Objekt AAPMO-Benutzer</param>
        public static void Update(AOApplikationContextCore pContextApplikation, AAPMOBenutzer pBenutzer)
        {
            try 
            {
                // A null context or user, or a missing ID, login name, last name or first name,
                // makes the call do nothing and raise no error.
                if (pContextApplikation != null && pBenutzer != null) 
                {
                    var vBenutzerRepo = new AOApplikationRepositoryCore(pContextApplikation);
                    if (pBenutzer.AAPBEBenutzerID > 0 && !string.IsNullOrEmpty(pBenutzer.AAPBEBenutzer) &&
                        !string.IsNullOrEmpty(pBenutzer.AAPBEName) && !string.IsNullOrEmpty(pBenutzer.AAPBEVorname))
                    {
                        // The password is encrypted with the user ID as key, the counterpart of
                        // the decryption in SelectOne. The object passed in is changed, so after
                        // the call its password property holds the encrypted value.
                        pBenutzer.AAPBEPasswort = AALEncryption.Encrypt(pBenutzer.AAPBEPasswort, pBenutzer.AAPBEBenutzerID.ToString());
                        var vBenutzerAenderung = pBenutzer;
                        // The stored record supplies the creator and creation date, so an update
                        // keeps the original creation data.
                        var vBenutzerOld = SelectOne(pContextApplikation, pBenutzer);
                        if (vBenutzerOld != null)
                        {
                            vBenutzerAenderung.AHIErsteller = vBenutzerOld.AHIErsteller;
                            vBenutzerAenderung.AHIErstellDatum = vBenutzerOld.AHIErstellDatum;
                            vBenutzerOld = null;
                        }
                        // Changer and change date come from the history helper; if it returns
                        // null, the incoming values are kept.
                        var vHistorie = ADBHistorie.SetHistorieForUpdate();
                        if (vHistorie != null)
                        {
                            vBenutzerAenderung.AHIAenderer = vHistorie.AHIAenderer;
                            vBenutzerAenderung.AHIAenderungsDatum = vHistorie.AHIAenderungsDatum;
                            vHistorie = null;
                        }
                        vBenutzerRepo.Update(vBenutzerAenderung);
                    }
                } 
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);

                throw;
            }
        }

        /// <summary>
        /// Einen Datenbank-Benutzer einfügen
        /// </summary>
        /// <param name="pContextApplikation">Datenbankcontext-Application</param>
        /// <param name="pBenutzer">Datenbank-Objekt AAPMO-Benutzer</param>
        public static void Insert(AOApplikationContextCore pContextApplikation, AAPMOBenutzer pBenutzer)
        {
            // Login name, last name and first name must all be set; otherwise nothing is inserted
            // and no exception is raised.
            if (!string.IsNullOrEmpty(pBenutzer.AAPBEBenutzer) && !string.IsNullOrEmpty(pBenutzer.AAPBEName) && !string.IsNullOrEmpty(pBenutzer.AAPBEVorname))
            {
                try
                {
                    if (pContextApplikation != null)
                    {
                        var vBenutzerRepo = new AOApplikationRepositoryCore(pContextApplikation);
                        // The new ID is the highest existing ID plus one, so a highest ID of 41
                        // gives 42. The ID has to be set here because Update uses it as the
                        // encryption key.
                        pBenutzer.AAPBEBenutzerID = vBenutzerRepo.Max<AAPMOBenutzer>(u => u.AAPBEBenutzerID) + 1;
                        var vHistorie = ADBHistorie.SetHistorieForInsert();
                        // Creator and changer fields all receive the same insert stamp.
                        pBenutzer.AHIErsteller = vHistorie.AHIErsteller;
                        pBenutzer.AHIErstellDatum = vHistorie.AHIErstellDatum;
                        pBenutzer.AHIAenderer = vHistorie.AHIAenderer;
                        pBenutzer.AHIAenderungsDatum = vHistorie.AHIAenderungsDatum;
                        vHistorie = null;
                        var vBenutzerInsert = vBenutzerRepo.Insert(pBenutzer);
                        // The row is saved first; the following Update then encrypts the password
                        // with the new ID and reapplies the stored creator data.
                        pContextApplikation.SaveChanges();
                        Update(pContextApplikation, vBenutzerInsert);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);

                    throw;
                }
            }
        }

        /// <summary>
        /// Einen Datenbank-Benutzer einfügen wenn AID-Schussel nicht vorhanden ist oder Schusselwert kleiner als 1 sonnst muttieren
        /// </summary>
        /// <param name="pContextApplikation">Datenbankcontext-Application</param>
        /// <param name="pBenutzer">Datenbank-Objekt AAPMO-Benutzer</param>
        public static void InsertOderUpdate(AOApplikationContextCore pContextApplikation, AAPMOBenutzer pBenutzer)
        {
            // A positive ID means an existing user: ID 0 goes to Insert, ID 3 to Update.
            if (pBenutzer.AAPBEBenutzerID > 0)
            {
                Update(pContextApplikation, pBenutzer);
            }
            else
            {
                Insert(pContextApplikation, pBenutzer);
            }
        }

        /// <summary>
        /// Liste Datenbank-Benutzer einfügen
        /// </summary>
        /// <param name="pContextApplikation">Datenbankcontext-Application</param>
        /// <param name="pListBenutzer">Liste Datenbank-Objekt AAPMO-Benutzer</param>
        public static void InsertList(AOApplikationContextCore pContextApplikation, List<AAPMOBenutzer> pListBenutzer)
        {
            try 
            {
                if (pContextApplikation != null && pListBenutzer != null && pListBenutzer.Count > 0)
                {
                    // One history stamp is taken and shared by every user in the list, so all of
                    // them get identical creator and change data.
                    var vHistorie = ADBHistorie.SetHistorieForInsert();
                    foreach (var benutzer in pListBenutzer)
                    {
                        benutzer.AHIErsteller = vHistorie.AHIErsteller;
                        benutzer.AHIErstellDatum = vHistorie.AHIErstellDatum;
                        benutzer.AHIAenderer = vHistorie.AHIAenderer;
                        benutzer.AHIAenderungsDatum = vHistorie.AHIAenderungsDatum;
                    }
                    vHistorie = null;
                    var vBenutzerRepo = new AOApplikationRepositoryCore(pContextApplikation);
                    // Unlike Insert, this neither assigns IDs nor encrypts passwords; the list is
                    // handed to the repository as given.
                    vBenutzerRepo.InsertList(pListBenutzer);
                }
            } 
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);

                throw;
            }
        }

        /// <summary>
        /// Einen Datenbank-Benutzer löschen
        /// </summary>
        /// <param name="pContextApplikation">Datenbankcontext-Application</param>
        /// <param name="pBenutzer">Datenbank-Objekt AAPMO-Benutzer</param>
        public static void Loeschen(AOApplikationContextCore pContextApplikation, AAPMOBenutzer pBenutzer)
        {
            try 
            {
                // Only users with a positive ID are deleted; other input is ignored without an
                // error.
                if (pContextApplikation != null && pContextApplikation != null && pBenutzer != null && pBenutzer.AAPBEBenutzerID > 0)
                {
                    var vBenutzerRepo = new AOApplikationRepositoryCore(pContextApplikation);
                    vBenutzerRepo.Delete(pBenutzer);
                }
            } 
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);

                throw;
            }
        }
    }
}
