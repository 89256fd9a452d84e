/*
 * Handles accounting periods (AMAMOFIPeriode) through static methods: lookups by ID or by date
 * range, the full list, the newest period, and inserts and deletes. Insert depends on
 * SelectHoechsteID for the next ID: it takes the current maximum AMAPEPeriodeID from the same
 * context, adds one, and fills the history fields from ADBHistorie.SetHistorieForInsert before
 * writing. InsertList does none of this and writes its entries as they are. Null arguments give
 * null, 0, an empty collection or no action. Every method logs an exception through AALGlobalLog
 * and then rethrows it.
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
    /// Datenklasse zum lesen, schreiben, ändern und löschen der Tabelle AMAMOFIPeriode.
    /// </summary>
    public class AMADBFIPeriode
    {
        #region Basisfunktionen

        /// <summary>
        /// Methode liefert ein Eintrag aus Tabelle AMAMOFIPeriode anhand der ID.
        /// </summary>
        /// <param name="pContextMandantFibu">DbContext.</param>
        /// <param name="pObject">AMAMOFIPeriode-Object muss der Propertry PeriodeID gefüllt sein.</param>
        /// <returns>Rückgabe ist AMAMOFIPeriode-Object.</returns>
        public static AMAMOFIPeriode SelectOne(AOMandantLohnContextCore pContextMandantFibu, AMAMOFIPeriode pObject)
        {
            try
            {
                // Only AMAPEPeriodeID of pObject is used. The first matching row is returned, or
                // null when none matches or an argument is null.
                if (pContextMandantFibu != null && pObject != null)
                {
                    AOMandantRepositoryCore mandantRepositoryCore = new AOMandantRepositoryCore(pContextMandantFibu);
                    foreach (var item in mandantRepositoryCore.Select<AMAMOFIPeriode>(one => one.AMAPEPeriodeID == pObject.AMAPEPeriodeID).ToList<AMAMOFIPeriode>())
                    {
                        return item;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        /// <summary>
        /// Methode liefert ein Datensatz anhand von Datumswerten.
        /// </summary>
        /// <param name="pContextMandantFibu">DbContext.</param>
        /// <param name="pdatumVon">Ist ein Parameter vom typ DateTime.</param>
        /// <param name="pDatumBis">Ist ein Parameter vom typ DateTime.</param>
        /// <returns>Rückgabe ist ein AMAMOFIPeriode-Object.</returns>
        public static AMAMOFIPeriode SelectOneAnhandVonBisDatum(AOMandantLohnContextCore pContextMandantFibu, DateTime pdatumVon, DateTime pDatumBis)
        {
            try
            {
                if (pContextMandantFibu != null)
                {
                    AOMandantRepositoryCore mandantRepositoryCore = new AOMandantRepositoryCore(pContextMandantFibu);
                    // Both dates must match exactly, including any time part. A period stored with
                    // a time other than the one passed is not found, and the method returns null.
                    foreach (var item in mandantRepositoryCore.Select<AMAMOFIPeriode>(one => one.AMAPEDatumVon == pdatumVon && one.AMAPEDatumBis == pDatumBis).ToList<AMAMOFIPeriode>())
                    {
                        return item;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        /// <summary>
        /// Methode liefert alle Einträge aus Tabelle AMAMOFIPeriode.
        /// </summary>
        /// <param name="pContextMandantFibu">DbContext.</param>
        /// <returns>Rückgabe ist ObservableCollection.</returns>
        public static ObservableCollection<AMAMOFIPeriode> SelectAll(AOMandantLohnContextCore pContextMandantFibu)
        {
            ObservableCollection<AMAMOFIPeriode> observableCollection = new ObservableCollection<AMAMOFIPeriode>();
            try
            {
                if (pContextMandantFibu != null)
                {
                    AOMandantRepositoryCore mandantRepositoryCore = new AOMandantRepositoryCore(pContextMandantFibu);
                    if (mandantRepositoryCore.TableExist<AMAMOFIPeriode>())
                    {
                        // The whole table is loaded without tracking. When the context is null or
                        // the table is not reported, the result is an empty collection, not null.
                        observableCollection = new ObservableCollection<AMAMOFIPeriode>(pContextMandantFibu.AMAMOFIPeriode.AsNoTracking().ToList<AMAMOFIPeriode>());
                    }
                }
                return observableCollection;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }
        }

        /// <summary>
        /// Methode liefert die neueste Periode. Die Auswahl erfolgt anhand DatumVon und DatumBis.
        /// </summary>
        /// <param name="pContextMandantFibu">DbContext.</param>
        /// <returns>Rückgabe der neuesten Periode.</returns>
        public static AMAMOFIPeriode SelectNeuestePeriode(AOMandantLohnContextCore pContextMandantFibu)
        {
            AMAMOFIPeriode value = null;
            try
            {
                if (pContextMandantFibu != null)
                {
                    AOMandantRepositoryCore mandantRepositoryCore = new AOMandantRepositoryCore(pContextMandantFibu);
                    if (mandantRepositoryCore.TableExist<AMAMOFIPeriode>())
                    {
                        // All rows are loaded first and then sorted in memory. The latest
                        // AMAPEDatumVon wins; if two periods start on the same day, the one with
                        // the later AMAPEDatumBis wins. An empty table gives null.
                        AMAMOFIPeriode periode = pContextMandantFibu.AMAMOFIPeriode.AsNoTracking().ToList<AMAMOFIPeriode>().OrderByDescending(o => o.AMAPEDatumVon).ThenByDescending(o => o.AMAPEDatumBis).FirstOrDefault();
                        if (periode != null)
                        {
                            value = periode;
                        }
                    }
                }
                return value;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Methode liefert die höchste ID anhand vom PeriodeID
        /// </summary>
        /// <param name="pContextMandantFibu">DbContext.</param>
        /// <returns>Rückgabe ist die ID als int.</returns>
        public static int SelectHoechsteID(AOMandantLohnContextCore pContextMandantFibu)
        {
            int value = 0;
            try
            {
                if (pContextMandantFibu != null)
                {
                    // The rows are counted first because Max over an empty sequence of int throws
                    // an exception. An empty table therefore returns 0, and the first inserted
                    // period gets ID 1.
                    int hoehsterWert = (from _periode 
                                        in pContextMandantFibu.AMAMOFIPeriode.AsNoTracking()
                                        select _periode.AMAPEPeriodeID).Count();
                    if (hoehsterWert > 0)
                    {
                        // For example, existing IDs 1, 2 and 5 give a count of 3 and a maximum of
                        // 5. The maximum is taken, not the count, so gaps do not lead to a
                        // duplicate ID.
                        value = (from _periode
                                 in pContextMandantFibu.AMAMOFIPeriode.AsNoTracking()
                                 select _periode.AMAPEPeriodeID).Max();
                    }
                }
                return value;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Methode schreibt ein Eintrag in die Tabelle AMAMOFIPeriode.
        /// Es erfolgt die vergabe der Histoire mit Insert.</summary>
        /// <param name="pContextMandantFibu">DbContext.</param>
        /// <param name="pPeriode">AMAMOFIPeriode-Object.</param>
        /// <returns>Rückgabe ist AMAMOFIPeriode-Object.</returns>
        public static AMAMOFIPeriode Insert(AOMandantLohnContextCore pContextMandantFibu, AMAMOFIPeriode pPeriode)
        {
            AMAMOFIPeriode value = null;
            
            if (pContextMandantFibu != null && pPeriode != null)
            {
                try
                {
                    AOMandantRepositoryCore mandantRepositoryCore = new AOMandantRepositoryCore(pContextMandantFibu);
                    // Any AMAPEPeriodeID already set on pPeriode is overwritten. With a current
                    // maximum of 5 the new period gets 6.
                    pPeriode.AMAPEPeriodeID = (AMADBFIPeriode.SelectHoechsteID(pContextMandantFibu)) + 1;
                    // The creator, creation date, modifier and modification date are all copied
                    // from one history object, so a new period starts with the modification fields
                    // equal to the values that SetHistorieForInsert supplies for them.
                    ADBHistorie pHistorie = ADBHistorie.SetHistorieForInsert();
                    pPeriode.AHIErsteller = pHistorie.AHIErsteller;
                    pPeriode.AHIErstellDatum = pHistorie.AHIErstellDatum;
                    pPeriode.AHIAenderer = pHistorie.AHIAenderer;
                    pPeriode.AHIAenderungsDatum = pHistorie.AHIAenderungsDatum;
                    pHistorie = null;
                    // The method returns whatever the repository's Insert returns. With a null
                    // context or a null period, nothing is written and null is returned.
                    value = mandantRepositoryCore.Insert<AMAMOFIPeriode>(pPeriode);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                    throw ex;
                }
            }
            return value;
        }

        /// <summary>
        /// Methdoe schreibt ein Eintrag in die Tabelle schreiben über ein die List Methode.
        /// </summary>
        /// <param name="pContextMandantFibu">DbContext.</param>
        /// <param name="pListJournal">Ist eine List vom typ AMAMOFIPeriode.</param>
        public static void InsertList(AOMandantLohnContextCore pContextMandantFibu, List<AMAMOFIPeriode> pListJournal)
        {
            try
            {
                // Unlike Insert, this path assigns no IDs and no history fields, so each entry
                // must already carry its AMAPEPeriodeID. A null list, an empty list or a missing
                // table makes this a no-op.
                if (pContextMandantFibu != null && pListJournal != null && pListJournal.Count > 0)
                {
                    AOMandantRepositoryCore pRepositoryFibu = new AOMandantRepositoryCore(pContextMandantFibu);
                    if (pRepositoryFibu.TableExist<AMAMOFIPeriode>())
                    {
                        pRepositoryFibu.InsertList<AMAMOFIPeriode>(pListJournal);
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
        /// Methode löscht ein Eintrag in die Tabelle AMAMOFIPeriode.
        /// </summary>
        /// <param name="pContextMandantFibu">DbContext</param>
        /// <param name="pPeriode">AMAMOFIPeriode-Object.</param>
        /// <returns>Rückgabe ist ein AALStrukTest-Object.</returns>
        public static AALStrukTest Loeschen(AOMandantLohnContextCore pContextMandantFibu, AMAMOFIPeriode pPeriode)
        {
            // The result is always this object: Count is null, Flag is false and Message is empty.
            // Nothing in the method changes it afterwards, so it does not tell the caller whether
            // a row was deleted.
            AALStrukTest aALStrukTest = new AALStrukTest();
            aALStrukTest.Count = null;
            aALStrukTest.Flag = new bool?(false);
            aALStrukTest.Message = string.Empty;
            try
            {
                // A period with an ID of 0 or below is not deleted. This covers a period that was
                // never given an ID by Insert.
                if (pContextMandantFibu != null && pPeriode != null && pPeriode.AMAPEPeriodeID > 0)
                {
                    AOMandantRepositoryCore mandantRepositoryCore = new AOMandantRepositoryCore(pContextMandantFibu);
                    mandantRepositoryCore.Delete<AMAMOFIPeriode>(pPeriode);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
            return aALStrukTest;
        }
        #endregion
    }
}
