/*
 * Reads and writes posting vouchers (Buchungsbeleg records) of a client payroll database through
 * static methods that take the caller's context and build an AOMandantRepositoryCore on it per
 * call. The detailed reads attach each voucher's payroll runs, payouts and employee advances by
 * calling the classes for those records with the voucher's ID. Insert takes the new ID from a
 * stored parameter and stamps all history fields, while Update keeps the creator data and stamps
 * the change data. Loeschen first updates the linked records through their own classes and then
 * removes the voucher, all in one transaction. Every method that catches an error logs the
 * innermost exception and rethrows the original.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using GalneLor.Model;
using GalneLor.Resources;
using GalneLor.Global;
using System.Diagnostics;

namespace GalneLor.Datenbank
{
	/// <summary>
	/// Holds no fields; each call works through the context passed in plus static helpers, so the
	/// caller owns the context, its lifetime and its change tracking.
	/// </summary>
	public class AMADBLOBuchungsbeleg
	{
        #region SELECT

        /// <summary>
        /// Einen Beleg anhand des PKs holen
        /// </summary>
        /// <param name="pBuchungsbeleg"></param>
        /// <returns></returns>
        public static AMAMOLOBuchungsbeleg? SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOBuchungsbeleg pBuchungsbeleg)
        {
            try
            {
                if (pContextMandantLohn is not null)
                {
                    AOMandantRepositoryCore aOMandantRepositoryCore = new(pContextMandantLohn);
                    // Only the AMABBBelegID of the passed voucher is used as the filter, and the
                    // loop returns on the first match. Example: a passed object with ID 42 yields
                    // the stored row 42, not the passed object itself. A null context or an
                    // unknown ID yields null.
                    foreach (AMAMOLOBuchungsbeleg item in aOMandantRepositoryCore.Select<AMAMOLOBuchungsbeleg>(one => one.AMABBBelegID == pBuchungsbeleg.AMABBBelegID))
                    {
                        return item;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                // Logs the text of the innermost exception, then "throw;" rethrows the original
                // exception with its stack trace, so callers still see the failure; the other
                // methods in this class handle errors the same way.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw;
            }
        }

        /// <summary>
        /// Einen Beleg holen mit höchster ID = letzter eingebuchter Beleg
        /// </summary>
        /// <returns></returns>
        public static AMAMOLOBuchungsbeleg? SelectOneNeusterBuchungsbeleg(AOMandantLohnContextCore pContextMandantLohn)
        {
            try
            {
                if (pContextMandantLohn is not null)
                {
                    AOMandantRepositoryCore aOMandantRepositoryCore = new(pContextMandantLohn);
                    // Ordering by ID descending puts the highest ID first, so IDs 3, 7 and 12 give
                    // voucher 12; an empty table gives null through FirstOrDefault.
                    return aOMandantRepositoryCore.Select<AMAMOLOBuchungsbeleg>().OrderByDescending(o => o.AMABBBelegID).FirstOrDefault();
                }
                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw;
            }
        }

		/// <summary>
		/// Einen Datensatz (Beleg) anhand des PK suchen, dabei werden zwingend der Lohnlauf, die gesamte Auszahlung und alle Vorschüsse  mitgeladen
		/// </summary>
		/// <param name="pBuchungsbeleg"></param>
		/// <returns></returns>
		public static AMAMOLOBuchungsbeleg? SelectOneInklusivLohnlaufUndAuszahlungDetails(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOBuchungsbeleg pBuchungsbeleg)
        {
            try
            {
                if (pContextMandantLohn is not null && pBuchungsbeleg is not null)
                {
                    AOMandantRepositoryCore aOMandantRepositoryCore = new(pContextMandantLohn);
                    // The voucher itself is found first, and only then are its three child lists
                    // read, each by its own class with the voucher's ID.
                    foreach (AMAMOLOBuchungsbeleg item in aOMandantRepositoryCore.Select<AMAMOLOBuchungsbeleg>(one => one.AMABBBelegID == pBuchungsbeleg.AMABBBelegID))
                    {
                        List<AMAMOLOLohndatenKopf>? listLohndatenKopf = new(AMADBLOLohndatenKopf.SelectAllLohnlaeufeEinesBuchungsbeleg(pContextMandantLohn, item.AMABBBelegID));
                        // A list is assigned only when it has entries, so a voucher without
                        // payroll runs keeps whatever list value it had when loaded.
                        if (listLohndatenKopf is not null && listLohndatenKopf.Count > 0)
                        {
                            item.ListLohndatenKopf = new(listLohndatenKopf);
                        }
                        List<AMAMOLOLohndatenMitarbeiterAuszahlung>? listLohndatenMitarbeiterAuszahlung = new(AMADBLOLohndatenMitarbeiterAuszahlung.SelectAllAuszahlungenEinesBuchungsbeleg(pContextMandantLohn, item.AMABBBelegID));
                        if (listLohndatenMitarbeiterAuszahlung is not null && listLohndatenMitarbeiterAuszahlung.Count > 0)
						{
							item.ListLohndatenMitarbeiterAuszahlung = new(listLohndatenMitarbeiterAuszahlung);
						}
						List<AMAMOLOMitarbeiterVorschuss>? listMitarbeiterVorschuss = new(AMADBLOMitarbeiterVorschuss.SelectAllVorschussEinesBuchungsbeleg(pContextMandantLohn, item.AMABBBelegID));
                        if (listMitarbeiterVorschuss is not null && listMitarbeiterVorschuss.Count > 0)
                        {
							item.ListMitarbeiterVorschuss = new(listMitarbeiterVorschuss);
						}
                        // Returns after the first match; a null context, a null voucher or an
                        // unknown ID ends in null.
                        return item;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw;
            }
        }

		/// <summary>
		/// Alle Datensätze suchen
		/// </summary>
		/// <returns></returns>
		public static ObservableCollection<AMAMOLOBuchungsbeleg> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
		{
			ObservableCollection<AMAMOLOBuchungsbeleg> observableCollection = new();
			try
            {
                // TableExist guards the query, so a client database without the voucher table
                // yields an empty collection instead of a failing query.
                if (pContextMandantLohn is not null && new AOMandantRepositoryCore(pContextMandantLohn).TableExist<AMAMOLOBuchungsbeleg>())
                {
                    // AsNoTracking returns entities the context does not track. ToList loads all
                    // rows first, and the ordering by AMABBBelegdatum descending then runs in
                    // memory, newest voucher first.
                    foreach (AMAMOLOBuchungsbeleg item in pContextMandantLohn.AMAMOLOBuchungsbeleg.AsNoTracking().ToList().OrderByDescending(o => o.AMABBBelegdatum))
                    {
                        observableCollection.Add(item);
                    }
                }
                return observableCollection;
			}
			catch (Exception ex)
			{
				// Errors are logged with false as the third argument here, unlike most other
				// methods, and still rethrown.
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
				throw;
			}
		}

        /// <summary>
        /// Alle Dateneinträge suchen
        /// </summary>
        /// <returns></returns>
        public static ObservableCollection<AMAMOLOBuchungsbeleg> SelectAllInklusivLohnlaufUndAuszahlungDetails(AOMandantLohnContextCore pContextMandantLohn)
        {
            ObservableCollection<AMAMOLOBuchungsbeleg> observableCollection = new();
            try
            {
                if (pContextMandantLohn is not null)
                {
                    // Unlike SelectAll, this orders by date ascending, oldest first, and has no
                    // table check. Each voucher triggers three helper calls for its children, so
                    // 10 vouchers mean 30 calls after the main query.
                    foreach (AMAMOLOBuchungsbeleg item in pContextMandantLohn.AMAMOLOBuchungsbeleg.AsNoTracking().ToList().OrderBy(o => o.AMABBBelegdatum))
                    {
						List<AMAMOLOLohndatenKopf>? listLohndatenKopf = new(AMADBLOLohndatenKopf.SelectAllLohnlaeufeEinesBuchungsbeleg(pContextMandantLohn, item.AMABBBelegID));
						if (listLohndatenKopf is not null && listLohndatenKopf.Count > 0)
						{
							item.ListLohndatenKopf = new(listLohndatenKopf);
                        }
						List<AMAMOLOLohndatenMitarbeiterAuszahlung>? listLohndatenMitarbeiterAuszahlung = new(AMADBLOLohndatenMitarbeiterAuszahlung.SelectAllAuszahlungenEinesBuchungsbeleg(pContextMandantLohn, item.AMABBBelegID));
						if (listLohndatenMitarbeiterAuszahlung is not null && listLohndatenMitarbeiterAuszahlung.Count > 0)
						{
							item.ListLohndatenMitarbeiterAuszahlung = new(listLohndatenMitarbeiterAuszahlung);
                        }
						List<AMAMOLOMitarbeiterVorschuss>? listMitarbeiterVorschuss = new(AMADBLOMitarbeiterVorschuss.SelectAllVorschussEinesBuchungsbeleg(pContextMandantLohn, item.AMABBBelegID));
						if (listMitarbeiterVorschuss is not null && listMitarbeiterVorschuss.Count > 0)
						{
							item.ListMitarbeiterVorschuss = new(listMitarbeiterVorschuss);
                        }
						// Vouchers without any children are still added, with their child lists
						// left as loaded.
						observableCollection.Add(item);
					}
				}
                return observableCollection;
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
				throw;
			}
		}

		/// <summary>
		/// Holt die Ergebniszeile mit der höchsten ID
		/// </summary>
		/// <returns></returns>
		public static int SelectHoechsteID(AOMandantLohnContextCore pContextMandantLohn)
        {
            int hoechsteID = 0;
            try
            {
                if (pContextMandantLohn is not null)
                {
                    // The Count check avoids calling Max on an empty sequence, which throws for a
                    // non-nullable int. So an empty table or a null context returns 0, while IDs
                    // 3, 7 and 12 return 12.
                    if (pContextMandantLohn.AMAMOLOBuchungsbeleg.Select(_item => _item.AMABBBelegID).Count() > 0)
                    {
                        hoechsteID = pContextMandantLohn.AMAMOLOBuchungsbeleg.Select(_item => _item.AMABBBelegID).Max();
                    }
                }
                return hoechsteID;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw;
            }
        }

        #endregion SELECT

        #region INSERT

        /// <summary>
        /// Datensatz anlegen oder updaten
        /// </summary>
        /// <param name="pBuchungsbeleg"></param>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOBuchungsbeleg pBuchungsbeleg, bool pNeuModus)
        {
            // pNeuModus alone picks the path. The return value of Insert is discarded here, but
            // Insert also writes the new ID into pBuchungsbeleg, so the caller still sees it.
            if (pNeuModus)
            {
                Insert(pContextMandantLohn, pBuchungsbeleg);
            }
            else
            {
                Update(pContextMandantLohn, pBuchungsbeleg);
            }
        }

        #endregion INSERT

        #region UPDATE

        /// <summary>
        /// Datensatz ändern
        /// </summary>
        /// <param name="pBuchungsbeleg"></param>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOBuchungsbeleg pBuchungsbeleg, bool pAufrufAusMigrationDB = false)
        {
            if (pContextMandantLohn is not null && pBuchungsbeleg is not null)
            {
                try
                {
                    AOMandantRepositoryCore aOMandantRepositoryCore = new(pContextMandantLohn);
                    // Only vouchers with a positive ID are updated; an ID of 0 or below returns
                    // silently without writing anything.
                    if (pBuchungsbeleg.AMABBBelegID > 0)
                    {
                        // When the caller's copy lacks a creator, the creator and creation date
                        // are taken from the stored row, so the update does not overwrite them
                        // with empty values.
                        if (string.IsNullOrEmpty(pBuchungsbeleg.AHIErsteller))
                        {
                            AMAMOLOBuchungsbeleg? aAMAMOLOBuchungsbeleg = SelectOne(pContextMandantLohn, pBuchungsbeleg);
                            if (aAMAMOLOBuchungsbeleg is not null)
                            {
                                pBuchungsbeleg.AHIErsteller = aAMAMOLOBuchungsbeleg.AHIErsteller;
                                pBuchungsbeleg.AHIErstellDatum = aAMAMOLOBuchungsbeleg.AHIErstellDatum;
                                aAMAMOLOBuchungsbeleg = null;
                            }
                        }
                        // Migration calls skip the change stamp, so the migrated AHIAenderer and
                        // AHIAenderungsDatum values are written exactly as given.
                        if (!pAufrufAusMigrationDB)
                        {
							ADBHistorie? aDBHistorie = ADBHistorie.SetHistorieForUpdate();
							if (aDBHistorie is not null)
							{
								pBuchungsbeleg.AHIAenderer = aDBHistorie.AHIAenderer;
								pBuchungsbeleg.AHIAenderungsDatum = aDBHistorie.AHIAenderungsDatum;
								aDBHistorie = null;
							}
						}	
						// The whole passed object is handed to the repository, so every field it
						// carries, not only the history fields, is written.
						aOMandantRepositoryCore.Update(pBuchungsbeleg);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw;
                }
            }
        }

        #endregion UPDATE

        #region INSERT

        /// <summary>
        /// Datensatz hinzufügen
        /// </summary>
        /// <param name="pBuchungsbeleg"></param>
        public static AMAMOLOBuchungsbeleg? Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOBuchungsbeleg pBuchungsbeleg)
        {
            AMAMOLOBuchungsbeleg? aMAMOLOBuchungsbeleg = null;
            // With a null context or voucher nothing is written and null is returned.
            if (pContextMandantLohn is not null && pBuchungsbeleg is not null)
            {
                try
                {
                    AOMandantRepositoryCore aOMandantRepositoryCore = new(pContextMandantLohn);
                    // holen der neuen BelegID
                    int neueID = AMADBParameter.GetAndSetWert("MALOLASTFIBUBELEGID");
                    // The ID from the parameter entry overwrites any ID the caller set, so the key
                    // is assigned here and not by the database.
                    pBuchungsbeleg.AMABBBelegID = neueID;
                    // All four history fields come from one ADBHistorie object, so the creator and
                    // the last changer start out as the same values.
                    ADBHistorie aDBHistorie = ADBHistorie.SetHistorieForInsert();
                    pBuchungsbeleg.AHIErsteller = aDBHistorie.AHIErsteller;
                    pBuchungsbeleg.AHIErstellDatum = aDBHistorie.AHIErstellDatum;
                    pBuchungsbeleg.AHIAenderer = aDBHistorie.AHIAenderer;
                    pBuchungsbeleg.AHIAenderungsDatum = aDBHistorie.AHIAenderungsDatum;
                    aDBHistorie = null;
                    // The repository's return value is passed back to the caller as the result.
                    aMAMOLOBuchungsbeleg = aOMandantRepositoryCore.Insert(pBuchungsbeleg);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    throw;
                }
            }
            return aMAMOLOBuchungsbeleg;
        }

        /// <summary>
        /// Liste von Datensätzen anlegen
        /// </summary>
        /// <param name="pList"></param>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOBuchungsbeleg> pList, bool pSetHistorieFelder = true)
        {
            try
            {
                // A null or empty list writes nothing and raises no error.
                if (pContextMandantLohn is not null && pList is not null && pList.Count > 0)
                {
                    // With pSetHistorieFelder true, every item gets the same history values from a
                    // single ADBHistorie call. With false, the items keep their own values, for
                    // example those carried over by a copy.
                    if (pSetHistorieFelder)
                    {
						ADBHistorie? aDBHistorie = ADBHistorie.SetHistorieForInsert();
						foreach (AMAMOLOBuchungsbeleg item in pList)
						{
							item.AHIErsteller = aDBHistorie.AHIErsteller;
							item.AHIErstellDatum = aDBHistorie.AHIErstellDatum;
							item.AHIAenderer = aDBHistorie.AHIAenderer;
							item.AHIAenderungsDatum = aDBHistorie.AHIAenderungsDatum;
						}
						aDBHistorie = null;
					}
					AOMandantRepositoryCore aOMandantRepositoryCore = new(pContextMandantLohn);
					// Da die Tabelle evtl. nur im Zielmandanten vorhanden ist, jedoch beim Source im Migrations-Prozess auf das Löschen verzichtet wird (da immer neu migriert wird), muss das hier geprüft werden
					if (aOMandantRepositoryCore.TableExist<AMAMOLOBuchungsbeleg>())
					{
						aOMandantRepositoryCore.InsertList(pList);
					}					
				}
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw;
            }
        }

        #endregion INSERT

        #region DELETE

        /// <summary>
        /// Beleg löschen und in Status "nicht festgeschrieben" versetzen
        /// </summary>
        /// <param name="pBuchungsbeleg"></param>
        public static AALStrukTest Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOBuchungsbeleg pBuchungsbeleg)
        {
			AALStrukTest aALStrukTest = new()
			{
				Count = null,
				Flag = false,
				Message = string.Empty
			};
			try
			{
				// Only vouchers with a positive ID whose status is Erstellt are deleted; any other
				// status leaves everything untouched and returns Flag false.
				if (pContextMandantLohn is not null && pBuchungsbeleg is not null && pBuchungsbeleg.AMABBBelegID > 0 && pBuchungsbeleg.AMABBStatus == (int)AMAMOLOBuchungsbeleg.AMAMOEnumBuchungsbelegStatus.Erstellt)
				{				
					// im Transactionmodus ausführen
					using (Microsoft.EntityFrameworkCore.Storage.IDbContextTransaction transaction = pContextMandantLohn.Database.BeginTransaction())
					{
						// The four linked record types are updated before the voucher is removed,
						// so they no longer point at a voucher that is gone.
						try
						{
							// Lohnlauf
							AMADBLOLohndatenKopf.UpdateStatusAndBuchungsbeleg(pContextMandantLohn, pBuchungsbeleg);
							// Zahlungen
							AMADBLOZahlungsAuftrag.UpdateStatusAndBuchungsbeleg(pContextMandantLohn, pBuchungsbeleg);
							// Auszahlungen
							AMADBLOLohndatenMitarbeiterAuszahlung.UpdateStatusAndBuchungsbeleg(pContextMandantLohn, pBuchungsbeleg);
							// Mitarb. Vorschuss
							AMADBLOMitarbeiterVorschuss.UpdateStatusAndBuchungsbeleg(pContextMandantLohn, pBuchungsbeleg);
							// The updates to the linked records are saved first, then the delete
							// is saved. Both saves run inside the transaction, so Commit makes
							// them durable together and a failure in either rolls both back.
							pContextMandantLohn.SaveChanges();
							AOMandantRepositoryCore aOMandantRepositoryCore = new(pContextMandantLohn);
							aOMandantRepositoryCore.Delete(pBuchungsbeleg);
							pContextMandantLohn.SaveChanges();
							transaction.Commit();
							// Flag is set only after Commit returns, so true means both the linked
							// updates and the delete were stored.
							aALStrukTest.Flag = true;
						}
						catch (Exception ex)
						{
							// A failure inside the transaction is rolled back, logged and rethrown.
							transaction?.Rollback();
							AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
							throw;
						}
					}
				}
			}
			catch (Exception ex)
            {
                // Errors from the transaction block, already logged and rolled back there, are
                // logged a second time here before being rethrown.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw;
            }
			// The result is returned with Flag true after a successful delete and with Flag false
			// after a skipped delete; Count stays null and Message stays empty.
			return aALStrukTest;
        }

        #endregion DELETE
    }
}
