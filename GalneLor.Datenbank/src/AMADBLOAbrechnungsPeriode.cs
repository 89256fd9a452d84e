/*
 * Provides static read and write helpers for payroll billing periods, each identified by a
 * calendar year (AMAKJJahr) and a period number (AMAAPPeriodeID), through AOMandantRepositoryCore
 * on a caller-supplied tenant payroll context. The read methods enrich the loaded entities in
 * place with a language-dependent label, a "year - label" display text and, in most of them, a
 * JahrMonatID number built from year and period. The write methods stamp the audit fields
 * (creator, creation date, changer, change date) from ADBHistorie before passing the entity to the
 * repository. Most methods log the base exception through AALGlobalLog and rethrow it. A null
 * context makes the methods return an empty result or do nothing; only SelectOne opens a context
 * of its own.
 */
using GalneLor.Global;

using GalneLor.Model;
using GalneLor.Resources.Resources;

using Microsoft.EntityFrameworkCore;

using System.Collections.Generic;
using System.Data;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

#nullable disable
namespace GalneLor.Datenbank
{
	public class AMADBLOAbrechnungsPeriode
	{
		#region Funktionen Abrechnungsperioden

		/// <summary>
		/// Chooses the translated label by exact culture string. Only "fr-CH", "it-CH" and "en-US"
		/// are matched, so any other value, including "de-CH", "fr-FR" or null, falls back to the
		/// German field.
		/// </summary>
		public static string GetAbrechnungsPeriodenBezeichnung(AMAMOLOAbrechnungsPeriode pPeriode, string pBenutzerSprache)
		{
			string sTextReturn = string.Empty;

			switch (pBenutzerSprache)
			{
				case "fr-CH":
					sTextReturn = pPeriode.AMAAPBezeichnungFR;
					break;
				case "it-CH":
					sTextReturn = pPeriode.AMAAPBezeichnungIT;
					break;
				case "en-US":
					sTextReturn = pPeriode.AMAAPBezeichnungEN;
					break;
				default:
					sTextReturn = pPeriode.AMAAPBezeichnungDE;
					break;
			}
			return sTextReturn;
		}

		/// <summary>
		/// Maps period numbers 1 to 12 to the localized month names in AOResource. Any other
		/// number, such as 0 or 13, gets the "unknown" text.
		/// </summary>
		public static string GetAbrechnungsPeriodenBezeichnung(int pPeriodeID)
		{
			string sTextReturn = string.Empty;
			switch (pPeriodeID)
			{
				case 1:
					sTextReturn = AOResource.TXT_Januar;
					break;
				case 2:
					sTextReturn = AOResource.TXT_Februar;
					break;
				case 3:
					sTextReturn = AOResource.TXT_Maerz;
					break;
				case 4:
					sTextReturn = AOResource.TXT_April;
					break;
				case 5:
					sTextReturn = AOResource.TXT_Mai;
					break;
				case 6:
					sTextReturn = AOResource.TXT_Juni;
					break;
				case 7:
					sTextReturn = AOResource.TXT_Juli;
					break;
				case 8:
					sTextReturn = AOResource.TXT_August;
					break;
				case 9:
					sTextReturn = AOResource.TXT_September;
					break;
				case 10:
					sTextReturn = AOResource.TXT_Oktober;
					break;
				case 11:
					sTextReturn = AOResource.TXT_November;
					break;
				case 12:
					sTextReturn = AOResource.TXT_Dezember;
					break;
				default:
					sTextReturn = AOResource.TXT_Unbekannt;
					break;
			}
			return sTextReturn;
		}

		/// <summary>
		/// Spezifische Periode selektieren
		/// </summary>
		/// <param name="pContextMandantLohn">DB Context für Mandanten Lohn DB</param>
		/// <param name="pAbrechungsPeriode">Abrechnungsperiode Model</param>
		/// <returns>Abrechnungsperiode Model</returns>
		public static AMAMOLOAbrechnungsPeriode SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOAbrechnungsPeriode pAbrechungsPeriode, string pBenutzerSprache)
		{
			// Matches on the year and period number of the model passed in, so that model only has
			// to carry those two keys and none of its other fields are read.
			try
			{
				// With no context given, a temporary context is opened on the global tenant
				// connection string and disposed when the using block ends. The entity returned
				// from this branch is therefore detached from any live context. It also gets only
				// Bezeichnung and Displaytext, not Displaytext1 or JahrMonatID.
				if (pContextMandantLohn == null)
				{
					using (var context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
					{
						AOMandantLohnContextCore.CheckDbConnectionOpen(context);

						AOMandantRepositoryCore repo = new AOMandantRepositoryCore(context);
						var lst = repo.Select<AMAMOLOAbrechnungsPeriode>(one => one.AMAKJJahr == pAbrechungsPeriode.AMAKJJahr && one.AMAAPPeriodeID == pAbrechungsPeriode.AMAAPPeriodeID);
						foreach (AMAMOLOAbrechnungsPeriode perio in lst)
						{
							perio.Bezeichnung = GetAbrechnungsPeriodenBezeichnung(perio, pBenutzerSprache);
							perio.Displaytext = perio.AMAKJJahr.ToString() + " - " + perio.Bezeichnung;
							// Returning inside the loop hands back the first matching row only, so
							// duplicate rows for the same year and period are ignored.
							return perio;
						}
					}
				}
				else
				{
					AOMandantRepositoryCore repo = new AOMandantRepositoryCore(pContextMandantLohn);
					var lst = repo.Select<AMAMOLOAbrechnungsPeriode>(one => one.AMAKJJahr == pAbrechungsPeriode.AMAKJJahr && one.AMAAPPeriodeID == pAbrechungsPeriode.AMAAPPeriodeID);
					foreach (AMAMOLOAbrechnungsPeriode perio in lst)
					{
						perio.Bezeichnung = GetAbrechnungsPeriodenBezeichnung(perio, pBenutzerSprache);
						perio.Displaytext = perio.AMAKJJahr.ToString() + " - " + perio.Bezeichnung;
						// Displaytext1 is the display text followed by a parenthesised resource
						// note, e.g. "2024 - March (note)".
						perio.Displaytext1 = perio.AMAKJJahr.ToString() + " - " + perio.Bezeichnung + " (" + AOResource.TXT_Keine_Lohnabrechnung_vorhanden_Werte_manuell_erfassen + ")";
						// Builds JahrMonatID as a yyyyMM number by zero-padding one-digit periods.
						// For example, year 2024 with period 3 gives "2024" + "0" + "3" = 202403,
						// while period 11 gives "2024" + "11" = 202411.
						if (perio.AMAAPPeriodeID <= 9)
						{
							perio.JahrMonatID = Convert.ToInt32(perio.AMAKJJahr.ToString() + "0" + perio.AMAAPPeriodeID.ToString());
						}
						else
						{
							perio.JahrMonatID = Convert.ToInt32(perio.AMAKJJahr.ToString() + perio.AMAAPPeriodeID.ToString());
						}
						return perio;
					}
				}
				// Reached when neither branch finds a row, so callers must handle a null result.
				return null;
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
				throw ex;
			}
		}

		/// <summary>
		/// Abrechnungsperioden selektieren
		/// </summary>
		/// <param name="pContextMandantLohn">DB Context für Mandanten Lohn DB</param>
		/// <returns>Abrechnungsperiodenliste</returns>
		public static ObservableCollection<AMAMOLOAbrechnungsPeriode> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
		{
			// Always returns a collection and never null. It stays empty when the context is null
			// or the table does not exist.
			ObservableCollection<AMAMOLOAbrechnungsPeriode> rv = new ObservableCollection<AMAMOLOAbrechnungsPeriode>();
			try
			{
				if (pContextMandantLohn != null)
				{
					AOMandantRepositoryCore repo = new AOMandantRepositoryCore(pContextMandantLohn);

					// Prüfung ob Tabelle vorhanden
					if (repo.TableExist<AMAMOLOAbrechnungsPeriode>())
					{
						// Loads every period of every year. This overload returns the entities as
						// stored, without labels or display texts.
						List<AMAMOLOAbrechnungsPeriode> lst = repo.Select<AMAMOLOAbrechnungsPeriode>().ToList();

						rv.Clear();

						foreach (AMAMOLOAbrechnungsPeriode Periode in lst)
						{
							rv.Add(Periode);
						}
					}
				}
				return rv;
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
				throw ex;
			}
		}

		/// <summary>
		/// Same loading and table check as the overload above, but each entity also gets its label,
		/// display text and JahrMonatID in the given language.
		/// </summary>
		public static ObservableCollection<AMAMOLOAbrechnungsPeriode> SelectAll(AOMandantLohnContextCore pContextMandantLohn, string pBenutzerSprache)
		{
			ObservableCollection<AMAMOLOAbrechnungsPeriode> rv = new ObservableCollection<AMAMOLOAbrechnungsPeriode>();
			try
			{
				if (pContextMandantLohn != null)
				{
					AOMandantRepositoryCore repo = new AOMandantRepositoryCore(pContextMandantLohn);

					// Prüfung ob Tabelle vorhanden
					if (repo.TableExist<AMAMOLOAbrechnungsPeriode>())
					{
						List<AMAMOLOAbrechnungsPeriode> lst = repo.Select<AMAMOLOAbrechnungsPeriode>().ToList();

						rv.Clear();

						foreach (AMAMOLOAbrechnungsPeriode Periode in lst)
						{
							Periode.Bezeichnung = GetAbrechnungsPeriodenBezeichnung(Periode, pBenutzerSprache);
							Periode.Displaytext = Periode.AMAKJJahr.ToString() + " - " + Periode.Bezeichnung;
							if (Periode.AMAAPPeriodeID <= 9)
							{
								Periode.JahrMonatID = Convert.ToInt32(Periode.AMAKJJahr.ToString() + "0" + Periode.AMAAPPeriodeID.ToString());
							}
							else
							{
								Periode.JahrMonatID = Convert.ToInt32(Periode.AMAKJJahr.ToString() + Periode.AMAAPPeriodeID.ToString());
							}
							rv.Add(Periode);
						}
					}
				}
				return rv;
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
				throw ex;
			}
		}

		public static ObservableCollection<AMAMOLOAbrechnungsPeriode> SelectAllQSTKorrektur(AOMandantLohnContextCore pContextMandantLohn, int pJahrVon, int pJahrBis, string pBenutzerSprache)
		{
			ObservableCollection<AMAMOLOAbrechnungsPeriode> rv = new ObservableCollection<AMAMOLOAbrechnungsPeriode>();
			try
			{
				// Both year bounds must be positive, otherwise the result is empty. The range is
				// inclusive at both ends, so 2022 to 2023 returns the periods of both years. A
				// lower bound above the upper bound matches nothing.
				if (pContextMandantLohn != null && pJahrVon > 0 && pJahrBis > 0)
				{
					AOMandantRepositoryCore repo = new AOMandantRepositoryCore(pContextMandantLohn);

					// Prüfung ob Tabelle vorhanden
					if (repo.TableExist<AMAMOLOAbrechnungsPeriode>())
					{
						List<AMAMOLOAbrechnungsPeriode> lst = repo.Select<AMAMOLOAbrechnungsPeriode>().Where(w => w.AMAKJJahr >= pJahrVon && w.AMAKJJahr <= pJahrBis).ToList();

						rv.Clear();

						foreach (AMAMOLOAbrechnungsPeriode Periode in lst)
						{
							Periode.Bezeichnung = GetAbrechnungsPeriodenBezeichnung(Periode, pBenutzerSprache);
							Periode.Displaytext = Periode.AMAKJJahr.ToString() + " - " + Periode.Bezeichnung;
							// Every period in the range gets the Displaytext1 variant with the
							// resource note, in addition to the normal display text.
							Periode.Displaytext1 = Periode.AMAKJJahr.ToString() + " - " + Periode.Bezeichnung + " (" + AOResource.TXT_Keine_Lohnabrechnung_vorhanden_Werte_manuell_erfassen + ")";
							if (Periode.AMAAPPeriodeID <= 9)
							{
								Periode.JahrMonatID = Convert.ToInt32(Periode.AMAKJJahr.ToString() + "0" + Periode.AMAAPPeriodeID.ToString());
							}
							else
							{
								Periode.JahrMonatID = Convert.ToInt32(Periode.AMAKJJahr.ToString() + Periode.AMAAPPeriodeID.ToString());
							}
							rv.Add(Periode);
						}
					}
				}
				return rv;
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
				throw ex;
			}
		}

		/// <summary>
		/// Abrechnungsperioden nach Kalenderjahr selektieren
		/// </summary>
		/// <param name="pContextMandantLohn">DB Context für Mandanten Lohn DB</param>
		/// <param name="pKalenderjahr">Kalenderjahr</param>
		/// <param name="pBenutzerSprache">Aktuelle Sprache</param>
		/// <returns>Abrechnungsperiodenliste</returns>
		public static ObservableCollection<AMAMOLOAbrechnungsPeriode> SelectAll(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr, string pBenutzerSprache)
		{
			ObservableCollection<AMAMOLOAbrechnungsPeriode> rv = new ObservableCollection<AMAMOLOAbrechnungsPeriode>();
			try
			{
				if (pContextMandantLohn != null)
				{
					AOMandantRepositoryCore repo = new AOMandantRepositoryCore(pContextMandantLohn);

					// Unlike the other SelectAll overloads, this one does not check first that the
					// table exists.
					List<AMAMOLOAbrechnungsPeriode> lst = repo.Select<AMAMOLOAbrechnungsPeriode>(@where => @where.AMAKJJahr == pKalenderjahr).ToList();

					// Sorts by period number in descending order, so period 12 comes first and
					// period 1 last.
					var orderlist = lst.OrderByDescending(orderby => orderby.AMAAPPeriodeID);

					rv.Clear();
					foreach (AMAMOLOAbrechnungsPeriode Periode in orderlist)
					{
						// Only the label is set here. Displaytext and JahrMonatID stay unset for
						// callers of this overload.
						Periode.Bezeichnung = GetAbrechnungsPeriodenBezeichnung(Periode, pBenutzerSprache);
						rv.Add(Periode);
					}
				}
				return rv;
			}
			catch (Exception e)
			{
				AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true, "");
				throw e;
			}
		}

		public static ObservableCollection<AMAMOLOAbrechnungsPeriode> SelectAllIncludeNoTracking(AOMandantLohnContextCore pContextMandantLohn, int pKalenderjahr, string pBenutzerSprache)
		{
			ObservableCollection<AMAMOLOAbrechnungsPeriode> rv = new ObservableCollection<AMAMOLOAbrechnungsPeriode>();
			try
			{
				if (pContextMandantLohn != null)
				{

					// Include loads the related Kalenderjahr navigation for each period.
					// AsNoTracking leaves the entities untracked, so changes made to them are not
					// seen by this context unless they are attached again. The ascending sort runs
					// in memory after ToList.
					rv = new ObservableCollection<AMAMOLOAbrechnungsPeriode>(pContextMandantLohn.AMAMOLOAbrechnungsPeriode
							.Include(k => k.Kalenderjahr)
							.AsNoTracking()
							.Where(whereClause => whereClause.AMAKJJahr == pKalenderjahr)
							.ToList()
							.OrderBy(orderBy => orderBy.AMAAPPeriodeID));

					// The enrichment below only changes the in-memory objects; because they are
					// untracked, the context does not record these changes.
					foreach (AMAMOLOAbrechnungsPeriode Periode in rv)
					{
						Periode.Bezeichnung = GetAbrechnungsPeriodenBezeichnung(Periode, pBenutzerSprache);
						Periode.Displaytext = Periode.AMAKJJahr.ToString() + " - " + Periode.Bezeichnung;
						if (Periode.AMAAPPeriodeID <= 9)
						{
							Periode.JahrMonatID = Convert.ToInt32(Periode.AMAKJJahr.ToString() + "0" + Periode.AMAAPPeriodeID.ToString());
						}
						else
						{
							Periode.JahrMonatID = Convert.ToInt32(Periode.AMAKJJahr.ToString() + Periode.AMAAPPeriodeID.ToString());
						}
					}
				}
				return rv;
			}
			catch (Exception e)
			{
				AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true, "");
				throw e;
			}
		}

		/// <summary>
		/// Abrechnungsperiode update oder insert ausführen
		/// </summary>
		/// <param name="pContextMandantLohn">DB Context für Mandanten Lohn DB</param>
		/// <param name="pAbrechungsPeriode">Abrechnungsperioden Modelklasse</param>
		public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOAbrechnungsPeriode pAbrechungsPeriode, bool pNeuModus)
		{
			// Does nothing when the context is null. pNeuModus true inserts and false updates, and
			// the entity returned by Insert is discarded.
			if (pContextMandantLohn != null)
			{
				if (pNeuModus == true)
				{
					Insert(pContextMandantLohn, pAbrechungsPeriode);
				}
				else
				{
					Update(pContextMandantLohn, pAbrechungsPeriode);
				}
			}
		}

		/// <summary>
		/// Abrechnungsperiode aktualisieren
		/// </summary>
		/// <param name="pContextMandantLohn">DB Context für Mandanten Lohn DB</param>
		/// <param name="pAbrechungsPeriode">Abrechnungsperioden Modelklasse</param>
		public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOAbrechnungsPeriode pAbrechungsPeriode, bool pAufrufAusMigrationDB = false)
		{
			// A null context or a null model makes the call a no-op with no error raised.
			if (pContextMandantLohn != null && pAbrechungsPeriode != null)
			{
				try
				{
					AOMandantRepositoryCore repo = new AOMandantRepositoryCore(pContextMandantLohn);

					// A year of zero or less skips the write entirely, again without an error.
					if (pAbrechungsPeriode.AMAKJJahr > 0)
					{
						// Wenn der Ersteller nicht vorhanden ist, dann aus der DB holen, damit der Ersteller wieder zurück geschreiben wird.
						if (string.IsNullOrEmpty(pAbrechungsPeriode.AHIErsteller))
						{
							// Reads the stored row with the same year and period on the same
							// context, using the global user language, only to copy back its
							// creator and creation date. If no stored row exists, both fields stay
							// empty.
							AMAMOLOAbrechnungsPeriode lLohnbeleg = SelectOne(pContextMandantLohn, pAbrechungsPeriode, AALGlobal.GLBenutzerKonfigurationen.Sprache);
							if (lLohnbeleg != null)
							{
								pAbrechungsPeriode.AHIErsteller = lLohnbeleg.AHIErsteller;
								pAbrechungsPeriode.AHIErstellDatum = lLohnbeleg.AHIErstellDatum;

								lLohnbeleg = null;
							}
						}

						// Die Historie Felder nur setzen wenn der Aufruf NICHT aus der Migration verwendet wird
						if (pAufrufAusMigrationDB == false)
						{
							// If SetHistorieForUpdate returns null, the changer fields keep
							// whatever values the model already carries.
							ADBHistorie lHistorie = ADBHistorie.SetHistorieForUpdate();
							if (lHistorie != null)
							{
								pAbrechungsPeriode.AHIAenderer = lHistorie.AHIAenderer;
								pAbrechungsPeriode.AHIAenderungsDatum = lHistorie.AHIAenderungsDatum;

								lHistorie = null;
							}
						}
						repo.Update<AMAMOLOAbrechnungsPeriode>(pAbrechungsPeriode);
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
		/// Abrechnungsperiode hinzufügen
		/// </summary>
		/// <param name="pContextMandantLohn">DB Context für Mandanten Lohn DB</param>
		/// <param name="pAbrechungsPeriode">Abrechnungsperioden Modelklasse</param>
		/// <returns>Angelegte Abrechungsperiode</returns>
		public static AMAMOLOAbrechnungsPeriode Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOAbrechnungsPeriode pAbrechungsPeriode)
		{
			AMAMOLOAbrechnungsPeriode rv = null;
			if (pContextMandantLohn != null && pAbrechungsPeriode != null)
			{
				try
				{
					AOMandantRepositoryCore repo = new AOMandantRepositoryCore(pContextMandantLohn);

					// One history snapshot fills both the creator pair and the changer pair, so a
					// new row starts with identical creation and change entries.
					ADBHistorie lHistorie = ADBHistorie.SetHistorieForInsert();
					pAbrechungsPeriode.AHIErsteller = lHistorie.AHIErsteller;
					pAbrechungsPeriode.AHIErstellDatum = lHistorie.AHIErstellDatum;
					pAbrechungsPeriode.AHIAenderer = lHistorie.AHIAenderer;
					pAbrechungsPeriode.AHIAenderungsDatum = lHistorie.AHIAenderungsDatum;
					lHistorie = null;

					// rv holds whatever the repository returns from its insert. It stays null when
					// the context or the model was null.
					rv = repo.Insert<AMAMOLOAbrechnungsPeriode>(pAbrechungsPeriode);
				}
				catch (Exception ex)
				{
					AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
					throw ex;
				}
			}
			return rv;
		}

		/// <summary>
		/// An empty list does nothing, and a null list fails on Count inside the try block, so the
		/// error is logged and rethrown. With pSetHistorieFelder false, the audit values already
		/// set by the caller are kept.
		/// </summary>
		public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOAbrechnungsPeriode> pAbrechnungsPeriodeList, bool pSetHistorieFelder = true)
		{
			try
			{
				if (pContextMandantLohn != null)
				{
					if (pAbrechnungsPeriodeList.Count > 0)
					{
						if (pSetHistorieFelder)
						{
							// A single snapshot is shared by all items, so every period in the
							// batch gets the same creator, changer and timestamps.
							ADBHistorie Historie = ADBHistorie.SetHistorieForInsert();

							foreach (var AbrechnungsPeriode in pAbrechnungsPeriodeList)
							{
								AbrechnungsPeriode.AHIErsteller = Historie.AHIErsteller;
								AbrechnungsPeriode.AHIErstellDatum = Historie.AHIErstellDatum;
								AbrechnungsPeriode.AHIAenderer = Historie.AHIAenderer;
								AbrechnungsPeriode.AHIAenderungsDatum = Historie.AHIAenderungsDatum;
							}
							Historie = null;
						}

						AOMandantRepositoryCore repo = new AOMandantRepositoryCore(pContextMandantLohn);

						// Prüfung ob Tabelle vorhanden
						if (repo.TableExist<AMAMOLOAbrechnungsPeriode>())
						{
							repo.InsertList<AMAMOLOAbrechnungsPeriode>(pAbrechnungsPeriodeList);
						}
					}
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
				throw ex;
			}
		}

		/// <summary>
		/// Abrechnungsperiode löschen
		/// </summary>
		/// <param name="pContextMandantLohn">DB Context für Mandanten Lohn DB</param>
		public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, ObservableCollection<AMAMOLOAbrechnungsPeriode> pAbrechnungsPeriodeList)
		{
			try
			{
				if (pContextMandantLohn != null)
				{
					// Entries with a year of zero or less are skipped without notice. A new
					// repository is created for each entry, all of them on the same context.
					foreach (AMAMOLOAbrechnungsPeriode AbrechnungsPeriode in pAbrechnungsPeriodeList)
					{
						AOMandantRepositoryCore repo = new AOMandantRepositoryCore(pContextMandantLohn);
						if (AbrechnungsPeriode.AMAKJJahr > 0)
						{
							repo.Delete<AMAMOLOAbrechnungsPeriode>(AbrechnungsPeriode);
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
		/// Abrechnungsperiode löschen
		/// </summary>
		/// <param name="pContextMandantLohn">DB Context für Mandanten Lohn DB</param>
		/// <param name="pAbrechungsPeriode">Abrechnungsperioden Modelklasse</param>
		public static AALStrukTest Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOAbrechnungsPeriode pAbrechungsPeriode)
		{
			// The result always comes back with Flag false, Count null and an empty message; the
			// deletion does not change these values.
			AALStrukTest rvStruk = new AALStrukTest();
			rvStruk.Count = null;
			rvStruk.Flag = false;
			rvStruk.Message = string.Empty;

			try
			{
				if (pContextMandantLohn != null)
				{
					AOMandantRepositoryCore repo = new AOMandantRepositoryCore(pContextMandantLohn);
					// A null model throws here and is logged and rethrown. A year of zero or less
					// returns the default result and deletes nothing.
					if (pAbrechungsPeriode.AMAKJJahr > 0)
					{
						// Kalenderjahr vom Model auf null setzen
						pAbrechungsPeriode.Kalenderjahr = null;
						repo.Delete<AMAMOLOAbrechnungsPeriode>(pAbrechungsPeriode);
					}
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
				throw ex;
			}
			return rvStruk;
		}

		#endregion Funktionen Abrechnungsperioden
	}
}
