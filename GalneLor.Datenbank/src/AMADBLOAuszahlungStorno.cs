/*
 * Static data-access helpers for the AMAMOLOAuszahlungStorno set of an AOMandantLohnContextCore,
 * whose rows are AMAMOLOZahlungsAuftragStorno entities. Reads go either straight through the
 * context with AsNoTracking or through a freshly built AOMandantRepositoryCore, and every write
 * goes through such a repository. Insert relies on SelectHoechsteID to assign the next key, and
 * Update falls back on SelectOne to recover the creator fields when the caller's object lacks
 * them. Around each single-entity write, the four navigation properties are cleared and then
 * restored from a deep clone taken just before. Every method logs a caught exception through
 * AALGlobalLog and rethrows it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Holds no state: each method receives the context as a parameter and builds any repository it
    /// needs for that call alone.
    /// </summary>
    public class AMADBLOAuszahlungStorno
    {
        /// <summary>
        /// Prüft ob zum übergebenen Finanzinstitutkonto bereits Eintragungen bestehen
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <param name="pFinanzInstitutKontoID">int ID des Finanzinstitutkontos</param>
        /// <returns>int
        /// 0 = am Finanzinstitutkonto hängen keine weiteren Daten in der Datenbank
        /// >0 = die Anzahl von Stornobuchungen die auf dem Finanzinstitutkonto ausgewiesen werden
        /// </returns>
        public static Int32 CheckExistFinanzInstitutKonto(AOMandantLohnContextCore pContextMandantLohn, Int32 pFinanzInstitutKontoID)
        {
            // Stays 0 when the context is null or the ID is not positive, so a result of 0 covers
            // both "no rows" and "input not queried".
            Int32 iReturn = 0;
            try
            {
                if (pContextMandantLohn != null && pFinanzInstitutKontoID > 0)
                {
                    // Counts the rows whose AMAFIKID equals the given ID. The Select of
                    // AMAASStornoID does not change the count, so three matching storno rows give
                    // 3.
                    iReturn = pContextMandantLohn.AMAMOLOAuszahlungStorno.AsNoTracking().Where(_zahlungsListenStorno => _zahlungsListenStorno.AMAFIKID == pFinanzInstitutKontoID).Select(_zahlungsListenStorno => _zahlungsListenStorno.AMAASStornoID).Count();
                }
                return iReturn;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Auszalung anhand Schlüssel holen
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <param name="pAuszahlungStorno">AMAMOLOZahlungsAuftragStorno mit vorhandenem Schlüssel</param>
        /// <returns>AMAMOLOZahlungsAuftragStorno AuszahlungStorno mit allen Daten oder null</returns>
        public static AMAMOLOZahlungsAuftragStorno? SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOZahlungsAuftragStorno pAuszahlungStorno)
        {
            try
            {
                if (pContextMandantLohn != null && pAuszahlungStorno != null)
                {
                    AOMandantRepositoryCore repositoryMandantLohn = new AOMandantRepositoryCore(pContextMandantLohn);
                    // Matches on AMAASStornoID only, and every other field of pAuszahlungStorno is
                    // ignored. The loop returns on its first element, so the result is the first
                    // match, or the method falls through to null when the query yields nothing.
                    foreach (AMAMOLOZahlungsAuftragStorno? _auszahlung in repositoryMandantLohn.Select<AMAMOLOZahlungsAuftragStorno>(one => one.AMAASStornoID == pAuszahlungStorno.AMAASStornoID))
                    {
                        return _auszahlung;
                    }
                }
                // Also reached when either argument is null.
                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Liste mit allen AuszahlungenStorno für XML holen ohne Navigation
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <returns>ObservableCollection(AMAMOLOZahlungsAuftragStorno) Liste mit AuszahlungStorno oder leere Liste</returns>
        public static ObservableCollection<AMAMOLOZahlungsAuftragStorno> SelectAllForXML(AOMandantLohnContextCore pContextMandantLohn)
        {
            ObservableCollection<AMAMOLOZahlungsAuftragStorno> oReturn = new ObservableCollection<AMAMOLOZahlungsAuftragStorno>();
            try
            {
                // The table is checked before querying, so a database without the table yields an
                // empty collection instead of an exception.
                if (pContextMandantLohn != null && new AOMandantRepositoryCore(pContextMandantLohn).TableExist<AMAMOLOZahlungsAuftragStorno>())
                {
                    // No Include is used, so the navigation properties of the returned rows are
                    // not loaded.
                    oReturn = new ObservableCollection<AMAMOLOZahlungsAuftragStorno>(pContextMandantLohn.AMAMOLOAuszahlungStorno.AsNoTracking().ToList<AMAMOLOZahlungsAuftragStorno>());
                }
                return oReturn;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Liste mit allen AuszahlungenStorno holen
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <returns>ObservableCollection(AMAMOLOZahlungsAuftragStorno) Liste mit AuszahlungStorno oder null</returns>
        public static ObservableCollection<AMAMOLOZahlungsAuftragStorno>? SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Unlike SelectAllForXML, a null context gives null rather than an empty collection,
            // and the table's existence is not checked first.
            ObservableCollection<AMAMOLOZahlungsAuftragStorno>? oReturn = null;
            try
            {
                if (pContextMandantLohn != null)
                {
                    // All four navigations are eagerly loaded. ToList runs the query first, so the
                    // ordering by AMASAAuszahlungsDatum happens in memory: rows dated the 3rd, 1st
                    // and 2nd come back as 1st, 2nd, 3rd.
                    oReturn = new ObservableCollection<AMAMOLOZahlungsAuftragStorno>(pContextMandantLohn.AMAMOLOAuszahlungStorno.AsNoTracking().Include(z => z.ZahlungsAuftrag).Include(m => m.Mitarbeiter).Include(a => a.MitarbeiterAuszahlung).Include(f => f.FinanzInstitutKonto).ToList().OrderBy(o => o.AMASAAuszahlungsDatum));
                }
                return oReturn;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Liste mit allen Stornobuchungen eines ZahlauftragAntworten
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <param name="pZahlungsauftragID">int</param>
        /// <returns>ObservableCollection(AMAMOLOZahlungsAuftragStorno) Liste mit oder null</returns>
        public static ObservableCollection<AMAMOLOZahlungsAuftragStorno>? SelectAllStornoAuszalungenEinesZahlauftrag(AOMandantLohnContextCore pContextMandantLohn, Int32 pZahlungsauftragID)
        {
            ObservableCollection<AMAMOLOZahlungsAuftragStorno>? oReturn = null;
            try
            {
                if (pContextMandantLohn != null)
                {
                    // Filters on AMAZAZahlungsAuftragID without loading navigations. Any ID,
                    // including 0, is queried, and no match gives an empty collection rather than
                    // null.
                    oReturn = new ObservableCollection<AMAMOLOZahlungsAuftragStorno>(pContextMandantLohn.AMAMOLOAuszahlungStorno.AsNoTracking().Where(whereClause => whereClause.AMAZAZahlungsAuftragID == pZahlungsauftragID).ToList().OrderBy(o => o.AMASAAuszahlungsDatum));
                }
                return oReturn;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Den höchsten Schlüssel der AMAMOLOZahlungsAuftragStorno Tabelle in der Mandant LohnDatenbank holen
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <returns>Int32 höchsten Schlüssel der Tabelle AMAMOLOZahlungsAuftragStorno oder 0</returns>
        public static Int32 SelectHoechsteID(AOMandantLohnContextCore pContextMandantLohn)
        {
            Int32 iReturn = 0;
            try
            {
                if (pContextMandantLohn != null)
                {
                    // Max over an empty int sequence throws, so this count check keeps the result
                    // at 0 for an empty table.
                    if (pContextMandantLohn.AMAMOLOAuszahlungStorno.Select(_item => _item.AMAASStornoID).Count() > 0)
                    {
                        // For existing keys 1, 2 and 7 this returns 7, and Insert then assigns 8
                        // to the next row.
                        iReturn = pContextMandantLohn.AMAMOLOAuszahlungStorno.Select(_item => _item.AMAASStornoID).Max();
                    }
                }
                return iReturn;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        /// <summary>
        /// Die Auszahlung in der Datenbank aktualisieren
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <param name="pAuszahlungStorno">AMAMOLOZahlungsAuftragStorno</param>
        /// <param name="pAufrufAusMigrationDB">bool optional FALSE</param>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOZahlungsAuftragStorno pAuszahlungStorno, Boolean pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn != null && pAuszahlungStorno != null)
            {
                try
                {
                    AOMandantRepositoryCore repoMandantLohn = new AOMandantRepositoryCore(pContextMandantLohn);
                    // An entity whose key is 0 or less is skipped, and nothing is written.
                    if (pAuszahlungStorno.AMAASStornoID > 0)
                    {
                        // An empty creator is taken to mean the caller's object lacks the stored
                        // creation fields. Both are copied from the database row so that the
                        // update carries the stored values instead of empty ones.
                        if (String.IsNullOrEmpty(pAuszahlungStorno.AHIErsteller))
                        {
                            AMAMOLOZahlungsAuftragStorno? original = AMADBLOAuszahlungStorno.SelectOne(pContextMandantLohn, pAuszahlungStorno);
                            if (original != null)
                            {
                                pAuszahlungStorno.AHIErsteller = original.AHIErsteller;
                                pAuszahlungStorno.AHIErstellDatum = original.AHIErstellDatum;
                                original = null;
                            }
                        }
                        // A migration call keeps the incoming change fields. Otherwise the current
                        // modifier and timestamp from ADBHistorie replace them.
                        if (!pAufrufAusMigrationDB)
                        {
                            ADBHistorie? historie = ADBHistorie.SetHistorieForUpdate();
                            if (historie != null)
                            {
                                pAuszahlungStorno.AHIAenderer = historie.AHIAenderer;
                                pAuszahlungStorno.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                                historie = null;
                            }
                        }
                        // The clone keeps the navigation objects so that they can be put back
                        // after the write.
                        AMAMOLOZahlungsAuftragStorno? test = pAuszahlungStorno.DeepClone<AMAMOLOZahlungsAuftragStorno>();
                        // The navigations are cleared so that the repository receives the entity
                        // without related objects attached.
                        pAuszahlungStorno.Mitarbeiter = null;
                        pAuszahlungStorno.FinanzInstitutKonto = null;
                        pAuszahlungStorno.MitarbeiterAuszahlung = null;
                        pAuszahlungStorno.ZahlungsAuftrag = null;
                        repoMandantLohn.Update(pAuszahlungStorno);
                        // Restored from the clone taken before the write, so the caller's object
                        // has navigation values again after Update returns.
                        pAuszahlungStorno.Mitarbeiter = test.Mitarbeiter;
                        pAuszahlungStorno.FinanzInstitutKonto = test.FinanzInstitutKonto;
                        pAuszahlungStorno.MitarbeiterAuszahlung = test.MitarbeiterAuszahlung;
                        pAuszahlungStorno.ZahlungsAuftrag = test.ZahlungsAuftrag;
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
        /// Einfügen einer Auszahlung in der Datenbank
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <param name="pAuszahlungStorno">AMAMOLOZahlungsAuftragStorno</param>
        /// <returns>AMAMOLOZahlungsAuftragStorno Eingefügte Auszahlung oder null</returns>
        public static AMAMOLOZahlungsAuftragStorno? Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOZahlungsAuftragStorno pAuszahlungStorno)
        {
            AMAMOLOZahlungsAuftragStorno? oReturn = null;
            if (pContextMandantLohn != null && pAuszahlungStorno != null)
            {
                try
                {
                    AOMandantRepositoryCore repo = new AOMandantRepositoryCore(pContextMandantLohn);
                    // The key is the current highest AMAASStornoID plus one, so an empty table
                    // gives 1. Any key set by the caller is overwritten.
                    pAuszahlungStorno.AMAASStornoID = SelectHoechsteID(pContextMandantLohn) + 1;
                    // All four audit fields come from one ADBHistorie snapshot, so creator and
                    // modifier are identical on a new row.
                    ADBHistorie? historie = ADBHistorie.SetHistorieForInsert();
                    pAuszahlungStorno.AHIErsteller = historie.AHIErsteller;
                    pAuszahlungStorno.AHIErstellDatum = historie.AHIErstellDatum;
                    pAuszahlungStorno.AHIAenderer = historie.AHIAenderer;
                    pAuszahlungStorno.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                    historie = null;
                    AMAMOLOZahlungsAuftragStorno? test = pAuszahlungStorno.DeepClone<AMAMOLOZahlungsAuftragStorno>();
                    pAuszahlungStorno.Mitarbeiter = null;
                    pAuszahlungStorno.FinanzInstitutKonto = null;
                    pAuszahlungStorno.MitarbeiterAuszahlung = null;
                    pAuszahlungStorno.ZahlungsAuftrag = null;
                    // The result of repo.Insert is what the method returns. The caller's own
                    // object gets its navigations back in the lines that follow.
                    oReturn = repo.Insert(pAuszahlungStorno);
                    pAuszahlungStorno.Mitarbeiter = test.Mitarbeiter;
                    pAuszahlungStorno.FinanzInstitutKonto = test.FinanzInstitutKonto;
                    pAuszahlungStorno.MitarbeiterAuszahlung = test.MitarbeiterAuszahlung;
                    pAuszahlungStorno.ZahlungsAuftrag = test.ZahlungsAuftrag;
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }
            // Null when the context or the entity is null.
            return oReturn;
        }

        /// <summary>
        /// Einfügen einer Liste von Auszahlungen in der Datenbank (Import aus Bank )
        /// Liste der Stornobuchungen
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <param name="pList">List(AMAMOLOZahlungsAuftragStorno) Liste der Auszahlungen</param>
        /// <param name="pSetHistorieFelder">bool optional true, setzt Historiedaten new, bei Migrationsimport false</param>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOZahlungsAuftragStorno> pList, Boolean pSetHistorieFelder = true)
        {
            try
            {
                if (pContextMandantLohn != null && pList != null && pList.Count > 0)
                {
                    // One history snapshot is shared by every item, so the whole batch carries the
                    // same creator and timestamps. A migration import passes false to keep the
                    // values already on the items.
                    if (pSetHistorieFelder)
                    {
                        ADBHistorie? historie = ADBHistorie.SetHistorieForInsert();
                        foreach (AMAMOLOZahlungsAuftragStorno _item in pList)
                        {
                            _item.AHIErsteller = historie.AHIErsteller;
                            _item.AHIErstellDatum = historie.AHIErstellDatum;
                            _item.AHIAenderer = historie.AHIAenderer;
                            _item.AHIAenderungsDatum = historie.AHIAenderungsDatum;
                        }
                        historie = null;
                    }
                    AOMandantRepositoryCore repo = new AOMandantRepositoryCore(pContextMandantLohn);
                    // Without the table nothing is inserted and no error is raised. Unlike Insert,
                    // this path assigns no keys and leaves navigation properties in place.
                    if (repo.TableExist<AMAMOLOZahlungsAuftragStorno>())
                    {
                        repo.InsertList(pList);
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
        /// Loschen der Stornobuchungen eines Zahlauftrages
        /// </summary>
        /// <param name="pContextMandantLohn">AOMandantLohnContextCore</param>
        /// <param name="pZahlungsauftragID">int</param>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, Int32 pZahlungsauftragID)
        {
            // A non-positive payment-order ID leads to no delete call at all.
            if (pContextMandantLohn != null && pZahlungsauftragID > 0)
            {
                try
                {
                    AOMandantRepositoryCore repoMandantLohn = new AOMandantRepositoryCore(pContextMandantLohn);
                    // Removes every storno row whose AMAZAZahlungsAuftragID matches, in a single
                    // repository call.
                    repoMandantLohn.DeleteWhere<AMAMOLOZahlungsAuftragStorno>(one => one.AMAZAZahlungsAuftragID == pZahlungsauftragID);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw ex;
                }
            }
        }
    }
}
