namespace GalneLor.Resources.Resources {
    public partial class AOResource {

        public static string TXT_Plausibilisierung {
            get {
                return ResourceManager.GetString("TXT_Plausibilisierung", resourceCulture);
            }
        }

        public static string TXT_Plausibilisierungsfehler {
            get {
                return ResourceManager.GetString("TXT_Plausibilisierungsfehler", resourceCulture);
            }
        }

        public static string TXT_PlusMinus_Korrektur {
            get {
                return ResourceManager.GetString("TXT_PlusMinus_Korrektur", resourceCulture);
            }
        }

        public static string TXT_Plz {
            get {
                return ResourceManager.GetString("TXT_Plz", resourceCulture);
            }
        }

        public static string TXT_Plz_Ort {
            get {
                return ResourceManager.GetString("TXT_Plz_Ort", resourceCulture);
            }
        }

        public static string TXT_Port_SMTP {
            get {
                return ResourceManager.GetString("TXT_Port_SMTP", resourceCulture);
            }
        }

        public static string TXT_Postausgangsserver {
            get {
                return ResourceManager.GetString("TXT_Postausgangsserver", resourceCulture);
            }
        }

        public static string TXT_Postausgangsserver_Konfiguration {
            get {
                return ResourceManager.GetString("TXT_Postausgangsserver_Konfiguration", resourceCulture);
            }
        }

        public static string TXT_Postfach {
            get {
                return ResourceManager.GetString("TXT_Postfach", resourceCulture);
            }
        }

        public static string TXT_Postfachnummer {
            get {
                return ResourceManager.GetString("TXT_Postfachnummer", resourceCulture);
            }
        }

        public static string TXT_Praemienberechnung_Ein_Austritt {
            get {
                return ResourceManager.GetString("TXT_Praemienberechnung_Ein_Austritt", resourceCulture);
            }
        }

        public static string TXT_Privat {
            get {
                return ResourceManager.GetString("TXT_Privat", resourceCulture);
            }
        }

        public static string TXT_Privatanteil_fuer_Geschaeftswagen_durch_Kanton_genehmigt {
            get {
                return ResourceManager.GetString("TXT_Privatanteil_fuer_Geschaeftswagen_durch_Kanton_genehmigt", resourceCulture);
            }
        }

        public static string TXT_PrivatanteilAnGeschaeftswagen {
            get {
                return ResourceManager.GetString("TXT_PrivatanteilAnGeschaeftswagen", resourceCulture);
            }
        }

        public static string TXT_PrivatanteilAnGeschaeftswagen_Unternehmen {
            get {
                return ResourceManager.GetString("TXT_PrivatanteilAnGeschaeftswagen_Unternehmen", resourceCulture);
            }
        }

        public static string TXT_Pro_rata_Berechnung_Ein_Austritt {
            get {
                return ResourceManager.GetString("TXT_Pro_rata_Berechnung_Ein_Austritt", resourceCulture);
            }
        }

        public static string TXT_Pro_rata_Methode_Grenzwerte {
            get {
                return ResourceManager.GetString("TXT_Pro_rata_Methode_Grenzwerte", resourceCulture);
            }
        }

        public static string TXT_Produkte_Name {
            get {
                return ResourceManager.GetString("TXT_Produkte_Name", resourceCulture);
            }
        }

        public static string TXT_Produkte_Version {
            get {
                return ResourceManager.GetString("TXT_Produkte_Version", resourceCulture);
            }
        }

        public static string TXT_Produktename {
            get {
                return ResourceManager.GetString("TXT_Produktename", resourceCulture);
            }
        }

        public static string TXT_Produkteversion {
            get {
                return ResourceManager.GetString("TXT_Produkteversion", resourceCulture);
            }
        }

        public static string TXT_Programmversion {
            get {
                return ResourceManager.GetString("TXT_Programmversion", resourceCulture);
            }
        }

        public static string TXT_ProJahr {
            get {
                return ResourceManager.GetString("TXT_ProJahr", resourceCulture);
            }
        }

        public static string TXT_Promminformation {
            get {
                return ResourceManager.GetString("TXT_Promminformation", resourceCulture);
            }
        }

        public static string TXT_ProMonat {
            get {
                return ResourceManager.GetString("TXT_ProMonat", resourceCulture);
            }
        }

        public static string TXT_ProRata_Berechnungsart {
            get {
                return ResourceManager.GetString("TXT_ProRata_Berechnungsart", resourceCulture);
            }
        }

        public static string TXT_Prozent {
            get {
                return ResourceManager.GetString("TXT_Prozent", resourceCulture);
            }
        }

        public static string TXT_Prozess_Beendet {
            get {
                return ResourceManager.GetString("TXT_Prozess_Beendet", resourceCulture);
            }
        }

        public static string TXT_Prozess_Manuelle_Weiterverarbeitung {
            get {
                return ResourceManager.GetString("TXT_Prozess_Manuelle_Weiterverarbeitung", resourceCulture);
            }
        }

        public static string TXT_Prozessd_Zurueckgewiesen {
            get {
                return ResourceManager.GetString("TXT_Prozessd_Zurueckgewiesen", resourceCulture);
            }
        }

        public static string TXT_Prozessinformation {
            get {
                return ResourceManager.GetString("TXT_Prozessinformation", resourceCulture);
            }
        }

        public static string TXT_Pruefstufe {
            get {
                return ResourceManager.GetString("TXT_Pruefstufe", resourceCulture);
            }
        }

        public static string TXT_Pruefung_Lizenz_Zwingend {
            get {
                return ResourceManager.GetString("TXT_Pruefung_Lizenz_Zwingend", resourceCulture);
            }
        }

        public static string TXT_QSKorrekturen_Lohnart {
            get {
                return ResourceManager.GetString("TXT_QSKorrekturen_Lohnart", resourceCulture);
            }
        }

        public static string TXT_QSManuelleErfassung_Lohnart {
            get {
                return ResourceManager.GetString("TXT_QSManuelleErfassung_Lohnart", resourceCulture);
            }
        }

        public static string TXT_QST {
            get {
                return ResourceManager.GetString("TXT_QST", resourceCulture);
            }
        }

        public static string TXT_QST_Abrechnungsresultat_erhalten {
            get {
                return ResourceManager.GetString("TXT_QST_Abrechnungsresultat_erhalten", resourceCulture);
            }
        }

        public static string TXT_QST_Abzug {
            get {
                return ResourceManager.GetString("TXT_QST_Abzug", resourceCulture);
            }
        }

        public static string TXT_QST_Abzug_NichtGleich {
            get {
                return ResourceManager.GetString("TXT_QST_Abzug_NichtGleich", resourceCulture);
            }
        }

        public static string TXT_QST_Angaben_Kinder {
            get {
                return ResourceManager.GetString("TXT_QST_Angaben_Kinder", resourceCulture);
            }
        }

        public static string TXT_QST_Angben_gueltig_ab_Abrechnungsperiode {
            get {
                return ResourceManager.GetString("TXT_QST_Angben_gueltig_ab_Abrechnungsperiode", resourceCulture);
            }
        }

        public static string TXT_QST_Anzahl_Lohn_Eintraege {
            get {
                return ResourceManager.GetString("TXT_QST_Anzahl_Lohn_Eintraege", resourceCulture);
            }
        }

        public static string TXT_QST_Austrittsgrund_Andere_an_KSTV_melden {
            get {
                return ResourceManager.GetString("TXT_QST_Austrittsgrund_Andere_an_KSTV_melden", resourceCulture);
            }
        }

        public static string TXT_QST_Austrittsgrund_Unternehmen_an_KSTV_melden {
            get {
                return ResourceManager.GetString("TXT_QST_Austrittsgrund_Unternehmen_an_KSTV_melden", resourceCulture);
            }
        }

        public static string TXT_QST_Beginn_Abzugsberechtigung {
            get {
                return ResourceManager.GetString("TXT_QST_Beginn_Abzugsberechtigung", resourceCulture);
            }
        }

        public static string TXT_QST_Berechnungsgrundlage {
            get {
                return ResourceManager.GetString("TXT_QST_Berechnungsgrundlage", resourceCulture);
            }
        }

        public static string TXT_QST_Berechnungsmodell {
            get {
                return ResourceManager.GetString("TXT_QST_Berechnungsmodell", resourceCulture);
            }
        }

        public static string TXT_QST_Berechnungsmodell_des_Kantons {
            get {
                return ResourceManager.GetString("TXT_QST_Berechnungsmodell_des_Kantons", resourceCulture);
            }
        }

        public static string TXT_QST_Betrag {
            get {
                return ResourceManager.GetString("TXT_QST_Betrag", resourceCulture);
            }
        }

        public static string TXT_QST_Betrag_aktueller_Lohhlauf {
            get {
                return ResourceManager.GetString("TXT_QST_Betrag_aktueller_Lohhlauf", resourceCulture);
            }
        }

        public static string TXT_QST_BetragTotal {
            get {
                return ResourceManager.GetString("TXT_QST_BetragTotal", resourceCulture);
            }
        }

        public static string TXT_QST_Code_gemaess_Stammdaten {
            get {
                return ResourceManager.GetString("TXT_QST_Code_gemaess_Stammdaten", resourceCulture);
            }
        }

        public static string TXT_QST_Code_manuell_uebersteuern {
            get {
                return ResourceManager.GetString("TXT_QST_Code_manuell_uebersteuern", resourceCulture);
            }
        }

        public static string TXT_QST_Detailzeilen_Lohnabrechnung_andrucken {
            get {
                return ResourceManager.GetString("TXT_QST_Detailzeilen_Lohnabrechnung_andrucken", resourceCulture);
            }
        }

        public static string TXT_QST_Ein_Austritt {
            get {
                return ResourceManager.GetString("TXT_QST_Ein_Austritt", resourceCulture);
            }
        }

        public static string TXT_QST_Einlesen_QST_ID_Nicht_Vorhanden {
            get {
                return ResourceManager.GetString("TXT_QST_Einlesen_QST_ID_Nicht_Vorhanden", resourceCulture);
            }
        }

        public static string TXT_QST_Einlesen_Tarife_Abbruch_falsche_Datei {
            get {
                return ResourceManager.GetString("TXT_QST_Einlesen_Tarife_Abbruch_falsche_Datei", resourceCulture);
            }
        }

        public static string TXT_QST_Einlesen_Tarife_Anzahl_stimmt_nicht {
            get {
                return ResourceManager.GetString("TXT_QST_Einlesen_Tarife_Anzahl_stimmt_nicht", resourceCulture);
            }
        }

        public static string TXT_QST_Einlesen_Tarife_Datei_nicht_gefunden {
            get {
                return ResourceManager.GetString("TXT_QST_Einlesen_Tarife_Datei_nicht_gefunden", resourceCulture);
            }
        }

        public static string TXT_QST_Einlesen_Tarife_in_Kalenderjahr {
            get {
                return ResourceManager.GetString("TXT_QST_Einlesen_Tarife_in_Kalenderjahr", resourceCulture);
            }
        }

        public static string TXT_QST_Einlesen_Tarife_Kanton_bereits_vorhanden {
            get {
                return ResourceManager.GetString("TXT_QST_Einlesen_Tarife_Kanton_bereits_vorhanden", resourceCulture);
            }
        }

        public static string TXT_QST_Eintrittsgrund_Andere_an_KSTV_melden {
            get {
                return ResourceManager.GetString("TXT_QST_Eintrittsgrund_Andere_an_KSTV_melden", resourceCulture);
            }
        }

        public static string TXT_QST_Eintrittsgrund_Unternehmen_an_KSTV_melden {
            get {
                return ResourceManager.GetString("TXT_QST_Eintrittsgrund_Unternehmen_an_KSTV_melden", resourceCulture);
            }
        }

        public static string TXT_QST_ELM_Rueckmeldungen_Steuerverwaltung {
            get {
                return ResourceManager.GetString("TXT_QST_ELM_Rueckmeldungen_Steuerverwaltung", resourceCulture);
            }
        }

        public static string TXT_QST_EMAGruende_Ubermittlung_zuruecksetzen {
            get {
                return ResourceManager.GetString("TXT_QST_EMAGruende_Ubermittlung_zuruecksetzen", resourceCulture);
            }
        }

        public static string TXT_QST_Ende_Abzugsberechtigung {
            get {
                return ResourceManager.GetString("TXT_QST_Ende_Abzugsberechtigung", resourceCulture);
            }
        }

        public static string TXT_QST_Gemeinde_manuell_uebersteuern {
            get {
                return ResourceManager.GetString("TXT_QST_Gemeinde_manuell_uebersteuern", resourceCulture);
            }
        }

        public static string TXT_QST_Jahrestotal {
            get {
                return ResourceManager.GetString("TXT_QST_Jahrestotal", resourceCulture);
            }
        }

        public static string TXT_QST_Kanton {
            get {
                return ResourceManager.GetString("TXT_QST_Kanton", resourceCulture);
            }
        }

        public static string TXT_QST_Kanton_Kirchensteuer_fakultativ {
            get {
                return ResourceManager.GetString("TXT_QST_Kanton_Kirchensteuer_fakultativ", resourceCulture);
            }
        }

        public static string TXT_QST_Kantonswechsel_an_KSTV_melden {
            get {
                return ResourceManager.GetString("TXT_QST_Kantonswechsel_an_KSTV_melden", resourceCulture);
            }
        }

        public static string TXT_QST_Kategorie {
            get {
                return ResourceManager.GetString("TXT_QST_Kategorie", resourceCulture);
            }
        }

        public static string TXT_QST_Kinder_Unterhaltsabzug {
            get {
                return ResourceManager.GetString("TXT_QST_Kinder_Unterhaltsabzug", resourceCulture);
            }
        }

        public static string TXT_QST_Kommission {
            get {
                return ResourceManager.GetString("TXT_QST_Kommission", resourceCulture);
            }
        }

        public static string TXT_QST_Korrekturen {
            get {
                return ResourceManager.GetString("TXT_QST_Korrekturen", resourceCulture);
            }
        }

        public static string TXT_QST_Lohn {
            get {
                return ResourceManager.GetString("TXT_QST_Lohn", resourceCulture);
            }
        }

        public static string TXT_QST_Lohn_aktueller_Lohnlauf {
            get {
                return ResourceManager.GetString("TXT_QST_Lohn_aktueller_Lohnlauf", resourceCulture);
            }
        }

        public static string TXT_QST_Lohn_infolge_Ausscheidung_Auslandtage_angepasst {
            get {
                return ResourceManager.GetString("TXT_QST_Lohn_infolge_Ausscheidung_Auslandtage_angepasst", resourceCulture);
            }
        }

        public static string TXT_QST_Lohn_Total {
            get {
                return ResourceManager.GetString("TXT_QST_Lohn_Total", resourceCulture);
            }
        }

        public static string TXT_QST_Monatstotal {
            get {
                return ResourceManager.GetString("TXT_QST_Monatstotal", resourceCulture);
            }
        }

        public static string TXT_QST_Mutation_Stammdaten {
            get {
                return ResourceManager.GetString("TXT_QST_Mutation_Stammdaten", resourceCulture);
            }
        }

        public static string TXT_QST_Mutationsgruende_an_KSTV_melden {
            get {
                return ResourceManager.GetString("TXT_QST_Mutationsgruende_an_KSTV_melden", resourceCulture);
            }
        }

        public static string TXT_QST_PartnerEinkommen_Auswahl {
            get {
                return ResourceManager.GetString("TXT_QST_PartnerEinkommen_Auswahl", resourceCulture);
            }
        }

        public static string TXT_QST_Pflichtig {
            get {
                return ResourceManager.GetString("TXT_QST_Pflichtig", resourceCulture);
            }
        }

        public static string TXT_QST_relevant {
            get {
                return ResourceManager.GetString("TXT_QST_relevant", resourceCulture);
            }
        }

        public static string TXT_QST_relevante_Landeskirchen {
            get {
                return ResourceManager.GetString("TXT_QST_relevante_Landeskirchen", resourceCulture);
            }
        }

        public static string TXT_QST_Satz {
            get {
                return ResourceManager.GetString("TXT_QST_Satz", resourceCulture);
            }
        }

        public static string TXT_QST_Satz_gleich_Medianlohn {
            get {
                return ResourceManager.GetString("TXT_QST_Satz_gleich_Medianlohn", resourceCulture);
            }
        }

        public static string TXT_QST_Satzbestimmender_Lohn {
            get {
                return ResourceManager.GetString("TXT_QST_Satzbestimmender_Lohn", resourceCulture);
            }
        }

        public static string TXT_QST_SB_Lohn {
            get {
                return ResourceManager.GetString("TXT_QST_SB_Lohn", resourceCulture);
            }
        }

        public static string TXT_QST_Speziell_bewilligter_QSTCode {
            get {
                return ResourceManager.GetString("TXT_QST_Speziell_bewilligter_QSTCode", resourceCulture);
            }
        }

        public static string TXT_QST_Stammdaten {
            get {
                return ResourceManager.GetString("TXT_QST_Stammdaten", resourceCulture);
            }
        }

        public static string TXT_QST_Steuersatz {
            get {
                return ResourceManager.GetString("TXT_QST_Steuersatz", resourceCulture);
            }
        }

        public static string TXT_QST_Stunden {
            get {
                return ResourceManager.GetString("TXT_QST_Stunden", resourceCulture);
            }
        }

        public static string TXT_QST_Stunden_Hochrechnung_SB_Lohn {
            get {
                return ResourceManager.GetString("TXT_QST_Stunden_Hochrechnung_SB_Lohn", resourceCulture);
            }
        }

        public static string TXT_QST_TarifDatei_einlesen {
            get {
                return ResourceManager.GetString("TXT_QST_TarifDatei_einlesen", resourceCulture);
            }
        }

        public static string TXT_QST_Tarife_herunterladen {
            get {
                return ResourceManager.GetString("TXT_QST_Tarife_herunterladen", resourceCulture);
            }
        }

        public static string TXT_QST_VodefinierteKategorie_Auswahl {
            get {
                return ResourceManager.GetString("TXT_QST_VodefinierteKategorie_Auswahl", resourceCulture);
            }
        }

        public static string TXT_QSTABeschaeftigungsDaten_gesperrt_Text {
            get {
                return ResourceManager.GetString("TXT_QSTABeschaeftigungsDaten_gesperrt_Text", resourceCulture);
            }
        }

        public static string TXT_QSTABeschaeftigungsDaten_gesperrt_Titel {
            get {
                return ResourceManager.GetString("TXT_QSTABeschaeftigungsDaten_gesperrt_Titel", resourceCulture);
            }
        }

        public static string TXT_QSTAbzug_Detail_Lohnart {
            get {
                return ResourceManager.GetString("TXT_QSTAbzug_Detail_Lohnart", resourceCulture);
            }
        }

        public static string TXT_QSTAbzug_erhoeht_sich {
            get {
                return ResourceManager.GetString("TXT_QSTAbzug_erhoeht_sich", resourceCulture);
            }
        }

        public static string TXT_QSTAbzug_reduziert_sich {
            get {
                return ResourceManager.GetString("TXT_QSTAbzug_reduziert_sich", resourceCulture);
            }
        }

        public static string TXT_QSTAdressDaten_gesperrt_Text {
            get {
                return ResourceManager.GetString("TXT_QSTAdressDaten_gesperrt_Text", resourceCulture);
            }
        }

        public static string TXT_QSTAdressDaten_gesperrt_Titel {
            get {
                return ResourceManager.GetString("TXT_QSTAdressDaten_gesperrt_Titel", resourceCulture);
            }
        }

        public static string TXT_QSTAktiv {
            get {
                return ResourceManager.GetString("TXT_QSTAktiv", resourceCulture);
            }
        }

        public static string TXT_QSTAngaben_GueltigAb {
            get {
                return ResourceManager.GetString("TXT_QSTAngaben_GueltigAb", resourceCulture);
            }
        }

        public static string TXT_QSTAnzahl_Arbeitstage_CH_NichtMutierbar {
            get {
                return ResourceManager.GetString("TXT_QSTAnzahl_Arbeitstage_CH_NichtMutierbar", resourceCulture);
            }
        }

        public static string TXT_QSTAustritt_Beispiel_GueltigAb {
            get {
                return ResourceManager.GetString("TXT_QSTAustritt_Beispiel_GueltigAb", resourceCulture);
            }
        }

        public static string TXT_QSTAutoErmittlung_Lohnart {
            get {
                return ResourceManager.GetString("TXT_QSTAutoErmittlung_Lohnart", resourceCulture);
            }
        }

        public static string TXT_QSTCode {
            get {
                return ResourceManager.GetString("TXT_QSTCode", resourceCulture);
            }
        }

        public static string TXT_QSTDetail {
            get {
                return ResourceManager.GetString("TXT_QSTDetail", resourceCulture);
            }
        }

        public static string TXT_QSTELM_Information_Rueckmeldung {
            get {
                return ResourceManager.GetString("TXT_QSTELM_Information_Rueckmeldung", resourceCulture);
            }
        }

        public static string TXT_QSTGemeinde {
            get {
                return ResourceManager.GetString("TXT_QSTGemeinde", resourceCulture);
            }
        }

        public static string TXT_QSTID {
            get {
                return ResourceManager.GetString("TXT_QSTID", resourceCulture);
            }
        }

        public static string TXT_QSTKanton {
            get {
                return ResourceManager.GetString("TXT_QSTKanton", resourceCulture);
            }
        }

        public static string TXT_QSTKanton_Gemeinde_Code {
            get {
                return ResourceManager.GetString("TXT_QSTKanton_Gemeinde_Code", resourceCulture);
            }
        }

        public static string TXT_QSTKategorien {
            get {
                return ResourceManager.GetString("TXT_QSTKategorien", resourceCulture);
            }
        }

        public static string TXT_QSTKategorien_Offene {
            get {
                return ResourceManager.GetString("TXT_QSTKategorien_Offene", resourceCulture);
            }
        }

        public static string TXT_QSTKategorien_Vordefiniert {
            get {
                return ResourceManager.GetString("TXT_QSTKategorien_Vordefiniert", resourceCulture);
            }
        }

        public static string TXT_QSTKindDaten_gesperrt_Text {
            get {
                return ResourceManager.GetString("TXT_QSTKindDaten_gesperrt_Text", resourceCulture);
            }
        }

        public static string TXT_QSTKindDaten_gesperrt_Titel {
            get {
                return ResourceManager.GetString("TXT_QSTKindDaten_gesperrt_Titel", resourceCulture);
            }
        }

        public static string TXT_QSTKorrektur_Detail_Lohnart {
            get {
                return ResourceManager.GetString("TXT_QSTKorrektur_Detail_Lohnart", resourceCulture);
            }
        }

        public static string TXT_QSTKorrektur_Generiert_Beschreibung {
            get {
                return ResourceManager.GetString("TXT_QSTKorrektur_Generiert_Beschreibung", resourceCulture);
            }
        }

        public static string TXT_QSTKorrektur_Lohnlauf_aufnehmen {
            get {
                return ResourceManager.GetString("TXT_QSTKorrektur_Lohnlauf_aufnehmen", resourceCulture);
            }
        }

        public static string TXT_QSTLohn_ist_Satzbestimmend {
            get {
                return ResourceManager.GetString("TXT_QSTLohn_ist_Satzbestimmend", resourceCulture);
            }
        }

        public static string TXT_QSTLohnbasis {
            get {
                return ResourceManager.GetString("TXT_QSTLohnbasis", resourceCulture);
            }
        }

        public static string TXT_QSTMitarbeiter_Wizzard_Desc_Abrechungsverfahren {
            get {
                return ResourceManager.GetString("TXT_QSTMitarbeiter_Wizzard_Desc_Abrechungsverfahren", resourceCulture);
            }
        }

        public static string TXT_QSTMitarbeiter_Wizzard_Desc_ArbeitstageCH {
            get {
                return ResourceManager.GetString("TXT_QSTMitarbeiter_Wizzard_Desc_ArbeitstageCH", resourceCulture);
            }
        }

        public static string TXT_QSTMitarbeiter_Wizzard_Desc_DetailAngaben {
            get {
                return ResourceManager.GetString("TXT_QSTMitarbeiter_Wizzard_Desc_DetailAngaben", resourceCulture);
            }
        }

        public static string TXT_QSTMitarbeiter_Wizzard_Desc_Erfassungsgrund {
            get {
                return ResourceManager.GetString("TXT_QSTMitarbeiter_Wizzard_Desc_Erfassungsgrund", resourceCulture);
            }
        }

        public static string TXT_QSTMitarbeiter_Wizzard_Desc_Gemeinde {
            get {
                return ResourceManager.GetString("TXT_QSTMitarbeiter_Wizzard_Desc_Gemeinde", resourceCulture);
            }
        }

        public static string TXT_QSTMitarbeiter_Wizzard_Desc_Kinder {
            get {
                return ResourceManager.GetString("TXT_QSTMitarbeiter_Wizzard_Desc_Kinder", resourceCulture);
            }
        }

        public static string TXT_QSTMitarbeiter_Wizzard_Desc_PartnerAngaben {
            get {
                return ResourceManager.GetString("TXT_QSTMitarbeiter_Wizzard_Desc_PartnerAngaben", resourceCulture);
            }
        }

        public static string TXT_QSTMitarbeiter_Wizzard_Desc_Zusammenfassung {
            get {
                return ResourceManager.GetString("TXT_QSTMitarbeiter_Wizzard_Desc_Zusammenfassung", resourceCulture);
            }
        }

        public static string TXT_QSTMutation_Beispiel_GueltigAb {
            get {
                return ResourceManager.GetString("TXT_QSTMutation_Beispiel_GueltigAb", resourceCulture);
            }
        }

        public static string TXT_QSTNachAustritt_BerechungsMethode_1_Text {
            get {
                return ResourceManager.GetString("TXT_QSTNachAustritt_BerechungsMethode_1_Text", resourceCulture);
            }
        }

        public static string TXT_QSTNachAustritt_BerechungsMethode_2_Text {
            get {
                return ResourceManager.GetString("TXT_QSTNachAustritt_BerechungsMethode_2_Text", resourceCulture);
            }
        }

        public static string TXT_QSTNichtInLohnbasis {
            get {
                return ResourceManager.GetString("TXT_QSTNichtInLohnbasis", resourceCulture);
            }
        }

        public static string TXT_QSTNichtStetigerLohnbestanteil {
            get {
                return ResourceManager.GetString("TXT_QSTNichtStetigerLohnbestanteil", resourceCulture);
            }
        }

        public static string TXT_QSTPflichtigkeit_Entfernen {
            get {
                return ResourceManager.GetString("TXT_QSTPflichtigkeit_Entfernen", resourceCulture);
            }
        }

        public static string TXT_QSTTarifSatz {
            get {
                return ResourceManager.GetString("TXT_QSTTarifSatz", resourceCulture);
            }
        }

        public static string TXT_QSTVorgabewert {
            get {
                return ResourceManager.GetString("TXT_QSTVorgabewert", resourceCulture);
            }
        }

        public static string TXT_QSTZivilstandsDaten_gesperrt_Text {
            get {
                return ResourceManager.GetString("TXT_QSTZivilstandsDaten_gesperrt_Text", resourceCulture);
            }
        }

        public static string TXT_QSTZivilstandsDaten_gesperrt_Titel {
            get {
                return ResourceManager.GetString("TXT_QSTZivilstandsDaten_gesperrt_Titel", resourceCulture);
            }
        }

        public static string TXT_Quelle {
            get {
                return ResourceManager.GetString("TXT_Quelle", resourceCulture);
            }
        }

        public static string TXT_Quellendatei_XML {
            get {
                return ResourceManager.GetString("TXT_Quellendatei_XML", resourceCulture);
            }
        }

        public static string TXT_Quellensteuer {
            get {
                return ResourceManager.GetString("TXT_Quellensteuer", resourceCulture);
            }
        }

        public static string TXT_Quellensteuer_Aendern {
            get {
                return ResourceManager.GetString("TXT_Quellensteuer_Aendern", resourceCulture);
            }
        }

        public static string TXT_Quellensteuer_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_Quellensteuer_Anzeigen", resourceCulture);
            }
        }

        public static string TXT_Quellensteuer_Erfassen {
            get {
                return ResourceManager.GetString("TXT_Quellensteuer_Erfassen", resourceCulture);
            }
        }

        public static string TXT_Quellensteuer_Korrekturen_verwaltung_Titel {
            get {
                return ResourceManager.GetString("TXT_Quellensteuer_Korrekturen_verwaltung_Titel", resourceCulture);
            }
        }

        public static string TXT_Quellensteuerabrechnung {
            get {
                return ResourceManager.GetString("TXT_Quellensteuerabrechnung", resourceCulture);
            }
        }

        public static string TXT_Quellensteuerabzug_sperren {
            get {
                return ResourceManager.GetString("TXT_Quellensteuerabzug_sperren", resourceCulture);
            }
        }

        public static string TXT_Quellensteuerkanton {
            get {
                return ResourceManager.GetString("TXT_Quellensteuerkanton", resourceCulture);
            }
        }

        public static string TXT_QuellensteuerKorrektur_Aendern {
            get {
                return ResourceManager.GetString("TXT_QuellensteuerKorrektur_Aendern", resourceCulture);
            }
        }

        public static string TXT_QuellensteuerKorrektur_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_QuellensteuerKorrektur_Anzeigen", resourceCulture);
            }
        }

        public static string TXT_QuellensteuerKorrektur_Erfassen {
            get {
                return ResourceManager.GetString("TXT_QuellensteuerKorrektur_Erfassen", resourceCulture);
            }
        }

        public static string TXT_Quellensteuertarife {
            get {
                return ResourceManager.GetString("TXT_Quellensteuertarife", resourceCulture);
            }
        }

        public static string TXT_Quellensteuerverwaltung_Titel {
            get {
                return ResourceManager.GetString("TXT_Quellensteuerverwaltung_Titel", resourceCulture);
            }
        }

        public static string TXT_Quittung {
            get {
                return ResourceManager.GetString("TXT_Quittung", resourceCulture);
            }
        }

        public static string TXT_Quittungszeile_Lohnabrechung_ausgeben {
            get {
                return ResourceManager.GetString("TXT_Quittungszeile_Lohnabrechung_ausgeben", resourceCulture);
            }
        }

        public static string TXT_RAM_Disk {
            get {
                return ResourceManager.GetString("TXT_RAM_Disk", resourceCulture);
            }
        }

        public static string TXT_Rechtsbuendig {
            get {
                return ResourceManager.GetString("TXT_Rechtsbuendig", resourceCulture);
            }
        }

        public static string TXT_RegDurchBenutzer {
            get {
                return ResourceManager.GetString("TXT_RegDurchBenutzer", resourceCulture);
            }
        }

        public static string TXT_Registriert {
            get {
                return ResourceManager.GetString("TXT_Registriert", resourceCulture);
            }
        }

        public static string TXT_Release_Notes {
            get {
                return ResourceManager.GetString("TXT_Release_Notes", resourceCulture);
            }
        }

        public static string TXT_Relevante_Berechnungsgrundlagen_Lohnlauf {
            get {
                return ResourceManager.GetString("TXT_Relevante_Berechnungsgrundlagen_Lohnlauf", resourceCulture);
            }
        }

        public static string TXT_Relevante_Monats_Arbeitszeit_Umrechnung_Beschaeftigungsgrad {
            get {
                return ResourceManager.GetString("TXT_Relevante_Monats_Arbeitszeit_Umrechnung_Beschaeftigungsgrad", resourceCulture);
            }
        }

        public static string TXT_Rente {
            get {
                return ResourceManager.GetString("TXT_Rente", resourceCulture);
            }
        }

        public static string TXT_Rentenbezug {
            get {
                return ResourceManager.GetString("TXT_Rentenbezug", resourceCulture);
            }
        }

        public static string TXT_Report {
            get {
                return ResourceManager.GetString("TXT_Report", resourceCulture);
            }
        }
    }
}
