/*
 * Reads and writes FAK rate rows, each identified by year, insurance ID and canton code, through
 * an AOMandantRepositoryCore built over the caller's payroll context. The read methods can attach
 * a deep copy of the matching canton, looked up by code in the user's configured language. The
 * write methods first stamp the history fields from ADBHistorie and then hand the row to the
 * repository. Update first restores the creator fields from the stored row when the caller left
 * them empty. Most methods log the base exception and rethrow. A null context makes them return
 * null or an empty collection, or do nothing.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;

#endregion

namespace GalneLor.Datenbank;

#region Classes

/// <summary>
/// Holds no state, and each method creates its own repository, so calls can run in any order
/// against the same context.
/// </summary>
public class AMADBLOVersicherungFAKAnsatz
{
	#region SelectOne

	/// <summary>
	/// Returns the row matching the key triple of the given object, with its canton attached, or
	/// null when inputs are null or nothing matches.
	/// </summary>
	public static AMAMOLOVersicherungFAKAnsatz? SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherungFAKAnsatz pVersicherungFAKAnsatz)
	{
		ASYMOKantone? tKantone = null;
		try
		{
			if (pContextMandantLohn != null && pVersicherungFAKAnsatz != null)
			{
				var tGenericRepositorieLohnKonstanten = new AOMandantRepositoryCore(pContextMandantLohn);
				// The loop returns on its first element, so it acts like FirstOrDefault: if two
				// rows matched, only the first in enumeration order is returned.
				foreach (var tVersicherungFAKAnsatz in tGenericRepositorieLohnKonstanten.Select<AMAMOLOVersicherungFAKAnsatz>(one =>
					         one.AMAKJJahr == pVersicherungFAKAnsatz.AMAKJJahr &&
					         one.AMAVEVersicherungID == pVersicherungFAKAnsatz.AMAVEVersicherungID &&
					         one.AMAFAKantonCD == pVersicherungFAKAnsatz.AMAFAKantonCD))
				{
					if (tVersicherungFAKAnsatz.AMAFAKantonCD != null)
					{
						// Passes no system context, so the lookup has to manage its own
						// connection; the result is deep-cloned so later edits to the row's canton
						// do not reach the object the lookup returned.
						tKantone = ASYDBKantone.SelectOneFromListOrDB(null, new ASYMOKantone {ASYKAKantonCode = tVersicherungFAKAnsatz.AMAFAKantonCD}, AALGlobal.GLBenutzerKonfigurationen.Sprache);
						if (tKantone != null)
						   tVersicherungFAKAnsatz.ASYMOKanton = tKantone.DeepClone<ASYMOKantone>();
					}
					return tVersicherungFAKAnsatz;
				}
			}
			return null;
		} catch (Exception ex) {
			AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
			throw ex;
		}
	}
	/// <summary>
	/// Same key query as SelectOne but without the canton lookup; Update uses it to read the stored
	/// creator fields.
	/// </summary>
	public static AMAMOLOVersicherungFAKAnsatz? SelectOneEinfach(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherungFAKAnsatz pVersicherungFAKAnsatz)
	{
		try
		{
			if (pContextMandantLohn != null && pVersicherungFAKAnsatz != null)
			{
				var tGenericRepositorieLohnKonstanten = new AOMandantRepositoryCore(pContextMandantLohn);
				foreach (var tVersicherungFAKAnsatz in tGenericRepositorieLohnKonstanten.Select<AMAMOLOVersicherungFAKAnsatz>(one =>
					         one.AMAKJJahr == pVersicherungFAKAnsatz.AMAKJJahr &&
					         one.AMAVEVersicherungID == pVersicherungFAKAnsatz.AMAVEVersicherungID &&
					         one.AMAFAKantonCD == pVersicherungFAKAnsatz.AMAFAKantonCD))
					return tVersicherungFAKAnsatz;
			}
			return null;
		} catch (Exception ex) {
			AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
			throw ex;
		}
	}
	#endregion

	#region Select

	/// <summary>
	/// Returns all rows; gives an empty collection when the context is null or the table does not
	/// exist.
	/// </summary>
	public static ObservableCollection<AMAMOLOVersicherungFAKAnsatz> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
	{
		var tListVersicherungFAKAnsaetze = new ObservableCollection<AMAMOLOVersicherungFAKAnsatz>();

		try
		{
			if (pContextMandantLohn != null)
			{
				var tGenericRepositorieLohnKonstanten = new AOMandantRepositoryCore(pContextMandantLohn);
				//test table exist, weil Fxporter sonst foisig ist
				if (tGenericRepositorieLohnKonstanten.TableExist<AMAMOLOVersicherungFAKAnsatz>())
				{
					var tListErgebnis = tGenericRepositorieLohnKonstanten.Select<AMAMOLOVersicherungFAKAnsatz>().ToList();
					tListVersicherungFAKAnsaetze.Clear();

					foreach (var tVersicherungFAKAnsatz in tListErgebnis) tListVersicherungFAKAnsaetze.Add(tVersicherungFAKAnsatz);
				}
			}
			return tListVersicherungFAKAnsaetze;
		} catch (Exception ex) {
			AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
			throw ex;
		}
	}
	/// <summary>
	/// Returns every canton's row for the year and insurance ID of pVersicherung, each with its
	/// canton attached when it has a canton code.
	/// </summary>
	public static ObservableCollection<AMAMOLOVersicherungFAKAnsatz> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherung pVersicherung)
	{
		var tListVersichersicherungFAKAnsaetze = new ObservableCollection<AMAMOLOVersicherungFAKAnsatz>();
		try
		{
			if (pContextMandantLohn != null && pVersicherung != null)
			{
				var tGenericRepositorie = new AOMandantRepositoryCore(pContextMandantLohn);
				var tResultList = tGenericRepositorie.Select<AMAMOLOVersicherungFAKAnsatz>(whereClause => whereClause.AMAKJJahr == pVersicherung.AMAKJJahr && whereClause.AMAVEVersicherungID == pVersicherung.AMAVEVersicherungID);
				tListVersichersicherungFAKAnsaetze.Clear();

				using AOSystemContextCore tContextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString);
				AOSystemContextCore.CheckDbConnectionOpen(tContextSystem);

				foreach (var one in tResultList)
				{
					if (one.AMAFAKantonCD != null)
					{
						var tKantone = ASYDBKantone.SelectOneFromListOrDB(tContextSystem, new ASYMOKantone {ASYKAKantonCode = one.AMAFAKantonCD}, AALGlobal.GLBenutzerKonfigurationen.Sprache);
						if (tKantone != null)
						   one.ASYMOKanton = tKantone.DeepClone<ASYMOKantone>();
					}
					tListVersichersicherungFAKAnsaetze.Add(one);
				}
			}
			return tListVersichersicherungFAKAnsaetze;
		} catch (Exception ex) {
			AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
			throw ex;
		}
	}
	#endregion

	#region InsertOderUpdate

	/// <summary>
	/// pNeuModus true inserts and false updates; the row returned by Insert is discarded, and a
	/// null context does nothing.
	/// </summary>
	public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherungFAKAnsatz pVersicherungFAKAnsatz, bool pNeuModus)
	{
		if (pContextMandantLohn != null)
		{
			if (pNeuModus) Insert(pContextMandantLohn, pVersicherungFAKAnsatz);
			else Update(pContextMandantLohn, pVersicherungFAKAnsatz);
		}
	}
	/// <summary>
	/// Writes nothing when the key is incomplete: year or insurance ID of zero or less, or an empty
	/// canton code. With pAufrufAusMigrationDB true, the changer fields from the caller are kept
	/// unchanged.
	/// </summary>
	public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherungFAKAnsatz pVersicherungFAKAnsatz, bool pAufrufAusMigrationDB = false)
	{
		if (pContextMandantLohn != null && pVersicherungFAKAnsatz != null)
		{
			try
			{
				var tGenericRepositorie = new AOMandantRepositoryCore(pContextMandantLohn);
				//Key muss gefüllt sein, ansonst Exception
				if (pVersicherungFAKAnsatz.AMAKJJahr > 0 && pVersicherungFAKAnsatz.AMAVEVersicherungID > 0 && !string.IsNullOrEmpty(pVersicherungFAKAnsatz.AMAFAKantonCD))
				{
					//Historie
					if (string.IsNullOrEmpty(pVersicherungFAKAnsatz.AHIErsteller))
					{
						// A row built without creator data would otherwise overwrite the stored
						// creator with empty values, so they are copied from the existing row. If
						// no row exists yet they stay empty.
						var tBestand = SelectOneEinfach(pContextMandantLohn, pVersicherungFAKAnsatz);
						if (tBestand != null)
						{
							pVersicherungFAKAnsatz.AHIErsteller = tBestand.AHIErsteller;
							pVersicherungFAKAnsatz.AHIErstellDatum = tBestand.AHIErstellDatum;
							tBestand = null;
						}
					}

					if (!pAufrufAusMigrationDB)
					{
						// When SetHistorieForUpdate returns null, the changer fields keep whatever
						// the caller set.
						var tHistorie = ADBHistorie.SetHistorieForUpdate();
						if (tHistorie != null)
						{
							pVersicherungFAKAnsatz.AHIAenderer = tHistorie.AHIAenderer;
							pVersicherungFAKAnsatz.AHIAenderungsDatum = tHistorie.AHIAenderungsDatum;
							tHistorie = null;
						}
					}
					tGenericRepositorie.Update(pVersicherungFAKAnsatz);
				}
			} catch (Exception ex) {
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
				throw ex;
			}
		}
	}
	/// <summary>
	/// Requires year and insurance ID above zero but does not check the canton code; returns null
	/// when the checks fail, otherwise whatever the repository Insert returns.
	/// </summary>
	public static AMAMOLOVersicherungFAKAnsatz Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherungFAKAnsatz pVersicherungFAKAnsatz)
	{
		AMAMOLOVersicherungFAKAnsatz? tVersicherungFAKAnsatzIns = null;

		if (pContextMandantLohn != null && pVersicherungFAKAnsatz != null && pVersicherungFAKAnsatz.AMAKJJahr > 0 && pVersicherungFAKAnsatz.AMAVEVersicherungID > 0)
		{
			try
			{
				var tGenericRepositorie = new AOMandantRepositoryCore(pContextMandantLohn);

				//Historie
				var tHistorie = ADBHistorie.SetHistorieForInsert();
				pVersicherungFAKAnsatz.AHIErsteller = tHistorie.AHIErsteller;
				pVersicherungFAKAnsatz.AHIErstellDatum = tHistorie.AHIErstellDatum;
				pVersicherungFAKAnsatz.AHIAenderer = tHistorie.AHIAenderer;
				pVersicherungFAKAnsatz.AHIAenderungsDatum = tHistorie.AHIAenderungsDatum;
				tHistorie = null;

				tVersicherungFAKAnsatzIns = tGenericRepositorie.Insert(pVersicherungFAKAnsatz);
			} catch (Exception ex) {
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
				throw ex;
			}
		}
		return tVersicherungFAKAnsatzIns;
	}
	/// <summary>
	/// An empty list does nothing. With pSetHistorieFelder false the caller's history values are
	/// written as they are.
	/// </summary>
	public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOVersicherungFAKAnsatz> pListVersicherungFAKAnsatz, bool pSetHistorieFelder = true)
	{
		try
		{
			if (pListVersicherungFAKAnsatz.Count > 0)
			{
				if (pSetHistorieFelder)
				{
					//Historie
					var tHistorie = ADBHistorie.SetHistorieForInsert();
					foreach (var one in pListVersicherungFAKAnsatz)
					{
						one.AHIErsteller = tHistorie.AHIErsteller;
						one.AHIErstellDatum = tHistorie.AHIErstellDatum;
						one.AHIAenderer = tHistorie.AHIAenderer;
						one.AHIAenderungsDatum = tHistorie.AHIAenderungsDatum;
					}
					tHistorie = null;
				}

				var tGenericRepositorioLO = new AOMandantRepositoryCore(pContextMandantLohn);
				// If the table does not exist, nothing is inserted and no exception is raised.
				if (tGenericRepositorioLO.TableExist<AMAMOLOVersicherungFAKAnsatz>())
					tGenericRepositorioLO.InsertList(pListVersicherungFAKAnsatz);
			}
		} catch (Exception ex) {
			AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
			throw ex;
		}
	}
	#endregion

	#region Loeschen

	/// <summary>
	/// Deletes only when the full key is present. A null row causes a NullReferenceException, which
	/// is logged and rethrown like any other error.
	/// </summary>
	public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherungFAKAnsatz pVersicherungFAKAnsatz)
	{
		try
		{
			if (pContextMandantLohn != null)
			{
				var tGenericRepositorie = new AOMandantRepositoryCore(pContextMandantLohn);

				if (pVersicherungFAKAnsatz.AMAKJJahr > 0 && pVersicherungFAKAnsatz.AMAVEVersicherungID > 0 && !string.IsNullOrEmpty(pVersicherungFAKAnsatz.AMAFAKantonCD))
				{
					// Clears the insurance reference on the caller's object before Delete, so the
					// repository receives the row without its related insurance object.
					pVersicherungFAKAnsatz.Versicherung = null;
					tGenericRepositorie.Delete(pVersicherungFAKAnsatz);
				}
			}
		} catch (Exception ex) {
			AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
			throw ex;
		}
	}
	#endregion
}
#endregion
