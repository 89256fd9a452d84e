/*
 * Loads, localizes and maintains permission objects and decides what access a user has to one of
 * them. Each read method fetches permission objects with their group through the repository. It
 * then overwrites the display label of the object, and of its group when there is one, with the
 * French, Italian, English or German text chosen by the user's language code.
 * GetBenutzerBerechtigung combines the stored permission of the user's security group, read
 * through its own context, with the module license held in global state via CheckModulLizenz.
 * Licensing is consulted only when the permission check has left access open, and it can only
 * change that result to expired.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Datenbank-Klasse AAPMO-BerechtigungsObjekt
    /// </summary>
    public static class AAPDBBerechtigungsObjekt
    {
        /// <summary>
        /// Einen Datenbank-BerechtigungsObjekt finden
        /// </summary>
        /// <param name="pContextApplikation">Datenbankcontext-Application</param>
        /// <param name="pBerechtigungsObjekt">Datenbank-Objekt AAPMO-BerechtigungsObjekt</param>
        /// <param name="pBenutzerSprache">Sprache des Benutzers</param>
        /// <returns>Ergebnis Datenbank-BerechtigungsObjekt</returns>
        public static AAPMOBerechtigungsObjekt SelectOne(AOApplikationContextCore pContextApplikation, AAPMOBerechtigungsObjekt pBerechtigungsObjekt, string pBenutzerSprache)
        {
            // A null context returns null, and the key fields of the probe are never read.
            if (pContextApplikation != null)
            {
                var vBerechtigungsObjektRepo = new AOApplikationRepositoryCore(pContextApplikation);
                // Matches on the full key of module ID, module element ID and permission object
                // ID, and loads the related group along with each object.
                foreach (var berechtigungsObjekt in vBerechtigungsObjektRepo.Select<AAPMOBerechtigungsObjekt>(one => one.AAPMOModulID == pBerechtigungsObjekt.AAPMOModulID && (one.AAPMEModulElementID == pBerechtigungsObjekt.AAPMEModulElementID && one.AAPBEBerechtigungsObjID == pBerechtigungsObjekt.AAPBEBerechtigungsObjID), "ACEBerechtigungsObjektGruppe"))
                {
                    // The group label is only localized when a group ID is set; the null-forgiving
                    // operator relies on the included group being present whenever that ID exists.
                    if (berechtigungsObjekt.AAPBOGBerechtigungsObjGrID != null)
                    {
                        // Language codes must match exactly: "fr-CH", "it-CH" and "en-US" pick
                        // their texts, and anything else, including null or "fr-FR", falls back to
                        // German.
                        switch (pBenutzerSprache)
                        {
                            case "fr-CH":
                                berechtigungsObjekt.ACEBerechtigungsObjektGruppe!.AAPBOGBezeichnung = berechtigungsObjekt.ACEBerechtigungsObjektGruppe!.AAPBOGBezeichnungFR;
                                break;
                            case "it-CH":
                                berechtigungsObjekt.ACEBerechtigungsObjektGruppe!.AAPBOGBezeichnung = berechtigungsObjekt.ACEBerechtigungsObjektGruppe!.AAPBOGBezeichnungIT;
                                break;
                            case "en-US":
                                berechtigungsObjekt.ACEBerechtigungsObjektGruppe!.AAPBOGBezeichnung = berechtigungsObjekt.ACEBerechtigungsObjektGruppe!.AAPBOGBezeichnungEN;
                                break;
                            default:
                                berechtigungsObjekt.ACEBerechtigungsObjektGruppe!.AAPBOGBezeichnung = berechtigungsObjekt.ACEBerechtigungsObjektGruppe!.AAPBOGBezeichnungDE;
                                break;
                        }
                    }

                    // The object's own label is localized the same way, whether or not it has a
                    // group.
                    switch (pBenutzerSprache)
                    {
                        case "fr-CH":
                            berechtigungsObjekt.AAPBOBezeichnung = berechtigungsObjekt.AAPBOBezeichnungFR;
                            break;
                        case "it-CH":
                            berechtigungsObjekt.AAPBOBezeichnung = berechtigungsObjekt.AAPBOBezeichnungIT;
                            break;
                        case "en-US":
                            berechtigungsObjekt.AAPBOBezeichnung = berechtigungsObjekt.AAPBOBezeichnungEN;
                            break;
                        default:
                            berechtigungsObjekt.AAPBOBezeichnung = berechtigungsObjekt.AAPBOBezeichnungDE;
                            break;
                    }
                    
                    // Returns after the first match; its labels are changed on the loaded object
                    // itself, not on a copy made here.
                    return berechtigungsObjekt;
                }
            }

            // Reached when the context is null or no object matches the key.
            return null;
        }

        /// <summary>
        /// Alle Datenbank-BerechtigungsObjekt finden
        /// </summary>
        /// <param name="pContextApplikation">Datenbankcontext-Application</param>
        /// <param name="pBenutzerSprache">Sprache des Benutzers</param>
        /// <returns>Ergebnis-Liste BerechtigungsObjekt AAPMO-BerechtigungsObjekt</returns>
        public static ObservableCollection<AAPMOBerechtigungsObjekt> SelectAll(AOApplikationContextCore pContextApplikation, string pBenutzerSprache)
        {
            // Stays empty when the context is null.
            ObservableCollection<AAPMOBerechtigungsObjekt> ret = new();
            if (pContextApplikation != null) 
            {
                var vBerechtigungsObjektRepo = new AOApplikationRepositoryCore(pContextApplikation);
                // The always-true filter loads every permission object, each with its group.
                var vBerechtigungsObjektList = vBerechtigungsObjektRepo.Select<AAPMOBerechtigungsObjekt>(item => true, "ACEBerechtigungsObjektGruppe");

                ret.Clear();
                foreach (var berechtigungsObjekt in vBerechtigungsObjektList)
                {
                    if (berechtigungsObjekt.AAPBOGBerechtigungsObjGrID != null)
                    {
                        switch (pBenutzerSprache)
                        {
                            case "fr-CH":
                                berechtigungsObjekt.ACEBerechtigungsObjektGruppe!.AAPBOGBezeichnung = berechtigungsObjekt.ACEBerechtigungsObjektGruppe!.AAPBOGBezeichnungFR;
                                break;
                            case "it-CH":
                                berechtigungsObjekt.ACEBerechtigungsObjektGruppe!.AAPBOGBezeichnung = berechtigungsObjekt.ACEBerechtigungsObjektGruppe!.AAPBOGBezeichnungIT;
                                break;
                            case "en-US":
                                berechtigungsObjekt.ACEBerechtigungsObjektGruppe!.AAPBOGBezeichnung = berechtigungsObjekt.ACEBerechtigungsObjektGruppe!.AAPBOGBezeichnungEN;
                                break;
                            default:
                                berechtigungsObjekt.ACEBerechtigungsObjektGruppe!.AAPBOGBezeichnung = berechtigungsObjekt.ACEBerechtigungsObjektGruppe!.AAPBOGBezeichnungDE;
                                break;
                        }
                    }

                    // Same language rules as SelectOne: only the three exact codes pick a
                    // translation, and everything else falls back to German.
                    switch (pBenutzerSprache)
                    {
                        case "fr-CH":
                            berechtigungsObjekt.AAPBOBezeichnung = berechtigungsObjekt.AAPBOBezeichnungFR;
                            break;
                        case "it-CH":
                            berechtigungsObjekt.AAPBOBezeichnung = berechtigungsObjekt.AAPBOBezeichnungIT;
                            break;
                        case "en-US":
                            berechtigungsObjekt.AAPBOBezeichnung = berechtigungsObjekt.AAPBOBezeichnungEN;
                            break;
                        default:
                            berechtigungsObjekt.AAPBOBezeichnung = berechtigungsObjekt.AAPBOBezeichnungDE;
                            break;
                    }
                    
                    // Every loaded object is added, in the order the repository returns them.
                    ret.Add(berechtigungsObjekt);
                }
            }
            return ret;
        }

        /// <summary>
        /// Alle Datenbank-Berechtigungen zu einem Modul finden
        /// </summary>
        /// <param name="pContextApplikation">Datenbankcontext-Application</param>
        /// <param name="pModulElement">Datenbank-Objekt AAPMO-Module-Element</param>
        /// <param name="pBenutzerSprache">Sprache des Benutzers</param>
        /// <returns>Ergebnis-Liste Datenbank-Berechtigungen</returns>
        public static ObservableCollection<AAPMOBerechtigungsObjekt> SelectAll(AOApplikationContextCore pContextApplikation, AAPMOModulElement pModulElement, string pBenutzerSprache)
        {
            ObservableCollection<AAPMOBerechtigungsObjekt> ret = new();
            if (pContextApplikation != null) 
            {
                var vBerechtigungsObjektRepo = new AOApplikationRepositoryCore(pContextApplikation);
                // Filters on the module ID and the module element ID of the given element only.
                // The permission object ID is not restricted, so every object of that element is
                // returned.
                var vBerechtigungsObjektList = vBerechtigungsObjektRepo.Select<AAPMOBerechtigungsObjekt>(item => item.AAPMOModulID == pModulElement.AAPMOModulID && item.AAPMEModulElementID == pModulElement.AAPMEModulElementID, "ACEBerechtigungsObjektGruppe");

                ret.Clear();
                foreach (var berechtigungsObjekt in vBerechtigungsObjektList)
                {
                    if (berechtigungsObjekt.AAPBOGBerechtigungsObjGrID != null)
                    {
                        switch (pBenutzerSprache)
                        {
                            case "fr-CH":
                                berechtigungsObjekt.ACEBerechtigungsObjektGruppe!.AAPBOGBezeichnung = berechtigungsObjekt.ACEBerechtigungsObjektGruppe!.AAPBOGBezeichnungFR;
                                break;
                            case "it-CH":
                                berechtigungsObjekt.ACEBerechtigungsObjektGruppe!.AAPBOGBezeichnung = berechtigungsObjekt.ACEBerechtigungsObjektGruppe!.AAPBOGBezeichnungIT;
                                break;
                            case "en-US":
                                berechtigungsObjekt.ACEBerechtigungsObjektGruppe!.AAPBOGBezeichnung = berechtigungsObjekt.ACEBerechtigungsObjektGruppe!.AAPBOGBezeichnungEN;
                                break;
                            default:
                                berechtigungsObjekt.ACEBerechtigungsObjektGruppe!.AAPBOGBezeichnung = berechtigungsObjekt.ACEBerechtigungsObjektGruppe!.AAPBOGBezeichnungDE;
                                break;
                        }
                    }

                    switch (pBenutzerSprache)
                    {
                        case "fr-CH":
                            berechtigungsObjekt.AAPBOBezeichnung = berechtigungsObjekt.AAPBOBezeichnungFR;
                            break;
                        case "it-CH":
                            berechtigungsObjekt.AAPBOBezeichnung = berechtigungsObjekt.AAPBOBezeichnungIT;
                            break;
                        case "en-US":
                            berechtigungsObjekt.AAPBOBezeichnung = berechtigungsObjekt.AAPBOBezeichnungEN;
                            break;
                        default:
                            berechtigungsObjekt.AAPBOBezeichnung = berechtigungsObjekt.AAPBOBezeichnungDE;
                            break;
                    }
                    
                    ret.Add(berechtigungsObjekt);
                }
            }
            return ret;
        }

        /// <summary>
        /// Einen Datenbank-Berechtigungsobjekt muttieren
        /// </summary>
        /// <param name="pContextApplikation">Datenbankcontext-Application</param>
        /// <param name="pBerechtigungsObjekt">Datenbank-Objekt AAPMO-Berechtigungsobjekt</param>
        public static void Update(AOApplikationContextCore pContextApplikation, AAPMOBerechtigungsObjekt pBerechtigungsObjekt)
        {
            // All three key parts must be positive; for example, module 20 with element 0 makes
            // the call do nothing, without an error.
            if (pContextApplikation != null && pBerechtigungsObjekt != null && pBerechtigungsObjekt.AAPMOModulID > 0
                                            && pBerechtigungsObjekt.AAPMEModulElementID > 0 && pBerechtigungsObjekt.AAPBEBerechtigungsObjID > 0
                                            && pContextApplikation != null)
            {
                var vBenutzerRepo = new AOApplikationRepositoryCore(pContextApplikation);
                vBenutzerRepo.Update(pBerechtigungsObjekt);
            }
        }

        /// <summary>
        /// Einen Datenbank-Berechtigungsobjekt einfügen
        /// </summary>
        /// <param name="pContextApplikation">Datenbankcontext-Application</param>
        /// <param name="pBerechtigungsObjekt">Datenbank-Objekt AAPMO-Berechtigungsobjekt</param>
        public static AAPMOBerechtigungsObjekt Insert(AOApplikationContextCore pContextApplikation, AAPMOBerechtigungsObjekt pBerechtigungsObjekt)
        {
            // When the context is null, a fresh empty object is returned, so callers never get
            // null but also no stored record.
            var ret = new AAPMOBerechtigungsObjekt();
            if (pContextApplikation != null) 
            {
                var vBerechtigungsObjektRepo = new AOApplikationRepositoryCore(pContextApplikation);
                // Returns whatever the repository gives back for the inserted object.
                ret = vBerechtigungsObjektRepo.Insert(pBerechtigungsObjekt);
            }
            return ret;
        }

        /// <summary>
        /// Einen Liste von Datenbank-Berechtigungsobjekt einfügen
        /// </summary>
        /// <param name="pContextApplikation">Datenbankcontext-Application</param>
        /// <param name="pList">Liste AAPMO-Berechtigungsobjekt</param>
        public static void InsertList(AOApplikationContextCore pContextApplikation, List<AAPMOBerechtigungsObjekt> pList)
        {
            try
            {
                // A null context and a null or empty list are skipped without an error.
                if (pContextApplikation != null && pList != null && pList.Count > 0)
                {
                    var vBerechtigungsObjektRepo = new AOApplikationRepositoryCore(pContextApplikation);
                    vBerechtigungsObjektRepo.InsertList(pList);
                }
            }
            catch (Exception ex)
            {
                // The innermost exception is logged, then rethrown to the caller.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);

                throw;
            }
        }

        /// <summary>
        /// Einen Datenbank-Berechtigungsobjekt löschen
        /// </summary>
        /// <param name="pContextApplikation">Datenbankcontext-Application</param>
        /// <param name="pBerechtigungsObjekt">Datenbank-Objekt AAPMO-Berechtigungsobjekt</param>
        public static void Loeschen(AOApplikationContextCore pContextApplikation, AAPMOBerechtigungsObjekt pBerechtigungsObjekt)
        {
            // Same key rule as Update: deletion only happens when the module, element and
            // permission object IDs are all positive.
            if (pContextApplikation != null && pBerechtigungsObjekt != null && pBerechtigungsObjekt.AAPMOModulID > 0
                                            && pBerechtigungsObjekt.AAPMEModulElementID > 0 && pBerechtigungsObjekt.AAPBEBerechtigungsObjID > 0)
            {
                var vBenutzerRepo = new AOApplikationRepositoryCore(pContextApplikation);
                vBenutzerRepo.Delete(pBerechtigungsObjekt);
            }
        }

        /// <summary>
        /// Berechtigung für einen bestimmten Benutzer holen
        /// Die Berechtigung wird in der Sicherheitsgruppe des Benutzers definiert
        /// </summary>
        /// <param name="pSicherheitsGruppe">Objekt-ID AAPMO-Sicherheitsgruppe</param>
        /// <param name="pModul">Objekt-ID AAPMO-Modul</param>
        /// <param name="pModulElement">Objekt-ID AAPMO-ModulElement</param>
        /// <param name="pBerechtigungObjekt">Objekt-ID AAPMO-Berechtigungsobjekt</param>
        /// <returns>Der Aktivitätscode der Berechtigung für das Berechtigungsobjekt</returns>
        public static AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode GetBenutzerBerechtigung(int pSicherheitsGruppe, int pModul, int pModulElement, int pBerechtigungObjekt)
        {
            try
            {
                var ret = new AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode();

                // Access starts as open; with user management switched off this value is kept.
                ret = AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Freigegeben;

                // The security group's stored permission is consulted only while user management
                // is active.
                if (AALGlobal.GLAppKonfigurationDB.AAPAKBenutzerVerwaltungAktiv)
                {
                    // The probe holds the full key: security group, module, module element and
                    // permission object.
                    var where = new AAPMOSicherheitsGrBerechtigungsObj
                    {
                        AAPSGSicherheitsGrID = pSicherheitsGruppe,
                        AAPMOModulID = pModul,
                        AAPMEModulElementID = pModulElement,
                        AAPBEBerechtigungsObjID = pBerechtigungObjekt
                    };

                    // Uses its own context, which is opened and disposed within this call.
                    using (AOApplikationContextCore vContextApplikation = new(AALGlobal.GLDatenbankApplikationConnectionString))
                    {
                        AOApplikationContextCore.CheckDbConnectionOpen(vContextApplikation);

                        var berechtigung = AAPDBSicherheitsGrBerechtigungsObj.SelectOne(vContextApplikation, where);
                        if (berechtigung != null)
                        {
                            // The stored activity code ID is cast directly to the enum, so its
                            // numeric values must match the enum members.
                            ret = (AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode)berechtigung.AAPACAktivitaetsCodeID!;
                        }
                        else
                        {
                            // No permission entry for this combination means blocked.
                            ret = AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Gesperrt;
                        }
                    }
                }
                else
                {
                    ret = AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Freigegeben;
                }

                // The license is only checked when licensing is active and access is still open,
                // so a blocked result stays blocked.
                if (AALGlobal.GLLizenzierungAktiv && ret == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Freigegeben)
                {
                    ret = CheckModulLizenz(ret, pModul);
                }

                return ret;
            }
#pragma warning disable CS0168 // Variable wird deklariert, aber niemals verwendet.
            catch (System.IO.IOException ex)
#pragma warning restore CS0168 // Die Variable wird deklariert, wird aber nie verwendet.
            {
                // Only I/O errors are caught here: they are logged with their message and turn the
                // result into blocked, while any other exception propagates to the caller.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.Message, true);

                return AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Gesperrt;
            }
        }

        /// <summary>
        /// Returns the incoming activity code unchanged or replaces it with the expired code. For
        /// example, module 60 with a valid type-1 license and an invalid type-2 license sorts type
        /// 2 first, so the result is expired.
        /// </summary>
        public static AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode CheckModulLizenz(AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode pAktivitaetsCode, int pModul)
        {
            var ret = pAktivitaetsCode;

            try
            {
                // Codes other than open, and module IDs of zero or below, are returned unchanged.
                if (pAktivitaetsCode == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Freigegeben && pModul > 0)
                {
                    // Without license data or a machine fingerprint, only module 10 keeps its
                    // access.
                    if (AALGlobal.GLAOLizenzierungXML != null && AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine != null)
                    {
                        // A missing or empty license list expires every module, module 10
                        // included.
                        if (AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz != null && AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Count > 0)
                        {
                            // For module 60, the licenses that have a wage module entry are sorted
                            // by license type, highest first, and the first one decides.
                            if (pModul == 60) // Modul AgroLohn
                            {
                                var vLizenzListe = AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Where(w => w.ModulLohn != null).OrderByDescending(o => o.LizenzTyp).ToList(); // Testlizenz, Vollversion....

                                if (vLizenzListe != null && vLizenzListe.Count > 0)
                                {
                                    // Only the highest-typed license counts, so a valid license of
                                    // a lower type does not keep access open when the highest one
                                    // is invalid.
                                    if (vLizenzListe.First().IstLizenzGueltig == false) // Lizenz abgelaufen!!!
                                    {
                                        ret = AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.LizenzAbgelaufen;
                                    }
                                }
                                else // Keine Lizenz!!!
                                {
                                    // No license with a wage module entry means expired.
                                    ret = AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.LizenzAbgelaufen;
                                }
                            }
                            else if (pModul == 20) // Modul AgroBase
                            {
                                // Module 20 runs the same query and validity rule as module 60,
                                // filtering on the same wage module entry.
                                var vLizenzListe = AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Where(w => w.ModulLohn != null).OrderByDescending(o => o.LizenzTyp).ToList(); // Testlizenz, Vollversion....

                                if (vLizenzListe != null && vLizenzListe.Count > 0)
                                {
                                    if (vLizenzListe.First().IstLizenzGueltig == false) // Lizenz abgelaufen!!!
                                    {
                                        ret = AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.LizenzAbgelaufen;
                                    }
                                }
                                else // Keine Lizenz!!!
                                {
                                    ret = AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.LizenzAbgelaufen;
                                }
                            }
                            else if (pModul == 10) // Modul AgroAdmin
                            {
                                // Nichts norwendig, hat immer Zugriff!!!!
                            }
                            else
                            {
                                // When licenses exist, any module other than 10, 20 or 60 is
                                // treated as expired.
                                ret = AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.LizenzAbgelaufen;
                            }
                        }
                        else
                        {
                            ret = AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.LizenzAbgelaufen;
                        }
                    }
                    else
                    {
                        if (pModul == 10) // Modul AgroAdmin
                        {
                            // Nichts norwendig, hat immer Zugriff!!!!
                        }
                        else
                        {
                            // Without license data, module 10 passes and every other module
                            // expires.
                            ret = AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.LizenzAbgelaufen;
                        }
                    }
                }
                else
                {
                    // Nichts norwendig, wird geprüft wenn Zugriff Freigegeben wurde!!!!
                }
            }
#pragma warning disable CS0168 // Variable ist deklariert, wird aber nie verwendet
            catch (Exception ex)
#pragma warning restore CS0168 // Variable ist deklariert, wird aber nie verwendet
            {
                // Errors while reading license data are logged but not rethrown.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);

                // After an error, module 10 keeps the incoming code and every other module
                // expires.
                if (pModul != 10) // Modul AgroAdmin hat immer Zugriff
                {
                    ret = AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.LizenzAbgelaufen;
                }
            }

            return ret;
        }
    }
}
