/*
 * Static data-access helpers for transmitter job header rows of a payroll client context,
 * identified by year (AMAKJJahr) and job ID (AMATKJobID). Reads go either through
 * AOMandantRepositoryCore or straight through the context's DbSet, and the year overload of
 * SelectAll also eager-loads details, institutions and their insurances. Insert computes the next
 * job ID itself through SelectHoechsteMID before stamping history fields, and Update calls
 * SelectOne to recover the stored creator when the caller left it empty. Each method logs
 * exceptions through AALGlobalLog and rethrows them, and a null context yields null, an empty
 * collection, 0 or no action without touching the database.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// All members are static and keep no state, so the context passed in, with its lifetime and
    /// any surrounding transaction, stays under the caller's control.
    /// </summary>
    public class AMADBLOTransmitterJobKopf
    {
        /// <summary>
        /// Das AMAMOLOTransmitterJobKopf-Objekt selektieren
        /// <para>
        ///  return Objekt vom Typ AMAMOLOTransmitterJobKopf
        /// </para>
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <param name="pTransmitterJobKopf"></param>
        /// <returns></returns>
        public static AMAMOLOTransmitterJobKopf SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobKopf pTransmitterJobKopf)
        {
            AMAMOLOTransmitterJobKopf result = null;
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore aOMandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // Only AMAKJJahr and AMATKJobID of pTransmitterJobKopf are read, so a partly
                    // filled object with just these two keys is enough to look up a row; the
                    // argument itself must not be null.
                    var SelectOneNow = aOMandantRepository.Select<AMAMOLOTransmitterJobKopf>(one => one.AMAKJJahr == pTransmitterJobKopf.AMAKJJahr && one.AMATKJobID == pTransmitterJobKopf.AMATKJobID).ToList();
                    // All matches are materialized and only the first is kept; with no match,
                    // result stays null. If several rows ever share year and job ID, the one
                    // returned depends on the order the query delivered.
                    foreach (var item in SelectOneNow)
                    {
                        result = item;
                        break;
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true, "");
                throw e;
            }
        }

        /// <summary>
        /// Alle AMAMOLOTransmitterJobKopf-Objekte als ObservableCollection zurückliefern
        /// <para>
        ///  return Objekt vom Typ ObservableCollection AMAMOLOTransmitterJobKopf
        /// </para>
        /// </summary>
        /// <param name="pContextMandantLohn"></param>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOTransmitterJobKopf>? SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Starting from an empty collection means a null context or a missing table returns an
            // empty collection rather than null, despite the nullable return type.
            ObservableCollection<AMAMOLOTransmitterJobKopf> result = new ObservableCollection<AMAMOLOTransmitterJobKopf>();
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore aOMandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // The existence check makes a missing table produce an empty result instead of
                    // a query error.
                    if (aOMandantRepository.TableExist<AMAMOLOTransmitterJobKopf>() == true)
                    {
                        // AsNoTracking returns detached entities, so editing them does not mark
                        // them modified in this context; changes must be written back explicitly,
                        // for example through Update.
                        result = new ObservableCollection<AMAMOLOTransmitterJobKopf>(pContextMandantLohn.AMAMOLOTransmitterJobKopf. // DbSet
                                                                    AsNoTracking(). // DbSet to IQueryable
                                                                    ToList()        // IQueryable to Collection
                                                                    );
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
                throw e;
            }
        }

        /// <summary>
        /// Alle Transmitter-Jobköpfe eines Jahres mit Details und Institutionen zurückliefern
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantenContext</param>
        /// <returns>ObservableCollection<AMAMOLOTransmitterJobKopf></returns>
        public static ObservableCollection<AMAMOLOTransmitterJobKopf>? SelectAll(AOMandantLohnContextCore pContextMandantLohn, int pKlaenderjahr)
        {
            ObservableCollection<AMAMOLOTransmitterJobKopf> result = new ObservableCollection<AMAMOLOTransmitterJobKopf>();
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore aOMandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    result.Clear();
                    // Details are loaded with their institution and that institution's
                    // Versicherung, and the header's own institution list with its Versicherung.
                    // The year filter runs in the query, while OrderByDescending sorts in memory
                    // after ToList, so the newest AMAMTKJobDatum comes first. Unlike the other
                    // overload, this one does not check whether the table exists.
                    var SelectAllNow = pContextMandantLohn.AMAMOLOTransmitterJobKopf
                                                          .Include(i => i.ListJobDetail)
                                                               .ThenInclude(s => s.TransmitterJobInstitution)
                                                                   .ThenInclude(s => s.Versicherung)
                                                          .Include(i => i.ListJobInstitution)
                                                               .ThenInclude(s => s.Versicherung)
                                                          .AsNoTracking()
                                                          .Where(w => w.AMAKJJahr == pKlaenderjahr)
                                                          .ToList().OrderByDescending(o => o.AMAMTKJobDatum);
                    // Adding the items one by one keeps the descending date order in the
                    // ObservableCollection.
                    foreach (var item in SelectAllNow)
                    {
                        result.Add(item);
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
                throw e;
            }
        }


        /// <summary>
        /// Den höchsten Monat einer Übermittlung laden (AMATKPeriodeID aus [AMAMOLOTransmitterJobKopf]).
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantenContext</param>
        /// <returns></returns>
        public static int SelectHoechsterMonat(AOMandantLohnContextCore pContextMandantLohn, int pKlaenderjahr)
        {
            int result = 0;
            try
            {
                if (pContextMandantLohn != null)
                {
                    // Only headers of the given year with AMATKVorgangsTyp 300 or 310 count. The
                    // Count guard lets Max run only when at least one such row exists.
                    if (pContextMandantLohn.AMAMOLOTransmitterJobKopf.Where(_transmitterJobKopf => _transmitterJobKopf.AMAKJJahr == pKlaenderjahr && (_transmitterJobKopf.AMATKVorgangsTyp == 300 ||
                                                                                                                                                       _transmitterJobKopf.AMATKVorgangsTyp == 310)).
                                                              Select(_transmitterJobKopf => _transmitterJobKopf.AMATKPeriodeID).
                                                              Count() > 0)
                    {
                        // AMATKPeriodeID is nullable, so Max can still return null when every
                        // matching period is null; the coalesce turns that into 0. Example:
                        // periods 3, 7 and null give 7; only null periods give 0.
                        result = pContextMandantLohn.AMAMOLOTransmitterJobKopf.Where(w => w.AMAKJJahr == pKlaenderjahr && (w.AMATKVorgangsTyp == 300 ||
                                                                                                                       w.AMATKVorgangsTyp == 310)).Max(m => m.AMATKPeriodeID) ?? 0;
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
                throw e;
            }
        }

        /// <summary>
        /// Die höchste JobID holen
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantenContext</param>
        /// <returns></returns>
        public static int SelectHoechsteMID(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobKopf pTransmitterJobKopf)
        {
            int result = 0;
            try
            {
                if (pContextMandantLohn != null)
                {
                    // The guard matters because Max over a non-nullable int column throws on an
                    // empty set; without matching rows the method returns 0 instead.
                    if (pContextMandantLohn.AMAMOLOTransmitterJobKopf.Where(_transmitterJobKopf => _transmitterJobKopf.AMAKJJahr == pTransmitterJobKopf.AMAKJJahr).
                                                              Select(_transmitterJobKopf => _transmitterJobKopf.AMATKJobID).
                                                              Count() > 0)
                    {
                        // Numbering is per year: for job IDs 1, 2 and 5 in a year this returns 5,
                        // and Insert then assigns 6. In a year with no jobs it returns 0, and the
                        // first job gets 1, so the same job ID can occur in different years.
                        result = pContextMandantLohn.AMAMOLOTransmitterJobKopf.Where(_transmitterJobKopf => _transmitterJobKopf.AMAKJJahr == pTransmitterJobKopf.AMAKJJahr).
                                                                                                               Select(_transmitterJobKopf => _transmitterJobKopf.AMATKJobID).Max();
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
                throw e;
            }
        }

        /// <summary>
        /// Datensatz hinzufügen.
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantenContext</param>
        /// <param name="pTransmitterJobKopf">Das einzufügende Objekt vom Type AMAMOLOTransmitterJobKopf</param>
        /// <returns>AMAMOLOTransmitterJobKopf</returns>
        public static AMAMOLOTransmitterJobKopf Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobKopf pTransmitterJobKopf)
        {
            AMAMOLOTransmitterJobKopf result = null;
            // A null context or null object returns null without an exception and without logging.
            if (pContextMandantLohn != null && pTransmitterJobKopf != null)
            {
                try
                {
                    AOMandantRepositoryCore aOMandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // Die Job-ID setzen, da diese nicht als Identity gesetzt wurde.
                    pTransmitterJobKopf.AMATKJobID = SelectHoechsteMID(pContextMandantLohn, pTransmitterJobKopf) + 1;
                    // All four history fields come from one insert snapshot, so creator and
                    // changer, and their dates, start out identical.
                    ADBHistorie _aDBHistorie = ADBHistorie.SetHistorieForInsert();
                    pTransmitterJobKopf.AHIErsteller = _aDBHistorie.AHIErsteller;
                    pTransmitterJobKopf.AHIErstellDatum = _aDBHistorie.AHIErstellDatum;
                    pTransmitterJobKopf.AHIAenderer = _aDBHistorie.AHIAenderer;
                    pTransmitterJobKopf.AHIAenderungsDatum = _aDBHistorie.AHIAenderungsDatum;
                    _aDBHistorie = null;
                    // The method returns whatever the repository's Insert returns, not necessarily
                    // the passed instance.
                    result = aOMandantRepository.Insert(pTransmitterJobKopf);
                }
                catch (Exception e)
                {
                    AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
                    throw e;
                }
            }
            return result;
        }

        /// <summary>
        /// Liste insertieren
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantenContext</param>
        /// <param name="pList">Die AMAMOLOTransmitterJobKopf-Liste</param>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOTransmitterJobKopf> pList, bool pSetHistorieFelder = true)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    if (pList != null && pList.Count > 0)
                    {
                        // With pSetHistorieFelder false, the caller's history values are stored
                        // unchanged, for example when rows are copied with their original creator.
                        if (pSetHistorieFelder == true)
                        {
                            // One snapshot is shared by every item, so all rows in the list get
                            // the same creator, changer and timestamps.
                            ADBHistorie _aDBHistorie = ADBHistorie.SetHistorieForInsert();
                            foreach (var item in pList)
                            {
                                item.AHIErsteller = _aDBHistorie.AHIErsteller;
                                item.AHIErstellDatum = _aDBHistorie.AHIErstellDatum;
                                item.AHIAenderer = _aDBHistorie.AHIAenderer;
                                item.AHIAenderungsDatum = _aDBHistorie.AHIAenderungsDatum;
                            }
                            _aDBHistorie = null;
                        }
                        AOMandantRepositoryCore aOMandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                        // The history fields are already written onto the list items at this
                        // point; if the table does not exist, nothing is inserted and no error is
                        // raised.
                        if (aOMandantRepository.TableExist<AMAMOLOTransmitterJobKopf>() == true)
                        {
                            aOMandantRepository.InsertList(pList);  // Liste insertieren
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
                throw e;
            }
        }


        /// <summary>
        /// Datensatz ändern
        /// <para>
        /// pAufrufAusMigrationDB Kap. 2.2 - Ändern und Löschen von Datensätzen. Es soll verhindert werden, dass z. B. "ErstellerDatum", "AenderungsDatum" u. ä. in Migrations geändert bzw. überschrieben werden.
        /// </para>
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantenContext</param>
        /// <param name="pTransmitterJobKopf">Das zu ändernde Objekt vom Type AMAMOLOTransmitterJobKopf</param>
        /// <param name="pAufrufAusMigrationDB">Aufruf aus einer Migration. Also aus AODBMigrationsKlassen/AOMigrationsKlasse_xxx!</param>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobKopf pTransmitterJobKopf, bool pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn != null && pTransmitterJobKopf != null)
            {
                try
                {
                    AOMandantRepositoryCore aOMandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // Rows are updated only when both key parts are positive; otherwise the call
                    // does nothing and reports nothing.
                    if (pTransmitterJobKopf.AMAKJJahr > 0 && pTransmitterJobKopf.AMATKJobID > 0)
                    {
                        // Der Aufrufer bestimmt, was er wo setzen will!
                        // ErstellDatum und Ersteller dürfen aber nicht überschrieben werden.
                        if (string.IsNullOrEmpty(pTransmitterJobKopf.AHIErsteller))
                        {
                            AMAMOLOTransmitterJobKopf _selectOne = SelectOne(pContextMandantLohn, pTransmitterJobKopf);
                            if (_selectOne != null)
                            {
                                pTransmitterJobKopf.AHIErsteller = _selectOne.AHIErsteller;
                                pTransmitterJobKopf.AHIErstellDatum = _selectOne.AHIErstellDatum;
                                _selectOne = null;
                            }
                        }
                        // Nur wenn hier nicht aus einer Migration aufgerufen wurde.
                        if (pAufrufAusMigrationDB == false)
                        {
                            // Es wird hier immer aktuell als Aenderer der angemeldete Benutzer als Änderer eingetragen!
                            ADBHistorie _aDBHistorie = ADBHistorie.SetHistorieForUpdate();
                            // If SetHistorieForUpdate returns null, the changer fields keep
                            // whatever values the caller supplied.
                            if (_aDBHistorie != null)
                            {
                                pTransmitterJobKopf.AHIAenderer = _aDBHistorie.AHIAenderer;
                                pTransmitterJobKopf.AHIAenderungsDatum = _aDBHistorie.AHIAenderungsDatum;
                                _aDBHistorie = null;
                            }
                        }
                        // The clone keeps the child lists so they can be put back after the header
                        // update.
                        AMAMOLOTransmitterJobKopf _transmitterJobKopf = pTransmitterJobKopf.DeepClone<AMAMOLOTransmitterJobKopf>();
                        // Clearing both lists means the repository's Update receives the header
                        // without its details and institutions.
                        pTransmitterJobKopf.ListJobDetail = null;
                        pTransmitterJobKopf.ListJobInstitution = null;
                        aOMandantRepository.Update(pTransmitterJobKopf);
                        // The lists restored here come from the DeepClone result, so they need not
                        // be the same instances the caller passed in. If the repository Update
                        // throws, these lines are skipped and both lists stay null on the caller's
                        // object.
                        pTransmitterJobKopf.ListJobDetail = _transmitterJobKopf.ListJobDetail;
                        pTransmitterJobKopf.ListJobInstitution = _transmitterJobKopf.ListJobInstitution;
                    }
                }
                catch (Exception e)
                {
                    AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true, "");
                    throw e;
                }
            }
        }
    }
}
