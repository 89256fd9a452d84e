/*
 * Static data-access helpers count, read, insert, update and delete the messages that belong to a
 * transmitter job, using the context the caller passes in. A job is addressed by year (AMAKJJahr)
 * plus job ID (AMATKJobID), and each message within it by AMATKMMeldungID. Insert takes the next
 * message ID from SelectHoechsteMID, and Update calls SelectOne to bring back the stored creator
 * fields. Every write takes its history fields from ADBHistorie. Each method logs the innermost
 * exception through AALGlobalLog and rethrows it; most of them return 0, null or an empty
 * collection, or do nothing, when the context or the key object is null.
 */
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Datenbank
{
  /// <summary>
  /// Diese Klasse dient dem Speichern und Einlesen der Meldungen von Transmitter-Jobs.
  /// </summary>
  public class AMADBLOTransmitterJobKopfMeldung
  {
    /// <summary>
    /// Prüft die Meldung für einen Transmitter-Job, ob sie bereits an den Transmitter gesendet wurde.
    /// "int" = Die Anzahl gefundener Sätze
    /// </summary>
    /// <param name="pContextMandantLohn">Kontext-Datenbankmodell "AOMandantLohnContextCore"</param>
    /// <param name="pTransmitterJobKopf">AMAMOLOTransmitterJobKopf</param>
    /// <param name="pMeldungsTyp">AMAMOLOTransmitterJobKopfMeldung.EnumTransmitterMeldungsTyp</param>
    /// <returns name="int">Anzahl der Sätze. Bei 0 wurden keine Sätze gefunden.</returns>
    /// <exception cref="Exception"></exception>
    public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobKopf pTransmitterJobKopf,
                                 AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp pMeldungsTyp)
    {
      // The result is 0 both when the context or job header is null and when the job has no
      // message of this type.
      int iGefunden = 0;
      try
      {
        if (pContextMandantLohn != null && pTransmitterJobKopf != null)
        {
          // Counts matching rows without change tracking, because the entities are only counted
          // and never edited. AMATKMMeldungsTyp holds the enum's integer value, which is why the
          // parameter is cast. Example: a job with three messages of the requested type and one of
          // another type yields 3.
          iGefunden = (from _transmitterKopfMeldung in pContextMandantLohn.AMAMOLOTransmitterJobKopfMeldung.AsNoTracking()
                       where (_transmitterKopfMeldung.AMAKJJahr == pTransmitterJobKopf.AMAKJJahr) &&
                             (_transmitterKopfMeldung.AMATKJobID == pTransmitterJobKopf.AMATKJobID) &&
                             (_transmitterKopfMeldung.AMATKMMeldungsTyp == (int)pMeldungsTyp)
                       select _transmitterKopfMeldung.AMATKMMeldungID).Count();
        }
        return iGefunden;
      }
      catch (Exception exS)
      {
        // Logs the base exception's text, then rethrows so the caller still sees the failure.
        AALGlobalLog.Write(TraceLevel.Error, exS.GetBaseException().ToString(), true);
        throw exS;
        
      }//Try
    }//CheckExist

    /// <summary>
    /// Liest einen Transmitter-Job(-Meldung)-Kopf-Satz ein.
    /// </summary>
    /// <param name="pContextMandantLohn">Datenbankmodell "AOMandantLohnContextCore"</param>
    /// <param name="pTransmitterJobKopfMeldung">AMAMOLOTransmitterJobKopfMeldung</param>
    /// <returns name="AMAMOLOTransmitterJobKopfMeldung">Ggf. null</returns>
    /// <exception cref="Exception"></exception>
    public static AMAMOLOTransmitterJobKopfMeldung SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobKopfMeldung pTransmitterJobKopfMeldung)
    {
      try
      {
        if (pContextMandantLohn != null && pTransmitterJobKopfMeldung != null)
        {
          // The repository is built over the caller's context, unlike the first SelectAll, which
          // opens its own repository from the global connection string.
          AOMandantRepositoryCore repoMandant = new AOMandantRepositoryCore(pContextMandantLohn);
          // The list is materialised, and the loop returns its first element. If several rows
          // matched year, job ID and message ID, only the first is returned; if none matched, the
          // loop is skipped and null is returned.
          foreach (AMAMOLOTransmitterJobKopfMeldung oneTKMeldung in repoMandant.Select<AMAMOLOTransmitterJobKopfMeldung>(one => one.AMAKJJahr == pTransmitterJobKopfMeldung.AMAKJJahr &&
                                                                                                                                 one.AMATKJobID == pTransmitterJobKopfMeldung.AMATKJobID &&
                                                                                                                                 one.AMATKMMeldungID == pTransmitterJobKopfMeldung.AMATKMMeldungID).ToList())
          {
            return oneTKMeldung;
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
    /// Liest alle Transmitter-Job(-Meldungen)-Kopf-Sätze ein.
    /// </summary>
    /// <param name="pContextMandantLohn">Datenbankmodell "AOMandantLohnContextCore"</param>
    /// <returns name="ObservableCollection<AMAMOLOTransmitterJobKopfMeldung>"></returns>
    /// <exception cref="Exception"></exception>
    public static ObservableCollection<AMAMOLOTransmitterJobKopfMeldung> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
    {
      // This stays empty when the context is null or the table does not exist.
      ObservableCollection<AMAMOLOTransmitterJobKopfMeldung> collTransmitterKopfMeldung = new ObservableCollection<AMAMOLOTransmitterJobKopfMeldung>();
      try
      {
        if (pContextMandantLohn != null)
        {
          // This second repository, opened from the global mandant connection string, is used only
          // for the table-existence check. The rows themselves are read through
          // pContextMandantLohn, and the using block disposes this repository afterwards.
          using (AOMandantRepositoryCore repoLohn = new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString))
          {
            if (repoLohn.TableExist<AMAMOLOTransmitterJobKopfMeldung>())
            {
              // Loads every row of the table, unfiltered and untracked.
              collTransmitterKopfMeldung = new ObservableCollection<AMAMOLOTransmitterJobKopfMeldung>(pContextMandantLohn.AMAMOLOTransmitterJobKopfMeldung.AsNoTracking().ToList());
            }
          }
        }
        return collTransmitterKopfMeldung;
      }
      catch (Exception exS)
      {
        AALGlobalLog.Write(TraceLevel.Error, exS.GetBaseException().ToString(), false);
        throw exS;
      }//Try      
    }//SelectAll

    /// <summary>
    /// Liest alle Transmitter-Job(-Meldungen)-Kopf-Sätze ein.
    /// </summary>
    /// <param name="pContextMandantLohn">Datenbankmodell "AOMandantLohnContextCore"</param>
    /// <returns name="AMAMOLOTransmitterJobKopfMeldung"></returns>
    /// <exception cref="Exception"></exception>
    public static ObservableCollection<AMAMOLOTransmitterJobKopfMeldung> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobKopf pTransmitterJobKopf)
    {
      ObservableCollection<AMAMOLOTransmitterJobKopfMeldung> collTransmitterKopfMeldung = new ObservableCollection<AMAMOLOTransmitterJobKopfMeldung>();

      try
      {
        if (pContextMandantLohn != null)
        {
          // Unlike the overload above, this one does no table-existence check. A null job header
          // returns an empty collection.
          AOMandantRepositoryCore repoLohn = new AOMandantRepositoryCore(pContextMandantLohn);
          if (pTransmitterJobKopf != null)
          {
            // Filters to one year and job and sorts newest first by creation date, with AMATKMCode
            // ascending for equal timestamps. Example: messages created at 10:05 with code B, and
            // at 10:00 with codes C and A, come out as 10:05 B, 10:00 A, 10:00 C.
            IOrderedEnumerable<AMAMOLOTransmitterJobKopfMeldung> eTransmittetKopfMeldung = repoLohn.Select<AMAMOLOTransmitterJobKopfMeldung>().Where(
              (w) => w.AMAKJJahr == pTransmitterJobKopf.AMAKJJahr &&
                     w.AMATKJobID == pTransmitterJobKopf.AMATKJobID
            ).OrderByDescending((o) => o.AHIErstellDatum).ThenBy((o) => o.AMATKMCode);

            collTransmitterKopfMeldung.Clear();
            // The deferred query runs during this enumeration, so any exception it raises is
            // caught by the handler below.
            foreach (AMAMOLOTransmitterJobKopfMeldung one in eTransmittetKopfMeldung)
            {
              collTransmitterKopfMeldung.Add(one);
            }
          }
        }
        return collTransmitterKopfMeldung;
      }
      catch (Exception exS)
      {
        AALGlobalLog.Write(TraceLevel.Error, exS.GetBaseException().ToString(), true);
        throw exS;
      }//Try
    }//SelectAll

    /// <summary>
    /// Gibt die höchste ID (JTKMeldungID) aller Transmitter-Job-Meldung zurück.
    /// </summary>
    /// <param name="pContextMandantLohn">Datenbankmodell "AOMandantLohnContextCore"</param>
    /// <param name="pTransmitterJobKopfMeldung">AMADMLOTransmitterJobKopfMeldung</param>
    /// <returns name="int"></returns>
    /// <exception cref="Exception"></exception>
    public static int SelectHoechsteMID(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobKopfMeldung pTransmitterJobKopfMeldung)
    {
      // This stays 0 when the job has no messages, so the first message inserted for a job gets ID
      // 1.
      int iHighestID = 0;
      try
      {
        if (pContextMandantLohn != null)
        {
          // Only the context is null-checked, so pTransmitterJobKopfMeldung must not be null. The
          // Count check comes first because Max over an empty sequence of int throws instead of
          // returning 0.
          if ((from _transmitterJobKopfMeldung in pContextMandantLohn.AMAMOLOTransmitterJobKopfMeldung
               where (_transmitterJobKopfMeldung.AMAKJJahr == pTransmitterJobKopfMeldung.AMAKJJahr) &&
                     (_transmitterJobKopfMeldung.AMATKJobID == pTransmitterJobKopfMeldung.AMATKJobID)
               select _transmitterJobKopfMeldung.AMATKMMeldungID).Count() > 0)
          {
            // IDs are numbered per year and job, not across the whole table. Example: existing IDs
            // 1, 2 and 5 for the job give 5, so Insert assigns 6.
            iHighestID = (from _transmitterJobKopfMeldung in pContextMandantLohn.AMAMOLOTransmitterJobKopfMeldung
                          where (_transmitterJobKopfMeldung.AMAKJJahr == pTransmitterJobKopfMeldung.AMAKJJahr) &&
                                (_transmitterJobKopfMeldung.AMATKJobID == pTransmitterJobKopfMeldung.AMATKJobID)
                          select _transmitterJobKopfMeldung.AMATKMMeldungID).Max();
          }
        }
        return iHighestID;
      }
      catch (Exception exS)
      {
        AALGlobalLog.Write(TraceLevel.Error, exS.GetBaseException().ToString(), false);
        throw exS;
      }//Try
    }//SelectHoechsteMID

    /// <summary>
    /// Fügt eine Meldung mit der nächsten freien AMATKMMeldungID hinzu.
    /// </summary>
    /// <param name="pContextMandantLohn"></param>
    /// <param name="pTransmitterJobKopfMeldung"></param>
    /// <exception cref="Exception"></exception>
    public static AMAMOLOTransmitterJobKopfMeldung Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobKopfMeldung pTransmitterJobKopfMeldung)
    {
      // This stays null when either argument is null, and then the database is not touched.
      AMAMOLOTransmitterJobKopfMeldung tjKopfMeldung = null;
      if (pContextMandantLohn != null && pTransmitterJobKopfMeldung != null)
      {
        try
        {
          AOMandantRepositoryCore repoLOTransmitterKopfMeldung = new AOMandantRepositoryCore(pContextMandantLohn);
          // Changes the caller's object. Any message ID it already had is overwritten with the
          // job's highest existing ID plus one.
          pTransmitterJobKopfMeldung.AMATKMMeldungID = SelectHoechsteMID(pContextMandantLohn, pTransmitterJobKopfMeldung) + 1;
          // The description is limited to 250 characters before it is written.
          pTransmitterJobKopfMeldung.AMATKMBeschreibung = AALGlobal.TextAbschneiden(pTransmitterJobKopfMeldung.AMATKMBeschreibung, 250);

          // All four history fields are taken from one ADBHistorie object and replace whatever the
          // caller set.
          ADBHistorie histFelder = ADBHistorie.SetHistorieForInsert();
          pTransmitterJobKopfMeldung.AHIErsteller = histFelder.AHIErsteller;
          pTransmitterJobKopfMeldung.AHIErstellDatum = histFelder.AHIErstellDatum;
          pTransmitterJobKopfMeldung.AHIAenderer = histFelder.AHIAenderer;
          pTransmitterJobKopfMeldung.AHIAenderungsDatum = histFelder.AHIAenderungsDatum;
          histFelder = null;
          // The method returns what the repository's Insert returns.
          tjKopfMeldung = repoLOTransmitterKopfMeldung.Insert<AMAMOLOTransmitterJobKopfMeldung>(pTransmitterJobKopfMeldung);
        }
        catch (Exception exS)
        {
          AALGlobalLog.Write(TraceLevel.Error, exS.GetBaseException().ToString(), false);
          throw exS;
        }//Try
      }
      return tjKopfMeldung;
    }//Insert

    /// <summary>
    /// Fügt eine Meldung AMADMLOTransmitterJobKopfMeldung hinzu (insert).
    /// Diese Methode dient vor allem bei der Mandantenanlage, Migration oder dem Datenimport in die Mandantendatenbank.
    /// </summary>
    /// <param name="pContextMandantLohn">Datenbankmodell "AOMandantLohnContextCore"</param>
    /// <param name="pList">List<AMAMOLOTransmitterJobKopfMeldung></param>
    /// <param name="pSetHistorieFelder">Setzt bei true (Standard) die Hisoriefelder neu.</param>
    /// <exception cref="Exception"></exception>
    public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOTransmitterJobKopfMeldung> pList, bool pSetHistorieFelder = true)
    {
      try
      {
        // A null or empty list is ignored without an error.
        if (pContextMandantLohn != null && pList != null && pList.Count > 0)
        {
          // With false, the history values already in the list are kept, so imported rows keep
          // their original creator and dates.
          if (pSetHistorieFelder == true)
          {
            // One ADBHistorie object serves the whole list, so every row gets the same creator,
            // changer and timestamps.
            ADBHistorie histFelder = ADBHistorie.SetHistorieForInsert();
            foreach (AMAMOLOTransmitterJobKopfMeldung oneMeldung in pList)
            {
              oneMeldung.AHIErsteller = histFelder.AHIErsteller;
              oneMeldung.AHIErstellDatum = histFelder.AHIErstellDatum;
              oneMeldung.AHIAenderer = histFelder.AHIAenderer;
              oneMeldung.AHIAenderungsDatum = histFelder.AHIAenderungsDatum;
            }
            histFelder = null;
          }

          AOMandantRepositoryCore repoLohn = new AOMandantRepositoryCore(pContextMandantLohn);
          // Unlike Insert, this assigns no message IDs, so each object must already carry its full
          // key. The history fields were already changed on the caller's objects before this
          // check, even if the table is missing and nothing is inserted.
          if (repoLohn.TableExist<AMAMOLOTransmitterJobKopfMeldung>())
          {
            repoLohn.InsertList<AMAMOLOTransmitterJobKopfMeldung>(pList);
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
    /// Aktualisiert einen Meldung-Satz.
    /// </summary>
    /// <param name="pContextMandantLohn">Datenbankmodell "AOMandantLohnContextCore"</param>
    /// <param name="pTransmitterJobKopfMeldung">AMAMOLOTransmitterJobKopfMeldung</param>
    public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobKopfMeldung pTransmitterJobKopfMeldung, bool pAufrufAusMigrationDB = false)
    {
      if (pContextMandantLohn != null && pTransmitterJobKopfMeldung != null)
      {
        try
        {
          AOMandantRepositoryCore repoLOTransmitterJobKopfMeldung = new AOMandantRepositoryCore(pContextMandantLohn);
          // A year, job ID or message ID of 0 or less ends the method without writing and without
          // an error.
          if (pTransmitterJobKopfMeldung.AMAKJJahr > 0 && pTransmitterJobKopfMeldung.AMATKJobID > 0 && pTransmitterJobKopfMeldung.AMATKMMeldungID > 0)
          {
            // If the passed object has no creator, the stored creator and creation date are copied
            // in through SelectOne, so they are written back unchanged.
            if (string.IsNullOrEmpty(pTransmitterJobKopfMeldung.AHIErsteller))
            {
              AMAMOLOTransmitterJobKopfMeldung _transmitterKopfMeldung = SelectOne(pContextMandantLohn, pTransmitterJobKopfMeldung);
              if (_transmitterKopfMeldung != null)
              {
                pTransmitterJobKopfMeldung.AHIErsteller = _transmitterKopfMeldung.AHIErsteller;
                pTransmitterJobKopfMeldung.AHIErstellDatum = _transmitterKopfMeldung.AHIErstellDatum;
              }//if (_transmitterKopfMeldung != null)
              _transmitterKopfMeldung = null;
            }//if (string.IsNullOrEmpty(pTransmitterJobKopfMeldung.AHIErsteller))

            // Migration callers pass true to keep the changer and change date already on the
            // object.
            if (pAufrufAusMigrationDB == false)
            {
              ADBHistorie histFelder = ADBHistorie.SetHistorieForUpdate();
              // If SetHistorieForUpdate returns null, the object's previous changer values are
              // written.
              if (histFelder != null)
              {
                pTransmitterJobKopfMeldung.AHIAenderer = histFelder.AHIAenderer;
                pTransmitterJobKopfMeldung.AHIAenderungsDatum = histFelder.AHIAenderungsDatum;
                histFelder = null;
              }//if (histFelder != null)
            }

            // Unlike Insert, Update does not truncate the description.
            repoLOTransmitterJobKopfMeldung.Update<AMAMOLOTransmitterJobKopfMeldung>(pTransmitterJobKopfMeldung);
          }
        }
        catch (Exception exS)
        {
          AALGlobalLog.Write(TraceLevel.Error, exS.GetBaseException().ToString(), true);
          throw exS;
        }//Try
      }
    }//Update

    /// <summary>
    /// Löscht alle Meldung-Sätze.
    /// </summary>
    /// <param name="pContextMandantLohn">Datenbankmodell "AOMandantLohnContextCore"</param>
    /// <exception cref="Exception"></exception>
    public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobKopf pTransmitterJobKopf)
    {
      // Deletes every message of one job (year plus job ID), not a single message.
      if (pContextMandantLohn != null && pTransmitterJobKopf != null)
      {
        try
        {
          AOMandantRepositoryCore repoLOTransmitterJobKopfMeldung = new AOMandantRepositoryCore(pContextMandantLohn);
          // A year or job ID of 0 or less skips the delete without an error.
          if (pTransmitterJobKopf.AMAKJJahr > 0 && pTransmitterJobKopf.AMATKJobID > 0)
          {
            repoLOTransmitterJobKopfMeldung.DeleteWhere<AMAMOLOTransmitterJobKopfMeldung>(one => one.AMAKJJahr == pTransmitterJobKopf.AMAKJJahr &&
                                                                                                 one.AMATKJobID == pTransmitterJobKopf.AMATKJobID);
          }
        }
        catch (Exception exS)
        {
          AALGlobalLog.Write(TraceLevel.Error, exS.GetBaseException().ToString(), false);
          throw exS;
        }//Try
      }
    }//Loeschen
  }//class AMADBLOTransmitterJobKopfMeldung
}//namespace
