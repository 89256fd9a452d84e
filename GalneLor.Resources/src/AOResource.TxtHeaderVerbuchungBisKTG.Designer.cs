namespace GalneLor.Resources.Resources {
    public partial class AOResource {

        public static string TXT_Header_Grunddaten_Verbuchung_GalneLor_Fibu {
            get {
                return ResourceManager.GetString("TXT_Header_Grunddaten_Verbuchung_GalneLor_Fibu", resourceCulture);
            }
        }
        
        public static string TXT_Header_Validierung_GalneLor_Fibu {
            get {
                return ResourceManager.GetString("TXT_Header_Validierung_GalneLor_Fibu", resourceCulture);
            }
        }
        
        public static string TXT_Heimatort {
            get {
                return ResourceManager.GetString("TXT_Heimatort", resourceCulture);
            }
        }

        public static string TXT_Hersteller_Modell {
            get {
                return ResourceManager.GetString("TXT_Hersteller_Modell", resourceCulture);
            }
        }
        
        public static string TXT_Hilfe {
            get {
                return ResourceManager.GetString("TXT_Hilfe", resourceCulture);
            }
        }
        
        public static string TXT_Hilfslohnart {
            get {
                return ResourceManager.GetString("TXT_Hilfslohnart", resourceCulture);
            }
        }
        
        public static string TXT_Hinweis {
            get {
                return ResourceManager.GetString("TXT_Hinweis", resourceCulture);
            }
        }
        
        public static string TXT_Hinweis_Lohnabrechnung {
            get {
                return ResourceManager.GetString("TXT_Hinweis_Lohnabrechnung", resourceCulture);
            }
        }
        
        public static string TXT_Hinweis_pendente_Aufgaben_Bereich_ELM {
            get {
                return ResourceManager.GetString("TXT_Hinweis_pendente_Aufgaben_Bereich_ELM", resourceCulture);
            }
        }
        
        public static string TXT_Hinweise {
            get {
                return ResourceManager.GetString("TXT_Hinweise", resourceCulture);
            }
        }
        
        public static string TXT_Hinweistext_Lohnabrechnung {
            get {
                return ResourceManager.GetString("TXT_Hinweistext_Lohnabrechnung", resourceCulture);
            }
        }
        
        public static string TXT_HochrechungErfolgt {
            get {
                return ResourceManager.GetString("TXT_HochrechungErfolgt", resourceCulture);
            }
        }
        
        public static string TXT_Hoechste_Freie_MandantenID {
            get {
                return ResourceManager.GetString("TXT_Hoechste_Freie_MandantenID", resourceCulture);
            }
        }
        
        public static string TXT_Hoechste_Freie_MitarbeiterID {
            get {
                return ResourceManager.GetString("TXT_Hoechste_Freie_MitarbeiterID", resourceCulture);
            }
        }
        
        public static string TXT_Hoechstloehne {
            get {
                return ResourceManager.GetString("TXT_Hoechstloehne", resourceCulture);
            }
        }
        
        public static string TXT_Hoechstlohn {
            get {
                return ResourceManager.GetString("TXT_Hoechstlohn", resourceCulture);
            }
        }
        
        public static string TXT_HoechstlohnAb {
            get {
                return ResourceManager.GetString("TXT_HoechstlohnAb", resourceCulture);
            }
        }
        
        public static string TXT_HoechstlohnBis {
            get {
                return ResourceManager.GetString("TXT_HoechstlohnBis", resourceCulture);
            }
        }
        
        public static string TXT_Hofkunde {
            get {
                return ResourceManager.GetString("TXT_Hofkunde", resourceCulture);
            }
        }
        
        public static string TXT_Hostname_Port {
            get {
                return ResourceManager.GetString("TXT_Hostname_Port", resourceCulture);
            }
        }
        
        public static string TXT_IBAN {
            get {
                return ResourceManager.GetString("TXT_IBAN", resourceCulture);
            }
        }
        
        public static string TXT_ID {
            get {
                return ResourceManager.GetString("TXT_ID", resourceCulture);
            }
        }
        
        public static string TXT_Identische_Sozialversicherungsnummer_bereits_verwendet {
            get {
                return ResourceManager.GetString("TXT_Identische_Sozialversicherungsnummer_bereits_verwendet", resourceCulture);
            }
        }
        
        public static string TXT_Ignorieren {
            get {
                return ResourceManager.GetString("TXT_Ignorieren", resourceCulture);
            }
        }
        
        public static string TXT_Ignoriert {
            get {
                return ResourceManager.GetString("TXT_Ignoriert", resourceCulture);
            }
        }
        
        public static string TXT_Ihre_Lizenzen {
            get {
                return ResourceManager.GetString("TXT_Ihre_Lizenzen", resourceCulture);
            }
        }
        
        public static string TXT_Ihre_Waehrungen {
            get {
                return ResourceManager.GetString("TXT_Ihre_Waehrungen", resourceCulture);
            }
        }
        
        public static string TXT_Im_Ausland_Tagesaufenthalter {
            get {
                return ResourceManager.GetString("TXT_Im_Ausland_Tagesaufenthalter", resourceCulture);
            }
        }
        
        public static string TXT_Im_Ausland_Wochenaufenthalter {
            get {
                return ResourceManager.GetString("TXT_Im_Ausland_Wochenaufenthalter", resourceCulture);
            }
        }
        
        public static string TXT_im_Betrag {
            get {
                return ResourceManager.GetString("TXT_im_Betrag", resourceCulture);
            }
        }
        
        public static string TXT_Im_Konkubinat_lebend {
            get {
                return ResourceManager.GetString("TXT_Im_Konkubinat_lebend", resourceCulture);
            }
        }
        
        public static string TXT_im_Konto {
            get {
                return ResourceManager.GetString("TXT_im_Konto", resourceCulture);
            }
        }
        
        public static string TXT_ImEinsatz {
            get {
                return ResourceManager.GetString("TXT_ImEinsatz", resourceCulture);
            }
        }
        
        public static string TXT_in {
            get {
                return ResourceManager.GetString("TXT_in", resourceCulture);
            }
        }
        
        public static string TXT_In_GalneLor_Fibu_verbucht {
            get {
                return ResourceManager.GetString("TXT_In_GalneLor_Fibu_verbucht", resourceCulture);
            }
        }
        
        public static string TXT_In_der_Schweiz {
            get {
                return ResourceManager.GetString("TXT_In_der_Schweiz", resourceCulture);
            }
        }
        
        public static string TXT_In_diesem_Jahr_abgerechnet {
            get {
                return ResourceManager.GetString("TXT_In_diesem_Jahr_abgerechnet", resourceCulture);
            }
        }
        
        public static string TXT_In_Lohnabrechnung {
            get {
                return ResourceManager.GetString("TXT_In_Lohnabrechnung", resourceCulture);
            }
        }
        
        public static string TXT_In_Lohnabrechnung_enthalten_nicht_aenderbar {
            get {
                return ResourceManager.GetString("TXT_In_Lohnabrechnung_enthalten_nicht_aenderbar", resourceCulture);
            }
        }
        
        public static string TXT_In_Ziffer_15_auffuehren {
            get {
                return ResourceManager.GetString("TXT_In_Ziffer_15_auffuehren", resourceCulture);
            }
        }
        
        public static string TXT_Inaktiv {
            get {
                return ResourceManager.GetString("TXT_Inaktiv", resourceCulture);
            }
        }
        
        public static string TXT_Individuelle_Woechentliche_Arbeitszeit {
            get {
                return ResourceManager.GetString("TXT_Individuelle_Woechentliche_Arbeitszeit", resourceCulture);
            }
        }
        
        public static string TXT_Info_Meldungen_anzeigen {
            get {
                return ResourceManager.GetString("TXT_Info_Meldungen_anzeigen", resourceCulture);
            }
        }
        
        public static string TXT_Information {
            get {
                return ResourceManager.GetString("TXT_Information", resourceCulture);
            }
        }
        
        public static string TXT_Information_Komplettierung {
            get {
                return ResourceManager.GetString("TXT_Information_Komplettierung", resourceCulture);
            }
        }
        
        public static string TXT_Information_Komplettierung_Freigabe {
            get {
                return ResourceManager.GetString("TXT_Information_Komplettierung_Freigabe", resourceCulture);
            }
        }
        
        public static string TXT_Informationen_zu_Startparametern {
            get {
                return ResourceManager.GetString("TXT_Informationen_zu_Startparametern", resourceCulture);
            }
        }
        
        public static string TXT_InfoText_ComputerKeineLizenz_zugeteilt {
            get {
                return ResourceManager.GetString("TXT_InfoText_ComputerKeineLizenz_zugeteilt", resourceCulture);
            }
        }
        
        public static string TXT_InhaberName {
            get {
                return ResourceManager.GetString("TXT_InhaberName", resourceCulture);
            }
        }
        
        public static string TXT_InhaberVorname {
            get {
                return ResourceManager.GetString("TXT_InhaberVorname", resourceCulture);
            }
        }
        
        public static string TXT_Inhalt {
            get {
                return ResourceManager.GetString("TXT_Inhalt", resourceCulture);
            }
        }
        
        public static string TXT_Inhalt_Detaillierungsgrad {
            get {
                return ResourceManager.GetString("TXT_Inhalt_Detaillierungsgrad", resourceCulture);
            }
        }
        
        public static string TXT_Initialisierung {
            get {
                return ResourceManager.GetString("TXT_Initialisierung", resourceCulture);
            }
        }
        
        public static string TXT_InitialisierungsWizrad_DatenbankSystem_Bezeichnung {
            get {
                return ResourceManager.GetString("TXT_InitialisierungsWizrad_DatenbankSystem_Bezeichnung", resourceCulture);
            }
        }
        
        public static string TXT_InitialisierungsWizrad_DatenbankSystem_Titel {
            get {
                return ResourceManager.GetString("TXT_InitialisierungsWizrad_DatenbankSystem_Titel", resourceCulture);
            }
        }
        
        public static string TXT_InitialisierungsWizrad_Grundeinstellung01_Beschreibung {
            get {
                return ResourceManager.GetString("TXT_InitialisierungsWizrad_Grundeinstellung01_Beschreibung", resourceCulture);
            }
        }
        
        public static string TXT_InitialisierungsWizrad_Grundeinstellung01_Titel {
            get {
                return ResourceManager.GetString("TXT_InitialisierungsWizrad_Grundeinstellung01_Titel", resourceCulture);
            }
        }
        
        public static string TXT_InitialisierungsWizrad_Zugriffskontrolle_Beschreibung {
            get {
                return ResourceManager.GetString("TXT_InitialisierungsWizrad_Zugriffskontrolle_Beschreibung", resourceCulture);
            }
        }
        
        public static string TXT_InitialisierungsWizrad_Zugriffskontrolle_Titel {
            get {
                return ResourceManager.GetString("TXT_InitialisierungsWizrad_Zugriffskontrolle_Titel", resourceCulture);
            }
        }
        
        public static string TXT_Inklusiv_Firmentotal {
            get {
                return ResourceManager.GetString("TXT_Inklusiv_Firmentotal", resourceCulture);
            }
        }
        
        public static string TXT_Inklusiv_kumulierte_Werte {
            get {
                return ResourceManager.GetString("TXT_Inklusiv_kumulierte_Werte", resourceCulture);
            }
        }
        
        public static string TXT_INLektionen {
            get {
                return ResourceManager.GetString("TXT_INLektionen", resourceCulture);
            }
        }
        
        public static string TXT_Install_ELM_Zertifikate {
            get {
                return ResourceManager.GetString("TXT_Install_ELM_Zertifikate", resourceCulture);
            }
        }
        
        public static string TXT_Institution {
            get {
                return ResourceManager.GetString("TXT_Institution", resourceCulture);
            }
        }
        
        public static string TXT_Institutionname {
            get {
                return ResourceManager.GetString("TXT_Institutionname", resourceCulture);
            }
        }
        
        public static string TXT_InStunden {
            get {
                return ResourceManager.GetString("TXT_InStunden", resourceCulture);
            }
        }
        
        public static string TXT_Interne_Bemerkung_Aendern {
            get {
                return ResourceManager.GetString("TXT_Interne_Bemerkung_Aendern", resourceCulture);
            }
        }
        
        public static string TXT_Interne_Bezeichnung {
            get {
                return ResourceManager.GetString("TXT_Interne_Bezeichnung", resourceCulture);
            }
        }
        
        public static string TXT_Interne_Standort_Bezeichnung {
            get {
                return ResourceManager.GetString("TXT_Interne_Standort_Bezeichnung", resourceCulture);
            }
        }
        
        public static string TXT_InterneNotizen {
            get {
                return ResourceManager.GetString("TXT_InterneNotizen", resourceCulture);
            }
        }
        
        public static string TXT_InterneNummer {
            get {
                return ResourceManager.GetString("TXT_InterneNummer", resourceCulture);
            }
        }
        
        public static string TXT_Internet_Adresse {
            get {
                return ResourceManager.GetString("TXT_Internet_Adresse", resourceCulture);
            }
        }
        
        public static string TXT_InVerarbeitung {
            get {
                return ResourceManager.GetString("TXT_InVerarbeitung", resourceCulture);
            }
        }
        
        public static string TXT_InZahlungsauftrag {
            get {
                return ResourceManager.GetString("TXT_InZahlungsauftrag", resourceCulture);
            }
        }
        
        public static string TXT_Italienisch {
            get {
                return ResourceManager.GetString("TXT_Italienisch", resourceCulture);
            }
        }
        
        public static string TXT_Ja {
            get {
                return ResourceManager.GetString("TXT_Ja", resourceCulture);
            }
        }
        
        public static string TXT_Jaehrlich {
            get {
                return ResourceManager.GetString("TXT_Jaehrlich", resourceCulture);
            }
        }
        
        public static string TXT_Jaehrlicher_Beitrag {
            get {
                return ResourceManager.GetString("TXT_Jaehrlicher_Beitrag", resourceCulture);
            }
        }
        
        public static string TXT_Jahr {
            get {
                return ResourceManager.GetString("TXT_Jahr", resourceCulture);
            }
        }
        
        public static string TXT_Jahr_der_Abrechnung_Lohnjahr {
            get {
                return ResourceManager.GetString("TXT_Jahr_der_Abrechnung_Lohnjahr", resourceCulture);
            }
        }
        
        public static string TXT_Jahr_verwalten {
            get {
                return ResourceManager.GetString("TXT_Jahr_verwalten", resourceCulture);
            }
        }
        
        public static string TXT_Jahren {
            get {
                return ResourceManager.GetString("TXT_Jahren", resourceCulture);
            }
        }
        
        public static string TXT_Jahreslohn {
            get {
                return ResourceManager.GetString("TXT_Jahreslohn", resourceCulture);
            }
        }
        
        public static string TXT_Jahreslohnmeldung {
            get {
                return ResourceManager.GetString("TXT_Jahreslohnmeldung", resourceCulture);
            }
        }
        
        public static string TXT_Jahreslohnmeldung_erstellen {
            get {
                return ResourceManager.GetString("TXT_Jahreslohnmeldung_erstellen", resourceCulture);
            }
        }
        
        public static string TXT_Jahresmeldung {
            get {
                return ResourceManager.GetString("TXT_Jahresmeldung", resourceCulture);
            }
        }
        
        public static string TXT_Januar {
            get {
                return ResourceManager.GetString("TXT_Januar", resourceCulture);
            }
        }
        
        public static string TXT_JedesWeitereKind {
            get {
                return ResourceManager.GetString("TXT_JedesWeitereKind", resourceCulture);
            }
        }
        
        public static string TXT_JobKey {
            get {
                return ResourceManager.GetString("TXT_JobKey", resourceCulture);
            }
        }
        
        public static string TXT_Juli {
            get {
                return ResourceManager.GetString("TXT_Juli", resourceCulture);
            }
        }
        
        public static string TXT_Juni {
            get {
                return ResourceManager.GetString("TXT_Juni", resourceCulture);
            }
        }
        
        public static string TXT_Kalenderjahr {
            get {
                return ResourceManager.GetString("TXT_Kalenderjahr", resourceCulture);
            }
        }
        
        public static string TXT_Kalenderjahr_Aendern {
            get {
                return ResourceManager.GetString("TXT_Kalenderjahr_Aendern", resourceCulture);
            }
        }
        
        public static string TXT_Kalenderjahr_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_Kalenderjahr_Anzeigen", resourceCulture);
            }
        }
        
        public static string TXT_Kalenderjahr_Erfassen {
            get {
                return ResourceManager.GetString("TXT_Kalenderjahr_Erfassen", resourceCulture);
            }
        }
        
        public static string TXT_Kalenderjahr_eroeffnen {
            get {
                return ResourceManager.GetString("TXT_Kalenderjahr_eroeffnen", resourceCulture);
            }
        }
        
        public static string TXT_Kalenderjahrverwaltung {
            get {
                return ResourceManager.GetString("TXT_Kalenderjahrverwaltung", resourceCulture);
            }
        }
        
        public static string TXT_Kantinenverpflegung {
            get {
                return ResourceManager.GetString("TXT_Kantinenverpflegung", resourceCulture);
            }
        }
        
        public static string TXT_Kanton {
            get {
                return ResourceManager.GetString("TXT_Kanton", resourceCulture);
            }
        }
        
        public static string TXT_Kanton_nicht_Uebermittlung_selektiert {
            get {
                return ResourceManager.GetString("TXT_Kanton_nicht_Uebermittlung_selektiert", resourceCulture);
            }
        }
        
        public static string TXT_Kantonale_SSL_Nummer {
            get {
                return ResourceManager.GetString("TXT_Kantonale_SSL_Nummer", resourceCulture);
            }
        }
        
        public static string TXT_Kantonales_Steueraemter {
            get {
                return ResourceManager.GetString("TXT_Kantonales_Steueraemter", resourceCulture);
            }
        }
        
        public static string TXT_Kantonales_Steueramt {
            get {
                return ResourceManager.GetString("TXT_Kantonales_Steueramt", resourceCulture);
            }
        }
        
        public static string TXT_Kantone_Tarife {
            get {
                return ResourceManager.GetString("TXT_Kantone_Tarife", resourceCulture);
            }
        }
        
        public static string TXT_Kein_genehmigtes_Spesenreglement {
            get {
                return ResourceManager.GetString("TXT_Kein_genehmigtes_Spesenreglement", resourceCulture);
            }
        }
        
        public static string TXT_Kein_Quellensteuerabzug {
            get {
                return ResourceManager.GetString("TXT_Kein_Quellensteuerabzug", resourceCulture);
            }
        }
        
        public static string TXT_KeinAktuelles_Kalenderjahr {
            get {
                return ResourceManager.GetString("TXT_KeinAktuelles_Kalenderjahr", resourceCulture);
            }
        }
        
        public static string TXT_Keine_Auswirkung_auf_Fibu {
            get {
                return ResourceManager.GetString("TXT_Keine_Auswirkung_auf_Fibu", resourceCulture);
            }
        }
        
        public static string TXT_Keine_EMail_versendet {
            get {
                return ResourceManager.GetString("TXT_Keine_EMail_versendet", resourceCulture);
            }
        }
        
        public static string TXT_Keine_EMail_versendet_Fehler01 {
            get {
                return ResourceManager.GetString("TXT_Keine_EMail_versendet_Fehler01", resourceCulture);
            }
        }
        
        public static string TXT_Keine_EMail_versendet_Fehler02 {
            get {
                return ResourceManager.GetString("TXT_Keine_EMail_versendet_Fehler02", resourceCulture);
            }
        }
        
        public static string TXT_Keine_gueltige_Lizenz {
            get {
                return ResourceManager.GetString("TXT_Keine_gueltige_Lizenz", resourceCulture);
            }
        }
        
        public static string TXT_Keine_Internetverbindung_vorhanden {
            get {
                return ResourceManager.GetString("TXT_Keine_Internetverbindung_vorhanden", resourceCulture);
            }
        }
        
        public static string TXT_Keine_Lohnabrechnung_vorhanden_Werte_manuell_erfassen {
            get {
                return ResourceManager.GetString("TXT_Keine_Lohnabrechnung_vorhanden_Werte_manuell_erfassen", resourceCulture);
            }
        }
        
        public static string TXT_Keine_Mails_versenden {
            get {
                return ResourceManager.GetString("TXT_Keine_Mails_versenden", resourceCulture);
            }
        }
        
        public static string TXT_Keine_Mitarbeiter_Lohnabrechnung_Druck_ausgewaehlt {
            get {
                return ResourceManager.GetString("TXT_Keine_Mitarbeiter_Lohnabrechnung_Druck_ausgewaehlt", resourceCulture);
            }
        }
        
        public static string TXT_Keine_Mitarbeiter_zum_versenden_EMail_selektiert {
            get {
                return ResourceManager.GetString("TXT_Keine_Mitarbeiter_zum_versenden_EMail_selektiert", resourceCulture);
            }
        }
        
        public static string TXT_Keine_Module_auf_Computer_registriert {
            get {
                return ResourceManager.GetString("TXT_Keine_Module_auf_Computer_registriert", resourceCulture);
            }
        }
        
        public static string TXT_Keine_spezielle_Regelung {
            get {
                return ResourceManager.GetString("TXT_Keine_spezielle_Regelung", resourceCulture);
            }
        }
        
        public static string TXT_Keine_TestEMail_versendet {
            get {
                return ResourceManager.GetString("TXT_Keine_TestEMail_versendet", resourceCulture);
            }
        }
        
        public static string TXT_Keine_Verdichtung {
            get {
                return ResourceManager.GetString("TXT_Keine_Verdichtung", resourceCulture);
            }
        }
        
        public static string TXT_KeineAktuelle_FibuPeriode {
            get {
                return ResourceManager.GetString("TXT_KeineAktuelle_FibuPeriode", resourceCulture);
            }
        }
        
        public static string TXT_KeineDatenImGrid {
            get {
                return ResourceManager.GetString("TXT_KeineDatenImGrid", resourceCulture);
            }
        }
        
        public static string TXT_Kennwort {
            get {
                return ResourceManager.GetString("TXT_Kennwort", resourceCulture);
            }
        }
        
        public static string TXT_Kennwort_erfogreich_geaendert {
            get {
                return ResourceManager.GetString("TXT_Kennwort_erfogreich_geaendert", resourceCulture);
            }
        }
        
        public static string TXT_Kennwortabfrage {
            get {
                return ResourceManager.GetString("TXT_Kennwortabfrage", resourceCulture);
            }
        }
        
        public static string TXT_Kennwortschutz {
            get {
                return ResourceManager.GetString("TXT_Kennwortschutz", resourceCulture);
            }
        }
        
        public static string TXT_Key {
            get {
                return ResourceManager.GetString("TXT_Key", resourceCulture);
            }
        }
        
        public static string TXT_Kind_Aendern {
            get {
                return ResourceManager.GetString("TXT_Kind_Aendern", resourceCulture);
            }
        }
        
        public static string TXT_Kind_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_Kind_Anzeigen", resourceCulture);
            }
        }
        
        public static string TXT_Kind_Neuerfassen {
            get {
                return ResourceManager.GetString("TXT_Kind_Neuerfassen", resourceCulture);
            }
        }
        
        public static string TXT_KindAusbildungszulage_Beginn {
            get {
                return ResourceManager.GetString("TXT_KindAusbildungszulage_Beginn", resourceCulture);
            }
        }
        
        public static string TXT_KindAusbildungszulage_Ende {
            get {
                return ResourceManager.GetString("TXT_KindAusbildungszulage_Ende", resourceCulture);
            }
        }
        
        public static string TXT_Kinder {
            get {
                return ResourceManager.GetString("TXT_Kinder", resourceCulture);
            }
        }
        
        public static string TXT_Kinderangaben {
            get {
                return ResourceManager.GetString("TXT_Kinderangaben", resourceCulture);
            }
        }
        
        public static string TXT_Kinderspezifisch {
            get {
                return ResourceManager.GetString("TXT_Kinderspezifisch", resourceCulture);
            }
        }
        
        public static string TXT_Kinderzulage {
            get {
                return ResourceManager.GetString("TXT_Kinderzulage", resourceCulture);
            }
        }
        
        public static string TXT_Kinderzulage_1 {
            get {
                return ResourceManager.GetString("TXT_Kinderzulage_1", resourceCulture);
            }
        }
        
        public static string TXT_Kinderzulage_2_Im_Einsatz {
            get {
                return ResourceManager.GetString("TXT_Kinderzulage_2_Im_Einsatz", resourceCulture);
            }
        }
        
        public static string TXT_Kinderzulage_Modus {
            get {
                return ResourceManager.GetString("TXT_Kinderzulage_Modus", resourceCulture);
            }
        }

        public static string TXT_KinderzulagenDirektAusgleichskasse {
            get {
                return ResourceManager.GetString("TXT_KinderzulagenDirektAusgleichskasse", resourceCulture);
            }
        }
        
        public static string TXT_KindKinderzulage_Beginn {
            get {
                return ResourceManager.GetString("TXT_KindKinderzulage_Beginn", resourceCulture);
            }
        }
        
        public static string TXT_KindKinderzulage_Ende {
            get {
                return ResourceManager.GetString("TXT_KindKinderzulage_Ende", resourceCulture);
            }
        }
        
        public static string TXT_Kirchensteuer {
            get {
                return ResourceManager.GetString("TXT_Kirchensteuer", resourceCulture);
            }
        }
        
        public static string TXT_Kirchensteuer_bei_folgenden_Landeskirchen_beruecksichtigen {
            get {
                return ResourceManager.GetString("TXT_Kirchensteuer_bei_folgenden_Landeskirchen_beruecksichtigen", resourceCulture);
            }
        }
        
        public static string TXT_Klassierung_Ausscheidung_CHArbeitstage {
            get {
                return ResourceManager.GetString("TXT_Klassierung_Ausscheidung_CHArbeitstage", resourceCulture);
            }
        }
        
        public static string TXT_Kommentar {
            get {
                return ResourceManager.GetString("TXT_Kommentar", resourceCulture);
            }
        }
        
        public static string TXT_KompletteMandantenSicherung {
            get {
                return ResourceManager.GetString("TXT_KompletteMandantenSicherung", resourceCulture);
            }
        }
        
        public static string TXT_Komplettierungsinfomaton {
            get {
                return ResourceManager.GetString("TXT_Komplettierungsinfomaton", resourceCulture);
            }
        }
        
        public static string TXT_Konfession {
            get {
                return ResourceManager.GetString("TXT_Konfession", resourceCulture);
            }
        }
        
        public static string TXT_Konfiguration {
            get {
                return ResourceManager.GetString("TXT_Konfiguration", resourceCulture);
            }
        }
        
        public static string TXT_Konkubinat {
            get {
                return ResourceManager.GetString("TXT_Konkubinat", resourceCulture);
            }
        }
        
        public static string TXT_Kontenabgleich {
            get {
                return ResourceManager.GetString("TXT_Kontenabgleich", resourceCulture);
            }
        }
        
        public static string TXT_Kontenart {
            get {
                return ResourceManager.GetString("TXT_Kontenart", resourceCulture);
            }
        }
        
        public static string TXT_Kontenplan {
            get {
                return ResourceManager.GetString("TXT_Kontenplan", resourceCulture);
            }
        }
        
        public static string TXT_Kontenplan_importieren {
            get {
                return ResourceManager.GetString("TXT_Kontenplan_importieren", resourceCulture);
            }
        }
        
        public static string TXT_Kontext {
            get {
                return ResourceManager.GetString("TXT_Kontext", resourceCulture);
            }
        }
        
        public static string TXT_Kontierung {
            get {
                return ResourceManager.GetString("TXT_Kontierung", resourceCulture);
            }
        }
        
        public static string TXT_Konto {
            get {
                return ResourceManager.GetString("TXT_Konto", resourceCulture);
            }
        }
        
        public static string TXT_Konto_Aendern {
            get {
                return ResourceManager.GetString("TXT_Konto_Aendern", resourceCulture);
            }
        }
        
        public static string TXT_Konto_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_Konto_Anzeigen", resourceCulture);
            }
        }
        
        public static string TXT_Konto_Erfassen {
            get {
                return ResourceManager.GetString("TXT_Konto_Erfassen", resourceCulture);
            }
        }
        
        public static string TXT_Kontoart_Waehrung_nicht_aenderbar {
            get {
                return ResourceManager.GetString("TXT_Kontoart_Waehrung_nicht_aenderbar", resourceCulture);
            }
        }
        
        public static string TXT_Kontokorrent_Sozialversicherung {
            get {
                return ResourceManager.GetString("TXT_Kontokorrent_Sozialversicherung", resourceCulture);
            }
        }
        
        public static string TXT_KontoNr {
            get {
                return ResourceManager.GetString("TXT_KontoNr", resourceCulture);
            }
        }
        
        public static string TXT_Kontonummer_Finanzinstitut_Beguenstigten {
            get {
                return ResourceManager.GetString("TXT_Kontonummer_Finanzinstitut_Beguenstigten", resourceCulture);
            }
        }
        
        public static string TXT_Kontoplan_Dritte {
            get {
                return ResourceManager.GetString("TXT_Kontoplan_Dritte", resourceCulture);
            }
        }
        
        public static string TXT_Kontotyp_Waehrung_nicht_aenderbar {
            get {
                return ResourceManager.GetString("TXT_Kontotyp_Waehrung_nicht_aenderbar", resourceCulture);
            }
        }
        
        public static string TXT_Kontrolle_Zahlungsfreigabe_ausstehend {
            get {
                return ResourceManager.GetString("TXT_Kontrolle_Zahlungsfreigabe_ausstehend", resourceCulture);
            }
        }
        
        public static string TXT_Kontrolliert_Zahlungsfreigabe_erteilt {
            get {
                return ResourceManager.GetString("TXT_Kontrolliert_Zahlungsfreigabe_erteilt", resourceCulture);
            }
        }
        
        public static string TXT_Koordinationsabzug {
            get {
                return ResourceManager.GetString("TXT_Koordinationsabzug", resourceCulture);
            }
        }
        
        public static string TXT_Korrektur {
            get {
                return ResourceManager.GetString("TXT_Korrektur", resourceCulture);
            }
        }
        
        public static string TXT_Korrektur_basiert_auf {
            get {
                return ResourceManager.GetString("TXT_Korrektur_basiert_auf", resourceCulture);
            }
        }
        
        public static string TXT_Korrektur_fuer {
            get {
                return ResourceManager.GetString("TXT_Korrektur_fuer", resourceCulture);
            }
        }
        
        public static string TXT_Korrektur_fuer_Periode {
            get {
                return ResourceManager.GetString("TXT_Korrektur_fuer_Periode", resourceCulture);
            }
        }
        
        public static string TXT_Korrektur_gueltig_ab {
            get {
                return ResourceManager.GetString("TXT_Korrektur_gueltig_ab", resourceCulture);
            }
        }
        
        public static string TXT_Korrektur_mit_Storno {
            get {
                return ResourceManager.GetString("TXT_Korrektur_mit_Storno", resourceCulture);
            }
        }
        
        public static string TXT_Korrekturen {
            get {
                return ResourceManager.GetString("TXT_Korrekturen", resourceCulture);
            }
        }
        
        public static string TXT_Korrekturen_mit_Storno {
            get {
                return ResourceManager.GetString("TXT_Korrekturen_mit_Storno", resourceCulture);
            }
        }
        
        public static string TXT_Korrekturen_mit_Tarifmitteilungen {
            get {
                return ResourceManager.GetString("TXT_Korrekturen_mit_Tarifmitteilungen", resourceCulture);
            }
        }
        
        public static string TXT_Korrekturen_vorhanden {
            get {
                return ResourceManager.GetString("TXT_Korrekturen_vorhanden", resourceCulture);
            }
        }
        
        public static string TXT_Korrekturmonat {
            get {
                return ResourceManager.GetString("TXT_Korrekturmonat", resourceCulture);
            }
        }
        
        public static string TXT_korrigierende_Werte {
            get {
                return ResourceManager.GetString("TXT_korrigierende_Werte", resourceCulture);
            }
        }
        
        public static string TXT_Kreditoren {
            get {
                return ResourceManager.GetString("TXT_Kreditoren", resourceCulture);
            }
        }
        
        public static string TXT_KTG {
            get {
                return ResourceManager.GetString("TXT_KTG", resourceCulture);
            }
        }
        
        public static string TXT_KTG_Aendern {
            get {
                return ResourceManager.GetString("TXT_KTG_Aendern", resourceCulture);
            }
        }
        
        public static string TXT_KTG_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_KTG_Anzeigen", resourceCulture);
            }
        }
        
        public static string TXT_KTG_Arbeitnehmerbeitrag_Ziffer15_Ausgeben {
            get {
                return ResourceManager.GetString("TXT_KTG_Arbeitnehmerbeitrag_Ziffer15_Ausgeben", resourceCulture);
            }
        }
    }
}
