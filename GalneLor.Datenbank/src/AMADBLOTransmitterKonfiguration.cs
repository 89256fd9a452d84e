/*
 * Static data-access helpers read, insert and update transmitter configuration records, each
 * identified by AMATKVersionID, through repositories built over the caller's context. Insert and
 * Update cut the endpoint URL to 700 characters and fill the history fields from ADBHistorie.
 * Update calls SelectOne to restore the stored creator when the passed object has none. Each
 * method logs the innermost exception through AALGlobalLog and rethrows it.
 */
using GalneLor.Global;
using GalneLor.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Datenbank
{
  /// <summary>
  /// Diese Klasse dient dem Speichern und Einlesen der Transmitter-Konfiguration.
  /// </summary>
  public class AMADBLOTransmitterKonfiguration
  {
    /// <summary>
    /// Liest einen Transmitter-Konfiguration-Satz ein.
    /// </summary>
    /// <param name="pContextMandantLohn">Datenbankmodell "AOMandantLohnContextCore"</param>
    /// <param name="pTransmitterKonfiguration">AMAMOLOTransmitterKonfiguration</param>
    /// <returns name="AMAMOLOTransmitterKonfiguration">Ggf. null</returns>
    /// <exception cref="Exception"></exception>
    public static AMAMOLOTransmitterKonfiguration SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterKonfiguration pTransmitterKonfiguration)
    {
      try
      {
        // Only the context is null-checked, so pTransmitterKonfiguration must not be null.
        // Otherwise the filter throws when the query runs, and that exception is logged and
        // rethrown.
        if (pContextMandantLohn != null)
        {
          AOMandantRepositoryCore repoMandant = new AOMandantRepositoryCore(pContextMandantLohn);
          // Matches on the version ID alone. The first match is returned, or null when the list is
          // empty.
          foreach (AMAMOLOTransmitterKonfiguration oneTKonfig in repoMandant.Select<AMAMOLOTransmitterKonfiguration>(one => one.AMATKVersionID == pTransmitterKonfiguration.AMATKVersionID).ToList())
          {
            return oneTKonfig;
          }
        }
        return null;
      }
      catch (Exception exS)
      {
        AALGlobalLog.Write(TraceLevel.Error, exS.GetBaseException().ToString(), true);
        throw exS;
        
      }//Try
    }//SelectOne

    /// <summary>
    /// Liest alle Transmitter-Konfiguration-Sätze ein.
    /// </summary>
    /// <param name="pContextMandantLohn">Datenbankmodell "AOMandantLohnContextCore"</param>
    /// <returns name="AMAMOLOTransmitterKonfiguration"></returns>
    /// <exception cref="Exception"></exception>
    public static ObservableCollection<AMAMOLOTransmitterKonfiguration> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
    {
      ObservableCollection<AMAMOLOTransmitterKonfiguration> collTransmitterKonfiguration = new ObservableCollection<AMAMOLOTransmitterKonfiguration>();
      try
      {
        if (pContextMandantLohn != null)
        {
          AOMandantRepositoryCore repoLohn = new AOMandantRepositoryCore(pContextMandantLohn);
          // If the table does not exist, the result is an empty collection instead of an error.
          if (repoLohn.TableExist<AMAMOLOTransmitterKonfiguration>())
          {
            // Sorts the newest version first. Example: versions 1, 3 and 2 come back as 3, 2, 1.
            IOrderedEnumerable<AMAMOLOTransmitterKonfiguration> eLOTransmittetKonfig = repoLohn.Select<AMAMOLOTransmitterKonfiguration>().OrderByDescending((o) => o.AMATKVersionID);

            collTransmitterKonfiguration.Clear();
            foreach (AMAMOLOTransmitterKonfiguration one in eLOTransmittetKonfig)
            {
              collTransmitterKonfiguration.Add(one);
            }
          }
        }
        return collTransmitterKonfiguration;
      }
      catch (Exception exS)
      {
        AALGlobalLog.Write(TraceLevel.Error, exS.GetBaseException().ToString(), false);
        throw exS;
      }//Try
    }//SelectAll

    /// <summary>
    /// Fügt einen Konfiguration-Satz hinzu.
    /// </summary>
    /// <param name="pContextMandantLohn"></param>
    /// <param name="pTransmitterKonfiguration"></param>
    /// <exception cref="Exception"></exception>
    public static AMAMOLOTransmitterKonfiguration Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterKonfiguration pTransmitterKonfiguration)
    {
      AMAMOLOTransmitterKonfiguration tjKonfig = null;
      // Returns null without touching the database when either argument is null.
      if (pContextMandantLohn != null && pTransmitterKonfiguration != null)
      {
        try
        {
          AOMandantRepositoryCore repoLOTransmitterKonfiguration = new AOMandantRepositoryCore(pContextMandantLohn);
          // No key is generated here, unlike message inserts, so AMATKVersionID is stored exactly
          // as the caller set it.
          pTransmitterKonfiguration.AMATKEndpointUrl = AALGlobal.TextAbschneiden(pTransmitterKonfiguration.AMATKEndpointUrl, 700);

          // All four history fields come from one ADBHistorie object and replace the caller's
          // values.
          ADBHistorie histFelder = ADBHistorie.SetHistorieForInsert();
          pTransmitterKonfiguration.AHIErsteller = histFelder.AHIErsteller;
          pTransmitterKonfiguration.AHIErstellDatum = histFelder.AHIErstellDatum;
          pTransmitterKonfiguration.AHIAenderer = histFelder.AHIAenderer;
          pTransmitterKonfiguration.AHIAenderungsDatum = histFelder.AHIAenderungsDatum;
          histFelder = null;
          tjKonfig = repoLOTransmitterKonfiguration.Insert<AMAMOLOTransmitterKonfiguration>(pTransmitterKonfiguration);
        }
        catch (Exception exS)
        {
          AALGlobalLog.Write(TraceLevel.Error, exS.GetBaseException().ToString(), false);
          throw exS;
        }//Try
      }
      return tjKonfig;
    }//Insert

    /// <summary>
    /// Fügt eine Konfiguration AMAMOLOTransmitterKonfiguration hinzu (insert).
    /// Diese Methode dient vor allem bei der Mandantenanlage, Migration oder dem Datenimport in die Mandantendatenbank.
    /// </summary>
    /// <param name="pContextMandantLohn">Datenbankmodell "AOMandantLohnContextCore"</param>
    /// <param name="pList">List<AMADMLOTransmitterKonfiguration></param>
    /// <param name="pSetHistorieFelder">Setzt bei true (Standard) die Hisoriefelder neu.</param>
    /// <exception cref="Exception"></exception>
    public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOTransmitterKonfiguration> pList, bool pSetHistorieFelder = true)
    {
      try
      {
        // A null or empty list is skipped without an error.
        if (pContextMandantLohn != null && pList != null && pList.Count > 0)
        {
          // With false, the history values already in the list are kept for imported rows.
          if (pSetHistorieFelder == true)
          {
            ADBHistorie histFelder = ADBHistorie.SetHistorieForInsert();
            foreach (AMAMOLOTransmitterKonfiguration oneKonfig in pList)
            {
              oneKonfig.AHIErsteller = histFelder.AHIErsteller;
              oneKonfig.AHIErstellDatum = histFelder.AHIErstellDatum;
              oneKonfig.AHIAenderer = histFelder.AHIAenderer;
              oneKonfig.AHIAenderungsDatum = histFelder.AHIAenderungsDatum;
            }
            histFelder = null;
          }

          AOMandantRepositoryCore repoLohn = new AOMandantRepositoryCore(pContextMandantLohn);
          // The history fields are set before this check, so they change on the caller's objects
          // even when the table is missing. Endpoint URLs in the list are not truncated here,
          // unlike in Insert and Update.
          if (repoLohn.TableExist<AMAMOLOTransmitterKonfiguration>())
          {
            repoLohn.InsertList<AMAMOLOTransmitterKonfiguration>(pList);
          }
        }
      }
      catch (Exception exS)
      {
        AALGlobalLog.Write(TraceLevel.Error, exS.GetBaseException().ToString(), false);
        throw exS;
      }//Try
    }//InsertList

        /// <summary>
        /// Aktualisiert einen Konfiguration-Satz.
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankmodell "AOMandantLohnContextCore"</param>
        /// <param name="pTransmitterKonfiguration">AMAMOLOTransmitterKonfiguration</param>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterKonfiguration pTransmitterKonfiguration, bool pAufrufAusMigrationDB = false)
    {
      if (pContextMandantLohn != null && pTransmitterKonfiguration != null)
      {
        try
        {
          AOMandantRepositoryCore repoLOTransmitterJobKonfiguration = new AOMandantRepositoryCore(pContextMandantLohn);
          // A version ID of 0 or less ends the method without writing and without an error.
          if (pTransmitterKonfiguration.AMATKVersionID > 0)
          {
            // A missing creator is filled from the stored row found by SelectOne, so the creator
            // and creation date are written back unchanged.
            if (string.IsNullOrEmpty(pTransmitterKonfiguration.AHIErsteller))
            {
              AMAMOLOTransmitterKonfiguration _transmitterKonfiguration = SelectOne(pContextMandantLohn, pTransmitterKonfiguration);
              if (_transmitterKonfiguration != null)
              {
                pTransmitterKonfiguration.AHIErsteller = _transmitterKonfiguration.AHIErsteller;
                pTransmitterKonfiguration.AHIErstellDatum = _transmitterKonfiguration.AHIErstellDatum;
              }//if (_transmitterKonfiguration != null)
              _transmitterKonfiguration = null;
            }//if (string.IsNullOrEmpty(pTransmitterKonfiguration.AHIErsteller))

            // Migration callers pass true to keep the changer fields already on the object.
            if (pAufrufAusMigrationDB == false)
            {
              ADBHistorie histFelder = ADBHistorie.SetHistorieForUpdate();
              if (histFelder != null)
              {
                pTransmitterKonfiguration.AHIAenderer = histFelder.AHIAenderer;
                pTransmitterKonfiguration.AHIAenderungsDatum = histFelder.AHIAenderungsDatum;
                histFelder = null;
              }//if (histFelder != null)
            }

            // Applies the same 700-character limit as Insert just before the write, so an edited
            // URL is cut the same way as a new one.
            pTransmitterKonfiguration.AMATKEndpointUrl = AALGlobal.TextAbschneiden(pTransmitterKonfiguration.AMATKEndpointUrl, 700);
            repoLOTransmitterJobKonfiguration.Update<AMAMOLOTransmitterKonfiguration>(pTransmitterKonfiguration);
          }
        }
        catch (Exception exS)
        {
          AALGlobalLog.Write(TraceLevel.Error, exS.GetBaseException().ToString(), true);
          throw exS;
        }//Try
      }
    }//Update
  }//class AMADBLOTransmitterKonfiguration
}//namespace
