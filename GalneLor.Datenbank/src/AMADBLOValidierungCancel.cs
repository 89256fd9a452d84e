/*
 * Reads and writes AMAMOLOValidierungCancel rows, keyed by AMAVCMeldungsNr, in the mandant payroll
 * database through static methods that take an optional AOMandantLohnContextCore. CheckExist and
 * SelectOne open a short-lived context from AALGlobal.GLDatenbankMandantConnectionString when none
 * is passed. SelectAll, Insert, InsertList and Loeschen do nothing without a context. Apart from
 * CheckExist, all queries and writes go through an AOMandantRepositoryCore built over the context.
 * Inserts first stamp the four AHI history fields from ADBHistorie.SetHistorieForInsert. On
 * failure each method writes the base exception to AALGlobalLog at error level and throws the
 * caught exception again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Datenbank
{
	public class AMADBLOValidierungCancel
	{
        /// <summary>
        /// Returns the stored AMAVCMeldungsNr when a row matches and 0 otherwise, so a result equal
        /// to pMeldungsNr means the row exists. For example, 42 with a stored row gives 42 and
        /// without one gives 0. Zero or negative numbers return 0 without touching the database.
        /// </summary>
        public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn, int pMeldungsNr)
        {
			int lRetVal = 0;

            try
            {
                if (pMeldungsNr > 0)
                {
                    if (pContextMandantLohn != null)
                    {
                        // The projection to the key column means only the number is read, not the
                        // whole entity.
                        lRetVal = pContextMandantLohn.
                            AMAMOLOValidierungCancel.
                                AsNoTracking().
                                    Where(
                                _validierungCancel =>
                                _validierungCancel.AMAVCMeldungsNr == pMeldungsNr).
                                    Select(
                                _validierungCancel =>
                                _validierungCancel.AMAVCMeldungsNr).
                            FirstOrDefault();
                    }
                    else
                    {
                        // This context exists only for this one lookup and is disposed when the
                        // using block ends.
                        using (AOMandantLohnContextCore lContext = new(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);

                            lRetVal = lContext.
                                AMAMOLOValidierungCancel.
                                    AsNoTracking().
                                        Where(
                                    _validierungCancel =>
                                    _validierungCancel.AMAVCMeldungsNr == pMeldungsNr).
                                        Select(
                                    _validierungCancel =>
                                    _validierungCancel.AMAVCMeldungsNr).
                                FirstOrDefault();
                        }
                    }
                }

                return lRetVal;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());

                throw ex;
            }
        }

        /// <summary>
        /// Matches only on AMAVCMeldungsNr of the passed object and ignores its other fields.
        /// Returns null when pValidierungCancel is null or no row matches.
        /// </summary>
        public static AMAMOLOValidierungCancel SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOValidierungCancel pValidierungCancel)
        {
            AMAMOLOValidierungCancel lRetVal = null;

            try
            {
                if (pValidierungCancel != null)
                {
                    if (pContextMandantLohn == null)
                    {
                        // When the method opens its own context, the entity it returns belongs to
                        // a context that is already disposed once the method returns.
                        using (AOMandantLohnContextCore lContent = new(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(lContent);
                            AOMandantRepositoryCore lRepo = new AOMandantRepositoryCore(lContent);

                            lRetVal = lRepo.Select<AMAMOLOValidierungCancel>(
                                one => one.AMAVCMeldungsNr == pValidierungCancel.AMAVCMeldungsNr).FirstOrDefault();
                        }

                    }
                    else
                    {
                        AOMandantRepositoryCore lRepo = new AOMandantRepositoryCore(pContextMandantLohn);

                        lRetVal = lRepo.Select<AMAMOLOValidierungCancel>(
                            one => one.AMAVCMeldungsNr == pValidierungCancel.AMAVCMeldungsNr).FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());

                throw ex;
            }

            return lRetVal;
        }

        /// <summary>
        /// Returns an empty list when no context is given or TableExist reports the table missing.
        /// Otherwise returns every row, sorted ascending by AMAVCMeldungsNr.
        /// </summary>
        public static List<AMAMOLOValidierungCancel> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
		{
            List<AMAMOLOValidierungCancel> lRetVal = new List<AMAMOLOValidierungCancel>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore lRepo = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (lRepo.TableExist<AMAMOLOValidierungCancel>())
                    {
                        // ToList loads all rows first, so the orderby sorts in memory rather than
                        // in the database query.
                        var lValidierungCancels = from one in lRepo.Select<AMAMOLOValidierungCancel>().ToList()
                                           orderby one.AMAVCMeldungsNr
                                           select one;

                        lRetVal.Clear();

                        foreach (var validierungCancel in lValidierungCancels)
                        {
                            lRetVal.Add(validierungCancel);
                        }
                    }
                }

                return lRetVal;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());

                throw ex;
            }
        }

        /// <summary>
        /// Does nothing, without an error, unless a context and an entity are given and
        /// AMAVCMeldungsNr is above zero. The AHI fields on the passed object are overwritten
        /// before the insert.
        /// </summary>
        public static void Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOValidierungCancel pValidierungCancel)
        {
            if (pContextMandantLohn != null && pValidierungCancel != null && pValidierungCancel.AMAVCMeldungsNr > 0)
            {
                try
                {
                    AOMandantRepositoryCore lRepo = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The creator, creation date, changer and change date all come from one
                    // history object, so they describe the same moment for a new row.
                    ADBHistorie lHistorie = ADBHistorie.SetHistorieForInsert();

                    pValidierungCancel.AHIErsteller = lHistorie.AHIErsteller;
                    pValidierungCancel.AHIErstellDatum = lHistorie.AHIErstellDatum;
                    pValidierungCancel.AHIAenderer = lHistorie.AHIAenderer;
                    pValidierungCancel.AHIAenderungsDatum = lHistorie.AHIAenderungsDatum;

                    lHistorie = null;

                    lRepo.Insert<AMAMOLOValidierungCancel>(pValidierungCancel);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);

                    throw ex;
                }
            }
        }

        /// <summary>
        /// Stamps the history fields on every list item only when pSetHistorieFelder is true. When
        /// it is false, the values the caller already set are kept. An empty or null list is
        /// ignored.
        /// </summary>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOValidierungCancel> pList, bool pSetHistorieFelder = true)
        {
            try
            {
                if (pContextMandantLohn != null && pList != null && pList.Count > 0)
                {
                    if (pSetHistorieFelder)
                    {
                        // One history object serves the whole batch, so all items get identical
                        // creator and date values.
                        ADBHistorie lHistorie = ADBHistorie.SetHistorieForInsert();

                        foreach (AMAMOLOValidierungCancel validierungCancel in pList)
                        {
                            validierungCancel.AHIErsteller = lHistorie.AHIErsteller;
                            validierungCancel.AHIErstellDatum = lHistorie.AHIErstellDatum;
                            validierungCancel.AHIAenderer = lHistorie.AHIAenderer;
                            validierungCancel.AHIAenderungsDatum = lHistorie.AHIAenderungsDatum;
                        }

                        lHistorie = null;
                    }

                    AOMandantRepositoryCore lRepo = new AOMandantRepositoryCore(pContextMandantLohn);

                    // The stamping above happens before this check. If the table is missing,
                    // nothing is inserted, but the caller's items still carry the new history
                    // values.
                    if (lRepo.TableExist<AMAMOLOValidierungCancel>())
                    {
                        lRepo.InsertList<AMAMOLOValidierungCancel>(pList);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());

                throw ex;
            }
        }

        /// <summary>
        /// Always returns an AALStrukTest with Count null, Flag false and an empty Message. The
        /// result is the same whether or not a row was deleted, so callers cannot learn the outcome
        /// from it.
        /// </summary>
        public static AALStrukTest Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOValidierungCancel pValidierungCancel)
        {
            AALStrukTest lRetVal = new AALStrukTest();

            lRetVal.Count = null;
            lRetVal.Flag = false;
            lRetVal.Message = string.Empty;

            try
            {
                if (pContextMandantLohn != null && pValidierungCancel != null)
                {
                    AOMandantRepositoryCore lRepo = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Objects without a positive AMAVCMeldungsNr are skipped, so the repository
                    // receives only keyed entities.
                    if (pValidierungCancel.AMAVCMeldungsNr > 0)
                    {
                        // The passed object itself is handed to the repository's Delete. A fresh
                        // copy loaded by key is not used.
                        lRepo.Delete<AMAMOLOValidierungCancel>(pValidierungCancel);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);

                throw ex;
            }

            return lRetVal;
        }
    }
}
