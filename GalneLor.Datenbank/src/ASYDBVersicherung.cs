/*
 * Looks up, lists, adds and deletes insurance rows (ASYMOVersicherung), each static method
 * building an AOSystemRepositoryCore on the system context the caller passes in. Reads pick one
 * row by ID, pick one row by number plus insurance kind, or list all rows sorted by name and
 * filtered by kind. A separate read copies the whole table for XML export once TableExist reports
 * the table as present. Insert and delete pass a row on only when it carries a non-empty
 * ASYVEVersicherungsNr. Every method logs the exception message and rethrows. A null context or
 * argument gives null, an empty collection or no action instead of an error.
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
    /// Klasse ASYDBVersicherung
    /// </summary>
    public class ASYDBVersicherung
    {
        /// <summary>
        /// Liefert ein Versicherung.
        /// </summary>
        /// <param name="pContextSystem">Instanz der Datenbank</param>
        /// <param name="pVersicherung">Klasse ASYMOVersicherung</param>
        /// <returns></returns>
        public static ASYMOVersicherung SelectOne(AOSystemContextCore pContextSystem, ASYMOVersicherung pVersicherung)
        {
            try
            {
                // Without a context or a template row, null is returned. Only the template's
                // ASYVEVersicherungsID is used for matching, so its other fields may be empty.
                if (pContextSystem != null && pVersicherung != null)
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);
                    // The first row whose ID equals the template's is returned from inside the
                    // loop. If no row matches, control falls through to the null return.
                    foreach (ASYMOVersicherung one in repository.Select<ASYMOVersicherung>(one => one.ASYVEVersicherungsID == pVersicherung.ASYVEVersicherungsID))
                    {
                        return one;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                throw ex;
            }
        }

        /// <summary>
        /// Liefert ein Versicherung.
        /// </summary>
        /// <param name="pContextSystem">Instanz der Datenbank</param>
        /// <param name="pVersicherungsNr">Versicherungsnummer</param>
        /// <param name="pVersicherungsArt">Versicherungsart</param>
        /// <returns></returns>
        public static ASYMOVersicherung SelectOne(AOSystemContextCore pContextSystem, string pVersicherungsNr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt pVersicherungsArt)
        {
            // Holds the result for the current row only: it becomes true when that row's flag for
            // the requested kind equals true.
            bool versichArt = false;

            try
            {
                if (pContextSystem != null)
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);
                    // Several rows may share one number. They are checked in the order the
                    // repository yields them, and the first whose flag for pVersicherungsArt is
                    // set wins. Example: rows A (ASYVEUVG false) and B (ASYVEUVG true) share a
                    // number and UVG is requested, so B is returned.
                    foreach (ASYMOVersicherung one in repository.Select<ASYMOVersicherung>(one => one.ASYVEVersicherungsNr == pVersicherungsNr))
                    {
                        versichArt = false;
                        // Each of the six kinds maps to its own flag column. A kind not handled
                        // here leaves versichArt false, so no row can match and the method returns
                        // null.
                        switch (pVersicherungsArt)
                        {
                            case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHVALV:
                                if (one.ASYVEAHV == true)
                                {
                                    versichArt = true;
                                }
                                break;
                            case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK:
                                if (one.ASYVEFAK == true)
                                {
                                    versichArt = true;
                                }
                                break;
                            case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZ:
                                if (one.ASYVEUVGZ == true)
                                {
                                    versichArt = true;
                                }
                                break;
                            case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG:
                                if (one.ASYVEUVG == true)
                                {
                                    versichArt = true;
                                }
                                break;
                            case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG:
                                if (one.ASYVEKTG == true)
                                {
                                    versichArt = true;
                                }
                                break;
                            case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG:
                                if (one.ASYVEBVG == true)
                                {
                                    versichArt = true;
                                }
                                break;
                        }

                        if (versichArt == true)
                        {
                            return one;
                        }
                    }
                }
                // Reached when the context is null, no row has the number, or none of those rows
                // has the flag for the requested kind set.
                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                throw ex;
            }
        }

        /// <summary>
        /// Liefert alle Versicherungen
        /// </summary>
        /// <param name="pContextSystem">Instanz der Datenbank</param>
        /// <param name="pVersicherungsArt">Versicherungsart</param>
        /// <returns></returns>
        public static ObservableCollection<ASYMOVersicherung> SelectAll(AOSystemContextCore pContextSystem, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt pVersicherungsArt)
        {
            // Created before the try so that a null context returns an empty collection rather
            // than null.
            ObservableCollection<ASYMOVersicherung> collVersicherung = new ObservableCollection<ASYMOVersicherung>();
            // True here means the row is left out. It is set only when the row's flag for the
            // chosen kind equals false.
            bool bolAddVersicherung = false;

            try
            {
                if (pContextSystem != null)
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);
                    // Rows arrive ordered by ASYVEName, and the collection keeps that order
                    // because rows are appended as they come.
                    IEnumerable<ASYMOVersicherung> Versicherung = repository.Select<ASYMOVersicherung>(orderBy => orderBy.ASYVEName);

                    collVersicherung.Clear();
                    foreach (ASYMOVersicherung one in Versicherung)
                    {
                        bolAddVersicherung = false;
                        // A kind not handled by this switch leaves bolAddVersicherung false for
                        // every row, so the whole table is returned.
                        switch (pVersicherungsArt)
                        {
                            case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHVALV:
                                if (one.ASYVEAHV == false)
                                {
                                    bolAddVersicherung = true;
                                }
                                break;
                            case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK:
                                if (one.ASYVEFAK == false)
                                {
                                    bolAddVersicherung = true;
                                }
                                break;
                            case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZ:
                                if (one.ASYVEUVGZ == false)
                                {
                                    bolAddVersicherung = true;
                                }
                                break;
                            case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG:
                                if (one.ASYVEUVG == false)
                                {
                                    bolAddVersicherung = true;
                                }
                                break;
                            case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG:
                                if (one.ASYVEKTG == false)
                                {
                                    bolAddVersicherung = true;
                                }
                                break;
                            case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG:
                                if (one.ASYVEBVG == false)
                                {
                                    bolAddVersicherung = true;
                                }
                                break;
                        }

                        // A row is added unless its flag for the chosen kind equals false.
                        // Example: FAK is requested, row A has ASYVEFAK true and row B false, so
                        // only A lands in the collection.
                        if (bolAddVersicherung == false)
                        {
                            collVersicherung.Add(one);
                        }
                    }
                }
                return collVersicherung;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                throw ex;
            }
        }

        /// <summary>
        /// Liefert alle Versicherungen
        /// </summary>
        /// <param name="pContextSystem">Instanz der Datenbank</param>
        /// <returns></returns>
        public static List<ASYMOVersicherung> SelectAllForXML(AOSystemContextCore pContextSystem)
        {
            List<ASYMOVersicherung> Versicherungen = new List<ASYMOVersicherung>();
            try
            {
                if (pContextSystem != null)
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);
                    // When TableExist reports false, the query below is never run and the empty
                    // list is returned.
                    if (repository.TableExist<ASYMOVersicherung>() == true)
                    {
                        // Reads the DbSet on the context directly rather than through the
                        // repository. It loads all rows untracked and unfiltered, in the order the
                        // database returns them.
                        List<ASYMOVersicherung> queryVS = pContextSystem.ASYMOVersicherung
                                                                                            .AsNoTracking()
                                                                                            .ToList();

                        foreach (ASYMOVersicherung one in queryVS)
                        {
                            Versicherungen.Add(one);
                        }
                    }
                }
                return Versicherungen;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                throw ex;
            }
        }

        /// <summary>
        /// Versicherung einfügen
        /// </summary>
        /// <param name="pContextSystem">Instanz der Datenbank</param>
        /// <param name="pVersicherung">Klasse ASYMOVersicherung</param>
        public static void Insert(AOSystemContextCore pContextSystem, ASYMOVersicherung pVersicherung)
        {
            // A null context or row returns quietly without logging. Only failures inside the
            // branch are logged and rethrown.
            if (pContextSystem != null && pVersicherung != null)
            {
                try
                {
                    // A row with an empty or null number is skipped silently, and the caller gets
                    // no sign that nothing was passed on.
                    if (string.IsNullOrEmpty(pVersicherung.ASYVEVersicherungsNr) == false)
                    {
                        AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);
                        repository.Insert(pVersicherung);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Mehrere Versicherungen in die Tabelle einfügen
        /// </summary>
        /// <param name="pContextSystem">Instanz der Datenbank</param>
        /// <param name="pListVersicherung">Versicherung</param>
        public static void InsertList(AOSystemContextCore pContextSystem, List<ASYMOVersicherung> pListVersicherung)
        {
            try
            {
                // Does nothing for a null context or a null or empty list. The list is handed on
                // whole, so unlike Insert, rows with an empty number are not filtered out.
                if (pContextSystem != null && pListVersicherung != null && pListVersicherung.Count > 0)
                {
                    AOSystemRepositoryCore repository = new AOSystemRepositoryCore(pContextSystem);
                    repository.InsertList(pListVersicherung);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                throw ex;
            }
        }

        /// <summary>
        /// Versicherung löschen
        /// </summary>
        /// <param name="pContextSystem">Instanz der Datenbank</param>
        /// <param name="pVersicherung">Klasse ASYMOVersicherung</param>
        public static void Loeschen(AOSystemContextCore pContextSystem, ASYMOVersicherung pVersicherung)
        {
            AOSystemRepositoryCore repository;

            if (pContextSystem != null && pVersicherung != null)
            {
                try
                {
                    // The repository is created before the number check, so it exists even when no
                    // delete follows.
                    repository = new AOSystemRepositoryCore(pContextSystem);
                    // Only a row with a non-empty number is passed to Delete, and the object is
                    // handed over exactly as the caller supplied it.
                    if (string.IsNullOrEmpty(pVersicherung.ASYVEVersicherungsNr) == false)
                    {
                        repository.Delete(pVersicherung);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                    throw ex;
                }
            }
        }
    }
}
