/*
 * Reads and writes key/value parameter rows (AMAMOParameter, key in AMAPACode, value in AMAPAWert)
 * in the client database named by AALGlobal.GLDatenbankMandantConnectionString. The first three
 * public methods each open their own context and build a parameter object holding only the key and
 * value. They then use SelectOne to choose between Update and Insert, and call SaveChanges
 * themselves. The remaining methods work on a context the caller owns, stamp audit fields from
 * ADBHistorie, and hand the entity to AOMandantRepositoryCore, logging and rethrowing any
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.EntityFrameworkCore;

using GalneLor.Model;
using GalneLor.Global;

namespace GalneLor.Datenbank;

public class AMADBParameter
{
    #region AMADBParameter public methods

    /// <summary>
    /// Fortlaufende Parameterwert ermitteln und zurückgeben
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static int GetAndSetWert(string key) {
        // Starting at 0 means a missing key or an empty stored value makes the first call return
        // 1.
        int retValue = 0;

        AMAMOParameter amaParameter = new AMAMOParameter {
            AMAPACode = key
        };

        AMAMOParameter amaResult = null;
        using (AOMandantLohnContextCore aOMandantLohnContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString)) {
            // Serializable isolation keeps the read of the counter and its write isolated from
            // other transactions until Commit, so two concurrent callers cannot both commit the
            // same next number.
            using var transaction = aOMandantLohnContext.Database.BeginTransaction(System.Data.IsolationLevel.Serializable);
            amaResult = AMADBParameter.SelectOne(aOMandantLohnContext, amaParameter);
            if (null != amaResult && amaResult.AMAPAWert.Length > 0) {
                // Throws if the stored text is not a valid int, for example "abc" or a value
                // beyond int range.
                retValue = Convert.ToInt32(amaResult.AMAPAWert);
            }

            // Example: stored "41" gives retValue 41, incremented to 42, which is written back as
            // "42" and returned.
            retValue++;
            amaParameter.AMAPAWert = retValue.ToString();
            if (null != amaResult) {
                // The new object, not amaResult, is passed. Update then copies the creator fields
                // from the stored row because they are blank here.
                AMADBParameter.Update(aOMandantLohnContext, amaParameter);
            } else {
                AMADBParameter.Insert(aOMandantLohnContext, amaParameter);
            }

            // Changes are saved before Commit. If anything throws first, the transaction is
            // disposed without Commit and the counter stays unchanged.
            aOMandantLohnContext.SaveChanges();
            transaction.Commit();
        }

        return retValue;
    }

    /// <summary>
    /// Mandant DB Parameter auslesen
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static string GetMandantDBParameter(string key) {
        // Returns "" both when the key is absent and when its value is empty, so callers cannot
        // tell these cases apart.
        string strRetValue = "";

        // Only AMAPACode matters for the lookup. The empty value is never written.
        AMAMOParameter amaParameter = new AMAMOParameter {
            AMAPACode = key,
            AMAPAWert = ""
        };

        AMAMOParameter amaResult = null;
        using (AOMandantLohnContextCore aomContextMandantStaticLibrary = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString)) {
            amaResult = AMADBParameter.SelectOne(aomContextMandantStaticLibrary, amaParameter);
        }

        if ((null != amaResult) && (amaResult.AMAPAWert.Length > 0)) {
            strRetValue = amaResult.AMAPAWert;
        }

        return strRetValue;
    }

    /// <summary>
    /// Mandant DB Parameter setzen
    /// </summary>
    /// <param name="key"></param>
    /// <param name="wert"></param>
    /// <param name="pMandantID"></param>
    public static void SetMandantDBParameter(string key, string wert, int pMandantID) {
        AMAMOParameter pParameter = new AMAMOParameter {
            AMAPACode = key,
            AMAPAWert = wert
        };

        using (AOMandantLohnContextCore aomContextMandantStaticLibrary = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString)) {
            // Unlike GetAndSetWert, there is no transaction here, so the lookup and the write are
            // separate steps.
            AOMandantLohnContextCore.CheckDbConnectionOpen(aomContextMandantStaticLibrary);

                // Upsert: an existing key is overwritten with wert, and a new key is inserted with
                // fresh creator stamps.
                if (null != SelectOne(aomContextMandantStaticLibrary, pParameter)) {
                    AMADBParameter.Update(aomContextMandantStaticLibrary, pParameter);
                } else {
                    AMADBParameter.Insert(aomContextMandantStaticLibrary, pParameter);
                }
                aomContextMandantStaticLibrary.SaveChanges();
            }
        }
    #endregion

    #region AMADBParameter dynamic methods

    /// <summary>
    /// Parameter einlesen
    /// </summary>
    /// <param name="pContextMandantLohn"></param>
    /// <param name="pParameter"></param>
    /// <returns></returns>
    public static AMAMOParameter SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOParameter pParameter) {
        // Returns the first row whose code matches the key, or null when the context is null or
        // nothing matches. With duplicate codes, which row comes first is not fixed by this code.
        try {
            if (null != pContextMandantLohn) {
                AOMandantRepositoryCore omRepositoryMandantLohn = new AOMandantRepositoryCore(pContextMandantLohn);
                foreach (AMAMOParameter one in omRepositoryMandantLohn.Select<AMAMOParameter>(t => t.AMAPACode == pParameter.AMAPACode)) {
                    return one;
                }
            }
            return null;
        } catch (Exception ex) {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            throw ex;
        }
    }

    /// <summary>
    /// Parameter einlesen
    /// </summary>
    /// <param name="pContextMandantLohn"></param>
    /// <returns></returns>
    public static System.Collections.ObjectModel.ObservableCollection<AMAMOParameter> SelectAll(AOMandantLohnContextCore pContextMandantLohn) {
        // Returns an empty collection when the context is null or the parameter table does not
        // exist. Otherwise it returns all rows ordered by AMAPACode.
        System.Collections.ObjectModel.ObservableCollection<AMAMOParameter> ListRetVal = new System.Collections.ObjectModel.ObservableCollection<AMAMOParameter>();
        try {
            if (null != pContextMandantLohn) {
                AOMandantRepositoryCore omRepositoryMandantLohn = new AOMandantRepositoryCore(pContextMandantLohn);
                if (omRepositoryMandantLohn.TableExist<AMAMOParameter>()) {
                    IEnumerable<AMAMOParameter> ListOne = omRepositoryMandantLohn.Select<AMAMOParameter>(orderBy => orderBy.AMAPACode);
                    ListRetVal.Clear();
                    foreach (AMAMOParameter one in ListOne) {
                        ListRetVal.Add(one);
                    }
                }
            }
            return ListRetVal;
        } catch (Exception ex) {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }

    /// <summary>
    /// Parameter aktualisieren
    /// </summary>
    /// <param name="pContextMandantLohn"></param>
    /// <param name="pParameter"></param>
    public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOParameter pParameter) {
        // Does nothing, without error, when the context is null or the key is empty.
        if ((null != pContextMandantLohn) && (!string.IsNullOrEmpty(pParameter.AMAPACode))) {
            try {
                AOMandantRepositoryCore omRepositoryMandantLohn = new AOMandantRepositoryCore(pContextMandantLohn);
                ADBHistorie dbHistorieOne;

                // A caller that only sets code and value leaves the creator fields blank. Copying
                // them from the stored row keeps the original creator and creation date instead of
                // overwriting them with blanks.
                if (string.IsNullOrEmpty(pParameter.AHIErsteller)) {
                    AMAMOParameter mandantMOOne = AMADBParameter.SelectOne(pContextMandantLohn, pParameter);
                    if (null != mandantMOOne) {
                        pParameter.AHIErsteller = mandantMOOne.AHIErsteller;
                        pParameter.AHIErstellDatum = mandantMOOne.AHIErstellDatum;
                        mandantMOOne = null;
                    }
                }
                // The change stamp comes from ADBHistorie. If it returns null, the change fields
                // keep whatever pParameter already held.
                dbHistorieOne = ADBHistorie.SetHistorieForUpdate();
                if (null != dbHistorieOne) {
                    pParameter.AHIAenderer = dbHistorieOne.AHIAenderer;
                    pParameter.AHIAenderungsDatum = dbHistorieOne.AHIAenderungsDatum;
                    dbHistorieOne = null;
                }

                omRepositoryMandantLohn.Update(pParameter);
            } catch (Exception ex) {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }
    }

    /// <summary>
    /// Parameter einfügen
    /// </summary>
    /// <param name="pContextMandantLohn"></param>
    /// <param name="pParameter"></param>
    public static void Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOParameter pParameter) {
        // Skipped silently for a null context or empty key. Creator and changer are both taken
        // from the same insert stamp, so a new row starts with identical creation and change
        // values.
        if ((null != pContextMandantLohn) && (!string.IsNullOrEmpty(pParameter.AMAPACode))) {
            try {
                AOMandantRepositoryCore omRepositoryMandantLohn = new AOMandantRepositoryCore(pContextMandantLohn);
                ADBHistorie dbHistorieOne = ADBHistorie.SetHistorieForInsert();

                pParameter.AHIErsteller = dbHistorieOne.AHIErsteller;
                pParameter.AHIErstellDatum = dbHistorieOne.AHIErstellDatum;
                pParameter.AHIAenderer = dbHistorieOne.AHIAenderer;
                pParameter.AHIAenderungsDatum = dbHistorieOne.AHIAenderungsDatum;
                dbHistorieOne = null;

                omRepositoryMandantLohn.Insert(pParameter);
            } catch (Exception ex) {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }
    }

    /// <summary>
    /// Einträge einfügen
    /// </summary>
    /// <param name="pContextMandantLohn"></param>
    /// <param name="pListParameter"></param>
    public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOParameter> pListParameter) {
        try {
            if ((null != pContextMandantLohn) && (null != pListParameter) && (pListParameter.Count > 0)) {
                // One stamp is shared by all items, so every row in the batch gets the same
                // creator, changer and timestamps.
                ADBHistorie dbHistorieOne = ADBHistorie.SetHistorieForInsert();
                foreach (AMAMOParameter amoMandantOne in pListParameter) {
                    amoMandantOne.AHIErsteller = dbHistorieOne.AHIErsteller;
                    amoMandantOne.AHIErstellDatum = dbHistorieOne.AHIErstellDatum;
                    amoMandantOne.AHIAenderer = dbHistorieOne.AHIAenderer;
                    amoMandantOne.AHIAenderungsDatum = dbHistorieOne.AHIAenderungsDatum;
                }
                dbHistorieOne = null;

                AOMandantRepositoryCore omRepositoryMandantLohn = new AOMandantRepositoryCore(pContextMandantLohn);
                // If the parameter table does not exist, nothing is inserted and no error is
                // raised, although the items have already been stamped.
                if (omRepositoryMandantLohn.TableExist<AMAMOParameter>()) {
                    omRepositoryMandantLohn.InsertList(pListParameter);
                }
            }
        } catch (Exception ex) {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }

    /// <summary>
    /// Parameter löschen
    /// </summary>
    /// <param name="pContextMandantLohn"></param>
    /// <param name="pParameter"></param>
    public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOParameter pParameter) {
        // Deletes the given entity. It is skipped silently when the context is null or the key is
        // empty.
        if ((null != pContextMandantLohn) && (!string.IsNullOrEmpty(pParameter.AMAPACode))) {
            try {
                AOMandantRepositoryCore omRepositoryMandantLohn = new AOMandantRepositoryCore(pContextMandantLohn);
                omRepositoryMandantLohn.Delete<AMAMOParameter>(pParameter);
            } catch (Exception ex) {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }
    }
    #endregion
}
