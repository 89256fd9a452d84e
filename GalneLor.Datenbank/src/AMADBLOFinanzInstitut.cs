/*
 * Reads, inserts and updates finance-institution rows in the client payroll context through static
 * helpers that share no state. The read methods load rows without change tracking. The list reads
 * and SelectOne also open a short-lived system context from the global connection string and pass
 * each row through ASYDBBCBankenstamm.SelectNachbearbeitung to add bank master data. The write
 * methods stamp the creator and change fields from ADBHistorie before handing the model to
 * AOMandantRepositoryCore. Every method with a try block logs the base exception and rethrows it,
 * so callers still see the failure.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.EntityFrameworkCore;
using GalneLor.Global;
using GalneLor.Model;


namespace GalneLor.Datenbank;

public class AMADBLOFinanzInstitut
{

  #region Public Methods und Properties

  /// <summary>
  /// Counts stored rows whose AMAFIBCNrHauptsitz equals the model's, so callers can treat a result
  /// above zero as "exists"; returns 0 when either argument is null.
  /// </summary>
  public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOFinanzInstitut pFinanzInstitut)
  {
    int result = 0;

    try
    {
      if (pContextMandantLohn != null && pFinanzInstitut != null)
      {
        // AsNoTracking keeps this read from attaching rows to the context's change tracker, so a
        // later Update of the same key does not clash with a tracked copy.
        result = pContextMandantLohn.AMAMOLOFinanzInstitut
                                .AsNoTracking()
                                .Where(_finazInstitut => _finazInstitut.AMAFIBCNrHauptsitz == pFinanzInstitut.AMAFIBCNrHauptsitz)
                                .Select(_finazInstitut => _finazInstitut.AMAFIBCNrHauptsitz)
                                .Count();
      }
      return result;
    }
    catch (Exception ex)
    {
      AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
      throw ex;
    }
  }

  /// <summary>
  /// Finds the row by AMAFIBCNrHauptsitz and returns it with bank data added, or null when the
  /// context is null or nothing matches; pFinanzInstitut must be non-null because its key is read
  /// without a check.
  /// </summary>
  public static AMAMOLOFinanzInstitut SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOFinanzInstitut pFinanzInstitut)
  {
    try
    {
      if (pContextMandantLohn != null)
      {
        AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

        IEnumerable<AMAMOLOFinanzInstitut> finanzInstitutListe = mandantRepository.Select<AMAMOLOFinanzInstitut>(one => one.AMAFIBCNrHauptsitz == pFinanzInstitut.AMAFIBCNrHauptsitz);
        // The system context lives only inside this using block, so the bank data has to be added
        // before it is disposed.
        using (AOSystemContextCore contextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
        {
          AOSystemContextCore.CheckDbConnectionOpen(contextSystem);

          // The loop returns on the first element, so any further rows with the same number are
          // ignored.
          foreach (AMAMOLOFinanzInstitut finanzInstitut in finanzInstitutListe)
          {
            //auch die Bankdaten ergänzen -> Schema Datev
            ASYDBBCBankenstamm.SelectNachbearbeitung(contextSystem, finanzInstitut);
            return finanzInstitut;
          }
        }
      }
      return null;
    }
    catch (Exception ex)
    {
      AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
      throw ex;
    }
  }

  /// <summary>
  /// Wird für den XML-Export verwendet
  /// </summary>
  /// <param name="pContextMandantLohn"></param>
  /// <returns></returns>
  public static ObservableCollection<AMAMOLOFinanzInstitut> SelectAllForXML(AOMandantLohnContextCore pContextMandantLohn)
  {
    // Starts as an empty collection, so a null context or a missing table yields an empty result
    // rather than null.
    ObservableCollection<AMAMOLOFinanzInstitut> finanzInstitutListe = new ObservableCollection<AMAMOLOFinanzInstitut>();

    try
    {
      if (pContextMandantLohn != null)
      {
        AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

        // When the table does not exist in this client database, no query is run and the empty
        // collection is returned.
        if (mandantRepository.TableExist<AMAMOLOFinanzInstitut>())
        {
          finanzInstitutListe = new ObservableCollection<AMAMOLOFinanzInstitut>((pContextMandantLohn.AMAMOLOFinanzInstitut.AsNoTracking()).ToList<AMAMOLOFinanzInstitut>());
        }
      }
      return finanzInstitutListe;
    }
    catch (Exception ex)
    {
      AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
      throw ex;
    }
  }

  /// <summary>
  /// Returns only active rows: FinanzInstitut-type entries sorted by clearing bank name, then at
  /// most one Bar entry at the end; other types are dropped. Example: active rows A
  /// (FinanzInstitut, bank "Zeta"), B (FinanzInstitut, "Alpha"), C (Bar), D (Bar) give B, A, C.
  /// </summary>
  public static ObservableCollection<AMAMOLOFinanzInstitut> SelectAllNurAktive(AOMandantLohnContextCore pContextMandantLohn)
  {
    try
    {
      ObservableCollection<AMAMOLOFinanzInstitut> resultList = new ObservableCollection<AMAMOLOFinanzInstitut>();
      if (pContextMandantLohn != null)
      {
        // ToList loads the rows first, so the ordering by number runs in memory on the fetched
        // list.
        IOrderedEnumerable<AMAMOLOFinanzInstitut> orderFinanzInstitutListe = (pContextMandantLohn.AMAMOLOFinanzInstitut.AsNoTracking().Where(one => one.AMAFIAktiv == true).ToList<AMAMOLOFinanzInstitut>()).OrderBy(o => o.AMAFIBCNrHauptsitz);
        using (AOSystemContextCore contextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
        {
          //auch die Bankdaten ergänzen
          AOSystemContextCore.CheckDbConnectionOpen(contextSystem);

          // The later sort reads ClearingBankenstamm.ASYBCBName, so it runs only after every entry
          // has passed through SelectNachbearbeitung here.
          foreach (AMAMOLOFinanzInstitut finanzInstitut in orderFinanzInstitutListe)
          {
            //auch die Bankdaten ergänzen -> Schema Datev
            ASYDBBCBankenstamm.SelectNachbearbeitung(contextSystem, finanzInstitut);
            resultList.Add(finanzInstitut);
          }
        }
        var finanzInstitute = (resultList.Where(w => w.AMAFIArtFinanzInstitut == (int)AMAMOLOFinanzInstitut.AMAMOEnumArtFinanzInstitut.FinanzInstitut).ToList());
        var barInstitute = (resultList.Where(w => w.AMAFIArtFinanzInstitut == (int)AMAMOLOFinanzInstitut.AMAMOEnumArtFinanzInstitut.Bar && w.AMAFIAktiv));
        ObservableCollection<AMAMOLOFinanzInstitut> sortierteListe = new ObservableCollection<AMAMOLOFinanzInstitut>(finanzInstitute.OrderBy(o => o.ClearingBankenstamm.ASYBCBName));

        // barInstitute keeps the number order from the earlier sort, so the Bar entry kept is the
        // one with the lowest AMAFIBCNrHauptsitz.
        AMAMOLOFinanzInstitut erstesBarInstitut = barInstitute.FirstOrDefault();
        if (erstesBarInstitut != null)
        {
          sortierteListe.Add(erstesBarInstitut);
        }

        return sortierteListe;
      }
      // Reached only when the context is null, giving an empty collection.
      return resultList;
    }
    catch (Exception ex)
    {
      AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
      throw ex;
    }
  }

  /// <summary>
  /// Returns every row, active or not, ordered by AMAFIBCNrHauptsitz and with bank data added;
  /// unlike the other list reads it returns null when the context is null.
  /// </summary>
  public static List<AMAMOLOFinanzInstitut> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
  {
    List<AMAMOLOFinanzInstitut> listMitarbeiter = null;
    try
    {
      List<AMAMOLOFinanzInstitut> _listFinanzInstitut = new List<AMAMOLOFinanzInstitut>();
      if (pContextMandantLohn != null)
      {
        IOrderedEnumerable<AMAMOLOFinanzInstitut> _finanzInstitutListe = (pContextMandantLohn.AMAMOLOFinanzInstitut.AsNoTracking().ToList<AMAMOLOFinanzInstitut>()).OrderBy(o => o.AMAFIBCNrHauptsitz);
        using (AOSystemContextCore contextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
        {
          //auch die Bankdaten ergänzen
          AOSystemContextCore.CheckDbConnectionOpen(contextSystem);

          foreach (AMAMOLOFinanzInstitut finanzInstitut in _finanzInstitutListe)
          {
            //auch die Bankdaten ergänzen -> Schema Datev
            ASYDBBCBankenstamm.SelectNachbearbeitung(contextSystem, finanzInstitut);
            _listFinanzInstitut.Add(finanzInstitut);
          }
          // The result is a fresh list holding the same enriched objects.
          listMitarbeiter = new List<AMAMOLOFinanzInstitut>(_listFinanzInstitut);
        }
      }
    }
    catch (Exception ex)
    {
      AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
      throw ex;
    }
    return listMitarbeiter;
  }

  /// <summary>
  /// Eine neu hinzugefügtes Finanzinstitut einvügen oder ein bestehedes Finanzinstitut ändern 
  /// </summary>
  /// <param name="pContextMandantLohn">Aktueller EF - aOMandantLohnContext</param>
  /// <param name="pFinanzInstitut">Das Finanzinstitut-Model, dass erstellt oder geändert werden muss</param>
  /// <param name="pNeuModus">Flag, ob erstellt werden muss</param>
  public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOFinanzInstitut pFinanzInstitut, bool pNeuModus)
  {
    // A null context does nothing; a null model reaches Insert or Update, which also do nothing in
    // that case.
    if (pContextMandantLohn != null)
    {
      if (pNeuModus)
      {
        //bei einem neuen Finanzinstitut, den Eintrag hinzufügen
        Insert(pContextMandantLohn, pFinanzInstitut);
      }
      else
      {
        //bei einem update, muss der Finanzinstitut zuerst gelesen werden
        Update(pContextMandantLohn, pFinanzInstitut);
      }
    }
  }

  /// <summary>
  /// Update bestehendes Finanzinstitut
  /// </summary>
  /// <param name="pContextMandantLohn">Aktueller EF - aOMandantLohnContext</param>
  /// <param name="pFinanzInstitut">Das Finanzinstitut-Model, dass up-to-date gemacht werden muss</param>
  public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOFinanzInstitut pFinanzInstitut, bool pAufrufAusMigrationDB = false)
  {
    if (pContextMandantLohn != null && pFinanzInstitut != null)
    {
      try
      {
        AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

        if (pFinanzInstitut.AMAFIBCNrHauptsitz > 0)
        {
          // An incoming model without a creator gets the creator name and date from the stored
          // row, so the update does not blank them out. This extra read also opens the system
          // context through SelectOne.
          if (string.IsNullOrEmpty(pFinanzInstitut.AHIErsteller))
          {
            AMAMOLOFinanzInstitut finanzInstitut = SelectOne(pContextMandantLohn, pFinanzInstitut);
            if (finanzInstitut != null)
            {
              pFinanzInstitut.AHIErsteller = finanzInstitut.AHIErsteller;
              pFinanzInstitut.AHIErstellDatum = finanzInstitut.AHIErstellDatum;
              finanzInstitut = null;
            }
          }
          if (pAufrufAusMigrationDB == false)
          {
            // History nur, wenn der Import nicht vom der Migration-DB aufgerufen wurde
            ADBHistorie historieFinanzInstitut = ADBHistorie.SetHistorieForUpdate();
            // The change fields are copied only when SetHistorieForUpdate returns an object;
            // otherwise the model keeps its current values.
            if (historieFinanzInstitut != null)
            {
              pFinanzInstitut.AHIAenderer = historieFinanzInstitut.AHIAenderer;
              pFinanzInstitut.AHIAenderungsDatum = historieFinanzInstitut.AHIAenderungsDatum;
              historieFinanzInstitut = null;
            }
          }

          // Bestehendes Finanzinstitut updaten
          mandantRepository.Update<AMAMOLOFinanzInstitut>(pFinanzInstitut);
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
  /// Overwrites all four history fields from one SetHistorieForInsert call, so creator and last
  /// changer start out equal. Returns what the repository returns, or null when either argument is
  /// null.
  /// </summary>
  public static AMAMOLOFinanzInstitut Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOFinanzInstitut pFinanzInstitut)
  {
    AMAMOLOFinanzInstitut mitarbeiterInserted = null;
    if (pContextMandantLohn != null && pFinanzInstitut != null)
    {
      try
      {
        AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

        #region Model für Insert vorbereiten
        ADBHistorie historieTemp = ADBHistorie.SetHistorieForInsert();
        pFinanzInstitut.AHIErsteller = historieTemp.AHIErsteller;
        pFinanzInstitut.AHIErstellDatum = historieTemp.AHIErstellDatum;
        pFinanzInstitut.AHIAenderer = historieTemp.AHIAenderer;
        pFinanzInstitut.AHIAenderungsDatum = historieTemp.AHIAenderungsDatum;
        historieTemp = null;
        #endregion

        mitarbeiterInserted = mandantRepository.Insert<AMAMOLOFinanzInstitut>(pFinanzInstitut);
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        throw ex;
      }
    }
    return mitarbeiterInserted;
  }

  /// <summary>
  /// Inserts many rows in one repository call. A null or empty list does nothing.
  /// </summary>
  public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOFinanzInstitut> pListFinanzInstitut, bool pSetHistorieFelder = true)
  {
    try
    {
      if (pContextMandantLohn != null && pListFinanzInstitut != null)
      {
        if (pListFinanzInstitut.Count > 0)
        {
          ADBHistorie historieTemp = ADBHistorie.SetHistorieForInsert();
          // Die Historie froe jeden Satz setzen, den die INSERT-Methode verwendet, ist unperformant -> daher müssen die Eintrage der Historie hier schon gesetzt werden
          if (pSetHistorieFelder)
          {
            // All rows get their values from the one history object created above, so every row in
            // the batch carries the same creator, changer and timestamps. When pSetHistorieFelder
            // is false, the caller's values are kept.
            foreach (AMAMOLOFinanzInstitut finanzInstitut in pListFinanzInstitut)
            {
              finanzInstitut.AHIErsteller = historieTemp.AHIErsteller;
              finanzInstitut.AHIErstellDatum = historieTemp.AHIErstellDatum;
              finanzInstitut.AHIAenderer = historieTemp.AHIAenderer;
              finanzInstitut.AHIAenderungsDatum = historieTemp.AHIAenderungsDatum;
            }
            historieTemp = null;
          }

          AOMandantRepositoryCore mandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

          // If the table is missing, nothing is inserted and no error is raised, yet the history
          // fields have already been written onto the caller's objects.
          if (mandantRepository.TableExist<AMAMOLOFinanzInstitut>())
          {
            mandantRepository.InsertList<AMAMOLOFinanzInstitut>(pListFinanzInstitut);
          }
        }
      }
    }
    catch (Exception ex)
    {
      AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
      throw ex;
    }
  }

  #endregion
}
