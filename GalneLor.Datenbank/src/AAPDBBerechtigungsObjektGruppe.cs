using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Tabelle: AAPMOBerechtigungsObjektGruppe
    /// </summary>
    public static class AAPDBBerechtigungsObjektGruppe
    {
        /// <summary>
        /// Diese Methode prüft ob die übergebene ContextApplikation-Context Objekt gefüllt ist und ob die 
        /// ApplikationsDatenbank ist erreichbar ist. 
        /// Ist alles korrekt, wird die angegebene Objekt bzw. Datentyp (BerechtigungsObjektGruppe) gelesen.
        /// </summary>
        /// <param name="pContextApplikation">Context von der Applikationsdatenbank</param>
        /// <param name="pBerechtigungsObjektGruppe">Das zum Lesen angegebene Modul-Objekt (AAPMOBerechtigungsObjektGruppe)</param>
        /// <param name="pBenutzerSprache">übergebene aktuelle Benutzersprache (de, fr, it oder en)</param>
        /// <returns>Ein zurückgegebenes (AAPMOBerechtigungsObjektGruppe)-Modul-Objekt</returns>
        /// <exception cref="Exception">Fehlerbehandlung wird im Debug-Modus angezeigt.
        public static AAPMOBerechtigungsObjektGruppe? SelectOne(AOApplikationContextCore pContextApplikation, AAPMOBerechtigungsObjektGruppe pBerechtigungsObjektGruppe,
            string pBenutzerSprache)
        {
            // The repository is only reached with a non-null context; a null group argument is not
            // checked and would fail inside the query lambda.
            try
            {
                // Übernahme des Kontext-Parameters (Context-Objekt)
                if (pContextApplikation is not null)
                {
                    // Repository Klasse um ein allgemeines Select-Prinzip zu benützen
                    AOApplikationRepositoryCore mRepository = new(pContextApplikation);

                    // Only the first row matching the ID is used; the loop returns on its first
                    // pass, and if no row matches, the method falls through to return null.
                    foreach (AAPMOBerechtigungsObjektGruppe EinObjekt in mRepository.Select<AAPMOBerechtigungsObjektGruppe>
                        (one => one.AAPBOGBerechtigungsObjGrID == pBerechtigungsObjektGruppe.AAPBOGBerechtigungsObjGrID))
                    {
                        // Bezeichnungen hängen von der übergebenen Sprache ab
                        switch (pBenutzerSprache)
                        {
                            // The language code is matched exactly, so "fr", "fr-FR" or any other
                            // variant falls through to the German label in the default branch.
                            case "fr-CH":
                                EinObjekt.AAPBOGBezeichnung = EinObjekt.AAPBOGBezeichnungFR;
                                break;
                            case "it-CH":
                                EinObjekt.AAPBOGBezeichnung = EinObjekt.AAPBOGBezeichnungIT;
                                break;
                            case "en-US":
                                EinObjekt.AAPBOGBezeichnung = EinObjekt.AAPBOGBezeichnungEN;
                                break;
                            // A null or unknown language also lands here, so the German label is
                            // the fallback for every input not listed above.
                            default:
                                EinObjekt.AAPBOGBezeichnung = EinObjekt.AAPBOGBezeichnungDE;
                                break;
                        }

                        // Objekt (AAPMOBerechtigungsObjektGruppe) mit Daten zurückgeben
                        return EinObjekt;
                    }
                }

                // Returns null both when the context is null and when no row has the requested ID.
                return null;
            }
            catch (Exception ex)
            {
                // Fehlerbehandlung
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                // The error is logged before it is rethrown, so callers still see the failure and
                // must handle it themselves.
                throw ex;
            }
        }

        /// <summary>
        /// Diese Methode prüft ob die übergebene ContextApplikation-Context Objekt gefüllt ist und ob die 
        /// ApplikationsDatenbank ist erreichbar ist.
        /// Ist alles korrekt, wird die angegebene Objekt bzw. Datentyp (BerechtigungsObjektGruppe) gelesen.
        /// </summary>
        /// <param name="pContextApplikation">Context von der Applikationsdatenbank</param>
        /// <param name="pBenutzerSprache">übergebene aktuelle Benutzersprache (de, fr, it oder en)</param>
        /// <returns>Liste Enumerierung Berechtigungsgruppen-Objekten mit gefundenen Werten. Es ist eine Combobox-ItemSource Liste</returns>
        /// <exception cref="Exception">Fehlerbehandlung wird im Debug-Modus angezeigt.
        public static ObservableCollection<AAPMOBerechtigungsObjektGruppe> SelectAll(AOApplikationContextCore pContextApplikation,
            string pBenutzerSprache)
        {
            // Abfrage-Liste anlegen (ist ein ObservableCollection<AAPMOBerechtigungsObjektGruppe>)
            ObservableCollection<AAPMOBerechtigungsObjektGruppe>? mAAPMOBerechtigungsObjektGruppen = new();

            // The collection is created before the try block, so a null context yields an empty
            // collection rather than null.
            try
            {
                // Übernahme des Kontext-Parameters (Context-Objekt)
                if (pContextApplikation is not null)
                {
                    // Repository Klasse um ein allgemeines Select-Prinzip zu benützen
                    AOApplikationRepositoryCore mRepository = new(pContextApplikation);

                    // Abfrage-Ergebnis ist eine Enumerierung 
                    IEnumerable<AAPMOBerechtigungsObjektGruppe> mSelect =
                        mRepository.Select<AAPMOBerechtigungsObjektGruppe>();

                    // Abfrage-Liste löschen (ist ein ObservableCollection<AAPMOBerechtigungsObjektGruppe>)
                    mAAPMOBerechtigungsObjektGruppen.Clear();

                    // Suchergebnis in die Liste überführen (ist ein ObservableCollection<AAPMOBerechtigungsObjektGruppe>)
                    foreach (AAPMOBerechtigungsObjektGruppe EinObjekt in mSelect)
                    {
                        // Bezeichnungen hängen von der übergebenen Sprache ab
                        switch (pBenutzerSprache)
                        {
                            // The display label is written onto each loaded entity, which
                            // overwrites AAPBOGBezeichnung in memory for the chosen language; this
                            // is the same mapping as in SelectOne.
                            case "fr-CH":
                                EinObjekt.AAPBOGBezeichnung = EinObjekt.AAPBOGBezeichnungFR;
                                break;
                            case "it-CH":
                                EinObjekt.AAPBOGBezeichnung = EinObjekt.AAPBOGBezeichnungIT;
                                break;
                            case "en-US":
                                EinObjekt.AAPBOGBezeichnung = EinObjekt.AAPBOGBezeichnungEN;
                                break;
                            default:
                                EinObjekt.AAPBOGBezeichnung = EinObjekt.AAPBOGBezeichnungDE;
                                break;
                        }

                        // Items keep the order in which the repository enumerates them; no sorting
                        // is applied here.
                        mAAPMOBerechtigungsObjektGruppen.Add(EinObjekt);
                    }
                }

                // The caller gets a fresh collection on every call, which can be bound directly as
                // a combobox source.
                return mAAPMOBerechtigungsObjektGruppen;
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
        /// Ist alles korrekt, wird die angegebene Objekt bzw. Datentyp (BerechtigungsObjektGruppe) aktualisiert.       
        /// </summary>
        /// <param name="pContextApplikation">Context von der Applikationsdatenbank</param>
        /// <param name="pBerechtigungsObjektGruppe">Das zum Updaten angegebene Modul-Objekt (AAPMOBerechtigungsObjektGruppe)</param>
        /// <exception cref="Exception">Fehlerbehandlung wird im Debug-Modus angezeigt.
        public static void Update(AOApplikationContextCore pContextApplikation,
            AAPMOBerechtigungsObjektGruppe pBerechtigungsObjektGruppe)
        {
            // A null context, a null group or an ID of zero or below makes this a silent no-op; no
            // exception is thrown and nothing is logged.
            if (pContextApplikation is not null)
            {
                if (pBerechtigungsObjektGruppe is not null)
                {
                    // Only rows that already have a positive ID are updated.
                    if (pBerechtigungsObjektGruppe.AAPBOGBerechtigungsObjGrID > 0)
                    {
                        try
                        {
                            // Repository Klasse um ein allgemeines Update-Prinzip zu benützen
                            AOApplikationRepositoryCore mRepository = new(pContextApplikation);

                            // Objekt zu Updaten
                            mRepository.Update<AAPMOBerechtigungsObjektGruppe>(pBerechtigungsObjektGruppe);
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
        /// Diese Methode prüft ob die übergebene ContextApplikation-Context Objekt gefüllt ist und ob die 
        /// ApplikationsDatenbank ist erreichbar ist. 
        /// Ist alles korrekt, wird die angegebene Objekt bzw. Datentyp (BerechtigungsObjektGruppe) Gespeichert.
        /// </summary>
        /// <param name="pContextApplikation">Context von der Applikationsdatenbank</param>
        /// <param name="pBerechtigungsObjektGruppe">Das zum Insert angegebene Modul-Objekt (AAPMOBerechtigungsObjektGruppe)</param>
        /// <exception cref="Exception">Fehlerbehandlung wird im Debug-Modus angezeigt.
        public static void Insert(AOApplikationContextCore pContextApplikation,
            AAPMOBerechtigungsObjektGruppe pBerechtigungsObjektGruppe)
        {
            // As with Update, a null context, a null object or a negative ID leads to no
            // insert and no error.
            if (pContextApplikation is not null)
            {
                if (pBerechtigungsObjektGruppe is not null)
                {
                    // The object must carry an ID of zero or above to pass this check, even though
                    // that ID is replaced below.
                    if (pBerechtigungsObjektGruppe.AAPBOGBerechtigungsObjGrID >= 0)
                    {
                        try
                        {
                            // Repository Klasse um ein allgemeines Insert-Prinzip zu benützen
                            AOApplikationRepositoryCore mRepository = new(pContextApplikation);

                            // Neuen Höchsten ID-Wert setzen
                            pBerechtigungsObjektGruppe.AAPBOGBerechtigungsObjGrID =
                                mRepository.Max<AAPMOBerechtigungsObjektGruppe>(u => u.AAPBOGBerechtigungsObjGrID) + 1;

                            // Objekt speichern ( Insert); sofort sichern, damit Max beim naechsten Insert diese ID sieht
                            mRepository.Insert<AAPMOBerechtigungsObjektGruppe>(pBerechtigungsObjektGruppe);
                            pContextApplikation.SaveChanges();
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
        /// Diese Methode prüft ob die übergebene ContextApplikation-Context Objekt gefüllt ist und ob die 
        /// ApplikationsDatenbank ist erreichbar ist. 
        /// Ist alles korrekt, wird die angegebene Liste von Objekten Gespeichert.
        /// </summary>
        /// <param name="pContextApplikation">Context von der Applikationsdatenbank</param>
        /// <param name="pList">Die Liste Berechtiungsobjekte</param>
        /// <exception cref="Exception">Fehlerbehandlung wird im Debug-Modus angezeigt.
        public static void InsertList(AOApplikationContextCore pContextApplikation,
            List<AAPMOBerechtigungsObjekt> pList)
        {
            // A null or empty list is skipped without touching the database.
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
                            mRepository.InsertList<AAPMOBerechtigungsObjekt>(pList);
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
        /// Ist alles korrekt, wird die angegebene Liste von Objekten Gespeichert.
        /// </summary>
        /// <param name="pContextApplikation">Context von der Applikationsdatenbank</param>
        /// <param name="pList">Die Liste Berechtigungsobjektgruppen (AAPMOBerechtigungsObjektGruppe-Modul-Objekte)</param>
        /// <exception cref="Exception">Fehlerbehandlung wird im Debug-Modus angezeigt.
        public static void InsertList(AOApplikationContextCore pContextApplikation,
            List<AAPMOBerechtigungsObjektGruppe> pList)
        {
            // Same guard as the other overload: null context, null list or empty list means
            // nothing is inserted.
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
                            mRepository.InsertList<AAPMOBerechtigungsObjektGruppe>(pList);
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
        /// Ist alles korrekt, wird die angegebene Objekt Gelöscht.
        /// </summary>
        /// <param name="pContextApplikation">Context von der Applikationsdatenbank</param>
        /// <param name="pBerechtigungsObjektGruppe">Die zum Löschen angegebene Objekt (AAPMOBerechtigungsObjektGruppe-Modul-Objekt)</param>
        /// <exception cref="Exception">Fehlerbehandlung wird im Debug-Modus angezeigt.
        public static void Loeschen(AOApplikationContextCore pContextApplikation,
            AAPMOBerechtigungsObjektGruppe pBerechtigungsObjektGruppe)
        {
            // Deletion is attempted only for a non-null object with a positive ID; otherwise the
            // call does nothing.
            if (pContextApplikation is not null)
            {
                if (pBerechtigungsObjektGruppe is not null)
                {
                    if (pBerechtigungsObjektGruppe.AAPBOGBerechtigungsObjGrID > 0)
                    {
                        try
                        {
                            // Objekt löschen mit Repository
                            AOApplikationRepositoryCore mRepository = new(pContextApplikation);
                            // The object passed in is the one handed to the repository, so it must
                            // carry the key of the row to remove.
                            mRepository.Delete<AAPMOBerechtigungsObjektGruppe>(pBerechtigungsObjektGruppe);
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

    }
}
