/*
 * Wraps the licence server's REST interface for the licensing features: login and registration,
 * password actions, trial orders, creating licences, attaching machines, listing, key validation
 * and reachability checks. Every server call builds a new RestClient on MKEYGEN_REST_CLIENT, sends
 * JSON:API headers, waits for the response and turns a failed response into an AALStrukError
 * through ErrorHandling. Callers therefore check the returned StrukError instead of catching
 * exceptions. AOTestVersionBestellen shows the required call order: obtain a user token, check
 * each module for an earlier trial on this machine, create one licence, attach the machine,
 * validate the key, store it in the licensing XML and finally delete the token. Shared state comes
 * from AALGlobal (current fingerprint, loaded licensing XML) and from the static server settings
 * at the top of the class.
 */
using GalneLor.Global;
using GalneLor.Global.Lizenzierung.V01;
using GalneLor.Resources.Resources;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSError;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSLizenz;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSLizenzPage;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSMaschinePage;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSToken;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSUser;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1.NSValidateKeyMeta;
using DevExpress.Xpf.Core;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

namespace GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1
{
    /// <summary>
    /// A static class with no instance state. The only values that can change are MKEYGEN_SERVER
    /// and the public static key and ID fields, and every request reads them at the moment it is
    /// built, so a change affects the next call, not calls already under way.
    /// </summary>
    public static class KGTools
    {
        #region -------------------------------------- AO / Lohn V3.0 ab 01.09.2024 (Beginn KeyGen V2) -------------------------------------- 

        /// <summary>
        /// Module Beschreibungen
        /// </summary>
        public const string MModul_Lohn = "Lohn";
        /// <summary>
        /// The module names are compared by exact string equality in AOTestVersionBestellen and,
        /// after trimming, against the comma list stored in machine metadata by
        /// CheckTestversion_SchonEinmalBestellt. Changing one of these texts means trials already
        /// recorded under the old text are no longer detected for that module.
        /// </summary>
        public const string MModul_Buchhaltung = "Buchhaltung";
        public const string MModul_Debitoren = "Debitoren";
        public const string MModul_Kreditoren = "Kreditoren";
        public const string MModul_Fakturierung = "Fakturierung";
        public const string MModul_Kontenabgleich = "Kontenabgleich";
        public const string MModul_Scan = "Scan";

        /// <summary>
        /// Der KeyGen Account
        /// </summary>
        public const string MKEYGEN_CURRENT_ACCOUNT_ID = "<KEYGEN_ACCOUNT_ID>";

        /// <summary>
        /// The licence server: AOUKonfigurationsDateien.GetApplikationsKonfigurationen reads it from the application
        /// configuration (configuration/appSettings/lizenzierung/keygenServer); without that entry, this machine.
        /// </summary>
        public static string MKEYGEN_SERVER { get; set; } = "http://127.0.0.1:8091";

        /// <summary>
        /// Die KeyGen Rest Client
        /// </summary>
        public static string MKEYGEN_REST_CLIENT => MKEYGEN_SERVER + "/v1/accounts/" + MKEYGEN_CURRENT_ACCOUNT_ID;


        /// <summary>
        /// Die Testzugangsdaten, welche verwendet werden, wenn jemand eine Testlizenz bestellt
        /// </summary>
        public const string MTESTUSER_EMAIL = "trial@vendor.example";
        /// <summary>
        /// Used together with MTESTUSER_EMAIL only by AOTestVersionBestellen, which logs in with
        /// them through HTTP Basic in Create_UserToken and deletes the resulting token before
        /// returning.
        /// </summary>
        public const string MTESTUSER_Passwort = "<TEST_USER_PASSWORD>";


        /// <summary>
        /// Die KeyGen PublicKey
        /// </summary>
        public static string MKEYGEN_PUBLIC_KEY = "-----BEGIN PUBLIC KEY-----" + Environment.NewLine +
                                "MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAyED1Vza4EINU53V9Mnmf" + Environment.NewLine +
                                "w0rJMnOdonpRrKA6s6Lrd5OsxUW+9B9C+V4JVZ5xvuLdRQBrVl8Bvspxx6ViZJiK" + Environment.NewLine +
                                "rSUYi3Z6GjseXEqykc4B1LYZN+Y77Qi8xaPPeujnuQT8+Teo6pCYYompJZOVZCpZ" + Environment.NewLine +
                                "zfTKK3Akd1BdkDpGYu8g0WAB/HQhJZnBowir1i90LWb8SvgnbTYJBA7W6evd0mRE" + Environment.NewLine +
                                "5XgH1dUA0cX6bEt7KIpkEaw3jGVXDsqwOEHoWtP70pfLNf08QCdAUplNFJm4BxBz" + Environment.NewLine +
                                "M+LjpfnR4UdCMQEWazt89IaFEVPZkPoJkmC8BlLuExE2U1ZDEeH8LYE4pPx943Lz" + Environment.NewLine +
                                "aQIDAQAB" + Environment.NewLine +
                                "-----END PUBLIC KEY-----";

        /// <summary>
        /// Der KeyGen Produkte ID
        /// </summary>
        public static Guid MKeygenProdukteID = new Guid("00000000-0000-0000-0000-000000000001");


        /// <summary>
        /// Die KeyGen Policy Testversion ID
        /// </summary>
        public static Guid MKeygenPolicyID_Testversion = new Guid("00000000-0000-0000-0000-000000000002");


        /// <summary>
        /// Die KeyGen Policy InBestellung ID
        /// </summary>
        public static Guid MKeygenPolicyID_InBestellung = new Guid("00000000-0000-0000-0000-000000000003");


        /// <summary>
        /// Testversion für die ausgewählten Module bestellen
        /// </summary>
        /// <param name="pListModuleBestellen"></param>
        /// <returns></returns>
        public static AALStrukError AOTestVersionBestellen(List<KGStrukModulBestellen> pListModuleBestellen)
        {
            // The result starts with Error false. Each failing step replaces it with the failing
            // call's error struct, so the caller sees the last error recorded. A null or empty
            // list, or a list where no entry has Bestellen set, returns this untouched struct
            // without any server call.
            AALStrukError wALStrukError = new AALStrukError();
            string wUserMail = MTESTUSER_EMAIL;
            string wUserPasswort = MTESTUSER_Passwort;
            // The empty struct is only a default. It is replaced by the global or freshly computed
            // fingerprint before any use.
            AALStrukAktuellerMaschinenFingerprint wALStrukAktuellerMaschinenFingerprint = new AALStrukAktuellerMaschinenFingerprint();
            // wFehler gates each later step. Once it is true, the remaining order steps are
            // skipped, but the token deletion at the end still runs whenever a token exists.
            bool wFehler = false;

            try
            {
                // A null list and an empty list are treated alike: nothing happens and no error is
                // reported.
                if (pListModuleBestellen != null && pListModuleBestellen.Count > 0)
                {
                    // Only the entries marked for ordering are kept, in the caller's order. This
                    // order later decides the order of names in the module list written to the
                    // machine, for example "Lohn, Scan" rather than "Scan, Lohn".
                    List<KGStrukModulBestellen> wListZuBestellen = new List<KGStrukModulBestellen>(pListModuleBestellen.Where(w => w.Bestellen));

                    if (wListZuBestellen != null && wListZuBestellen.Count > 0)
                    {
                        // All trials are ordered under the shared test account, not under the end
                        // user's account. The token from this login authorises every later
                        // listing, licence and machine call in this method.
                        KGStrukToken? wKGStrukToken = Create_UserToken(wUserMail, wUserPasswort);

                        // On a failed login the token struct carries an error and no UserToken.
                        // Then neither the order steps nor the token deletion at the end run, and
                        // the login error is what the caller gets back.
                        if (wKGStrukToken != null)
                        {
                            // Prüfen, ob beim Erstellen des UserTokens ein Fehler aufgetreten ist
                            if (wKGStrukToken.StrukError.Error == true)
                            {
                                // The server's error from the login, for example a wrong password
                                // for the test account, is passed straight through to the caller.
                                wALStrukError = wKGStrukToken.StrukError;
                                wFehler = true;
                            }

                            // Prüfen ob beim Retrieven oder Anmelden ein Fehler aufgetretn ist
                            if (!wFehler && wKGStrukToken.UserToken != null)
                            {
                                // Die aktuelle Maschine ermitteln
                                if (AALGlobal.GLAOMaschinenFingerprint != null &&
                                !string.IsNullOrEmpty(AALGlobal.GLAOMaschinenFingerprint.Fingerprint))
                                {
                                    // The fingerprint computed and held in AALGlobal is preferred.
                                    // Only when it is missing or empty is it computed here through
                                    // AOUMaschinenFingerprint.Value, and that value is kept in the
                                    // local variable for this order.
                                    wALStrukAktuellerMaschinenFingerprint = AALGlobal.GLAOMaschinenFingerprint;
                                }
                                else
                                {
                                    // Den Fingerprint ermitteln
                                    wALStrukAktuellerMaschinenFingerprint = AOUMaschinenFingerprint.Value();
                                }

                                // Merker für die Anzahl der schon einmal bestellten Module
                                string wModuleBereitsBestellt = string.Empty;
                                // Counts how many selected modules were found as already ordered.
                                // It is used only to choose singular or plural wording for the
                                // refusal text.
                                int wAnzahlModuleSchonBestellt = 0;

                                // Prüfen, ob die Maschine schon einmal mit demselben Modul, mit derselben Policy registriert worden ist
                                foreach (KGStrukModulBestellen wKGStrukModulBestellen in wListZuBestellen)
                                {
                                    // Each selected module gets its own paged machine listing,
                                    // filtered by this machine's fingerprint and the trial policy.
                                    // A module counts as already ordered when any trial machine
                                    // with this fingerprint lists it in its Module metadata. With
                                    // three modules selected, three separate listings are made,
                                    // all starting at page 1.
                                    KGLStrukOUTListMaschine wKGLStrukINListMaschine = CheckTestversion_SchonEinmalBestellt(

                                        new KGLStrukINListMaschine()
                                        {
                                            UserToken = wKGStrukToken.UserToken,
                                            PolicyID = MKeygenPolicyID_Testversion,
                                            PageNumber = 1,
                                            MaschinenFingerprint = wALStrukAktuellerMaschinenFingerprint.Fingerprint,
                                            Modul = wKGStrukModulBestellen.Modul,
                                        });

                                    // Prüfen, ob beim Auflisten ein Fehler aufgetreten ist
                                    if (wKGLStrukINListMaschine.StrukError.Error == true)
                                    {
                                        wALStrukError = wKGLStrukINListMaschine.StrukError;
                                        wFehler = true;
                                        // A listing error stops the checks at once. Modules not
                                        // yet checked are neither reported nor ordered.
                                        break;
                                    }

                                    // Die aktuelle Maschine ist schon einmal für die Testversion registriert worden
                                    if (wKGLStrukINListMaschine.MaschineBereitsVorhanden == true)
                                    {
                                        // Merken, welche Module schon einmal bereits vorher beetsllt worden sind
                                        if (wKGStrukModulBestellen.Modul == MModul_Lohn)
                                        {
                                            // Every branch of this chain handles one known module
                                            // in the same way: increase the count and append the
                                            // name to the comma list. A module text that matches
                                            // none of the seven constants is neither counted nor
                                            // named, so it can never block an order.
                                            wAnzahlModuleSchonBestellt += 1;

                                            if (string.IsNullOrEmpty(wModuleBereitsBestellt))
                                            {
                                                wModuleBereitsBestellt = MModul_Lohn;
                                            }
                                            else
                                            {
                                                // Example: if Lohn is found first and Scan later,
                                                // the text goes from "Lohn" to "Lohn, Scan" and the
                                                // count from 1 to 2.
                                                wModuleBereitsBestellt += ", Lohn";
                                            }
                                        }
                                        else if (wKGStrukModulBestellen.Modul == MModul_Buchhaltung)
                                        {
                                            // Same handling as Lohn, for the Buchhaltung module.
                                            wAnzahlModuleSchonBestellt += 1;

                                            if (string.IsNullOrEmpty(wModuleBereitsBestellt))
                                            {
                                                wModuleBereitsBestellt = MModul_Buchhaltung;
                                            }
                                            else
                                            {
                                                wModuleBereitsBestellt += ", Buchhaltung";
                                            }
                                        }
                                        else if (wKGStrukModulBestellen.Modul == MModul_Debitoren)
                                        {
                                            // Same handling, for the Debitoren module.
                                            wAnzahlModuleSchonBestellt += 1;

                                            if (string.IsNullOrEmpty(wModuleBereitsBestellt))
                                            {
                                                wModuleBereitsBestellt = MModul_Debitoren;
                                            }
                                            else
                                            {
                                                wModuleBereitsBestellt += ", Debitoren";
                                            }
                                        }
                                        else if (wKGStrukModulBestellen.Modul == MModul_Kreditoren)
                                        {
                                            // Same handling, for the Kreditoren module.
                                            wAnzahlModuleSchonBestellt += 1;

                                            if (string.IsNullOrEmpty(wModuleBereitsBestellt))
                                            {
                                                wModuleBereitsBestellt = MModul_Kreditoren;
                                            }
                                            else
                                            {
                                                wModuleBereitsBestellt += ", Kreditoren";
                                            }
                                        }
                                        else if (wKGStrukModulBestellen.Modul == MModul_Fakturierung)
                                        {
                                            // Same handling, for the Fakturierung module.
                                            wAnzahlModuleSchonBestellt += 1;

                                            if (string.IsNullOrEmpty(wModuleBereitsBestellt))
                                            {
                                                wModuleBereitsBestellt = MModul_Fakturierung;
                                            }
                                            else
                                            {
                                                wModuleBereitsBestellt += ", Fakturierung";
                                            }
                                        }
                                        else if (wKGStrukModulBestellen.Modul == MModul_Kontenabgleich)
                                        {
                                            // Same handling, for the Kontenabgleich module.
                                            wAnzahlModuleSchonBestellt += 1;

                                            if (string.IsNullOrEmpty(wModuleBereitsBestellt))
                                            {
                                                wModuleBereitsBestellt = MModul_Kontenabgleich;
                                            }
                                            else
                                            {
                                                wModuleBereitsBestellt += ", Kontenabgleich";
                                            }
                                        }
                                        else if (wKGStrukModulBestellen.Modul == MModul_Scan)
                                        {
                                            // Same handling, for the Scan module, the last of the
                                            // seven known names.
                                            wAnzahlModuleSchonBestellt += 1;

                                            if (string.IsNullOrEmpty(wModuleBereitsBestellt))
                                            {
                                                wModuleBereitsBestellt = MModul_Scan;
                                            }
                                            else
                                            {
                                                wModuleBereitsBestellt += ", Scan";
                                            }
                                        }
                                    }
                                }

                                // Prüfen, ob die Maschine schon einmal Testmodule bestellt hat
                                if (!string.IsNullOrEmpty(wModuleBereitsBestellt))
                                {
                                    // Any module already ordered refuses the whole order. Modules
                                    // never tried before are not ordered on their own; the user
                                    // has to deselect the listed ones and try again.
                                    string wErrorText = string.Empty;
                                    // Setting wFehler here skips licence creation, machine
                                    // activation, validation and storing. The token is still
                                    // deleted afterwards.
                                    wFehler = true;

                                    // The count only chooses singular or plural wording. The
                                    // module names themselves come from wModuleBereitsBestellt,
                                    // for example "Lohn, Scan".
                                    if (wAnzahlModuleSchonBestellt == 1)
                                    {
                                        // Singular heading, used when exactly one module was
                                        // found.
                                        wErrorText = "Für das folgende Modul wurde bereits schon einmal eine Testversion bestellt: " + Environment.NewLine + Environment.NewLine;
                                    }
                                    else
                                    {
                                        // Plural heading, used for two or more found modules.
                                        wErrorText = "Für die folgenden Module wurde bereits schon einmal eine Testversion bestellt: " + Environment.NewLine + Environment.NewLine;
                                    }

                                    // Example: for Lohn and Scan the text reads the plural
                                    // heading, a blank line, "Lohn, Scan", a blank line and then
                                    // the closing advice.
                                    wErrorText = wErrorText + wModuleBereitsBestellt + Environment.NewLine + Environment.NewLine;

                                    wErrorText = wErrorText + "Bitte wählen Sie nur Module für die Sie noch nie eine Testversion bestellt haben oder wenden Sie sich an Beispiel Software AG.";

                                    // The struct set here is the one returned, unless the token
                                    // deletion at the end fails and replaces it.
                                    wALStrukError.Error = true;
                                    // Code 100 marks the "trial already ordered" refusal. It is
                                    // set only here, while server errors carry their own message
                                    // through ErrorHandling.
                                    wALStrukError.ErrorCode = 100;
                                    // The message is the full German text built above, ready to
                                    // show in ShowErrorMessage without further formatting.
                                    wALStrukError.Message = wErrorText;
                                }

                                // Die Testversionen bestellen
                                if (!wFehler)
                                {
                                    // Erstmal alle angeklickten Module auf eine Lizenz bestellen

                                    // Die Lizenz-Module
                                    string wLizenzModule = string.Empty;

                                    // One licence is created for all selected modules together,
                                    // not one licence per module. The modules are told apart only
                                    // through the machine's Module metadata and the Lohn entry in
                                    // the licence metadata.
                                    KGStrukINCreateLizenz? wKGStrukINCreateLizenz = new KGStrukINCreateLizenz();
                                    // A fresh metadata object, filled step by step below and sent
                                    // as the licence's metadata by Create_Lizenz.
                                    wKGStrukINCreateLizenz.MetadatenLizenz = new NSLizenz.Metadata();

                                    // Lohn metadata is always serialised, starting inactive. An
                                    // order without Lohn therefore still sends a Lohn entry with
                                    // Aktiv = false.
                                    ModulAuspraegungLohn wModulAuspraegungLohn = new ModulAuspraegungLohn();
                                    wModulAuspraegungLohn.Aktiv = false;

                                    // Serialising here, before the loop, guarantees a Lohn value
                                    // even when Lohn is not selected.
                                    wKGStrukINCreateLizenz.MetadatenLizenz.Lohn = SerializeAuspraegungLohn.ToJson(wModulAuspraegungLohn);

                                    // wLizenzModule becomes the comma list stored on the machine,
                                    // for example "Lohn, Scan".
                                    // CheckTestversion_SchonEinmalBestellt later splits exactly
                                    // this text, so the separator must stay a comma.
                                    foreach (KGStrukModulBestellen wKGStrukModulBestellen in wListZuBestellen)
                                    {
                                        // Module auf dei Lizenz-Module hinzufügen
                                        if (!string.IsNullOrEmpty(wLizenzModule))
                                        {
                                            // Example: with Lohn and Scan selected, the first pass
                                            // sets "Lohn" and the second gives "Lohn, Scan".
                                            wLizenzModule = wLizenzModule + ", " + wKGStrukModulBestellen.Modul;
                                        }
                                        else
                                        {
                                            wLizenzModule = wKGStrukModulBestellen.Modul;
                                        }

                                        // Die Lizenz-Module vervollständigen
                                        if (wKGStrukModulBestellen.Modul == MModul_Lohn)
                                        {
                                            // A Lohn trial is fixed at 250 employees and 99999
                                            // clients. The JSON is re-serialised after the change,
                                            // so the licence carries the active values.
                                            wModulAuspraegungLohn.Aktiv = true;
                                            wModulAuspraegungLohn.AnzahlMitarbeiter = 250;
                                            wModulAuspraegungLohn.AnzahlMandanten = 99999;

                                            // The Lohn value has to be serialised again because
                                            // the earlier JSON still holds the inactive state. The
                                            // licence keeps only the last serialised text.
                                            wKGStrukINCreateLizenz.MetadatenLizenz.Lohn = SerializeAuspraegungLohn.ToJson(wModulAuspraegungLohn);
                                        }
                                    }

                                    // Die restlichen Lizenz-Parameter vervollständigen
                                    wKGStrukINCreateLizenz.UserToken = wKGStrukToken.UserToken;
                                    // This name is what ValidateKeyNachbearbeitenLizenzText puts
                                    // at the front of the licence text shown later.
                                    wKGStrukINCreateLizenz.LizenzName = "Testversion";
                                    // The licence type is sent as the string "10" and not as a
                                    // number.
                                    wKGStrukINCreateLizenz.MetadatenLizenz.LizenzTyp = 10.ToString();
                                    // Programme type and old product code are sent as "0" for
                                    // trials.
                                    wKGStrukINCreateLizenz.MetadatenLizenz.ProgrammTyp = "0";
                                    wKGStrukINCreateLizenz.MetadatenLizenz.ProdCodeOld = "0";
                                    // Both address fields are sent empty, since a trial is not
                                    // tied to a licensee's address.
                                    wKGStrukINCreateLizenz.MetadatenLizenz.AdresseLizenznehmer = string.Empty;
                                    wKGStrukINCreateLizenz.MetadatenLizenz.AdresseAnsprechpartner = string.Empty;
                                    // The trial policy ID is the value
                                    // ValidateKeyNachbearbeitenLizenzTyp compares against to
                                    // report TestLizenz. A licence under any other policy is
                                    // reported as AktiveLizenz.
                                    wKGStrukINCreateLizenz.PolicyID = MKeygenPolicyID_Testversion;
                                    // The owner is the user behind the token, which here is the
                                    // shared test account.
                                    wKGStrukINCreateLizenz.UserID = wKGStrukToken.UserToken.Data.Relationships.Bearer.Data.Id;

                                    // Die Lizenz erstellen
                                    KGStrukLizenz wKGStrukLizenz = Create_Lizenz(wKGStrukINCreateLizenz);

                                    // Prüfen, ob beim Erstellen der Lizenz ein Fehler aufgetreten ist
                                    if (wKGStrukLizenz.StrukError != null)
                                    {
                                        if (wKGStrukLizenz.StrukError.Error == true)
                                        {
                                            wALStrukError = wKGStrukLizenz.StrukError;
                                            wFehler = true;
                                        }
                                    }

                                    // Die Lizenz mit einer Maschine verknüpfen
                                    if (!wFehler)
                                    {
                                        // Activation needs the same token, the licence data just
                                        // returned and the attributes of this machine.
                                        KGStrukINActivateMaschine? wKGLStrukINActivateMaschine = new KGStrukINActivateMaschine();
                                        wKGLStrukINActivateMaschine.UserToken = wKGStrukToken.UserToken;
                                        // Lizenz.Data is read only when licence creation reported
                                        // no error, so it is the licence created a moment ago.
                                        wKGLStrukINActivateMaschine.LizenzData = wKGStrukLizenz.Lizenz.Data;

                                        // Die Maschinen-Attribute vervollständigen
                                        NSMaschine.Attributes wMaschinenAttributes = GetMaschinenData();
                                        // GetMaschinenData supplies computer name, platform,
                                        // hostname and local IP address through WMI and helper
                                        // calls.
                                        wKGLStrukINActivateMaschine.AttributesMaschine = wMaschinenAttributes;
                                        // wMaschinenAttributes is the same object already assigned
                                        // to AttributesMaschine, so setting the fingerprint after
                                        // the assignment still reaches the request.
                                        wMaschinenAttributes.Fingerprint = wALStrukAktuellerMaschinenFingerprint.Fingerprint;

                                        // Die Meta-Daten
                                        if (wKGLStrukINActivateMaschine.AttributesMaschine.Metadata == null)
                                        {
                                            wKGLStrukINActivateMaschine.AttributesMaschine.Metadata = new NSMaschine.Metadata();
                                        }

                                        // GetMaschinenMetaData builds a new metadata object with
                                        // name, device type, model, serial number, manufacturer,
                                        // OS version and the server fields taken from the
                                        // fingerprint struct. Module list and fingerprint history
                                        // are set right after.
                                        wKGLStrukINActivateMaschine.AttributesMaschine.Metadata = GetMaschinenMetaData(wALStrukAktuellerMaschinenFingerprint);
                                        // The module list written here is what later duplicate
                                        // checks search for on this machine.
                                        wKGLStrukINActivateMaschine.AttributesMaschine.Metadata.Module = wLizenzModule;
                                        // A newly activated machine starts with an empty
                                        // fingerprint history.
                                        wKGLStrukINActivateMaschine.AttributesMaschine.Metadata.FingerprintHistorie = string.Empty;

                                        // Activation links this machine's fingerprint to the new
                                        // licence. The validation that follows is scoped to that
                                        // fingerprint, so it depends on this step having
                                        // succeeded.
                                        KGStrukMaschine? wKGStrukMaschineActivate = Activate_Machine(wKGLStrukINActivateMaschine);

                                        // Prüfen, ob beim Erstellen der Lnizenz&Maschine ein Fehler aufgetreten ist
                                        if (wKGStrukMaschineActivate.StrukError != null)
                                        {
                                            // If activation fails, the licence created above stays
                                            // on the server without a machine. Only the error is
                                            // returned; no licence is deleted here.
                                            if (wKGStrukMaschineActivate.StrukError.Error == true)
                                            {
                                                wALStrukError = wKGStrukMaschineActivate.StrukError;
                                                wFehler = true;
                                            }
                                        }
                                    }

                                    // Die Lizenz validieren, Lizenz nachbereiten und in der AOLizenzierung.xml abspeichern
                                    KGStrukValidateKeyOUT? wKGStrukValidateKeyOUT = null;

                                    if (!wFehler)
                                    {
                                        // Die Lizenz validieren anhand des Fingerabdrucks
                                        wKGStrukValidateKeyOUT = ValidateKey(wKGStrukLizenz.Lizenz.Data.Attributes.Key, wALStrukAktuellerMaschinenFingerprint.Fingerprint);

                                        if (wKGStrukValidateKeyOUT.StrukError != null)
                                        {
                                            if (wKGStrukValidateKeyOUT.StrukError.Error == true)
                                            {
                                                // A validation error stops the order before anything
                                                // is written to the licensing XML.
                                                wALStrukError = wKGStrukValidateKeyOUT.StrukError;
                                                wFehler = true;
                                            }
                                        }
                                    }

                                    // Die Lizenz in der AOLizenzierungXML.xml abspeichern
                                    if (!wFehler)
                                    {
                                        // KGUser is null because the licence belongs to the shared
                                        // test account and not to a logged-in user.
                                        AOULizenzierungXML.SetAOLizenzierungXML(new StrukSetLizenzierungsXML()
                                        {
                                            ValidateKeyOUT = wKGStrukValidateKeyOUT,
                                            LizenzKey = wKGStrukLizenz.Lizenz.Data.Attributes.Key,
                                            FingerprintMaschine = wALStrukAktuellerMaschinenFingerprint.Fingerprint,
                                            KGUser = null
                                        });
                                    }
                                }
                            }

                            // den aktuellen UserToken löschen
                            if (wKGStrukToken.UserToken != null)
                            {
                                // The token deletion runs after a successful order and after any
                                // failure, as long as the login produced a token.
                                AALStrukError wKGStrukUserTokenDelete = Delete_User_Token(wKGStrukToken.UserToken);

                                if (wKGStrukUserTokenDelete != null)
                                {
                                    // Prüfen, ob beim Löschen des UserTokens ein Fehler aufgetreten ist
                                    if (wKGStrukUserTokenDelete.Error == true)
                                    {
                                        // A deletion error replaces any earlier error in the
                                        // returned struct, including the code 100 refusal and
                                        // server errors from earlier steps.
                                        wALStrukError = wKGStrukUserTokenDelete;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged. The returned struct then holds whatever error was
                // set before the exception, which can be none, so an exception can come back as
                // apparent success.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            // The caller gets Error false after a completed order, or the struct of the last
            // failing step.
            return wALStrukError;
        }




        /// <summary>
        /// Anmelden mit E-Mail und Passwort
        /// </summary>
        /// <param name="pEMail"></param>
        /// <param name="pPasswort"></param>
        /// <returns></returns>
        public static KGStrukToken KeygenLogin(string pEMail, string pPasswort)
        {
            // The default is an empty token struct, returned when the input is incomplete or an
            // exception occurs.
            KGStrukToken wKGStrukToken = new KGStrukToken();

            try
            {
                // Empty credentials return an empty token struct without contacting the server.
                if (!string.IsNullOrEmpty(pEMail) &&
                !string.IsNullOrEmpty(pPasswort))
                {
                    // The login itself happens in Create_UserToken. The caller gets its struct
                    // unchanged, with either UserToken or StrukError set.
                    wKGStrukToken = Create_UserToken(pEMail, pPasswort);
                }
            }
            catch (Exception ex)
            {
                // After an exception the token struct from before the failing call is returned,
                // which is the empty default here.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            // Unlike AOTestVersionBestellen, this method does not delete the token. The caller
            // owns it and can pass it to Delete_User_Token later.
            return wKGStrukToken;
        }



        /// <summary>
        /// User registrieren und anmelden
        /// </summary>
        /// <param name="pKGRegistrierungUser"></param>
        /// <returns></returns>
        public static KGLStrukOUTRegistrierung KeygenRegistrierung(KGRegistrierungUser pKGRegistrierungUser)
        {
            // The result collects the created user, the login token and any error from the two
            // server calls.
            KGLStrukOUTRegistrierung wKGLStrukOUTRegistrierung = new KGLStrukOUTRegistrierung();
            bool wFehler = false;

            try
            {
                // A null registration object returns an empty result with no error and sends no
                // request.
                if (pKGRegistrierungUser != null)
                {
                    // Create the user
                    KGStrukUser? wKGStrukUser = Create_User(pKGRegistrierungUser);

                    if (wKGStrukUser != null)
                    {
                        // Prüfen ob beim Erstellen des Users ein Fehler aufgetreten ist
                        if (wKGStrukUser.StrukError.Error == true)
                        {
                            // A registration error, for example an e-mail already in use, is
                            // returned and the login step is skipped.
                            wKGLStrukOUTRegistrierung.StrukError = wKGStrukUser.StrukError;
                            wFehler = true;
                        }
                        else
                        {
                            // The created user is kept even when the login that follows fails.
                            wKGLStrukOUTRegistrierung.User = wKGStrukUser.User;
                        }
                    }

                    if (!wFehler)
                    {
                        // After the user is created, a login is made with the same credentials so
                        // the caller gets a token straight away. A failed login still leaves the
                        // created user in the result.
                        KGStrukToken? wKGStrukToken = Create_UserToken(pKGRegistrierungUser.RegUserEMail, pKGRegistrierungUser.RegUserPasswort);



                        if (wKGStrukToken != null)
                        {
                            // Prüfen, ob beim Erstellen des UserTokens ein Fehler aufgetreten ist
                            if (wKGStrukToken.StrukError.Error == true)
                            {
                                // A login error goes into the same StrukError field. The created
                                // user remains in User, so the caller can tell "registered but not
                                // logged in" from a registration failure.
                                wKGLStrukOUTRegistrierung.StrukError = wKGStrukToken.StrukError;
                                wFehler = true;
                            }
                            else if (wKGStrukToken.UserToken != null)
                            {
                                // The token is returned to the caller, who owns it from here; this
                                // method does not delete it.
                                wKGLStrukOUTRegistrierung.UserToken = wKGStrukToken.UserToken;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Here the exception's message is returned as the error text, unlike most methods
                // in this class, which only log.
                wKGLStrukOUTRegistrierung.StrukError.Error = true;
                wKGLStrukOUTRegistrierung.StrukError.Message = ex.Message;

                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return wKGLStrukOUTRegistrierung;
        }


        /// <summary>
        /// Einstiegspunkt für Lizenzierung / Verwaltung
        /// Prüft/holt den User 
        /// WILizenzierungVerwaltungView aufrufen 
        /// WILizenzierungVerwaltungViewModel aufrufen 
        /// </summary>
        /// <param name="pKGUserToken"></param>
        public static void KeygenStartLizenzierungVerwaltung(KGToken pKGUserToken)
        {
            try
            {
                // A null token opens nothing and shows no error.
                if (pKGUserToken != null)
                {
                    // User holen
                    KGStrukUser? wKGStrukUser = Retrieve_User(pKGUserToken);

                    // The user is fetched again with the token before the dialog opens, so an
                    // expired token shows an error instead of the window.
                    if (wKGStrukUser != null)
                    {
                        // Prüfen, ob beim Holen des Users ein Fehler aufgetreten ist
                        if (wKGStrukUser.StrukError.Error == true)
                        {
                            // The error is shown in a message box over the main window; nothing is
                            // returned to the caller.
                            ShowErrorMessage(Application.Current.MainWindow, wKGStrukUser.StrukError);
                        }
                        else if (wKGStrukUser.User != null)
                        {
                            // Den Prozess 'Lizenzierung Verwaltung' aufrufen
                            WILizenzierungVerwaltungView wWILizenzierungVerwaltungView = new WILizenzierungVerwaltungView();
                            WILizenzierungVerwaltungViewModel wWILizenzierungVerwaltungViewModel = new WILizenzierungVerwaltungViewModel();

                            // The view model gets the token and the freshly fetched user, so the
                            // dialog works with the current server data for that user.
                            wWILizenzierungVerwaltungViewModel.StartKGUserToken = pKGUserToken;
                            wWILizenzierungVerwaltungViewModel.StartKGUser = wKGStrukUser.User;
                            // Owner and CenterOwner keep the dialog centred over the main window
                            // and modal to it.
                            wWILizenzierungVerwaltungView.Owner = Application.Current.MainWindow;
                            wWILizenzierungVerwaltungView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                            // The view model gets a reference to its own window and the window
                            // gets the view model as DataContext, so each can reach the other
                            // while the dialog is open.
                            wWILizenzierungVerwaltungViewModel.StartOwnerWindow = wWILizenzierungVerwaltungView;
                            wWILizenzierungVerwaltungView.DataContext = wWILizenzierungVerwaltungViewModel;
                            // ShowDialog blocks until the window closes. Cleanup runs only
                            // afterwards.
                            wWILizenzierungVerwaltungView.ShowDialog();
                            // Cleanup runs after the dialog closes, and then both references are
                            // dropped.
                            if (wWILizenzierungVerwaltungView != null)
                            {
                                wWILizenzierungVerwaltungView.Cleanup();
                            }
                            wWILizenzierungVerwaltungView = null;
                            wWILizenzierungVerwaltungViewModel = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }



        /// <summary>
        /// Die Lizenzen dieser Maschine validieren und in der AOLizenzierungXML.xml abspeichern
        /// </summary>
        public static KGStrukValidateKeyOUT CheckLizenzierungValidateKey()
        {
            // Das Activate-Ergebnis
            KGStrukValidateKeyOUT wAccesserKGStrukValidateKeyOUT = new KGStrukValidateKeyOUT();
            // Validation uses only the global licensing XML and fingerprint, so both must be
            // loaded before this method is called.
            AALStrukError wAccesserKGStrukError = new AALStrukError();

            try
            {
                // Validation runs only when the stored fingerprint equals the current machine's.
                // Entries saved under another fingerprint are left untouched.
                if (AALGlobal.GLAOLizenzierungXML != null &&
                AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine != null &&
                AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz != null &&
                AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Count > 0 &&

                // Den Fingerabdruck prüfen
                AALGlobal.GLAOMaschinenFingerprint.Fingerprint == AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.value)
                {
                    // jede einzelne Lizenz für diese Maschine validieren
                    List<AgroLizenzierungFingerPrintMaschineLizenz> wListFingerPrintMaschineLizenz = new List<AgroLizenzierungFingerPrintMaschineLizenz>(AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz);

                    // The loop runs over a copy of the stored list, so changes made to the stored
                    // list while the loop is running do not affect which entries are visited.
                    foreach (AgroLizenzierungFingerPrintMaschineLizenz wFingerPrintMaschineLizenz in wListFingerPrintMaschineLizenz)
                    {
                        // Die Lizenz validieren
                        KGStrukValidateKeyOUT wValidateKeyOUT = ValidateKey(wFingerPrintMaschineLizenz.key, AALGlobal.GLAOMaschinenFingerprint.Fingerprint);

                        if (wValidateKeyOUT.StrukError != null)
                        {
                            if (wValidateKeyOUT.StrukError.Error == true)
                            {
                                AALStrukError wStrukError = wValidateKeyOUT.StrukError;
                                // The first failing validation stops the loop. Licences before it
                                // have already been written back, and the ones after it are
                                // neither validated nor written.
                                break;
                            }
                        }

                        // Die Lizenz in der AOLizenzierungXML.xml abspeichern
                        AOULizenzierungXML.SetAOLizenzierungXML(new StrukSetLizenzierungsXML()
                        {
                            ValidateKeyOUT = wValidateKeyOUT,
                            LizenzKey = wFingerPrintMaschineLizenz.key,
                            FingerprintMaschine = AALGlobal.GLAOMaschinenFingerprint.Fingerprint,
                            KGUser = null
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return wAccesserKGStrukValidateKeyOUT;
        }



        /// <summary>
        /// Lizenzschlüssel anhand des Fingerabdrucks validieren
        /// </summary>
        /// <param name="pLizenzKey"></param>
        /// <param name="pFingerprint"></param>
        /// <returns></returns>
        public static KGStrukValidateKeyOUT ValidateKey(string pLizenzKey, string pFingerprint)
        {
            // Das Ergbnis
            KGStrukValidateKeyOUT wKGStrukValidateKeyOUT = new KGStrukValidateKeyOUT();

            try
            {
                // An empty key sends no request and returns an empty result with no error.
                if (!string.IsNullOrEmpty(pLizenzKey))
                {
                    // A new client per call on the account path, so a changed MKEYGEN_SERVER takes
                    // effect on the next validation.
                    var wRestClient = new RestClient(MKEYGEN_REST_CLIENT);
                    // No Authorization header is added. The request carries only the key and the
                    // fingerprint scope.
                    var wRequest = new RestRequest("licenses/actions/validate-key", Method.Post);
                    wRequest.AddHeader("Content-Type", "application/vnd.api+json");
                    wRequest.AddHeader("Accept", "application/vnd.api+json");

                    // Serialised as
                    // {"meta":{"key":"<key>","scope":{"fingerprint":"<fingerprint>"}}}; with a
                    // fingerprint scope the server checks the key for that machine.
                    var wBody = new
                    {
                        meta = new
                        {
                            key = pLizenzKey,
                            scope = new
                            {
                                fingerprint = pFingerprint
                            }
                        }

                    };


                    wRequest.AddJsonBody(wBody);
                    var wResponse = wRestClient.ExecuteAsync(wRequest);

                    if (wResponse != null)
                    {
                        // On success the same JSON body is parsed twice: once for the validation
                        // meta and once for the licence data. Type and text are then derived from
                        // both.
                        if (wResponse.Result.IsSuccessful)
                        {
                            // The validation meta holds the Valid flag and the Constant code that
                            // ValidateKeyNachbearbeitenLizenzText turns into text.
                            wKGStrukValidateKeyOUT.ValidateKeyMeta = NSValidateKeyMeta.KGValidateKeyMeta.FromJson(wResponse.Result.Content);
                            // The licence part of the same response gives name, expiry and the
                            // policy relationship used for the licence type.
                            wKGStrukValidateKeyOUT.Lizenz = NSLizenz.KGLizenz.FromJson(wResponse.Result.Content);
                            wKGStrukValidateKeyOUT.LizenzTyp = ValidateKeyNachbearbeitenLizenzTyp(wKGStrukValidateKeyOUT.Lizenz);
                            wKGStrukValidateKeyOUT.LizenzText = ValidateKeyNachbearbeitenLizenzText(wKGStrukValidateKeyOUT.ValidateKeyMeta, wKGStrukValidateKeyOUT.Lizenz);
                        }
                        else
                        {
                            // A failed request leaves ValidateKeyMeta, Lizenz, type and text
                            // unset. Only StrukError is filled.
                            wKGStrukValidateKeyOUT.StrukError = ErrorHandling(wResponse.Result);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            // An empty key or an exception returns an empty result without an error, so the caller
            // cannot tell these cases from each other through StrukError.
            return wKGStrukValidateKeyOUT;
        }


        /// <summary>
        /// Für jede gefundne Lizenz wird der Lizenz-Typ nachbereitet
        /// </summary>
        /// <param name="pLizenz"></param>
        private static EnumLizenzTyp ValidateKeyNachbearbeitenLizenzTyp(NSLizenz.KGLizenz pLizenz)
        {
            // The default NichtDefiniert is also what an exception returns.
            EnumLizenzTyp wEnumLizenzTyp = EnumLizenzTyp.NichtDefiniert;

            try
            {
                // Each level of the policy relationship is checked for null before the ID
                // comparison.
                if (pLizenz != null &&
                    pLizenz.Data != null &&
                    pLizenz.Data.Relationships != null &&
                    pLizenz.Data.Relationships.Policy != null &&
                    pLizenz.Data.Relationships.Policy.Data != null)
                {
                    // Only the trial policy maps to TestLizenz. Every other policy counts as an
                    // active licence. A response without policy data stays NichtDefiniert.
                    if (pLizenz.Data.Relationships.Policy.Data.Id == MKeygenPolicyID_Testversion)
                    {
                        wEnumLizenzTyp = EnumLizenzTyp.TestLizenz;
                    }
                    else
                    {
                        wEnumLizenzTyp = EnumLizenzTyp.AktiveLizenz;
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return wEnumLizenzTyp;
        }


        /// <summary>
        /// Den Lizenz-Text aus dem Validierungsergebnis zusammenstellen
        /// </summary>
        /// <param name="pValidateKeyMeta"></param>
        /// <param name="pLizenz"></param>
        /// <returns></returns>
        private static string ValidateKeyNachbearbeitenLizenzText(KGValidateKeyMeta pValidateKeyMeta, NSLizenz.KGLizenz pLizenz)
        {
            // An empty text is returned when either input is null or an exception occurs.
            string wLizenzText = string.Empty;

            try
            {
                if (pValidateKeyMeta != null &&
                    pLizenz != null)
                {
                    if (pLizenz.Data != null &&
                        pLizenz.Data.Attributes != null)
                    {
                        // The licence name comes first; most of the status cases below append to
                        // it.
                        wLizenzText = pLizenz.Data.Attributes.Name;
                    }

                    // Valid licences show "Name, gültige Lizenz (bis dd.MM.yyyy)". For example,
                    // "Testversion, gültige Lizenz (bis 31.12.2025)". Without an expiry the date
                    // part is left out.
                    if (pValidateKeyMeta.Meta.Valid)
                    {
                        // A valid licence counts as valid whatever its Constant says, because this
                        // branch is checked first.
                        wLizenzText += ", gültige Lizenz";

                        if (pLizenz.Data.Attributes.Expiry.HasValue)
                        {
                            // Only the date part of the expiry is formatted, as day.month.year.
                            DateTimeOffset wStartDateAsDatedateTimeOffset = pLizenz.Data.Attributes.Expiry.Value.DateTime;
                            // Example: name "Testversion" with an expiry gives "Testversion,
                            // gültige Lizenz (bis " plus the date as dd.MM.yyyy plus ")".
                            wLizenzText = wLizenzText + " (bis " + wStartDateAsDatedateTimeOffset.ToString("dd.MM.yyyy") + ")";
                        }

                    }
                    else if (pValidateKeyMeta.Meta.Constant == "EXPIRED")
                    {
                        // An expired licence shows its expiry in parentheses without "bis", as
                        // "Name, abglaufene Lizenz (dd.MM.yyyy)".
                        wLizenzText += ", abglaufene Lizenz";


                        if (pLizenz.Data.Attributes.Expiry.HasValue)
                        {
                            DateTimeOffset wStartDateAsDatedateTimeOffset = pLizenz.Data.Attributes.Expiry.Value.DateTime;
                            wLizenzText = wLizenzText + " (" + wStartDateAsDatedateTimeOffset.ToString("dd.MM.yyyy") + ")";
                        }
                    }
                    else if (pValidateKeyMeta.Meta.Constant == "SUSPENDED")
                    {
                        // Suspended licences get no date, even when they have an expiry.
                        wLizenzText += ", suspendierte Lizenz";
                    }
                    else if (pValidateKeyMeta.Meta.Constant == "FINGERPRINT_SCOPE_MISMATCH")
                    {
                        // The key exists but belongs to another machine's fingerprint; the name
                        // stays at the front of the text.
                        wLizenzText += ", Fingerprint stimmt nicht überein";
                    }
                    else if (pValidateKeyMeta.Meta.Constant == "NOT_FOUND")
                    {
                        // These last cases replace the whole text, so the licence name does not
                        // appear.
                        wLizenzText = "Die Lizenz existiert nicht";
                    }
                    else if (pValidateKeyMeta.Meta.Constant == "NO_MACHINE")
                    {
                        // NO_MACHINE: the key is valid but no machine is attached to it.
                        wLizenzText = "Die Lizenz hat keine zugeordnete Maschine";
                    }
                    else
                    {
                        // Any other Constant falls back to this generic text, so new server codes
                        // show up as unknown errors.
                        wLizenzText = "Unbekannter Fehler";
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return wLizenzText;
        }



        /// <summary>
        /// Erstellt einen Neuen User
        /// </summary>
        /// <param name="pKGRegistrierungUser"></param>
        /// <returns></returns>
        private static KGStrukUser Create_User(KGRegistrierungUser pKGRegistrierungUser)
        {
            // The default struct is returned for null input and after an exception, with neither
            // User nor an error set.
            KGStrukUser wKGStrukUser = new KGStrukUser();

            try
            {
                if (pKGRegistrierungUser != null)
                {
                    var wRestClient = new RestClient(MKEYGEN_REST_CLIENT);
                    var wRequest = new RestRequest("users", Method.Post);
                    wRequest.AddHeader("Content-Type", "application/vnd.api+json");
                    wRequest.AddHeader("Accept", "application/vnd.api+json");
                    // The JSON:API body puts name, e-mail and password into attributes and the
                    // address and company data into metadata with camelCase keys. The server
                    // stores the metadata as sent.
                    var wBody = new
                    {
                        data = new
                        {
                            type = "users",
                            attributes = new
                            {
                                firstName = pKGRegistrierungUser.RegUserVorname,
                                lastName = pKGRegistrierungUser.RegUserName,
                                email = pKGRegistrierungUser.RegUserEMail,
                                password = pKGRegistrierungUser.RegUserPasswort,
                                metadata = new
                                {
                                    firmenname = pKGRegistrierungUser.RegUserFirmenname,
                                    strasse = pKGRegistrierungUser.RegUserStrasse,
                                    landCD = pKGRegistrierungUser.RegUserLandCD,
                                    ordnungsNrPlz = pKGRegistrierungUser.RegUserOrdnungsNrPlz,
                                    plz = pKGRegistrierungUser.RegUserPlz,
                                    ort = pKGRegistrierungUser.RegUserOrt,
                                    telefonNr = pKGRegistrierungUser.RegUserTelefonNr
                                }
                            }
                        }
                    };

                    wRequest.AddJsonBody(wBody);
                    var wResponse = wRestClient.ExecuteAsync(wRequest);

                    if (wResponse != null)
                    {
                        if (wResponse.Result.IsSuccessful)
                        {
                            // The created user as returned by the server, including the ID that
                            // later token and licence calls refer to.
                            wKGStrukUser.User = KGUser.FromJson(wResponse.Result.Content);
                        }
                        else
                        {
                            wKGStrukUser.StrukError = ErrorHandling(wResponse.Result);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return wKGStrukUser;
        }



        /// <summary>
        /// Holt den User mit den Usertoken
        /// </summary>
        /// <param name="pKGUserToken"></param>
        /// <returns></returns>
        private static KGStrukUser Retrieve_User(NSToken.KGToken pKGUserToken)
        {
            // The empty default is returned if the token lacks bearer data or an exception occurs,
            // with no error set.
            KGStrukUser wKGStrukUser = new KGStrukUser();

            try
            {
                if (pKGUserToken != null &&
                    pKGUserToken.Data != null &&
                    pKGUserToken.Data.Relationships != null &&
                    pKGUserToken.Data.Relationships.Bearer != null &&
                    pKGUserToken.Data.Relationships.Bearer.Data != null)
                {
                    // The user ID is taken from the token's bearer relationship, so no separate
                    // user lookup is needed.
                    Guid wUserMailGuid = (Guid)pKGUserToken.Data.Relationships.Bearer.Data.Id;

                    var wRestClient = new RestClient(MKEYGEN_REST_CLIENT);
                    // The request path is users/ followed by the GUID text of the token's bearer
                    // ID.
                    var wRequest = new RestRequest("users/" + wUserMailGuid.ToString(), Method.Get);
                    wRequest.AddHeader("Accept", "application/vnd.api+json");
                    // The call is authorised with the same token, so an expired token produces a
                    // server error here.
                    wRequest.AddHeader("Authorization", SetBearer(pKGUserToken.Data.Attributes.Token));

                    var wResponse = wRestClient.ExecuteAsync(wRequest);

                    if (wResponse != null)
                    {
                        if (wResponse.Result.IsSuccessful)
                        {
                            wKGStrukUser.User = KGUser.FromJson(wResponse.Result.Content);
                        }
                        else
                        {
                            wKGStrukUser.StrukError = ErrorHandling(wResponse.Result);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return wKGStrukUser;
        }



        /// <summary>
        /// Passwort ändern
        /// </summary>
        /// <param name="pUser"></param>
        /// <param name="pUserToken"></param>
        /// <param name="pOldPasswort"></param>
        /// <param name="pNewPasswort"></param>
        /// <returns></returns>
        public static AALStrukError Update_Password(KGUser pUser, NSToken.KGToken pUserToken, string pOldPasswort, string pNewPasswort)
        {
            // Error stays false on success, and also when any input is missing, because then no
            // request is sent.
            AALStrukError wAALStrukError = new AALStrukError();

            try
            {
                // Both passwords must be non-empty; blank input returns no error and changes
                // nothing.
                if (pUser != null &&
                    pUser.Data != null &&
                    pUserToken != null &&
                    pUserToken.Data != null &&
                    !string.IsNullOrEmpty(pOldPasswort) &&
                    !string.IsNullOrEmpty(pNewPasswort))
                {

                    // The path is built from the user's ID taken from pUser, not from the token.
                    Guid wUserMailGuid = pUser.Data.Id;

                    var wRestClient = new RestClient(MKEYGEN_REST_CLIENT);
                    // The server checks the old password, so a wrong old password comes back as an
                    // error message.
                    var wRequest = new RestRequest("users/" + wUserMailGuid.ToString() + "/actions/update-password", Method.Post);
                    wRequest.AddHeader("Content-Type", "application/vnd.api+json");
                    wRequest.AddHeader("Accept", "application/vnd.api+json");
                    wRequest.AddHeader("Authorization", SetBearer(pUserToken.Data.Attributes.Token));

                    // The old and new passwords go in meta, not in attributes.
                    var wBody = new
                    {
                        meta = new
                        {
                            oldPassword = pOldPasswort,
                            newPassword = pNewPasswort
                        }
                    };

                    wRequest.AddJsonBody(wBody);
                    var wResponse = wRestClient.ExecuteAsync(wRequest);

                    if (wResponse != null)
                    {
                        // On success the response body is not read; a struct with Error false
                        // means the password was changed.
                        if (!wResponse.Result.IsSuccessful)
                        {
                            wAALStrukError = ErrorHandling(wResponse.Result);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return wAALStrukError;
        }


        /// <summary>
        /// Email mit Link zum setzen eines neuen Passwortes versenden
        /// </summary>
        /// <param name="pEMail"></param>
        /// <param name="pDeliver"></param>
        /// <returns></returns>
        public static AALStrukError Forgot_Password(string pEMail, bool pDeliver)
        {
            // Error false is returned both on success and for an empty e-mail, since nothing is
            // sent then.
            AALStrukError wAALStrukError = new AALStrukError();

            try
            {
                if (!string.IsNullOrEmpty(pEMail))
                {
                    var wRestClient = new RestClient(MKEYGEN_REST_CLIENT);
                    var wRequest = new RestRequest("passwords", Method.Post);
                    wRequest.AddHeader("Content-Type", "application/vnd.api+json");
                    wRequest.AddHeader("Accept", "application/vnd.api+json");

                    // deliver is passed through as given, so the caller decides the value the
                    // server receives.
                    var wBody = new
                    {
                        meta = new
                        {
                            email = pEMail,
                            deliver = pDeliver,
                        }
                    };

                    wRequest.AddJsonBody(wBody);
                    var response = wRestClient.ExecuteAsync(wRequest);

                    if (response != null)
                    {
                        if (!response.Result.IsSuccessful)
                        {
                            // Only failures are looked at; a successful response body is ignored.
                            wAALStrukError = ErrorHandling(response.Result);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return wAALStrukError;
        }


        /// <summary>
        /// Der aktuelle UserToken erstellen
        /// Für die Befehle "Activate und Deactivate Machine" ist ein aktueller UserToken nötig
        /// </summary>
        /// <param name="pEMail"></param>
        /// <param name="pPasswort"></param>
        /// <returns></returns>
        private static KGStrukToken Create_UserToken(string pEMail, string pPasswort)
        {
            // Das Ergbnis
            KGStrukToken wKGStrukToken = new KGStrukToken();

            try
            {
                if (!string.IsNullOrEmpty(pEMail) && !string.IsNullOrEmpty(pPasswort))
                {
                    // Example: e-mail "a" and password "b" give "a:b", whose UTF-8 bytes are
                    // Base64-encoded for the Basic header.
                    var auth = $"{pEMail}:{pPasswort}";
                    var authEncoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(auth));

                    var wRestClient = new RestClient(MKEYGEN_REST_CLIENT);
                    var wRequest = new RestRequest("tokens", Method.Post);
                    wRequest.AddHeader("Accept", "application/vnd.api+json");
                    // This is the only call in the class authorised with e-mail and password; the
                    // other authorised calls use the returned token as bearer.
                    wRequest.AddHeader("Authorization", $"Basic {authEncoded}");

                    // ExecuteAsync is awaited through .Result, so every call in this class blocks
                    // the calling thread until the server answers. On the UI thread that freezes
                    // the window for the duration.
                    var wResponse = wRestClient.ExecuteAsync(wRequest);

                    if (wResponse != null)
                    {
                        if (wResponse.Result.IsSuccessful)
                        {
                            // The parsed token holds the secret in Data.Attributes.Token and the
                            // user in Data.Relationships.Bearer, which the other calls read.
                            wKGStrukToken.UserToken = NSToken.KGToken.FromJson(wResponse.Result.Content);
                        }
                        else
                        {
                            // Failed logins leave UserToken null and put the server's message, for
                            // example about wrong credentials, into StrukError.
                            wKGStrukToken.StrukError = ErrorHandling(wResponse.Result);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return wKGStrukToken;
        }


        /// <summary>
        /// Prüfen, ob keygen.sh ereichbar ist
        /// </summary>
        /// <returns></returns>
        public static AALStrukError TestKeyGenErreichbar()
        {
            // The result reports only reachability through Error; no message text is set.
            AALStrukError wALStrukError = new AALStrukError();

            try
            {
                var wRestClient = new RestClient(MKEYGEN_REST_CLIENT);
                var wRequest = new RestRequest("", Method.Post);
                wRequest.AddHeader("Accept", "application/vnd.api+json");
                // The reachability check gives up after 3000 ms.
                wRequest.Timeout = 3000;

                var wResponse = wRestClient.ExecuteAsync(wRequest);

                // Prüfen, ob die Anfrage abgeschlossen wurde
                if (wResponse != null && wResponse.Result.ResponseStatus == ResponseStatus.Completed)
                {
                    // Completed means an HTTP response arrived, whatever its status code, so an
                    // error status still counts as reachable. Only transport failures or the
                    // timeout set Error true.
                    wALStrukError.Error = false;
                }
                else
                {
                    // Covers timeouts, refused connections and other responses that did not
                    // complete.
                    wALStrukError.Error = true;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
                // An exception, such as a failure while waiting for the task, also counts as not
                // reachable.
                wALStrukError.Error = true;
            }

            return wALStrukError;
        }

        /// <summary>
        /// Prüfen, ob keygen.sh ereichbar ist
        /// </summary>
        /// <returns></returns>
        public static AALStrukError TestKeyGenErreichbarNeu()
        {
            AALStrukError wALStrukError = new AALStrukError();

            try
            {
                // This check uses the bare server address instead of the account path and requests
                // /v1/ping.
                var wRestClient = new RestClient(MKEYGEN_SERVER);
                var wRequest = new RestRequest("/v1/ping", Method.Get);
                wRequest.Timeout = 3000;

                // The task is awaited right here, so wResponse is the finished response and not a
                // task.
                var wResponse = wRestClient.ExecuteAsync(wRequest).Result;

                // Prüfen, ob die Anfrage erfolgreich war
                if (wResponse != null && wResponse.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    // Only HTTP 200 counts as reachable, which is stricter than
                    // TestKeyGenErreichbar's check for any completed response.
                    wALStrukError.Error = false;
                }
                else
                {
                    wALStrukError.Error = true;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
                wALStrukError.Error = true;
            }

            return wALStrukError;
        }






        /// <summary>
        /// Deletes a user token on the server. It returns Error false on success, for a null token
        /// and after a logged exception, and the server's error otherwise.
        /// </summary>
        public static AALStrukError Delete_User_Token(KGToken pKGToken)
        {
            // Das Ergbnis
            AALStrukError wKGStrukerror = new AALStrukError();

            try
            {
                // Only null is checked here. Data and Attributes must be set, otherwise the
                // exception is logged and an empty result is returned.
                if (pKGToken != null)
                {
                    var wRestClient = new RestClient(MKEYGEN_REST_CLIENT);
                    // The token is deleted using itself as bearer, so it has to still be valid at
                    // this point.
                    var wRequest = new RestRequest("tokens/" + pKGToken.Data.Id.ToString(), Method.Delete);
                    wRequest.AddHeader("Accept", "application/vnd.api+json");
                    // The token secret is sent as bearer to delete the record with the token's own
                    // ID.
                    wRequest.AddHeader("Authorization", SetBearer(pKGToken.Data.Attributes.Token));

                    var wResponse = wRestClient.ExecuteAsync(wRequest);

                    if (wResponse != null)
                    {
                        if (!wResponse.Result.IsSuccessful)
                        {
                            // The failure is returned to the caller; AOTestVersionBestellen lets
                            // it replace its earlier result.
                            wKGStrukerror = ErrorHandling(wResponse.Result);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return wKGStrukerror;
        }


        /// <summary>
        /// Lizenz anlegen
        /// </summary>
        /// <param name="pKGLStrukINCreateLizenz"></param>
        /// <returns></returns>
        public static KGStrukLizenz Create_Lizenz(KGStrukINCreateLizenz pKGLStrukINCreateLizenz)
        {
            // Das Ergbnis
            KGStrukLizenz wKGStrukLizenz = new KGStrukLizenz();

            try
            {
                // The input's UserToken with Data and Attributes, and MetadatenLizenz, must be
                // set; they are read without null checks, and a null there ends in the catch with
                // an empty result.
                if (pKGLStrukINCreateLizenz != null)
                {
                    var wRestClient = new RestClient(MKEYGEN_REST_CLIENT);
                    var wRequest = new RestRequest("licenses", Method.Post);
                    wRequest.AddHeader("Content-Type", "application/vnd.api+json");
                    wRequest.AddHeader("Accept", "application/vnd.api+json");
                    // The licence is created with the caller's token, so the server decides
                    // whether that user may create a licence under the given policy.
                    wRequest.AddHeader("Authorization", SetBearer(pKGLStrukINCreateLizenz.UserToken.Data.Attributes.Token));

                    // The body sets name and metadata as attributes and links the licence to its
                    // policy and owner through JSON:API relationships. The owner ID is sent as
                    // text.
                    var wBody = new
                    {
                        data = new
                        {
                            type = "licenses",
                            attributes = new
                            {
                                name = pKGLStrukINCreateLizenz.LizenzName,

                                metadata = new
                                {
                                    lohn = pKGLStrukINCreateLizenz.MetadatenLizenz.Lohn,
                                    lizenzTyp = pKGLStrukINCreateLizenz.MetadatenLizenz.LizenzTyp,
                                    programmTyp = pKGLStrukINCreateLizenz.MetadatenLizenz.ProgrammTyp,
                                    prodCodeOld = pKGLStrukINCreateLizenz.MetadatenLizenz.ProdCodeOld,
                                    adresseLizenznehmer = pKGLStrukINCreateLizenz.MetadatenLizenz.AdresseLizenznehmer,
                                    adresseAnsprechpartner = pKGLStrukINCreateLizenz.MetadatenLizenz.AdresseAnsprechpartner
                                }
                            },
                            relationships = new
                            {
                                policy = new
                                {
                                    data = new
                                    {
                                        type = "policies",
                                        id = pKGLStrukINCreateLizenz.PolicyID
                                    }
                                },
                                owner = new
                                {
                                    data = new
                                    {
                                        type = "users",
                                        id = pKGLStrukINCreateLizenz.UserID.ToString()
                                    }
                                }
                            }
                        }
                    };

                    wRequest.AddJsonBody(wBody);
                    var wResponse = wRestClient.ExecuteAsync(wRequest);

                    if (wResponse != null)
                    {
                        if (wResponse.Result.IsSuccessful)
                        {
                            // The parsed licence carries the ID needed for machine activation and
                            // the key needed for validation.
                            wKGStrukLizenz.Lizenz = NSLizenz.KGLizenz.FromJson(wResponse.Result.Content);
                        }
                        else
                        {
                            wKGStrukLizenz.StrukError = ErrorHandling(wResponse.Result);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return wKGStrukLizenz;
        }



        /// <summary>
        /// Lizenzen auflisten
        /// </summary>
        /// <param name="pUserToken"></param>
        /// <returns></returns>
        public static KGStrukListLizenz ListLizenz(NSToken.KGToken pUserToken)
        {
            // Das Ergbnis
            KGStrukListLizenz wKGStrukListLizenz = new KGStrukListLizenz();

            try
            {
                // Only null is checked; Data and Attributes of the token must be set as well.
                if (pUserToken != null)
                {
                    var wRestClient = new RestClient(MKEYGEN_REST_CLIENT);
                    var wRequest = new RestRequest("licenses", Method.Get);
                    wRequest.AddHeader("Accept", "application/vnd.api+json");
                    wRequest.AddHeader("Authorization", SetBearer(pUserToken.Data.Attributes.Token));


                    // The maximum amount of results to return per-page, defaulting to 10 and capped at 100.

                    wRequest.AddParameter("limit", 100);


                    // A single request, with no further pages; ListLizenzPageLoop collects all
                    // pages.
                    var wResponse = wRestClient.ExecuteAsync(wRequest);

                    if (wResponse != null)
                    {
                        if (wResponse.Result.IsSuccessful)
                        {
                            // The parsed list is returned as it came, without filtering.
                            wKGStrukListLizenz.ListLizenz = KGLizenzen.FromJson(wResponse.Result.Content);
                        }
                        else
                        {
                            wKGStrukListLizenz.StrukError = ErrorHandling(wResponse.Result);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return wKGStrukListLizenz;
        }


        /// <summary>
        /// Lizenzen auflisten mit Paging / Loop
        /// </summary>
        /// <param name="pUserToken"></param>
        /// <param name="pPageNumber"></param>
        /// <returns></returns>
        public static KGStrukListLizenzPage ListLizenzPageLoop(KGToken pUserToken, long pPageNumber)
        {
            // Das Ergbnis
            KGStrukListLizenzPage wKGStrukListLizenzPage = new KGStrukListLizenzPage();
            // wFehler is both the error flag and the end-of-pages flag: it becomes true on a page
            // error and also on a normal end. StrukError tells the two apart.
            bool wFehler = false;

            try
            {
                if (pUserToken != null)
                {
                    // Worked trace with Meta.Pages = 3 and start page 1: pages 1, 2 and 3 are
                    // fetched, and after page 3 the counter is 4, which is more than 3, so the
                    // loop stops.
                    do
                    {
                        KGStrukListLizenzPage wKGStrukListLizenzPageZwischenspeicher = ListLizenzPage(pUserToken, pPageNumber);

                        if (wKGStrukListLizenzPageZwischenspeicher.StrukError != null)
                        {
                            if (wKGStrukListLizenzPageZwischenspeicher.StrukError.Error == true)
                            {
                                // The first failing page aborts the whole listing. Licences
                                // already collected from earlier pages stay in ListLizenz
                                // alongside the error.
                                wKGStrukListLizenzPage.StrukError = wKGStrukListLizenzPageZwischenspeicher.StrukError;
                                wFehler = true;
                                break;
                            }
                        }

                        // Empty pages add nothing, so ListLizenz stays null when no page had any
                        // licences.
                        if (wKGStrukListLizenzPageZwischenspeicher.LizenzenPage.ListLizenzenPage != null &&
                            wKGStrukListLizenzPageZwischenspeicher.LizenzenPage.ListLizenzenPage.Count > 0)
                        {
                            if (wKGStrukListLizenzPage.ListLizenz == null)
                            {
                                wKGStrukListLizenzPage.ListLizenz = new List<KGLizenzData>();
                            }

                            foreach (KGLizenzData wLizenzDatum in wKGStrukListLizenzPageZwischenspeicher.LizenzenPage.ListLizenzenPage)
                            {
                                wKGStrukListLizenzPage.ListLizenz.Add(wLizenzDatum);
                            }
                        }

                        // The page counter is a local copy of the parameter, so the caller's value
                        // does not change.
                        pPageNumber++;

                        // wenn die nächste Seite grösser als die Anzahl Seiten ist, beenden
                        if (wKGStrukListLizenzPageZwischenspeicher.LizenzenPage.LizenzLinks != null &&
                        wKGStrukListLizenzPageZwischenspeicher.LizenzenPage.LizenzLinks.Meta != null)
                        {
                            // Meta.Pages comes from the page just read, so a change in the total
                            // between requests is picked up on the next page.
                            if (pPageNumber > wKGStrukListLizenzPageZwischenspeicher.LizenzenPage.LizenzLinks.Meta.Pages)
                            {
                                wFehler = true;
                            }
                        }
                        else
                        {
                            // A response without paging meta stops after this single page.
                            wFehler = true;
                        }


                    } while (!wFehler);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return wKGStrukListLizenzPage;
        }



        /// <summary>
        /// Lizenzen auflisten mit Paging / Page
        /// </summary>
        /// <param name="pUserToken"></param>
        /// <param name="pPageNumber"></param>
        /// <returns></returns>
        public static KGStrukListLizenzPage ListLizenzPage(KGToken pUserToken, long pPageNumber)
        {
            // Das Ergbnis
            KGStrukListLizenzPage wKGStrukListLizenzPage = new KGStrukListLizenzPage();

            // Only the token is checked for null; a null inner token part leads into the catch and
            // an empty result.
            try
            {
                if (pUserToken != null)
                {
                    var wRestClient = new RestClient(MKEYGEN_REST_CLIENT);
                    var wRequest = new RestRequest("licenses", Method.Get);
                    wRequest.AddHeader("Accept", "application/vnd.api+json");
                    wRequest.AddHeader("Authorization", SetBearer(pUserToken.Data.Attributes.Token));

                    // The maximum amount of results to return per-page, defaulting to 10 and capped at 100.
                    wRequest.AddParameter("page[size]", 100);
                    // The page number is sent as given; the page size of 100 is fixed.
                    wRequest.AddParameter("page[number]", pPageNumber);


                    var wResponse = wRestClient.ExecuteAsync(wRequest);

                    if (wResponse != null)
                    {
                        if (wResponse.Result.IsSuccessful)
                        {
                            // The page holds the licences and the paging meta that
                            // ListLizenzPageLoop uses to decide whether to continue.
                            wKGStrukListLizenzPage.LizenzenPage = KGLizenzenPage.FromJson(wResponse.Result.Content);
                        }
                        else
                        {
                            wKGStrukListLizenzPage.StrukError = ErrorHandling(wResponse.Result);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return wKGStrukListLizenzPage;
        }



        /// <summary>
        /// Maschine verknüpfen
        /// </summary>
        /// <param name="pKGLStrukINActivateMaschine"></param>
        /// <returns></returns>
        public static KGStrukMaschine Activate_Machine(KGStrukINActivateMaschine pKGLStrukINActivateMaschine)
        {
            // Das Ergbnis
            KGStrukMaschine wKGStrukMaschine = new KGStrukMaschine();

            try
            {
                // Metadata and LizenzData are not checked here but are read in the body, so the
                // caller must set both.
                if (pKGLStrukINActivateMaschine != null &&
                    pKGLStrukINActivateMaschine.AttributesMaschine != null &&
                    pKGLStrukINActivateMaschine.UserToken != null)
                {
                    var wRestClient = new RestClient(MKEYGEN_REST_CLIENT);
                    var wRequest = new RestRequest("machines", Method.Post);
                    wRequest.AddHeader("Content-Type", "application/vnd.api+json");
                    wRequest.AddHeader("Accept", "application/vnd.api+json");
                    // The machine is created with the caller's token; AOTestVersionBestellen uses
                    // the test account's token.
                    wRequest.AddHeader("Authorization", SetBearer(pKGLStrukINActivateMaschine.UserToken.Data.Attributes.Token));

                    // The body sends the fingerprint and system attributes, all machine metadata
                    // fields including the module list, and the licence relationship by ID.
                    var wBody = new
                    {
                        data = new
                        {
                            type = "machines",
                            attributes = new
                            {
                                fingerprint = pKGLStrukINActivateMaschine.AttributesMaschine.Fingerprint,
                                platform = pKGLStrukINActivateMaschine.AttributesMaschine.Platform,
                                hostname = pKGLStrukINActivateMaschine.AttributesMaschine.Hostname,
                                name = pKGLStrukINActivateMaschine.AttributesMaschine.Name,
                                ip = pKGLStrukINActivateMaschine.AttributesMaschine.Ip,
                                metadata = new
                                {
                                    module = pKGLStrukINActivateMaschine.AttributesMaschine.Metadata.Module,
                                    name = pKGLStrukINActivateMaschine.AttributesMaschine.Metadata.Name,
                                    geraeteTyp = pKGLStrukINActivateMaschine.AttributesMaschine.Metadata.GeraeteTyp,
                                    modell = pKGLStrukINActivateMaschine.AttributesMaschine.Metadata.Modell,
                                    seriennummer = pKGLStrukINActivateMaschine.AttributesMaschine.Metadata.Seriennummer,
                                    hersteller = pKGLStrukINActivateMaschine.AttributesMaschine.Metadata.Hersteller,
                                    betriebssystemVersion = pKGLStrukINActivateMaschine.AttributesMaschine.Metadata.BetriebssystemVersion,
                                    server = pKGLStrukINActivateMaschine.AttributesMaschine.Metadata.Server,
                                    serverRegistriertDurchUser = pKGLStrukINActivateMaschine.AttributesMaschine.Metadata.ServerRegistriertDurchUser,
                                    fingerprintHistorie = pKGLStrukINActivateMaschine.AttributesMaschine.Metadata.FingerprintHistorie
                                }
                            },
                            relationships = new
                            {
                                license = new
                                {
                                    data = new
                                    {
                                        type = "licenses",
                                        id = pKGLStrukINActivateMaschine.LizenzData.Id
                                    }
                                }
                            }
                        }
                    };


                    wRequest.AddJsonBody(wBody);
                    var wResponse = wRestClient.ExecuteAsync(wRequest);

                    if (wResponse != null)
                    {
                        if (wResponse.Result.IsSuccessful)
                        {
                            // The created machine as returned by the server, including its ID,
                            // which Deactivate_Machine and Update_Machine need later.
                            wKGStrukMaschine.Maschine = KGMaschine.FromJson(wResponse.Result.Content);
                        }
                        else
                        {
                            wKGStrukMaschine.StrukError = ErrorHandling(wResponse.Result);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return wKGStrukMaschine;
        }




        /// <summary>
        /// Maschine löschen
        /// </summary>
        /// <param name="pKGStrukINDeactivateMaschine"></param>
        /// <returns></returns>
        public static AALStrukError Deactivate_Machine(KGStrukINDeactivateMaschine pKGStrukINDeactivateMaschine)
        {
            // Das Ergbnis
            AALStrukError wKGStrukerror = new AALStrukError();

            try
            {
                // MaschineData and UserToken must be set; only the machine ID and the token are
                // used.
                if (pKGStrukINDeactivateMaschine != null &&
                    pKGStrukINDeactivateMaschine.MaschineData != null &&
                    pKGStrukINDeactivateMaschine.UserToken != null)
                {
                    var wRestClient = new RestClient(MKEYGEN_REST_CLIENT);
                    // The machine is deleted by its ID, which frees its slot on the licence.
                    var wRequest = new RestRequest("machines/" + pKGStrukINDeactivateMaschine.MaschineData.Id.ToString(), Method.Delete);
                    wRequest.AddHeader("Accept", "application/vnd.api+json");
                    wRequest.AddHeader("Authorization", SetBearer(pKGStrukINDeactivateMaschine.UserToken.Data.Attributes.Token));

                    var wResponse = wRestClient.ExecuteAsync(wRequest);

                    if (wResponse != null)
                    {
                        if (!wResponse.Result.IsSuccessful)
                        {
                            // On failure the machine stays on the server and the error goes back
                            // to the caller.
                            wKGStrukerror = ErrorHandling(wResponse.Result);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return wKGStrukerror;
        }



        /// <summary>
        /// Maschine nur Metadaten updaten
        /// </summary>
        /// <param name="pKGStrukINDeactivateMaschine"></param>
        /// <returns></returns>
        public static AALStrukError Update_Machine(KGStrukINDeactivateMaschine pKGStrukINDeactivateMaschine)
        {
            // Das Ergbnis
            AALStrukError wKGStrukerror = new AALStrukError();

            try
            {
                // Takes the same input struct as Deactivate_Machine, with MaschineData giving the
                // ID and the new values.
                if (pKGStrukINDeactivateMaschine != null &&
                    pKGStrukINDeactivateMaschine.MaschineData != null &&
                    pKGStrukINDeactivateMaschine.UserToken != null)
                {
                    var wRestClient = new RestClient(MKEYGEN_REST_CLIENT);
                    // PATCH sends only name and platform, so the other machine attributes and the
                    // metadata stay as they are on the server.
                    var wRequest = new RestRequest("machines/" + pKGStrukINDeactivateMaschine.MaschineData.Id.ToString(), Method.Patch);
                    wRequest.AddHeader("Content-Type", "application/vnd.api+json");
                    wRequest.AddHeader("Accept", "application/vnd.api+json");
                    // The request is authorised with the caller's token, so only machines that
                    // token may change can be updated.
                    wRequest.AddHeader("Authorization", SetBearer(pKGStrukINDeactivateMaschine.UserToken.Data.Attributes.Token));

                    var wBody = new
                    {
                        data = new
                        {
                            type = "machines",
                            attributes = new
                            {
                                name = pKGStrukINDeactivateMaschine.MaschineData.Attributes.Name,
                                platform = pKGStrukINDeactivateMaschine.MaschineData.Attributes.Platform
                            }
                        }
                    };

                    wRequest.AddJsonBody(wBody);
                    var wResponse = wRestClient.ExecuteAsync(wRequest);

                    if (wResponse != null)
                    {
                        if (!wResponse.Result.IsSuccessful)
                        {
                            // On success the server's answer is not read; the caller keeps its own
                            // MaschineData as the current state.
                            wKGStrukerror = ErrorHandling(wResponse.Result);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return wKGStrukerror;
        }




        /// <summary>
        /// Maschinen auflisten
        /// </summary>
        /// <param name="pLStrukINListMaschine"></param>
        /// <returns></returns>
        public static KGStrukListMaschine ListMaschine(KGLStrukINListMaschine pLStrukINListMaschine)
        {
            // Das Ergbnis
            KGStrukListMaschine wKGStrukListMaschine = new KGStrukListMaschine();

            try
            {
                // Only the input and its token are checked; the filters are optional.
                if (pLStrukINListMaschine != null && pLStrukINListMaschine.UserToken != null)
                {
                    var wRestClient = new RestClient(MKEYGEN_REST_CLIENT);
                    var wRequest = new RestRequest("machines", Method.Get);
                    wRequest.AddHeader("Accept", "application/vnd.api+json");
                    wRequest.AddHeader("Authorization", SetBearer(pLStrukINListMaschine.UserToken.Data.Attributes.Token));

                    // Paging vorbereiten
                    wRequest.AddParameter("limit", 100);

                    // Each filter is added only when set, so an empty request lists every machine
                    // the token can see.
                    if (!string.IsNullOrEmpty(pLStrukINListMaschine.MaschinenFingerprint))
                    {
                        // The fingerprint filter narrows the result to machines with exactly this
                        // fingerprint.
                        wRequest.AddParameter("fingerprint", pLStrukINListMaschine.MaschinenFingerprint);
                    }
                    if (pLStrukINListMaschine.PolicyID is not null)
                    {
                        // The nullable GUIDs are sent as their text form and only when set.
                        wRequest.AddParameter("policy", pLStrukINListMaschine.PolicyID.ToString());
                    }
                    if (pLStrukINListMaschine.LicenseID is not null)
                    {
                        wRequest.AddParameter("license", pLStrukINListMaschine.LicenseID.ToString());
                    }
                    if (pLStrukINListMaschine.UserID is not null)
                    {
                        wRequest.AddParameter("user", pLStrukINListMaschine.UserID.ToString());
                    }

                    // One request with at most 100 machines; ListMaschinePageLoop is the paged
                    // alternative.
                    var wResponse = wRestClient.ExecuteAsync(wRequest);

                    if (wResponse != null)
                    {
                        if (wResponse.Result.IsSuccessful)
                        {
                            wKGStrukListMaschine.ListMaschine = KGMaschinen.FromJson(wResponse.Result.Content);
                        }
                        else
                        {
                            wKGStrukListMaschine.StrukError = ErrorHandling(wResponse.Result);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the other list methods, exceptions are not logged here but passed on to
                // the caller.
                throw ex;
            }

            return wKGStrukListMaschine;
        }

        /// <summary>
        /// Maschinen auflisten mit Paging / Loop
        /// </summary>
        /// <param name="pLStrukINListMaschine"></param>
        /// <returns></returns>
        public static KGStrukListMaschinePage ListMaschinePageLoop(KGLStrukINListMaschine pLStrukINListMaschine)
        {
            // Das Ergbnis
            KGStrukListMaschinePage wKGStrukListMaschinePage = new KGStrukListMaschinePage();
            // wFehler ends the loop both on an error and after the last page.
            bool wFehler = false;
            // Holds the page just read, so the loop can check its error, machines and paging meta.
            KGStrukListMaschinePage wKGStrukListMaschinePageListeZwischenspeicher = null;

            try
            {
                // A null input skips the loop and returns an empty result without an error.
                if (pLStrukINListMaschine == null)
                {
                    wFehler = true;
                }

                if (!wFehler)
                {
                    // The caller's PageNumber is the first page to read, so the caller must set
                    // it; AOTestVersionBestellen uses 1.
                    KGLStrukINListMaschine wLStrukINListMaschine = pLStrukINListMaschine;

                    do
                    {
                        // ListMaschinePage rethrows exceptions. They end this loop in the catch
                        // below, where they are logged, and the machines collected so far come
                        // back without a StrukError.
                        wKGStrukListMaschinePageListeZwischenspeicher = ListMaschinePage(wLStrukINListMaschine);

                        if (wKGStrukListMaschinePageListeZwischenspeicher.StrukError != null)
                        {
                            if (wKGStrukListMaschinePageListeZwischenspeicher.StrukError.Error == true)
                            {
                                // A failing page ends the loop. Machines collected so far remain
                                // in ListMaschine next to the returned error.
                                wKGStrukListMaschinePage.StrukError = wKGStrukListMaschinePageListeZwischenspeicher.StrukError;
                                wFehler = true;
                                break;
                            }
                        }

                        if (wKGStrukListMaschinePageListeZwischenspeicher.MaschinenPage.ListMaschinenPage != null &&
                            wKGStrukListMaschinePageListeZwischenspeicher.MaschinenPage.ListMaschinenPage.Count > 0)
                        {
                            if (wKGStrukListMaschinePage.ListMaschine == null)
                            {
                                wKGStrukListMaschinePage.ListMaschine = new List<KGMaschineData>();
                            }

                            foreach (KGMaschineData wMaschinendatum in wKGStrukListMaschinePageListeZwischenspeicher.MaschinenPage.ListMaschinenPage)
                            {
                                wKGStrukListMaschinePage.ListMaschine.Add(wMaschinendatum);
                            }
                        }

                        // This writes to the caller's object, because wLStrukINListMaschine is the
                        // same reference as pLStrukINListMaschine and not a copy.
                        wLStrukINListMaschine.PageNumber = wLStrukINListMaschine.PageNumber + 1;

                        // wenn die nächste Seite grösser als die Anzahl Seiten ist, beenden
                        if (wKGStrukListMaschinePageListeZwischenspeicher.MaschinenPage.MaschineLinks != null &&
                        wKGStrukListMaschinePageListeZwischenspeicher.MaschinenPage.MaschineLinks.Meta != null)
                        {
                            // Example with Meta.Pages = 2 and a start at page 1: after the second
                            // page PageNumber is 3, which is more than 2, and the loop ends.
                            if (wLStrukINListMaschine.PageNumber > wKGStrukListMaschinePageListeZwischenspeicher.MaschinenPage.MaschineLinks.Meta.Pages)
                            {
                                wFehler = true;
                            }
                        }
                        else
                        {
                            // Without paging meta only one page is read.
                            wFehler = true;
                        }

                    } while (!wFehler);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return wKGStrukListMaschinePage;
        }


        /// <summary>
        /// Maschinen auflisten mit Paging / Page
        /// </summary>
        /// <param name="pLStrukINListMaschine"></param>
        /// <returns></returns>
        private static KGStrukListMaschinePage ListMaschinePage(KGLStrukINListMaschine pLStrukINListMaschine)
        {
            // Das Ergbnis
            KGStrukListMaschinePage wKGStrukListMaschinePage = new KGStrukListMaschinePage();

            try
            {
                // A null input or token returns an empty page without an error.
                if (pLStrukINListMaschine != null && pLStrukINListMaschine.UserToken != null)
                {
                    var wRestClient = new RestClient(MKEYGEN_REST_CLIENT);
                    var wRequest = new RestRequest("machines", Method.Get);
                    wRequest.AddHeader("Accept", "application/vnd.api+json");
                    wRequest.AddHeader("Authorization", SetBearer(pLStrukINListMaschine.UserToken.Data.Attributes.Token));

                    // Paging vorbereiten
                    wRequest.AddParameter("page[size]", 100);
                    // The page number is read from the request object, which ListMaschinePageLoop
                    // advances after each page.
                    wRequest.AddParameter("page[number]", pLStrukINListMaschine.PageNumber);

                    // The fingerprint, policy, licence and user filters combine. The duplicate
                    // check sends fingerprint and trial policy together.
                    if (!string.IsNullOrEmpty(pLStrukINListMaschine.MaschinenFingerprint))
                    {
                        wRequest.AddParameter("fingerprint", pLStrukINListMaschine.MaschinenFingerprint);
                    }
                    if (pLStrukINListMaschine.PolicyID is not null)
                    {
                        wRequest.AddParameter("policy", pLStrukINListMaschine.PolicyID.ToString());
                    }
                    if (pLStrukINListMaschine.LicenseID is not null)
                    {
                        wRequest.AddParameter("license", pLStrukINListMaschine.LicenseID.ToString());
                    }
                    if (pLStrukINListMaschine.UserID is not null)
                    {
                        wRequest.AddParameter("user", pLStrukINListMaschine.UserID.ToString());
                    }

                    var wResponse = wRestClient.ExecuteAsync(wRequest);

                    if (wResponse != null)
                    {
                        if (wResponse.Result.IsSuccessful)
                        {
                            // The page holds the machines and the paging meta needed to decide on
                            // the next page.
                            wKGStrukListMaschinePage.MaschinenPage = KGMaschinenPage.FromJson(wResponse.Result.Content);
                        }
                        else
                        {
                            wKGStrukListMaschinePage.StrukError = ErrorHandling(wResponse.Result);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are passed on to ListMaschinePageLoop, which logs them.
                throw ex;
            }

            return wKGStrukListMaschinePage;
        }



        /// <summary>
        /// Die ermittelte Maschinen-Liste prüfen
        /// das Ergebnis auswerten: Prüfen ob die Maschine für die beantragte Testversion schon registriert ist
        /// </summary>
        /// <param name="pKGStrukINListMaschine"></param>
        /// <returns></returns>
        private static KGLStrukOUTListMaschine CheckTestversion_SchonEinmalBestellt(KGLStrukINListMaschine pKGStrukINListMaschine)
        {
            // Das Ergebnis
            KGLStrukOUTListMaschine wKGLStrukOUTListMaschine = new KGLStrukOUTListMaschine();

            try
            {
                if (pKGStrukINListMaschine != null)
                {
                    // The paging loop advances PageNumber on this same request object, so the
                    // object passed in comes back pointing past the last page. The caller builds a
                    // fresh request per module, which keeps every check starting at page 1.
                    KGStrukListMaschinePage wKGStrukListMaschinePage = ListMaschinePageLoop(pKGStrukINListMaschine);

                    // A listing error is passed on unchanged, and MaschineBereitsVorhanden stays
                    // false.
                    if (wKGStrukListMaschinePage.StrukError != null &&
                        wKGStrukListMaschinePage.StrukError.Error == true)
                    {
                        wKGLStrukOUTListMaschine.StrukError = wKGStrukListMaschinePage.StrukError;
                    }
                    else
                    {
                        // An empty list means no trial machine with this fingerprint exists, so
                        // the module counts as not yet ordered.
                        if (wKGStrukListMaschinePage != null &&
                        wKGStrukListMaschinePage.ListMaschine != null &&
                        wKGStrukListMaschinePage.ListMaschine.Count > 0)
                        {
                            foreach (KGMaschineData wKGMaschineData in wKGStrukListMaschinePage.ListMaschine)
                            {
                                // Wurde für dieses Modul und diese Maschine schon einmal eine Testversion bestellt?
                                List<string> wListModule = wKGMaschineData.Attributes.Metadata.Module.Split(',').ToList();

                                // Split always returns at least one element, so an empty Module
                                // text yields a single empty entry, which matches no module name.
                                if (wListModule != null && wListModule.Count > 0)
                                {
                                    foreach(string wModul in wListModule)
                                    {
                                        // Example: stored metadata "Lohn, Scan" splits into "Lohn"
                                        // and " Scan"; trimming makes " Scan" equal "Scan". The
                                        // comparison is case-sensitive.
                                        if(wModul.Trim() == pKGStrukINListMaschine.Modul.Trim())
                                        {
                                            wKGLStrukOUTListMaschine.MaschineBereitsVorhanden = true;
                                            // The break leaves only the inner loop. The outer loop
                                            // goes on checking further machines, but the flag
                                            // stays true.
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            // The result carries either the listing error or the found flag, never both from one
            // run.
            return wKGLStrukOUTListMaschine;
        }

        /// <summary>
        /// Bearer für die Header zurückgeben 
        /// </summary>
        /// <param name="pToken"></param>
        /// <returns></returns>
        private static string SetBearer(string pToken)
        {
            // An empty token yields an empty string, so the Authorization header is sent empty and
            // the server will reject the call as unauthenticated.
            string wBearer = string.Empty;

            // The result is the text for the Authorization header.
            try
            {
                if (!string.IsNullOrEmpty(pToken))
                {
                    // Example: token "abc" gives "Bearer abc".
                    wBearer = "Bearer " + pToken;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return wBearer;
        }



        /// <summary>
        /// Allgemeine Fehlerbehandlung 
        /// </summary>
        /// <param name="pResponse"></param>
        /// <returns></returns>
        private static AALStrukError ErrorHandling(RestResponse pResponse)
        {
            // Error starts false and becomes true only when a message could be built from the
            // response.
            AALStrukError wKGStrukError = new AALStrukError();

            try
            {
                // Only the first entry of the errors array is turned into a message.
                if (pResponse != null)
                {
                    // Response content that parses but contains no errors leaves Error false. A
                    // failed request with a body of that kind is then reported as success.
                    if (!string.IsNullOrEmpty(pResponse.Content))
                    {
                        // The body is parsed as a JSON:API error document with an errors array
                        // holding code, title and detail.
                        NSError.KGError wKGValidateKeyErrro = NSError.KGError.FromJson(pResponse.Content);

                        if (wKGValidateKeyErrro != null)
                        {
                            if (wKGValidateKeyErrro.Errors != null && wKGValidateKeyErrro.Errors.Count() > 0)
                            {
                                wKGStrukError.Error = true;

                                // Without a code the message is "Title / Detail". With a code it
                                // is "CODE - Title / Detail".
                                if (wKGValidateKeyErrro.Errors[0].Code == null)
                                {
                                    // Example: no code, title "Not found", detail "Unknown user"
                                    // gives "Not found / Unknown user".
                                    wKGStrukError.Message = wKGValidateKeyErrro.Errors[0].Title + " / " + wKGValidateKeyErrro.Errors[0].Detail;
                                }
                                else
                                {
                                    // EMAIL_TAKEN is the one code given a German text of its own,
                                    // shown when registration uses an e-mail that already exists.
                                    if (wKGValidateKeyErrro.Errors[0].Code == "EMAIL_TAKEN")
                                    {
                                        // The server's code stays in front of the German text,
                                        // giving "EMAIL_TAKEN - " followed by the German
                                        // explanation.
                                        wKGStrukError.Message = wKGValidateKeyErrro.Errors[0].Code + " - Die E-Mail-Adresse ist bereits vergeben.";
                                    }
                                    else
                                    {
                                        // Example: code X, title T, detail D give "X - T / D".
                                        wKGStrukError.Message = wKGValidateKeyErrro.Errors[0].Code + " - " + wKGValidateKeyErrro.Errors[0].Title + " / " + wKGValidateKeyErrro.Errors[0].Detail;
                                    }
                                    
                                }
                            }
                        }
                    }
                    else if (!string.IsNullOrEmpty(pResponse.ErrorMessage))
                    {
                        // Without a body, RestSharp's ErrorMessage, for example from a connection
                        // failure, becomes the message. If both are empty, no error is reported.
                        wKGStrukError.Message = pResponse.ErrorMessage;
                        wKGStrukError.Error = true;
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return wKGStrukError;
        }


        /// <summary>
        /// Den Fehler in einer MessageBox anzeigen
        /// </summary>
        /// <param name="pWindowOwner"></param>
        /// <param name="pStrukError"></param>
        public static void ShowErrorMessage(Window pWindowOwner, AALStrukError pStrukError)
        {
            // Haben wir ein Fehler...
            if (pStrukError != null)
            {
                // This method does not look at Error. It shows any non-null struct, so callers
                // pass only structs with Error set, as KeygenStartLizenzierungVerwaltung does.
                if (pWindowOwner == null)
                {
                    // A missing owner falls back to the main window so the box stays modal to the
                    // application.
                    pWindowOwner = Application.Current.MainWindow;
                }

                // Den MouseCursor anpassen
                AALGlobal.SetMouseCursorToNull();

                // Den Fehler anzeiegn
                string wMessage = pStrukError.Message;
                // The caption is the localised error title from the resources. The box has only an
                // OK button and blocks until it is closed.
                MessageBox.Show(pWindowOwner, wMessage, AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }




        /// <summary>
        /// Ermitteln der Maschinen Attribute
        /// </summary>
        /// <returns></returns>
        public static NSMaschine.Attributes GetMaschinenData()
        {
            // The attributes object is new on each call, so callers can change it freely, as
            // AOTestVersionBestellen does with the fingerprint.
            NSMaschine.Attributes wAttributes = new NSMaschine.Attributes();

            try
            {
                // WMI queries provide the computer name and the OS caption. The hostname and local
                // IP address come from helpers.
                wAttributes.Name = AOUTools.GetIidentifier("Win32_ComputerSystem", "Name");
                // Platform is the OS caption, for example the Windows edition name.
                wAttributes.Platform = AOUTools.GetIidentifier("Win32_OperatingSystem", "Caption");
                wAttributes.Hostname = AOUTools.GetHostname();
                wAttributes.Ip = AOUTools.GetLocalIPAddress();
            }
            catch (Exception ex)
            {
                // Unlike GetMaschinenMetaData, failures here are passed on to the caller instead
                // of being logged.
                throw ex;
            }

            return wAttributes;
        }




        /// <summary>
        /// Ermitteln der Maschinen Meta Daten
        /// </summary>
        /// <returns></returns>
        public static NSMaschine.Metadata GetMaschinenMetaData(AALStrukAktuellerMaschinenFingerprint pStrukAktuellerMaschinenFingerprint)
        {
            // The fields are filled one by one. If one query throws, the fields set before it stay
            // filled and the rest stay unset.
            NSMaschine.Metadata wMetadata = new NSMaschine.Metadata();

            try
            {
                wMetadata.Name = AOUTools.GetIidentifier("Win32_ComputerSystem", "Name");
                wMetadata.GeraeteTyp = AOUTools.GetGeraeteTyp();
                wMetadata.Modell = AOUTools.GetIidentifier("Win32_ComputerSystem", "Model");
                // The serial number comes from the BIOS, while name, model and manufacturer come
                // from the computer-system class.
                wMetadata.Seriennummer = AOUTools.GetIidentifier("Win32_BIOS", "SerialNumber");
                wMetadata.Hersteller = AOUTools.GetIidentifier("Win32_ComputerSystem", "Manufacturer");
                wMetadata.BetriebssystemVersion = AOUTools.GetIidentifier("Win32_OperatingSystem", "Version");

                // Server data is filled in only when a fingerprint struct is given. Otherwise
                // those fields stay unset.
                if (pStrukAktuellerMaschinenFingerprint != null)
                {
                    // The server flag is stored as text, because machine metadata is sent as
                    // strings.
                    wMetadata.Server = pStrukAktuellerMaschinenFingerprint.Server.ToString();
                    // Both server values come from the fingerprint struct, not from WMI.
                    wMetadata.ServerRegistriertDurchUser = pStrukAktuellerMaschinenFingerprint.ServerRegistiertDurchBenutzer;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            // The metadata is returned without a module list or fingerprint history; the caller
            // sets those.
            return wMetadata;
        }



        #endregion -------------------------------------- AO / Lohn V3.0 ab 01.09.2024 (Ende KeyGen V2) -------------------------------------- 
    }

}
