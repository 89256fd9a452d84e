/*
 * Reads, inserts and deletes account plan rows (AMAMOFIKontoplan) through static methods that keep
 * no state of their own. Most methods wrap the passed context in a fresh AOMandantRepositoryCore;
 * the period-filtered reads instead query the context's AMAMOFIKontoplan set directly, after an
 * existence check on a repository opened from the global mandant connection string. A null
 * argument, a missing table or an unusable value makes a method return null, an empty collection
 * or an empty string, or do nothing. Every method logs an exception through AALGlobalLog and then
 * rethrows it, so callers still see the failure.
 */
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
    /// Datenklasse zum lesen, schreiben, ändern und löschen von Kontenplan.
    /// </summary>
    public class AMADBFIKontoplan
    {

        #region BasisFunktionKontoplan

        /// <summary>
        /// Methode zum lesen eines Kontenplaneintrages anhand der KontoNr.
        /// </summary>
        /// <param name="pContextMandantFibu">DbContext</param>
        /// <param name="pObject">AMAMOFIKontoplan-Object mit mindestens einem Propertys</param>
        /// <returns>Rückgabe AMAMOFIKontoplan-Object.</returns>
        public static AMAMOFIKontoplan SelectOne(AOMandantLohnContextCore pContextMandantFibu, AMAMOFIKontoplan pObject)
        {
            // Only AMAKPKontoNr of pObject is used as the key. The query is turned into a list,
            // and the first element is returned.
            try
            {
                if (pContextMandantFibu != null && pObject != null)
                {
                    AOMandantRepositoryCore mandantRepositoryCore = new AOMandantRepositoryCore(pContextMandantFibu);
                    // The loop returns on its first pass, so it acts as first-or-null. If two rows
                    // share an account number, the row returned is whichever the query yields
                    // first; with no match the method falls through to null.
                    foreach (var item in mandantRepositoryCore.Select<AMAMOFIKontoplan>(one => one.AMAKPKontoNr == pObject.AMAKPKontoNr).ToList<AMAMOFIKontoplan>())
                    {
                        return item;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                // The error is written to the global log before it is rethrown, so logging does
                // not swallow the exception.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        /// <summary>
        /// Methode liefert alle Eintragungen der Tabelle AMAMOFIKontoplan.
        /// </summary>
        /// <returns>Rückgabe Eintragungen AMAMOFIKontoplan als ObservableCollection.</returns>
        public static ObservableCollection<AMAMOFIKontoplan> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            ObservableCollection<AMAMOFIKontoplan> observableCollection = new ObservableCollection<AMAMOFIKontoplan>();
            try
            {
                // A null context or a table that TableExist does not report returns an empty
                // collection, never null, so callers can bind the result without a null check.
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore mandantRepositoryCore = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (mandantRepositoryCore.TableExist<AMAMOFIKontoplan>())
                    {
                        // The rows are loaded into a list first and then copied one by one into
                        // the collection that is returned.
                        List<AMAMOFIKontoplan> list = mandantRepositoryCore.Select<AMAMOFIKontoplan>().ToList<AMAMOFIKontoplan>();
                        observableCollection.Clear(); 
                        foreach (AMAMOFIKontoplan ppa in list)
                        {
                            observableCollection.Add(ppa);
                        }
                    }
                }
                return observableCollection;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Methode liefert alle Eintragungen der Tabelle AMAMOFIKontoplan anhand PeriodeID.
        /// </summary>
        /// <param name="pContextMandantLohn">DbContext</param>
        /// <param name="pPeriodeID">Ist eine Parameter vom typ int.</param>
        /// <returns>Rückgabe Eintragungen AMAMOFIKontoplan als ObservableCollection.</returns>
        public static ObservableCollection<AMAMOFIKontoplan> SelectAll(AOMandantLohnContextCore pContextMandantLohn, int pPeriodeID)
        {
            ObservableCollection<AMAMOFIKontoplan> observableCollection = new ObservableCollection<AMAMOFIKontoplan>();
            // A period ID of 0 or below, or a null context, skips the database and returns an
            // empty collection.
            if (pContextMandantLohn != null && pPeriodeID > 0)
            {
                try
                {
                    // The existence check uses a repository opened from
                    // AALGlobal.GLDatenbankMandantConnectionString, not from pContextMandantLohn.
                    // The rows are read from pContextMandantLohn.
                    AOMandantRepositoryCore pRepositoryFibu = new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString);
                    if (pRepositoryFibu.TableExist<AMAMOFIKontoplan>())
                    {
                        // AsNoTracking means the returned entities are not tracked by the context.
                        // Changes made to them are not picked up by that context's SaveChanges
                        // unless they are attached again.
                        observableCollection = new ObservableCollection<AMAMOFIKontoplan>(
                        (from w
                             in pContextMandantLohn.AMAMOFIKontoplan.AsNoTracking()
                         where w.AMAPEPeriodeID == pPeriodeID
                         select w).ToList<AMAMOFIKontoplan>());
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                    throw ex;
                }
            }
            return observableCollection;
        }

        /// <summary>
        /// Methode liefert alle Eintragungen der Tabelle AMAMOFIKontoplan anhand PeriodeID und setzt den Anzeigetext.
        /// </summary>
        /// <param name="pContextMandantLohn">DbContext.</param>
        /// <param name="pPeriodeID">Ist ein Parameter vom typ int.</param>
        /// <returns>Rückgabe ist ObservableCollection.</returns>
        public static ObservableCollection<AMAMOFIKontoplan> SelectAllPrototyp(AOMandantLohnContextCore pContextMandantLohn, int pPeriodeID)
        {
            ObservableCollection<AMAMOFIKontoplan> observableCollection = new ObservableCollection<AMAMOFIKontoplan>();
            // This method filters the same way as SelectAll with pPeriodeID, but it also fills
            // DisplayText for display lists.
            if (pContextMandantLohn != null && pPeriodeID > 0)
            {
                try
                {
                    AOMandantRepositoryCore pRepositoryFibu = new AOMandantRepositoryCore(AALGlobal.GLDatenbankMandantConnectionString);
                    if (pRepositoryFibu.TableExist<AMAMOFIKontoplan>())
                    {
                        foreach (AMAMOFIKontoplan item in (from w
                             in pContextMandantLohn.AMAMOFIKontoplan.AsNoTracking()
                                                           where w.AMAPEPeriodeID == pPeriodeID
                                                           select w).ToList<AMAMOFIKontoplan>())
                        {
                            // For example, KontoNr "1200" and Bezeichnung "Bank" give "1200 Bank".
                            // A null Bezeichnung is concatenated as empty text, which gives "1200
                            // ".
                            item.DisplayText = item.AMAKPKontoNr + " " + item.AMAKPBezeichnung;
                            observableCollection.Add(item);
                        }
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                    throw ex;
                }
            }
            return observableCollection;
        }

        /// <summary>
        /// Methode schreibt ein Eintrag in Tabelle AMAMOFIKontoplan
        /// </summary>
        /// <param name="pContextMandantLohn">DbContext.</param>
        /// <param name="pFibuKonto">AMAMOFIKontoplan-Object mit mindestens einem Propertys.</param>
        public static void Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOFIKontoplan pFibuKonto)
        {
            // Nothing is returned. A null context or object, or a null or empty AMAKPBezeichnung,
            // ends the call without an insert, and the caller cannot tell this apart from a
            // successful write.
            if (pContextMandantLohn != null && pFibuKonto != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(pFibuKonto.AMAKPBezeichnung))
                    {
                        // Unlike InsertList, this path does not check TableExist before inserting.
                        AOMandantRepositoryCore mandantRepositoryCore = new AOMandantRepositoryCore(pContextMandantLohn);
                        mandantRepositoryCore.Insert<AMAMOFIKontoplan>(pFibuKonto);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Methode schreibt ein Eintrag in Tabelle AMAMOFIKontoplan
        /// </summary>
        /// <param name="pContextMandantLohn">DbContext</param>
        /// <param name="pListFibuKonten">Ist eine List vom typ AMAMOFIKontoplan.</param>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOFIKontoplan> pListFibuKonten)
        {
            try
            {
                // A null list, an empty list or a missing table makes this a no-op. The entries
                // are handed to the repository as they are, with no check on AMAKPBezeichnung.
                if (pContextMandantLohn != null && pListFibuKonten != null && pListFibuKonten.Count > 0)
                {
                    AOMandantRepositoryCore pRepositoryFibu = new AOMandantRepositoryCore(pContextMandantLohn);
                    if (pRepositoryFibu.TableExist<AMAMOFIKontoplan>())
                    {
                        pRepositoryFibu.InsertList<AMAMOFIKontoplan>(pListFibuKonten);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        /// <summary>
        /// Methode löscht ein Eintrag in Tabelle AMAMOFIKontoplan.
        /// </summary>
        /// <param name="pContextMandantLohn">DbContext.</param>
        /// <param name="pObject">AMAMOFIKontoplan-Object mit mindestens einem Propertys.</param>
        public static string Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOFIKontoplan pObject)
        {
            // An empty return value means either that the row was deleted or that the call was
            // skipped. A non-empty value is the message from AALStrukTest, and in that case the
            // row is kept.
            string value = string.Empty;
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore mandantRepositoryCore = new AOMandantRepositoryCore(pContextMandantLohn);
                    // An object without an AMAKPKontoNr is ignored, and an empty string is
                    // returned.
                    if (pObject != null && !string.IsNullOrEmpty(pObject.AMAKPKontoNr))
                    {
                        // Whether the delete happens depends only on this newly constructed
                        // AALStrukTest. When its Count equals 0 the row is deleted; otherwise its
                        // Message is returned.
                        AALStrukTest strukTest = new AALStrukTest();
                        if (strukTest.Count == 0)
                        {
                            mandantRepositoryCore.Delete<AMAMOFIKontoplan>(pObject);
                        }
                        else
                        {
                            value = strukTest.Message;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
            return value;
        }
        #endregion
    }
}
