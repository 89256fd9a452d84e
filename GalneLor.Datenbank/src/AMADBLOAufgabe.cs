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
    /// This class holds static data access for tasks in a client payroll database. Every method
    /// takes the context as a parameter and does nothing, or returns an empty result, when the
    /// context is null.
    /// </summary>
    public class AMADBLOAufgabe
    {
        #region Prüfen

        /// <summary>
        /// prüfen, ob ein Datensatz schon in der Datenbank existiert
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankverbindung für eine Mandant-DB</param>
        /// <param name="pAufgabe">Objekt welches geprüft werden soll</param>
        /// <returns>gibt ID des gefundenen Datensatzes zurück, wenn kein Datensatz gefunden wurde, wird 0 zurück gegeben</returns>
        public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOAufgabe pAufgabe)
        {
            int vIDExist = 0;

            try
            {
                if (pContextMandantLohn != null &&
                    pAufgabe != null)
                {
                    // FirstOrDefault gives 0 when no row matches, and 0 means "not found". A null
                    // context or a null task also gives 0.
                    vIDExist = pContextMandantLohn.AMAMOLOAufgabe.AsNoTracking().Where(_aufgabe => _aufgabe.AMAAUAufgabeID == pAufgabe.AMAAUAufgabeID).Select(_aufgabe => _aufgabe.AMAAUAufgabeID).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                // The base exception is logged and the exception is then thrown again, so callers
                // still see the failure.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");

                throw ex;
            }

            return vIDExist;
        }

        /// <summary>
        /// prüfen, ob es offene, nicht erledigte Aufgaben bis zum Stichtag gibt
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankverbindung für eine Mandant-DB</param>
        /// <param name="pFaelligAm">ist der Stichtag, bis wann Aufgaben auf offen gesetzt sein müssen</param>
        /// <returns>gibt ID des gefundenen Datensatzes zurück, wenn kein Datensatz gefunden wurde, wird 0 zurück gegeben</returns>
        public static int CheckExistOffeneAufgaben(AOMandantLohnContextCore pContextMandantLohn, DateTime? pFaelligAm)
        {
            int vIDExist = 0;

            try
            {
                if (pContextMandantLohn != null)
                {
                    // This checks only for unfinished tasks of the payroll type (Lohnverarbeitung) that are
                    // due on or before the cut-off day. It returns the ID of the first match, or 0
                    // if there is none.
                    vIDExist = pContextMandantLohn.AMAMOLOAufgabe.AsNoTracking().Where(whereClause => whereClause.AMAAUFaelligAm <= pFaelligAm
                                                                                                      && whereClause.AMAAUAufgabeErledigt == false
                                                                                                      && whereClause.AMAAUAufgabeTyp == Convert.ToInt32(AMAMOLOAufgabe.AMAMOEnumAufgabeTyp.Lohnverarbeitung)
                                                                                               ).Select(s => s.AMAAUAufgabeID).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");

                throw ex;
            }

            return vIDExist;
        }

        #endregion

        #region Selektieren

        /// <summary>
        /// Lesen aller Aufgaben eines Mitarbeiters
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankverbindung für eine Mandant-DB</param>
        /// <param name="pMitarbeiter">Mitarbeiter, dessen Aufgaben gelesen werden</param>
        /// <returns>DTOObsOModelle</returns>
        public static ObservableCollection<AMAMOLOAufgabe> SelectAllMitarbeiterAufgaben(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter)
        {
            ObservableCollection<AMAMOLOAufgabe> observableCollection = new ObservableCollection<AMAMOLOAufgabe>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    // The employee's own tasks are those with this employee ID and the assignment
                    // type Mitarbeiter. pMitarbeiter must not be null, because its ID is read when
                    // the query runs. Rows are loaded with ToList and then sorted in memory,
                    // newest due date first.
                    foreach (AMAMOLOAufgabe vAMOLOAufgabe in pContextMandantLohn.AMAMOLOAufgabe.AsNoTracking().Where(whereClause => whereClause.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID
                                                                                                               && whereClause.AMAAUAufgabeZuordnungsTyp == Convert.ToInt16(AMAMOLOAufgabe.AMAMOEnumAufgabeZuordnungsTyp.Mitarbeiter)
                                                                                        ).ToList().OrderByDescending(orderby => orderby.AMAAUFaelligAm))
                    {
                        observableCollection.Add(vAMOLOAufgabe);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }

            return (observableCollection);
        }

        /// <summary>
        /// es wird eine Mitarbeiter-Aufgabe aus der DB selektiert
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankverbindung für eine Mandant-DB</param>
        /// <param name="pAufgabe">Objekt welches gesucht wird</param>
        /// <returns>gefundenen Datensatz</returns>
        public static AMAMOLOAufgabe SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOAufgabe pAufgabe)
        {
            try
            {
                if (pContextMandantLohn != null &&
                    pAufgabe != null)
                {
                    // The first matching row is returned together with its employee. If there is
                    // no match, or the context or task is null, the result is null.
                    foreach (AMAMOLOAufgabe vAufgabe in pContextMandantLohn.AMAMOLOAufgabe.AsNoTracking().Include(m => m.Mitarbeiter).Where(one => one.AMAAUAufgabeID == pAufgabe.AMAAUAufgabeID).ToList())
                    {
                        return vAufgabe;
                    }
                }
                return (null);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw ex;
            }
        }

        /// <summary>
        /// Lesen aller Datensätze einer bestimmten Aufgaben-Zuordnung (Mitarbeiter, Gerät, Baustelle usw.)
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankverbindung für eine Mandant-DB</param>
        /// <returns>DTOObsOModelle</returns>
        public static ObservableCollection<AMAMOLOAufgabe> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            ObservableCollection<AMAMOLOAufgabe> observableCollection = new ObservableCollection<AMAMOLOAufgabe>();

            try
            {
                // If the table does not exist, an empty collection is returned instead of a query
                // error.
                if (pContextMandantLohn != null &&
                    new AOMandantRepositoryCore(pContextMandantLohn).TableExist<AMAMOLOAufgabe>())
                {
                    // All tasks with their employees are loaded first and then sorted in memory,
                    // newest due date first.
                    foreach (AMAMOLOAufgabe vAMOLOAufgabe in pContextMandantLohn.AMAMOLOAufgabe.AsNoTracking().Include(m => m.Mitarbeiter).ToList().OrderByDescending(orderby => orderby.AMAAUFaelligAm))
                    {
                        observableCollection.Add(vAMOLOAufgabe);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");

                throw ex;
            }

            return (observableCollection);
        }

        /// <summary>
        /// Lesen aller Datensätze einer bestimmten Aufgaben-Zuordnung (Mitarbeiter, Gerät, Baustelle usw.)
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankverbindung für eine Mandant-DB</param>
        /// <param name="pAufgabenZuordnungsTyp">Bezug der Aufgabe auf z.B. Mitarbeiter, Baustelle, Gerät</param>
        /// <returns>DTOObsOModelle</returns>
        public static ObservableCollection<AMAMOLOAufgabe> SelectAll(AOMandantLohnContextCore pContextMandantLohn, int pAufgabenZuordnungsTyp)
        {
            ObservableCollection<AMAMOLOAufgabe> observableCollection = new ObservableCollection<AMAMOLOAufgabe>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    // Only tasks with the given assignment type are returned, sorted in memory
                    // with the newest due date first.
                    foreach (AMAMOLOAufgabe vAMOLOAufgabe in pContextMandantLohn.AMAMOLOAufgabe.AsNoTracking().Include(m => m.Mitarbeiter).Where(whereClause => whereClause.AMAAUAufgabeZuordnungsTyp == pAufgabenZuordnungsTyp).ToList().OrderByDescending(orderby => orderby.AMAAUFaelligAm))
                    {
                        observableCollection.Add(vAMOLOAufgabe);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");

                throw ex;
            }

            return (observableCollection);
        }

        /// <summary>
        /// Lesen aller offenen, nicht erledigten Aufgaben bis zum Stichtag
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankverbindung für eine Mandant-DB</param>
        /// <param name="pFaelligAm">Stichtag, bis zu dem die Aufgaben fällig sind</param>
        /// <returns>DTOObsOModelle</returns>
        public static ObservableCollection<AMAMOLOAufgabe> SelectAllOffeneAufgabenLohnRelevant(AOMandantLohnContextCore pContextMandantLohn, DateTime? pFaelligAm)
        {
            ObservableCollection<AMAMOLOAufgabe> observableCollection = new ObservableCollection<AMAMOLOAufgabe>();

            try
            {
                if (pContextMandantLohn != null)
                {
                    // The result is sorted by assignment type, then by employee ID, and within
                    // each employee by newest due date first.
                    foreach (AMAMOLOAufgabe vAMOLOAufgabe in pContextMandantLohn.AMAMOLOAufgabe.AsNoTracking().Include(m => m.Mitarbeiter).Where(whereClause => whereClause.AMAAUFaelligAm <= pFaelligAm
                                                                                                                          && whereClause.AMAAUAufgabeErledigt == false
                                                                                                                          && whereClause.AMAAUAufgabeTyp == Convert.ToInt32(AMAMOLOAufgabe.AMAMOEnumAufgabeTyp.Lohnverarbeitung)
                                                                                                   ).ToList().OrderBy(orderby => orderby.AMAAUAufgabeZuordnungsTyp).ThenBy(orderby => orderby.AMAMIMitarbeiterID).ThenByDescending(orderby => orderby.AMAAUFaelligAm))
                    {
                        observableCollection.Add(vAMOLOAufgabe);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");

                throw ex;
            }

            return (observableCollection);
        }

        /// <summary>
        /// Lesen der höchsten AufgabeID
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankverbindung für eine Mandant-DB</param>
        /// <returns>AufgabeID</returns>
        public static int SelectHoechsteAufgabenID(AOMandantLohnContextCore pContextMandantLohn)
        {
            int vAufgabenID = 0;

            try
            {
                if (pContextMandantLohn != null)
                {
                    // Max on an empty int sequence throws an InvalidOperationException, so the
                    // count check comes first. With no rows the method returns 0.
                    if (pContextMandantLohn.AMAMOLOAufgabe.Select(_mitarbeiterAufgabe => _mitarbeiterAufgabe.AMAAUAufgabeID).Count() > 0)
                    {
                        vAufgabenID = pContextMandantLohn.AMAMOLOAufgabe.Select(_mitarbeiterAufgabe => _mitarbeiterAufgabe.AMAAUAufgabeID).Max();
                    }
                }

                return (vAufgabenID);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw ex;
            }
        }
        #endregion

        #region Einfügen/Ändern

        /// <summary>
        /// neuer Datensatz wird eingefügt
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankverbindung für eine Mandant-DB</param>
        /// <param name="pAufgabe">Objekt verweist auf ein Objekt, welches neu eingefügt werden soll</param>
        /// <param name="pNeuModus">Modus ist true, wird eingefügt ist der Modus false, wird das Objekt in der DB aktualisiert</param>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOAufgabe pAufgabe, bool pNeuModus)
        {
            // A null context does nothing. The object returned by Insert is not passed on to the
            // caller.
            if (pContextMandantLohn != null)
            {
                if (pNeuModus)
                {
                    Insert(pContextMandantLohn, pAufgabe);
                }
                else
                {
                    Update(pContextMandantLohn, pAufgabe);
                }
            }
        }

        /// <summary>
        /// Datensatz wird aktualsiert
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankverbindung für eine Mandant-DB</param>
        /// <param name="pAufgabe">Objekt verweist auf ein Objekt, welches aktualisiert werden soll</param>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOAufgabe pAufgabe, bool pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn != null &&
                pAufgabe != null)
            {
                try
                {
                    AOMandantRepositoryCore vRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // Objects with ID 0 or below are not updated, and no exception is raised.
                    if (pAufgabe.AMAAUAufgabeID > 0)
                    {
                        // An object without a creator gets creator and creation date copied from
                        // the stored row. Without this step the update would write empty creation
                        // fields over the stored ones. If no stored row is found, the fields stay
                        // as they are.
                        if (String.IsNullOrEmpty(pAufgabe.AHIErsteller))
                        {
                            AMAMOLOAufgabe vAufgabe = SelectOne(pContextMandantLohn, pAufgabe);
                            if (vAufgabe != null)
                            {
                                pAufgabe.AHIErsteller = vAufgabe.AHIErsteller;
                                pAufgabe.AHIErstellDatum = vAufgabe.AHIErstellDatum;
                            }

                            vAufgabe = null;
                        }

                        // Calls from the migration keep the change fields exactly as supplied. All
                        // other calls stamp the current change user and time.
                        if (pAufrufAusMigrationDB == false)
                        {
                            ADBHistorie vHistorie = ADBHistorie.SetHistorieForUpdate();
                            // If no history object is returned, the change fields stay as they are
                            // and the update still runs.
                            if (vHistorie != null)
                            {
                                pAufgabe.AHIAenderer = vHistorie.AHIAenderer;
                                pAufgabe.AHIAenderungsDatum = vHistorie.AHIAenderungsDatum;
                            }
                        }

                        // The employee navigation is cleared so that only the task row itself goes
                        // to the repository. This changes the caller's object, which loses its
                        // loaded Mitarbeiter after the update.
                        pAufgabe.Mitarbeiter = null;

                        vRepository.Update<AMAMOLOAufgabe>(pAufgabe);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                    throw ex;
                }
            }
        }

        /// <summary>
        /// neuer Datensatz wird eingefügt
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankverbindung für eine Mandant-DB</param>
        /// <param name="pAufgabe">Objekt verweist auf ein Objekt, welches neu eingefügt werden soll</param>
        public static AMAMOLOAufgabe Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOAufgabe pAufgabe)
        {
            AMAMOLOAufgabe? vAufgabe = null;

            if (pContextMandantLohn is not null &&
                pAufgabe is not null)
            {
                try
                {
                    AOMandantRepositoryCore vRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // The new ID is the highest stored ID plus one. For example, if the highest ID
                    // is 41, the new task gets 42, and in an empty table it gets 1. Any ID the
                    // caller set beforehand is overwritten.
                    pAufgabe.AMAAUAufgabeID = (SelectHoechsteAufgabenID(pContextMandantLohn) + 1);

                    ADBHistorie vHistorie = ADBHistorie.SetHistorieForInsert();
                    pAufgabe.AHIErsteller = vHistorie.AHIErsteller;
                    pAufgabe.AHIErstellDatum = vHistorie.AHIErstellDatum;
                    pAufgabe.AHIAenderer = vHistorie.AHIAenderer;
                    pAufgabe.AHIAenderungsDatum = vHistorie.AHIAenderungsDatum;

                    vHistorie = null;

                    // The employee navigation is cleared so that only the task row is inserted.
                    // The caller's object keeps a null Mitarbeiter afterwards.
                    pAufgabe.Mitarbeiter = null;

                    vAufgabe = vRepository.Insert<AMAMOLOAufgabe>(pAufgabe);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                    throw ex;
                }
            }

            return (vAufgabe);
        }

        /// <summary>
        /// Datensätze einer Liste in der MandantDB einfügen
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankverbindung für eine Mandant-DB</param>
        /// <param name="pListAufgabe">Liste mit GalneLor.Model.AMAMOLOAufgabe Objekten</param>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOAufgabe> pListAufgabe, bool pSetHistorieFelder = true)
        {
            try
            {
                // A null or empty list does nothing.
                if (pContextMandantLohn != null &&
                    pListAufgabe != null && pListAufgabe.Count > 0)
                {
                    // With pSetHistorieFelder false, the audit fields are kept as supplied. Only
                    // the employee navigation is cleared.
                    if (pSetHistorieFelder)
                    {
                        // One history stamp is taken for the whole list, so every inserted task
                        // gets the same creator, change user and times.
                        ADBHistorie vHistorie = ADBHistorie.SetHistorieForInsert();
                        foreach (AMAMOLOAufgabe vAMOAufgabe in pListAufgabe)
                        {
                            vAMOAufgabe.AHIErsteller = vHistorie.AHIErsteller;
                            vAMOAufgabe.AHIErstellDatum = vHistorie.AHIErstellDatum;
                            vAMOAufgabe.AHIAenderer = vHistorie.AHIAenderer;
                            vAMOAufgabe.AHIAenderungsDatum = vHistorie.AHIAenderungsDatum;
                            vAMOAufgabe.Mitarbeiter = null;
                        }

                        vHistorie = null;
                    }
                    else
                    {
                        foreach (AMAMOLOAufgabe vAMOAufgabe in pListAufgabe)
                        {
                            vAMOAufgabe.Mitarbeiter = null;
                        }
                    }

                    AOMandantRepositoryCore vRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    // If the table does not exist, nothing is inserted and no exception is raised.
                    // The objects in the list have still been changed by the loops above.
                    if (vRepository.TableExist<AMAMOLOAufgabe>())
                    {
                        vRepository.InsertList<AMAMOLOAufgabe>(pListAufgabe);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }
        }

        #endregion

        #region Löschen

        /// <summary>
        /// permanten löschen aller Aufgaben eines Mitarbeiters
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankverbindung für eine Mandant-DB</param>
        /// <param name="pMitarbeiter">Mitarbeiter, dessen Aufgaben gelöscht werden sollen</param>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    if (pMitarbeiter != null)
                    {
                        if (pMitarbeiter.AMAMIMitarbeiterID > 0)
                        {
                            AOMandantRepositoryCore vRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                            if (vRepository != null)
                            {
                                // This deletes every task with this employee ID, whatever its
                                // assignment type. A null employee or an ID of 0 or below deletes
                                // nothing.
                                vRepository.DeleteWhere<AMAMOLOAufgabe>(one => one.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw ex;
            }
        }

        /// <summary>
        /// Aufgaben werden in der DB gelöscht
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankverbindung für eine Mandant-DB</param>
        /// <param name="pListAufgabe">Liste der Objekte, welche gelöscht werden sollen</param>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, ObservableCollection<AMAMOLOAufgabe> pListAufgabe)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    // pListAufgabe must not be null. Only tasks with a task ID above 0 are
                    // deleted, and all others are skipped without notice.
                    foreach (AMAMOLOAufgabe _pAufgabe in pListAufgabe)
                    {
                        AOMandantRepositoryCore vRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                        if (_pAufgabe.AMAAUAufgabeID > 0)
                        {
                            vRepository.Delete<AMAMOLOAufgabe>(_pAufgabe);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw ex;
            }
        }

        /// <summary>
        /// Aufgabe wird in der DB gelöscht
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankverbindung für eine Mandant-DB</param>
        /// <param name="pAufgabe">Objekt welches gelöscht werden soll</param>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOAufgabe pAufgabe)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore vRepository = new AOMandantRepositoryCore(pContextMandantLohn);
                    // pAufgabe must not be null. Tasks with ID 0 or below are not deleted.
                    if (pAufgabe.AMAAUAufgabeID > 0)
                    {
                        // The employee navigation is cleared before deleting, so only the task row
                        // is handed over. The caller's object keeps a null Mitarbeiter afterwards.
                        pAufgabe.Mitarbeiter = null;
                        vRepository.Delete<AMAMOLOAufgabe>(pAufgabe);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw ex;
            }
        }
        #endregion
    }
}
