using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Tabelle: AAPMOLizenzierungLohn
    /// </summary>
    public class AAPDBLizenzierungLohn
    {
        #region Lizenzierung Lohndaten

        /// <summary>
        /// Der Lizenzierungseintrag des Mandanten für das Jahr des Lohnlaufs wird angelegt oder die Periode nachgeführt
        /// </summary>
        /// <param name="pMandatenID">Mandanten-ID</param>
        /// <param name="pLohndatenKopf">Lohndatenkopf mit Jahr und Periode</param>
        public static void LizenzierungLohnEintragNachfuehren(int pMandatenID, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            // Any exception is logged and rethrown; the work inside the using block is saved only
            // when no exception occurs.
            try
            {
                // A non-positive client ID or a missing pay-run header makes the call a no-op.
                if (pMandatenID > 0)
                {
                    if (pLohndatenKopf is not null)
                    {
                        // A separate application context is opened for this call and disposed at
                        // the end, independent of any context the caller holds.
                        using (AOApplikationContextCore mContextApplikation = new(AALGlobal.GLDatenbankApplikationConnectionString))
                        {
                            // Macht eine Überprüfung ob der Context gefüllt ist (kann nicht null sein) 
                            AOApplikationContextCore.CheckDbConnectionOpen(mContextApplikation);

                            // Lizenzobjekt definieren anhand der Eingabe
                            AAPMOLizenzierungLohn mLiz = new();
                            mLiz.AAPLLMandantID = pMandatenID;
                            mLiz.AAPLLJahr = pLohndatenKopf.AMAKJJahr;
                            // The period is set here so that the new object already carries it if
                            // the insert branch below is taken.
                            mLiz.AAPLLPeriodeID = pLohndatenKopf.AMAAPPeriodeID;

                            // Alle Lizenzdaten anhand Mandant-ID und Jahr holen
                            AAPMOLizenzierungLohn? mLizenzierungLohn = SelectOne(mContextApplikation, mLiz, false);

                            // The lookup is by client and year only (not by key), so there is at
                            // most one record per client and year as far as this method is
                            // concerned.
                            if (mLizenzierungLohn is not null)
                            {
                                // Nachführen der Tabelle, denn der Eintrag ist bereits vorhanden, aber die Periode ist ggf nicht mehr aktuell
                                mLizenzierungLohn.AAPLLPeriodeID = pLohndatenKopf.AMAAPPeriodeID;

                                // Eitrag gefunden, daher updaten um einen evtl. andere Wert für die Periode zu setzen
                                Update(mContextApplikation, mLizenzierungLohn);
                            }
                            else
                            {
                                // Eitrag nicht gefunden, daher neuen Eitrag anlegen
                                Insert(mContextApplikation, mLiz);
                            }

                            // The Update, Insert and Delete helpers do not save on their own;
                            // nothing is written until this SaveChanges.
                            mContextApplikation.SaveChanges();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }


        /// <summary>
        /// Der Lizenzierungseintrag des Mandanten für das Jahr des Lohnlaufs wird gelöscht, falls vorhanden
        /// </summary>
        /// <param name="pMandatenID">Mandanten-ID</param>
        /// <param name="pLohndatenKopf">Lohndatenkopf mit Jahr und Periode</param>
        public static void LizenzierungLohnEintragLoschen(int pMandatenID, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            // Mirrors the upsert above: a non-positive client ID or a null header means nothing is
            // deleted.
            try
            {
                if (pMandatenID > 0)
                {
                    if (pLohndatenKopf is not null)
                    {
                        using (AOApplikationContextCore mContextApplikation = new(AALGlobal.GLDatenbankApplikationConnectionString))
                        {
                            // Macht eine Überprüfung ob der Context gefüllt ist (kann nicht null sein) 
                            AOApplikationContextCore.CheckDbConnectionOpen(mContextApplikation);

                            // Lizenzobjekt definieren anhand der Eingabe
                            AAPMOLizenzierungLohn mLiz = new();
                            mLiz.AAPLLMandantID = pMandatenID;
                            mLiz.AAPLLJahr = pLohndatenKopf.AMAKJJahr;
                            // The period is copied but plays no part in the lookup; only client
                            // and year select the record.
                            mLiz.AAPLLPeriodeID = pLohndatenKopf.AMAAPPeriodeID;

                            // Alle Lizenzdaten anhand Mandant-ID und Jahr holen
                            AAPMOLizenzierungLohn? mLizenzierungLohn = SelectOne(mContextApplikation, mLiz, false);

                            if (mLizenzierungLohn is not null)
                            {
                                // Evtl. wurden auch Lohnläufe gelöscht, daher ist der Eintrag durch die Synchro meist noch vorhanden
                                Loeschen(mContextApplikation, mLizenzierungLohn);
                            }

                            // SaveChanges runs even when nothing was found; in that case there are
                            // no pending changes to write.
                            mContextApplikation.SaveChanges();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }


        /// <summary>
        /// Die Lizenzierungseinträge eines Mandanten werden nach dem Einlesen einer Datensicherung neu aufgebaut
        /// </summary>
        /// <param name="pContextMandantLohn">Der Context für die Lohndatenbank des Mandanten</param>
        /// <param name="pMandatenID">Mandanten-ID</param>
        public static void NachfuehrenEinesMandantenNachDatensicherungEinlesen(AOMandantLohnContextCore pContextMandantLohn, int pMandatenID)
        {
            // Rebuilding means delete everything for the client, then insert one record per year
            // that has pay runs.
            try
            {
                if (pMandatenID > 0)
                {
                    // The application database is reached through its own context, while pay data
                    // is read through the client context passed in.
                    using (AOApplikationContextCore mContextApplikation = new(AALGlobal.GLDatenbankApplikationConnectionString))
                    {
                        // Macht eine Überprüfung ob der Context gefüllt ist (kann nicht null sein) 
                        AOApplikationContextCore.CheckDbConnectionOpen(mContextApplikation);

                        // Löschen der Einträge des Mandanten um evtl. nicht vorhandene Daten in der Sicherung zu löschen
                        LoeschenAlleEinesMandanten(mContextApplikation, pMandatenID);

                        // The deletions are saved before any IDs are computed, so the maximum read
                        // below already excludes the removed rows.
                        mContextApplikation.SaveChanges();


                        // Alle Lohndaten des Mandanten holen
                        List<AMAMOLOKalenderjahr> mKalenderjahre = new(AMADBLOKalenderjahr.SelectAll(pContextMandantLohn));

                        // Höchste ID holen
                        int mHighestID = AAPDBLizenzierungLohn.SelectHoechsteID();

                        // Liste der zu speichernden Datensätze
                        List<AAPMOLizenzierungLohn> mLizenzierungLohnList = new();

                        // Durchgang Jahrsweise, denn die Information steht in einem anderen Context
                        foreach (AMAMOLOKalenderjahr einKalenderjahr in mKalenderjahre)
                        {
                            // Years without any pay-run header are skipped, so they get no licence
                            // record.
                            if (AMADBLOLohndatenKopf.Count(pContextMandantLohn, einKalenderjahr.AMAKJJahr) > 0)
                            {
                                // Es sind alle Lohnkopfdaten im Jahr vorhanden, daher das letzte holen
                                AMAMOLOLohndatenKopf? mNeusterLohnlauf =
                                    AMADBLOLohndatenKopf.SelectNeusterLohnlaufImJahr(pContextMandantLohn, einKalenderjahr.AMAKJJahr, true);

                                // Prüfen, ob was gefunden wurde
                                if (mNeusterLohnlauf is not null)
                                {
                                    // Es muss was gefunden sein, daher um die höchste ID zu definieren
                                    if (mNeusterLohnlauf is not null)
                                    {
                                        // The ID is only increased when a record is actually
                                        // added, which keeps the new IDs consecutive.
                                        mHighestID = mHighestID + 1;


                                        // Einen Datensatz einfügen
                                        AAPMOLizenzierungLohn mLizenzierungLohn = new();
                                        mLizenzierungLohn.AAPLLID = mHighestID;
                                        mLizenzierungLohn.AAPLLMandantID = pMandatenID;
                                        mLizenzierungLohn.AAPLLJahr = mNeusterLohnlauf.AMAKJJahr;
                                        mLizenzierungLohn.AAPLLPeriodeID = mNeusterLohnlauf.AMAAPPeriodeID;

                                        // New records get their creation and change history here
                                        // directly, because InsertList does not set it.
                                        ADBHistorie mHistorie = ADBHistorie.SetHistorieForInsert();
                                        mLizenzierungLohn.AHIErsteller = mHistorie.AHIErsteller;
                                        mLizenzierungLohn.AHIErstellDatum = mHistorie.AHIErstellDatum;
                                        mLizenzierungLohn.AHIAenderer = mHistorie.AHIAenderer;
                                        mLizenzierungLohn.AHIAenderungsDatum = mHistorie.AHIAenderungsDatum;
                                        mHistorie = null;

                                        // The year and period come from the newest pay run of that
                                        // year, not from the calendar-year row.
                                        mLizenzierungLohnList.Add(mLizenzierungLohn);
                                    }
                                }
                            }
                        }

                        if (mLizenzierungLohnList is not null)
                        {
                            if (mLizenzierungLohnList.Count > 0)
                            {
                                // All rebuilt records go in with one bulk insert and one save; if
                                // that save fails, the deletions saved earlier stay in place.
                                AAPDBLizenzierungLohn.InsertList(mContextApplikation, mLizenzierungLohnList);

                                mContextApplikation.SaveChanges();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }


        /// <summary>
        /// Es werden alle LizenzierungLohn-Einträge eines Mandanten gelöscht
        /// </summary>
        /// <param name="pContextApplikation">Der Context für die Applikationsdatenbank</param>
        /// <param name="pMandatenID">Mandanten-ID</param>
        public static void LoeschenAlleEinesMandanten(AOApplikationContextCore pContextApplikation, int pMandatenID)
        {
            // A non-positive client ID deletes nothing.
            try
            {
                if (pMandatenID > 0)
                {
                    // Alle vom Mandanten holen
                    List<AAPMOLizenzierungLohn>? mAAPMOLizenzierungLohnen =
                        SelectAll(pContextApplikation, pMandatenID);

                    if (mAAPMOLizenzierungLohnen is not null)
                    {
                        if (mAAPMOLizenzierungLohnen.Count > 0)
                        {
                            foreach (AAPMOLizenzierungLohn einEntry in mAAPMOLizenzierungLohnen)
                            {
                                // Each entry is only marked for deletion; the caller must call
                                // SaveChanges.
                                Loeschen(pContextApplikation, einEntry);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }


        /// <summary>
        /// Es wird gezählt, wie viele LizenzierungLohn-Einträge im übergebenen Jahr vorhanden sind
        /// </summary>
        /// <param name="pContextApplikation">Der Context für die Applikationsdatenbank</param>
        /// <param name="pKalenderjahr">Kalenderjahr</param>
        /// <returns>Anzahl Einträge im übergebenen Kalenderjahr</returns>
        public static int Count(AOApplikationContextCore pContextApplikation, int pKalenderjahr)
        {
            // Zero is returned when the context is null or the year is not positive.
            int mAnzahl = 0;

            try
            {
                // Übernahme des Kontext-Parameters (Context-Objekt)
                if (pContextApplikation is not null)
                {
                    if (pKalenderjahr > 0)
                    {
                        // AsNoTracking is used because this is a count only and no entities need
                        // to be tracked.
                        mAnzahl = pContextApplikation.AAPMOLizenzierungLohn.AsNoTracking()
                            .Where(w => w.AAPLLJahr == pKalenderjahr)
                            .Select(s => s.AAPLLID).Count();
                    }
                }
            }
            catch (Exception ex)
            {
                // Fehlerbehandlung
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                throw ex;
            }

            return mAnzahl;
        }


        /// <summary>
        /// Diese Methode prüft ob die übergebene ContextApplikation-Context Objekt gefüllt ist und ob die 
        /// ApplikationsDatenbank ist erreichbar ist. 
        /// Ist alles korrekt, wird geprüft, ob für den Mandanten ein Eintrag (LizenzierungLohn) vorhanden ist.
        /// </summary>
        /// <param name="pContextApplikation">Context von der Applikationsdatenbank</param>
        /// <param name="pMandantenID">Die zum Prüfen angegebene Mandanten-ID</param>
        /// <returns>
        /// true, wenn für den Mandanten bereits ein Eintrag vorhanden ist
        /// </returns>
        /// <exception cref="Exception">Fehlerbehandlung wird im Debug-Modus angezeigt.
        public static bool Exist(AOApplikationContextCore pContextApplikation, int pMandantenID)
        {
            // Stays false for a null context or a non-positive client ID.
            bool OK = false;

            try
            {
                // Übernahme des Kontext-Parameters (Context-Objekt)
                if (pContextApplikation is not null)
                {
                    // Repository Klasse um ein allgemeines Select-Prinzip zu benützen
                    AOApplikationRepositoryCore mRepository = new(pContextApplikation);

                    if (pMandantenID > 0)
                    {

                        // Prüfung ob ein Eintrag für den übergebenen Mandanten bereits vorhanden ist
                        if (mRepository.Count<AAPMOLizenzierungLohn>(one => one.AAPLLMandantID == pMandantenID) > 0)
                        {
                            OK = true;
                        }
                    }
                }

                return OK;
            }
            catch (Exception ex)
            {
                // Fehlerbehandlung
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }


        /// <summary>
        /// Diese Methode prüft ob die übergebene ContextApplikation-Context Objekt gefüllt ist und ob die 
        /// ApplikationsDatenbank ist erreichbar ist. 
        /// Ist alles korrekt, wird die angegebene Objekt bzw. Datentyp (LizenzierungLohn) gelesen.
        /// </summary>
        /// <param name="pContextApplikation">Context von der Applikationsdatenbank</param>
        /// <param name="pLizenzierungLohn">Das zum Lesen angegebene Modul-Objekt (AAPMOLizenzierungLohn)</param>
        /// <param name="pAnhandKey">Falls gesetzt (default) anhand Tabellen-Key lesen, wenn nicht anhand Unique-Key</param>
        /// <returns>Ein zurückgegebenes (AAPMOLizenzierungLohn)-Modul-Objekt</returns>
        /// <exception cref="Exception">Fehlerbehandlung wird im Debug-Modus angezeigt.
        public static AAPMOLizenzierungLohn? SelectOne(AOApplikationContextCore pContextApplikation, AAPMOLizenzierungLohn pLizenzierungLohn,
            bool pAnhandKey = true)
        {
            // Returns null when the context or the template object is null, or when nothing
            // matches.
            try
            {
                // Übernahme des Kontext-Parameters (Context-Objekt)
                if (pContextApplikation is not null)
                {
                    if (pLizenzierungLohn is not null)
                    {
                        // Repository Klasse um ein allgemeines Select-Prinzip zu benützen
                        AOApplikationRepositoryCore mRepository = new(pContextApplikation);

                        IEnumerable<AAPMOLizenzierungLohn>? mSelect = null;

                        // With the default setting, the lookup uses AAPLLID; with false, it uses
                        // the client/year pair, which the upsert methods rely on.
                        if (pAnhandKey)
                        {
                            mSelect = mRepository.Select<AAPMOLizenzierungLohn>(one => one.AAPLLID == pLizenzierungLohn.AAPLLID);
                        }
                        else
                        {
                            mSelect = mRepository.Select<AAPMOLizenzierungLohn>(one => one.AAPLLMandantID == pLizenzierungLohn.AAPLLMandantID
                                && one.AAPLLJahr == pLizenzierungLohn.AAPLLJahr);
                        }

                        // Objekt (AAPMOLizenzierungLohn) mit Daten zurückgeben
                        foreach (AAPMOLizenzierungLohn EinObjekt in mSelect)
                        {
                            // Only the first match is returned; any further rows for the same key
                            // are ignored.
                            return EinObjekt;
                        }
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                // Fehlerbehandlung
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }
        #endregion


        #region Table Methoden
        /// <summary>
        /// Diese Methode prüft ob die übergebene ContextApplikation-Context Objekt gefüllt ist und ob die 
        /// ApplikationsDatenbank ist erreichbar ist. 
        /// Ist alles korrekt, wird die angegebene Objekt bzw. Datentyp (LizenzierungLohn) gelesen.
        /// </summary>
        /// <param name="pContextApplikation">Context von der Applikationsdatenbank</param>
        /// <param name="pMandantenID">Mandanten-ID, deren Einträge gelesen werden</param>
        /// <returns>Liste der LizenzierungLohn-Objekte des Mandanten</returns>
        /// <exception cref="Exception">Fehlerbehandlung wird im Debug-Modus angezeigt.
        public static List<AAPMOLizenzierungLohn>? SelectAll(AOApplikationContextCore pContextApplikation,
            int pMandantenID)
        {
            // Abfrage-Liste anlegen (Liste mit Modulobjekt)
            List<AAPMOLizenzierungLohn> mAAPMOLizenzierungLohn = new();

            // A null context yields an empty list, not null.
            try
            {
                // Übernahme des Kontext-Parameters (Context-Objekt)
                if (pContextApplikation is not null)
                {
                    // Repository Klasse um ein allgemeines Select-Prinzip zu benützen
                    AOApplikationRepositoryCore mRepository = new(pContextApplikation);

                    // Abfrage-Ergebnis ist eine Enumerierung 
                    IEnumerable<AAPMOLizenzierungLohn> mSelect =
                        mRepository.Select<AAPMOLizenzierungLohn>().Where(w => w.AAPLLMandantID == pMandantenID);

                    // Abfrage-Liste löschen (ist Liste mit Modulobjekt)
                    mAAPMOLizenzierungLohn.Clear();

                    // Suchergebnis in die Liste überführen (ist eine Liste mit Objekten)
                    foreach (AAPMOLizenzierungLohn EinObjekt in mSelect)
                    {
                        mAAPMOLizenzierungLohn.Add(EinObjekt);
                    }
                }

                return mAAPMOLizenzierungLohn;
            }
            catch (Exception ex)
            {
                // Fehlerbehandlung
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }


        /// <summary>
        /// Diese Methode prüft ob die übergebene ContextApplikation-Context Objekt gefüllt ist und ob die 
        /// ApplikationsDatenbank ist erreichbar ist. 
        /// Ist alles korrekt, wird die angegebene Objekt bzw. Datentyp (LizenzierungLohn) aktualisiert.       
        /// </summary>
        /// <param name="pContextApplikation">Context von der Applikationsdatenbank</param>
        /// <param name="pLizenzierungLohn">Das zum Updaten angegebene Modul-Objekt (AAPMOLizenzierungLohn)</param>
        /// <exception cref="Exception">Fehlerbehandlung wird im Debug-Modus angezeigt.
        public static void Update(AOApplikationContextCore pContextApplikation,
            AAPMOLizenzierungLohn pLizenzierungLohn)
        {
            // The update is skipped silently unless the context and the record are non-null and
            // AAPLLID is positive.
            try
            {
                // Übernahme des Kontext-Parameters (Context-Objekt)
                if (pContextApplikation is not null)
                {
                    if (pLizenzierungLohn is not null)
                    {
                        // Repository Klasse um ein allgemeines Update-Prinzip zu benützen
                        AOApplikationRepositoryCore mRepository = new(pContextApplikation);

                        // Vor Update noch den evtl geänderten Erstellungsdatensatz holen und umkopieren
                        if (pLizenzierungLohn.AAPLLID > 0)
                        {
                            // This reads by key; the stored creator and creation date are carried
                            // over so that an update never overwrites them with values from the
                            // caller.
                            AAPMOLizenzierungLohn mLizenzierungLohn = SelectOne(pContextApplikation, pLizenzierungLohn)!;

                            // If no stored row is found, the creation fields from the caller stay
                            // as they are.
                            if (mLizenzierungLohn is not null)
                            {
                                // Erstellungsdatensatz kopieren
                                pLizenzierungLohn.AHIErsteller = mLizenzierungLohn.AHIErsteller;          // Wer hat den Datensatz erstellt
                                pLizenzierungLohn.AHIErstellDatum = mLizenzierungLohn.AHIErstellDatum;    // Wann wurde der Datensatz erstellt
                                mLizenzierungLohn = null;
                            }

                            // Änderungsdatensatz neu abholen zum Updaten
                            ADBHistorie mHistory = ADBHistorie.SetHistorieForUpdate();
                            // Only the change fields are refreshed here; creation fields come from
                            // the stored row above.
                            if (mHistory is not null)
                            {
                                // Änderungsdatensatz kopieren
                                pLizenzierungLohn.AHIAenderer = mHistory.AHIAenderer;       // Wer hat den Datensatz geändert
                                pLizenzierungLohn.AHIAenderungsDatum = mHistory.AHIAenderungsDatum; // Wann wurde der Datensatz geändert
                                mHistory = null;
                            }

                            // Objekt zu Updaten
                            mRepository.Update<AAPMOLizenzierungLohn>(pLizenzierungLohn);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Fehlerbehandlung
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }


        /// <summary>
        /// Gibt das höchste ID zurück 
        /// </summary>
        /// <returns>Höchste ID wenn vorhanden</returns>
        public static int SelectHoechsteID()
        {
            // Initialisierung
            int mHighestID = 0;

            // A fresh context is opened on every call, so IDs from unsaved changes in other
            // contexts are not seen.
            try
            {
                using (AOApplikationContextCore? mContextApplikation = new(AALGlobal.GLDatenbankApplikationConnectionString))
                {
                    // Prüfung ob vorhanden
                    if (mContextApplikation.AAPMOLizenzierungLohn.Select(_item => _item.AAPLLID).Count() > 0)
                    {
                        // Zählungen > als Null, es gibt min. einen Datensatz, also Aktuelles höchstes Rang holen,
                        mHighestID = mContextApplikation.AAPMOLizenzierungLohn.Select(_item => _item.AAPLLID).Max();
                    }
                }

                // Insert and the rebuild each add one to this value, so the first ID in an empty
                // table is 1.
                return mHighestID;
            }
            catch (Exception ex)
            {
                // Fehlerbehandlung
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }


        /// <summary>
        /// Diese Methode prüft ob die übergebene ContextApplikation-Context Objekt gefüllt ist und ob die 
        /// ApplikationsDatenbank ist erreichbar ist. 
        /// Ist alles korrekt, wird die angegebene Objekt bzw. Datentyp (LizenzierungLohn) Gespeichert.
        /// </summary>
        /// <param name="pContextApplikation">Context von der Applikationsdatenbank</param>
        /// <param name="pLizenzierungLohn">Das zum Insert angegebene Modul-Objekt (AAPMOLizenzierungLohn)</param>
        /// <exception cref="Exception">Fehlerbehandlung wird im Debug-Modus angezeigt.
        public static void Insert(AOApplikationContextCore pContextApplikation,
            AAPMOLizenzierungLohn pLizenzierungLohn)
        {
            // Insert runs only with a non-null context and record, and with a positive client and
            // year; otherwise nothing happens.
            if (pContextApplikation is not null)
            {
                if (pLizenzierungLohn is not null)
                {
                    if (pLizenzierungLohn.AAPLLMandantID > 0 && pLizenzierungLohn.AAPLLJahr > 0)
                    {
                        try
                        {
                            // Repository Klasse um ein allgemeines Insert-Prinzip zu benützen
                            AOApplikationRepositoryCore mRepository = new(pContextApplikation);

                            // Neuen Höchsten ID-Wert setzen
                            pLizenzierungLohn.AAPLLID = AAPDBLizenzierungLohn.SelectHoechsteID() + 1;

                            // Insert-Änderungsdatensatz setzen
                            ADBHistorie mHistory = ADBHistorie.SetHistorieForInsert();
                            // On insert, the creation and change fields are both filled from the
                            // same history object.
                            pLizenzierungLohn.AHIErsteller = mHistory.AHIErsteller;
                            pLizenzierungLohn.AHIErstellDatum = mHistory.AHIErstellDatum;
                            pLizenzierungLohn.AHIAenderer = mHistory.AHIAenderer;
                            pLizenzierungLohn.AHIAenderungsDatum = mHistory.AHIAenderungsDatum;
                            mHistory = null;

                            // Objekt speichern ( Insert)
                            mRepository.Insert<AAPMOLizenzierungLohn>(pLizenzierungLohn);
                        }
                        catch (Exception ex)
                        {
                            // Fehlerbehandlung
                            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                            throw ex;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Eintrag wird neu hinzugefügt oder aktualisiert, je nach Zustandt
        /// </summary>
        /// <param name="pContextApplikation">Context von der Applikationsdatenbank</param>
        /// <param name="pLizenzierungLohn">Eintrag der Hinzugefügt/Aktualisiert wird</param>
        public static void InsertOderUpdate(AOApplikationContextCore pContextApplikation,
            AAPMOLizenzierungLohn pLizenzierungLohn)
        {
            // This decides by client and year; Update then reads by AAPLLID, so an object passed
            // in without a key takes the key of the stored entry.
            AAPMOLizenzierungLohn? mVorhanden = SelectOne(pContextApplikation, pLizenzierungLohn, false);
            if (mVorhanden is null)
            {
                // Eintrag noch nicht vorhanden, neuen Eintrag anlgegen
                Insert(pContextApplikation, pLizenzierungLohn);
            }
            else
            {
                // Eintrag vorhanden, nachführen
                if (pLizenzierungLohn.AAPLLID <= 0)
                {
                    pLizenzierungLohn.AAPLLID = mVorhanden.AAPLLID;
                }
                Update(pContextApplikation, pLizenzierungLohn);
            }
        }


        /// <summary>
        /// Diese Methode prüft ob die übergebene ContextApplikation-Context Objekt gefüllt ist und ob die 
        /// ApplikationsDatenbank ist erreichbar ist. 
        /// Ist alles korrekt, wird die angegebene Liste von Objekten Gespeichert.
        /// </summary>
        /// <param name="pContextApplikation">Context von der Applikationsdatenbank</param>
        /// <param name="pList">Die Liste der einzufügenden Datensätze</param>
        /// <exception cref="Exception">Fehlerbehandlung wird im Debug-Modus angezeigt.
        public static void InsertList(AOApplikationContextCore pContextApplikation,
            List<AAPMOLizenzierungLohn> pList)
        {
            // A null or empty list is skipped; IDs and history must already be set by the caller,
            // as the rebuild does.
            try
            {
                if (pContextApplikation is not null)
                {
                    if (pList is not null)
                    {
                        if (pList.Count > 0)
                        {
                            // Repository Klasse um ein allgemeines Insert-Prinzip zu benützen
                            AOApplikationRepositoryCore mRepository = new(pContextApplikation);

                            // Der Wert wird in einer Liste gespeichert, um eine Massenliste zu speichern		
                            mRepository.InsertList<AAPMOLizenzierungLohn>(pList);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Fehlerbehandlung
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }


        /// <summary>
        /// Diese Methode prüft ob die übergebene ContextApplikation-Context Objekt gefüllt ist und ob die 
        /// ApplikationsDatenbank ist erreichbar ist. 
        /// Ist alles korrekt, wird die angegebene Objekt bzw. Datentyp (LizenzierungLohn) Gelöscht.
        /// </summary>
        /// <param name="pContextApplikation">Context von der Applikationsdatenbank</param>
        /// <param name="pLizenzierungLohn">Die zum Löschen angegebene Objekt (AAPMOLizenzierungLohn-Modul-Objekt)</param>
        /// <exception cref="Exception">Fehlerbehandlung wird im Debug-Modus angezeigt.
        public static void Loeschen(AOApplikationContextCore pContextApplikation,
            AAPMOLizenzierungLohn pLizenzierungLohn)
        {
            // Unlike the other methods here, a null record is not guarded against; accessing its
            // ID would throw and be logged.
            try
            {
                if (pContextApplikation is not null)
                {
                    // Repository Klasse um ein allgemeines Loeschen-Prinzip zu benützen
                    AOApplikationRepositoryCore mRepository = new(pContextApplikation);

                    // Records without a positive key are ignored.
                    if (pLizenzierungLohn.AAPLLID > 0)
                    {
                        // Objekt löschen mit Repository
                        mRepository.Delete<AAPMOLizenzierungLohn>(pLizenzierungLohn);
                    }
                }
            }
            catch (Exception ex)
            {
                // Fehlerbehandlung
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }
        #endregion
    }
}
