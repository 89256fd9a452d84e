/*
 * Looks up and stores Plz records, preferring the global in-memory collection AALGlobal.GLListPlz
 * when it holds entries and otherwise querying the system database through a passed or temporary
 * AOSystemContextCore. The single-record and full-list readers fill each record's Gemeinde and
 * Kanton through ASYDBUmwandlungPlzGemeinde and ASYDBKantone, and the full list also builds a
 * DisplayText. The other readers return plain rows from the repository. Writes go through
 * AOSystemRepositoryCore, or, for bulk loads, through either Entity Framework or SqlBulkCopy,
 * depending on the configured database system. Each method logs an exception through AALGlobalLog
 * and then rethrows it.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using System;
using System.Linq;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using EFCore.BulkExtensions;

namespace GalneLor.Datenbank
{
  /// <summary>
  /// Holds only static members, so the only state shared between calls is the global Plz collection
  /// and connection string in AALGlobal.
  /// </summary>
  public class ASYDBPlz
  {
    #region Einlesen und Umwandeln der Plz Daten

    /// <summary>
    /// Liest eine Plz über die Nummer ONrp. Ist die Liste mit allen Plz im Speicher vorhanden,
    /// wird dort gesucht, sonst in der Datenbank.
    /// </summary>
    /// <returns></returns>
    /// <param name="pContextSystem"></param>
    /// <param name="pPlz"></param>
    public static ASYMOPlz SelectOneFromListOrDB(AOSystemContextCore pContextSystem, ASYMOPlz pPlz)
    {
      // Stays null when pPlz is null or no record with the same ASYPZONrp is found.
      ASYMOPlz myPlz = null;

      try
      {
        if (pPlz != null)
        {
          // A null or empty global list counts as not loaded. A loaded list is the only source: a
          // miss there returns null without asking the database, and a hit returns the shared
          // cached instance, so changing it changes the cache.
          if ((AALGlobal.GLListPlz != null) && (AALGlobal.GLListPlz.Count > 0))
          {
            myPlz = AALGlobal.GLListPlz.FirstOrDefault(f => f.ASYPZONrp == pPlz.ASYPZONrp);
          }
          else
          {
            if (pContextSystem != null)
            {
              myPlz = ASYDBPlz.SelectOne(pContextSystem, pPlz);
            }
            else
            {
              // Without a context, one is opened from the global connection string and disposed
              // after the lookup. SelectOne materializes the row and its Gemeinde and Kanton
              // inside this block, so the returned object stays usable after disposal.
              using (AOSystemContextCore myContextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
              {
                AOSystemContextCore.CheckDbConnectionOpen(myContextSystem);
                myPlz = ASYDBPlz.SelectOne(myContextSystem, pPlz);
              }
            }
          }
        }
        return (myPlz);
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
        throw ex;
      }
    }

    /// <summary>
    /// Callers must pass a non-null context, because it is used without a check. A null pPlz gives
    /// null. The query is untracked and matched on ASYPZONrp, and only the first row of the result
    /// is completed and returned.
    /// </summary>
    public static ASYMOPlz SelectOne(AOSystemContextCore pContextSystem, ASYMOPlz pPlz)
    {
      try
      {
        if (pPlz != null)
        {
          foreach (ASYMOPlz one in pContextSystem.ASYMOPlz.AsNoTracking().Where(one => one.ASYPZONrp == pPlz.ASYPZONrp).ToList())
          {
            // Gemeinde is looked up with ASYPZBFSNr as GemeindeNr and Kanton with ASYPZKantonCD in
            // the user's configured language. Because the entity is untracked, these assignments
            // exist only on the returned object and are not written back.
            if (one.Gemeinde == null)
            {
              ASYMOStrukGemeinde myGemeinde = new ASYMOStrukGemeinde() { GemeindeNr = one.ASYPZBFSNr, };
              one.Gemeinde = ASYDBUmwandlungPlzGemeinde.SelectOneFromListOrDB(pContextSystem, myGemeinde);
            }
            if (one.Kanton == null)
            {
              ASYMOKantone myKanton = new ASYMOKantone() { ASYKAKantonCode = one.ASYPZKantonCD };
              one.Kanton = ASYDBKantone.SelectOneFromListOrDB(pContextSystem, myKanton, AALGlobal.GLBenutzerKonfigurationen.Sprache);
            }
            return (one);
          }
        }
        return (null);
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
        throw ex;
      }
    }

    /// <summary>
    /// Prüft erst, ob die Liste mit allen Plz im Speicher vorhanden ist.
    /// </summary>
    /// <param name="pContextSystem"></param>
    /// <returns></returns>
    public static ObservableCollection<ASYMOPlz> SelectAllFromListOrDB(AOSystemContextCore pContextSystem)
    {
      ObservableCollection<ASYMOPlz> pList = new ObservableCollection<ASYMOPlz>();

      try
      {
        // Returns the global collection itself rather than a copy, so callers that add or remove
        // items change the shared cache.
        if ((AALGlobal.GLListPlz != null) && (AALGlobal.GLListPlz.Count > 0))
        {
          return (AALGlobal.GLListPlz);
        }
        else
        {
          if (pContextSystem != null)
          {
            return (SelectAllInclude(pContextSystem));
          }
          else
          {
            // The temporary context is disposed after SelectAllInclude has built the complete
            // collection, so the returned items no longer depend on it.
            using (AOSystemContextCore myContext = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
            {
              AOSystemContextCore.CheckDbConnectionOpen(myContext);
              return (SelectAllInclude(myContext));
            }
          }
        }
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
        throw ex;
      }
    }

    /// <summary>
    /// Hier werden alle Plz ausgelesen.
    /// </summary>
    /// <param name="pContextSystem"></param>
    /// <returns>List (ASYMOPlz model)</returns>
    public static List<ASYMOPlz> SelectAllForXML(AOSystemContextCore pContextSystem)
    {
      List<ASYMOPlz> pList = new List<ASYMOPlz>();

      try
      {
        if (pContextSystem != null)
        {
          AOSystemRepositoryCore myDB = new AOSystemRepositoryCore(pContextSystem);
          // When the table does not exist, an empty list is returned instead of an error. The rows
          // are raw, without Gemeinde, Kanton or DisplayText.
          if (myDB.TableExist<ASYMOPlz>())
          {
            foreach (ASYMOPlz one in pContextSystem.ASYMOPlz.AsNoTracking().ToList())
            {
              pList.Add(one);
            }
          }
        }
        return (pList);
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
        throw ex;
      }
    }


    /// <summary>
    /// Hier werden alle PostleitZahlen ausgelesen und dabei die einzelnen Werte für Kanton und Gemeinde direkt
    /// in die Tabelle reingelesen.
    /// </summary>
    /// <param name="pContextSystem"></param>
    /// <returns></returns>
    public static ObservableCollection<ASYMOPlz> SelectAllInclude(AOSystemContextCore pContextSystem)
    {
      ObservableCollection<ASYMOPlz> pList = new ObservableCollection<ASYMOPlz>();

      try
      {
        if (pContextSystem != null)
        {
          // All rows are read into memory first, so the per-row Gemeinde and Kanton lookups in the
          // loop, which may query the same context, run after this query has finished.
          List<ASYMOPlz> pListPlzOhneInterleave = pContextSystem.ASYMOPlz.AsNoTracking().ToList();

          pList.Clear();
          foreach (var one in pListPlzOhneInterleave)
          {
            if (one.Gemeinde == null)
            {
              ASYMOStrukGemeinde myGemeinde = new ASYMOStrukGemeinde() { GemeindeNr = one.ASYPZBFSNr, };
              one.Gemeinde = ASYDBUmwandlungPlzGemeinde.SelectOneFromListOrDB(pContextSystem, myGemeinde);
            }
            if (one.Kanton == null)
            {
              ASYMOKantone myKanton = new ASYMOKantone() { ASYKAKantonCode = one.ASYPZKantonCD };
              one.Kanton = ASYDBKantone.SelectOneFromListOrDB(pContextSystem, myKanton, AALGlobal.GLBenutzerKonfigurationen.Sprache);
            }
            // DisplayText is reset on every row, so a row with ASYPZPlz 0 or below ends with an
            // empty text. For example, Plz 8000 with ASYPZOrt27 "Musterort" gives "8000 -
            // Musterort".
            one.DisplayText = string.Empty;
            if (one.ASYPZPlz > 0)
            {
              one.DisplayText = one.ASYPZPlz.ToString() + " - " + one.ASYPZOrt27;
            }
            pList.Add(one);
          }
        }
        return (pList);
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
        throw ex;
      }
    }


    /// <summary>
    /// Hier werden die Ortschaften einer PLZ ausgelesen und 
    /// als Liste übergeben.
    /// </summary>
    /// <param name="pContextSystem"></param>
    /// <param name="pPlz"></param>
    /// <returns></returns>
    public static ObservableCollection<string> AlleOrteEinerPlzLesen(AOSystemContextCore pContextSystem, string pPlz)
    {
      ObservableCollection<string> pList = new ObservableCollection<string>();
      pList.Clear();

      try
      {
        // A null or empty string, or a context of null, returns an empty list.
        if ((pContextSystem != null) && (!string.IsNullOrEmpty(pPlz)))
        {
          // A string of at most six characters cannot exceed the Int32 range, so Convert.ToInt32
          // cannot overflow here.
          if ((AALGlobal.IsNumeric(pPlz)) && (pPlz.Length <= 6))
          {
            // Adds one ASYPZOrt27 per row with that Plz, so several records with the same place
            // name give repeated entries.
            foreach (var one in ASYDBPlz.SelectAll(pContextSystem, new ASYMOPlz() { ASYPZPlz = Convert.ToInt32(pPlz), }))
            {
              pList.Add(one.ASYPZOrt27);
            }
          }
        }
        return (pList);
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
        throw ex;
      }
    }

    /// <summary>
    /// Hier wird der erste Eintrag mit der entsprechenden Plz ausgelesen.
    /// </summary>
    /// <param name="pContextSystem"></param>
    /// <param name="pPlz"></param>
    /// <returns></returns>
    public static ASYMOPlz ErsterEintragEinerPlzLesen(AOSystemContextCore pContextSystem, string pPlz)
    {
      ASYMOPlz myPlz = null;

      try
      {
        if ((pContextSystem != null) && (!string.IsNullOrEmpty(pPlz)))
        {
          // The same input checks as AlleOrteEinerPlzLesen apply. Invalid input or no matching row
          // returns null.
          if ((AALGlobal.IsNumeric(pPlz)) && (pPlz.Length <= 6))
          {
            // Takes the first row the repository yields for that Plz. Gemeinde and Kanton are not
            // filled in on this row.
            foreach (var one in ASYDBPlz.SelectAll(pContextSystem, new ASYMOPlz() { ASYPZPlz = Convert.ToInt32(pPlz), }))
            {
              myPlz = one;
              break;
            }
          }
        }
        return (myPlz);
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
        throw ex;
      }
    }

    /// <summary>
    /// Arbeitet die gesamte Tabelle ASYMPlz durch.
    /// Für jeden Datensatz der Tabelle wird ein parameterloser Konstruktor der Model-Klasse aufgerufen.
    /// Er erzeugt die Instanz. Die Funktion SelectAll gibt eine Liste (ObservableCollection(of ASYMPlz)) zurück.
    /// </summary>
    /// <param name="pContextSystem"></param>
    /// <returns>ObservableCollection (ASYMPlz model)</returns>
    public static ObservableCollection<ASYMOPlz> SelectAll(AOSystemContextCore pContextSystem)
    {
      ObservableCollection<ASYMOPlz> pList = new ObservableCollection<ASYMOPlz>();

      try
      {
        if (pContextSystem != null)
        {
          AOSystemRepositoryCore myDB = new AOSystemRepositoryCore(pContextSystem);

          // An unfiltered Select reads the whole table. The rows carry no Gemeinde, Kanton or
          // DisplayText, unlike SelectAllInclude.
          IEnumerable<ASYMOPlz> pListDB = myDB.Select<ASYMOPlz>();

          pList.Clear();
          foreach (var one in pListDB)
          {
            pList.Add(one);
          }
        }
        return (pList);
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
        throw ex;
      }
    }

    /// <summary>
    /// Hier werden alle Einträge mit der gleichen Plz ausgelesen.
    /// </summary>
    /// <param name="pContextSystem"></param>
    /// <param name="pPlz"></param>
    /// <returns>ObservableCollection (ASYMPlz model)</returns>
    public static ObservableCollection<ASYMOPlz> SelectAll(AOSystemContextCore pContextSystem, ASYMOPlz pPlz)
    {
      ObservableCollection<ASYMOPlz> pList = new ObservableCollection<ASYMOPlz>();

      try
      {
        if (pContextSystem != null)
        {
          AOSystemRepositoryCore myDB = new AOSystemRepositoryCore(pContextSystem);

          // Matches on ASYPZPlz rather than ASYPZONrp, so several records can be returned for one
          // Plz. pPlz must be non-null for the filter.
          IEnumerable<ASYMOPlz> pListDB = myDB.Select<ASYMOPlz>(where => where.ASYPZPlz == pPlz.ASYPZPlz);

          pList.Clear();
          foreach (var one in pListDB)
          {
            pList.Add(one);
          }
        }
        return (pList);
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
        throw ex;
      }
    }
    #endregion

    #region Schreiben der Tabelle (Gilt für Insert, Update und Delete)

    /// <summary>
    /// Macht ein Insert in der Tabelle ASYMPLz.
    /// </summary>
    /// <param name="pContextSystem"></param>
    /// <param name="pPlz"></param>
    public static void Insert(AOSystemContextCore pContextSystem, ASYMOPlz pPlz)
    {
      if ((pContextSystem != null) && (pPlz != null))
      {
        try
        {
          // A record whose ASYPZONrp, ASYPZPlzTyp or ASYPZPlz is zero or negative is skipped
          // without an exception, and nothing is inserted.
          if ((pPlz.ASYPZONrp > 0) && (pPlz.ASYPZPlzTyp > 0) && (pPlz.ASYPZPlz > 0))
          {
            AOSystemRepositoryCore myDB = new AOSystemRepositoryCore(pContextSystem);
            myDB.Insert<ASYMOPlz>(pPlz);
          }
        }
        catch (Exception ex)
        {
          AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
          throw ex;
        }
      }
    }

    public static void InsertList(AOSystemContextCore pContextSystem, List<ASYMOPlz> pListPlz)
    {
      try
      {
        // A null or empty list does nothing. Unlike Insert, the items are not checked for positive
        // key values before insertion.
        if ((pContextSystem != null) && (pListPlz != null) && (pListPlz.Count > 0))
        {
          AOSystemRepositoryCore myDB = new AOSystemRepositoryCore(pContextSystem);
          myDB.InsertList<ASYMOPlz>(pListPlz);
        }
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
        throw ex;
      }
    }


    /// <summary>
    /// Macht einen BulkCopy der Datensätze in die Datenbanktabelle.
    /// Für jeden Datenbanktyp gibt es eine eigene Prozedur.
    /// </summary>
    /// <param name="keepNulls"></param>
    /// <param name="reader"></param>
    public static void DoBulkCopy(bool keepNulls, List<ASYMOPlzDB> reader)
    {
      try
      {
        // The configured database system is compared as Int16 against the enum values cast the
        // same way. LOCAL, MYSQ and SLTE insert through Entity Framework, while MSSD and any other
        // value write through SqlBulkCopy.
        Int16 myDatenbankSystem = Convert.ToInt16(AALGlobal.GLDatenbankSystemEnum);
        switch (myDatenbankSystem)
        {
          case (Int16)AALGlobal.GLEnumDatenbankSystem.LOCAL:
            {
              // Copies the eight columns from each ASYMOPlzDB row into a new ASYMOPlz entity,
              // because the Entity Framework insert works on ASYMOPlz.
              List<ASYMOPlz> myList = reader.Select(x => new ASYMOPlz
              {
                ASYPZONrp = x.ASYPZONrp,
                ASYPZPlzTyp = x.ASYPZPlzTyp,
                ASYPZPlz = x.ASYPZPlz,
                ASYPZPlzZusatz = x.ASYPZPlzZusatz,
                ASYPZOrt18 = x.ASYPZOrt18,
                ASYPZOrt27 = x.ASYPZOrt27,
                ASYPZKantonCD = x.ASYPZKantonCD,
                ASYPZBFSNr = x.ASYPZBFSNr,
              }).ToList();
              // The context is created here and disposed at the end of the using block.
              // SaveChanges runs on the same context right after InsertList, before disposal.
              AOSystemContextCore myContextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString);
              using (myContextSystem)
              {
                ASYDBPlz.InsertList(myContextSystem, myList);
                myContextSystem.SaveChanges();
              }
            }
            break;
          case (Int16)AALGlobal.GLEnumDatenbankSystem.MSSD:
            {
              // SqlBulkCopy bypasses Entity Framework and the key checks in Insert. Without column
              // mappings it matches columns by position, so the DataTable built by Ext_ToDataTable
              // must list its columns in the order of the ASYPlz table.
              SqlBulkCopy sbc = new SqlBulkCopy(AALGlobal.GLDatenbankSystemConnectionString);
              using (sbc)
              {
                sbc.DestinationTableName = "ASYPlz";
                sbc.WriteToServer(reader.Ext_ToDataTable());
              }
            }
            break;
          case (Int16)AALGlobal.GLEnumDatenbankSystem.MYSQ:
            {
              List<ASYMOPlz> myList = reader.Select(x => new ASYMOPlz
              {
                ASYPZONrp = x.ASYPZONrp,
                ASYPZPlzTyp = x.ASYPZPlzTyp,
                ASYPZPlz = x.ASYPZPlz,
                ASYPZPlzZusatz = x.ASYPZPlzZusatz,
                ASYPZOrt18 = x.ASYPZOrt18,
                ASYPZOrt27 = x.ASYPZOrt27,
                ASYPZKantonCD = x.ASYPZKantonCD,
                ASYPZBFSNr = x.ASYPZBFSNr,
              }).ToList();
              AOSystemContextCore myContextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString);
              using (myContextSystem)
              {
                ASYDBPlz.InsertList(myContextSystem, myList);
                myContextSystem.SaveChanges();
              }
            }
            break;
          case (Int16)AALGlobal.GLEnumDatenbankSystem.SLTE:
            {
              List<ASYMOPlz> myList = reader.Select(x => new ASYMOPlz
              {
                ASYPZONrp = x.ASYPZONrp,
                ASYPZPlzTyp = x.ASYPZPlzTyp,
                ASYPZPlz = x.ASYPZPlz,
                ASYPZPlzZusatz = x.ASYPZPlzZusatz,
                ASYPZOrt18 = x.ASYPZOrt18,
                ASYPZOrt27 = x.ASYPZOrt27,
                ASYPZKantonCD = x.ASYPZKantonCD,
                ASYPZBFSNr = x.ASYPZBFSNr,
              }).ToList();
              AOSystemContextCore myContextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString);
              using (myContextSystem)
              {
                ASYDBPlz.InsertList(myContextSystem, myList);
                myContextSystem.SaveChanges();
              }
            }
            break;
          default:
            {
              // Any database system value not named above takes the same SqlBulkCopy path as MSSD.
              using (SqlBulkCopy sbc = new SqlBulkCopy(AALGlobal.GLDatenbankSystemConnectionString))
              {
                sbc.DestinationTableName = "ASYPlz";
                sbc.WriteToServer(reader.Ext_ToDataTable());
              }
            }
            break;
        }
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
        throw ex;
      }
    }

    /// <summary>
    /// Löscht den Datensatz in der Tabelle ASYMPlz.
    /// </summary>
    /// <param name="pContextSystem"></param>
    /// <param name="pPlz"></param>
    public static void Loeschen(AOSystemContextCore pContextSystem, ASYMOPlz pPlz)
    {
      if ((pContextSystem != null) && (pPlz != null))
      {
        try
        {
          AOSystemRepositoryCore myDB = new AOSystemRepositoryCore(pContextSystem);
          // Only a record with a positive ASYPZONrp is deleted. For zero or negative values the
          // call does nothing.
          if (pPlz.ASYPZONrp > 0)
          {
            myDB.Delete<ASYMOPlz>(pPlz);
          }
        }
        catch (Exception ex)
        {
          AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
          throw ex;
        }
      }
    }
    #endregion
  }
}
