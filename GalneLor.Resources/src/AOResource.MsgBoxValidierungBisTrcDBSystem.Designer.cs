namespace GalneLor.Resources.Resources {
    public partial class AOResource {
        
        public static string MSG_Box_Validierungsfehler_XML_File_speichern {
            get {
                return ResourceManager.GetString("MSG_Box_Validierungsfehler_XML_File_speichern", resourceCulture);
            }
        }
        
        public static string MSG_Box_Verarbeitung_Erfolgreich_abgeschlossen {
            get {
                return ResourceManager.GetString("MSG_Box_Verarbeitung_Erfolgreich_abgeschlossen", resourceCulture);
            }
        }
        
        public static string MSG_Box_Versicherung_AHVALV_NurEine_Text {
            get {
                return ResourceManager.GetString("MSG_Box_Versicherung_AHVALV_NurEine_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_Versicherung_BVGBeitragart {
            get {
                return ResourceManager.GetString("MSG_Box_Versicherung_BVGBeitragart", resourceCulture);
            }
        }
        
        public static string MSG_Box_Versicherung_BVGDetail_kopieren {
            get {
                return ResourceManager.GetString("MSG_Box_Versicherung_BVGDetail_kopieren", resourceCulture);
            }
        }
        
        public static string MSG_Box_VersicherungDetail_BVG_Koordinierten_Lohn_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_VersicherungDetail_BVG_Koordinierten_Lohn_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_VersicherungDetail_BVG_Koordinierten_Lohn_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_VersicherungDetail_BVG_Koordinierten_Lohn_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_VersicherungDetail_BVG_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_VersicherungDetail_BVG_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_VersicherungDetail_BVG_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_VersicherungDetail_BVG_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_VersicherungDetail_FAKAnsatz_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_VersicherungDetail_FAKAnsatz_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_VersicherungDetail_FAKAnsatz_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_VersicherungDetail_FAKAnsatz_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_VersicherungDetail_KTG_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_VersicherungDetail_KTG_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_VersicherungDetail_KTG_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_VersicherungDetail_KTG_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_VersicherungDetail_UVG_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_VersicherungDetail_UVG_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_VersicherungDetail_UVG_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_VersicherungDetail_UVG_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_VersicherungDetail_UVGZ_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_VersicherungDetail_UVGZ_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_VersicherungDetail_UVGZ_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_VersicherungDetail_UVGZ_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_Vorerfassung_Zuruecksetzen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_Vorerfassung_Zuruecksetzen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_Vorerfassung_Zuruecksetzen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_Vorerfassung_Zuruecksetzen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_VorerfassungLohnart_Zuruecksetzen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_VorerfassungLohnart_Zuruecksetzen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_VorerfassungLohnart_Zuruecksetzen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_VorerfassungLohnart_Zuruecksetzen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_VorerfassungMitarbeiter_Zuruecksetzen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_VorerfassungMitarbeiter_Zuruecksetzen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_VorerfassungMitarbeiter_Zuruecksetzen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_VorerfassungMitarbeiter_Zuruecksetzen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_Waehrung_entfernen_nicht_moeglich {
            get {
                return ResourceManager.GetString("MSG_Box_Waehrung_entfernen_nicht_moeglich", resourceCulture);
            }
        }
        
        public static string MSG_Box_Wollen_Sie_wirklich_fortfahren {
            get {
                return ResourceManager.GetString("MSG_Box_Wollen_Sie_wirklich_fortfahren", resourceCulture);
            }
        }
        
        public static string MSG_Box_Zahlungsauftrag_als_uebermittelt_markieren {
            get {
                return ResourceManager.GetString("MSG_Box_Zahlungsauftrag_als_uebermittelt_markieren", resourceCulture);
            }
        }
        
        public static string MSG_Box_Zahlungsauftrag_auf_Bereits_zuruecksetzen {
            get {
                return ResourceManager.GetString("MSG_Box_Zahlungsauftrag_auf_Bereits_zuruecksetzen", resourceCulture);
            }
        }
        
        public static string MSG_Box_Zahlungsauftrag_erfolgreich_als_uebermittelt_markieren {
            get {
                return ResourceManager.GetString("MSG_Box_Zahlungsauftrag_erfolgreich_als_uebermittelt_markieren", resourceCulture);
            }
        }
        
        public static string MSG_Box_Zahlungsauftrag_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_Zahlungsauftrag_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_Zahlungsauftrag_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_Zahlungsauftrag_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Datei_Bereits_Vorhanden {
            get {
                return ResourceManager.GetString("MSG_Datei_Bereits_Vorhanden", resourceCulture);
            }
        }
        
        public static string MSG_Datei_nicht_vorhanden {
            get {
                return ResourceManager.GetString("MSG_Datei_nicht_vorhanden", resourceCulture);
            }
        }
        
        public static string MSG_Datei_Schreibgeschuetzt_nicht_ueberschreiben {
            get {
                return ResourceManager.GetString("MSG_Datei_Schreibgeschuetzt_nicht_ueberschreiben", resourceCulture);
            }
        }
        
        public static string MSG_Datenbankfehler {
            get {
                return ResourceManager.GetString("MSG_Datenbankfehler", resourceCulture);
            }
        }
        
        public static string MSG_Datensicherung_Erfolgreich {
            get {
                return ResourceManager.GetString("MSG_Datensicherung_Erfolgreich", resourceCulture);
            }
        }
        
        public static string MSG_Datensicherung_Fehler {
            get {
                return ResourceManager.GetString("MSG_Datensicherung_Fehler", resourceCulture);
            }
        }
        
        public static string MSG_Datensicherung_ZurueckHolen_AndererMandant {
            get {
                return ResourceManager.GetString("MSG_Datensicherung_ZurueckHolen_AndererMandant", resourceCulture);
            }
        }
        
        public static string MSG_Datensicherung_ZurueckHolen_AndererMandant_Bestaetigung {
            get {
                return ResourceManager.GetString("MSG_Datensicherung_ZurueckHolen_AndererMandant_Bestaetigung", resourceCulture);
            }
        }
        
        public static string MSG_Datensicherung_ZurueckHolen_BestehendeDatenUeberschreiben {
            get {
                return ResourceManager.GetString("MSG_Datensicherung_ZurueckHolen_BestehendeDatenUeberschreiben", resourceCulture);
            }
        }
        
        public static string MSG_Datensicherung_ZurueckHolen_DBVersion {
            get {
                return ResourceManager.GetString("MSG_Datensicherung_ZurueckHolen_DBVersion", resourceCulture);
            }
        }
        
        public static string MSG_Datensicherung_ZurueckHolen_Erfolgreich {
            get {
                return ResourceManager.GetString("MSG_Datensicherung_ZurueckHolen_Erfolgreich", resourceCulture);
            }
        }
        
        public static string MSG_Datensicherung_ZurueckHolen_Fehler {
            get {
                return ResourceManager.GetString("MSG_Datensicherung_ZurueckHolen_Fehler", resourceCulture);
            }
        }
        
        public static string MSG_Datensicherung_ZurueckHolen_SystemDBVersion {
            get {
                return ResourceManager.GetString("MSG_Datensicherung_ZurueckHolen_SystemDBVersion", resourceCulture);
            }
        }
        
        public static string MSG_Datensicherung_ZurueckHolenMehrereMandanten_DBVersion {
            get {
                return ResourceManager.GetString("MSG_Datensicherung_ZurueckHolenMehrereMandanten_DBVersion", resourceCulture);
            }
        }
        
        public static string MSG_Doppelte_SozialversicherungsNummer {
            get {
                return ResourceManager.GetString("MSG_Doppelte_SozialversicherungsNummer", resourceCulture);
            }
        }
        
        public static string MSG_Fehler_Logfile_kontrollieren {
            get {
                return ResourceManager.GetString("MSG_Fehler_Logfile_kontrollieren", resourceCulture);
            }
        }
        
        public static string MSG_ImportBVGVersicherungDetail_BestehendeDatenUeberschreiben {
            get {
                return ResourceManager.GetString("MSG_ImportBVGVersicherungDetail_BestehendeDatenUeberschreiben", resourceCulture);
            }
        }
        
        public static string MSG_MandantenDB_Anpassung {
            get {
                return ResourceManager.GetString("MSG_MandantenDB_Anpassung", resourceCulture);
            }
        }
        
        public static string MSG_Testdaten_Erfolgreich_erstellt {
            get {
                return ResourceManager.GetString("MSG_Testdaten_Erfolgreich_erstellt", resourceCulture);
            }
        }
        
        public static string MSG_Testdaten_Erstellen_Fehler {
            get {
                return ResourceManager.GetString("MSG_Testdaten_Erstellen_Fehler", resourceCulture);
            }
        }
        
        public static string MSG_Verarbeitung_Fehler {
            get {
                return ResourceManager.GetString("MSG_Verarbeitung_Fehler", resourceCulture);
            }
        }
        
        public static string MSG_Verzeichnis_nicht_gefunden {
            get {
                return ResourceManager.GetString("MSG_Verzeichnis_nicht_gefunden", resourceCulture);
            }
        }
        
        public static string MSG_Verzeichnis_nicht_vorhanden {
            get {
                return ResourceManager.GetString("MSG_Verzeichnis_nicht_vorhanden", resourceCulture);
            }
        }
        
        public static string MSG_Zugriff_Verzeichnis_verweigert {
            get {
                return ResourceManager.GetString("MSG_Zugriff_Verzeichnis_verweigert", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string REP_Lohnartenrekapitulation_Untertital {
            get {
                return ResourceManager.GetString("REP_Lohnartenrekapitulation_Untertital", resourceCulture);
            }
        }
        
        public static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        public static string String2 {
            get {
                return ResourceManager.GetString("String2", resourceCulture);
            }
        }
        
        public static string TRC_Applikation_Ende {
            get {
                return ResourceManager.GetString("TRC_Applikation_Ende", resourceCulture);
            }
        }
        
        public static string TRC_Applikation_Start {
            get {
                return ResourceManager.GetString("TRC_Applikation_Start", resourceCulture);
            }
        }
        
        public static string TRC_DBApplikation_Ende_Initalisierung {
            get {
                return ResourceManager.GetString("TRC_DBApplikation_Ende_Initalisierung", resourceCulture);
            }
        }
        
        public static string TRC_DBApplikation_Ende_InitalisierungAktivitaetsCode {
            get {
                return ResourceManager.GetString("TRC_DBApplikation_Ende_InitalisierungAktivitaetsCode", resourceCulture);
            }
        }
        
        public static string TRC_DBApplikation_Ende_InitalisierungApplKonfiguration {
            get {
                return ResourceManager.GetString("TRC_DBApplikation_Ende_InitalisierungApplKonfiguration", resourceCulture);
            }
        }
        
        public static string TRC_DBApplikation_Ende_InitalisierungBerechtgungsObjekteCenter {
            get {
                return ResourceManager.GetString("TRC_DBApplikation_Ende_InitalisierungBerechtgungsObjekteCenter", resourceCulture);
            }
        }
        
        public static string TRC_DBApplikation_Ende_InitalisierungDefaultSicherheitsgruppe {
            get {
                return ResourceManager.GetString("TRC_DBApplikation_Ende_InitalisierungDefaultSicherheitsgruppe", resourceCulture);
            }
        }
        
        public static string TRC_DBApplikation_Ende_InitalisierungMasterBenutzer {
            get {
                return ResourceManager.GetString("TRC_DBApplikation_Ende_InitalisierungMasterBenutzer", resourceCulture);
            }
        }
        
        public static string TRC_DBApplikation_Ende_InitalisierungMasterSicherheitsgruppe {
            get {
                return ResourceManager.GetString("TRC_DBApplikation_Ende_InitalisierungMasterSicherheitsgruppe", resourceCulture);
            }
        }
        
        public static string TRC_DBApplikation_Ende_InitalisierungModule {
            get {
                return ResourceManager.GetString("TRC_DBApplikation_Ende_InitalisierungModule", resourceCulture);
            }
        }
        
        public static string TRC_DBApplikation_Ende_InitalisierungModuleElementeCenter {
            get {
                return ResourceManager.GetString("TRC_DBApplikation_Ende_InitalisierungModuleElementeCenter", resourceCulture);
            }
        }
        
        public static string TRC_DBApplikation_Ende_InitalisierungParameter {
            get {
                return ResourceManager.GetString("TRC_DBApplikation_Ende_InitalisierungParameter", resourceCulture);
            }
        }
        
        public static string TRC_DBApplikation_Ende_Neuerstellung {
            get {
                return ResourceManager.GetString("TRC_DBApplikation_Ende_Neuerstellung", resourceCulture);
            }
        }
        
        public static string TRC_DBApplikation_Ende_Upgrade {
            get {
                return ResourceManager.GetString("TRC_DBApplikation_Ende_Upgrade", resourceCulture);
            }
        }
        
        public static string TRC_DBApplikation_Start_Initalisierung {
            get {
                return ResourceManager.GetString("TRC_DBApplikation_Start_Initalisierung", resourceCulture);
            }
        }
        
        public static string TRC_DBApplikation_Start_InitalisierungAktivitaetsCode {
            get {
                return ResourceManager.GetString("TRC_DBApplikation_Start_InitalisierungAktivitaetsCode", resourceCulture);
            }
        }
        
        public static string TRC_DBApplikation_Start_InitalisierungApplKonfiguration {
            get {
                return ResourceManager.GetString("TRC_DBApplikation_Start_InitalisierungApplKonfiguration", resourceCulture);
            }
        }
        
        public static string TRC_DBApplikation_Start_InitalisierungBerechtgungsObjekteCenter {
            get {
                return ResourceManager.GetString("TRC_DBApplikation_Start_InitalisierungBerechtgungsObjekteCenter", resourceCulture);
            }
        }
        
        public static string TRC_DBApplikation_Start_InitalisierungDefaultSicherheitsgruppe {
            get {
                return ResourceManager.GetString("TRC_DBApplikation_Start_InitalisierungDefaultSicherheitsgruppe", resourceCulture);
            }
        }
        
        public static string TRC_DBApplikation_Start_InitalisierungMasterBenutzer {
            get {
                return ResourceManager.GetString("TRC_DBApplikation_Start_InitalisierungMasterBenutzer", resourceCulture);
            }
        }
        
        public static string TRC_DBApplikation_Start_InitalisierungMasterSicherheitsgruppe {
            get {
                return ResourceManager.GetString("TRC_DBApplikation_Start_InitalisierungMasterSicherheitsgruppe", resourceCulture);
            }
        }
        
        public static string TRC_DBApplikation_Start_InitalisierungModule {
            get {
                return ResourceManager.GetString("TRC_DBApplikation_Start_InitalisierungModule", resourceCulture);
            }
        }
        
        public static string TRC_DBApplikation_Start_InitalisierungModuleElementeCenter {
            get {
                return ResourceManager.GetString("TRC_DBApplikation_Start_InitalisierungModuleElementeCenter", resourceCulture);
            }
        }
        
        public static string TRC_DBApplikation_Start_InitalisierungParameter {
            get {
                return ResourceManager.GetString("TRC_DBApplikation_Start_InitalisierungParameter", resourceCulture);
            }
        }
        
        public static string TRC_DBApplikation_Start_Neuerstellung {
            get {
                return ResourceManager.GetString("TRC_DBApplikation_Start_Neuerstellung", resourceCulture);
            }
        }
        
        public static string TRC_DBApplikation_Start_Upgrade {
            get {
                return ResourceManager.GetString("TRC_DBApplikation_Start_Upgrade", resourceCulture);
            }
        }
        
        public static string TRC_DBApplikation_UpgradeVersion {
            get {
                return ResourceManager.GetString("TRC_DBApplikation_UpgradeVersion", resourceCulture);
            }
        }
        
        public static string TRC_DBMandant_Ende_Create {
            get {
                return ResourceManager.GetString("TRC_DBMandant_Ende_Create", resourceCulture);
            }
        }
        
        public static string TRC_DBMandant_Ende_DatenAnpassen {
            get {
                return ResourceManager.GetString("TRC_DBMandant_Ende_DatenAnpassen", resourceCulture);
            }
        }
        
        public static string TRC_DBMandant_Ende_Initialisierung {
            get {
                return ResourceManager.GetString("TRC_DBMandant_Ende_Initialisierung", resourceCulture);
            }
        }
        
        public static string TRC_DBMandant_Ende_InitialisierungLohnMandant {
            get {
                return ResourceManager.GetString("TRC_DBMandant_Ende_InitialisierungLohnMandant", resourceCulture);
            }
        }
        
        public static string TRC_DBMandant_Ende_InitialisierungParameter {
            get {
                return ResourceManager.GetString("TRC_DBMandant_Ende_InitialisierungParameter", resourceCulture);
            }
        }
        
        public static string TRC_DBMandant_Ende_InitialisierungUmrechnungsKurs {
            get {
                return ResourceManager.GetString("TRC_DBMandant_Ende_InitialisierungUmrechnungsKurs", resourceCulture);
            }
        }
        
        public static string TRC_DBMandant_Ende_Kontenplan_Speichern {
            get {
                return ResourceManager.GetString("TRC_DBMandant_Ende_Kontenplan_Speichern", resourceCulture);
            }
        }
        
        public static string TRC_DBMandant_Ende_Kontenplan_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBMandant_Ende_Kontenplan_XMLEinlesen", resourceCulture);
            }
        }
        
        public static string TRC_DBMandant_Ende_Lohnarten_Speichern {
            get {
                return ResourceManager.GetString("TRC_DBMandant_Ende_Lohnarten_Speichern", resourceCulture);
            }
        }
        
        public static string TRC_DBMandant_Ende_Lohnarten_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBMandant_Ende_Lohnarten_XMLEinlesen", resourceCulture);
            }
        }
        
        public static string TRC_DBMandant_Ende_Upgrade {
            get {
                return ResourceManager.GetString("TRC_DBMandant_Ende_Upgrade", resourceCulture);
            }
        }
        
        public static string TRC_DBMandant_Keine_DatenAnpassen {
            get {
                return ResourceManager.GetString("TRC_DBMandant_Keine_DatenAnpassen", resourceCulture);
            }
        }
        
        public static string TRC_DBMandant_Kontenplan_KeineEintraege_imXML {
            get {
                return ResourceManager.GetString("TRC_DBMandant_Kontenplan_KeineEintraege_imXML", resourceCulture);
            }
        }
        
        public static string TRC_DBMandant_Lohnarten_KeineEintraege_imXML {
            get {
                return ResourceManager.GetString("TRC_DBMandant_Lohnarten_KeineEintraege_imXML", resourceCulture);
            }
        }
        
        public static string TRC_DBMandant_Lohnarten_KeineXMLDatei_vorhanden {
            get {
                return ResourceManager.GetString("TRC_DBMandant_Lohnarten_KeineXMLDatei_vorhanden", resourceCulture);
            }
        }
        
        public static string TRC_DBMandant_Start_Create {
            get {
                return ResourceManager.GetString("TRC_DBMandant_Start_Create", resourceCulture);
            }
        }
        
        public static string TRC_DBMandant_Start_DatenAnpassen {
            get {
                return ResourceManager.GetString("TRC_DBMandant_Start_DatenAnpassen", resourceCulture);
            }
        }
        
        public static string TRC_DBMandant_Start_Initialisierung {
            get {
                return ResourceManager.GetString("TRC_DBMandant_Start_Initialisierung", resourceCulture);
            }
        }
        
        public static string TRC_DBMandant_Start_InitialisierungLohnMandant {
            get {
                return ResourceManager.GetString("TRC_DBMandant_Start_InitialisierungLohnMandant", resourceCulture);
            }
        }
        
        public static string TRC_DBMandant_Start_InitialisierungParameter {
            get {
                return ResourceManager.GetString("TRC_DBMandant_Start_InitialisierungParameter", resourceCulture);
            }
        }
        
        public static string TRC_DBMandant_Start_InitialisierungUmrechnungsKurs {
            get {
                return ResourceManager.GetString("TRC_DBMandant_Start_InitialisierungUmrechnungsKurs", resourceCulture);
            }
        }
        
        public static string TRC_DBMandant_Start_Kontenplan_Speichern {
            get {
                return ResourceManager.GetString("TRC_DBMandant_Start_Kontenplan_Speichern", resourceCulture);
            }
        }
        
        public static string TRC_DBMandant_Start_Kontenplan_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBMandant_Start_Kontenplan_XMLEinlesen", resourceCulture);
            }
        }
        
        public static string TRC_DBMandant_Start_Lohnarten_Speichern {
            get {
                return ResourceManager.GetString("TRC_DBMandant_Start_Lohnarten_Speichern", resourceCulture);
            }
        }
        
        public static string TRC_DBMandant_Start_Lohnarten_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBMandant_Start_Lohnarten_XMLEinlesen", resourceCulture);
            }
        }
        
        public static string TRC_DBMandant_Start_Upgrade {
            get {
                return ResourceManager.GetString("TRC_DBMandant_Start_Upgrade", resourceCulture);
            }
        }
        
        public static string TRC_DBMandant_UpgradeVersion {
            get {
                return ResourceManager.GetString("TRC_DBMandant_UpgradeVersion", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_BankenZusatzInfo_KeineEintraege_imXML {
            get {
                return ResourceManager.GetString("TRC_DBSystem_BankenZusatzInfo_KeineEintraege_imXML", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_BankenZusatzInfo_Speichern {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_BankenZusatzInfo_Speichern", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_BankenZusatzInfo_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_BankenZusatzInfo_XMLEinlesen", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_IBANLaend_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_IBANLaend_XMLEinlesen", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_IBANLand_Speichern {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_IBANLand_Speichern", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_Initialisierung {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_Initialisierung", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_InitialisierungBCBankenstamm {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_InitialisierungBCBankenstamm", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_InitialisierungGemeinden {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_InitialisierungGemeinden", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_InitialisierungParameter {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_InitialisierungParameter", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_InitialisierungPlz {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_InitialisierungPlz", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_InitialisierungPLZGemeinde {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_InitialisierungPLZGemeinde", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_InitialisierungStaaten {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_InitialisierungStaaten", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_InitialisierungVersicherung {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_InitialisierungVersicherung", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_InitialisierungWaehrung {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_InitialisierungWaehrung", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_Kunde_speichern {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_Kunde_speichern", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_Kunde_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_Kunde_XMLEinlesen", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_KundenLiz_speichern {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_KundenLiz_speichern", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_KundenLiz_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_KundenLiz_XMLEinlesen", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_Lizenz_speichern {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_Lizenz_speichern", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_Lizenz_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_Lizenz_XMLEinlesen", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_Lizenz_XMLVerarbeitung {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_Lizenz_XMLVerarbeitung", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_LizenzTreuhand_speichern {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_LizenzTreuhand_speichern", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_LizenzTreuhand_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_LizenzTreuhand_XMLEinlesen", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_LizenzTreuhandLogo_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_LizenzTreuhandLogo_XMLEinlesen", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_LizenzTreuhandMemo_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_LizenzTreuhandMemo_XMLEinlesen", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_Logo_speichern {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_Logo_speichern", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_Logo_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_Logo_XMLEinlesen", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_Memo_speichern {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_Memo_speichern", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_Memo_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_Memo_XMLEinlesen", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_Neuerstellung {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_Neuerstellung", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_RegAoKunde_speichern {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_RegAoKunde_speichern", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_RegAoKunde_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_RegAoKunde_XMLEinlesen", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_Staaten_Speichern {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_Staaten_Speichern", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_Staaten_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_Staaten_XMLEinlesen", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_Treuhand_speichern {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_Treuhand_speichern", resourceCulture);
            }
        }
        
        public static string TRC_DBSystem_Ende_Treuhand_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_Treuhand_XMLEinlesen", resourceCulture);
            }
        }
    }
}
