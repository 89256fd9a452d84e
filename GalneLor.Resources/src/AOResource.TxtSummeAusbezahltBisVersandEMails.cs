/*
 * Exposes a run of localized text entries as static read-only properties, each fetching one string
 * from the shared ResourceManager for the culture held in resourceCulture. Each property looks up
 * a key spelled exactly like its own name. These getters store nothing themselves, so every read
 * performs a fresh lookup and a change to resourceCulture shows up on the very next access. When
 * the resource files load but hold no entry for a key in any culture of the fallback chain,
 * GetString returns null; when no resource set can be found at all, it throws
 * MissingManifestResourceException. The properties do not depend on one another and may be read in
 * any order.
 */
namespace GalneLor.Resources.Resources {
    public partial class AOResource {

        /// <summary>
        /// The literal key matches the property name character for character, as in every getter
        /// below. Renaming a property therefore leaves its resource entry untouched, so the
        /// property and the entry in every culture's file must be changed together.
        /// </summary>
        public static string TXT_Summe_ausbezahlte_Familienzulagen {
            get {
                // When resourceCulture is null, GetString resolves against the current thread's
                // CurrentUICulture. Otherwise it searches that culture, then its parent cultures,
                // then the neutral resources, and returns the first match. For example, with de-CH
                // set and no de-CH entry, a de entry is returned before the neutral one is tried.
                return ResourceManager.GetString("TXT_Summe_ausbezahlte_Familienzulagen", resourceCulture);
            }
        }

        /// <summary>
        /// Linked to TXT_Summe_ausbezahlte_Familienzulagen only by name: the two getters do
        /// separate lookups. One culture can therefore supply this entry while the other falls
        /// back, leaving the label and its companion text in different languages.
        /// </summary>
        public static string TXT_Summe_ausbezahlte_Familienzulagen_Tooltip {
            get {
                return ResourceManager.GetString("TXT_Summe_ausbezahlte_Familienzulagen_Tooltip", resourceCulture);
            }
        }

        /// <summary>
        /// If no culture in the chain has an entry for this key, the result is null rather than an
        /// exception. Code that concatenates, measures or formats the returned text must allow for
        /// that.
        /// </summary>
        public static string TXT_Summe_BUV_Loehne {
            get {
                return ResourceManager.GetString("TXT_Summe_BUV_Loehne", resourceCulture);
            }
        }

        /// <summary>
        /// This is a distinct key from TXT_Summe_BUV_Loehne even though one name extends the other.
        /// GetString matches whole keys only, so neither lookup can pick up the other's entry.
        /// </summary>
        public static string TXT_Summe_BUV_NBUV_Loehne {
            get {
                return ResourceManager.GetString("TXT_Summe_BUV_NBUV_Loehne", resourceCulture);
            }
        }

        public static string TXT_Summe_FAK_Loehne {
            get {
                return ResourceManager.GetString("TXT_Summe_FAK_Loehne", resourceCulture);
            }
        }

        /// <summary>
        /// As with the other _Tooltip getters, nothing ties this lookup to its base label
        /// TXT_Summe_FAK_Loehne. Adding the label to a new culture without this entry makes only
        /// this one fall back.
        /// </summary>
        public static string TXT_Summe_FAK_Loehne_Tooltip {
            get {
                return ResourceManager.GetString("TXT_Summe_FAK_Loehne_Tooltip", resourceCulture);
            }
        }

        /// <summary>
        /// If the entry under this key exists but holds a non-string object, GetString throws
        /// InvalidOperationException instead of converting it. Changing the entry's type in a
        /// resource file therefore breaks this getter at runtime, not at build time.
        /// </summary>
        public static string TXT_Support_Erweiterung {
            get {
                return ResourceManager.GetString("TXT_Support_Erweiterung", resourceCulture);
            }
        }

        public static string TXT_SV_Tage_aktueller_Monat {
            get {
                return ResourceManager.GetString("TXT_SV_Tage_aktueller_Monat", resourceCulture);
            }
        }

        /// <summary>
        /// This entry and the other TXT_SV_Tage_ getters are read independently. A caller that
        /// shows several of them together gets each one from whatever culture in the fallback chain
        /// first supplies it.
        /// </summary>
        public static string TXT_SV_Tage_Austrittsmonat {
            get {
                return ResourceManager.GetString("TXT_SV_Tage_Austrittsmonat", resourceCulture);
            }
        }

        public static string TXT_SV_Tage_kumuliert {
            get {
                return ResourceManager.GetString("TXT_SV_Tage_kumuliert", resourceCulture);
            }
        }

        /// <summary>
        /// This key differs from TXT_SV_Tage_kumuliert in its separators and word ending. Both are
        /// separate entries, and picking the wrong spelling at a call site still compiles but reads
        /// a different text.
        /// </summary>
        public static string TXT_SVTage_Kumulation {
            get {
                return ResourceManager.GetString("TXT_SVTage_Kumulation", resourceCulture);
            }
        }

        /// <summary>
        /// The entry is returned exactly as stored, with no trimming, casing or formatting applied
        /// by this getter.
        /// </summary>
        public static string TXT_SWIFT_Adresse_BIC {
            get {
                return ResourceManager.GetString("TXT_SWIFT_Adresse_BIC", resourceCulture);
            }
        }

        /// <summary>
        /// This getter uses the same ResourceManager as every other getter here rather than a
        /// per-property source. Its entry must therefore exist in the resource set that
        /// ResourceManager loads, like all the others.
        /// </summary>
        public static string TXT_Brirelio_Elektronische_Lohnmeldungen {
            get {
                return ResourceManager.GetString("TXT_Brirelio_Elektronische_Lohnmeldungen", resourceCulture);
            }
        }

        public static string TXT_System_Datenbank {
            get {
                return ResourceManager.GetString("TXT_System_Datenbank", resourceCulture);
            }
        }

        /// <summary>
        /// No arguments are passed to GetString. Any placeholder the stored text contains stays
        /// unfilled until a caller runs it through string.Format.
        /// </summary>
        public static string TXT_System_noch_am_Verarbeiten {
            get {
                return ResourceManager.GetString("TXT_System_noch_am_Verarbeiten", resourceCulture);
            }
        }

        public static string TXT_Systemvoraussetzungen {
            get {
                return ResourceManager.GetString("TXT_Systemvoraussetzungen", resourceCulture);
            }
        }

        public static string TXT_Taetigkeit {
            get {
                return ResourceManager.GetString("TXT_Taetigkeit", resourceCulture);
            }
        }

        /// <summary>
        /// TXT_TaetigkeitBeginn and TXT_TaetigkeitEnde are two independent keys, not one text with
        /// a variable part. A caller that needs both reads both properties, and each is resolved on
        /// its own.
        /// </summary>
        public static string TXT_TaetigkeitBeginn {
            get {
                return ResourceManager.GetString("TXT_TaetigkeitBeginn", resourceCulture);
            }
        }

        public static string TXT_TaetigkeitEnde {
            get {
                return ResourceManager.GetString("TXT_TaetigkeitEnde", resourceCulture);
            }
        }

        /// <summary>
        /// This short key is unrelated to the longer keys that also contain Tage, such as
        /// TXT_Testphase_Modul_dauert_Tage. No getter builds its key from another, so editing this
        /// entry changes only reads of TXT_Tage.
        /// </summary>
        public static string TXT_Tage {
            get {
                return ResourceManager.GetString("TXT_Tage", resourceCulture);
            }
        }

        public static string TXT_Tarif {
            get {
                return ResourceManager.GetString("TXT_Tarif", resourceCulture);
            }
        }

        public static string TXT_Tarifcode {
            get {
                return ResourceManager.GetString("TXT_Tarifcode", resourceCulture);
            }
        }

        /// <summary>
        /// TXT_Tarif, TXT_Tarifcode and TXT_Tarifgruppe share a prefix but GetString does no prefix
        /// matching. A missing TXT_Tarifgruppe entry yields null even when TXT_Tarif resolves.
        /// </summary>
        public static string TXT_Tarifgruppe {
            get {
                return ResourceManager.GetString("TXT_Tarifgruppe", resourceCulture);
            }
        }

        public static string TXT_Tarifmitteilung {
            get {
                return ResourceManager.GetString("TXT_Tarifmitteilung", resourceCulture);
            }
        }

        public static string TXT_TastaturSteuerung {
            get {
                return ResourceManager.GetString("TXT_TastaturSteuerung", resourceCulture);
            }
        }

        public static string TXT_Technische_Details {
            get {
                return ResourceManager.GetString("TXT_Technische_Details", resourceCulture);
            }
        }

        /// <summary>
        /// This key extends TXT_Technische_Details but is a separate entry with its own fallback.
        /// Editing the shorter entry in a resource file does not change what this getter returns.
        /// </summary>
        public static string TXT_Technische_Details_manuelle_Freigabe {
            get {
                return ResourceManager.GetString("TXT_Technische_Details_manuelle_Freigabe", resourceCulture);
            }
        }

        public static string TXT_Telefon {
            get {
                return ResourceManager.GetString("TXT_Telefon", resourceCulture);
            }
        }

        public static string TXT_Telefon_Geschaeft {
            get {
                return ResourceManager.GetString("TXT_Telefon_Geschaeft", resourceCulture);
            }
        }

        /// <summary>
        /// The phone-related getters from TXT_Telefon to TXT_Telefon2 each read their own key.
        /// TXT_Telefon1 and TXT_Telefon2 carry their number only in the literal, so the set cannot
        /// be walked by index, and adding a third needs a new property plus entries.
        /// </summary>
        public static string TXT_Telefon_Mobile_Nummer {
            get {
                return ResourceManager.GetString("TXT_Telefon_Mobile_Nummer", resourceCulture);
            }
        }

        public static string TXT_Telefon_Privat {
            get {
                return ResourceManager.GetString("TXT_Telefon_Privat", resourceCulture);
            }
        }

        public static string TXT_Telefon1 {
            get {
                return ResourceManager.GetString("TXT_Telefon1", resourceCulture);
            }
        }

        public static string TXT_Telefon2 {
            get {
                return ResourceManager.GetString("TXT_Telefon2", resourceCulture);
            }
        }

        public static string TXT_Test {
            get {
                return ResourceManager.GetString("TXT_Test", resourceCulture);
            }
        }

        /// <summary>
        /// TXT_Test and TXT_TEST1 differ in case as well as suffix. ResourceManager compares keys
        /// case-sensitively unless its IgnoreCase flag is set, so the exact casing in both the
        /// getter and the resource file decides whether the lookup succeeds.
        /// </summary>
        public static string TXT_TEST1 {
            get {
                return ResourceManager.GetString("TXT_TEST1", resourceCulture);
            }
        }

        public static string TXT_TestEMail_versendet {
            get {
                return ResourceManager.GetString("TXT_TestEMail_versendet", resourceCulture);
            }
        }

        /// <summary>
        /// The keys TXT_TestEMail_versendet and TXT_Testmail_gesendet spell a similar stem
        /// differently and are separate entries. Choosing one at a call site fixes which resource
        /// is read, and editing one leaves the other unchanged.
        /// </summary>
        public static string TXT_TestEMails_wurden_nicht_versendet {
            get {
                return ResourceManager.GetString("TXT_TestEMails_wurden_nicht_versendet", resourceCulture);
            }
        }

        public static string TXT_Testfall {
            get {
                return ResourceManager.GetString("TXT_Testfall", resourceCulture);
            }
        }

        public static string TXT_Testlizenz {
            get {
                return ResourceManager.GetString("TXT_Testlizenz", resourceCulture);
            }
        }

        public static string TXT_Testmail_gesendet {
            get {
                return ResourceManager.GetString("TXT_Testmail_gesendet", resourceCulture);
            }
        }

        /// <summary>
        /// A change to this literal key must be mirrored in every culture's resource file.
        /// Otherwise the lookup returns null in every culture where only the old key remains.
        /// </summary>
        public static string TXT_Testmail_Individulle_E_Mail_versenden {
            get {
                return ResourceManager.GetString("TXT_Testmail_Individulle_E_Mail_versenden", resourceCulture);
            }
        }

        public static string TXT_Testmail_nicht_gesendet {
            get {
                return ResourceManager.GetString("TXT_Testmail_nicht_gesendet", resourceCulture);
            }
        }

        /// <summary>
        /// If the stored text is meant to precede a recipient, the joining is left to the caller:
        /// this getter appends nothing and inserts no separator.
        /// </summary>
        public static string TXT_Testmail_senden_an {
            get {
                return ResourceManager.GetString("TXT_Testmail_senden_an", resourceCulture);
            }
        }

        public static string TXT_Testmeldung {
            get {
                return ResourceManager.GetString("TXT_Testmeldung", resourceCulture);
            }
        }

        public static string TXT_Testphase_folgende_Module_gestartet {
            get {
                return ResourceManager.GetString("TXT_Testphase_folgende_Module_gestartet", resourceCulture);
            }
        }

        /// <summary>
        /// The singular and plural variants are kept as two keys rather than one formatted string.
        /// Nothing here chooses between this entry and TXT_Testphase_folgende_Module_gestartet by
        /// count, so each caller must make that choice.
        /// </summary>
        public static string TXT_Testphase_folgendes_Modul_gestartet {
            get {
                return ResourceManager.GetString("TXT_Testphase_folgendes_Modul_gestartet", resourceCulture);
            }
        }

        public static string TXT_Testphase_Modul_abgelaufen {
            get {
                return ResourceManager.GetString("TXT_Testphase_Modul_abgelaufen", resourceCulture);
            }
        }

        /// <summary>
        /// Any number of days shown with this text has to be inserted by the caller, because
        /// GetString is called with the key alone.
        /// </summary>
        public static string TXT_Testphase_Modul_dauert_Tage {
            get {
                return ResourceManager.GetString("TXT_Testphase_Modul_dauert_Tage", resourceCulture);
            }
        }

        public static string TXT_Testphase_Modul_suspendiert {
            get {
                return ResourceManager.GetString("TXT_Testphase_Modul_suspendiert", resourceCulture);
            }
        }

        /// <summary>
        /// Because the property is static, it can be read without creating an AOResource instance.
        /// Each read goes straight to ResourceManager, so a missing entry shows up only when the
        /// property is actually accessed.
        /// </summary>
        public static string TXT_Testversion_Lohnbuchhaltung {
            get {
                return ResourceManager.GetString("TXT_Testversion_Lohnbuchhaltung", resourceCulture);
            }
        }

        public static string TXT_Text {
            get {
                return ResourceManager.GetString("TXT_Text", resourceCulture);
            }
        }

        public static string TXT_Text_fuer_Test_Mail {
            get {
                return ResourceManager.GetString("TXT_Text_fuer_Test_Mail", resourceCulture);
            }
        }

        public static string TXT_Theme {
            get {
                return ResourceManager.GetString("TXT_Theme", resourceCulture);
            }
        }

        public static string TXT_Titel_EMA_Grund_Austritt {
            get {
                return ResourceManager.GetString("TXT_Titel_EMA_Grund_Austritt", resourceCulture);
            }
        }

        public static string TXT_Titel_EMA_Grund_Eintritt {
            get {
                return ResourceManager.GetString("TXT_Titel_EMA_Grund_Eintritt", resourceCulture);
            }
        }

        /// <summary>
        /// The three TXT_Titel_EMA_Grund_ getters end in Austritt, Eintritt and Mutation and are
        /// parallel keys with no shared logic. Code that selects one by case must list all three
        /// itself.
        /// </summary>
        public static string TXT_Titel_EMA_Grund_Mutation {
            get {
                return ResourceManager.GetString("TXT_Titel_EMA_Grund_Mutation", resourceCulture);
            }
        }

        public static string TXT_Titel_Fibu_Schnittstelle {
            get {
                return ResourceManager.GetString("TXT_Titel_Fibu_Schnittstelle", resourceCulture);
            }
        }

        public static string TXT_Titel_Konten_Import {
            get {
                return ResourceManager.GetString("TXT_Titel_Konten_Import", resourceCulture);
            }
        }

        public static string TXT_TitelAnzahl_Auszahlungen_GalneLor_Fibu {
            get {
                return ResourceManager.GetString("TXT_TitelAnzahl_Auszahlungen_GalneLor_Fibu", resourceCulture);
            }
        }

        /// <summary>
        /// TXT_TitelAnzahl_Auszahlungen_GalneLor_Fibu and this entry are looked up separately. A
        /// translation added for one does not make the other available in that culture.
        /// </summary>
        public static string TXT_TitelAnzahl_Lohndaten_GalneLor_Fibu {
            get {
                return ResourceManager.GetString("TXT_TitelAnzahl_Lohndaten_GalneLor_Fibu", resourceCulture);
            }
        }

        public static string TXT_Tooltip_Mitarbeiter_Information {
            get {
                return ResourceManager.GetString("TXT_Tooltip_Mitarbeiter_Information", resourceCulture);
            }
        }

        public static string TXT_Tooltip_Mitarbeiter_Warnung {
            get {
                return ResourceManager.GetString("TXT_Tooltip_Mitarbeiter_Warnung", resourceCulture);
            }
        }

        /// <summary>
        /// Tooltip entries are returned through the same GetString path as labels; nothing in this
        /// getter marks or treats the text differently.
        /// </summary>
        public static string TXT_Tooltip_Resultatsabfrage_verzichten {
            get {
                return ResourceManager.GetString("TXT_Tooltip_Resultatsabfrage_verzichten", resourceCulture);
            }
        }

        public static string TXT_Total {
            get {
                return ResourceManager.GetString("TXT_Total", resourceCulture);
            }
        }

        public static string TXT_Total_geschuldete_QST {
            get {
                return ResourceManager.GetString("TXT_Total_geschuldete_QST", resourceCulture);
            }
        }

        /// <summary>
        /// TXT_Total is the shortest of the Total keys, and none of the longer ones falls back to
        /// it. A culture lacking TXT_Total_pro_Betriebsteil gets that key's parent-culture or
        /// neutral entry, or null, never the plain TXT_Total text.
        /// </summary>
        public static string TXT_Total_pro_Betriebsteil {
            get {
                return ResourceManager.GetString("TXT_Total_pro_Betriebsteil", resourceCulture);
            }
        }

        public static string TXT_Total_QST_Betrag {
            get {
                return ResourceManager.GetString("TXT_Total_QST_Betrag", resourceCulture);
            }
        }

        public static string TXT_Total_QST_Kommission {
            get {
                return ResourceManager.GetString("TXT_Total_QST_Kommission", resourceCulture);
            }
        }

        /// <summary>
        /// The three TXT_Total_QST_ getters ending in Betrag, Kommission and Lohn are independent.
        /// A screen showing all three makes three lookups, each of which can resolve from a
        /// different culture in the fallback chain.
        /// </summary>
        public static string TXT_Total_QST_Lohn {
            get {
                return ResourceManager.GetString("TXT_Total_QST_Lohn", resourceCulture);
            }
        }

        public static string TXT_Transmitter_AdminModus_Text1 {
            get {
                return ResourceManager.GetString("TXT_Transmitter_AdminModus_Text1", resourceCulture);
            }
        }

        public static string TXT_Transmitter_Umgebung_IndivURL {
            get {
                return ResourceManager.GetString("TXT_Transmitter_Umgebung_IndivURL", resourceCulture);
            }
        }

        public static string TXT_Transmitter_Umgebung_IndivURL_Text01 {
            get {
                return ResourceManager.GetString("TXT_Transmitter_Umgebung_IndivURL_Text01", resourceCulture);
            }
        }

        /// <summary>
        /// Text01 and Text02 under TXT_Transmitter_Umgebung_IndivURL are independent entries. The
        /// numbering lives only in the literal key, so they cannot be iterated, and a third part
        /// needs its own property and entries.
        /// </summary>
        public static string TXT_Transmitter_Umgebung_IndivURL_Text02 {
            get {
                return ResourceManager.GetString("TXT_Transmitter_Umgebung_IndivURL_Text02", resourceCulture);
            }
        }

        public static string TXT_Transmitter_Umgebung_Produktiv {
            get {
                return ResourceManager.GetString("TXT_Transmitter_Umgebung_Produktiv", resourceCulture);
            }
        }

        public static string TXT_Transmitter_Umgebung_Produktiv_Text {
            get {
                return ResourceManager.GetString("TXT_Transmitter_Umgebung_Produktiv_Text", resourceCulture);
            }
        }

        public static string TXT_Transmitter_Umgebung_Showcase {
            get {
                return ResourceManager.GetString("TXT_Transmitter_Umgebung_Showcase", resourceCulture);
            }
        }

        /// <summary>
        /// The Produktiv, Showcase and IndivURL environment getters each have a _Text companion
        /// key. Every pair is resolved separately, so showing a name with its description means
        /// reading two properties.
        /// </summary>
        public static string TXT_Transmitter_Umgebung_Showcase_Text {
            get {
                return ResourceManager.GetString("TXT_Transmitter_Umgebung_Showcase_Text", resourceCulture);
            }
        }

        /// <summary>
        /// The seven StatusMeldung getters, 01 through 07, form a fixed set. The suffix is not
        /// computed from an argument, so callers map a status to text by choosing one of these
        /// properties. A new message needs a new getter and a matching entry in each culture.
        /// </summary>
        public static string TXT_TransmitterKopf_StatusMeldung01 {
            get {
                return ResourceManager.GetString("TXT_TransmitterKopf_StatusMeldung01", resourceCulture);
            }
        }

        public static string TXT_TransmitterKopf_StatusMeldung02 {
            get {
                return ResourceManager.GetString("TXT_TransmitterKopf_StatusMeldung02", resourceCulture);
            }
        }

        public static string TXT_TransmitterKopf_StatusMeldung03 {
            get {
                return ResourceManager.GetString("TXT_TransmitterKopf_StatusMeldung03", resourceCulture);
            }
        }

        public static string TXT_TransmitterKopf_StatusMeldung04 {
            get {
                return ResourceManager.GetString("TXT_TransmitterKopf_StatusMeldung04", resourceCulture);
            }
        }

        public static string TXT_TransmitterKopf_StatusMeldung05 {
            get {
                return ResourceManager.GetString("TXT_TransmitterKopf_StatusMeldung05", resourceCulture);
            }
        }

        public static string TXT_TransmitterKopf_StatusMeldung06 {
            get {
                return ResourceManager.GetString("TXT_TransmitterKopf_StatusMeldung06", resourceCulture);
            }
        }

        /// <summary>
        /// This is the last of the numbered StatusMeldung keys. A lookup for a number beyond 07 has
        /// no property here and cannot be reached through this class.
        /// </summary>
        public static string TXT_TransmitterKopf_StatusMeldung07 {
            get {
                return ResourceManager.GetString("TXT_TransmitterKopf_StatusMeldung07", resourceCulture);
            }
        }

        public static string TXT_Typ {
            get {
                return ResourceManager.GetString("TXT_Typ", resourceCulture);
            }
        }

        public static string TXT_Typ_der_Korrektur {
            get {
                return ResourceManager.GetString("TXT_Typ_der_Korrektur", resourceCulture);
            }
        }

        public static string TXT_TypDerLohnart {
            get {
                return ResourceManager.GetString("TXT_TypDerLohnart", resourceCulture);
            }
        }

        public static string TXT_Uebermitteln {
            get {
                return ResourceManager.GetString("TXT_Uebermitteln", resourceCulture);
            }
        }

        public static string TXT_Uebermittelt {
            get {
                return ResourceManager.GetString("TXT_Uebermittelt", resourceCulture);
            }
        }

        public static string TXT_Uebermittlung {
            get {
                return ResourceManager.GetString("TXT_Uebermittlung", resourceCulture);
            }
        }

        public static string TXT_Uebermittlung_jaehrlich {
            get {
                return ResourceManager.GetString("TXT_Uebermittlung_jaehrlich", resourceCulture);
            }
        }

        /// <summary>
        /// TXT_Uebermittlung_jaehrlich and TXT_Uebermittlung_monatlich are alternatives chosen by
        /// the caller. Neither getter inspects any setting to pick between them.
        /// </summary>
        public static string TXT_Uebermittlung_monatlich {
            get {
                return ResourceManager.GetString("TXT_Uebermittlung_monatlich", resourceCulture);
            }
        }

        public static string TXT_Uebermittlungsart {
            get {
                return ResourceManager.GetString("TXT_Uebermittlungsart", resourceCulture);
            }
        }

        /// <summary>
        /// TXT_Uebermittlung is not used as a prefix to build the keys of the longer Uebermittlung
        /// getters. Each of them holds its full key as a literal.
        /// </summary>
        public static string TXT_Uebermittlungsstatus {
            get {
                return ResourceManager.GetString("TXT_Uebermittlungsstatus", resourceCulture);
            }
        }

        public static string TXT_Ueberpruefen {
            get {
                return ResourceManager.GetString("TXT_Ueberpruefen", resourceCulture);
            }
        }

        public static string TXT_Uebertragungszeitpunkt {
            get {
                return ResourceManager.GetString("TXT_Uebertragungszeitpunkt", resourceCulture);
            }
        }

        public static string TXT_Ueberweisung {
            get {
                return ResourceManager.GetString("TXT_Ueberweisung", resourceCulture);
            }
        }

        public static string TXT_Ueberweisungstyp {
            get {
                return ResourceManager.GetString("TXT_Ueberweisungstyp", resourceCulture);
            }
        }

        public static string TXT_Ueberweisungstyp_Waehrung {
            get {
                return ResourceManager.GetString("TXT_Ueberweisungstyp_Waehrung", resourceCulture);
            }
        }

        /// <summary>
        /// Only a label is returned here. Any time value shown next to it is formatted by the
        /// caller, independent of resourceCulture unless that culture is passed on explicitly.
        /// </summary>
        public static string TXT_Uhrzeit {
            get {
                return ResourceManager.GetString("TXT_Uhrzeit", resourceCulture);
            }
        }

        public static string TXT_UID_online_abfragen {
            get {
                return ResourceManager.GetString("TXT_UID_online_abfragen", resourceCulture);
            }
        }

        public static string TXT_UIDBFS {
            get {
                return ResourceManager.GetString("TXT_UIDBFS", resourceCulture);
            }
        }

        /// <summary>
        /// TXT_UIDBFS and TXT_UIDEHRA are read under exactly these keys, and neither is composed
        /// from TXT_UIDs.
        /// </summary>
        public static string TXT_UIDEHRA {
            get {
                return ResourceManager.GetString("TXT_UIDEHRA", resourceCulture);
            }
        }

        public static string TXT_UIDs {
            get {
                return ResourceManager.GetString("TXT_UIDs", resourceCulture);
            }
        }

        public static string TXT_Umrechungskurs_Speichern {
            get {
                return ResourceManager.GetString("TXT_Umrechungskurs_Speichern", resourceCulture);
            }
        }

        public static string TXT_UmzugskostenArbeitgeber {
            get {
                return ResourceManager.GetString("TXT_UmzugskostenArbeitgeber", resourceCulture);
            }
        }

        public static string TXT_unbegrenzt {
            get {
                return ResourceManager.GetString("TXT_unbegrenzt", resourceCulture);
            }
        }

        public static string TXT_Unbekannt {
            get {
                return ResourceManager.GetString("TXT_Unbekannt", resourceCulture);
            }
        }

        /// <summary>
        /// TXT_Unbekannt_klein is its own entry rather than a lowercase transform of TXT_Unbekannt,
        /// since no ToLower or other casing call is applied. Each culture must supply both forms,
        /// and a missing one does not fall back to the other.
        /// </summary>
        public static string TXT_Unbekannt_klein {
            get {
                return ResourceManager.GetString("TXT_Unbekannt_klein", resourceCulture);
            }
        }

        /// <summary>
        /// This getter adds no spaces around the returned word. Whatever spacing a sentence built
        /// with it needs must come from the stored text or from the caller.
        /// </summary>
        public static string TXT_und {
            get {
                return ResourceManager.GetString("TXT_und", resourceCulture);
            }
        }

        public static string TXT_UnentgetlicheBefoerderung {
            get {
                return ResourceManager.GetString("TXT_UnentgetlicheBefoerderung", resourceCulture);
            }
        }

        public static string TXT_Ungeregelte_Rueckzahlungen {
            get {
                return ResourceManager.GetString("TXT_Ungeregelte_Rueckzahlungen", resourceCulture);
            }
        }

        public static string TXT_UntereGrenze {
            get {
                return ResourceManager.GetString("TXT_UntereGrenze", resourceCulture);
            }
        }

        public static string TXT_Unternehmen {
            get {
                return ResourceManager.GetString("TXT_Unternehmen", resourceCulture);
            }
        }

        public static string TXT_Unternehmen_Anprechperson {
            get {
                return ResourceManager.GetString("TXT_Unternehmen_Anprechperson", resourceCulture);
            }
        }

        /// <summary>
        /// The Unternehmen getters cover several related texts but each maps to exactly one key.
        /// Removing one entry from a culture affects only its own property.
        /// </summary>
        public static string TXT_Unternehmen_Stellvertreter {
            get {
                return ResourceManager.GetString("TXT_Unternehmen_Stellvertreter", resourceCulture);
            }
        }

        public static string TXT_Unternehmens_Einstellungen {
            get {
                return ResourceManager.GetString("TXT_Unternehmens_Einstellungen", resourceCulture);
            }
        }

        public static string TXT_Unternehmens_Identifikationsnummer {
            get {
                return ResourceManager.GetString("TXT_Unternehmens_Identifikationsnummer", resourceCulture);
            }
        }

        public static string TXT_Unternehmensangaben {
            get {
                return ResourceManager.GetString("TXT_Unternehmensangaben", resourceCulture);
            }
        }

        public static string TXT_Unternehmensdaten {
            get {
                return ResourceManager.GetString("TXT_Unternehmensdaten", resourceCulture);
            }
        }

        public static string TXT_Unternehmensdaten_Aendern {
            get {
                return ResourceManager.GetString("TXT_Unternehmensdaten_Aendern", resourceCulture);
            }
        }

        public static string TXT_Unternehmensdaten_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_Unternehmensdaten_Anzeigen", resourceCulture);
            }
        }

        public static string TXT_Unterschiedliche_Arbeitsmodelle_aktiv {
            get {
                return ResourceManager.GetString("TXT_Unterschiedliche_Arbeitsmodelle_aktiv", resourceCulture);
            }
        }

        /// <summary>
        /// TXT_Unterschiedliche_Arbeitsmodelle_aktiv and its _inaktiv counterpart are two fixed
        /// texts. A caller showing a state must pick the matching property, since no boolean
        /// parameter exists here.
        /// </summary>
        public static string TXT_Unterschiedliche_Arbeitsmodelle_inaktiv {
            get {
                return ResourceManager.GetString("TXT_Unterschiedliche_Arbeitsmodelle_inaktiv", resourceCulture);
            }
        }

        public static string TXT_Unterschiedliche_Arbeitszeitmodelle {
            get {
                return ResourceManager.GetString("TXT_Unterschiedliche_Arbeitszeitmodelle", resourceCulture);
            }
        }

        public static string TXT_Unterschiedliche_Auszahlungsdaten {
            get {
                return ResourceManager.GetString("TXT_Unterschiedliche_Auszahlungsdaten", resourceCulture);
            }
        }

        /// <summary>
        /// This entry extends TXT_Unterschiedliche_Auszahlungsdaten as a separate key. The base
        /// entry's text is never reused when this one is missing; the result falls back through
        /// cultures or becomes null.
        /// </summary>
        public static string TXT_Unterschiedliche_Auszahlungsdaten_belassen {
            get {
                return ResourceManager.GetString("TXT_Unterschiedliche_Auszahlungsdaten_belassen", resourceCulture);
            }
        }

        public static string TXT_Unverbuchte_Auszahlungen {
            get {
                return ResourceManager.GetString("TXT_Unverbuchte_Auszahlungen", resourceCulture);
            }
        }

        public static string TXT_Unverbuchte_Lohnlaufe {
            get {
                return ResourceManager.GetString("TXT_Unverbuchte_Lohnlaufe", resourceCulture);
            }
        }

        public static string TXT_Unverschluesselt {
            get {
                return ResourceManager.GetString("TXT_Unverschluesselt", resourceCulture);
            }
        }

        public static string TXT_Upgrade_ApplikationDB_Fehler01 {
            get {
                return ResourceManager.GetString("TXT_Upgrade_ApplikationDB_Fehler01", resourceCulture);
            }
        }

        public static string TXT_Upgrade_MandantenDB_Fehler01 {
            get {
                return ResourceManager.GetString("TXT_Upgrade_MandantenDB_Fehler01", resourceCulture);
            }
        }

        /// <summary>
        /// The three Upgrade_*_Fehler01 getters differ only in the middle part of their key. The
        /// trailing 01 is part of the literal and is not selected from an error number.
        /// </summary>
        public static string TXT_Upgrade_SystemDB_Fehler01 {
            get {
                return ResourceManager.GetString("TXT_Upgrade_SystemDB_Fehler01", resourceCulture);
            }
        }

        public static string TXT_Url {
            get {
                return ResourceManager.GetString("TXT_Url", resourceCulture);
            }
        }

        public static string TXT_UVG {
            get {
                return ResourceManager.GetString("TXT_UVG", resourceCulture);
            }
        }

        public static string TXT_UVG_Aendern {
            get {
                return ResourceManager.GetString("TXT_UVG_Aendern", resourceCulture);
            }
        }

        public static string TXT_UVG_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_UVG_Anzeigen", resourceCulture);
            }
        }

        public static string TXT_UVG_Erfassen {
            get {
                return ResourceManager.GetString("TXT_UVG_Erfassen", resourceCulture);
            }
        }

        /// <summary>
        /// Both the TXT_UVG_ set and the TXT_UVGZ_ set include Aendern, Anzeigen, Erfassen,
        /// Gesamttotal and Versicherer. The two sets are separate keys, so a text change in one set
        /// does not carry over to the other.
        /// </summary>
        public static string TXT_UVG_Gesamttotal {
            get {
                return ResourceManager.GetString("TXT_UVG_Gesamttotal", resourceCulture);
            }
        }

        public static string TXT_UVG_Versicherer {
            get {
                return ResourceManager.GetString("TXT_UVG_Versicherer", resourceCulture);
            }
        }

        public static string TXT_UVG_Versicherungsloesung {
            get {
                return ResourceManager.GetString("TXT_UVG_Versicherungsloesung", resourceCulture);
            }
        }

        /// <summary>
        /// The singular TXT_UVG_Versicherungsloesung and this plural entry are looked up
        /// separately. Count-based wording is left to the caller.
        /// </summary>
        public static string TXT_UVG_Versicherungsloesungen {
            get {
                return ResourceManager.GetString("TXT_UVG_Versicherungsloesungen", resourceCulture);
            }
        }

        public static string TXT_UVGHoechstlohn {
            get {
                return ResourceManager.GetString("TXT_UVGHoechstlohn", resourceCulture);
            }
        }

        public static string TXT_UVGSonderfall_NBUV_AN_AG_aufteilen {
            get {
                return ResourceManager.GetString("TXT_UVGSonderfall_NBUV_AN_AG_aufteilen", resourceCulture);
            }
        }

        /// <summary>
        /// This _Text entry accompanies TXT_UVGSonderfall_NBUV_AN_AG_aufteilen through its key
        /// only. Any longer text stored here comes back unchanged, line breaks included, as
        /// GetString returns the string value as stored.
        /// </summary>
        public static string TXT_UVGSonderfall_NBUV_AN_AG_aufteilen_Text {
            get {
                return ResourceManager.GetString("TXT_UVGSonderfall_NBUV_AN_AG_aufteilen_Text", resourceCulture);
            }
        }

        public static string TXT_UVGZ {
            get {
                return ResourceManager.GetString("TXT_UVGZ", resourceCulture);
            }
        }

        public static string TXT_UVGZ_Aendern {
            get {
                return ResourceManager.GetString("TXT_UVGZ_Aendern", resourceCulture);
            }
        }

        public static string TXT_UVGZ_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_UVGZ_Anzeigen", resourceCulture);
            }
        }

        public static string TXT_UVGZ_Erfassen {
            get {
                return ResourceManager.GetString("TXT_UVGZ_Erfassen", resourceCulture);
            }
        }

        public static string TXT_UVGZ_Gesamttotal {
            get {
                return ResourceManager.GetString("TXT_UVGZ_Gesamttotal", resourceCulture);
            }
        }

        /// <summary>
        /// TXT_UVGZ has no singular Versicherungsloesung key, unlike TXT_UVG. This
        /// Lohntotal_Versicherungskategorie entry is the one TXT_UVGZ getter without a TXT_UVG
        /// counterpart.
        /// </summary>
        public static string TXT_UVGZ_Lohntotal_Versicherungskategorie {
            get {
                return ResourceManager.GetString("TXT_UVGZ_Lohntotal_Versicherungskategorie", resourceCulture);
            }
        }

        public static string TXT_UVGZ_Versicherer {
            get {
                return ResourceManager.GetString("TXT_UVGZ_Versicherer", resourceCulture);
            }
        }

        public static string TXT_UVGZ_Versicherungsloesungen {
            get {
                return ResourceManager.GetString("TXT_UVGZ_Versicherungsloesungen", resourceCulture);
            }
        }

        public static string TXT_UVGZCode {
            get {
                return ResourceManager.GetString("TXT_UVGZCode", resourceCulture);
            }
        }

        public static string TXT_Validerungsverwaltung {
            get {
                return ResourceManager.GetString("TXT_Validerungsverwaltung", resourceCulture);
            }
        }

        public static string TXT_Validierung {
            get {
                return ResourceManager.GetString("TXT_Validierung", resourceCulture);
            }
        }

        public static string TXT_Validierung_ELM {
            get {
                return ResourceManager.GetString("TXT_Validierung_ELM", resourceCulture);
            }
        }

        public static string TXT_Validierung_Import_Kontenplan_nicht_moeglich {
            get {
                return ResourceManager.GetString("TXT_Validierung_Import_Kontenplan_nicht_moeglich", resourceCulture);
            }
        }

        public static string TXT_Validierungsergebnis {
            get {
                return ResourceManager.GetString("TXT_Validierungsergebnis", resourceCulture);
            }
        }

        public static string TXT_Validierungsfehler {
            get {
                return ResourceManager.GetString("TXT_Validierungsfehler", resourceCulture);
            }
        }

        public static string TXT_ValidierungsKontext_ELM {
            get {
                return ResourceManager.GetString("TXT_ValidierungsKontext_ELM", resourceCulture);
            }
        }

        /// <summary>
        /// TXT_ValidierungsKontext_ELM and TXT_ValidierungsKontext_Lohnlauf are alternatives. The
        /// validation context is chosen by the caller, not by this class.
        /// </summary>
        public static string TXT_ValidierungsKontext_Lohnlauf {
            get {
                return ResourceManager.GetString("TXT_ValidierungsKontext_Lohnlauf", resourceCulture);
            }
        }

        public static string TXT_Verabeitungen_ausfuehren {
            get {
                return ResourceManager.GetString("TXT_Verabeitungen_ausfuehren", resourceCulture);
            }
        }

        public static string TXT_Veraeusserungssperre {
            get {
                return ResourceManager.GetString("TXT_Veraeusserungssperre", resourceCulture);
            }
        }

        public static string TXT_verarbeitet {
            get {
                return ResourceManager.GetString("TXT_verarbeitet", resourceCulture);
            }
        }

        public static string TXT_Verarbeitet_mit_Warnungen {
            get {
                return ResourceManager.GetString("TXT_Verarbeitet_mit_Warnungen", resourceCulture);
            }
        }

        public static string TXT_Verarbeitete_QuellensteuerKorrektur_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_Verarbeitete_QuellensteuerKorrektur_Anzeigen", resourceCulture);
            }
        }

        public static string TXT_Verarbeitung_abgeschlossen {
            get {
                return ResourceManager.GetString("TXT_Verarbeitung_abgeschlossen", resourceCulture);
            }
        }

        /// <summary>
        /// TXT_Verarbeitung_erfolgreich, TXT_Verarbeitung_nicht_erfolgreich and
        /// TXT_Verarbeitung_abgeschlossen are unrelated lookups. No getter derives one outcome text
        /// from another, for example by negation.
        /// </summary>
        public static string TXT_Verarbeitung_erfolgreich {
            get {
                return ResourceManager.GetString("TXT_Verarbeitung_erfolgreich", resourceCulture);
            }
        }

        /// <summary>
        /// Any detail about the failure is not part of this lookup. The caller must append it or
        /// format it into the returned text.
        /// </summary>
        public static string TXT_Verarbeitung_Fibu_Buchungsbeleg_erstellen_Fehler {
            get {
                return ResourceManager.GetString("TXT_Verarbeitung_Fibu_Buchungsbeleg_erstellen_Fehler", resourceCulture);
            }
        }

        public static string TXT_Verarbeitung_nicht_erfolgreich {
            get {
                return ResourceManager.GetString("TXT_Verarbeitung_nicht_erfolgreich", resourceCulture);
            }
        }

        public static string TXT_Verarbeitungs_Optionen {
            get {
                return ResourceManager.GetString("TXT_Verarbeitungs_Optionen", resourceCulture);
            }
        }

        public static string TXT_Verarbeitungssperre {
            get {
                return ResourceManager.GetString("TXT_Verarbeitungssperre", resourceCulture);
            }
        }

        public static string TXT_Verarbeitungsstatus {
            get {
                return ResourceManager.GetString("TXT_Verarbeitungsstatus", resourceCulture);
            }
        }

        public static string TXT_Verbindung_mit_GalneLor_AG {
            get {
                return ResourceManager.GetString("TXT_Verbindung_mit_GalneLor_AG", resourceCulture);
            }
        }

        /// <summary>
        /// The two Verbindung_mit_ getters are independent entries. Each resolves through the
        /// culture fallback on its own.
        /// </summary>
        public static string TXT_Verbindung_mit_Fentenia {
            get {
                return ResourceManager.GetString("TXT_Verbindung_mit_Fentenia", resourceCulture);
            }
        }

        public static string TXT_Verbucht {
            get {
                return ResourceManager.GetString("TXT_Verbucht", resourceCulture);
            }
        }

        public static string TXT_Verfuegbare_Waehrungen {
            get {
                return ResourceManager.GetString("TXT_Verfuegbare_Waehrungen", resourceCulture);
            }
        }

        public static string TXT_Verhalten_bei_untermonatigem_Ein_Austritt {
            get {
                return ResourceManager.GetString("TXT_Verhalten_bei_untermonatigem_Ein_Austritt", resourceCulture);
            }
        }

        public static string TXT_Verkehrswert_nicht_speziell_geregelt {
            get {
                return ResourceManager.GetString("TXT_Verkehrswert_nicht_speziell_geregelt", resourceCulture);
            }
        }

        public static string TXT_Verknuepfung_Finanzbuchhaltung {
            get {
                return ResourceManager.GetString("TXT_Verknuepfung_Finanzbuchhaltung", resourceCulture);
            }
        }

        /// <summary>
        /// TXT_Verknuepfung_Finanzbuchhaltung and this entry are similar labels kept under separate
        /// keys. Changing the text of one in a resource file leaves the other as it was.
        /// </summary>
        public static string TXT_Verknuepfung_mit_Fibu {
            get {
                return ResourceManager.GetString("TXT_Verknuepfung_mit_Fibu", resourceCulture);
            }
        }

        /// <summary>
        /// This is the last getter in this part of AOResource and follows the same rule as the
        /// rest: one static property, one literal key, one GetString call per read, with a null
        /// result when the key is absent from every culture.
        /// </summary>
        public static string TXT_Versand_EMails_starten {
            get {
                return ResourceManager.GetString("TXT_Versand_EMails_starten", resourceCulture);
            }
        }
    }
}
