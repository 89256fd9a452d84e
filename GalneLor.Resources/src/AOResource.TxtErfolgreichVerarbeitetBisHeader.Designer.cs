namespace GalneLor.Resources.Resources {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw..
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    public partial class AOResource {

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erfolgreich verarbeitet ähnelt.
        /// </summary>
        public static string TXT_Erfolgreich_verarbeitet {
            get {
                return ResourceManager.GetString("TXT_Erfolgreich_verarbeitet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erfolgte Rückzahlungen ähnelt.
        /// </summary>
        public static string TXT_Erfolgte_Rückzahlungen {
            get {
                return ResourceManager.GetString("TXT_Erfolgte_Rückzahlungen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ergänzen ähnelt.
        /// </summary>
        public static string TXT_ergaenzen {
            get {
                return ResourceManager.GetString("TXT_ergaenzen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ergänzende Infos zur Quellensteuerberechnung ähnelt.
        /// </summary>
        public static string TXT_Ergaenzende_Infos_zur_Quellensteuerberechnung {
            get {
                return ResourceManager.GetString("TXT_Ergaenzende_Infos_zur_Quellensteuerberechnung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ergänzende Angaben ähnelt.
        /// </summary>
        public static string TXT_ErgaenzendeAngaben {
            get {
                return ResourceManager.GetString("TXT_ErgaenzendeAngaben", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erledigt ähnelt.
        /// </summary>
        public static string TXT_Erledigt {
            get {
                return ResourceManager.GetString("TXT_Erledigt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erledigt, nicht in GalneLor-Fibu verbucht ähnelt.
        /// </summary>
        public static string TXT_Erledigt_nicht_In_GalneLor_Fibu_verbucht {
            get {
                return ResourceManager.GetString("TXT_Erledigt_nicht_In_GalneLor_Fibu_verbucht", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erledigte Auszahlungen ohne Zahlungsauftrag ähnelt.
        /// </summary>
        public static string TXT_Erledigte_Auszahlungen_ohne_Zahlungsauftrag {
            get {
                return ResourceManager.GetString("TXT_Erledigte_Auszahlungen_ohne_Zahlungsauftrag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erledigte Auszahlungen ohne Zahlweg ähnelt.
        /// </summary>
        public static string TXT_Erledigte_Auszahlungen_ohne_Zahlweg {
            get {
                return ResourceManager.GetString("TXT_Erledigte_Auszahlungen_ohne_Zahlweg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erledigte Barauszahlungen ähnelt.
        /// </summary>
        public static string TXT_Erledigte_Barauszahlungen {
            get {
                return ResourceManager.GetString("TXT_Erledigte_Barauszahlungen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erledigte Zahlungsauftraege ähnelt.
        /// </summary>
        public static string TXT_Erledigte_Zahlungsauftraege {
            get {
                return ResourceManager.GetString("TXT_Erledigte_Zahlungsauftraege", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erledigter Zahlungsauftrag ähnelt.
        /// </summary>
        public static string TXT_Erledigter_Zahlungsauftrag {
            get {
                return ResourceManager.GetString("TXT_Erledigter_Zahlungsauftrag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ermittelt anhand Arbeitsort ähnelt.
        /// </summary>
        public static string TXT_ermittelt_anhand_Arbeitsort {
            get {
                return ResourceManager.GetString("TXT_ermittelt_anhand_Arbeitsort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erneute Statusabfrage Erforderlich ähnelt.
        /// </summary>
        public static string TXT_Erneute_Statusabfrage_Erforderlich {
            get {
                return ResourceManager.GetString("TXT_Erneute_Statusabfrage_Erforderlich", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erneut Neues Kennwort ähnelt.
        /// </summary>
        public static string TXT_ErneutNeuesKennwort {
            get {
                return ResourceManager.GetString("TXT_ErneutNeuesKennwort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erreichbarkeit ähnelt.
        /// </summary>
        public static string TXT_Erreichbarkeit {
            get {
                return ResourceManager.GetString("TXT_Erreichbarkeit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erreichbarkeit Distributor überprüfen ähnelt.
        /// </summary>
        public static string TXT_Erreichbarkeit_Distributor_ueberpruefen {
            get {
                return ResourceManager.GetString("TXT_Erreichbarkeit_Distributor_ueberpruefen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ersatz ähnelt.
        /// </summary>
        public static string TXT_Ersatz {
            get {
                return ResourceManager.GetString("TXT_Ersatz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ErsatzMeldung ähnelt.
        /// </summary>
        public static string TXT_Ersatzmeldung {
            get {
                return ResourceManager.GetString("TXT_Ersatzmeldung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ersatzmeldung für Jahreslohnmeldung ähnelt.
        /// </summary>
        public static string TXT_Ersatzmeldung_fuer_Jahreslohnmeldung {
            get {
                return ResourceManager.GetString("TXT_Ersatzmeldung_fuer_Jahreslohnmeldung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ersatzmeldung für Monatsmeldung ähnelt.
        /// </summary>
        public static string TXT_Ersatzmeldung_fuer_Monatsmeldung {
            get {
                return ResourceManager.GetString("TXT_Ersatzmeldung_fuer_Monatsmeldung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ersatzmeldung vom ähnelt.
        /// </summary>
        public static string TXT_Ersatzmeldung_Vom {
            get {
                return ResourceManager.GetString("TXT_Ersatzmeldung_Vom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ersatzmeldung zur Jahreslohnmeldung vom ähnelt.
        /// </summary>
        public static string TXT_Ersatzmeldung_Zur_Jahreslohnmeldung_Vom {
            get {
                return ResourceManager.GetString("TXT_Ersatzmeldung_Zur_Jahreslohnmeldung_Vom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ersatzmeldung zur Monatsmeldung vom ähnelt.
        /// </summary>
        public static string TXT_Ersatzmeldung_Zur_Monatsmeldung_Vom {
            get {
                return ResourceManager.GetString("TXT_Ersatzmeldung_Zur_Monatsmeldung_Vom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erst Nach Beendigung Arbeitsverhaeltnis ähnelt.
        /// </summary>
        public static string TXT_Erst_Nach_Beendigung_Arbeitsverhaeltnis {
            get {
                return ResourceManager.GetString("TXT_Erst_Nach_Beendigung_Arbeitsverhaeltnis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erstelldatum ähnelt.
        /// </summary>
        public static string TXT_Erstelldatum {
            get {
                return ResourceManager.GetString("TXT_Erstelldatum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erstellt ähnelt.
        /// </summary>
        public static string TXT_Erstellt {
            get {
                return ResourceManager.GetString("TXT_Erstellt", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erstellungsdatum ähnelt.
        /// </summary>
        public static string TXT_Erstellungsdatum {
            get {
                return ResourceManager.GetString("TXT_Erstellungsdatum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erwartete Verfügbarkeit ähnelt.
        /// </summary>
        public static string TXT_Erwartete_Verfuegbarkeit {
            get {
                return ResourceManager.GetString("TXT_Erwartete_Verfuegbarkeit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erweiterte Einstellungen ähnelt.
        /// </summary>
        public static string TXT_Erweiterte_Einstellungen {
            get {
                return ResourceManager.GetString("TXT_Erweiterte_Einstellungen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es stehen Kontenplaene import bereit ähnelt.
        /// </summary>
        public static string TXT_Es_stehen_Kontenplaene_import_bereit {
            get {
                return ResourceManager.GetString("TXT_Es_stehen_Kontenplaene_import_bereit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es stehen verschiedene Vorlagen zur Verfuegung ähnelt.
        /// </summary>
        public static string TXT_Es_stehen_verschiedene_Vorlagen_zur_Verfuegung {
            get {
                return ResourceManager.GetString("TXT_Es_stehen_verschiedene_Vorlagen_zur_Verfuegung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es steht Kontenplan import bereit ähnelt.
        /// </summary>
        public static string TXT_Es_steht_Kontenplan_import_bereit {
            get {
                return ResourceManager.GetString("TXT_Es_steht_Kontenplan_import_bereit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es wird eine Zahl mit 2 Nachkommastellen erwartet ähnelt.
        /// </summary>
        public static string TXT_Es_wird_eine_Zahl_2_Nachkommastellen_erwartet {
            get {
                return ResourceManager.GetString("TXT_Es_wird_eine_Zahl_2_Nachkommastellen_erwartet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ESTV-Quellensteuer ähnelt.
        /// </summary>
        public static string TXT_ESTV_Quellensteuer {
            get {
                return ResourceManager.GetString("TXT_ESTV_Quellensteuer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Export nach Excel ähnelt.
        /// </summary>
        public static string TXT_Export_nach_Excel {
            get {
                return ResourceManager.GetString("TXT_Export_nach_Excel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fälligam ähnelt.
        /// </summary>
        public static string TXT_FaelligAm {
            get {
                return ResourceManager.GetString("TXT_FaelligAm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK ähnelt.
        /// </summary>
        public static string TXT_FAK {
            get {
                return ResourceManager.GetString("TXT_FAK", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAKAendern ähnelt.
        /// </summary>
        public static string TXT_FAK_Aendern {
            get {
                return ResourceManager.GetString("TXT_FAK_Aendern", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK anzeigen ähnelt.
        /// </summary>
        public static string TXT_FAK_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_FAK_Anzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK: Beitrag Arbeitnehmer Beteiligt ähnelt.
        /// </summary>
        public static string TXT_FAK_Beitrag_Arbeitnehmer_Beteiligt {
            get {
                return ResourceManager.GetString("TXT_FAK_Beitrag_Arbeitnehmer_Beteiligt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK erfassen ähnelt.
        /// </summary>
        public static string TXT_FAK_Erfassen {
            get {
                return ResourceManager.GetString("TXT_FAK_Erfassen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK: Sonderfall ähnelt.
        /// </summary>
        public static string TXT_FAK_Sonderfall {
            get {
                return ResourceManager.GetString("TXT_FAK_Sonderfall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK Versicherer ähnelt.
        /// </summary>
        public static string TXT_FAK_Versicherer {
            get {
                return ResourceManager.GetString("TXT_FAK_Versicherer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK: Ansatz Aendern ähnelt.
        /// </summary>
        public static string TXT_FAKAnsatz_Aendern {
            get {
                return ResourceManager.GetString("TXT_FAKAnsatz_Aendern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK: Ansatz anzeigen ähnelt.
        /// </summary>
        public static string TXT_FAKAnsatz_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_FAKAnsatz_Anzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK: Ansatz erfassen ähnelt.
        /// </summary>
        public static string TXT_FAKAnsatz_Erfassen {
            get {
                return ResourceManager.GetString("TXT_FAKAnsatz_Erfassen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAKBeitraege ähnelt.
        /// </summary>
        public static string TXT_FAKBeitraege {
            get {
                return ResourceManager.GetString("TXT_FAKBeitraege", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK Nr. ähnelt.
        /// </summary>
        public static string TXT_FAKNr {
            get {
                return ResourceManager.GetString("TXT_FAKNr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK: Faktor ähnelt.
        /// </summary>
        public static string TXT_Faktor {
            get {
                return ResourceManager.GetString("TXT_Faktor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK: Faktor für Vorkommnisse im Jahr ähnelt.
        /// </summary>
        public static string TXT_FaktorVorkommnisseJahr {
            get {
                return ResourceManager.GetString("TXT_FaktorVorkommnisseJahr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK Faktur ähnelt.
        /// </summary>
        public static string TXT_Faktura {
            get {
                return ResourceManager.GetString("TXT_Faktura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK Fakturierung ähnelt.
        /// </summary>
        public static string TXT_Fakturierung {
            get {
                return ResourceManager.GetString("TXT_Fakturierung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK: Zulagen Pro Rata ähnelt.
        /// </summary>
        public static string TXT_FAKZulagen_ProRata {
            get {
                return ResourceManager.GetString("TXT_FAKZulagen_ProRata", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK Zulagen ProRata berechnen ähnelt.
        /// </summary>
        public static string TXT_FAKZulagen_ProRata_Berechnen {
            get {
                return ResourceManager.GetString("TXT_FAKZulagen_ProRata_Berechnen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Familie ähnelt.
        /// </summary>
        public static string TXT_Familie {
            get {
                return ResourceManager.GetString("TXT_Familie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Familienausgleichskassen ähnelt.
        /// </summary>
        public static string TXT_Familienausgleichskassen {
            get {
                return ResourceManager.GetString("TXT_Familienausgleichskassen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Familienstatus ähnelt.
        /// </summary>
        public static string TXT_Familienstatus {
            get {
                return ResourceManager.GetString("TXT_Familienstatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Familienzulagen ähnelt.
        /// </summary>
        public static string TXT_Familienzulagen {
            get {
                return ResourceManager.GetString("TXT_Familienzulagen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fax ähnelt.
        /// </summary>
        public static string TXT_Fax {
            get {
                return ResourceManager.GetString("TXT_Fax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Februar ähnelt.
        /// </summary>
        public static string TXT_Februar {
            get {
                return ResourceManager.GetString("TXT_Februar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehlende Freigabe ähnelt.
        /// </summary>
        public static string TXT_Fehlende_Freigabe {
            get {
                return ResourceManager.GetString("TXT_Fehlende_Freigabe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehler ähnelt.
        /// </summary>
        public static string TXT_Fehler {
            get {
                return ResourceManager.GetString("TXT_Fehler", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehler beim aktivieren Lizenz ähnelt.
        /// </summary>
        public static string TXT_Fehler_beim_aktivieren_Lizenz {
            get {
                return ResourceManager.GetString("TXT_Fehler_beim_aktivieren_Lizenz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehler beim speichern ähnelt.
        /// </summary>
        public static string TXT_Fehler_beim_speichern {
            get {
                return ResourceManager.GetString("TXT_Fehler_beim_speichern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehler Kontext ähnelt.
        /// </summary>
        public static string TXT_Fehler_Kontext {
            get {
                return ResourceManager.GetString("TXT_Fehler_Kontext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehler und Meldungen anzeigen ähnelt.
        /// </summary>
        public static string TXT_Fehler_Meldungen_anzeigen {
            get {
                return ResourceManager.GetString("TXT_Fehler_Meldungen_anzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehlerdetail ähnelt.
        /// </summary>
        public static string TXT_Fehlerdetail {
            get {
                return ResourceManager.GetString("TXT_Fehlerdetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehlerhafte Mitarbeiter nicht berücksichtigen ähnelt.
        /// </summary>
        public static string TXT_Fehlerhafte_Mitarbeiter_nicht_beruecksichtigen {
            get {
                return ResourceManager.GetString("TXT_Fehlerhafte_Mitarbeiter_nicht_beruecksichtigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehlerinformation Empfänger ähnelt.
        /// </summary>
        public static string TXT_Fehlerinformation_Empfaenger {
            get {
                return ResourceManager.GetString("TXT_Fehlerinformation_Empfaenger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehlerliste ähnelt.
        /// </summary>
        public static string TXT_Fehlerliste {
            get {
                return ResourceManager.GetString("TXT_Fehlerliste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fehlermeldung ähnelt.
        /// </summary>
        public static string TXT_Fehlermeldung {
            get {
                return ResourceManager.GetString("TXT_Fehlermeldung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Feiertagsentschaedigung ähnelt.
        /// </summary>
        public static string TXT_Feiertagsentschaedigung {
            get {
                return ResourceManager.GetString("TXT_Feiertagsentschaedigung", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fensterdarstellung ähnelt.
        /// </summary>
        public static string TXT_Fensterdarstellung {
            get {
                return ResourceManager.GetString("TXT_Fensterdarstellung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ferienentschaedigung ähnelt.
        /// </summary>
        public static string TXT_Ferienentschaedigung {
            get {
                return ResourceManager.GetString("TXT_Ferienentschaedigung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ferientage ähnelt.
        /// </summary>
        public static string TXT_Ferientage {
            get {
                return ResourceManager.GetString("TXT_Ferientage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fernwartungssoftware ähnelt.
        /// </summary>
        public static string TXT_Fernwartungssoftware {
            get {
                return ResourceManager.GetString("TXT_Fernwartungssoftware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fernwartungssoftware Fentenia ähnelt.
        /// </summary>
        public static string TXT_Fernwartungssoftware_Fentenia {
            get {
                return ResourceManager.GetString("TXT_Fernwartungssoftware_Fentenia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fibu ähnelt.
        /// </summary>
        public static string TXT_Fibu {
            get {
                return ResourceManager.GetString("TXT_Fibu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fibu: Datenaustauch Geschäftsjahr ähnelt.
        /// </summary>
        public static string TXT_Fibu_Datenaustausch_Geschaeftsjahr {
            get {
                return ResourceManager.GetString("TXT_Fibu_Datenaustausch_Geschaeftsjahr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fibu: Durchlaufkonto ähnelt.
        /// </summary>
        public static string TXT_Fibu_Durchlaufkonto {
            get {
                return ResourceManager.GetString("TXT_Fibu_Durchlaufkonto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fibu: Konto ähnelt.
        /// </summary>
        public static string TXT_FIBUKonto {
            get {
                return ResourceManager.GetString("TXT_FIBUKonto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fibu: Verknüpfung ähnelt.
        /// </summary>
        public static string TXT_FibuVerknuepfung {
            get {
                return ResourceManager.GetString("TXT_FibuVerknuepfung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Filter ähnelt.
        /// </summary>
        public static string TXT_Filter {
            get {
                return ResourceManager.GetString("TXT_Filter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Finanzinstitut ähnelt.
        /// </summary>
        public static string TXT_Finanzinstitut {
            get {
                return ResourceManager.GetString("TXT_Finanzinstitut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Finanzinstitut Begünstigten ähnelt.
        /// </summary>
        public static string TXT_Finanzinstitut_Beguenstigten {
            get {
                return ResourceManager.GetString("TXT_Finanzinstitut_Beguenstigten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK: Finanzinstitut Vertrag Ändern ähnelt.
        /// </summary>
        public static string TXT_Finanzinstitut_Vertrag_Aendern {
            get {
                return ResourceManager.GetString("TXT_Finanzinstitut_Vertrag_Aendern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK: Finanzinstitut Vertrag anzeigen ähnelt.
        /// </summary>
        public static string TXT_Finanzinstitut_Vertrag_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_Finanzinstitut_Vertrag_Anzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK: Finanzinstitut Vertrag erfassen ähnelt.
        /// </summary>
        public static string TXT_Finanzinstitut_Vertrag_Erfassen {
            get {
                return ResourceManager.GetString("TXT_Finanzinstitut_Vertrag_Erfassen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK: Finanzinstitut Vertrag Loeschen ähnelt.
        /// </summary>
        public static string TXT_Finanzinstitut_Vertrag_Loeschen {
            get {
                return ResourceManager.GetString("TXT_Finanzinstitut_Vertrag_Loeschen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fingerabdruck des Computers vor der Aktivierung in Zwischenablage kopieren ähnelt.
        /// </summary>
        public static string TXT_Fingerabdruck_Computer_Zwischenablage_kopieren {
            get {
                return ResourceManager.GetString("TXT_Fingerabdruck_Computer_Zwischenablage_kopieren", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fingerabdruck ähnelt.
        /// </summary>
        public static string TXT_Fingerprint {
            get {
                return ResourceManager.GetString("TXT_Fingerprint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fingerabdruck des zu aktivierenden Computers ähnelt.
        /// </summary>
        public static string TXT_Fingerprint_des_zu_aktivierenden_Computers {
            get {
                return ResourceManager.GetString("TXT_Fingerprint_des_zu_aktivierenden_Computers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Firmendetails ähnelt.
        /// </summary>
        public static string TXT_Firmendetails {
            get {
                return ResourceManager.GetString("TXT_Firmendetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Firmendetails: Zusatzregister erfassen ähnelt.
        /// </summary>
        public static string TXT_Firmendetails_Zusatzregister_erfassen {
            get {
                return ResourceManager.GetString("TXT_Firmendetails_Zusatzregister_erfassen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK: Firmenname ähnelt.
        /// </summary>
        public static string TXT_Firmenname {
            get {
                return ResourceManager.GetString("TXT_Firmenname", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fix veinbarte Lohnsumme ähnelt.
        /// </summary>
        public static string TXT_Fix_veinbarte_Lohnsumme {
            get {
                return ResourceManager.GetString("TXT_Fix_veinbarte_Lohnsumme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fixe Lohnsumme ähnelt.
        /// </summary>
        public static string TXT_Fixe_Lohnsumme {
            get {
                return ResourceManager.GetString("TXT_Fixe_Lohnsumme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fixer BVGBeitrag/Monat ähnelt.
        /// </summary>
        public static string TXT_Fixer_BVGBeitrag_Monat {
            get {
                return ResourceManager.GetString("TXT_Fixer_BVGBeitrag_Monat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Folgende Gruende KSTV melden ähnelt.
        /// </summary>
        public static string TXT_Folgende_Gruende_KSTV_melden {
            get {
                return ResourceManager.GetString("TXT_Folgende_Gruende_KSTV_melden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Folgende Kontenplaene stehen Import bereit ähnelt.
        /// </summary>
        public static string TXT_Folgende_Kontenplaene_stehen_Import_bereit {
            get {
                return ResourceManager.GetString("TXT_Folgende_Kontenplaene_stehen_Import_bereit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Folgende Module wurde aktiviert ähnelt.
        /// </summary>
        public static string TXT_Folgende_Module_wurde_aktiviert {
            get {
                return ResourceManager.GetString("TXT_Folgende_Module_wurde_aktiviert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Foto ähnelt.
        /// </summary>
        public static string TXT_Foto {
            get {
                return ResourceManager.GetString("TXT_Foto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Foto 90 Grad links drehen ähnelt.
        /// </summary>
        public static string TXT_Foto_90_Grad_links_drehen {
            get {
                return ResourceManager.GetString("TXT_Foto_90_Grad_links_drehen", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Foto90GradRechtsDrehen ähnelt.
        /// </summary>
        public static string TXT_Foto_90_Grad_rechts_drehen {
            get {
                return ResourceManager.GetString("TXT_Foto_90_Grad_rechts_drehen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fr ähnelt.
        /// </summary>
        public static string TXT_Fr {
            get {
                return ResourceManager.GetString("TXT_Fr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Frage ähnelt.
        /// </summary>
        public static string TXT_Frage {
            get {
                return ResourceManager.GetString("TXT_Frage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Französisch ähnelt.
        /// </summary>
        public static string TXT_Franzoesisch {
            get {
                return ResourceManager.GetString("TXT_Franzoesisch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Frau ähnelt.
        /// </summary>
        public static string TXT_Frau {
            get {
                return ResourceManager.GetString("TXT_Frau", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FrauAb ähnelt.
        /// </summary>
        public static string TXT_FrauAb {
            get {
                return ResourceManager.GetString("TXT_FrauAb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FrauBis ähnelt.
        /// </summary>
        public static string TXT_FrauBis {
            get {
                return ResourceManager.GetString("TXT_FrauBis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK: Frauen ähnelt.
        /// </summary>
        public static string TXT_Frauen {
            get {
                return ResourceManager.GetString("TXT_Frauen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FreibetragProJahr ähnelt.
        /// </summary>
        public static string TXT_FreibetragProJahr {
            get {
                return ResourceManager.GetString("TXT_FreibetragProJahr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Freie Textfelder Angaben Lohnabrechnung ähnelt.
        /// </summary>
        public static string TXT_Freie_Textfelder_Angaben_Lohnabrechnung {
            get {
                return ResourceManager.GetString("TXT_Freie_Textfelder_Angaben_Lohnabrechnung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Freier Text ähnelt.
        /// </summary>
        public static string TXT_Freier_Text {
            get {
                return ResourceManager.GetString("TXT_Freier_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Freier Text Auszahlung Lohn ähnelt.
        /// </summary>
        public static string TXT_Freier_Text_Auszahlung_Lohn {
            get {
                return ResourceManager.GetString("TXT_Freier_Text_Auszahlung_Lohn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Freier Text Auszahlung Vorschuss ähnelt.
        /// </summary>
        public static string TXT_Freier_Text_Auszahlung_Vorschuss {
            get {
                return ResourceManager.GetString("TXT_Freier_Text_Auszahlung_Vorschuss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Freier Text Rueckzahlung ähnelt.
        /// </summary>
        public static string TXT_Freier_Text_Rueckzahlung {
            get {
                return ResourceManager.GetString("TXT_Freier_Text_Rueckzahlung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Freier Text1 ähnelt.
        /// </summary>
        public static string TXT_Freier_Text1 {
            get {
                return ResourceManager.GetString("TXT_Freier_Text1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Freier Text2 ähnelt.
        /// </summary>
        public static string TXT_Freier_Text2 {
            get {
                return ResourceManager.GetString("TXT_Freier_Text2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FreierText01 ähnelt.
        /// </summary>
        public static string TXT_FreierText01 {
            get {
                return ResourceManager.GetString("TXT_FreierText01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FreierText02 ähnelt.
        /// </summary>
        public static string TXT_FreierText02 {
            get {
                return ResourceManager.GetString("TXT_FreierText02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Freigabe bis ähnelt.
        /// </summary>
        public static string TXT_Freigabe_bis {
            get {
                return ResourceManager.GetString("TXT_Freigabe_bis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Freigabe Fehlt ähnelt.
        /// </summary>
        public static string TXT_Freigabe_Fehlt {
            get {
                return ResourceManager.GetString("TXT_Freigabe_Fehlt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Freiwillige Kirchensteuer ähnelt.
        /// </summary>
        public static string TXT_Freiwilige_Kirchensteuer {
            get {
                return ResourceManager.GetString("TXT_Freiwilige_Kirchensteuer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FreiwilligeKirchensteuer ähnelt.
        /// </summary>
        public static string TXT_Freiwillige_Kirchensteuer {
            get {
                return ResourceManager.GetString("TXT_Freiwillige_Kirchensteuer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fremdwaehrungen ähnelt.
        /// </summary>
        public static string TXT_Fremdwaehrungen {
            get {
                return ResourceManager.GetString("TXT_Fremdwaehrungen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Freundliche Gruesse ähnelt.
        /// </summary>
        public static string TXT_Freundliche_Gruesse {
            get {
                return ResourceManager.GetString("TXT_Freundliche_Gruesse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK: für Kinder über x Jahre ähnelt.
        /// </summary>
        public static string TXT_fuer_Kinder_ueber {
            get {
                return ResourceManager.GetString("TXT_fuer_Kinder_ueber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Für welchen Kanton sollen Lohnausweise erstellt werden ähnelt.
        /// </summary>
        public static string TXT_Fuer_welchen_Kanton_Lohnausweise_erstellt {
            get {
                return ResourceManager.GetString("TXT_Fuer_welchen_Kanton_Lohnausweise_erstellt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK: Für Basisart ähnelt.
        /// </summary>
        public static string TXT_FuerBasisart {
            get {
                return ResourceManager.GetString("TXT_FuerBasisart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK: Für die ersten ähnelt.
        /// </summary>
        public static string TXT_FuerDieErsten {
            get {
                return ResourceManager.GetString("TXT_FuerDieErsten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK: Für Totalzeile ähnelt.
        /// </summary>
        public static string TXT_FuerTotalzeile {
            get {
                return ResourceManager.GetString("TXT_FuerTotalzeile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK: Für Versicherung ähnelt.
        /// </summary>
        public static string TXT_FuerVersicherung {
            get {
                return ResourceManager.GetString("TXT_FuerVersicherung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Funktionstests ähnelt.
        /// </summary>
        public static string TXT_Funktionstests {
            get {
                return ResourceManager.GetString("TXT_Funktionstests", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FW in CHF ähnelt.
        /// </summary>
        public static string TXT_FW_in_CHF {
            get {
                return ResourceManager.GetString("TXT_FW_in_CHF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gebuehrenregeleung ähnelt.
        /// </summary>
        public static string TXT_Gebuehrenregeleung {
            get {
                return ResourceManager.GetString("TXT_Gebuehrenregeleung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Geburtsdatum ähnelt.
        /// </summary>
        public static string TXT_Geburtsdatum {
            get {
                return ResourceManager.GetString("TXT_Geburtsdatum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gekuerzte Werte ähnelt.
        /// </summary>
        public static string TXT_Gekuerzte_Werte {
            get {
                return ResourceManager.GetString("TXT_Gekuerzte_Werte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK: Gemeinde ähnelt.
        /// </summary>
        public static string TXT_Gemeinde {
            get {
                return ResourceManager.GetString("TXT_Gemeinde", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gemeinde-Nr. ähnelt.
        /// </summary>
        public static string TXT_Gemeinde_Nr {
            get {
                return ResourceManager.GetString("TXT_Gemeinde_Nr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gemittelter Stundensatz ähnelt.
        /// </summary>
        public static string TXT_Gemittelter_Stundensatz {
            get {
                return ResourceManager.GetString("TXT_Gemittelter_Stundensatz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Genehmigt per ähnelt.
        /// </summary>
        public static string TXT_GenehmigtPer {
            get {
                return ResourceManager.GetString("TXT_GenehmigtPer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Generierte Buchungsbelge ähnelt.
        /// </summary>
        public static string TXT_Generierte_Buchungsbelge {
            get {
                return ResourceManager.GetString("TXT_Generierte_Buchungsbelge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Geplante Rückzahlungen ähnelt.
        /// </summary>
        public static string TXT_Geplante_Rückzahlungen {
            get {
                return ResourceManager.GetString("TXT_Geplante_Rückzahlungen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gesamter Betrag für den Lohnlauf muss zurückgezahlt werden ähnelt.
        /// </summary>
        public static string TXT_Gesamter_Betrag_Lohnlauf_rueckzahlen {
            get {
                return ResourceManager.GetString("TXT_Gesamter_Betrag_Lohnlauf_rueckzahlen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Geschaeft ähnelt.
        /// </summary>
        public static string TXT_Geschaeft {
            get {
                return ResourceManager.GetString("TXT_Geschaeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Geschaeftswagen pro Monat ähnelt.
        /// </summary>
        public static string TXT_GeschaeftswagenProMonat {
            get {
                return ResourceManager.GetString("TXT_GeschaeftswagenProMonat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Geschaeftswagen Veranlagungsverfahren ähnelt.
        /// </summary>
        public static string TXT_GeschaeftswagenVeranlagungsverfahren {
            get {
                return ResourceManager.GetString("TXT_GeschaeftswagenVeranlagungsverfahren", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK: Geschlecht ähnelt.
        /// </summary>
        public static string TXT_Geschlecht {
            get {
                return ResourceManager.GetString("TXT_Geschlecht", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK: Geschlecht anpassen ähnelt.
        /// </summary>
        public static string TXT_GeschlechtAnpassen {
            get {
                return ResourceManager.GetString("TXT_GeschlechtAnpassen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Geschuldete QST ähnelt.
        /// </summary>
        public static string TXT_Geschuldete_QST {
            get {
                return ResourceManager.GetString("TXT_Geschuldete_QST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gesperrt, QST Lohnabrechnugen für das Kalenderjahr ähnelt.
        /// </summary>
        public static string TXT_Gesperrt_QST_Lohnabrechnugen_Kalenderjahr {
            get {
                return ResourceManager.GetString("TXT_Gesperrt_QST_Lohnabrechnugen_Kalenderjahr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die GesperrteMitarbeiteroptioen ähnelt.
        /// </summary>
        public static string TXT_GesperrteMitarbeiteroptioen {
            get {
                return ResourceManager.GetString("TXT_GesperrteMitarbeiteroptioen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gewählte Kategorie ähnelt.
        /// </summary>
        public static string TXT_Gewaehlte_Kategorie {
            get {
                return ResourceManager.GetString("TXT_Gewaehlte_Kategorie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gewähre Vorschüsse für Lohnabrechnung ähnelt.
        /// </summary>
        public static string TXT_Gewaehrte_Vorschuesse {
            get {
                return ResourceManager.GetString("TXT_Gewaehrte_Vorschuesse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK: Gleiche Adresse Mitarbeiter ähnelt.
        /// </summary>
        public static string TXT_GleicheAdresse_Mitarbeiter {
            get {
                return ResourceManager.GetString("TXT_GleicheAdresse_Mitarbeiter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Grndlagen QST Korrektur ähnelt.
        /// </summary>
        public static string TXT_Grndlagen_QST_Korrektur {
            get {
                return ResourceManager.GetString("TXT_Grndlagen_QST_Korrektur", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gruende ähnelt.
        /// </summary>
        public static string TXT_Gruende {
            get {
                return ResourceManager.GetString("TXT_Gruende", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gruende Korrektur ähnelt.
        /// </summary>
        public static string TXT_Gruende_Korrektur {
            get {
                return ResourceManager.GetString("TXT_Gruende_Korrektur", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK: Grund ähnelt.
        /// </summary>
        public static string TXT_Grund {
            get {
                return ResourceManager.GetString("TXT_Grund", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Grund für die Erfassung/Mutation der Quellensteuerdaten im AO-Personal ähnelt.
        /// </summary>
        public static string TXT_Grund_Erfassung_Mutation_QST_Stammdaten {
            get {
                return ResourceManager.GetString("TXT_Grund_Erfassung_Mutation_QST_Stammdaten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Grunddaten ähnelt.
        /// </summary>
        public static string TXT_Grunddaten {
            get {
                return ResourceManager.GetString("TXT_Grunddaten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Grunddaten: Adresse/Personalien/Kinderzulagen/Auszahlung ähnelt.
        /// </summary>
        public static string TXT_Grunddaten_Adresse_Personalien_Kinderzulagen_Auszahlung {
            get {
                return ResourceManager.GetString("TXT_Grunddaten_Adresse_Personalien_Kinderzulagen_Auszahlung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Grundlagen ähnelt.
        /// </summary>
        public static string TXT_Grundlagen {
            get {
                return ResourceManager.GetString("TXT_Grundlagen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FAK: Grundlagen erfassen ähnelt.
        /// </summary>
        public static string TXT_Grundlagen_Erfassen {
            get {
                return ResourceManager.GetString("TXT_Grundlagen_Erfassen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Grundlohndaten ähnelt.
        /// </summary>
        public static string TXT_Grundlohndaten {
            get {
                return ResourceManager.GetString("TXT_Grundlohndaten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gruppe ähnelt.
        /// </summary>
        public static string TXT_Gruppe {
            get {
                return ResourceManager.GetString("TXT_Gruppe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gruppe ändern ähnelt.
        /// </summary>
        public static string TXT_Gruppe_Aendern {
            get {
                return ResourceManager.GetString("TXT_Gruppe_Aendern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gruppe anzeigen ähnelt.
        /// </summary>
        public static string TXT_Gruppe_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_Gruppe_Anzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gruppe erfassen ähnelt.
        /// </summary>
        public static string TXT_Gruppe_Erfassen {
            get {
                return ResourceManager.GetString("TXT_Gruppe_Erfassen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gruppe: Satzbestimmung ähnelt.
        /// </summary>
        public static string TXT_Gruppe_Satzbestimmung {
            get {
                return ResourceManager.GetString("TXT_Gruppe_Satzbestimmung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gruppenverwaltung ähnelt.
        /// </summary>
        public static string TXT_Gruppenverwaltung {
            get {
                return ResourceManager.GetString("TXT_Gruppenverwaltung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die gueltig ab ähnelt.
        /// </summary>
        public static string TXT_gueltig_ab {
            get {
                return ResourceManager.GetString("TXT_gueltig_ab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die GueltigAb ähnelt.
        /// </summary>
        public static string TXT_GueltigAb {
            get {
                return ResourceManager.GetString("TXT_GueltigAb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Haben Konto ähnelt.
        /// </summary>
        public static string TXT_Haben_Konto {
            get {
                return ResourceManager.GetString("TXT_Haben_Konto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hauptsprache ähnelt.
        /// </summary>
        public static string TXT_Hauptsprache {
            get {
                return ResourceManager.GetString("TXT_Hauptsprache", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die GalneLor-Fibu - Kontenplan Import ähnelt.
        /// </summary>
        public static string TXT_Header_GalneLor_Fibu_Kontenplan_Import {
            get {
                return ResourceManager.GetString("TXT_Header_GalneLor_Fibu_Kontenplan_Import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die GalneLor-Fibu - Kontenplan Import - Validierung ähnelt.
        /// </summary>
        public static string TXT_Header_GalneLor_Fibu_Kontenplan_Import_Validierung {
            get {
                return ResourceManager.GetString("TXT_Header_GalneLor_Fibu_Kontenplan_Import_Validierung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die GalneLor-Fibu - Kontenplan Import - Verarbeitung ähnelt.
        /// </summary>
        public static string TXT_Header_GalneLor_Fibu_Kontenplan_Import_Verarbeitung {
            get {
                return ResourceManager.GetString("TXT_Header_GalneLor_Fibu_Kontenplan_Import_Verarbeitung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die GalneLor-Fibu - Detaillierungsgrad für Lohnbuchungen ähnelt.
        /// </summary>
        public static string TXT_Header_Detaillierungsgrad_GalneLor_Fibu {
            get {
                return ResourceManager.GetString("TXT_Header_Detaillierungsgrad_GalneLor_Fibu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die GalneLor-Fibu - Generierte Buchungen ähnelt.
        /// </summary>
        public static string TXT_Header_Generierte_Buchungen_GalneLor_Fibu {
            get {
                return ResourceManager.GetString("TXT_Header_Generierte_Buchungen_GalneLor_Fibu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die GalneLor-Fibu - Grunddaten - Stornierung ähnelt.
        /// </summary>
        public static string TXT_Header_Grunddaten_Stornierung_GalneLor_Fibu {
            get {
                return ResourceManager.GetString("TXT_Header_Grunddaten_Stornierung_GalneLor_Fibu", resourceCulture);
            }
        }
    }
}
