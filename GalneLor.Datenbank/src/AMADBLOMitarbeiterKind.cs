/*
 * Reads, writes and deletes an employee's child records in the client payroll database, each keyed
 * by employee ID plus a per-employee child ID. The read methods open a separate system-database
 * context to attach the nationality and canton lookups. When a withholding-tax record is passed,
 * they also attach the matching withholding-tax child row, and the per-employee list read also
 * fills two display strings for the allowance modes. Insert derives the next child ID from the
 * current maximum and stamps history fields, while Update first recovers the creator data from the
 * stored row. Except for InsertOderUpdate, every method logs the base exception through the global
 * log and rethrows it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalneLor.Model;
using GalneLor.Global;
using System.Collections.ObjectModel;
using System.Diagnostics;
using GalneLor.Resources.Resources;

namespace GalneLor.Datenbank
{
  /// <summary>
  /// All members are static and keep no state between calls; each method that touches the tables
  /// builds its own repository over the context it is given.
  /// </summary>
  public class AMADBLOMitarbeiterKind
  {
    /// <summary>
    /// SelectOne - Anhand der ID einen Satz aus der Datenbank lesen
    /// </summary>
    /// <param name="pContextMandantLohn"></param>
    /// <param name="pMitarbeiterKind"></param>
    /// <returns>Mitarbeiter</returns>
    public static AMAMOLOMitarbeiterKind SelectOne(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterKind pMitarbeiterKind, AMAMOLOMitarbeiterQST pMitarbeiterQST = null)
    {
      // Stays null when the context is null or no row matches the key, so callers must handle a
      // null result.
      AMAMOLOMitarbeiterKind mitarbeiterKind = null;
      try
      {
        if (pContextMandantLohn != null)
        {
          AOMandantRepositoryCore tableRepository = new AOMandantRepositoryCore(pContextMandantLohn);
          // Filters on the full composite key (employee ID and child ID) and materialises the rows
          // with ToList before the system context is opened.
          var workMitarbeiterKind = tableRepository.Select<AMAMOLOMitarbeiterKind>(one => one.AMAMIMitarbeiterID == pMitarbeiterKind.AMAMIMitarbeiterID
                                                                                       && one.AMAMKKindID == pMitarbeiterKind.AMAMKKindID).ToList();
          // Country and canton lookups come from the system database, not the payroll database, so
          // a second context is opened here and disposed at the end of the using block.
          using (AOSystemContextCore contextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
          {
            // The connection is opened once before the loop so that every lookup inside it can
            // reuse it.
            AOSystemContextCore.CheckDbConnectionOpen(contextSystem);
            foreach (AMAMOLOMitarbeiterKind one in workMitarbeiterKind)
            {
              //Staatsangehörigkeit
              if (one.AMAMKStaatsangehoerigkeitCD != null)
              {
                // The lookup is made by the stored nationality code, in the language from the user
                // configuration; if nothing is found, the child keeps no nationality object.
                ASYMOStaaten staat = ASYDBStaaten.SelectOneFromListOrDB(contextSystem, new ASYMOStaaten() { ASYSTStaatCode = one.AMAMKStaatsangehoerigkeitCD }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                if (staat != null)
                {
                  one.ASYMOStaat = staat.DeepClone<ASYMOStaaten>();
                }
              }

              //Wohnsitzkanton
              if (one.AMAMKWohnkantonCD != null)
              {
                // Same pattern as the nationality lookup, keyed by the stored residence canton
                // code.
                ASYMOKantone kanton = ASYDBKantone.SelectOneFromListOrDB(contextSystem, new ASYMOKantone() { ASYKAKantonCode = one.AMAMKWohnkantonCD }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                if (kanton != null)
                {
                  one.ASYMOWohnkanton = kanton.DeepClone<ASYMOKantone>();
                }
              }

              //QST
              if (pMitarbeiterQST != null)
              {
                // The withholding-tax child row is only looked up when the caller passes a
                // withholding-tax record; it is matched by that record and this child's ID.
                AMAMOLOMitarbeiterQSTKind mitarbeiterQSTKind = AMADBLOMitarbeiterQSTKind.SelectOne(pContextMandantLohn, pMitarbeiterQST, one.AMAMKKindID);
                if (mitarbeiterQSTKind != null)
                {
                  one.MitarbeiterQSTKind = mitarbeiterQSTKind.DeepClone<AMAMOLOMitarbeiterQSTKind>();
                }
              }

              // Only the first matching row is enriched and returned, and break ends the loop, so
              // any further rows with the same key are ignored. Unlike the per-employee SelectAll,
              // this method does not fill the two allowance-mode display strings.
              mitarbeiterKind = one;
              break;
            }
          }
        }
        return mitarbeiterKind;
      }
      catch (Exception baseException)
      {
        // The trailing true argument is passed by most methods here, but the parameterless
        // SelectAll and InsertList call Write without it.
        AALGlobalLog.Write(TraceLevel.Error, baseException.GetBaseException().ToString(), true);
        throw baseException;
      }
    }

    /// <summary>
    /// SelectAll - Alle Sätze aus der Datenbank lesen
    /// </summary>
    /// <param name="pContextMandantLohn"></param>
    /// <returns>Liste Mitarbeiter</returns>
    public static ObservableCollection<AMAMOLOMitarbeiterKind> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
    {
      // An empty collection is returned when the context is null or the table does not exist yet.
      ObservableCollection<AMAMOLOMitarbeiterKind> listMitarbeiterKind = new ObservableCollection<AMAMOLOMitarbeiterKind>();
      try
      {
        if (pContextMandantLohn != null)
        {
          AOMandantRepositoryCore tableRepository = new AOMandantRepositoryCore(pContextMandantLohn);
          //Datenbanktabelle bereits vorhanden?
          if (tableRepository.TableExist<AMAMOLOMitarbeiterKind>() == true)
          {
            //Einlesen der Sätze
            var workMitarbeiterKind = tableRepository.Select<AMAMOLOMitarbeiterKind>().ToList();
            listMitarbeiterKind.Clear();
            foreach (AMAMOLOMitarbeiterKind one in workMitarbeiterKind)
            {
              // Rows are added exactly as read, with no nationality, canton or withholding-tax
              // lookups and no mode strings.
              listMitarbeiterKind.Add(one);
            }
          }
        }
        return listMitarbeiterKind;
      }
      catch (Exception baseException)
      {
        AALGlobalLog.Write(TraceLevel.Error, baseException.GetBaseException().ToString());
        throw baseException;
      }
    }

    /// <summary>
    /// SelectAll - Alle Kinder des Mitarbeiters einlesen
    /// </summary>
    /// <param name="pContextMandantLohn"></param>
    /// <param name="pMitarbeiter"></param>
    /// <returns>Liste MitarbeiterKind</returns>
    public static ObservableCollection<AMAMOLOMitarbeiterKind> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter, AMAMOLOMitarbeiterQST pMitarbeiterQST = null)
    {
      // Both the context and the employee are required; if either is null, the caller gets an
      // empty collection rather than null.
      ObservableCollection<AMAMOLOMitarbeiterKind> listMitarbeiterKind = new ObservableCollection<AMAMOLOMitarbeiterKind>();
      try
      {
        if (pContextMandantLohn != null && pMitarbeiter != null)
        {
          //Einlesen der Mitarbeiter-Kinder
          AOMandantRepositoryCore tableRepository = new AOMandantRepositoryCore(pContextMandantLohn);
          // Selects every child of the employee regardless of child ID.
          var workMitarbeiterKind = tableRepository.Select<AMAMOLOMitarbeiterKind>(whereClause => whereClause.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID).ToList();
          listMitarbeiterKind.Clear();
          using (AOSystemContextCore contextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
          {
            // Opened once, so all lookups for all children share this one connection.
            AOSystemContextCore.CheckDbConnectionOpen(contextSystem);
            foreach (AMAMOLOMitarbeiterKind one in workMitarbeiterKind)
            {
              //Staatsangehörigkeit
              if (one.AMAMKStaatsangehoerigkeitCD != null)
              {
                ASYMOStaaten staat = ASYDBStaaten.SelectOneFromListOrDB(contextSystem, new ASYMOStaaten() { ASYSTStaatCode = one.AMAMKStaatsangehoerigkeitCD }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                if (staat != null)
                {
                  one.ASYMOStaat = staat.DeepClone<ASYMOStaaten>();
                }
              }

              //Wohnsitzkanton
              if (one.AMAMKWohnkantonCD != null)
              {
                ASYMOKantone kanton = ASYDBKantone.SelectOneFromListOrDB(contextSystem, new ASYMOKantone() { ASYKAKantonCode = one.AMAMKWohnkantonCD }, AALGlobal.GLBenutzerKonfigurationen.Sprache); 
                if (kanton != null)
                {
                  one.ASYMOWohnkanton = kanton.DeepClone<ASYMOKantone>();
                }
              }

              //QST
              if (pMitarbeiterQST != null)
              {
                // This runs one extra query per child, and only when a withholding-tax record is
                // passed.
                AMAMOLOMitarbeiterQSTKind mitarbeiterQSTKind = AMADBLOMitarbeiterQSTKind.SelectOne(pContextMandantLohn, pMitarbeiterQST, one.AMAMKKindID);
                if (mitarbeiterQSTKind != null)
                {
                  one.MitarbeiterQSTKind = mitarbeiterQSTKind.DeepClone<AMAMOLOMitarbeiterQSTKind>();
                }
              }

              //Nachbearbeiten der Datenbankfelder
              one.MitarbeiterKindModusKinderZulage = NachbearbeitenMitarbeiterKindModusKinderZulage(one);
              // Both display strings are recomputed from the stored mode fields on every read, so
              // they need not be persisted and always match the current mode values.
              one.MitarbeiterKindModusAusbildungsZulage = NachbearbeitenMitarbeiterKindModusAusbildungsZulage(one);

              // Each child is added only after all its lookups and derived strings are set, so
              // observers of the collection see complete objects.
              listMitarbeiterKind.Add(one);
            }
          }
        }
        return listMitarbeiterKind;
      }
      catch (Exception baseException)
      {
        AALGlobalLog.Write(TraceLevel.Error, baseException.GetBaseException().ToString(), true);
        throw baseException;
      }
    }

    /// <summary>
    /// NachbearbeitenMitarbeiterKindModusKinderZulage
    /// </summary>
    /// <param name="pMitarbeiterKind"></param>
    /// <returns>string</returns>
    public static string NachbearbeitenMitarbeiterKindModusKinderZulage(AMAMOLOMitarbeiterKind pMitarbeiterKind)
    {
      // The empty string is returned for a null child and for any mode value other than the two
      // handled below.
      string modusKinderZulage = string.Empty;
      try
      {
        if (pMitarbeiterKind != null)
        {
          // The mode is stored as an int and compared against the enum's numeric value.
          if (pMitarbeiterKind.AMAMKZulageModus == (int)AMAMOLOMitarbeiterKind.AMAMOEnumKinderZulagenModus.VolleZulage)
          {
            modusKinderZulage = AOResource.COM_KinderzulageModus_VolleZulage;
          }
          else if (pMitarbeiterKind.AMAMKZulageModus == (int)AMAMOLOMitarbeiterKind.AMAMOEnumKinderZulagenModus.FixerBetrag)
          {
            modusKinderZulage = AOResource.COM_KinderzulageModus_FreierBetrag;
            // The format puts a group separator every three digits and keeps at least one integer
            // digit and two decimals. Under a culture using comma and period, a value of 1234.5
            // yields the label followed by " (1,234.50)", and 0 yields " (0.00)". The separators
            // follow the current culture.
            modusKinderZulage = modusKinderZulage + " (" + pMitarbeiterKind.AMAMKZulageWert.ToString("#,###,###,###,###,##0.00") +")";

          }
        }
      }
      catch (Exception baseException)
      {
        AALGlobalLog.Write(TraceLevel.Error, baseException.GetBaseException().ToString(), true);
        throw baseException;
      }
      return modusKinderZulage;
    }

    /// <summary>
    /// NachbearbeitenMitarbeiterKindModusAusbildungsZulage
    /// </summary>
    /// <param name="pMitarbeiterKind"></param>
    /// <returns>string</returns>
    public static string NachbearbeitenMitarbeiterKindModusAusbildungsZulage(AMAMOLOMitarbeiterKind pMitarbeiterKind)
    {
      string modusAusbildungsZulage = string.Empty;
      try
      {
        if (pMitarbeiterKind != null)
        {
          if (pMitarbeiterKind.AMAMKZulageModusAusbildung == (int)AMAMOLOMitarbeiterKind.AMAMOEnumKinderZulagenModus.VolleZulage)
          {
            modusAusbildungsZulage = AOResource.COM_KinderzulageModus_VolleZulage;
          }
          else if (pMitarbeiterKind.AMAMKZulageModusAusbildung == (int)AMAMOLOMitarbeiterKind.AMAMOEnumKinderZulagenModus.FixerBetrag)
          {
            modusAusbildungsZulage = AOResource.COM_KinderzulageModus_FreierBetrag;
            // The training-allowance amount is nullable; GetValueOrDefault turns a missing amount
            // into 0, which is shown as "(0.00)".
            modusAusbildungsZulage = modusAusbildungsZulage + " (" + pMitarbeiterKind.AMAMKZulageWertAusbildung.GetValueOrDefault().ToString("#,###,###,###,###,##0.00") + ")";

          }
        }
      }
      catch (Exception baseException)
      {
        AALGlobalLog.Write(TraceLevel.Error, baseException.GetBaseException().ToString(), true);
        throw baseException;
      }
      return modusAusbildungsZulage;
    }

    /// <summary>
    /// SelectHoechsteKindID
    /// </summary>
    /// <param name="pContextMandantLohn"></param>
    /// <param name="pMitarbeiterKind"></param>
    /// <returns></returns>
    public static int SelectHoechsteKindID(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterKind pMitarbeiterKind)
    {
      // Stays 0 when the context is null or the employee has no children yet, so Insert then
      // assigns child ID 1.
      int hoechsteKindID = 0;
      try
      {
        if (pContextMandantLohn != null)
        {
          // The count check comes first because Max over an empty sequence of non-nullable ints
          // throws; this costs two queries for employees that already have children.
          if (pContextMandantLohn.AMAMOLOMitarbeiterKind
                                 .Where(_mitarbeiterKind => _mitarbeiterKind.AMAMIMitarbeiterID == pMitarbeiterKind.AMAMIMitarbeiterID)
                                 .Select(_mitarbeiterKind => _mitarbeiterKind.AMAMKKindID)
                                 .Count() > 0)
          {
            hoechsteKindID = pContextMandantLohn.AMAMOLOMitarbeiterKind
                                                .Where(_mitarbeiterKind => _mitarbeiterKind.AMAMIMitarbeiterID == pMitarbeiterKind.AMAMIMitarbeiterID)
                                                .Select(_mitarbeiterKind => _mitarbeiterKind.AMAMKKindID)
                                                .Max();
          }
        }
        return hoechsteKindID;
      }
      catch (Exception baseException)
      {
        AALGlobalLog.Write(TraceLevel.Error, baseException.GetBaseException().ToString(), true);
        throw baseException;
      }
    }

    /// <summary>
    /// InsertOderUpdate
    /// </summary>
    /// <param name="pContextMandantLohn"></param>
    /// <param name="pMitarbeiterKind"></param>
    /// <param name="pNeuModus"></param>
    public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterKind pMitarbeiterKind, bool pNeuModus)
    {
      // A null context does nothing. The flag chooses between Insert and Update, and the result of
      // Insert is discarded here.
      if (pContextMandantLohn != null)
      {
        if (pNeuModus == true)
        {
          Insert(pContextMandantLohn, pMitarbeiterKind);
        }
        else
        {
          Update(pContextMandantLohn, pMitarbeiterKind);
        }
      }
    }

    /// <summary>
    /// Update - Datensatz in die Datenbank aktuallisieren
    /// </summary>
    /// <param name="pContextMandantLohn"></param>
    /// <param name="pMitarbeiterKind"></param>
    /// <param name="pAufrufAusMigrationDB"></param>
    public static void Update(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterKind pMitarbeiterKind, bool pAufrufAusMigrationDB = false)
    {
      // A null context or a null child is silently ignored, and so is a child with a non-positive
      // ID or an empty name in the check below; no error or result tells the caller.
      if (pContextMandantLohn != null && pMitarbeiterKind != null)
      {
        try
        {
          AOMandantRepositoryCore tableRepository = new AOMandantRepositoryCore(pContextMandantLohn);
          if (pMitarbeiterKind.AMAMIMitarbeiterID > 0 && pMitarbeiterKind.AMAMKKindID > 0 && !string.IsNullOrEmpty(pMitarbeiterKind.AMAMKName))
          {

            //Historie lesen, ersteller und Erstelldatum setzen
            if (string.IsNullOrEmpty(pMitarbeiterKind.AHIErsteller))
            {
              // When the incoming object carries no creator, the stored row is reloaded so that
              // the update does not overwrite the creator and creation date with empty values.
              // This reload runs the country and canton lookups but not the withholding-tax
              // lookup.
              AMAMOLOMitarbeiterKind mitarbeiterKindOld = SelectOne(pContextMandantLohn, pMitarbeiterKind);
              if (mitarbeiterKindOld != null)
              {
                pMitarbeiterKind.AHIErsteller = mitarbeiterKindOld.AHIErsteller;
                pMitarbeiterKind.AHIErstellDatum = mitarbeiterKindOld.AHIErstellDatum;
                mitarbeiterKindOld = null;
              }
            }
            
            //Historie setzen bei AMAM 
            if (pAufrufAusMigrationDB == false)
            {
              // During a migration call the change stamp is skipped, and the object is written
              // with whatever change fields it already carries.
              var historienFelder = ADBHistorie.SetHistorieForUpdate();
              if (historienFelder != null)
              {
                pMitarbeiterKind.AHIAenderer = historienFelder.AHIAenderer;
                pMitarbeiterKind.AHIAenderungsDatum = historienFelder.AHIAenderungsDatum;
                historienFelder = null;
              }
            }

            //Update-Satz in der DB aktuallisieren
            tableRepository.Update(pMitarbeiterKind);
          }
        }
        catch (Exception baseException)
        {
          AALGlobalLog.Write(TraceLevel.Error, baseException.GetBaseException().ToString(), true);
          throw baseException;
        }
      }
    }


    /// <summary>
    /// Insert - Datensatz in die Datenbank einfügen
    /// </summary>
    /// <param name="pContextMandantLohn"></param>
    /// <param name="pMitarbeiterKind"></param>
    /// <returns></returns>
    public static AMAMOLOMitarbeiterKind Insert(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterKind pMitarbeiterKind)
    {
      // Remains null, and nothing is written, when the context or child is null or the name is
      // empty.
      AMAMOLOMitarbeiterKind mitarbeiterKind = null;
      if (pContextMandantLohn != null && pMitarbeiterKind != null)
      {
        //Name muss erfasst sein, sonst wird der Satz nicht eingefügt
        if (!string.IsNullOrEmpty(pMitarbeiterKind.AMAMKName))
        {
          try
          {
            // The new ID is written onto the passed object itself. For example, existing IDs 1, 2
            // and 4 give a maximum of 4 and a new ID of 5; gaps are not reused.
            AOMandantRepositoryCore tableRepository = new AOMandantRepositoryCore(pContextMandantLohn);
            //Die nächste Kind-ID ermitteln --> Höchste ID + 1
            pMitarbeiterKind.AMAMKKindID = SelectHoechsteKindID(pContextMandantLohn, pMitarbeiterKind) + 1;
            // On insert, creator and changer fields are all filled from the same insert stamp.
            ADBHistorie historienFelder = ADBHistorie.SetHistorieForInsert();
            pMitarbeiterKind.AHIErsteller = historienFelder.AHIErsteller;
            pMitarbeiterKind.AHIErstellDatum = historienFelder.AHIErstellDatum;
            pMitarbeiterKind.AHIAenderer = historienFelder.AHIAenderer;
            pMitarbeiterKind.AHIAenderungsDatum = historienFelder.AHIAenderungsDatum;
            historienFelder = null;
            //Insert-Befehl
            mitarbeiterKind = tableRepository.Insert(pMitarbeiterKind);
          }
          catch (Exception baseException)
          {
            AALGlobalLog.Write(TraceLevel.Error, baseException.GetBaseException().ToString(), true);
            throw baseException;
          }
        }
      }

      return mitarbeiterKind;
    }

    /// <summary>
    /// InsertList - Liste Datensätze in die Datenbank einfügen
    /// </summary>
    /// <param name="pContextMandantLohn"></param>
    /// <param name="pListMitarbeiterKind"></param>
    public static void InsertList(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOMitarbeiterKind> pListMitarbeiterKind, bool pSetHistorieFelder = true)
    {
      try
      {
        // A null or empty list is a no-op.
        if (pContextMandantLohn != null && pListMitarbeiterKind != null && pListMitarbeiterKind.Count > 0)
        {
          if (pSetHistorieFelder == true)
          {
            // One stamp is taken for the whole list, so every inserted row gets identical history
            // values.
            ADBHistorie historienFelder = ADBHistorie.SetHistorieForInsert();
            foreach (AMAMOLOMitarbeiterKind one in pListMitarbeiterKind)
            {
              one.AHIErsteller = historienFelder.AHIErsteller;
              one.AHIErstellDatum = historienFelder.AHIErstellDatum;
              one.AHIAenderer = historienFelder.AHIAenderer;
              one.AHIAenderungsDatum = historienFelder.AHIAenderungsDatum;

              //Achtung --> sonst gibt es Fehler beim Insert
              one.Mitarbeiter = null;
            }
            historienFelder = null;
          }
          else
          {
            //Achtung --> sonst gibt es Fehler beim Insert
            foreach (AMAMOLOMitarbeiterKind one in pListMitarbeiterKind)
            {
              // The employee navigation is cleared in both branches before the insert, as the
              // existing note warns.
              one.Mitarbeiter = null;
            }

          }

          AOMandantRepositoryCore tableRepository = new AOMandantRepositoryCore(pContextMandantLohn);
          // If the table does not exist, nothing is inserted, but the list items have already had
          // their history fields set and their employee navigation cleared.
          if (tableRepository.TableExist<AMAMOLOMitarbeiterKind>() == true)
          {
            //Insert-Befehl
            tableRepository.InsertList(pListMitarbeiterKind);
          }
        }
      }
      catch (Exception baseException)
      {
        AALGlobalLog.Write(TraceLevel.Error, baseException.GetBaseException().ToString());
        throw baseException;
      }
    }

    /// <summary>
    /// Loeschen - Liste Mitarbeiter-Kinder löschen
    /// </summary>
    /// <param name="pContextMandantLohn"></param>
    /// <param name="pListMitarbeiterKind"></param>
    public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, ObservableCollection<AMAMOLOMitarbeiterKind> pListMitarbeiterKind)
    {
      try
      {
        if (pContextMandantLohn != null)
        {
          AOMandantRepositoryCore tableRepository = new AOMandantRepositoryCore(pContextMandantLohn);
          foreach (AMAMOLOMitarbeiterKind one in pListMitarbeiterKind) 
          {
            // Rows with an employee ID of zero or less are skipped. This bulk delete does not
            // check payroll usage and does not remove the withholding-tax child rows, unlike the
            // single-child overload.
            if (one.AMAMIMitarbeiterID > 0)
            {
              //Delete-Befehl
              tableRepository.Delete(one);
            }
          }
        }
      }
      catch (Exception baseException)
      {
        AALGlobalLog.Write(TraceLevel.Error, baseException.GetBaseException().ToString(), true);
        throw baseException;
      }
    }

    /// <summary>
    /// Loeschen - Alle Mitarbeiter-Kind löschen - DELETE FROM
    /// </summary>
    /// <param name="pContextMandantLohn"></param>
    /// <param name="pMitarbeiter"></param>
    public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter)
    {
      if (pContextMandantLohn != null && pMitarbeiter != null)
      {
        try
        {
          AOMandantRepositoryCore tableRepository = new AOMandantRepositoryCore(pContextMandantLohn);
          // Removes every child of the employee in one set-based delete, again without any
          // payroll-usage check.
          if (pMitarbeiter.AMAMIMitarbeiterID > 0)
          {
            //Delete-Befehl
            tableRepository.DeleteWhere<AMAMOLOMitarbeiterKind>(one => one.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID);
          }
        }
        catch (Exception baseException)
        {
          AALGlobalLog.Write(TraceLevel.Error, baseException.GetBaseException().ToString(), true);
          throw baseException;
        }
      }
    }

    /// <summary>
    /// Loeschen - Einzelnes Kind des Mitarbeiters löschen
    /// </summary>
    /// <param name="pContextMandantLohn"></param>
    /// <param name="pMitarbeiterKind"></param>
    /// <returns></returns>
    public static string Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterKind pMitarbeiterKind)
    {
      // An empty result means either that the child was deleted or that nothing was done, because
      // of a null context or non-positive IDs; a non-empty result is a resource message explaining
      // why the delete was refused.
      string fehlerMeldung = string.Empty;
      try
      {
        if (pContextMandantLohn != null)
        {
          AOMandantRepositoryCore tableRepository = new AOMandantRepositoryCore(pContextMandantLohn);
          if (pMitarbeiterKind.AMAMIMitarbeiterID > 0 && pMitarbeiterKind.AMAMKKindID > 0)
          {
            //Prüfen, ob das Kind in der Lohnabrechnung verwendet wurde
            if (tableRepository.Count<AMAMOLOLohndatenLAKind>(one => one.AMAMIMitarbeiterID == pMitarbeiterKind.AMAMIMitarbeiterID
                                                                  && one.AMAMKKindID == pMitarbeiterKind.AMAMKKindID) > 0)
            {
              // Any payroll line that references this employee and child blocks the delete.
              fehlerMeldung = AOResource.VAL_Mitarbeiter_Kind_InLohnabrechnnung_loeschen;
            }

            //Prüfen, ob das Kind in der Lohnabrechnung QST verwendet wurde
            if (string.IsNullOrEmpty(fehlerMeldung))
            {
              // Only consulted when no payroll line blocked the delete. It covers every
              // withholding-tax child row of this child across all of the employee's
              // withholding-tax records.
              List<AMAMOLOMitarbeiterQSTKind> listMitarbeiterQSTKind = AMADBLOMitarbeiterQSTKind.SelectAll(pContextMandantLohn, pMitarbeiterKind.AMAMIMitarbeiterID, pMitarbeiterKind.AMAMKKindID);
              if (listMitarbeiterQSTKind != null && listMitarbeiterQSTKind.Count > 0)
              {
                foreach (AMAMOLOMitarbeiterQSTKind oneMitarbeiterQSTKind in listMitarbeiterQSTKind)
                {
                  // A minimal withholding-tax key object (employee ID and withholding-tax ID) is
                  // built so the existence check can be called for each record.
                  AMAMOLOMitarbeiterQST mitarbeiterQST = new AMAMOLOMitarbeiterQST()
                  {
                    AMAMIMitarbeiterID = oneMitarbeiterQSTKind.AMAMIMitarbeiterID,
                    AMAMQQSTID = oneMitarbeiterQSTKind.AMAMQQSTID
                  };
                  // The first withholding-tax record that already has payroll data sets the
                  // message and stops the loop.
                  if (AMADBLOLohndatenMitarbeiter.CheckExist(pContextMandantLohn, mitarbeiterQST) > 0)
                  {
                    fehlerMeldung = AOResource.VAL_Mitarbeiter_Kind_InLohnabrechnnungQST_loeschen;
                    break;
                  }
                }
              }
            }

            if (string.IsNullOrEmpty(fehlerMeldung))
            {
              // The employee navigation is cleared before deleting. The withholding-tax child rows
              // are removed before the child row itself, so no withholding-tax row is left
              // pointing at a deleted child.
              pMitarbeiterKind.Mitarbeiter = null;

              //Zuerst Kind löschen bei den Zusatzdaten für Quellensteuer löschen
              AMADBLOMitarbeiterQSTKind.Loeschen(pContextMandantLohn, pMitarbeiterKind);

              //Dann Kind löschen
              tableRepository.Delete(pMitarbeiterKind);
            }
          }
        }
      }
      catch (Exception baseException)
      {
        AALGlobalLog.Write(TraceLevel.Error, baseException.GetBaseException().ToString(), true);
        throw baseException;
      }
      // Returned after the catch block, so it is only reached when nothing threw.
      return fehlerMeldung;
    }
  }
}
