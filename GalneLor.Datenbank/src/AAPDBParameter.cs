/*
 * Reads and writes application parameters, which are key/value records keyed by AAPPACode, in the
 * application database. The public get and set methods each open their own context on the global
 * connection string and check its connection. They then use SelectOne to find the record with the
 * given code, and the setter routes to Update or Insert and saves. Update and Insert fill the
 * history fields (creator and changer, with their dates) before handing the record to the
 * repository. SelectOne, Update, Insert, InsertList and Loeschen log any exception at error level
 * through AALGlobalLog and rethrow it.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq.Expressions;
using GalneLor.Model;
using GalneLor.Global;

namespace GalneLor.Datenbank
{
  public static class AAPDBParameter
  {
    #region Applikations - Parameterwerte

    /// <summary>
    /// Returns an empty string when no record has this code or its value is null or empty, so a
    /// caller cannot tell a missing parameter from an empty one.
    /// </summary>
    public static string GetApplikationDBParameter(string key)
    {
      string lWert = "";

      // The lookup matches on the code alone, so only the code matters on this probe object.
      AAPMOParameter lParameter = new AAPMOParameter();
      lParameter.AAPPACode = key;
      lParameter.AAPPAWert = "";

      //Lese Datenbankparameter
      using (AOApplikationContextCore lContextApplikation = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
      {
        AOApplikationContextCore.CheckDbConnectionOpen(lContextApplikation);
        AAPMOParameter lDBParameter = SelectOne(lContextApplikation, lParameter);

        if (lDBParameter != null)
        {
          // Only values with at least one character are returned.
          if (!String.IsNullOrEmpty(lDBParameter.AAPPAWert))
          {
            lWert = lDBParameter.AAPPAWert;
          }
        }

      }

      return lWert;

    }

    /// <summary>
    /// Updates the record if one with this code exists, otherwise inserts it, then commits with
    /// SaveChanges. Within this class it is the only method that calls SaveChanges; the other data
    /// methods work on a context the caller passes in.
    /// </summary>
    public static void SetApplikationDPParameter(string key, string wert)
    {
      //Schreibe Datenbankparameter
      AAPMOParameter lParameter = new AAPMOParameter();
      lParameter.AAPPACode = key;
      lParameter.AAPPAWert = wert;

      using (AOApplikationContextCore lContextApplikation = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
      {
        AOApplikationContextCore.CheckDbConnectionOpen(lContextApplikation);
        if (SelectOne(lContextApplikation, lParameter) != null)
        {
          // Update looks the record up again by code to copy its creator fields, so the stored
          // creation history is kept.
          Update(lContextApplikation, lParameter);
        }
        else
        {
          Insert(lContextApplikation, lParameter);
        }
        lContextApplikation.SaveChanges();
      }
    }

    /// <summary>
    /// Matches on AAPPACode only and returns the first record the repository yields; if several
    /// records share a code, only that first one is returned. A null context or parameter returns
    /// null without querying.
    /// </summary>
    public static AAPMOParameter SelectOne(AOApplikationContextCore pContextApplikation, AAPMOParameter pParameter)
    {
      try
      {
        if (pContextApplikation != null && pParameter != null)
        {
          AOApplikationRepositoryCore lApplikations_Repository = new AOApplikationRepositoryCore(pContextApplikation);

          //vorhandenen Parameter ermitteln
          foreach (AAPMOParameter LDB_REC in lApplikations_Repository.Select<AAPMOParameter>(one => one.AAPPACode == pParameter.AAPPACode))
          {
            return LDB_REC;
          }
        }
        return null;
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        throw ex;
      }
    }

    /// <summary>
    /// Does nothing when the context or parameter is null or the code is empty. Creator fields are
    /// taken from the stored record when one is found, and change fields from the history object,
    /// replacing what the caller set.
    /// </summary>
    public static void Update(AOApplikationContextCore pContextApplikation, AAPMOParameter pParameter)
    {
      if (pContextApplikation != null && pParameter != null)
      {
        if (!String.IsNullOrEmpty(pParameter.AAPPACode))
        {
          try
          {
            AOApplikationRepositoryCore lApplikations_Repository = new AOApplikationRepositoryCore(pContextApplikation);

            //History
            AAPMOParameter lDB_ExistingRecord = SelectOne(pContextApplikation, pParameter);
            if (lDB_ExistingRecord != null)
            {
              pParameter.AHIErsteller = lDB_ExistingRecord.AHIErsteller;
              pParameter.AHIErstellDatum = lDB_ExistingRecord.AHIErstellDatum;
              lDB_ExistingRecord = null;
            }

            ADBHistorie lHistorie = ADBHistorie.SetHistorieForUpdate();
            // When no history object comes back, the change fields keep whatever pParameter
            // already carried.
            if (lHistorie != null)
            {
              pParameter.AHIAenderer = lHistorie.AHIAenderer;
              pParameter.AHIAenderungsDatum = lHistorie.AHIAenderungsDatum;
              lHistorie = null;
            }

            //Update Parameter in Datenbank
            lApplikations_Repository.Update(pParameter);
          }
          catch (Exception ex)
          {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            throw ex;
          }
        }
      }
    }

    /// <summary>
    /// Does nothing when the context or parameter is null or the code is empty. All four history
    /// fields come from one insert history object, so a new record starts with matching creator and
    /// changer values.
    /// </summary>
    public static void Insert(AOApplikationContextCore pContextApplikation, AAPMOParameter pParameter)
    {
      if (pContextApplikation != null && pParameter != null)
      {
        if (!String.IsNullOrEmpty(pParameter.AAPPACode))
        {
          try
          {

            AOApplikationRepositoryCore lApplikations_Repository = new AOApplikationRepositoryCore(pContextApplikation);

            //History
            ADBHistorie lHistorie = ADBHistorie.SetHistorieForInsert();
            pParameter.AHIErsteller = lHistorie.AHIErsteller;
            pParameter.AHIErstellDatum = lHistorie.AHIErstellDatum;
            pParameter.AHIAenderer = lHistorie.AHIAenderer;
            pParameter.AHIAenderungsDatum = lHistorie.AHIAenderungsDatum;
            lHistorie = null;

            //Parameter in Datenbank schreiben
            lApplikations_Repository.Insert(pParameter);
          }
          catch (Exception ex)
          {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            throw ex;
          }
        }
      }
    }

    /// <summary>
    /// Hands the list to the repository unchanged. Unlike Insert, it sets no history fields and
    /// checks no codes. A null or empty list does nothing.
    /// </summary>
    public static void InsertList(AOApplikationContextCore pContextApplikation, List<AAPMOParameter> pList)
    {
      try
      {
        if (pContextApplikation != null && pList != null && pList.Count > 0)
        {
          AOApplikationRepositoryCore lApplikations_Repository = new AOApplikationRepositoryCore(pContextApplikation);

          //Parameter in Datenbank schreiben
          lApplikations_Repository.InsertList(pList);
        }
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        throw ex;
      }
    }

    /// <summary>
    /// Deletes by the passed object without looking it up first; an empty code is skipped silently.
    /// </summary>
    public static void Loeschen(AOApplikationContextCore pContextApplikation, AAPMOParameter pParameter)
    {
      if (pContextApplikation != null && pParameter != null)
      {
        //prüfe Code
        if (!String.IsNullOrEmpty(pParameter.AAPPACode))
        {
          try
          {
            AOApplikationRepositoryCore lApplikations_Repository = new AOApplikationRepositoryCore(pContextApplikation);

            //lösche aus Datenbank
            lApplikations_Repository.Delete(pParameter);
          }
          catch (Exception ex)
          {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            throw ex;
          }
        }
      }
    }

    #endregion
  }
}
