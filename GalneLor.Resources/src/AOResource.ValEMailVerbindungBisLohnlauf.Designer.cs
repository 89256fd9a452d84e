namespace GalneLor.Resources.Resources {
    public partial class AOResource {
        
        public static string VAL_EMail_Fehler_Beim_Verbindungsaufbau {
            get {
                return ResourceManager.GetString("VAL_EMail_Fehler_Beim_Verbindungsaufbau", resourceCulture);
            }
        }
        
        public static string VAL_EMail_FormatUngueltig {
            get {
                return ResourceManager.GetString("VAL_EMail_FormatUngueltig", resourceCulture);
            }
        }
        
        public static string VAL_EMail_Muss {
            get {
                return ResourceManager.GetString("VAL_EMail_Muss", resourceCulture);
            }
        }
        
        public static string VAL_EMail_Nachricht_nicht_akzeptiert {
            get {
                return ResourceManager.GetString("VAL_EMail_Nachricht_nicht_akzeptiert", resourceCulture);
            }
        }
        
        public static string VAL_EMail_Protokollehler_Beim_Verbindungsaufbau {
            get {
                return ResourceManager.GetString("VAL_EMail_Protokollehler_Beim_Verbindungsaufbau", resourceCulture);
            }
        }
        
        public static string VAL_EMail_Protokollfehler_bei_der_Authentifizieren {
            get {
                return ResourceManager.GetString("VAL_EMail_Protokollfehler_bei_der_Authentifizieren", resourceCulture);
            }
        }
        
        public static string VAL_EMail_Protokollfehler_beim_Senden_der_Nachricht {
            get {
                return ResourceManager.GetString("VAL_EMail_Protokollfehler_beim_Senden_der_Nachricht", resourceCulture);
            }
        }
        
        public static string VAL_EMail_StatusCode {
            get {
                return ResourceManager.GetString("VAL_EMail_StatusCode", resourceCulture);
            }
        }
        
        public static string VAL_EndpointUrl_Gleich_ProduktivURL {
            get {
                return ResourceManager.GetString("VAL_EndpointUrl_Gleich_ProduktivURL", resourceCulture);
            }
        }
        
        public static string VAL_EndpointUrl_Gleich_ShowcaseURL {
            get {
                return ResourceManager.GetString("VAL_EndpointUrl_Gleich_ShowcaseURL", resourceCulture);
            }
        }
        
        public static string VAL_EndpointUrl_Muss {
            get {
                return ResourceManager.GetString("VAL_EndpointUrl_Muss", resourceCulture);
            }
        }
        
        public static string VAL_FaelligAm_Muss {
            get {
                return ResourceManager.GetString("VAL_FaelligAm_Muss", resourceCulture);
            }
        }
        
        public static string VAL_FAKAnsatz_KantonBereitsVorhanden {
            get {
                return ResourceManager.GetString("VAL_FAKAnsatz_KantonBereitsVorhanden", resourceCulture);
            }
        }
        
        public static string VAL_Faktor_Muss {
            get {
                return ResourceManager.GetString("VAL_Faktor_Muss", resourceCulture);
            }
        }
        
        public static string VAL_FerientagProJahr_GueltigerWertg {
            get {
                return ResourceManager.GetString("VAL_FerientagProJahr_GueltigerWertg", resourceCulture);
            }
        }
        
        public static string VAL_FibuDurchlaufkonto_Muss {
            get {
                return ResourceManager.GetString("VAL_FibuDurchlaufkonto_Muss", resourceCulture);
            }
        }
        
        public static string VAL_FibuKonto_Muss {
            get {
                return ResourceManager.GetString("VAL_FibuKonto_Muss", resourceCulture);
            }
        }
        
        public static string VAL_FibuKontoWaehrung_ZahlstellenWaehrung_nicht_gleich {
            get {
                return ResourceManager.GetString("VAL_FibuKontoWaehrung_ZahlstellenWaehrung_nicht_gleich", resourceCulture);
            }
        }
        
        public static string VAL_Fingerprint_bereits_auf_Lizenz_registriert {
            get {
                return ResourceManager.GetString("VAL_Fingerprint_bereits_auf_Lizenz_registriert", resourceCulture);
            }
        }
        
        public static string VAL_Fingerprint_Muss {
            get {
                return ResourceManager.GetString("VAL_Fingerprint_Muss", resourceCulture);
            }
        }
        
        public static string VAL_Firmenname_UndOder_Name_Muss {
            get {
                return ResourceManager.GetString("VAL_Firmenname_UndOder_Name_Muss", resourceCulture);
            }
        }
        
        public static string VAL_FreieText_Muss {
            get {
                return ResourceManager.GetString("VAL_FreieText_Muss", resourceCulture);
            }
        }
        
        public static string VAL_Geburtsdatum_Groesser_Tagesdatum {
            get {
                return ResourceManager.GetString("VAL_Geburtsdatum_Groesser_Tagesdatum", resourceCulture);
            }
        }
        
        public static string VAL_Geburtsdatum_Muss {
            get {
                return ResourceManager.GetString("VAL_Geburtsdatum_Muss", resourceCulture);
            }
        }
        
        public static string VAL_Gemeinde_Muss {
            get {
                return ResourceManager.GetString("VAL_Gemeinde_Muss", resourceCulture);
            }
        }
        
        public static string VAL_GenehmigtPerDatum_Muss {
            get {
                return ResourceManager.GetString("VAL_GenehmigtPerDatum_Muss", resourceCulture);
            }
        }
        
        public static string VAL_Geschlecht_Muss {
            get {
                return ResourceManager.GetString("VAL_Geschlecht_Muss", resourceCulture);
            }
        }
        
        public static string VAL_GlobaleLohnbasis_Muss {
            get {
                return ResourceManager.GetString("VAL_GlobaleLohnbasis_Muss", resourceCulture);
            }
        }
        
        public static string VAL_Gruppe_loeschen {
            get {
                return ResourceManager.GetString("VAL_Gruppe_loeschen", resourceCulture);
            }
        }
        
        public static string VAL_GueltigAbDatum_Muss {
            get {
                return ResourceManager.GetString("VAL_GueltigAbDatum_Muss", resourceCulture);
            }
        }
        
        public static string VAL_HoechstlohnBis_Groesser_Von {
            get {
                return ResourceManager.GetString("VAL_HoechstlohnBis_Groesser_Von", resourceCulture);
            }
        }
        
        public static string VAL_HoechstlohnBis_Muss {
            get {
                return ResourceManager.GetString("VAL_HoechstlohnBis_Muss", resourceCulture);
            }
        }
        
        public static string VAL_IBAN_Laenge {
            get {
                return ResourceManager.GetString("VAL_IBAN_Laenge", resourceCulture);
            }
        }
        
        public static string VAL_IBAN_LandCD {
            get {
                return ResourceManager.GetString("VAL_IBAN_LandCD", resourceCulture);
            }
        }
        
        public static string VAL_IBAN_Muss {
            get {
                return ResourceManager.GetString("VAL_IBAN_Muss", resourceCulture);
            }
        }
        
        public static string VAL_IBAN_NichtGueltig {
            get {
                return ResourceManager.GetString("VAL_IBAN_NichtGueltig", resourceCulture);
            }
        }
        
        public static string VAL_InitialisierungsWizard_ApplikationsZugriffsArt_Muss {
            get {
                return ResourceManager.GetString("VAL_InitialisierungsWizard_ApplikationsZugriffsArt_Muss", resourceCulture);
            }
        }
        
        public static string VAL_InitialisierungsWizard_DanbankTyp_Muss {
            get {
                return ResourceManager.GetString("VAL_InitialisierungsWizard_DanbankTyp_Muss", resourceCulture);
            }
        }
        
        public static string VAL_InitialisierungsWizard_DanbankVerzeichnis_Muss {
            get {
                return ResourceManager.GetString("VAL_InitialisierungsWizard_DanbankVerzeichnis_Muss", resourceCulture);
            }
        }
        
        public static string VAL_InitialisierungsWizard_Design_Muss {
            get {
                return ResourceManager.GetString("VAL_InitialisierungsWizard_Design_Muss", resourceCulture);
            }
        }
        
        public static string VAL_InitialisierungsWizard_Sprache_Muss {
            get {
                return ResourceManager.GetString("VAL_InitialisierungsWizard_Sprache_Muss", resourceCulture);
            }
        }
        
        public static string VAL_IOP_Differenz_nicht_korrekt {
            get {
                return ResourceManager.GetString("VAL_IOP_Differenz_nicht_korrekt", resourceCulture);
            }
        }
        
        public static string VAL_IOP_Erster_Operand_nicht_korrekt {
            get {
                return ResourceManager.GetString("VAL_IOP_Erster_Operand_nicht_korrekt", resourceCulture);
            }
        }
        
        public static string VAL_IOP_Summe_nicht_korrekt {
            get {
                return ResourceManager.GetString("VAL_IOP_Summe_nicht_korrekt", resourceCulture);
            }
        }
        
        public static string VAL_IOP_Umlautstring_nicht_korrekt {
            get {
                return ResourceManager.GetString("VAL_IOP_Umlautstring_nicht_korrekt", resourceCulture);
            }
        }
        
        public static string VAL_IOP_Umlautstring_Umwandlung_nicht_korrekt {
            get {
                return ResourceManager.GetString("VAL_IOP_Umlautstring_Umwandlung_nicht_korrekt", resourceCulture);
            }
        }
        
        public static string VAL_Kalenderjahr_BereitsVorhanden {
            get {
                return ResourceManager.GetString("VAL_Kalenderjahr_BereitsVorhanden", resourceCulture);
            }
        }
        
        public static string VAL_Kalenderjahr_loeschen {
            get {
                return ResourceManager.GetString("VAL_Kalenderjahr_loeschen", resourceCulture);
            }
        }
        
        public static string VAL_Kalenderjahr_Muss {
            get {
                return ResourceManager.GetString("VAL_Kalenderjahr_Muss", resourceCulture);
            }
        }
        
        public static string VAL_Kalenderjahr_Version {
            get {
                return ResourceManager.GetString("VAL_Kalenderjahr_Version", resourceCulture);
            }
        }
        
        public static string VAL_Kalenderjahr_zuKlein {
            get {
                return ResourceManager.GetString("VAL_Kalenderjahr_zuKlein", resourceCulture);
            }
        }
        
        public static string VAL_Kanton_Muss {
            get {
                return ResourceManager.GetString("VAL_Kanton_Muss", resourceCulture);
            }
        }
        
        public static string VAL_Kein_gueltiges_Datenverzeichnis_fuer_Verknuepfung_Fibu {
            get {
                return ResourceManager.GetString("VAL_Kein_gueltiges_Datenverzeichnis_fuer_Verknuepfung_Fibu", resourceCulture);
            }
        }
        
        public static string VAL_KeinEintrag_Quellensteuertarif_Tabelle_gefunden {
            get {
                return ResourceManager.GetString("VAL_KeinEintrag_Quellensteuertarif_Tabelle_gefunden", resourceCulture);
            }
        }
        
        public static string VAL_KinderzulagenAbDatumKleinerBisDatum {
            get {
                return ResourceManager.GetString("VAL_KinderzulagenAbDatumKleinerBisDatum", resourceCulture);
            }
        }
        
        public static string VAL_KinderzulagenAbDatumMuss {
            get {
                return ResourceManager.GetString("VAL_KinderzulagenAbDatumMuss", resourceCulture);
            }
        }
        
        public static string VAL_KinderzulagenBisDatumGroesserVonDatum {
            get {
                return ResourceManager.GetString("VAL_KinderzulagenBisDatumGroesserVonDatum", resourceCulture);
            }
        }
        
        public static string VAL_KinderzulagenBisDatumKleinerAusbildungsVonDatum {
            get {
                return ResourceManager.GetString("VAL_KinderzulagenBisDatumKleinerAusbildungsVonDatum", resourceCulture);
            }
        }
        
        public static string VAL_KinderzulagenBisDatumMuss {
            get {
                return ResourceManager.GetString("VAL_KinderzulagenBisDatumMuss", resourceCulture);
            }
        }
        
        public static string VAL_Kontaktperson_Name_Muss {
            get {
                return ResourceManager.GetString("VAL_Kontaktperson_Name_Muss", resourceCulture);
            }
        }
        
        public static string VAL_Kontaktperson_Telefon_Muss {
            get {
                return ResourceManager.GetString("VAL_Kontaktperson_Telefon_Muss", resourceCulture);
            }
        }
        
        public static string VAL_Kontaktperson_Vorname_Muss {
            get {
                return ResourceManager.GetString("VAL_Kontaktperson_Vorname_Muss", resourceCulture);
            }
        }
        
        public static string VAL_KontoNr_Muss {
            get {
                return ResourceManager.GetString("VAL_KontoNr_Muss", resourceCulture);
            }
        }
        
        public static string VAL_KontoNrDritte_Eindeutig {
            get {
                return ResourceManager.GetString("VAL_KontoNrDritte_Eindeutig", resourceCulture);
            }
        }
        
        public static string VAL_KTGAbzug_Text_Muss {
            get {
                return ResourceManager.GetString("VAL_KTGAbzug_Text_Muss", resourceCulture);
            }
        }
        
        public static string VAL_KundenNr_Muss {
            get {
                return ResourceManager.GetString("VAL_KundenNr_Muss", resourceCulture);
            }
        }
        
        public static string VAL_Kurs_Muss {
            get {
                return ResourceManager.GetString("VAL_Kurs_Muss", resourceCulture);
            }
        }
        
        public static string VAL_LA_Ausbildungszulage1_Gleich_AZ2 {
            get {
                return ResourceManager.GetString("VAL_LA_Ausbildungszulage1_Gleich_AZ2", resourceCulture);
            }
        }
        
        public static string VAL_LA_Ausbildungszulage1_Gleich_KZ1 {
            get {
                return ResourceManager.GetString("VAL_LA_Ausbildungszulage1_Gleich_KZ1", resourceCulture);
            }
        }
        
        public static string VAL_LA_Ausbildungszulage1_Gleich_KZ2 {
            get {
                return ResourceManager.GetString("VAL_LA_Ausbildungszulage1_Gleich_KZ2", resourceCulture);
            }
        }
        
        public static string VAL_LA_Ausbildungszulage2_Gleich_AZ1 {
            get {
                return ResourceManager.GetString("VAL_LA_Ausbildungszulage2_Gleich_AZ1", resourceCulture);
            }
        }
        
        public static string VAL_LA_Ausbildungszulage2_Gleich_KZ1 {
            get {
                return ResourceManager.GetString("VAL_LA_Ausbildungszulage2_Gleich_KZ1", resourceCulture);
            }
        }
        
        public static string VAL_LA_Ausbildungszulage2_Gleich_KZ2 {
            get {
                return ResourceManager.GetString("VAL_LA_Ausbildungszulage2_Gleich_KZ2", resourceCulture);
            }
        }
        
        public static string VAL_LA_Kinderzulage1_Gleich_AZ1 {
            get {
                return ResourceManager.GetString("VAL_LA_Kinderzulage1_Gleich_AZ1", resourceCulture);
            }
        }
        
        public static string VAL_LA_Kinderzulage1_Gleich_AZ2 {
            get {
                return ResourceManager.GetString("VAL_LA_Kinderzulage1_Gleich_AZ2", resourceCulture);
            }
        }
        
        public static string VAL_LA_Kinderzulage1_Gleich_KZ2 {
            get {
                return ResourceManager.GetString("VAL_LA_Kinderzulage1_Gleich_KZ2", resourceCulture);
            }
        }
        
        public static string VAL_LA_Kinderzulage2_Gleich_AZ1 {
            get {
                return ResourceManager.GetString("VAL_LA_Kinderzulage2_Gleich_AZ1", resourceCulture);
            }
        }
        
        public static string VAL_LA_Kinderzulage2_Gleich_AZ2 {
            get {
                return ResourceManager.GetString("VAL_LA_Kinderzulage2_Gleich_AZ2", resourceCulture);
            }
        }
        
        public static string VAL_LA_Kinderzulage2_Gleich_KZ1 {
            get {
                return ResourceManager.GetString("VAL_LA_Kinderzulage2_Gleich_KZ1", resourceCulture);
            }
        }
        
        public static string VAL_Land_Muss {
            get {
                return ResourceManager.GetString("VAL_Land_Muss", resourceCulture);
            }
        }
        
        public static string VAL_Laufwerk_Muss {
            get {
                return ResourceManager.GetString("VAL_Laufwerk_Muss", resourceCulture);
            }
        }
        
        public static string VAL_Lizenzierung_Anmeldedaten_nicht_korrekt {
            get {
                return ResourceManager.GetString("VAL_Lizenzierung_Anmeldedaten_nicht_korrekt", resourceCulture);
            }
        }
        
        public static string VAL_Lizenzierung_Fingerprint_entspricht_AktuelleMaschine {
            get {
                return ResourceManager.GetString("VAL_Lizenzierung_Fingerprint_entspricht_AktuelleMaschine", resourceCulture);
            }
        }
        
        public static string VAL_Login_Passwort_Muss {
            get {
                return ResourceManager.GetString("VAL_Login_Passwort_Muss", resourceCulture);
            }
        }
        
        public static string VAL_LohnabrechnungBis_Kleiner_Von {
            get {
                return ResourceManager.GetString("VAL_LohnabrechnungBis_Kleiner_Von", resourceCulture);
            }
        }
        
        public static string VAL_LohnabrechnungBisDatum_Muss {
            get {
                return ResourceManager.GetString("VAL_LohnabrechnungBisDatum_Muss", resourceCulture);
            }
        }
        
        public static string VAL_LohnabrechnungVomDatum_Muss {
            get {
                return ResourceManager.GetString("VAL_LohnabrechnungVomDatum_Muss", resourceCulture);
            }
        }
        
        public static string VAL_Lohnabrechung_loeschen {
            get {
                return ResourceManager.GetString("VAL_Lohnabrechung_loeschen", resourceCulture);
            }
        }
        
        public static string VAL_Lohnart_HilfszeilenBasen_Basis_NurEinmal {
            get {
                return ResourceManager.GetString("VAL_Lohnart_HilfszeilenBasen_Basis_NurEinmal", resourceCulture);
            }
        }
        
        public static string VAL_Lohnart_HilfszeilenTotale_NurEinmal {
            get {
                return ResourceManager.GetString("VAL_Lohnart_HilfszeilenTotale_NurEinmal", resourceCulture);
            }
        }
        
        public static string VAL_Lohnart_Muss {
            get {
                return ResourceManager.GetString("VAL_Lohnart_Muss", resourceCulture);
            }
        }
        
        public static string VAL_Lohnart_NichtLoeschen_LohnartAuszahlung {
            get {
                return ResourceManager.GetString("VAL_Lohnart_NichtLoeschen_LohnartAuszahlung", resourceCulture);
            }
        }
        
        public static string VAL_Lohnart_NichtLoeschen_LohnartBasis {
            get {
                return ResourceManager.GetString("VAL_Lohnart_NichtLoeschen_LohnartBasis", resourceCulture);
            }
        }
        
        public static string VAL_Lohnart_NichtLoeschen_LohnartInProzent {
            get {
                return ResourceManager.GetString("VAL_Lohnart_NichtLoeschen_LohnartInProzent", resourceCulture);
            }
        }
        
        public static string VAL_Lohnart_NichtLoeschen_LohnartLohn {
            get {
                return ResourceManager.GetString("VAL_Lohnart_NichtLoeschen_LohnartLohn", resourceCulture);
            }
        }
        
        public static string VAL_Lohnart_NichtLoeschen_LohnartLohnvereinbarung {
            get {
                return ResourceManager.GetString("VAL_Lohnart_NichtLoeschen_LohnartLohnvereinbarung", resourceCulture);
            }
        }
        
        public static string VAL_Lohnart_NichtLoeschen_LohnartNichtPflichtig {
            get {
                return ResourceManager.GetString("VAL_Lohnart_NichtLoeschen_LohnartNichtPflichtig", resourceCulture);
            }
        }
        
        public static string VAL_Lohnart_NichtLoeschen_Lohndaten {
            get {
                return ResourceManager.GetString("VAL_Lohnart_NichtLoeschen_Lohndaten", resourceCulture);
            }
        }
        
        public static string VAL_Lohnart_NichtLoeschen_MitarbeiterStamm {
            get {
                return ResourceManager.GetString("VAL_Lohnart_NichtLoeschen_MitarbeiterStamm", resourceCulture);
            }
        }
        
        public static string VAL_Lohnart_NichtLoeschen_UnternehmenVorerfassung {
            get {
                return ResourceManager.GetString("VAL_Lohnart_NichtLoeschen_UnternehmenVorerfassung", resourceCulture);
            }
        }
        
        public static string VAL_Lohnart_NichtLoeschen_VersicherungAHV {
            get {
                return ResourceManager.GetString("VAL_Lohnart_NichtLoeschen_VersicherungAHV", resourceCulture);
            }
        }
        
        public static string VAL_Lohnart_NichtLoeschen_VersicherungDetail {
            get {
                return ResourceManager.GetString("VAL_Lohnart_NichtLoeschen_VersicherungDetail", resourceCulture);
            }
        }
        
        public static string VAL_Lohnart_NichtLoeschen_VersicherungFAK {
            get {
                return ResourceManager.GetString("VAL_Lohnart_NichtLoeschen_VersicherungFAK", resourceCulture);
            }
        }
        
        public static string VAL_Lohnart_NichtLoeschen_Vorerfassung {
            get {
                return ResourceManager.GetString("VAL_Lohnart_NichtLoeschen_Vorerfassung", resourceCulture);
            }
        }
        
        public static string VAL_Lohnartenzuteilung_Basis_Muss {
            get {
                return ResourceManager.GetString("VAL_Lohnartenzuteilung_Basis_Muss", resourceCulture);
            }
        }
        
        public static string VAL_Lohnartenzuteilung_Lohn_Muss {
            get {
                return ResourceManager.GetString("VAL_Lohnartenzuteilung_Lohn_Muss", resourceCulture);
            }
        }
        
        public static string VAL_Lohnartenzuteilung_NichtPflichtig_Muss {
            get {
                return ResourceManager.GetString("VAL_Lohnartenzuteilung_NichtPflichtig_Muss", resourceCulture);
            }
        }
        
        public static string VAL_Lohnartenzuteilung_QSTSatzbestimmendesEinkommen_Muss {
            get {
                return ResourceManager.GetString("VAL_Lohnartenzuteilung_QSTSatzbestimmendesEinkommen_Muss", resourceCulture);
            }
        }
        
        public static string VAL_Lohnartnummer_Eindeutig {
            get {
                return ResourceManager.GetString("VAL_Lohnartnummer_Eindeutig", resourceCulture);
            }
        }
        
        public static string VAL_Lohnartnummer_Muss {
            get {
                return ResourceManager.GetString("VAL_Lohnartnummer_Muss", resourceCulture);
            }
        }
        
        public static string VAL_LohnAssistent_NichtStarten {
            get {
                return ResourceManager.GetString("VAL_LohnAssistent_NichtStarten", resourceCulture);
            }
        }
        
        public static string VAL_LohnAssistent_Warnung {
            get {
                return ResourceManager.GetString("VAL_LohnAssistent_Warnung", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Hinzugefuegte_Lohnabrechungen_loeschen {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Hinzugefuegte_Lohnabrechungen_loeschen", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_loeschen {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_loeschen", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_loeschen_Lohnabrechungen_Freigegeben {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_loeschen_Lohnabrechungen_Freigegeben", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Lohnarten_vorhanden {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Lohnarten_vorhanden", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10000 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10000", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_100000 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_100000", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_100001 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_100001", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10001 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10001", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10002 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10002", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10003 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10003", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10004 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10004", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10005 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10005", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10006 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10006", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10007 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10007", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10010 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10010", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10011 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10011", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10012 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10012", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10013 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10013", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10014 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10014", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10015 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10015", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10016 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10016", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10017 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10017", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10018 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10018", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10019 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10019", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10020 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10020", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10021 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10021", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10022 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10022", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10023 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10023", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10024 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10024", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10100 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10100", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10101 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10101", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10110 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10110", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10111 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10111", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10120 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10120", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10130 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10130", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10140 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10140", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10150 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10150", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10160 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10160", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10170 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10170", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10180 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10180", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10181 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10181", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10200 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10200", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10201 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10201", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10300 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10300", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10301 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10301", resourceCulture);
            }
        }
        
        public static string VAL_Lohnlauf_Mitarbeiter_10302 {
            get {
                return ResourceManager.GetString("VAL_Lohnlauf_Mitarbeiter_10302", resourceCulture);
            }
        }
    }
}
