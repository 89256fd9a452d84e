namespace GalneLor.Resources.Resources {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    public partial class AOResource {
        
        public static string TXT_Basierend_auf_Datengrundlage_von {
            get {
                return ResourceManager.GetString("TXT_Basierend_auf_Datengrundlage_von", resourceCulture);
            }
        }
        
        public static string TXT_Basis {
            get {
                return ResourceManager.GetString("TXT_Basis", resourceCulture);
            }
        }
        
        public static string TXT_BCC {
            get {
                return ResourceManager.GetString("TXT_BCC", resourceCulture);
            }
        }
        
        public static string TXT_Bebu {
            get {
                return ResourceManager.GetString("TXT_Bebu", resourceCulture);
            }
        }
        
        public static string TXT_BedingungenRz52Eingehalten {
            get {
                return ResourceManager.GetString("TXT_BedingungenRz52Eingehalten", resourceCulture);
            }
        }
        
        public static string TXT_BedingungenRz52Eingehalten_Unternehmen {
            get {
                return ResourceManager.GetString("TXT_BedingungenRz52Eingehalten_Unternehmen", resourceCulture);
            }
        }
        
        public static string TXT_BedingungenRz52Eingehalten_Vorgabewert {
            get {
                return ResourceManager.GetString("TXT_BedingungenRz52Eingehalten_Vorgabewert", resourceCulture);
            }
        }
        
        public static string TXT_BedingungenRz52NichtEingehalten_Vorgabewert {
            get {
                return ResourceManager.GetString("TXT_BedingungenRz52NichtEingehalten_Vorgabewert", resourceCulture);
            }
        }
        
        public static string TXT_beendet {
            get {
                return ResourceManager.GetString("TXT_beendet", resourceCulture);
            }
        }
        
        public static string TXT_Beginn {
            get {
                return ResourceManager.GetString("TXT_Beginn", resourceCulture);
            }
        }
        
        public static string TXT_Beguenstigter {
            get {
                return ResourceManager.GetString("TXT_Beguenstigter", resourceCulture);
            }
        }
        
        public static string TXT_Bei_quellensteuerpflichtigem_Personal {
            get {
                return ResourceManager.GetString("TXT_Bei_quellensteuerpflichtigem_Personal", resourceCulture);
            }
        }
        
        public static string TXT_Beitraege_AG_und_AN {
            get {
                return ResourceManager.GetString("TXT_Beitraege_AG_und_AN", resourceCulture);
            }
        }
        
        public static string TXT_Beitraege_AG_und_AN_in_Franken {
            get {
                return ResourceManager.GetString("TXT_Beitraege_AG_und_AN_in_Franken", resourceCulture);
            }
        }
        
        public static string TXT_Beitrag_Arbeitgeber {
            get {
                return ResourceManager.GetString("TXT_Beitrag_Arbeitgeber", resourceCulture);
            }
        }
        
        public static string TXT_Beitrag_Arbeitnehmer {
            get {
                return ResourceManager.GetString("TXT_Beitrag_Arbeitnehmer", resourceCulture);
            }
        }
        
        public static string TXT_Beitrag_Dritte {
            get {
                return ResourceManager.GetString("TXT_Beitrag_Dritte", resourceCulture);
            }
        }
        
        public static string TXT_Beitragsart {
            get {
                return ResourceManager.GetString("TXT_Beitragsart", resourceCulture);
            }
        }
        
        public static string TXT_Beitragspflicht_AHV_ALV {
            get {
                return ResourceManager.GetString("TXT_Beitragspflicht_AHV_ALV", resourceCulture);
            }
        }
        
        public static string TXT_Beitragssteuerung {
            get {
                return ResourceManager.GetString("TXT_Beitragssteuerung", resourceCulture);
            }
        }
        
        public static string TXT_Belastung_erfolgt_auf {
            get {
                return ResourceManager.GetString("TXT_Belastung_erfolgt_auf", resourceCulture);
            }
        }
        
        public static string TXT_Belastungskonten {
            get {
                return ResourceManager.GetString("TXT_Belastungskonten", resourceCulture);
            }
        }
        
        public static string TXT_Belastungskonto {
            get {
                return ResourceManager.GetString("TXT_Belastungskonto", resourceCulture);
            }
        }
        
        public static string TXT_Belastungskonto_Aendern {
            get {
                return ResourceManager.GetString("TXT_Belastungskonto_Aendern", resourceCulture);
            }
        }
        
        public static string TXT_Belastungskonto_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_Belastungskonto_Anzeigen", resourceCulture);
            }
        }
        
        public static string TXT_Belastungskonto_Erfassen {
            get {
                return ResourceManager.GetString("TXT_Belastungskonto_Erfassen", resourceCulture);
            }
        }
        
        public static string TXT_Belastungskonto_Inhaber {
            get {
                return ResourceManager.GetString("TXT_Belastungskonto_Inhaber", resourceCulture);
            }
        }
        
        public static string TXT_Beleg {
            get {
                return ResourceManager.GetString("TXT_Beleg", resourceCulture);
            }
        }
        
        public static string TXT_Belegdatum {
            get {
                return ResourceManager.GetString("TXT_Belegdatum", resourceCulture);
            }
        }
        
        public static string TXT_Bemerkung {
            get {
                return ResourceManager.GetString("TXT_Bemerkung", resourceCulture);
            }
        }
        
        public static string TXT_Bemerkungen {
            get {
                return ResourceManager.GetString("TXT_Bemerkungen", resourceCulture);
            }
        }
        
        public static string TXT_Benutzer {
            get {
                return ResourceManager.GetString("TXT_Benutzer", resourceCulture);
            }
        }
        
        public static string TXT_Benutzer_Aendern {
            get {
                return ResourceManager.GetString("TXT_Benutzer_Aendern", resourceCulture);
            }
        }
        
        public static string TXT_Benutzer_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_Benutzer_Anzeigen", resourceCulture);
            }
        }
        
        public static string TXT_Benutzer_ID {
            get {
                return ResourceManager.GetString("TXT_Benutzer_ID", resourceCulture);
            }
        }
        
        public static string TXT_Benutzer_Loeschen {
            get {
                return ResourceManager.GetString("TXT_Benutzer_Loeschen", resourceCulture);
            }
        }
        
        public static string TXT_Benutzer_Neuerfassen {
            get {
                return ResourceManager.GetString("TXT_Benutzer_Neuerfassen", resourceCulture);
            }
        }
        
        public static string TXT_Benutzer_Postausgangsserver_Konfiguration_Titel_Aendern {
            get {
                return ResourceManager.GetString("TXT_Benutzer_Postausgangsserver_Konfiguration_Titel_Aendern", resourceCulture);
            }
        }
        
        public static string TXT_Benutzer_Postausgangsserver_Konfiguration_Titel_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_Benutzer_Postausgangsserver_Konfiguration_Titel_Anzeigen", resourceCulture);
            }
        }
        
        public static string TXT_Benutzerdaten {
            get {
                return ResourceManager.GetString("TXT_Benutzerdaten", resourceCulture);
            }
        }
        
        public static string TXT_Benutzerinformationen {
            get {
                return ResourceManager.GetString("TXT_Benutzerinformationen", resourceCulture);
            }
        }
        
        public static string TXT_Benutzername {
            get {
                return ResourceManager.GetString("TXT_Benutzername", resourceCulture);
            }
        }
        
        public static string TXT_Benutzerverwaltung_Im_Einsatz {
            get {
                return ResourceManager.GetString("TXT_Benutzerverwaltung_Im_Einsatz", resourceCulture);
            }
        }
        
        public static string TXT_Berechhungsformel {
            get {
                return ResourceManager.GetString("TXT_Berechhungsformel", resourceCulture);
            }
        }
        
        public static string TXT_Berechnung {
            get {
                return ResourceManager.GetString("TXT_Berechnung", resourceCulture);
            }
        }
        
        public static string TXT_BerechnungBVGBasis {
            get {
                return ResourceManager.GetString("TXT_BerechnungBVGBasis", resourceCulture);
            }
        }
        
        public static string TXT_Berechnungsbasis_Stundenlohn_sowie {
            get {
                return ResourceManager.GetString("TXT_Berechnungsbasis_Stundenlohn_sowie", resourceCulture);
            }
        }
        
        public static string TXT_Berechnungsgrundlage {
            get {
                return ResourceManager.GetString("TXT_Berechnungsgrundlage", resourceCulture);
            }
        }
        
        public static string TXT_Berechnungsgrundlagen {
            get {
                return ResourceManager.GetString("TXT_Berechnungsgrundlagen", resourceCulture);
            }
        }
        
        public static string TXT_Berechnungsgrundlagen_Auszahlung_nach_Austritt {
            get {
                return ResourceManager.GetString("TXT_Berechnungsgrundlagen_Auszahlung_nach_Austritt", resourceCulture);
            }
        }
        
        public static string TXT_Berechnungsgrundlagen_Quellensteuer {
            get {
                return ResourceManager.GetString("TXT_Berechnungsgrundlagen_Quellensteuer", resourceCulture);
            }
        }
        
        public static string TXT_Berechnungsmethode_Untermonatigem_EinAustritt {
            get {
                return ResourceManager.GetString("TXT_Berechnungsmethode_Untermonatigem_EinAustritt", resourceCulture);
            }
        }
        
        public static string TXT_Berechtigt_Ausbildungszulagen {
            get {
                return ResourceManager.GetString("TXT_Berechtigt_Ausbildungszulagen", resourceCulture);
            }
        }
        
        public static string TXT_Berechtigt_Kinderzulagen {
            get {
                return ResourceManager.GetString("TXT_Berechtigt_Kinderzulagen", resourceCulture);
            }
        }
        
        public static string TXT_Berechtigungen_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_Berechtigungen_Anzeigen", resourceCulture);
            }
        }
        
        public static string TXT_Berechtigungen_Verwalten {
            get {
                return ResourceManager.GetString("TXT_Berechtigungen_Verwalten", resourceCulture);
            }
        }
        
        public static string TXT_Berechtigungsnachweis {
            get {
                return ResourceManager.GetString("TXT_Berechtigungsnachweis", resourceCulture);
            }
        }
        
        public static string TXT_Berechtigungsstruktur {
            get {
                return ResourceManager.GetString("TXT_Berechtigungsstruktur", resourceCulture);
            }
        }
        
        public static string TXT_Bereich {
            get {
                return ResourceManager.GetString("TXT_Bereich", resourceCulture);
            }
        }
        
        public static string TXT_Bereit {
            get {
                return ResourceManager.GetString("TXT_Bereit", resourceCulture);
            }
        }
        
        public static string TXT_Bereit_Aufnahme_Lohnabrechnung {
            get {
                return ResourceManager.GetString("TXT_Bereit_Aufnahme_Lohnabrechnung", resourceCulture);
            }
        }
        
        public static string TXT_Bereits_abgezogene_QST {
            get {
                return ResourceManager.GetString("TXT_Bereits_abgezogene_QST", resourceCulture);
            }
        }
        
        public static string TXT_Bereits_bei_Austritt_faellig {
            get {
                return ResourceManager.GetString("TXT_Bereits_bei_Austritt_faellig", resourceCulture);
            }
        }
        
        public static string TXT_Bereits_gemeldet {
            get {
                return ResourceManager.GetString("TXT_Bereits_gemeldet", resourceCulture);
            }
        }
        
        public static string TXT_BeruflicheStellung {
            get {
                return ResourceManager.GetString("TXT_BeruflicheStellung", resourceCulture);
            }
        }
        
        public static string TXT_Beschaeftigung {
            get {
                return ResourceManager.GetString("TXT_Beschaeftigung", resourceCulture);
            }
        }
        
        public static string TXT_Beschaeftigung_bis {
            get {
                return ResourceManager.GetString("TXT_Beschaeftigung_bis", resourceCulture);
            }
        }
        
        public static string TXT_Beschaeftigung_von {
            get {
                return ResourceManager.GetString("TXT_Beschaeftigung_von", resourceCulture);
            }
        }
        
        public static string TXT_Beschaeftigungsgrad {
            get {
                return ResourceManager.GetString("TXT_Beschaeftigungsgrad", resourceCulture);
            }
        }
        
        public static string TXT_Beschaeftigungsgrad_Dritte_weitere_Arbeitgeber_Ersatzeinkuenfte {
            get {
                return ResourceManager.GetString("TXT_Beschaeftigungsgrad_Dritte_weitere_Arbeitgeber_Ersatzeinkuenfte", resourceCulture);
            }
        }
        
        public static string TXT_Beschaeftigungsgrad_Total {
            get {
                return ResourceManager.GetString("TXT_Beschaeftigungsgrad_Total", resourceCulture);
            }
        }
        
        public static string TXT_Beschaeftigungsgrad_weitere_AG {
            get {
                return ResourceManager.GetString("TXT_Beschaeftigungsgrad_weitere_AG", resourceCulture);
            }
        }
        
        public static string TXT_BeschaeftigungsPeriode {
            get {
                return ResourceManager.GetString("TXT_BeschaeftigungsPeriode", resourceCulture);
            }
        }
        
        public static string TXT_BeschaeftigungsPeriode_Selektion {
            get {
                return ResourceManager.GetString("TXT_BeschaeftigungsPeriode_Selektion", resourceCulture);
            }
        }
        
        public static string TXT_Bescheinigung {
            get {
                return ResourceManager.GetString("TXT_Bescheinigung", resourceCulture);
            }
        }
        
        public static string TXT_Beschreibung {
            get {
                return ResourceManager.GetString("TXT_Beschreibung", resourceCulture);
            }
        }
        
        public static string TXT_Bestaetigt {
            get {
                return ResourceManager.GetString("TXT_Bestaetigt", resourceCulture);
            }
        }
        
        public static string TXT_bestaetigt_aktuellen_Deklarationsmonat {
            get {
                return ResourceManager.GetString("TXT_bestaetigt_aktuellen_Deklarationsmonat", resourceCulture);
            }
        }
        
        public static string TXT_Bestellte_Module_aktiviert {
            get {
                return ResourceManager.GetString("TXT_Bestellte_Module_aktiviert", resourceCulture);
            }
        }
        
        public static string TXT_Bestellte_Module_Auspraegung {
            get {
                return ResourceManager.GetString("TXT_Bestellte_Module_Auspraegung", resourceCulture);
            }
        }
        
        public static string TXT_Bestellung_in_Bearbeitung {
            get {
                return ResourceManager.GetString("TXT_Bestellung_in_Bearbeitung", resourceCulture);
            }
        }
        
        public static string TXT_Bestimmung_Steuersatz {
            get {
                return ResourceManager.GetString("TXT_Bestimmung_Steuersatz", resourceCulture);
            }
        }
        
        public static string TXT_Betrag {
            get {
                return ResourceManager.GetString("TXT_Betrag", resourceCulture);
            }
        }
        
        public static string TXT_Betrag_CHF {
            get {
                return ResourceManager.GetString("TXT_Betrag_CHF", resourceCulture);
            }
        }
        
        public static string TXT_Betrag_FW {
            get {
                return ResourceManager.GetString("TXT_Betrag_FW", resourceCulture);
            }
        }
        
        public static string TXT_Betrag_Mehrfachgeburten {
            get {
                return ResourceManager.GetString("TXT_Betrag_Mehrfachgeburten", resourceCulture);
            }
        }
        
        public static string TXT_Betrag_Plus_Minus {
            get {
                return ResourceManager.GetString("TXT_Betrag_Plus_Minus", resourceCulture);
            }
        }
        
        public static string TXT_BetragProMonat {
            get {
                return ResourceManager.GetString("TXT_BetragProMonat", resourceCulture);
            }
        }
        
        public static string TXT_Betreff {
            get {
                return ResourceManager.GetString("TXT_Betreff", resourceCulture);
            }
        }
        
        public static string TXT_Betreff_fuer_Test_Mail {
            get {
                return ResourceManager.GetString("TXT_Betreff_fuer_Test_Mail", resourceCulture);
            }
        }
        
        public static string TXT_Betriebssystem {
            get {
                return ResourceManager.GetString("TXT_Betriebssystem", resourceCulture);
            }
        }
        
        public static string TXT_Betriebsteil {
            get {
                return ResourceManager.GetString("TXT_Betriebsteil", resourceCulture);
            }
        }
        
        public static string TXT_BevorzugteSprache {
            get {
                return ResourceManager.GetString("TXT_BevorzugteSprache", resourceCulture);
            }
        }
        
        public static string TXT_Bezeichnung {
            get {
                return ResourceManager.GetString("TXT_Bezeichnung", resourceCulture);
            }
        }
        
        public static string TXT_Bezeichnung_aendern {
            get {
                return ResourceManager.GetString("TXT_Bezeichnung_aendern", resourceCulture);
            }
        }
        
        public static string TXT_Bezeichnung_anpassen {
            get {
                return ResourceManager.GetString("TXT_Bezeichnung_anpassen", resourceCulture);
            }
        }
        
        public static string TXT_Bezeichnung_anzeigen {
            get {
                return ResourceManager.GetString("TXT_Bezeichnung_anzeigen", resourceCulture);
            }
        }
        
        public static string TXT_Bezeichnung_Auftrag {
            get {
                return ResourceManager.GetString("TXT_Bezeichnung_Auftrag", resourceCulture);
            }
        }
        
        public static string TXT_Bezeichnung_Computer {
            get {
                return ResourceManager.GetString("TXT_Bezeichnung_Computer", resourceCulture);
            }
        }
        
        public static string TXT_Bezeichnung_Lohnlauf {
            get {
                return ResourceManager.GetString("TXT_Bezeichnung_Lohnlauf", resourceCulture);
            }
        }
        
        public static string TXT_Bezieht_Rente {
            get {
                return ResourceManager.GetString("TXT_Bezieht_Rente", resourceCulture);
            }
        }
        
        public static string TXT_Bezugsprovision {
            get {
                return ResourceManager.GetString("TXT_Bezugsprovision", resourceCulture);
            }
        }
        
        public static string TXT_BFSNr {
            get {
                return ResourceManager.GetString("TXT_BFSNr", resourceCulture);
            }
        }
        
        public static string TXT_Bis {
            get {
                return ResourceManager.GetString("TXT_Bis", resourceCulture);
            }
        }
        
        public static string TXT_Bis_31_12_2020_gueltig {
            get {
                return ResourceManager.GetString("TXT_Bis_31_12_2020_gueltig", resourceCulture);
            }
        }
        
        public static string TXT_Bis_Gross {
            get {
                return ResourceManager.GetString("TXT_Bis_Gross", resourceCulture);
            }
        }
        
        public static string TXT_BisPeriode {
            get {
                return ResourceManager.GetString("TXT_BisPeriode", resourceCulture);
            }
        }
        
        public static string TXT_BisUndMit {
            get {
                return ResourceManager.GetString("TXT_BisUndMit", resourceCulture);
            }
        }
        
        public static string TXT_Bitte_haben_Sie_einen_Moment_Geduld {
            get {
                return ResourceManager.GetString("TXT_Bitte_haben_Sie_einen_Moment_Geduld", resourceCulture);
            }
        }
        
        public static string TXT_Bitte_warten {
            get {
                return ResourceManager.GetString("TXT_Bitte_warten", resourceCulture);
            }
        }
        
        public static string TXT_Briefanrede {
            get {
                return ResourceManager.GetString("TXT_Briefanrede", resourceCulture);
            }
        }
        
        public static string TXT_Brutto_Netto {
            get {
                return ResourceManager.GetString("TXT_Brutto_Netto", resourceCulture);
            }
        }
        
        public static string TXT_Brutto_Nettolohnvereinbarung {
            get {
                return ResourceManager.GetString("TXT_Brutto_Nettolohnvereinbarung", resourceCulture);
            }
        }
        
        public static string TXT_Bruttolohnsumme {
            get {
                return ResourceManager.GetString("TXT_Bruttolohnsumme", resourceCulture);
            }
        }
        
        public static string TXT_Buchfuehrungs_Periode {
            get {
                return ResourceManager.GetString("TXT_Buchfuehrungs_Periode", resourceCulture);
            }
        }
        
        public static string TXT_Buchfuehrungs_Periode_verwalten {
            get {
                return ResourceManager.GetString("TXT_Buchfuehrungs_Periode_verwalten", resourceCulture);
            }
        }
        
        public static string TXT_Buchhaltung {
            get {
                return ResourceManager.GetString("TXT_Buchhaltung", resourceCulture);
            }
        }
        
        public static string TXT_Buchungen_anderweitig_ausgeloest {
            get {
                return ResourceManager.GetString("TXT_Buchungen_anderweitig_ausgeloest", resourceCulture);
            }
        }
        
        public static string TXT_Buchungsbeleg {
            get {
                return ResourceManager.GetString("TXT_Buchungsbeleg", resourceCulture);
            }
        }
        
        public static string TXT_Buchungsbeleg_Aendern {
            get {
                return ResourceManager.GetString("TXT_Buchungsbeleg_Aendern", resourceCulture);
            }
        }
        
        public static string TXT_Buchungsbeleg_GalneLor_Fibu_verbuchen {
            get {
                return ResourceManager.GetString("TXT_Buchungsbeleg_GalneLor_Fibu_verbuchen", resourceCulture);
            }
        }
        
        public static string TXT_Buchungsbeleg_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_Buchungsbeleg_Anzeigen", resourceCulture);
            }
        }
        
        public static string TXT_Buchungsbeleg_Erneutes_Verbuchen_Zurueck {
            get {
                return ResourceManager.GetString("TXT_Buchungsbeleg_Erneutes_Verbuchen_Zurueck", resourceCulture);
            }
        }
        
        public static string TXT_Buchungsbeleg_Erstellen {
            get {
                return ResourceManager.GetString("TXT_Buchungsbeleg_Erstellen", resourceCulture);
            }
        }
        
        public static string TXT_Buchungskreis {
            get {
                return ResourceManager.GetString("TXT_Buchungskreis", resourceCulture);
            }
        }
        
        public static string TXT_Buchungskreisnummern {
            get {
                return ResourceManager.GetString("TXT_Buchungskreisnummern", resourceCulture);
            }
        }
        
        public static string TXT_Buchungsmethode_Sozialversicherungsbeitraegen {
            get {
                return ResourceManager.GetString("TXT_Buchungsmethode_Sozialversicherungsbeitraegen", resourceCulture);
            }
        }
        
        public static string TXT_Buchungstext {
            get {
                return ResourceManager.GetString("TXT_Buchungstext", resourceCulture);
            }
        }
        
        public static string TXT_Buchungstext_auf_Beleg {
            get {
                return ResourceManager.GetString("TXT_Buchungstext_auf_Beleg", resourceCulture);
            }
        }
        
        public static string TXT_Buchungstext_Auszahlung_Loehne {
            get {
                return ResourceManager.GetString("TXT_Buchungstext_Auszahlung_Loehne", resourceCulture);
            }
        }
        
        public static string TXT_Buchungstext_gewaehrte_Vorschuesse {
            get {
                return ResourceManager.GetString("TXT_Buchungstext_gewaehrte_Vorschuesse", resourceCulture);
            }
        }
        
        public static string TXT_Buchungstext_Rueckzahlungen {
            get {
                return ResourceManager.GetString("TXT_Buchungstext_Rueckzahlungen", resourceCulture);
            }
        }
        
        public static string TXT_Buchungstext_wird_wie_folgt_generiert {
            get {
                return ResourceManager.GetString("TXT_Buchungstext_wird_wie_folgt_generiert", resourceCulture);
            }
        }
        
        public static string TXT_Bundesamt_Statistik {
            get {
                return ResourceManager.GetString("TXT_Bundesamt_Statistik", resourceCulture);
            }
        }
        
        public static string TXT_Bundesamt_Statistik_Lohnstrukturerhebung {
            get {
                return ResourceManager.GetString("TXT_Bundesamt_Statistik_Lohnstrukturerhebung", resourceCulture);
            }
        }
        
        public static string TXT_BUR_Verwaltung {
            get {
                return ResourceManager.GetString("TXT_BUR_Verwaltung", resourceCulture);
            }
        }
        
        public static string TXT_BURNummer {
            get {
                return ResourceManager.GetString("TXT_BURNummer", resourceCulture);
            }
        }
        
        public static string TXT_BUVAnsatz {
            get {
                return ResourceManager.GetString("TXT_BUVAnsatz", resourceCulture);
            }
        }
        
        public static string TXT_BUVAnsatzAG {
            get {
                return ResourceManager.GetString("TXT_BUVAnsatzAG", resourceCulture);
            }
        }
        
        public static string TXT_BVG {
            get {
                return ResourceManager.GetString("TXT_BVG", resourceCulture);
            }
        }
        
        public static string TXT_BVG_Aendern {
            get {
                return ResourceManager.GetString("TXT_BVG_Aendern", resourceCulture);
            }
        }
        
        public static string TXT_BVG_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_BVG_Anzeigen", resourceCulture);
            }
        }
        
        public static string TXT_BVG_Beitrag_koordinierten_Lohnes {
            get {
                return ResourceManager.GetString("TXT_BVG_Beitrag_koordinierten_Lohnes", resourceCulture);
            }
        }
        
        public static string TXT_BVG_Erfassen {
            get {
                return ResourceManager.GetString("TXT_BVG_Erfassen", resourceCulture);
            }
        }
        
        public static string TXT_BVG_Lohnmeldung {
            get {
                return ResourceManager.GetString("TXT_BVG_Lohnmeldung", resourceCulture);
            }
        }
        
        public static string TXT_BVG_Mutation {
            get {
                return ResourceManager.GetString("TXT_BVG_Mutation", resourceCulture);
            }
        }
        
        public static string TXT_BVG_Versicherer {
            get {
                return ResourceManager.GetString("TXT_BVG_Versicherer", resourceCulture);
            }
        }
        
        public static string TXT_BVG_Vorabgleich {
            get {
                return ResourceManager.GetString("TXT_BVG_Vorabgleich", resourceCulture);
            }
        }
        
        public static string TXT_BVG_Vorsorgeloesungen {
            get {
                return ResourceManager.GetString("TXT_BVG_Vorsorgeloesungen", resourceCulture);
            }
        }
        
        public static string TXT_BVGAusnahme_Grenzbetraegen {
            get {
                return ResourceManager.GetString("TXT_BVGAusnahme_Grenzbetraegen", resourceCulture);
            }
        }
        
        public static string TXT_BVGCode {
            get {
                return ResourceManager.GetString("TXT_BVGCode", resourceCulture);
            }
        }
        
        public static string TXT_BVGHoechstlohn {
            get {
                return ResourceManager.GetString("TXT_BVGHoechstlohn", resourceCulture);
            }
        }
        
        public static string TXT_BVGSonderfall {
            get {
                return ResourceManager.GetString("TXT_BVGSonderfall", resourceCulture);
            }
        }
        
        public static string TXT_CC {
            get {
                return ResourceManager.GetString("TXT_CC", resourceCulture);
            }
        }
        
        public static string TXT_CD_Rom {
            get {
                return ResourceManager.GetString("TXT_CD_Rom", resourceCulture);
            }
        }
        
        public static string TXT_Center {
            get {
                return ResourceManager.GetString("TXT_Center", resourceCulture);
            }
        }
        
        public static string TXT_CHF_in_FW {
            get {
                return ResourceManager.GetString("TXT_CHF_in_FW", resourceCulture);
            }
        }
        
        public static string TXT_Client_Zertifikat {
            get {
                return ResourceManager.GetString("TXT_Client_Zertifikat", resourceCulture);
            }
        }
        
        public static string TXT_Code {
            get {
                return ResourceManager.GetString("TXT_Code", resourceCulture);
            }
        }
        
        public static string TXT_Combuter_Bezeichnung {
            get {
                return ResourceManager.GetString("TXT_Combuter_Bezeichnung", resourceCulture);
            }
        }
        
        public static string TXT_Computer_aktivieren {
            get {
                return ResourceManager.GetString("TXT_Computer_aktivieren", resourceCulture);
            }
        }
        
        public static string TXT_Computer_Angaben_aendern {
            get {
                return ResourceManager.GetString("TXT_Computer_Angaben_aendern", resourceCulture);
            }
        }
        
        public static string TXT_Computer_Name {
            get {
                return ResourceManager.GetString("TXT_Computer_Name", resourceCulture);
            }
        }
        
        public static string TXT_Computer_zusaetzliche_Lizenz_zuweisen {
            get {
                return ResourceManager.GetString("TXT_Computer_zusaetzliche_Lizenz_zuweisen", resourceCulture);
            }
        }
        
        public static string TXT_Computerverwaltung {
            get {
                return ResourceManager.GetString("TXT_Computerverwaltung", resourceCulture);
            }
        }
        
        public static string TXT_Computerverwaltung_Titel {
            get {
                return ResourceManager.GetString("TXT_Computerverwaltung_Titel", resourceCulture);
            }
        }
        
        public static string TXT_Copyright {
            get {
                return ResourceManager.GetString("TXT_Copyright", resourceCulture);
            }
        }
        
        public static string TXT_Copyright_mit_Jahr {
            get {
                return ResourceManager.GetString("TXT_Copyright_mit_Jahr", resourceCulture);
            }
        }
        
        public static string TXT_DanbankKennwort_Muss {
            get {
                return ResourceManager.GetString("TXT_DanbankKennwort_Muss", resourceCulture);
            }
        }
        
        public static string TXT_Darstellung_Vorname_Nachname_Lohnabrechnung {
            get {
                return ResourceManager.GetString("TXT_Darstellung_Vorname_Nachname_Lohnabrechnung", resourceCulture);
            }
        }
        
        public static string TXT_Darstellungsart {
            get {
                return ResourceManager.GetString("TXT_Darstellungsart", resourceCulture);
            }
        }
        
        public static string TXT_Datei {
            get {
                return ResourceManager.GetString("TXT_Datei", resourceCulture);
            }
        }
        
        public static string TXT_Datei_Anfuegen {
            get {
                return ResourceManager.GetString("TXT_Datei_Anfuegen", resourceCulture);
            }
        }
        
        public static string TXT_Datei_suchen {
            get {
                return ResourceManager.GetString("TXT_Datei_suchen", resourceCulture);
            }
        }
        
        public static string TXT_Dateiname_Anhang {
            get {
                return ResourceManager.GetString("TXT_Dateiname_Anhang", resourceCulture);
            }
        }
        
        public static string TXT_Dateiname_Lohnabrechnung {
            get {
                return ResourceManager.GetString("TXT_Dateiname_Lohnabrechnung", resourceCulture);
            }
        }
        
        public static string TXT_Daten_aufbereiten {
            get {
                return ResourceManager.GetString("TXT_Daten_aufbereiten", resourceCulture);
            }
        }
        
        public static string TXT_Daten_erfolgreich_gespeichert {
            get {
                return ResourceManager.GetString("TXT_Daten_erfolgreich_gespeichert", resourceCulture);
            }
        }
        
        public static string TXT_Daten_erfolgreich_verarbeitet_fertigstellen {
            get {
                return ResourceManager.GetString("TXT_Daten_erfolgreich_verarbeitet_fertigstellen", resourceCulture);
            }
        }
        
        public static string TXT_Daten_erhalten {
            get {
                return ResourceManager.GetString("TXT_Daten_erhalten", resourceCulture);
            }
        }
        
        public static string TXT_Daten_externer_Quelle_importieren {
            get {
                return ResourceManager.GetString("TXT_Daten_externer_Quelle_importieren", resourceCulture);
            }
        }
        
        public static string TXT_Daten_speichern {
            get {
                return ResourceManager.GetString("TXT_Daten_speichern", resourceCulture);
            }
        }
        
        public static string TXT_Daten_Uebermitteln {
            get {
                return ResourceManager.GetString("TXT_Daten_Uebermitteln", resourceCulture);
            }
        }
        
        public static string TXT_Daten_werden_verarbeitet_und_eingelesen {
            get {
                return ResourceManager.GetString("TXT_Daten_werden_verarbeitet_und_eingelesen", resourceCulture);
            }
        }
        
        public static string TXT_Datenaufbereitung_starten {
            get {
                return ResourceManager.GetString("TXT_Datenaufbereitung_starten", resourceCulture);
            }
        }
        
        public static string TXT_Datenbank {
            get {
                return ResourceManager.GetString("TXT_Datenbank", resourceCulture);
            }
        }
        
        public static string TXT_Datenbank_Mandant_Erstellen_Nachfuehren {
            get {
                return ResourceManager.GetString("TXT_Datenbank_Mandant_Erstellen_Nachfuehren", resourceCulture);
            }
        }
    }
}
