using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;

namespace GalneLor.Datenbank
{
  /// <summary>
  /// Static data access for the table ASYMOPartnerDetail. Every method returns an empty list or
  /// null, or does nothing, when the context or the record is null. Any exception is logged and
  /// then thrown again to the caller.
  /// </summary>
  public static class ASYDBPartnerDetail
  {
    #region Lesen der Tabelle ASYMOPartnerDetail

    /// <summary>
    /// Arbeitet die gesamte Tabelle ASYMOPartnerDetail durch. Für jeden Datensatz der Tabelle
    /// wird ein parameterloser Konstruktor der Model-Klasse aufgerufen. Er erzeugt die Instanz.
    /// Die Funktion SelectAll gibt eine Liste (ObservableCollection(of ASYMOPartnerDetail)) zurück.
    /// </summary>
    /// <param name="pContextSystem"></param>
    /// <returns>ObservableCollection (ASYMOPartnerDetail model)</returns>
    public static ObservableCollection<ASYMOPartnerDetail> SelectAll(AOSystemContextCore pContextSystem)
    {
      ObservableCollection<ASYMOPartnerDetail> pList = new ObservableCollection<ASYMOPartnerDetail>();

      try
      {
        if (pContextSystem != null)
        {
          // AsNoTracking returns records the context does not track, so changing them saves
          // nothing until they are passed to Update.
          foreach (ASYMOPartnerDetail one in pContextSystem.ASYMOPartnerDetail.AsNoTracking())
          {
            pList.Add(one);
          }
        }
        return (pList);
      }
      catch (Exception ex)
      {
        // The base exception is logged, so the innermost database error reaches the log rather
        // than a wrapper.
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        throw ex;
      }
    }

    /// <summary>
    /// Hier werden alle Partnerzusätze ausgelesen.
    /// </summary>
    /// <param name="pContextSystem"></param>
    /// <returns>List (ASYMOPartnerDetail model)</returns>
    public static List<ASYMOPartnerDetail> SelectAllForXML(AOSystemContextCore pContextSystem)
    {
      List<ASYMOPartnerDetail> pList = new List<ASYMOPartnerDetail>();

      try
      {
        if (pContextSystem != null)
        {
          AOSystemRepositoryCore myDB = new AOSystemRepositoryCore(pContextSystem);
          // The table check lets an export run against a database without this table. The result
          // is then an empty list instead of an exception.
          if (myDB.TableExist<ASYMOPartnerDetail>())
          {
            // ToList reads all rows in one go before the loop, so no query stays open while the
            // list is filled.
            foreach (ASYMOPartnerDetail one in pContextSystem.ASYMOPartnerDetail.AsNoTracking().ToList())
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
    /// Liest den Datensatz mit der gleichen MemoNr aus der Tabelle ASYMOPartnerDetail.
    /// Die Funktion SelectOne gibt die Instanz zurück.
    /// </summary>
    /// <param name="pContextSystem"></param>
    /// <param name="pMemo"></param>
    /// <returns></returns>
    public static ASYMOPartnerDetail SelectOne(AOSystemContextCore pContextSystem, ASYMOPartnerDetail pMemo)
    {
      try
      {
        if (pContextSystem != null && pMemo != null)
        {
          AOSystemRepositoryCore myDB = new AOSystemRepositoryCore(pContextSystem);
          // Only the first match is returned, and any further records with the same MemoNr are
          // ignored. The method returns null when nothing matches.
          foreach (var one in myDB.Select<ASYMOPartnerDetail>(one => one.ASYMEMemoNr == pMemo.ASYMEMemoNr))
          {
            return (one);
          }
        }
        return (null);
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        throw ex;
      }
    }

    #endregion


    #region Schreiben der Tabelle (Gilt für Insert, Update und Delete)

    /// <summary>
    /// Macht ein Update in der Tabelle ASYMOPartnerDetail.
    /// </summary>
    /// <param name="pContextSystem"></param>
    /// <param name="pMemo"></param>
    ///
    public static void Update(AOSystemContextCore pContextSystem, ASYMOPartnerDetail pMemo)
    {
      if ((pContextSystem != null) && (pMemo != null))
      {
        try
        {
          AOSystemRepositoryCore myDB = new AOSystemRepositoryCore(pContextSystem);
          // Records with a MemoNr of 0 or below are skipped without notice, because they have no
          // usable key yet.
          if (pMemo.ASYMEMemoNr > 0)
          {
            myDB.Update<ASYMOPartnerDetail>(pMemo);
          }
        }
        catch (Exception ex)
        {
          AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
          throw ex;
        }
      }
    }

    /// <summary>
    /// Macht ein Insert in der Tabelle ASYMOPartnerDetail.
    /// </summary>
    /// <param name="pContextSystem"></param>
    /// <param name="pMemo"></param>
    public static void Insert(AOSystemContextCore pContextSystem, ASYMOPartnerDetail pMemo)
    {
      if ((pContextSystem != null) && (pMemo != null))
      {
        try
        {
          AOSystemRepositoryCore myDB = new AOSystemRepositoryCore(pContextSystem);
          myDB.Insert<ASYMOPartnerDetail>(pMemo);
        }
        catch (Exception ex)
        {
          AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
          throw ex;
        }
      }
    }


    /// <summary>
    /// Inserts all memos in one call. A null context, a null list or an empty list does nothing.
    /// </summary>
    public static void InsertList(AOSystemContextCore pContextSystem, List<ASYMOPartnerDetail> pListMemo)
    {
      try
      {
        if ((pContextSystem != null) && (pListMemo != null) && (pListMemo.Count > 0))
        {
          AOSystemRepositoryCore myDB = new AOSystemRepositoryCore(pContextSystem);
          myDB.InsertList<ASYMOPartnerDetail>(pListMemo);
        }
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
        throw ex;
      }
    }

    /// <summary>
    /// Löscht den Datensatz in der Tabelle ASYMOPartnerDetail
    /// </summary>
    /// <param name="pContextSystem"></param>
    /// <param name="pMemo"></param>
    public static void Loeschen(AOSystemContextCore pContextSystem, ASYMOPartnerDetail pMemo)
    {
      if ((pContextSystem != null) && (pMemo != null))
      {
        try
        {
          AOSystemRepositoryCore myDB = new AOSystemRepositoryCore(pContextSystem);
          // As in Update, a MemoNr of 0 or below deletes nothing and raises no error.
          if (pMemo.ASYMEMemoNr > 0)
          {
            myDB.Delete<ASYMOPartnerDetail>(pMemo);
          }
        }
        catch (Exception ex)
        {
          AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
          throw ex;
        }
      }
    }
    #endregion
  }
}
