namespace GalneLor.Resources.Resources {
    public partial class AOResource {
        
        public static string MSG_Box_Grafikdatei_zu_gross {
            get {
                return ResourceManager.GetString("MSG_Box_Grafikdatei_zu_gross", resourceCulture);
            }
        }
        
        public static string MSG_Box_Gruppe_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_Gruppe_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_Gruppe_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_Gruppe_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_Hinzugefuegte_Lohnverarbeitung_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_Hinzugefuegte_Lohnverarbeitung_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_ImportKontenplan_ZipDatei_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_ImportKontenplan_ZipDatei_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_ImportKontenplan_ZipDatei_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_ImportKontenplan_ZipDatei_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_InitalisierungsAssisten_Abbruch_Text {
            get {
                return ResourceManager.GetString("MSG_Box_InitalisierungsAssisten_Abbruch_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_InitalisierungsAssisten_Abbruch_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_InitalisierungsAssisten_Abbruch_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_Kalenderjahr_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_Kalenderjahr_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_Kalenderjahr_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_Kalenderjahr_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_Keine_Daten_gefunden {
            get {
                return ResourceManager.GetString("MSG_Box_Keine_Daten_gefunden", resourceCulture);
            }
        }
        
        public static string MSG_Box_Keine_gueltige_Fingerprint_vorhanden {
            get {
                return ResourceManager.GetString("MSG_Box_Keine_gueltige_Fingerprint_vorhanden", resourceCulture);
            }
        }
        
        public static string MSG_Box_Keine_gueltige_Fingerprint_vorhanden_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_Keine_gueltige_Fingerprint_vorhanden_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_Keine_gueltige_Lizenz_vorhanden {
            get {
                return ResourceManager.GetString("MSG_Box_Keine_gueltige_Lizenz_vorhanden", resourceCulture);
            }
        }
        
        public static string MSG_Box_Keine_gueltige_Lizenz_vorhanden_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_Keine_gueltige_Lizenz_vorhanden_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_Keine_Personendaten_enthalten {
            get {
                return ResourceManager.GetString("MSG_Box_Keine_Personendaten_enthalten", resourceCulture);
            }
        }
        
        public static string MSG_Box_KeineBerechtigung_Text {
            get {
                return ResourceManager.GetString("MSG_Box_KeineBerechtigung_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_KeineBerechtigung_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_KeineBerechtigung_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_KontoDritte_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_KontoDritte_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_KontoDritte_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_KontoDritte_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_KTG_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_KTG_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_KTG_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_KTG_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lizenzbestellung_erfolgreich {
            get {
                return ResourceManager.GetString("MSG_Box_Lizenzbestellung_erfolgreich", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lizenzierung_keine_wiederholte_MaschinenAktivierung_moeglich {
            get {
                return ResourceManager.GetString("MSG_Box_Lizenzierung_keine_wiederholte_MaschinenAktivierung_moeglich", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lizenzierung_Lizenz_erfolgreich_uebertragen {
            get {
                return ResourceManager.GetString("MSG_Box_Lizenzierung_Lizenz_erfolgreich_uebertragen", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lizenzierung_Lizenz_XML_entfernen {
            get {
                return ResourceManager.GetString("MSG_Box_Lizenzierung_Lizenz_XML_entfernen", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lizenzierung_Maschine_wirklich_deaktivieren {
            get {
                return ResourceManager.GetString("MSG_Box_Lizenzierung_Maschine_wirklich_deaktivieren", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lizenzierung_Passwort_vergessen {
            get {
                return ResourceManager.GetString("MSG_Box_Lizenzierung_Passwort_vergessen", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lizenzierung_Update_Maschine_erfolgreich {
            get {
                return ResourceManager.GetString("MSG_Box_Lizenzierung_Update_Maschine_erfolgreich", resourceCulture);
            }
        }
        
        public static string MSG_Box_LizenzierungLohn_AnzahlMandanten_erreicht {
            get {
                return ResourceManager.GetString("MSG_Box_LizenzierungLohn_AnzahlMandanten_erreicht", resourceCulture);
            }
        }
        
        public static string MSG_Box_LizenzierungLohn_AnzahlMitarbeiter_erreicht {
            get {
                return ResourceManager.GetString("MSG_Box_LizenzierungLohn_AnzahlMitarbeiter_erreicht", resourceCulture);
            }
        }
        
        public static string MSG_Box_Login_Fehler_Text {
            get {
                return ResourceManager.GetString("MSG_Box_Login_Fehler_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_Login_Fehler_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_Login_Fehler_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_Login_PasswortAendern_AltesPasswort_Fehler_Text {
            get {
                return ResourceManager.GetString("MSG_Box_Login_PasswortAendern_AltesPasswort_Fehler_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_Login_PasswortAendern_ErneutPasswort_Fehler_Text {
            get {
                return ResourceManager.GetString("MSG_Box_Login_PasswortAendern_ErneutPasswort_Fehler_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_Login_Passwortschutz_Fehler_Text {
            get {
                return ResourceManager.GetString("MSG_Box_Login_Passwortschutz_Fehler_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_Login_Passwortschutz_Fehler_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_Login_Passwortschutz_Fehler_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lohnabrechnung_Massenmutation_Abrechungsdatum_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_Lohnabrechnung_Massenmutation_Abrechungsdatum_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lohnabrechnung_Massenmutation_Auszahlungsdatum_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_Lohnabrechnung_Massenmutation_Auszahlungsdatum_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lohnabrechnung_Massenmutation_Hinweistext_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_Lohnabrechnung_Massenmutation_Hinweistext_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lohnabrechnung_Massenmutation_Keine_Daten {
            get {
                return ResourceManager.GetString("MSG_Box_Lohnabrechnung_Massenmutation_Keine_Daten", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lohnabrechnung_Per_EMail_versenden {
            get {
                return ResourceManager.GetString("MSG_Box_Lohnabrechnung_Per_EMail_versenden", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lohnart_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_Lohnart_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lohnart_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_Lohnart_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lohnartenzuteilung_Entfernen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_Lohnartenzuteilung_Entfernen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lohnartenzuteilung_Entfernen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_Lohnartenzuteilung_Entfernen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_LohnAssisten_NachAustritt_BasenGeaendert {
            get {
                return ResourceManager.GetString("MSG_Box_LohnAssisten_NachAustritt_BasenGeaendert", resourceCulture);
            }
        }
        
        public static string MSG_Box_LohndatenMitarbeiter_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_LohndatenMitarbeiter_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_LohndatenMitarbeiter_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_LohndatenMitarbeiter_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lohnlauf_erstellen_Abbruch {
            get {
                return ResourceManager.GetString("MSG_Box_Lohnlauf_erstellen_Abbruch", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lohnlauf_kann_nicht_gestartet_werden_fehlerhafte_Mitarbeiter {
            get {
                return ResourceManager.GetString("MSG_Box_Lohnlauf_kann_nicht_gestartet_werden_fehlerhafte_Mitarbeiter", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lohnlauf_kann_nicht_gestartet_werden_zurueck_Validierung {
            get {
                return ResourceManager.GetString("MSG_Box_Lohnlauf_kann_nicht_gestartet_werden_zurueck_Validierung", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lohnlauf_loeschen_letzte_Lohnabrechnung_entfernt {
            get {
                return ResourceManager.GetString("MSG_Box_Lohnlauf_loeschen_letzte_Lohnabrechnung_entfernt", resourceCulture);
            }
        }
        
        public static string MSG_Box_LohnlaufErstellung_QSTKorrektur_NichtAlleSelektiert {
            get {
                return ResourceManager.GetString("MSG_Box_LohnlaufErstellung_QSTKorrektur_NichtAlleSelektiert", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lohnverarbeitung_Alle_AufStatus_Kontrolliert_Text {
            get {
                return ResourceManager.GetString("MSG_Box_Lohnverarbeitung_Alle_AufStatus_Kontrolliert_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lohnverarbeitung_Alle_AufStatus_Kontrolliert_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_Lohnverarbeitung_Alle_AufStatus_Kontrolliert_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lohnverarbeitung_Alle_HoechsteAuszahlung_Wiederrufen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_Lohnverarbeitung_Alle_HoechsteAuszahlung_Wiederrufen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lohnverarbeitung_Alle_HoechsteAuszahlung_Wiederrufen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_Lohnverarbeitung_Alle_HoechsteAuszahlung_Wiederrufen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lohnverarbeitung_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_Lohnverarbeitung_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lohnverarbeitung_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_Lohnverarbeitung_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lohnverarbeitung_nicht_erfolgreich {
            get {
                return ResourceManager.GetString("MSG_Box_Lohnverarbeitung_nicht_erfolgreich", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lohnverarbeitung_Wizard_Hinzufuegen_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_Lohnverarbeitung_Wizard_Hinzufuegen_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_Lohnverarbeitung_Wizard_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_Lohnverarbeitung_Wizard_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_Mandant_Bemerkungen_Aenderungen_Speichern_Text {
            get {
                return ResourceManager.GetString("MSG_Box_Mandant_Bemerkungen_Aenderungen_Speichern_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_Mandant_Bemerkungen_Aenderungen_Speichern_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_Mandant_Bemerkungen_Aenderungen_Speichern_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_Mandant_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_Mandant_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_Mandant_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_Mandant_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_Mandant_LoeschenBestaetigung_Text {
            get {
                return ResourceManager.GetString("MSG_Box_Mandant_LoeschenBestaetigung_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_Mandant_LoeschenBestaetigung_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_Mandant_LoeschenBestaetigung_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_Mitabeiter_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_Mitabeiter_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_Mitarbeiter_AHV_Sonderfall {
            get {
                return ResourceManager.GetString("MSG_Box_Mitarbeiter_AHV_Sonderfall", resourceCulture);
            }
        }
        
        public static string MSG_Box_Mitarbeiter_ALV_Sonderfall {
            get {
                return ResourceManager.GetString("MSG_Box_Mitarbeiter_ALV_Sonderfall", resourceCulture);
            }
        }
        
        public static string MSG_Box_Mitarbeiter_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_Mitarbeiter_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_MitarbeiterAufgabe_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_MitarbeiterAufgabe_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_MitarbeiterAufgabe_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_MitarbeiterAufgabe_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_MitarbeiterAuszahlung_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_MitarbeiterAuszahlung_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_MitarbeiterAuszahlung_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_MitarbeiterAuszahlung_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_MitarbeiterAuszahlung_TestVorschuss_loeschen {
            get {
                return ResourceManager.GetString("MSG_Box_MitarbeiterAuszahlung_TestVorschuss_loeschen", resourceCulture);
            }
        }
        
        public static string MSG_Box_MitarbeiterEinAustritt_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_MitarbeiterEinAustritt_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_MitarbeiterEinAustritt_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_MitarbeiterEinAustritt_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_MitarbeiterKind_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_MitarbeiterKind_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_MitarbeiterKind_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_MitarbeiterKind_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_MitarbeiterQST_Angaben_erstellen_Abbruch {
            get {
                return ResourceManager.GetString("MSG_Box_MitarbeiterQST_Angaben_erstellen_Abbruch", resourceCulture);
            }
        }
        
        public static string MSG_Box_MitarbeiterQST_Eintritt_Lohnabrechnung_vorhanden {
            get {
                return ResourceManager.GetString("MSG_Box_MitarbeiterQST_Eintritt_Lohnabrechnung_vorhanden", resourceCulture);
            }
        }
        
        public static string MSG_Box_MitarbeiterQST_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_MitarbeiterQST_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_MitarbeiterQST_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_MitarbeiterQST_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_MitarbeiterQST_Temporaere_Austritt_Nicht_verwenden {
            get {
                return ResourceManager.GetString("MSG_Box_MitarbeiterQST_Temporaere_Austritt_Nicht_verwenden", resourceCulture);
            }
        }
        
        public static string MSG_Box_MitarbeiterVorschuss_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_MitarbeiterVorschuss_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_MitarbeiterVorschuss_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_MitarbeiterVorschuss_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_NochNichtKontrollierte_Lohnabrechungen_vorhanden_Auswertung {
            get {
                return ResourceManager.GetString("MSG_Box_NochNichtKontrollierte_Lohnabrechungen_vorhanden_Auswertung", resourceCulture);
            }
        }
        
        public static string MSG_Box_NochNichtKontrollierte_Lohnabrechungen_vorhanden_Jahresmeldung {
            get {
                return ResourceManager.GetString("MSG_Box_NochNichtKontrollierte_Lohnabrechungen_vorhanden_Jahresmeldung", resourceCulture);
            }
        }
        
        public static string MSG_Box_NochNichtKontrollierte_Lohnabrechungen_vorhanden_Mitarbeiter_Auswertung {
            get {
                return ResourceManager.GetString("MSG_Box_NochNichtKontrollierte_Lohnabrechungen_vorhanden_Mitarbeiter_Auswertung", resourceCulture);
            }
        }
        
        public static string MSG_Box_NochNichtKontrollierte_Lohnabrechungen_vorhanden_Monatsmeldung {
            get {
                return ResourceManager.GetString("MSG_Box_NochNichtKontrollierte_Lohnabrechungen_vorhanden_Monatsmeldung", resourceCulture);
            }
        }
        
        public static string MSG_Box_Nutzungsrecht_Computer_aufgehoben {
            get {
                return ResourceManager.GetString("MSG_Box_Nutzungsrecht_Computer_aufgehoben", resourceCulture);
            }
        }
        
        public static string MSG_BOX_PingTest_Titel {
            get {
                return ResourceManager.GetString("MSG_BOX_PingTest_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_QST_Angaben_Eintritt_Daten_kopieren {
            get {
                return ResourceManager.GetString("MSG_Box_QST_Angaben_Eintritt_Daten_kopieren", resourceCulture);
            }
        }
        
        public static string MSG_Box_QST_einlesen_erfolgreich {
            get {
                return ResourceManager.GetString("MSG_Box_QST_einlesen_erfolgreich", resourceCulture);
            }
        }
        
        public static string MSG_Box_QST_Tarife_Kanton_erfolgreich_geloescht {
            get {
                return ResourceManager.GetString("MSG_Box_QST_Tarife_Kanton_erfolgreich_geloescht", resourceCulture);
            }
        }
        
        public static string MSG_Box_QSTAngaben_Kennzeichnung_zuruecksetzen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_QSTAngaben_Kennzeichnung_zuruecksetzen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_Quellensteuer_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_Quellensteuer_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_Quellensteuer_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_Quellensteuer_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_QuellensteuerKorrektur_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_QuellensteuerKorrektur_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_QuellensteuerKorrektur_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_QuellensteuerKorrektur_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_QuellensteuerTarife_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_QuellensteuerTarife_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_QuellensteuerTarife_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_QuellensteuerTarife_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_Report_altes_Format {
            get {
                return ResourceManager.GetString("MSG_Box_Report_altes_Format", resourceCulture);
            }
        }
        
        public static string MSG_Box_Report_altes_Format_Reportverwaltung {
            get {
                return ResourceManager.GetString("MSG_Box_Report_altes_Format_Reportverwaltung", resourceCulture);
            }
        }
        
        public static string MSG_Box_Report_altes_Format_Reportverwaltung_Import {
            get {
                return ResourceManager.GetString("MSG_Box_Report_altes_Format_Reportverwaltung_Import", resourceCulture);
            }
        }
        
        public static string MSG_Box_Report_Erfolgreich_exportiert {
            get {
                return ResourceManager.GetString("MSG_Box_Report_Erfolgreich_exportiert", resourceCulture);
            }
        }
        
        public static string MSG_Box_Report_Erfolgreich_importiert {
            get {
                return ResourceManager.GetString("MSG_Box_Report_Erfolgreich_importiert", resourceCulture);
            }
        }
        
        public static string MSG_Box_Report_Fehler_importiert {
            get {
                return ResourceManager.GetString("MSG_Box_Report_Fehler_importiert", resourceCulture);
            }
        }
        
        public static string MSG_Box_Report_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_Report_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_Report_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_Report_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_Schnittstellendatei_erfolgreich_erstellt {
            get {
                return ResourceManager.GetString("MSG_Box_Schnittstellendatei_erfolgreich_erstellt", resourceCulture);
            }
        }
        
        public static string MSG_Box_SicherheitsGruppe_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_SicherheitsGruppe_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_SicherheitsGruppe_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_SicherheitsGruppe_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_Sprache_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_Sprache_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_Sprache_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_Sprache_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_Storno_Schnittstellendatei_erfolgreich_erstellt {
            get {
                return ResourceManager.GetString("MSG_Box_Storno_Schnittstellendatei_erfolgreich_erstellt", resourceCulture);
            }
        }
        
        public static string MSG_Box_Stundenlohn_Ferienentschaedigung_kann_nicht_berechnet_werden {
            get {
                return ResourceManager.GetString("MSG_Box_Stundenlohn_Ferienentschaedigung_kann_nicht_berechnet_werden", resourceCulture);
            }
        }
        
        public static string MSG_Box_Brirelio_Zertifikate_Erfolgreich_Installiert_Text {
            get {
                return ResourceManager.GetString("MSG_Box_Brirelio_Zertifikate_Erfolgreich_Installiert_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_Brirelio_Zertifikate_Installieren_Text {
            get {
                return ResourceManager.GetString("MSG_Box_Brirelio_Zertifikate_Installieren_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_Brirelio_Zertifikate_Installieren_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_Brirelio_Zertifikate_Installieren_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_BrirelioZertifikate_Fehler {
            get {
                return ResourceManager.GetString("MSG_Box_BrirelioZertifikate_Fehler", resourceCulture);
            }
        }
        
        public static string MSG_Box_BrirelioZertifikate_Fehler_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_BrirelioZertifikate_Fehler_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_Systemdatum_zu_weit_in_Vergabgenheit {
            get {
                return ResourceManager.GetString("MSG_Box_Systemdatum_zu_weit_in_Vergabgenheit", resourceCulture);
            }
        }
        
        public static string MSG_Box_Testlizenz_bestellen_starten {
            get {
                return ResourceManager.GetString("MSG_Box_Testlizenz_bestellen_starten", resourceCulture);
            }
        }
        
        public static string MSG_Box_Testlizenzen_bestellen_starten {
            get {
                return ResourceManager.GetString("MSG_Box_Testlizenzen_bestellen_starten", resourceCulture);
            }
        }
        
        public static string MSG_Box_Titel_DatenGeaendert {
            get {
                return ResourceManager.GetString("MSG_Box_Titel_DatenGeaendert", resourceCulture);
            }
        }
        
        public static string MSG_Box_Titel_Fehlermeldung {
            get {
                return ResourceManager.GetString("MSG_Box_Titel_Fehlermeldung", resourceCulture);
            }
        }
        
        public static string MSG_Box_Titel_Information {
            get {
                return ResourceManager.GetString("MSG_Box_Titel_Information", resourceCulture);
            }
        }
        
        public static string MSG_Box_Titel_Systemdatum_zu_weit_in_Vergabgenheit {
            get {
                return ResourceManager.GetString("MSG_Box_Titel_Systemdatum_zu_weit_in_Vergabgenheit", resourceCulture);
            }
        }
        
        public static string MSG_Box_TransmiterKonfiguration_Eintrag_NichtGefunden {
            get {
                return ResourceManager.GetString("MSG_Box_TransmiterKonfiguration_Eintrag_NichtGefunden", resourceCulture);
            }
        }
        
        public static string MSG_Box_Transmitter_keine_Job_Detail_Daten_vorhanden {
            get {
                return ResourceManager.GetString("MSG_Box_Transmitter_keine_Job_Detail_Daten_vorhanden", resourceCulture);
            }
        }
        
        public static string MSG_Box_Transmitter_Showcase_wechseln {
            get {
                return ResourceManager.GetString("MSG_Box_Transmitter_Showcase_wechseln", resourceCulture);
            }
        }
        
        public static string MSG_Box_Transmitter_Uebermittlung_Showcase {
            get {
                return ResourceManager.GetString("MSG_Box_Transmitter_Uebermittlung_Showcase", resourceCulture);
            }
        }
        
        public static string MSG_Box_UVG_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_UVG_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_UVG_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_UVG_Loeschen_Titel", resourceCulture);
            }
        }
        
        public static string MSG_Box_UVGZ_Loeschen_Text {
            get {
                return ResourceManager.GetString("MSG_Box_UVGZ_Loeschen_Text", resourceCulture);
            }
        }
        
        public static string MSG_Box_UVGZ_Loeschen_Titel {
            get {
                return ResourceManager.GetString("MSG_Box_UVGZ_Loeschen_Titel", resourceCulture);
            }
        }
    }
}
