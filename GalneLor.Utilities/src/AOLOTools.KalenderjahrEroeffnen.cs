/*
 * Opens a new payroll calendar year in a client's wage database and reports the outcome in an
 * AALStrukVerarbeitung. That result's Abbruch flag and message list are the only state the steps
 * share. Control runs top to bottom through guarded stages: check the input, derive the source
 * business year, check and insert the year, open the billing periods, then either import wage
 * types from XML on first capture or copy several record groups from the source year. Each stage
 * after the first runs only while Abbruch is false, so the first refusal or failure skips every
 * later stage. Exceptions are caught per stage, logged and turned into Abbruch, except in the
 * billing-period call, which has no handler here.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;


namespace GalneLor.Utilities
{
    public static partial class AOLOTools
    {

        #region -------------------- Methoden --------------------


        #region --------- Kalenderjahr eröffnen ---------

        /// <summary>
        /// Kalenderjahr eröffnen
        /// </summary>
        /// <param name="pContextMandantLohn"> Datenbankkontext MandantLohndaten (AOMandantLohnContextCore) </param>
        /// <param name="pKalenderjahrEroeffnen"> KalenderjahrEroeffnen </param>
        /// <returns> Struktur für die semantische Verarbeitung der Datenbankanfrage </returns>
        #region -- AOLOTools.KalenderjahrEroeffnen() --

        public static AALStrukVerarbeitung KalenderjahrEroeffnen(AOMandantLohnContextCore pContextMandantLohn, ALOStrukturKalenderjahrEroeffnen pKalenderjahrEroeffnen)
        {
            //Start Initialisierung

            #region -- Variabeln --
            
            AALStrukVerarbeitung strukVerarbeitung = new AALStrukVerarbeitung();

            // Target year taken from the passed year model; it stays 0 only when the null check
            // below aborts, and then no later stage reads it.
            int KJahr = 0;                           // Das Kalenderjahr
            // Source year that every copy stage reads from and that the previous-year check probes
            // for; it is not used on first capture.
            int GeschaeftsJahr = 0;                // Das Kalenderjahr des Geschäftsjahres
            // True when the database reports no business year at all. It selects the XML import
            // path instead of the copy path, and it exempts the run from the previous-year check.
            bool bErstErfassung = false;     // Ersterfasung (Keine anderen Kalenderjahr auf der Datenbank vorhanden.

            #endregion -- Variabeln --



            //Ende Initialiserung

            #region -- Prüfung Startbedingungen --

            // Startmeldung in die Meldungsliste schreiben.
            strukVerarbeitung.ListMessages.Add("Start Kalenderjahr eröffnen");

            // Without this guard, reading Jahr.AMAKJJahr below would throw; setting Abbruch here
            // makes every later guarded stage skip, so the method returns with only the start,
            // error and end messages.
            if (pKalenderjahrEroeffnen.Jahr == null)
            {
                // This message is the only explanation the caller gets for the abort, because this
                // stage adds a message instead of logging.
                strukVerarbeitung.ListMessages.Add("Das übergebene Kalenderjahr hat keinen Wert (Null)");
                // bErstErfassung stays false on this path, so the follow-up block is entered, but
                // each of its stages checks Abbruch first and does nothing.
                strukVerarbeitung.Abbruch = true;
            }

            #endregion -- Prüfung Startbedingungen --



            #region -- Werte zuweisen --

            // Derives the source year only for valid input, so that KJahr and GeschaeftsJahr are
            // set before the existence checks use them.
            if (strukVerarbeitung.Abbruch == false)
            {
                //Zugewiesen Werte für das Kalenderjahr
                KJahr = pKalenderjahrEroeffnen.Jahr.AMAKJJahr; // Das Kalenderjahr; welche auszuführen ist.
                // Ermittlung, ob es das erste Kalenderjahr ist, welches erfasst wird.                                                                             
                int iGeschaeftsJahr = AMADBLOKalenderjahr.SelectHoechsteGeschaeftsJahr(pContextMandantLohn);

                // A highest business year of 0 is treated as "no year exists yet", which switches
                // to first capture.
                if (iGeschaeftsJahr == 0)
                {
                    // Marks first capture, which later bypasses the previous-year check and
                    // chooses the XML wage-type import over the copy stages.
                    bErstErfassung = true;
                    // Left at 0 on purpose: on first capture no copy stage runs and the
                    // previous-year probe is skipped, so this value is never looked up.
                    GeschaeftsJahr = 0;

                    // On first capture there is no earlier year to copy wage types from. A request
                    // to take over wage types is therefore turned into a request for the XML
                    // import, which the first-capture stage below checks.
                    if (pKalenderjahrEroeffnen.UebernahmeLohnarten == true)
                    {
                        if (pKalenderjahrEroeffnen.UebernahmeLohnartenXML == false)
                        {
                            // Changes the caller's options object in place, so the caller sees
                            // UebernahmeLohnartenXML as true after the call.
                            pKalenderjahrEroeffnen.UebernahmeLohnartenXML = true;
                        }
                    }
                }
                else
                {
                    // Follow-up capture: the year must later find its source year on the database,
                    // or the stage after the insert aborts.
                    bErstErfassung = false;
                    //Prüfen des übergebene Jahr grösser ist als das Geschäftsjahr, ist dies der Fall,
                    // wird das letzte Geschäftsjahr übernommen 
                    if (KJahr > iGeschaeftsJahr)
                    {
                        // Opening a year after the highest one copies from the directly preceding
                        // year. Example: highest 2024, KJahr 2025 gives 2024. KJahr 2027 gives
                        // 2026, which the previous-year probe below does not find unless it
                        // exists, so the run aborts with "Es ist kein Vorjahr vorhanden."
                        GeschaeftsJahr = pKalenderjahrEroeffnen.Jahr.AMAKJJahr - 1;
                    }
                    else
                    {
                        // For a year at or below the highest one, the source year is whatever
                        // SelectTiefstesGeschaeftsJahr returns. If KJahr itself already exists,
                        // the duplicate check below aborts before this value is used.
                        GeschaeftsJahr = AMADBLOKalenderjahr.SelectTiefstesGeschaeftsJahr(pContextMandantLohn);
                    }
                }
            }

            #endregion -- Werte zuweisen --
            


            #region -- Das Kalenderjahr eröffnen --

            // Inserts the year row only after two checks: the year must not already exist, and on
            // follow-up capture the source year must exist. Either refusal sets Abbruch and stops
            // all later stages.
            if (strukVerarbeitung.Abbruch == false)
            {
                // Any exception from the lookups or the insert is caught here, so the method never
                // throws from this stage. The caller learns of it only through Abbruch and the
                // log.
                try
                {
                    //Prüfen, ob das übergebene Kalenderjahr bereits auf der Datenbank vorhanden ist.
                    AMAMOLOKalenderjahr? modelKalenderjahr = AMADBLOKalenderjahr.SelectOne(pContextMandantLohn, pKalenderjahrEroeffnen.Jahr);

                    // A found row means the year is already open. Refusing here keeps a second run
                    // for the same year from duplicating it and all of its copied data.
                    if ((modelKalenderjahr != default(AMAMOLOKalenderjahr)) && (modelKalenderjahr != null))
                    {
                        // Message for the duplicate case; Abbruch below stops the billing periods
                        // and every copy stage.
                        strukVerarbeitung.ListMessages.Add("Das Kalenderjahr ist auf der Datenbank bereits vorhanden.");
                        strukVerarbeitung.Abbruch = true;
                    }
                    else if (!bErstErfassung && AMADBLOKalenderjahr.SelectOne(pContextMandantLohn,
                                 new AMAMOLOKalenderjahr() { AMAKJJahr = GeschaeftsJahr, AMAKJBezeichnung = string.Empty }) == null)
                    {
                        // Reached when the probe for GeschaeftsJahr, which carries only that year,
                        // returns null on a follow-up capture. Nothing has been inserted yet at
                        // this point.
                        strukVerarbeitung.ListMessages.Add("Es ist kein Vorjahr vorhanden.");
                        strukVerarbeitung.Abbruch = true;
                    }
                    else
                    {
                        //Kalenderjahr wird auf der Datenbank zugefügt.

                        AMADBLOKalenderjahr.Insert(pContextMandantLohn, pKalenderjahrEroeffnen.Jahr);
                        // Reached only when Insert returned without throwing. If Insert throws,
                        // the catch below sets Abbruch and this message is not added.
                        strukVerarbeitung.ListMessages.Add("Das Kalenderjahr wurde erfolgreich in die Datenbank eingefügt.");
                    }
                }
                catch (System.Exception ex)
                {
                    // Logs the innermost exception text instead of adding a message, so
                    // ListMessages shows no reason for this failure.
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    // Stops every later stage. Rows already written by the steps before are not
                    // removed by this method; it has no rollback code.
                    strukVerarbeitung.Abbruch = true;
                }
            }

            #endregion -- Das Kalenderjahr eröffnen --



            #region -- Alle Abrechungsperioden für das Kalenderjahr erstellen --

            // Runs for both first and follow-up capture, after the year row exists, so the periods
            // are created for a year that is already stored.
            if (strukVerarbeitung.Abbruch == false)
            {
                strukVerarbeitung.ListMessages.Add("Start Erröffnung der Abrechungsperioden.");
                // This call has no try/catch here, so an exception from it leaves this method and
                // the later stages and the end message do not run.
                AbrechungsperiodenEroeffnen(pContextMandantLohn, KJahr);
                // Added only when the period call returned normally; Abbruch is not changed by
                // this stage.
                strukVerarbeitung.ListMessages.Add("Ende Erröffnung der Abrechungsperioden.");
            }

            #endregion -- Alle Abrechungsperioden für das Kalenderjahr erstellen --



            #region -- Wenn es die Ersterfassung ist, die Standard-Lohnarten für Mitarbeiter eintragen --

            // First-capture stage: fills the wage types from XML for the new year, because there
            // is no source year to copy from.
            if (strukVerarbeitung.Abbruch == false)
            {
                // Prüfung Ersterfassung des eingegeben Kalenderjahr.
                if (bErstErfassung == true)
                {
                    // Update der Lohnarten von XML-Datei auf die Datenbank
                    if (pKalenderjahrEroeffnen.UebernahmeLohnartenXML == true)
                    {
                        // Runs only when UebernahmeLohnartenXML is true, either as passed by the
                        // caller or as forced earlier when UebernahmeLohnarten was set.
                        try
                        {
                            // Writes wage types keyed by KJahr. The XML import and the copy stages
                            // exclude each other, because both depend on bErstErfassung.
                            InitialisierenMADB_Lohnarten(pContextMandantLohn, KJahr);
                        }
                        catch (System.Exception ex)
                        {
                            // Same handling as the other stages: the base exception goes to the
                            // log and Abbruch is set. No message is added, and nothing after this
                            // stage depends on Abbruch on the first-capture path except the
                            // return.
                            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                            // On first capture, Abbruch set here only affects the value the caller
                            // sees, because the copy block below is skipped anyway.
                            strukVerarbeitung.Abbruch = true;
                        }
                    }
                }
            }

            #endregion -- Wenn es die Ersterfassung ist, die Standard-Lohnarten für Mitarbeiter eintragen --



            #region -- Wenn es eine Folgeerfassung ist, Übernehmen der Daten aus dem vorgängigen Kalenderjahr. --

            // This block has no Abbruch guard of its own; each stage inside checks Abbruch itself,
            // so it runs strictly in order and stops at the first failure.
            if (!bErstErfassung)
            {
                #region -- Mitarbeiter-Lohnjahr aus Vorjahr übernehmen --

                // Copies the employee pay-year rows. Unlike the later stages, this one depends on
                // no option flag, so it runs on every follow-up capture that has not aborted.
                if (strukVerarbeitung.Abbruch == false)
                {
                    // Progress messages are added in pairs around each stage; a stage that fails
                    // still adds its closing message after the catch.
                    strukVerarbeitung.ListMessages.Add("Start der Übernahme der Mitarbeiter-Lohnjahr aus dem Vorjahr.");

                    // Mitarbeiter-Lohnjahr aus dem Vorjahr holen.
                    try
                    {
                        // Alle Mitarbeiter-Lohnjahr-Einträge des Vorjahres holen.
                        ObservableCollection<AMAMOLOMitarbeiterLohnjahr> olAlleLohnProtoypen = AMADBLOMitarbeiterLohnjahr.SelectAlleLohnjahr(pContextMandantLohn, GeschaeftsJahr);

                        // Collects the rewritten rows so they can be inserted in one InsertList
                        // call instead of one by one.
                        List<AMAMOLOMitarbeiterLohnjahr> listlohnarten = new List<AMAMOLOMitarbeiterLohnjahr>();
                        // An empty source year gives an empty list, and the stage then only
                        // reports that nothing was taken over.
                        foreach (AMAMOLOMitarbeiterLohnjahr modellohnart in olAlleLohnProtoypen)
                        {
                            // The loaded objects are changed in place rather than copied; setting
                            // the new year is what moves them to KJahr when they are inserted.
                            modellohnart.AMAKJJahr = KJahr;

                            //Historie setzen
                            ADBHistorie modelHistorie = ADBHistorie.SetHistorieForInsert();
                            // Each row gets a new history stamp from SetHistorieForInsert, so
                            // creator and dates describe this run instead of the source year's
                            // rows.
                            modellohnart.AHIErsteller = modelHistorie.AHIErsteller;
                            modellohnart.AHIErstellDatum = modelHistorie.AHIErstellDatum;
                            modellohnart.AHIAenderer = modelHistorie.AHIAenderer;
                            modellohnart.AHIAenderungsDatum = modelHistorie.AHIAenderungsDatum;

                            // One entry per source row; duplicates in the source would be inserted
                            // as duplicates.
                            listlohnarten.Add(modellohnart);
                        }

                        // The insert runs only for a non-empty list. Example: 12 source rows give
                        // one InsertList call and the message "Es wurden 12 …".
                        if (listlohnarten.Count > 0)
                        {
                            AMADBLOMitarbeiterLohnjahr.InsertList(pContextMandantLohn, listlohnarten, true);
                            // The count is the list size, that is, the number of rows passed to
                            // InsertList.
                            strukVerarbeitung.ListMessages.Add($"Es wurden {listlohnarten.Count} Mitarbeiter-Lohnjahr-Angaben aus dem Vorjahr übernommen.");
                        }
                        else
                        {
                            // An empty source year is not an error: Abbruch stays false and the
                            // later stages still run.
                            strukVerarbeitung.ListMessages.Add($"Es sind keine Mitarbeiter-Lohnjahr-Angaben aus dem Vorjahr vorhanden, daher wurden keine " +
                                                               $"Mitarbeiter-Lohnjahr-Angaben übernommen.");
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // A failing select or insert stops every later copy stage through Abbruch;
                        // pay-year rows already written by InsertList are not removed here.
                        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                        strukVerarbeitung.Abbruch = true;
                    }

                    strukVerarbeitung.ListMessages.Add("Ende der Übernahme der Lohnarten aus dem Vorjahr.");
                }

                #endregion -- Mitarbeiter-Lohnjahr aus Vorjahr übernehmen --



                #region -- Lohnarten aus Vorjahr  übernehmen --

                // Copies the wage types of the source year, including their language rows, when
                // the caller asked for it.
                if (strukVerarbeitung.Abbruch == false)
                {
                    // Prüfen, ob die Lohnarten aus dem Vorjahr übernommen werden sollen.
                    // Wenn ja, diese aus dem Vorjahr lesen, anpassen auf das neue Jahr und auf die Datenbank
                    if (pKalenderjahrEroeffnen.UebernahmeLohnarten == true)
                    {
                        // Skipped as a whole, messages included, when UebernahmeLohnarten is
                        // false.
                        strukVerarbeitung.ListMessages.Add("Start der Übernahme der Lohnarten aus dem Vorjahr.");

                        // Lohnarten aus dem Vorjahr holen.
                        try
                        {
                            // The loaded wage types carry their LohnartSprache children, which are
                            // rewritten below and inserted together with their parent.
                            ObservableCollection<AMAMOLOLohnart> ModelLohnartList = AMADBLOLohnart.SelectAllIncludeNoTracking(pContextMandantLohn, GeschaeftsJahr);

                            // Das aktuelle Jahr der Lohnart muss auf das neue Kalenderjahr geändert werden.
                            List<AMAMOLOLohnart> NeueListLohnart = new List<AMAMOLOLohnart>();
                            // Same pattern as above: change the year, stamp the history, collect,
                            // then insert once.
                            foreach (AMAMOLOLohnart modellohnart in ModelLohnartList)
                            {
                                // The parent's year is set first; the language rows below get the
                                // same KJahr so that parent and children belong to one year.
                                modellohnart.AMAKJJahr = KJahr;

                                //Historie setzen
                                ADBHistorie modelHistorie = ADBHistorie.SetHistorieForInsert();
                                // Each wage type gets a new stamp, so it no longer keeps the
                                // source year's creator and dates.
                                modellohnart.AHIErsteller = modelHistorie.AHIErsteller;
                                modellohnart.AHIErstellDatum = modelHistorie.AHIErstellDatum;
                                modellohnart.AHIAenderer = modelHistorie.AHIAenderer;
                                modellohnart.AHIAenderungsDatum = modelHistorie.AHIAenderungsDatum;

                                // Prüfen ob Liste mit Lohnartsprachen vorhanden sind
                                if (modellohnart.LohnartSprache != null)
                                {
                                    // Only reached when the child list is not null. Each language
                                    // row gets its own stamp, taken separately from the parent's.
                                    foreach (AMAMOLOLohnartSprache lohnartsprache in modellohnart.LohnartSprache)
                                    {
                                        // Language rows would otherwise keep the source year.
                                        lohnartsprache.AMAKJJahr = KJahr;

                                        //Historie setzen
                                        ADBHistorie modelHistorieLohnartSprache = ADBHistorie.SetHistorieForInsert();
                                        // Stamps the language row with its own history object,
                                        // separate from its parent's.
                                        lohnartsprache.AHIErsteller = modelHistorieLohnartSprache.AHIErsteller;
                                        lohnartsprache.AHIErstellDatum = modelHistorieLohnartSprache.AHIErstellDatum;
                                        lohnartsprache.AHIAenderer = modelHistorieLohnartSprache.AHIAenderer;
                                        lohnartsprache.AHIAenderungsDatum = modelHistorieLohnartSprache.AHIAenderungsDatum;
                                    }
                                }

                                // Lohnart-Modeleinträge zu Liste zuweisen
                                NeueListLohnart.Add(modellohnart);
                            }

                            // Prüfen ob die NeueList von Lohnarten gefüllt ist, wenn ja einlesen.
                            if (NeueListLohnart.Count > 0)
                            {
                                // Inserts the wage types together with the rewritten child rows
                                // attached to them.
                                AMADBLOLohnart.InsertList(pContextMandantLohn, NeueListLohnart, true);
                                strukVerarbeitung.ListMessages.Add($"Es wurden {NeueListLohnart.Count} Lohnarten aus dem Vorjahr übernommen.");
                            }
                            else
                            {
                                // An empty source year leaves Abbruch false, so the assignment and
                                // insurance stages still run.
                                strukVerarbeitung.ListMessages.Add($"Es sind keine Lohnarten aus dem Vorjahr vorhanden, daher wurden keine Lohnarten übernommen.");
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // Logged and turned into Abbruch; any later stage, including the
                            // employee wage-type assignments, is then skipped.
                            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                            strukVerarbeitung.Abbruch = true;
                        }

                        // Added after both success and failure, because it sits outside the try.
                        strukVerarbeitung.ListMessages.Add("Ende der Übernahme der Lohnarten aus dem Vorjahr.");
                    }
                }

                #endregion -- Lohnarten aus Vorjahr  übernehmen --



                #region -- Lohnartenzuteilung von Mitarbeiter aus Vorjahr  übernehmen --

                // Copies employee-to-wage-type assignments. This is only done on request, and only
                // for the rows that SelectAllNurAktivInclude returns for the status filter.
                if (strukVerarbeitung.Abbruch == false)
                {
                    // Skipped, messages included, when UebernahmeMitarbeiterLohnarten is false.
                    if (pKalenderjahrEroeffnen.UebernahmeMitarbeiterLohnarten == true)
                    {
                        // Opening message of this stage.
                        strukVerarbeitung.ListMessages.Add("Start der Übernahme der Mitarbeiter-Lohnartenzuteilung aus dem Vorjahr.");

                        // Mitarbeiter-Lohnartenzuteilung aus dem Vorjahr holen.
                        try
                        {
                            // A null UebernahmeMitarbeiterStatus is passed as the default value of
                            // its underlying type, through GetValueOrDefault.
                            ObservableCollection<AMAMOLOMitarbeiterLA> ModelMALohnartList = AMADBLOMitarbeiterLA.SelectAllNurAktivInclude(pContextMandantLohn, GeschaeftsJahr, pKalenderjahrEroeffnen.UebernahmeMitarbeiterStatus.GetValueOrDefault());

                            // Das aktuelle Jahr der Lohnart muss auf das neue Kalenderjahr geändert werden.
                            List<AMAMOLOMitarbeiterLA> NeueListMALohnart = new List<AMAMOLOMitarbeiterLA>();
                            // Each loaded assignment is rewritten in place and collected for a
                            // single insert.
                            foreach (AMAMOLOMitarbeiterLA modelMitarbeiterLA in ModelMALohnartList)
                            {
                                // The assignment moves to the new year; what it refers to is left
                                // as loaded.
                                modelMitarbeiterLA.AMAKJJahr = KJahr;

                                //Historie setzen
                                ADBHistorie modelHistorie = ADBHistorie.SetHistorieForInsert();
                                modelMitarbeiterLA.AHIErsteller = modelHistorie.AHIErsteller;
                                modelMitarbeiterLA.AHIErstellDatum = modelHistorie.AHIErstellDatum;
                                modelMitarbeiterLA.AHIAenderer = modelHistorie.AHIAenderer;
                                modelMitarbeiterLA.AHIAenderungsDatum = modelHistorie.AHIAenderungsDatum;

                                // Mitarbeiter-Lohnart-Modeleinträge zu Liste zuweisen
                                NeueListMALohnart.Add(modelMitarbeiterLA);
                            }

                            // Prüfen ob die NeueList von Lohnarten gefüllt ist, wenn ja einlesen.
                            if (NeueListMALohnart.Count > 0)
                            {
                                // Written only when at least one assignment was loaded; otherwise
                                // the stage just reports that there was none.
                                AMADBLOMitarbeiterLA.InsertList(pContextMandantLohn, NeueListMALohnart, true);
                                strukVerarbeitung.ListMessages.Add($"Es wurden {NeueListMALohnart.Count} Mitarbeiter-Lohnartenzuordnungen aus dem Vorjahr übernommen.");
                            }
                            else
                            {
                                strukVerarbeitung.ListMessages.Add($"Es sind keine Mitarbeiter-Lohnartenzuordnungen aus dem Vorjahr vorhanden, daher wurden keine " +
                                                                   $"Mitarbeiter-Lohnartenzuordnungen übernommen.");
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // Failure here stops the insurance, account plan and QST stages.
                            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                            strukVerarbeitung.Abbruch = true;
                        }

                        strukVerarbeitung.ListMessages.Add("Ende der Übernahme der Mitarbeiter-Lohnartenzuteilung aus dem Vorjahr.");
                    }
                }

                #endregion -- Lohnartenzuteilung von Mitarbeiter aus Vorjahr übernehmen --



                #region -- Versicherungen aus Vorjahr  übernehmen --

                // Copies the insurances of the source year and resets some of their year-dependent
                // values from the default values for KJahr.
                if (strukVerarbeitung.Abbruch == false)
                {
                    // Prüfen, ob die Versicherungen aus dem Vorjahr übernommen werden sollen.
                    // Wenn ja, diese aus dem Vorjahr lesen, anpassen auf das neue Jahr und auf die Datenbank
                    if (pKalenderjahrEroeffnen.UebernahmeVersicherungen == true)
                    {
                        // Runs only when UebernahmeVersicherungen is true.
                        strukVerarbeitung.ListMessages.Add("Start der Übernahme der Versicherungen aus dem Vorjahr.");

                        // Versicherungen aus dem Vorjahr holen.
                        try
                        {
                            // Source rows for GeschaeftsJahr; the detail, BVG and FAK lists read
                            // below are used only if they are filled on these objects.
                            ObservableCollection<AMAMOLOVersicherung> ModelVersicherungList = AMADBLOVersicherung.SelectAll(pContextMandantLohn, GeschaeftsJahr);

                            // Das aktuelle Jahr der Versicherungen muss auf das neue Kalenderjahr geändert werden.
                            List<AMAMOLOVersicherung> NeueListVersicherung = new List<AMAMOLOVersicherung>();
                            // For each insurance: set the year, refresh year-dependent values by
                            // type, stamp the history, then rewrite the details and FAK rates.
                            foreach (AMAMOLOVersicherung modelversicheurng in ModelVersicherungList)
                            {
                                // The year is set before the default lookups, which are also keyed
                                // by KJahr.
                                modelversicheurng.AMAKJJahr = KJahr;

                                //Partnerwerte anhand des Vorgabenwert-Model gem. des neuen Jahr initialisieren
                                if (modelversicheurng.AMAVEVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHVALV)
                                {
                                    // For the AHVALV type, age limits, contribution rates,
                                    // allowance and wage ceilings are replaced by the defaults for
                                    // KJahr. Fields not listed below keep the source year's
                                    // values.
                                    AMAMOLOVersicherung modelVersicherungWerte = AOUTools.GetAHVALVVorgabetWerte(KJahr);
                                    modelversicheurng.AMAVEAHVMannAlterAb = modelVersicherungWerte.AMAVEAHVMannAlterAb;
                                    modelversicheurng.AMAVEAHVMannAlterBis = modelVersicherungWerte.AMAVEAHVMannAlterBis;
                                    modelversicheurng.AMAVEAHVFrauAlterAb = modelVersicherungWerte.AMAVEAHVFrauAlterAb;
                                    modelversicheurng.AMAVEAHVFrauAlterBis = modelVersicherungWerte.AMAVEAHVFrauAlterBis;
                                    modelversicheurng.AMAVEAHVBeitragAN = modelVersicherungWerte.AMAVEAHVBeitragAN;
                                    modelversicheurng.AMAVEAHVBeitragAG = modelVersicherungWerte.AMAVEAHVBeitragAG;
                                    modelversicheurng.AMAVEAHVFreiBetragProJahr = modelVersicherungWerte.AMAVEAHVFreiBetragProJahr;
                                    modelversicheurng.AMAVEALVBeitragAN = modelVersicherungWerte.AMAVEALVBeitragAN;
                                    modelversicheurng.AMAVEALVBeitragAG = modelVersicherungWerte.AMAVEALVBeitragAG;
                                    modelversicheurng.AMAVEALVHoechstLohnVonProJahr = modelVersicherungWerte.AMAVEALVHoechstLohnVonProJahr;
                                    modelversicheurng.AMAVEALVHoechstLohnBisProJahr = modelVersicherungWerte.AMAVEALVHoechstLohnBisProJahr;
                                    modelversicheurng.AMAVEALVZBeitragAktiv = modelVersicherungWerte.AMAVEALVZBeitragAktiv;
                                    modelversicheurng.AMAVEALVZObergrenzeAktiv = modelVersicherungWerte.AMAVEALVZObergrenzeAktiv;
                                    modelversicheurng.AMAVEALVZBeitragAN = modelVersicherungWerte.AMAVEALVZBeitragAN;
                                    modelversicheurng.AMAVEALVZBeitragAG = modelVersicherungWerte.AMAVEALVZBeitragAG;
                                    modelversicheurng.AMAVEALVZHoechstLohnVonProJahr = modelVersicherungWerte.AMAVEALVZHoechstLohnVonProJahr;
                                    modelversicheurng.AMAVEALVZHoechstLohnBisProJahr = modelVersicherungWerte.AMAVEALVZHoechstLohnBisProJahr;
                                }

                                //Bei der Unfall-Versicherung die UVG-Vorgabewerte des neuen Jahres initialisieren
                                if (modelversicheurng.AMAVEVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG)
                                {
                                    // For UVG, only the two wage-ceiling fields are taken from the
                                    // year's defaults; everything else is carried over.
                                    AMAMOLOVersicherung modelVersicherungWerte = AOUTools.GetUVGVorgabetWerte(KJahr);
                                    modelversicheurng.AMAVEUVGHoechstLohnVonProJahr = modelVersicherungWerte.AMAVEUVGHoechstLohnVonProJahr;
                                    modelversicheurng.AMAVEUVGHoechstLohnBisProJahr = modelVersicherungWerte.AMAVEUVGHoechstLohnBisProJahr;
                                }

                                //Historie setzen
                                ADBHistorie modelHistorie = ADBHistorie.SetHistorieForInsert();
                                // Parent stamp; details and FAK rates get their own stamps below.
                                modelversicheurng.AHIErsteller = modelHistorie.AHIErsteller;
                                modelversicheurng.AHIErstellDatum = modelHistorie.AHIErstellDatum;
                                modelversicheurng.AHIAenderer = modelHistorie.AHIAenderer;
                                modelversicheurng.AHIAenderungsDatum = modelHistorie.AHIAenderungsDatum;

                                // Prüfen ob Versicherungsdetails vorhanden sind
                                if (modelversicheurng.AMAMOListVersicherungDetail != null)
                                {
                                    // Each detail is moved to KJahr and stamped. For BVG
                                    // insurances some details also carry sub-rows, handled below.
                                    foreach (AMAMOLOVersicherungDetail modeldetailversicheurng in modelversicheurng.AMAMOListVersicherungDetail)
                                    {
                                        // The detail's year must match its parent's new year.
                                        modeldetailversicheurng.AMAKJJahr = KJahr;

                                        //Historie setzen
                                        ADBHistorie modelHistorieVersicherung = ADBHistorie.SetHistorieForInsert();
                                        // This detail stamp is also reused for the detail's BVG
                                        // sub-rows below.
                                        modeldetailversicheurng.AHIErsteller = modelHistorieVersicherung.AHIErsteller;
                                        modeldetailversicheurng.AHIErstellDatum = modelHistorieVersicherung.AHIErstellDatum;
                                        modeldetailversicheurng.AHIAenderer = modelHistorieVersicherung.AHIAenderer;
                                        modeldetailversicheurng.AHIAenderungsDatum = modelHistorieVersicherung.AHIAenderungsDatum;

                                        // Prüfen ob man bei einer PK-Versicherung ist
                                        if (modelversicheurng.AMAVEVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG)
                                        {
                                            // BVG sub-rows are rewritten only when the detail's
                                            // contribution type is BerechneterBeitrag and the
                                            // sub-list has entries; for other details the sub-list
                                            // is left as loaded.
                                            if (modeldetailversicheurng.AMAVEDBVGBeitragsArt == (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.BerechneterBeitrag && modeldetailversicheurng.AMAMOListVersicherungDetailBVG != null && modeldetailversicheurng.AMAMOListVersicherungDetailBVG.Count > 0)
                                            {
                                                //Detail-View-Werte zuweisen
                                                foreach (AMAMOLOVersicherungDetailBVG versicherungdetailBvg in modeldetailversicheurng.AMAMOListVersicherungDetailBVG)
                                                {
                                                    // Sub-rows take the new year and share their
                                                    // detail's history stamp instead of getting a new
                                                    // one.
                                                    versicherungdetailBvg.AMAKJJahr = KJahr;

                                                    //Historie setzen
                                                    versicherungdetailBvg.AHIErsteller = modelHistorieVersicherung.AHIErsteller;
                                                    versicherungdetailBvg.AHIErstellDatum = modelHistorieVersicherung.AHIErstellDatum;
                                                    versicherungdetailBvg.AHIAenderer = modelHistorieVersicherung.AHIAenderer;
                                                    versicherungdetailBvg.AHIAenderungsDatum = modelHistorieVersicherung.AHIAenderungsDatum;
                                                }
                                            }
                                        }
                                    }
                                }

                                // Prüfen ob die Versicherungen eine Liste mit FAKAnsätzen enthält.
                                if (modelversicheurng.AMAMOListVersicherungFAKAnsatz != null)
                                {
                                    // FAK rates, when present, are moved to KJahr and each gets
                                    // its own stamp.
                                    foreach (AMAMOLOVersicherungFAKAnsatz modelFAKAnsatzVersicherung in modelversicheurng.AMAMOListVersicherungFAKAnsatz)
                                    {
                                        // Without this, the rates would keep the source year while
                                        // their insurance moves to KJahr.
                                        modelFAKAnsatzVersicherung.AMAKJJahr = KJahr;

                                        //Historie setzen
                                        ADBHistorie modelHistorieFAKAnsatzVersicherung = ADBHistorie.SetHistorieForInsert();
                                        modelFAKAnsatzVersicherung.AHIErsteller = modelHistorieFAKAnsatzVersicherung.AHIErsteller;
                                        modelFAKAnsatzVersicherung.AHIErstellDatum = modelHistorieFAKAnsatzVersicherung.AHIErstellDatum;
                                        modelFAKAnsatzVersicherung.AHIAenderer = modelHistorieFAKAnsatzVersicherung.AHIAenderer;
                                        modelFAKAnsatzVersicherung.AHIAenderungsDatum = modelHistorieFAKAnsatzVersicherung.AHIAenderungsDatum;
                                    }
                                }

                                // Versicherung-Modeleinträge zu Liste zuweisen
                                NeueListVersicherung.Add(modelversicheurng);
                            }

                            // Prüfen ob die NeueList von Versicherungen gefüllt ist, wenn ja einlesen.
                            if (NeueListVersicherung.Count > 0)
                            {
                               // One insert for all insurances with the nested objects rewritten
                               // above.
                               AMADBLOVersicherung.InsertList(pContextMandantLohn, NeueListVersicherung, true);
                               strukVerarbeitung.ListMessages.Add($"Es wurden {NeueListVersicherung.Count} Versicherungen aus dem Vorjahr übernommen.");
                            }
                            else
                            {
                                strukVerarbeitung.ListMessages.Add($"Es sind keine Versicherungen aus dem Vorjahr vorhanden, daher wurden keine Versicherungen übernommen.");
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // Logged and turned into Abbruch; employee insurance assignments, the
                            // account plan and QST are then skipped.
                            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                            strukVerarbeitung.Abbruch = true;
                        }

                        strukVerarbeitung.ListMessages.Add("Ende der Übernahme der Versicherungen aus dem Vorjahr.");
                    }
                }

                #endregion -- Versicherungen aus Vorjahr  übernehmen --



                #region -- Mitarbeiter - Versicherungszuordnungsdaten aus Vorjahr  übernehmen --

                // Copies employee-to-insurance assignments on request, filtered the same way as
                // the wage-type assignments.
                if (strukVerarbeitung.Abbruch == false)
                {
                    // Skipped, messages included, when UebernahmeMitarbeiterVersicherungen is
                    // false.
                    if (pKalenderjahrEroeffnen.UebernahmeMitarbeiterVersicherungen == true)
                    {
                        strukVerarbeitung.ListMessages.Add("Start der Übernahme der Mitarbeiter-Versicherungszuordnungen aus dem Vorjahr.");

                        //  Mitarbeiter-Versicherungszuordnungen aus dem Vorjahr holen.
                        try
                        {
                            // Uses the same status filter value as the wage-type assignment stage,
                            // with null passed as the type's default value.
                            ObservableCollection<AMAMOLOMitarbeiterVersicherung> ObservableColleciton = AMADBLOMitarbeiterVersicherung.SelectAllNurAktivInclude(pContextMandantLohn, GeschaeftsJahr, pKalenderjahrEroeffnen.UebernahmeMitarbeiterStatus.GetValueOrDefault());

                            // Das aktuelle Jahr der Versicherungszuordnung muss auf das neue Kalenderjahr geändert werden.
                            List<AMAMOLOMitarbeiterVersicherung> ListMitarbeiterVersicherung = new List<AMAMOLOMitarbeiterVersicherung>();
                            foreach (AMAMOLOMitarbeiterVersicherung modelMitarbeiterVersicherung in ObservableColleciton)
                            {
                                // Moves the assignment to KJahr. This runs after the insurance
                                // stage, so the insurances of KJahr have already been written if
                                // that stage was requested.
                                modelMitarbeiterVersicherung.AMAKJJahr = KJahr;

                                //Historie setzen
                                ADBHistorie modelHistorie = ADBHistorie.SetHistorieForInsert();
                                modelMitarbeiterVersicherung.AHIErsteller = modelHistorie.AHIErsteller;
                                modelMitarbeiterVersicherung.AHIErstellDatum = modelHistorie.AHIErstellDatum;
                                modelMitarbeiterVersicherung.AHIAenderer = modelHistorie.AHIAenderer;
                                modelMitarbeiterVersicherung.AHIAenderungsDatum = modelHistorie.AHIAenderungsDatum;

                                // Mitarbeiter-Versicherung-Modeleinträge der neuen Liste zuweisen
                                ListMitarbeiterVersicherung.Add(modelMitarbeiterVersicherung);
                            }

                            // Prüfen ob die neue Liste gefüllt ist, wenn ja einlesen.
                            if (ListMitarbeiterVersicherung.Count > 0)
                            {
                                // Single insert of all rewritten assignments.
                                AMADBLOMitarbeiterVersicherung.InsertList(pContextMandantLohn, ListMitarbeiterVersicherung, true);
                                strukVerarbeitung.ListMessages.Add($"Es wurden {ListMitarbeiterVersicherung.Count} Mitarbeiter-Versicherungszuordnungen aus dem Vorjahr übernommen.");
                            }
                            else
                            {
                                strukVerarbeitung.ListMessages.Add($"Es sind keine Mitarbeiter-Versicherungszuordnungen aus dem Vorjahr vorhanden, daher wurden keine " +
                                                                   $"Mitarbeiter-Lohnartenzuordnungen übernommen.");
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // Logged and turned into Abbruch; the account plan and QST stages are
                            // then skipped.
                            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                            strukVerarbeitung.Abbruch = true;
                        }

                        strukVerarbeitung.ListMessages.Add("Ende der Übernahme der Mitarbeiter-Versicherungszuordnungen aus dem Vorjahr.");
                    }
                }

                #endregion -- Mitarbeiter - Versicherungszuordnungsdaten aus Vorjahr  übernehmen --



                #region -- Kontoplan - Kontendaten aus Vorjahr  übernehmen --

                // Copies the wage account plan from the source year when UebernahmeLohnKontoplan
                // is set.
                if (strukVerarbeitung.Abbruch == false)
                {
                    // Skipped, messages included, when the option is false.
                    if (pKalenderjahrEroeffnen.UebernahmeLohnKontoplan == true)
                    {
                        strukVerarbeitung.ListMessages.Add("Start der Übernahme des Loh-Kontoplans aus dem Vorjahr.");

                        // Holen des Kontoplans des Vorjahres.
                        try
                        {
                            // Reads all account rows for GeschaeftsJahr.
                            ObservableCollection<AMAMOLOKontoplanDritte> ModelVorjahrKontoplan = AMADBLOKontenplanDritte.SelectAll(pContextMandantLohn, GeschaeftsJahr);

                            // Das aktuelle Jahr des Kontoplans muss auf das neue Kalenderjahr gesetzt werden.
                            List<AMAMOLOKontoplanDritte> NeueKonten = new List<AMAMOLOKontoplanDritte>();
                            foreach (AMAMOLOKontoplanDritte modelkonto in ModelVorjahrKontoplan)
                            {
                                // Only the year and the history fields change; account numbers and
                                // every other field are carried over as loaded.
                                modelkonto.AMAKJJahr = KJahr;

                                //Historie setzen
                                ADBHistorie modelHistorie = ADBHistorie.SetHistorieForInsert();
                                modelkonto.AHIErsteller = modelHistorie.AHIErsteller;
                                modelkonto.AHIErstellDatum = modelHistorie.AHIErstellDatum;
                                modelkonto.AHIAenderer = modelHistorie.AHIAenderer;
                                modelkonto.AHIAenderungsDatum = modelHistorie.AHIAenderungsDatum;

                                // Aktuelle Konto an neue Liste übergeben
                                NeueKonten.Add(modelkonto);
                            }

                            // Prüfen ob die NeueKonten Liste gefüllt ist, wenn ja einlesen.
                            if (NeueKonten.Count > 0)
                            {
                                // Called with two arguments, unlike the other InsertList calls in
                                // this method.
                                AMADBLOKontenplanDritte.InsertList(pContextMandantLohn, NeueKonten);
                                strukVerarbeitung.ListMessages.Add($"Es wurden {NeueKonten.Count} Konten für den Kontenplan aus dem Vorjahr übernommen.");
                            }
                            else
                            {
                                strukVerarbeitung.ListMessages.Add("Es sind keine Konten im Kontoplan aus dem Vorjahr vorhanden, daher wurden keine Konten übernommen.");
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // Logged and turned into Abbruch, which skips the QST stage.
                            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                            strukVerarbeitung.Abbruch = true;
                        }

                        strukVerarbeitung.ListMessages.Add("Ende der Übernahme des Loh-Kontoplans aus dem Vorjahr.");
                    }
                }

                #endregion -- Kontoplan - Kontendaten aus Vorjahr  übernehmen --



                #region -- QST-Kantone aus Vorjahr  übernehmen --

                // QST cantons are copied only when the caller asks for it and the global client
                // settings in AALGlobal.GLMandantLohn have QST switched on; otherwise this stage
                // does nothing.
                if (strukVerarbeitung.Abbruch == false)
                {
                    // Prüfen, ob die QST-Kantone aus dem Vorjahr übernommen werden sollen.
                    // Prüfen ob Lohn-QST Aktiv ist.
                    if (pKalenderjahrEroeffnen.UebernahmeQSTKantone == true && AALGlobal.GLMandantLohn.AMAMLQSTAktiv == true)
                    {
                        strukVerarbeitung.ListMessages.Add("Start der Übernahme der QST-Kantone aus dem Vorjahr.");

                        // QST-Kantone aus dem Vorjahr holen.
                        try
                        {
                            // Source canton rows for GeschaeftsJahr.
                            ObservableCollection<AMAMOLOMandantQST> ModelQSTKantonList = AMADBLOMandantQST.SelectAll(pContextMandantLohn, GeschaeftsJahr);

                            // Das aktuelle Jahr der QST Kantone muss auf das neue Kalenderjahr geändert werden.
                            List<AMAMOLOMandantQST> NeueListMandantQSTKanton = new List<AMAMOLOMandantQST>();
                            foreach (AMAMOLOMandantQST modelMandantQSTKanton in ModelQSTKantonList)
                            {
                                // The year is set first, because the church-default lookup below
                                // is keyed by KJahr and the canton code.
                                modelMandantQSTKanton.AMAKJJahr = KJahr;

                                // Behandlung von Kirchenwerten, wenn diese in der XML-Datei als "hinterlegt" angegeben sind,
                                // werden diese anstelle der Werte aus dem Vorjahr genommen.
                                MandantQSTKantonLandeskircheVorgabeWerte modelMandantQSTKirchenWerte = AOUTools.GetQSTLandeskircheVorgabeWerte(KJahr, modelMandantQSTKanton.AMAMQQSTKantonCD);

                                // Prüfen ob MandantQSTKantonLandeskircheVorgabeWerte gefüllt ist.
                                if(modelMandantQSTKirchenWerte != null && modelMandantQSTKirchenWerte.Lohnjahr > 0)
                                {
                                    // The four church flags are replaced only when a default
                                    // object came back with Lohnjahr above 0. Example: a result
                                    // with Lohnjahr 0, or null, keeps the source year's flags.
                                    modelMandantQSTKanton.AMAMQEvangReformierteKircheAktiv = modelMandantQSTKirchenWerte.Evangelisch_refomierte_Kirche;
                                    modelMandantQSTKanton.AMAMQRoemischKatholischeKircheAktiv = modelMandantQSTKirchenWerte.Roemisch_katholische_Kirche;
                                    modelMandantQSTKanton.AMAMQChristKatholischeKircheAktiv = modelMandantQSTKirchenWerte.Christ_katholische_Kirche;
                                    modelMandantQSTKanton.AMAMQIsraelitischeKultusgemeindeAktiv = modelMandantQSTKirchenWerte.Israelitische_Kultusgemeinde;
                                }

                                //Historie setzen
                                ADBHistorie modelHistorie = ADBHistorie.SetHistorieForInsert();
                                // Fresh history stamp per canton row.
                                modelMandantQSTKanton.AHIErsteller = modelHistorie.AHIErsteller;
                                modelMandantQSTKanton.AHIErstellDatum = modelHistorie.AHIErstellDatum;
                                modelMandantQSTKanton.AHIAenderer = modelHistorie.AHIAenderer;
                                modelMandantQSTKanton.AHIAenderungsDatum = modelHistorie.AHIAenderungsDatum;

                                // Mandant-QST-Kanton-Modeleinträge zu Liste zuweisen
                                NeueListMandantQSTKanton.Add(modelMandantQSTKanton);
                            }

                            // Prüfen ob die NeueList von QST-Kantonen gefüllt ist, wenn ja einlesen.
                            if (NeueListMandantQSTKanton.Count > 0)
                            {
                                // Single insert of all rewritten canton rows.
                                AMADBLOMandantQST.InsertList(pContextMandantLohn, NeueListMandantQSTKanton, true);
                                strukVerarbeitung.ListMessages.Add($"Es wurden {NeueListMandantQSTKanton.Count} QST-Kantone aus dem Vorjahr übernommen.");
                            }
                            else
                            {
                                strukVerarbeitung.ListMessages.Add($"Es sind keine QST-Kantone aus dem Vorjahr vorhanden, daher wurden keine QST-Kantone übernommen.");
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // Last stage; Abbruch set here only affects what the caller sees.
                            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                            strukVerarbeitung.Abbruch = true;
                        }

                        strukVerarbeitung.ListMessages.Add("Ende der Übernahme der QST-Kantone aus dem Vorjahr.");
                    }
                }

                #endregion -- QST-Kantone aus Vorjahr  übernehmen --
            }

            #endregion -- Wenn es eine Folgeerfassung ist, Übernehmen der Daten aus dem vorgängigen Kalenderjahr. --

            // Added on every path that reaches here, including aborted runs, so it does not mean
            // success; the caller has to check Abbruch.
            strukVerarbeitung.ListMessages.Add("Ende Kalenderjahr eröffnen");

            // The caller gets the progress messages and Abbruch. Exception details are only in the
            // log, not in ListMessages.
            return strukVerarbeitung;
        }

        #endregion -- AOLOTools.KalenderjahrEroeffnen() --

        #endregion --------- Kalenderjahr eröffnen ---------        



        #endregion -------------------- Methoden --------------------
    }
}
