/*
 * Seeds the application database with fixed reference data: activity codes, modules, module
 * elements, permission-object groups, permission objects and an admin security group. Every method
 * follows the same pattern: build model objects in code with German labels, hand them to the
 * matching AAPDB insert method with the shared context, and write Info trace messages around the
 * work. The numeric IDs tie the tables together: each module element carries one of the module
 * IDs, and each permission object carries both a module ID and a module-element ID. Only the
 * admin-group method calls SaveChanges and returns a result; the others return nothing and rethrow
 * any failure after logging it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using GalneLor.Global;
using GalneLor.Datenbank;
using GalneLor.Model;
using GalneLor.Resources.Resources;

namespace GalneLor.Utilities
{
  /// <summary>Beeinhaltet Version- und Patchstand von GalneLor.</summary>
  public static partial class AALVersion
  {
    #region Version und Patch

    /// <summary>Initialisierung Übersetzungstabelle Aktivitätscode</summary>
    private static void InitialisierenAPDB_AAPAktivitaetsCode(AOApplikationContextCore pContextApplikation)
    {
      // The list is filled completely and then passed to a single InsertList call, so no activity
      // code reaches the data layer before all three are built.
      List<AAPMOAktivitaetsCode> apmoAAPMOAktivitaetsCodeListe = new List<AAPMOAktivitaetsCode>();

      try
      {

        // The Info start and end messages come from the resource table, and the third argument is
        // false here while error logging passes true.
        AALGlobalLog.Write(TraceLevel.Info, AOResource.TRC_DBApplikation_Start_InitalisierungAktivitaetsCode, false, "");

        // One variable is reused for all three codes, so each block must begin with a new
        // instance; reassigning fields without "new" would change the object already added to the
        // list.
        AAPMOAktivitaetsCode apmoAAPMOAktivitaetsCode = new AAPMOAktivitaetsCode();
        // The IDs are set explicitly as 1, 2 and 3 rather than left to the data layer, so other
        // code can refer to these codes by fixed numbers.
        apmoAAPMOAktivitaetsCode.AAPACAktivitaetsCodeID = 1;
        // Only the DE text is a real label; the FR, IT and EN fields hold the German text with a
        // language suffix appended.
        apmoAAPMOAktivitaetsCode.AAPACBezeichnungDE = "berechtigt";
        apmoAAPMOAktivitaetsCode.AAPACBezeichnungFR = "berechtigt FR";
        apmoAAPMOAktivitaetsCode.AAPACBezeichnungIT = "berechtigt IT";
        apmoAAPMOAktivitaetsCode.AAPACBezeichnungEN = "berechtigt EN";
        apmoAAPMOAktivitaetsCodeListe.Add(apmoAAPMOAktivitaetsCode);

        apmoAAPMOAktivitaetsCode = new AAPMOAktivitaetsCode();
        apmoAAPMOAktivitaetsCode.AAPACAktivitaetsCodeID = 2;
        apmoAAPMOAktivitaetsCode.AAPACBezeichnungDE = "nicht berechtigt";
        apmoAAPMOAktivitaetsCode.AAPACBezeichnungFR = "nicht berechtigt FR";
        apmoAAPMOAktivitaetsCode.AAPACBezeichnungIT = "nicht berechtigt IT";
        apmoAAPMOAktivitaetsCode.AAPACBezeichnungEN = "nicht berechtigt EN";
        apmoAAPMOAktivitaetsCodeListe.Add(apmoAAPMOAktivitaetsCode);

        apmoAAPMOAktivitaetsCode = new AAPMOAktivitaetsCode();
        apmoAAPMOAktivitaetsCode.AAPACAktivitaetsCodeID = 3;
        apmoAAPMOAktivitaetsCode.AAPACBezeichnungDE = "nur Anzeigen";
        apmoAAPMOAktivitaetsCode.AAPACBezeichnungFR = "nur Anzeigen FR";
        apmoAAPMOAktivitaetsCode.AAPACBezeichnungIT = "nur Anzeigen IT";
        apmoAAPMOAktivitaetsCode.AAPACBezeichnungEN = "nur Anzeigen EN";
        apmoAAPMOAktivitaetsCodeListe.Add(apmoAAPMOAktivitaetsCode);

        // With the three entries above, the list is never empty at this point; the guard only
        // skips the insert call if every entry is removed.
        if (apmoAAPMOAktivitaetsCodeListe.Count > 0)
        {
          // All three codes go to the data layer in one InsertList call with the caller's context,
          // and no SaveChanges is called in this method.
          AAPDBAktivitaetsCode.InsertList(pContextApplikation, apmoAAPMOAktivitaetsCodeListe);
        }

        // This end message is written only if the insert returned without throwing, so a trace
        // with a start message and no end message points to a failed insert.
        AALGlobalLog.Write(TraceLevel.Info, AOResource.TRC_DBApplikation_Ende_InitalisierungAktivitaetsCode, false, "");

      }
      catch (Exception ex)
      {
        // The error is logged with only its message, and the bare throw keeps the original stack
        // trace for the caller.
        AALGlobalLog.Write(TraceLevel.Error, ex.Message, true, "");
        throw;
      }

    }

    /// <summary>Initialisierung Module</summary>
    private static void InitialisierenAPDB_AAPModul(AOApplikationContextCore pContextApplikation)
    {
      // Module IDs go up in steps of ten (10 to 60), and the element and permission-object IDs in
      // the methods below are built from them.
      List<AAPMOModul> apmoAAPMOModulListe = new List<AAPMOModul>();

      try
      {

        AALGlobalLog.Write(TraceLevel.Info, AOResource.TRC_DBApplikation_Start_InitalisierungModule, false, "");

        // The single variable is reassigned with "new" before each module, so every list entry is
        // a separate object.
        AAPMOModul apmoAAPMOModul = new AAPMOModul();
        // The value 10 is repeated as AAPMOModulID in the Center rows of
        // InitialisierenAPDB_AAPModulEelement and InitialisierenAPDB_AAPBerechtigungsObjekt, so
        // changing it here means changing those rows too.
        apmoAAPMOModul.AAPMOModulID = 10;
        apmoAAPMOModul.AAPMOBezeichnungDE = "Center";
        apmoAAPMOModul.AAPMOBezeichnungFR = "Center FR";
        apmoAAPMOModul.AAPMOBezeichnungIT = "Center IT";
        apmoAAPMOModul.AAPMOBezeichnungEN = "Center EN";
        apmoAAPMOModulListe.Add(apmoAAPMOModul);

        apmoAAPMOModul = new AAPMOModul();
        apmoAAPMOModul.AAPMOModulID = 20;
        apmoAAPMOModul.AAPMOBezeichnungDE = "Finanzbuchhaltung";
        apmoAAPMOModul.AAPMOBezeichnungFR = "Finanzbuchhaltung FR";
        apmoAAPMOModul.AAPMOBezeichnungIT = "Finanzbuchhaltung IT";
        apmoAAPMOModul.AAPMOBezeichnungEN = "Finanzbuchhaltung EN";
        apmoAAPMOModulListe.Add(apmoAAPMOModul);

        apmoAAPMOModul = new AAPMOModul();
        apmoAAPMOModul.AAPMOModulID = 30;
        apmoAAPMOModul.AAPMOBezeichnungDE = "Betriebsbuchhaltung";
        apmoAAPMOModul.AAPMOBezeichnungFR = "Betriebsbuchhaltung FR";
        apmoAAPMOModul.AAPMOBezeichnungIT = "Betriebsbuchhaltung IT";
        apmoAAPMOModul.AAPMOBezeichnungEN = "Betriebsbuchhaltung EN";
        apmoAAPMOModulListe.Add(apmoAAPMOModul);

        apmoAAPMOModul = new AAPMOModul();
        apmoAAPMOModul.AAPMOModulID = 40;
        apmoAAPMOModul.AAPMOBezeichnungDE = "Faktura";
        apmoAAPMOModul.AAPMOBezeichnungFR = "Faktura FR";
        apmoAAPMOModul.AAPMOBezeichnungIT = "Faktura IT";
        apmoAAPMOModul.AAPMOBezeichnungEN = "Faktura EN";
        apmoAAPMOModulListe.Add(apmoAAPMOModul);

        apmoAAPMOModul = new AAPMOModul();
        apmoAAPMOModul.AAPMOModulID = 50;
        apmoAAPMOModul.AAPMOBezeichnungDE = "e-Banking";
        apmoAAPMOModul.AAPMOBezeichnungFR = "e-Banking FR";
        apmoAAPMOModul.AAPMOBezeichnungIT = "e-Banking IT";
        apmoAAPMOModul.AAPMOBezeichnungEN = "e-Banking EN";
        apmoAAPMOModulListe.Add(apmoAAPMOModul);

        apmoAAPMOModul = new AAPMOModul();
        apmoAAPMOModul.AAPMOModulID = 60;
        apmoAAPMOModul.AAPMOBezeichnungDE = "Lohn";
        apmoAAPMOModul.AAPMOBezeichnungFR = "Lohn FR";
        apmoAAPMOModul.AAPMOBezeichnungIT = "Lohn IT";
        apmoAAPMOModul.AAPMOBezeichnungEN = "Lohn EN";
        apmoAAPMOModulListe.Add(apmoAAPMOModul);

        // All six modules are inserted in one InsertList call; the Count check only matters if the
        // list ends up empty.
        if (apmoAAPMOModulListe.Count > 0)
        {
          AAPDBModul.InsertList(pContextApplikation, apmoAAPMOModulListe);
        }

        AALGlobalLog.Write(TraceLevel.Info, AOResource.TRC_DBApplikation_Ende_InitalisierungModule, false, "");

      }
      catch (Exception ex)
      {
        // Logging happens before the rethrow, so the message is recorded even if the caller
        // catches and swallows the exception.
        AALGlobalLog.Write(TraceLevel.Error, ex.Message, true, "");
        throw;
      }

    }

    /// <summary>Initialisierung ModulElemente</summary>
    private static void InitialisierenAPDB_AAPModulEelement(AOApplikationContextCore pContextApplikation)
    {
      // Element IDs follow the pattern module ID times 10000 plus a step of 1000, e.g. module 60
      // gives 600000, 601000 and so on up to 605000.
      List<AAPMOModulElement> apmoAAPMOModulElementListe = new List<AAPMOModulElement>();
      try
      {
        // Only the Center elements are framed by trace messages; the elements of the other modules
        // are added with no start or end message of their own.
        AALGlobalLog.Write(TraceLevel.Info, AOResource.TRC_DBApplikation_Start_InitalisierungModuleElementeCenter, false, "");

        // Object initializers are used here, so each Add builds a new element; AAPMOModulID must
        // match an ID inserted by InitialisierenAPDB_AAPModul.
        apmoAAPMOModulElementListe.Add(new AAPMOModulElement { AAPMOModulID = 10, AAPMEModulElementID = 100000, AAPMEBezeichnungDE = "Benutzer", AAPMEBezeichnungFR = "Benutzer FR", AAPMEBezeichnungIT = "Benutzer IT", AAPMEBezeichnungEN = "Benutzer EN" });
        apmoAAPMOModulElementListe.Add(new AAPMOModulElement { AAPMOModulID = 10, AAPMEModulElementID = 101000, AAPMEBezeichnungDE = "Mandant", AAPMEBezeichnungFR = "Mandant FR", AAPMEBezeichnungIT = "Mandant IT", AAPMEBezeichnungEN = "Mandant EN" });
        apmoAAPMOModulElementListe.Add(new AAPMOModulElement { AAPMOModulID = 10, AAPMEModulElementID = 102000, AAPMEBezeichnungDE = "Konfiguration", AAPMEBezeichnungFR = "Konfiguration FR", AAPMEBezeichnungIT = "Konfiguration IT", AAPMEBezeichnungEN = "Konfiguration EN" });

        // The end message is written after only the three Center entries have been added, before
        // the other modules' elements are added and before the insert call.
        AALGlobalLog.Write(TraceLevel.Info, AOResource.TRC_DBApplikation_Ende_InitalisierungModuleElementeCenter, false, "");


        // Module 20 has two elements: 200000 for the module itself and 201000 for its master data.
        apmoAAPMOModulElementListe.Add(new AAPMOModulElement { AAPMOModulID = 20, AAPMEModulElementID = 200000, AAPMEBezeichnungDE = "Fibu Modul", AAPMEBezeichnungFR = "Fibu Modul FR", AAPMEBezeichnungIT = "Fibu Modul IT", AAPMEBezeichnungEN = "Fibu Modul EN" });
        apmoAAPMOModulElementListe.Add(new AAPMOModulElement { AAPMOModulID = 20, AAPMEModulElementID = 201000, AAPMEBezeichnungDE = "Fibu Stammdaten", AAPMEBezeichnungFR = "Fibu Stammdaten FR", AAPMEBezeichnungIT = "Fibu Stammdaten IT", AAPMEBezeichnungEN = "Fibu Stammdaten EN" });

        // Modules 30, 40 and 50 each get a single element, which is their base ID times 10000
        // (300000, 400000, 500000).
        apmoAAPMOModulElementListe.Add(new AAPMOModulElement { AAPMOModulID = 30, AAPMEModulElementID = 300000, AAPMEBezeichnungDE = "Bebu Modul", AAPMEBezeichnungFR = "Bebu Modul FR", AAPMEBezeichnungIT = "Bebu Modul IT", AAPMEBezeichnungEN = "Bebu Modul EN" });
        apmoAAPMOModulElementListe.Add(new AAPMOModulElement { AAPMOModulID = 40, AAPMEModulElementID = 400000, AAPMEBezeichnungDE = "Faktura Modul", AAPMEBezeichnungFR = "Faktura Modul FR", AAPMEBezeichnungIT = "Faktura Modul IT", AAPMEBezeichnungEN = "Faktura Modul EN" });
        apmoAAPMOModulElementListe.Add(new AAPMOModulElement { AAPMOModulID = 50, AAPMEModulElementID = 500000, AAPMEBezeichnungDE = "e-Banking Modul", AAPMEBezeichnungFR = "e-Banking Modul FR", AAPMEBezeichnungIT = "e-Banking Modul IT", AAPMEBezeichnungEN = "e-Banking Modul EN" });

        // Module 60 has the most elements, six in all, running from 600000 to 605000 in steps of
        // 1000.
        apmoAAPMOModulElementListe.Add(new AAPMOModulElement { AAPMOModulID = 60, AAPMEModulElementID = 600000, AAPMEBezeichnungDE = "Lohn Modul", AAPMEBezeichnungFR = "Lohn Modul FR", AAPMEBezeichnungIT = "Lohn Modul IT", AAPMEBezeichnungEN = "Lohn Modul EN" });
        apmoAAPMOModulElementListe.Add(new AAPMOModulElement { AAPMOModulID = 60, AAPMEModulElementID = 601000, AAPMEBezeichnungDE = "Lohn Stammdaten", AAPMEBezeichnungFR = "Lohn Stammdaten FR", AAPMEBezeichnungIT = "Lohn Stammdaten IT", AAPMEBezeichnungEN = "Lohn Stammdaten EN" });
        apmoAAPMOModulElementListe.Add(new AAPMOModulElement { AAPMOModulID = 60, AAPMEModulElementID = 602000, AAPMEBezeichnungDE = "Lohn Verarbeitungen", AAPMEBezeichnungFR = "Lohn Verarbeitungen FR", AAPMEBezeichnungIT = "Lohn Verarbeitungen IT", AAPMEBezeichnungEN = "Lohn Verarbeitungen EN" });
        apmoAAPMOModulElementListe.Add(new AAPMOModulElement { AAPMOModulID = 60, AAPMEModulElementID = 603000, AAPMEBezeichnungDE = "Lohn Auswertungen", AAPMEBezeichnungFR = "Lohn Auswertungen FR", AAPMEBezeichnungIT = "Lohn Auswertungen IT", AAPMEBezeichnungEN = "Lohn Auswertungen EN" });
        apmoAAPMOModulElementListe.Add(new AAPMOModulElement { AAPMOModulID = 60, AAPMEModulElementID = 604000, AAPMEBezeichnungDE = "Lohn elektronische Lohndatenmeldung", AAPMEBezeichnungFR = "Lohn elektronische Lohndatenmeldung FR", AAPMEBezeichnungIT = "Lohn elektronische Lohndatenmeldung IT", AAPMEBezeichnungEN = "Lohn elektronische Lohndatenmeldung EN" });
        apmoAAPMOModulElementListe.Add(new AAPMOModulElement { AAPMOModulID = 60, AAPMEModulElementID = 605000, AAPMEBezeichnungDE = "Lohn Datensicherung", AAPMEBezeichnungFR = "Lohn Datensicherung FR", AAPMEBezeichnungIT = "Lohn Datensicherung IT", AAPMEBezeichnungEN = "Lohn Datensicherung EN" });

        // The elements of every module go into one list and one InsertList call, so a failure
        // there stops the whole batch and no trace message follows it.
        if (apmoAAPMOModulElementListe.Count > 0)
        {
          AAPDBModulElement.InsertList(pContextApplikation, apmoAAPMOModulElementListe);
        }
      }
      catch (Exception ex)
      {
        // Same pattern as the other methods: log the message at Error level, then rethrow with the
        // stack trace kept.
        AALGlobalLog.Write(TraceLevel.Error, ex.Message, true, "");
        throw;
      }

    }

    /// <summary>Initialisierung Berechtigungsobjektgruppen</summary>
    private static void InitialisierenAPDB_AAPMBerechtigungsObjektGruppe(AOApplikationContextCore pContextApplikation)
    {

      // This method writes no Info start or end message, so the trace shows only an error if one
      // occurs here.
      try
      {
        // The loop runs for i = 1 to 5 inclusive, giving five groups.
        for (int i = 1; i <= 5; i++)
        {
          // No ID is set on the group, unlike the other seed rows; only the four labels are
          // filled, each ending in the loop number, e.g. i = 3 gives "Berechtigungsobjekt-Gruppe
          // 3" for DE.
          AAPMOBerechtigungsObjektGruppe apmoAAPMOBerechtigungsObjektGruppe = new AAPMOBerechtigungsObjektGruppe()
          {
            AAPBOGBezeichnungDE = "Berechtigungsobjekt-Gruppe " + i.ToString(),
            AAPBOGBezeichnungFR = "Berechtigungsobjekt-Gruppe FR " + i.ToString(),
            AAPBOGBezeichnungIT = "Berechtigungsobjekt-Gruppe IT " + i.ToString(),
            AAPBOGBezeichnungEN = "Berechtigungsobjekt-Gruppe RN " + i.ToString()
          };
          // Each group is passed to Insert on its own inside the loop, not collected in a list, so
          // if the call for i = 3 throws, the calls for i = 1 and 2 have already been made.
          AAPDBBerechtigungsObjektGruppe.Insert(pContextApplikation, apmoAAPMOBerechtigungsObjektGruppe);
        }
      }
      catch (Exception ex)
      {
        // The catch wraps the whole loop, so one failure ends it, logs the message and rethrows;
        // the remaining numbers are not attempted.
        AALGlobalLog.Write(TraceLevel.Error, ex.Message, true, "");
        throw;
      }
    }

    /// <summary>Initialisierung Berechtigungsobjekte</summary>
    private static void InitialisierenAPDB_AAPBerechtigungsObjekt(AOApplikationContextCore pContextApplikation)
    {
      // Each permission object carries three keys: the module ID, the module-element ID it belongs
      // to, and its own AAPBEBerechtigungsObjID.
      List<AAPMOBerechtigungsObjekt> apmoAAPMOBerechtigungsObjektListe = new List<AAPMOBerechtigungsObjekt>();

      try
      {

        // The start and end messages use the Center resource names, but they frame the insert of
        // all modules' permission objects.
        AALGlobalLog.Write(TraceLevel.Info, AOResource.TRC_DBApplikation_Start_InitalisierungBerechtgungsObjekteCenter, false, "");

        // Center
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 10, AAPMEModulElementID = 100000, AAPBEBerechtigungsObjID = 100010, AAPBOBezeichnungDE = "Sicherheitsgruppe verwalten", AAPBOBezeichnungFR = "Sicherheitsgruppe verwalten FR", AAPBOBezeichnungIT = "Sicherheitsgruppe verwalten IT", AAPBOBezeichnungEN = "Sicherheitsgruppe verwalten EN" });
        // Object IDs are usually the element ID plus steps of ten, e.g. element 100000 gives
        // 100010, 100020 and 100030.
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 10, AAPMEModulElementID = 100000, AAPBEBerechtigungsObjID = 100020, AAPBOBezeichnungDE = "Benutzer verwalten", AAPBOBezeichnungFR = "Benutzer verwalten FR", AAPBOBezeichnungIT = "Benutzer verwalten IT", AAPBOBezeichnungEN = "Benutzer verwalten EN" });
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 10, AAPMEModulElementID = 100000, AAPBEBerechtigungsObjID = 100030, AAPBOBezeichnungDE = "Passwort ändern", AAPBOBezeichnungFR = "Passwort ändern FR", AAPBOBezeichnungIT = "Passwort ändern IT", AAPBOBezeichnungEN = "Passwort ändern EN" });
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 10, AAPMEModulElementID = 101000, AAPBEBerechtigungsObjID = 101010, AAPBOBezeichnungDE = "Mandant verwalten", AAPBOBezeichnungFR = "Mandant verwalten FR", AAPBOBezeichnungIT = "Mandant verwalten IT", AAPBOBezeichnungEN = "Mandant verwalten EN" });
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 10, AAPMEModulElementID = 102000, AAPBEBerechtigungsObjID = 102010, AAPBOBezeichnungDE = "Applikationseinstellungen", AAPBOBezeichnungFR = "Applikationseinstellungen FR", AAPBOBezeichnungIT = "Applikationseinstellungen IT", AAPBOBezeichnungEN = "Applikationseinstellungen EN" });
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 10, AAPMEModulElementID = 102000, AAPBEBerechtigungsObjID = 102020, AAPBOBezeichnungDE = "Benutzereinstellungen", AAPBOBezeichnungFR = "Benutzereinstellungen FR", AAPBOBezeichnungIT = "Benutzereinstellungen IT", AAPBOBezeichnungEN = "Benutzereinstellungen EN" });

        // Finanzbuchhaltung
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 20, AAPMEModulElementID = 200000, AAPBEBerechtigungsObjID = 200010, AAPBOBezeichnungDE = "Modul Finanzbuchhaltung", AAPBOBezeichnungFR = "Modul Finanzbuchhaltung FR", AAPBOBezeichnungIT = "Modul Finanzbuchhaltung IT", AAPBOBezeichnungEN = "Modul Finanzbuchhaltung EN" });
        // These two rows hang off element 201000, so their IDs start from it: 201000 + 10 = 201010
        // and 201000 + 20 = 201020.
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 20, AAPMEModulElementID = 201000, AAPBEBerechtigungsObjID = 201010, AAPBOBezeichnungDE = "Perioden verwalten", AAPBOBezeichnungFR = "Perioden verwalten FR", AAPBOBezeichnungIT = "Perioden verwalten IT", AAPBOBezeichnungEN = "Perioden verwalten EN" });
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 20, AAPMEModulElementID = 201000, AAPBEBerechtigungsObjID = 201020, AAPBOBezeichnungDE = "Kontenplan verwalten", AAPBOBezeichnungFR = "Kontenplan verwalten FR", AAPBOBezeichnungIT = "Kontenplan verwalten IT", AAPBOBezeichnungEN = "Kontenplan verwalten EN" });

        // Betriebsbuchhaltung
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 30, AAPMEModulElementID = 300000, AAPBEBerechtigungsObjID = 300010, AAPBOBezeichnungDE = "Modul Betriebsbuchhaltung", AAPBOBezeichnungFR = "Modul Betriebsbuchhaltung FR", AAPBOBezeichnungIT = "Modul Betriebsbuchhaltung IT", AAPBOBezeichnungEN = "Modul Betriebsbuchhaltung EN" });

        // Faktura
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 40, AAPMEModulElementID = 400000, AAPBEBerechtigungsObjID = 400010, AAPBOBezeichnungDE = "Modul Faktura", AAPBOBezeichnungFR = "Modul Faktura FR", AAPBOBezeichnungIT = "Modul Faktura IT", AAPBOBezeichnungEN = "Modul Faktura EN" });

        // e-Banking
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 50, AAPMEModulElementID = 500000, AAPBEBerechtigungsObjID = 500010, AAPBOBezeichnungDE = "Modul e-Banking", AAPBOBezeichnungFR = "Modul e-Banking FR", AAPBOBezeichnungIT = "Modul e-Banking IT", AAPBOBezeichnungEN = "Modul e-Banking EN" });

        // Lohn
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 60, AAPMEModulElementID = 600000, AAPBEBerechtigungsObjID = 600010, AAPBOBezeichnungDE = "Modul Lohn", AAPBOBezeichnungFR = "Modul Lohn FR", AAPBOBezeichnungIT = "Modul Lohn IT", AAPBOBezeichnungEN = "Modul Lohn EN" });
        // Because every ID is explicit, list order does not decide the IDs; 601070 is added before
        // 601010, and 601080 comes before 601060.
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 60, AAPMEModulElementID = 601000, AAPBEBerechtigungsObjID = 601070, AAPBOBezeichnungDE = "Lohnjahr verwalten", AAPBOBezeichnungFR = "Lohnjahr verwalten FR", AAPBOBezeichnungIT = "Lohnjahr verwalten IT", AAPBOBezeichnungEN = "Lohnjahr verwalten EN" });
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 60, AAPMEModulElementID = 601000, AAPBEBerechtigungsObjID = 601010, AAPBOBezeichnungDE = "Mitarbeiter verwalten", AAPBOBezeichnungFR = "Mitarbeiter verwalten FR", AAPBOBezeichnungIT = "Mitarbeiter verwalten IT", AAPBOBezeichnungEN = "Mitarbeiter verwalten EN" });
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 60, AAPMEModulElementID = 601000, AAPBEBerechtigungsObjID = 601020, AAPBOBezeichnungDE = "Lohnarten verwalten", AAPBOBezeichnungFR = "Lohnarten verwalten FR", AAPBOBezeichnungIT = "Lohnarten verwalten IT", AAPBOBezeichnungEN = "Lohnarten verwalten EN" });
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 60, AAPMEModulElementID = 601000, AAPBEBerechtigungsObjID = 601030, AAPBOBezeichnungDE = "Unternehmensdaten verwalten", AAPBOBezeichnungFR = "Unternehmensdaten verwalten FR", AAPBOBezeichnungIT = "Unternehmensdaten verwalten IT", AAPBOBezeichnungEN = "Unternehmensdaten verwalten EN" });
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 60, AAPMEModulElementID = 601000, AAPBEBerechtigungsObjID = 601040, AAPBOBezeichnungDE = "Versicherungen verwalten", AAPBOBezeichnungFR = "Versicherungen verwalten FR", AAPBOBezeichnungIT = "Versicherungen verwalten IT", AAPBOBezeichnungEN = "Versicherungen verwalten EN" });
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 60, AAPMEModulElementID = 601000, AAPBEBerechtigungsObjID = 601050, AAPBOBezeichnungDE = "Quellensteuer-Kantone verwalten", AAPBOBezeichnungFR = "Quellensteuer-Kantone verwalten FR", AAPBOBezeichnungIT = "Quellensteuer-Kantone verwalten IT", AAPBOBezeichnungEN = "Quellensteuer-Kantone verwalten EN" });
        // 601055 breaks the step of ten and sits between 601050 and 601060, so adding another
        // object here must not reuse an ID already in this list.
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 60, AAPMEModulElementID = 601000, AAPBEBerechtigungsObjID = 601055, AAPBOBezeichnungDE = "Quellensteuer-Korrekturen verwalten", AAPBOBezeichnungFR = "Quellensteuer-Korrekturen verwalten FR", AAPBOBezeichnungIT = "Quellensteuer-Korrekturen verwalten IT", AAPBOBezeichnungEN = "Quellensteuer-Korrekturen verwalten EN" });
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 60, AAPMEModulElementID = 601000, AAPBEBerechtigungsObjID = 601080, AAPBOBezeichnungDE = "Fibu-Kontenplan Drittanbieter verwalten", AAPBOBezeichnungFR = "Fibu-Kontenplan Drittanbieter verwalten FR", AAPBOBezeichnungIT = "Fibu-Kontenplan Drittanbieter verwalten IT", AAPBOBezeichnungEN = "Fibu-Kontenplan Drittanbieter verwalten EN" });
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 60, AAPMEModulElementID = 601000, AAPBEBerechtigungsObjID = 601060, AAPBOBezeichnungDE = "Weitere Stammdaten verwalten", AAPBOBezeichnungFR = "Weitere Stammdaten verwalten FR", AAPBOBezeichnungIT = "Weitere Stammdaten verwalten IT", AAPBOBezeichnungEN = "Weitere Stammdaten verwalten EN" });

        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 60, AAPMEModulElementID = 602000, AAPBEBerechtigungsObjID = 602010, AAPBOBezeichnungDE = "Vorerfassungsdaten verwalten", AAPBOBezeichnungFR = "Vorerfassungsdaten verwalten FR", AAPBOBezeichnungIT = "Vorerfassungsdaten verwalten IT", AAPBOBezeichnungEN = "Vorerfassungsdaten verwalten EN" });
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 60, AAPMEModulElementID = 602000, AAPBEBerechtigungsObjID = 602030, AAPBOBezeichnungDE = "Lohnverarbeitungen verwalten", AAPBOBezeichnungFR = "Lohnverarbeitungen verwalten FR", AAPBOBezeichnungIT = "Lohnverarbeitungen verwalten IT", AAPBOBezeichnungEN = "Lohnverarbeitungen verwalten EN" });
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 60, AAPMEModulElementID = 602000, AAPBEBerechtigungsObjID = 602040, AAPBOBezeichnungDE = "Lohn-Auszahlung verwalten", AAPBOBezeichnungFR = "Lohn-Auszahlung verwalten FR", AAPBOBezeichnungIT = "Lohn-Auszahlung verwalten IT", AAPBOBezeichnungEN = "Lohn-Auszahlung verwalten EN" });
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 60, AAPMEModulElementID = 602000, AAPBEBerechtigungsObjID = 602050, AAPBOBezeichnungDE = "Lohn-Buchungsbeleg verwalten", AAPBOBezeichnungFR = "Lohn-Buchungsbeleg verwalten FR", AAPBOBezeichnungIT = "Lohn-Buchungsbeleg verwalten IT", AAPBOBezeichnungEN = "Lohn-Buchungsbeleg verwalten EN" });

        // For elements 603000, 604000 and 605000 the first object reuses the element ID itself as
        // the object ID instead of adding 10.
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 60, AAPMEModulElementID = 603000, AAPBEBerechtigungsObjID = 603000, AAPBOBezeichnungDE = "Auswertungen erstellen", AAPBOBezeichnungFR = "Auswertungen erstellen FR", AAPBOBezeichnungIT = "Auswertungen erstellen IT", AAPBOBezeichnungEN = "Auswertungen erstellen EN" });

        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 60, AAPMEModulElementID = 604000, AAPBEBerechtigungsObjID = 604000, AAPBOBezeichnungDE = "Elektronische Lohndatenmeldung erstellen", AAPBOBezeichnungFR = "Elektronische Lohndatenmeldung erstellen FR", AAPBOBezeichnungIT = "Elektronische Lohndatenmeldung erstellen IT", AAPBOBezeichnungEN = "Elektronische Lohndatenmeldung erstellen EN" });

        // Element 605000 has two objects: 605000 for creating a backup and 605010 for restoring
        // one.
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 60, AAPMEModulElementID = 605000, AAPBEBerechtigungsObjID = 605000, AAPBOBezeichnungDE = "Datensicherung erstellen", AAPBOBezeichnungFR = "Datensicherung erstellen FR", AAPBOBezeichnungIT = "Datensicherung erstellen IT", AAPBOBezeichnungEN = "Datensicherung erstellen EN" });
        apmoAAPMOBerechtigungsObjektListe.Add(new AAPMOBerechtigungsObjekt { AAPMOModulID = 60, AAPMEModulElementID = 605000, AAPBEBerechtigungsObjID = 605010, AAPBOBezeichnungDE = "Datensicherung zurückholen", AAPBOBezeichnungFR = "Datensicherung zurückholen FR", AAPBOBezeichnungIT = "Datensicherung zurückholen IT", AAPBOBezeichnungEN = "Datensicherung zurückholen EN" });


        // All permission objects, from Center through Lohn, are inserted together in one
        // InsertList call.
        if (apmoAAPMOBerechtigungsObjektListe.Count > 0)
        {
          AAPDBBerechtigungsObjekt.InsertList(pContextApplikation, apmoAAPMOBerechtigungsObjektListe);
        }

        // Reached only when InsertList returned without throwing; in the failure case the trace
        // shows the error message instead.
        AALGlobalLog.Write(TraceLevel.Info, AOResource.TRC_DBApplikation_Ende_InitalisierungBerechtgungsObjekteCenter, false, "");

      }
      catch (Exception ex)
      {
        // Only the message is logged here; the exception itself goes back to the caller through
        // the rethrow.
        AALGlobalLog.Write(TraceLevel.Error, ex.Message, true, "");
        throw;
      }

    }

    /// <summary>Initialisierung Master-Sicherheitsgruppe</summary>
    private static AAPMOSicherheitsGruppe InitialisierenAPDB_AAPSicherheitsGruppeAdmin(AOApplikationContextCore pContextApplikation)
    {
      //Start --> Initialisierung Master-Sicherheitsgruppe
      AALGlobalLog.Write(TraceLevel.Info, AOResource.TRC_DBApplikation_Start_InitalisierungMasterSicherheitsgruppe, false, "");

      // The start message above is written outside the try, so it is logged even if creating or
      // inserting the group fails.
      try
      {

        // AAPSGAdmin and AAPSGStatus are both set to true; no ID is assigned here.
        AAPMOSicherheitsGruppe apmoAAPMOSicherheitsGruppeAdmin = new AAPMOSicherheitsGruppe()
        {
          AAPSGBezeichnung = "Admin Sicherheitsgruppe (alle Berechtigungen)",
          AAPSGStatus = true,
          AAPSGAdmin = true
        };
        // The group is inserted through the same context the other seed methods receive.
        AAPDBSicherheitsGruppe.Insert(pContextApplikation, apmoAAPMOSicherheitsGruppeAdmin);

        // Unlike the other methods in this file, this one calls SaveChanges itself, right after
        // the insert and before returning the group.
        pContextApplikation.SaveChanges();

        AALGlobalLog.Write(TraceLevel.Info, AOResource.TRC_DBApplikation_Ende_InitalisierungMasterSicherheitsgruppe, false, "");

        // The returned object is the same instance that was passed to Insert and SaveChanges.
        return apmoAAPMOSicherheitsGruppeAdmin;
      }
      catch (IOException ex)
      {
        // Only IOException is caught: it is logged and the method falls through to return null,
        // while any other exception propagates without being logged here.
        AALGlobalLog.Write(TraceLevel.Error, ex.Message, true, "");
      }


      // A null return is how callers see an IOException, so any code that uses the admin group
      // must check for null before using it.
      return null;

    }
    #endregion
  }
}
