/*
 * Data-access helpers that read, count, insert, update and delete work sites (Arbeitsstätten) in a
 * client payroll database context. The read methods load rows without change tracking. SelectOne
 * and SelectAll also attach deep copies of the matching postal code and country records, looked up
 * by the stored postal order number and country code. Insert and InsertList stamp creator and
 * change history fields, and Insert takes its new ID from SelectHoechsteAID. Update restores
 * missing creator fields from the stored row before saving. Every method logs a caught exception
 * and rethrows it.
 */
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalneLor.Resources.Resources;

namespace GalneLor.Datenbank
{
	/// <summary>
	/// Stateless static class; each method takes the database context as a parameter and does
	/// nothing, returning 0, null, an empty collection or an empty string, when that context is
	/// null.
	/// </summary>
	public class AMADBLOMandantArbeitsstaette
	{
		/// <summary>
		/// Prüfen, ob ein Arbeitsstätte bereits in den Stammdaten vorhanden ist.
		/// </summary>
		/// <param name="pContextMandantLohn">MandantKontext</param>
		/// <param name="pMandantArbeitsstaette">Mandantarbeitsstaette</param>
		/// <returns>Anzahl der Anzahl der Arbeitsstätten</returns>
		public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantArbeitsstaette pMandantArbeitsstaette)
		{
			int len = 0;

			try
			{
				if (pContextMandantLohn != null && pMandantArbeitsstaette != null)
				{
					// Counts rows whose ID equals the given object's ID, so the result is 0 when
					// the work site is not stored and 1 when it is, assuming IDs are unique.
					len = pContextMandantLohn!.AMAMOLOMandantArbeitsstaette.AsNoTracking().Where(
						_arbeitsstatte => _arbeitsstatte.AMAASArbeitsstaetteID == pMandantArbeitsstaette.AMAASArbeitsstaetteID).Select(
						_arbeitsstatte => _arbeitsstatte.AMAASArbeitsstaetteID).Count();
				}
				// Stays 0 if either argument is null, so a null input reads the same as "not
				// found".
				return len;
			}
			catch (Exception err)
			{
				GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, err.GetBaseException().ToString(), true, "");
				throw err;
			}
		}

		/// <summary>
		/// Holt den Arbeitsstaette mit der Angegebenen AASArbeitsstaetteID.
		/// </summary>
		/// <param name="pContextMandantLohn">Datenbankverbindung.</param>
		/// <param name="pObject">Ein Arbeitsstaette.</param>
		/// <returns>Einen Arbeitsstaette.</returns>
		public static AMAMOLOMandantArbeitsstaette SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantArbeitsstaette pObject)
		{
			ASYMOPlz sypplz = null;
			ASYMOStaaten syslaender = null;
			ASYMOStrukGemeinde asyPLZGemeinde = null;

			try
			{
				if (pContextMandantLohn != null)
				{
					if (pObject != null)
					{
						AOMandantRepositoryCore mAOMandantRepositoryCore = new AOMandantRepositoryCore(pContextMandantLohn);
						// Loads matching rows with their detail list included, and without change
						// tracking, so the returned object is detached from the context.
						foreach (AMAMOLOMandantArbeitsstaette item in pContextMandantLohn.AMAMOLOMandantArbeitsstaette.AsNoTracking().Include((AMAMOLOMandantArbeitsstaette i) => i.AMAMOListMandantArbeitsstaetteDetail).AsNoTracking().Where((AMAMOLOMandantArbeitsstaette w) => w.AMAASArbeitsstaetteID == pObject.AMAASArbeitsstaetteID).ToList<AMAMOLOMandantArbeitsstaette>())
						{
							// A postal order number of 0 or null means no postal code is set, and
							// the postal lookup is skipped.
							if (item.AMAASOrdnungsNrPlz > 0)
							{
								GalneLor.Model.ASYMOPlz oPlz = new ASYMOPlz();

								oPlz.ASYPZONrp = item.AMAASOrdnungsNrPlz.GetValueOrDefault();
								// Passes null instead of a system context, unlike SelectAll, which
								// opens one and passes it.
								sypplz = ASYDBPlz.SelectOneFromListOrDB(null, oPlz);
								if (sypplz != null)
								{
									item.ASYMOPlz = sypplz.DeepClone<ASYMOPlz>();
									// The municipality is only looked up when the postal code
									// carries a positive BFS number, which serves as the
									// municipality number in the lookup key.
									if (item.ASYMOPlz != null && item.ASYMOPlz.ASYPZBFSNr > 0)
									{
										asyPLZGemeinde = ASYDBUmwandlungPlzGemeinde.SelectOneFromListOrDB(null, new ASYMOStrukGemeinde() { GemeindeNr = item.ASYMOPlz.ASYPZBFSNr});
										item.ASYMOPlz.Gemeinde = asyPLZGemeinde.DeepClone<ASYMOStrukGemeinde>();
									}
								}
							}

							// Land
							if (!String.IsNullOrEmpty(item.AMAASLandCD))
							{
								ASYMOStaaten staat = new ASYMOStaaten { ASYSTStaatCode = item.AMAASLandCD };

								// The country lookup uses the current user's configured language.
								syslaender = ASYDBStaaten.SelectOneFromListOrDB(null, staat, AALGlobal.GLBenutzerKonfigurationen.Sprache);
								if (syslaender != null)
								{
									item.ASYMOAdresseStaat = syslaender.DeepClone<ASYMOStaaten>();
								}
							}
							// Returns inside the loop, so only the first matching row is enriched
							// and returned; if nothing matches, the loop ends and the method
							// returns null.
							return item;
						}

					}
				}

				return null;
			}
			catch (Exception err)
			{
				GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, err.GetBaseException().ToString(), true, "");
				throw err;
			}
		}

        /// <summary>
        /// Holt einen bzw. alle Arbeitsstätten gemäss der Datenbank Context. Diese Methode wird nur für den XML Export aufgerufen. In der XML Datei müssen die Include Felder nicht gesetzt werden.
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankverbindung.</param>
        /// <returns>Collection mit den Objekten.</returns>
        public static ObservableCollection<AMAMOLOMandantArbeitsstaette> SelectAllForXML(AOMandantLohnContextCore pContextMandantLohn)
        {
            ObservableCollection<AMAMOLOMandantArbeitsstaette> lstArbeitsstaetten = new ();

            try
            {
                // The table existence check means a database without this table yields an empty
                // collection instead of a query error.
                if (pContextMandantLohn != null && new AOMandantRepositoryCore(pContextMandantLohn).TableExist<AMAMOLOMandantArbeitsstaette>() == true)
                {
                    // No detail include and no postal code or country lookups here, so the
                    // navigation properties stay unset, as the summary says is enough for the XML
                    // export.
                    lstArbeitsstaetten = new ObservableCollection<AMAMOLOMandantArbeitsstaette>(pContextMandantLohn.AMAMOLOMandantArbeitsstaette.AsNoTracking().ToList());
                }
                return lstArbeitsstaetten;
            }
            catch (Exception err)
            {
                GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, err.GetBaseException().ToString(), false, "");
                throw err;
            }
        }

        /// <summary>
        /// Holt einen bzw. alle Arbeitsstätten gemäss der Datenbank Context.
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankverbindung.</param>
        /// <returns>Collection mit den Objekten.</returns>
        public static ObservableCollection<AMAMOLOMandantArbeitsstaette> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
		{
			ObservableCollection<AMAMOLOMandantArbeitsstaette> lstArbeitsstaetten = new ();
			
			try
			{
				if (pContextMandantLohn != null)
				{
					// ToList runs the query once, before the system context is opened, so the
					// lookups below work on data already in memory.
					IEnumerable<AMAMOLOMandantArbeitsstaette> arbeitsstaetten = pContextMandantLohn.AMAMOLOMandantArbeitsstaette.AsNoTracking().
						Include((AMAMOLOMandantArbeitsstaette i) => i.AMAMOListMandantArbeitsstaetteDetail).AsNoTracking().ToList();

					lstArbeitsstaetten.Clear();

					// One system context serves all postal code and country lookups in the loop,
					// and it is disposed once the loop ends.
					using (var pContextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
					{
						foreach (AMAMOLOMandantArbeitsstaette AMOLOMandantArbeitsstaette in arbeitsstaetten)
						{
							// Postleitzahlen
							if (AMOLOMandantArbeitsstaette.AMAASOrdnungsNrPlz > 0)
							{
								// Only the postal code is attached here; unlike SelectOne, no
								// municipality is looked up.
								ASYMOPlz plz = ASYDBPlz.SelectOneFromListOrDB(pContextSystem, new ASYMOPlz() { ASYPZONrp = AMOLOMandantArbeitsstaette.AMAASOrdnungsNrPlz.GetValueOrDefault() });
								if (plz != null)
								{
									AMOLOMandantArbeitsstaette.ASYMOPlz = plz.DeepClone<ASYMOPlz>();
								}
							}

							// Land
							if (!String.IsNullOrEmpty(AMOLOMandantArbeitsstaette.AMAASLandCD))
							{
								ASYMOStaaten staat = ASYDBStaaten.SelectOneFromListOrDB(pContextSystem, new ASYMOStaaten { ASYSTStaatCode = AMOLOMandantArbeitsstaette.AMAASLandCD }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
								if (staat != null)
								{
									AMOLOMandantArbeitsstaette.ASYMOAdresseStaat = staat.DeepClone<ASYMOStaaten>();
								}
							}

							// Reset first, so no display text left on the loaded object carries
							// over. Example: InterneNr "A1" and BURNummer "123" give "A1 - 123",
							// only "123" gives "123", and neither gives an empty string.
							AMOLOMandantArbeitsstaette.DisplayText = String.Empty;

							if (!String.IsNullOrEmpty(AMOLOMandantArbeitsstaette.AMAASInterneNr))
							{
								AMOLOMandantArbeitsstaette.DisplayText = AMOLOMandantArbeitsstaette.AMAASInterneNr;
							}
							if (!String.IsNullOrEmpty(AMOLOMandantArbeitsstaette.AMAASBURNummer))
							{
								if (!String.IsNullOrEmpty(AMOLOMandantArbeitsstaette.DisplayText))
								{
									AMOLOMandantArbeitsstaette.DisplayText = AMOLOMandantArbeitsstaette.DisplayText + " - " + AMOLOMandantArbeitsstaette.AMAASBURNummer;
								}
								else
								{
									AMOLOMandantArbeitsstaette.DisplayText = AMOLOMandantArbeitsstaette.AMAASBURNummer;
								}
							}

							lstArbeitsstaetten.Add(AMOLOMandantArbeitsstaette);
						}
					}

				}

				return lstArbeitsstaetten;
			}
			catch (Exception err)
			{
				GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, err.GetBaseException().ToString(), true, "");
				throw err;
			}
		}

		/// <summary>
		/// Gibt die Anzahl der Arbeitsstätten zurück.
		/// </summary>
		/// <param name="pContextMandantLohn">Ziel-DatenbankContext wird angegeben.</param>
		/// <returns>Anzahl Arbeitsstätten.</returns>
		public static int Count(AOMandantLohnContextCore pContextMandantLohn)
		{
			int len = 0;
			try
			{
				if (pContextMandantLohn != null)
				{
					len = pContextMandantLohn.AMAMOLOMandantArbeitsstaette.Select(_object => _object.AMAASArbeitsstaetteID).Count();
				}
				return len;
			}
			catch (Exception err)
			{
				GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, err.GetBaseException().ToString(), true, "");
				throw err;
			}
		}

		/// <summary>
		/// Holt die Höchste ID aus der Datenbank.
		/// </summary>
		/// <param name="pContextMandantLohn">Datenbankverbindung.</param>
		/// <returns>Die grösste ID als Integer.</returns>
		public static int SelectHoechsteAID(AOMandantLohnContextCore pContextMandantLohn)
		{
			int len = 0;
			try
			{
				if (pContextMandantLohn != null)
				{
					// The count check comes first because Max over an empty sequence of
					// non-nullable int throws, so an empty table returns 0.
					if (pContextMandantLohn.AMAMOLOMandantArbeitsstaette.Select(_object => _object.AMAASArbeitsstaetteID).Count() > 0)
					{
						// Example: stored IDs 1, 3 and 7 return 7, and Insert then assigns 8. Gaps
						// are not reused.
						len = pContextMandantLohn.AMAMOLOMandantArbeitsstaette.Select(_object => _object.AMAASArbeitsstaetteID).Max();
					}
				}
				return len;
			}
			catch (Exception err)
			{
				GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, err.GetBaseException().ToString(), true, "");
				throw err;
			}
		}

		/// <summary>
		/// Aktualisiert die Stammdaten Arbeitsstaette.
		/// </summary>
		/// <param name="pContextMandantLohn">Datenbankverbindung.</param>
		/// <param name="pObject">Stammdaten Arbeitsstaette</param>
		/// <param name="pAufrufAusMigrationDB">Die Aktualisierung wurde von der Migration-Methode aufgerufen. In diesem Fall ist keine neue Historie zu erstellen.</param>
		public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantArbeitsstaette pObject, bool pAufrufAusMigrationDB = false)
		{
			if (pContextMandantLohn != null && pObject != null)
			{
				try
				{
					AOMandantRepositoryCore mAOMandantRepositoryCore = new AOMandantRepositoryCore(pContextMandantLohn);
					// Objects with an ID of 0 or less are silently ignored, because they cannot
					// match a stored row.
					if (pObject.AMAASArbeitsstaetteID > 0)
					{
						// When the creator is missing, the stored row is read back so that saving
						// does not overwrite the creation fields with empty values.
						if (String.IsNullOrEmpty(pObject.AHIErsteller) == true)
						{
							AMAMOLOMandantArbeitsstaette arbeitsstatte = AMADBLOMandantArbeitsstaette.SelectOne(pContextMandantLohn, pObject);
							if (arbeitsstatte != null)
							{
								pObject.AHIErsteller = arbeitsstatte.AHIErsteller;
								pObject.AHIErstellDatum = arbeitsstatte.AHIErstellDatum;
								arbeitsstatte = null;
							}
						}

						// Nur setzen, wenn nicht Aufruf durch Datenbank-Migration
						if (pAufrufAusMigrationDB == false)
						{
							// Only the change fields are taken from the update history; the
							// creator fields keep the values restored above or already set on the
							// object.
							ADBHistorie mADBHistorie = ADBHistorie.SetHistorieForUpdate();
							if (mADBHistorie != null)
							{
								pObject.AHIAenderer = mADBHistorie.AHIAenderer;
								pObject.AHIAenderungsDatum = mADBHistorie.AHIAenderungsDatum;
								mADBHistorie = null;
							}
						}

						// The repository update runs even when no history could be produced, so
						// the change fields then keep whatever the object already held.
						mAOMandantRepositoryCore.Update(pObject);
					}
				}
				catch (Exception err)
				{
					GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, err.GetBaseException().ToString(), true, "");
					throw err;
				}
			}
		}

		/// <summary>
		/// Einfuegen die Arbeitsstaette in den Stammdaten.
		/// </summary>
		/// <param name="pContextMandantLohn">Datenbankverbindung.</param>
		/// <param name="pObject">Arbeitsstaette in den Stammdaten</param>
		public static void Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantArbeitsstaette pObject)
		{
			if (pContextMandantLohn != null && pObject != null)
			{
				try
				{
					AOMandantRepositoryCore mAOMandantRepositoryCore = new AOMandantRepositoryCore(pContextMandantLohn);

					// The ID is assigned here and overwrites any ID the caller set; on an empty
					// table the first work site gets ID 1.
					pObject.AMAASArbeitsstaetteID = AMADBLOMandantArbeitsstaette.SelectHoechsteAID(pContextMandantLohn) + 1;

					// An insert stamps creator and change fields with the same history values, so
					// both start out identical.
					ADBHistorie mADBHistorie = ADBHistorie.SetHistorieForInsert();
					pObject.AHIErsteller = mADBHistorie.AHIErsteller;
					pObject.AHIErstellDatum = mADBHistorie.AHIErstellDatum;
					pObject.AHIAenderer = mADBHistorie.AHIAenderer;
					pObject.AHIAenderungsDatum = mADBHistorie.AHIAenderungsDatum;
					mADBHistorie = null;

					mAOMandantRepositoryCore.Insert(pObject);
				}
				catch (Exception err)
				{
					GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, err.GetBaseException().ToString(), true, "");
					throw err;
				}
			}
		}

		/// <summary>
		/// Einfuegen/Aktualisiert die Stammdaten Arbeitsstaette.
		/// </summary>
		/// <param name="pContextMandantLohn">Datenbankverbindung.</param>
		/// <param name="pObject">Stammdaten Arbeitsstaette</param>
		/// <param name="pNeuModus">Bei Modus neu wird ein Insert ausgeführt, ansonsten ein Update.</param>
		public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantArbeitsstaette pObject, bool pNeuModus)
		{
			// A null pObject passes this check, but Insert and Update each ignore it.
			if (pContextMandantLohn != null)
			{
				if (pNeuModus == true)
				{
					AMADBLOMandantArbeitsstaette.Insert(pContextMandantLohn, pObject);
				}
				else
				{
					// Calls Update with the default migration flag false, so change history is
					// always written on this path.
					AMADBLOMandantArbeitsstaette.Update(pContextMandantLohn, pObject);
				}
			}
		}

		/// <summary>
		/// Einfuegen einer Liste mit den Stammdaten Arbeitsstaette.
		/// </summary>
		/// <param name="pContextMandantLohn">Datenbankverbindung.</param>
		/// <param name="pListObjects">Eine Liste mit Stammdaten Arbeitsstaette</param>
		/// <param name="pSetHistorieFelder">Historienfelder setzen</param>
		public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOMandantArbeitsstaette> pListObjects, bool pSetHistorieFelder = true)
		{
			try
			{
				if (pContextMandantLohn != null && pListObjects != null && pListObjects.Count > 0)
				{
					// When history is set, every object in the list gets the same single history
					// stamp, so all share one creator and one timestamp.
					if (pSetHistorieFelder == true)
					{
						// History is created once before the loop, not per object.
						ADBHistorie mADBHistorie = ADBHistorie.SetHistorieForInsert();
						foreach (AMAMOLOMandantArbeitsstaette obj in pListObjects)
						{
							obj.AHIErsteller = mADBHistorie.AHIErsteller;
							obj.AHIErstellDatum = mADBHistorie.AHIErstellDatum;
							obj.AHIAenderer = mADBHistorie.AHIAenderer;
							obj.AHIAenderungsDatum = mADBHistorie.AHIAenderungsDatum;
						}
						mADBHistorie = null;
					}

					AOMandantRepositoryCore mAOMandantRepositoryCore = new AOMandantRepositoryCore(pContextMandantLohn);
					// If the table does not exist, nothing is inserted and no error is raised,
					// although the history fields have already been changed on the caller's
					// objects.
					if (mAOMandantRepositoryCore.TableExist<AMAMOLOMandantArbeitsstaette>() == true)
					{
						mAOMandantRepositoryCore.InsertList<AMAMOLOMandantArbeitsstaette>(pListObjects);
					}
				}
			}
			catch (Exception err)
			{
				GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, err.GetBaseException().ToString(), false, "");
				throw err;
			}
		}

		/// <summary>
		/// Löscht die Arbeitsstätte.
		/// </summary>
		/// <param name="pContextMandantLohn">Datenbankverbindung.</param>
		/// <param name="pArbeitsstaette">Stammdaten Arbeitsstaette</param>
		public static string Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantArbeitsstaette pArbeitsstaette)
		{
			// An empty string means no blocking reference was found, or nothing was attempted
			// because of null input or an ID of 0 or less; callers cannot tell a deletion from a
			// skip by this value alone.
			string strMessage = string.Empty;

			if (pContextMandantLohn != null && pArbeitsstaette != null)
			{
				try
				{
					AOMandantRepositoryCore mAOMandantRepositoryCore = new AOMandantRepositoryCore(pContextMandantLohn);

					// References are checked first in employee master data, then in employee
					// payroll data, and only a work site with no reference in either is deleted.
					if (pArbeitsstaette.AMAASArbeitsstaetteID > 0)
					{
						// Prüfen, ob die Arbeitsstaette noch in Mitarbeiterstammdaten verwendet wird.
						if (mAOMandantRepositoryCore.Count<AMAMOLOMitarbeiter>(one => one.AMAMIArbeitsstaetteID == pArbeitsstaette.AMAASArbeitsstaetteID) == 0)
						{
							// Prüfen, ob die Arbeitsstaette schon in der Lohnbuchhaltung verwendet wird.
							if (mAOMandantRepositoryCore.Count<AMAMOLOLohndatenMitarbeiter>(one => one.AMALMArbeitsstaetteID == pArbeitsstaette.AMAASArbeitsstaetteID) == 0)
							{
								// Deletes the object passed in, so its ID must match a stored row.
								mAOMandantRepositoryCore.Delete<AMAMOLOMandantArbeitsstaette>(pArbeitsstaette);
							}
							else
							{
								// Set when no employee master record refers to the work site but
								// payroll data still does.
								strMessage = AOResource.VAL_Arbeitstaette_loeschen_Lohnabrechnung;
							}
						}
						else
						{
							// Returned when employee master data still refers to the work site;
							// payroll data is not checked in that case.
							strMessage = AOResource.VAL_Arbeitstaette_loeschen;
						}

					}
				}
				catch (Exception err)
				{
					GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, err.GetBaseException().ToString(), true, "");
					throw err;
				}
			}

			// Returns the first blocking reason found, or an empty string.
			return strMessage;
		}
	}
}
