namespace GalneLor.Resources.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class AOResource {

        /// <summary>
        ///   Looks up a localized string similar to Datenbank.
        /// </summary>
        public static string TXT_Mandanten_Datenbank {
            get {
                return ResourceManager.GetString("TXT_Mandanten_Datenbank", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Interne Bemerkung anzeigen.
        /// </summary>
        public static string TXT_Mandanten_Interne_Bemerkung_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_Mandanten_Interne_Bemerkung_Anzeigen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Löschen.
        /// </summary>
        public static string TXT_Mandanten_Loeschen {
            get {
                return ResourceManager.GetString("TXT_Mandanten_Loeschen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Neu erfassen.
        /// </summary>
        public static string TXT_Mandanten_Neuerfassen {
            get {
                return ResourceManager.GetString("TXT_Mandanten_Neuerfassen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sie überschreiten die maximale Anzahl von Mandanten für Ihr Testkonto.
        /// </summary>
        public static string TXT_Mandantenlimite_ueberschritten {
            get {
                return ResourceManager.GetString("TXT_Mandantenlimite_ueberschritten", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mandanten-Nr.
        /// </summary>
        public static string TXT_MandantNr {
            get {
                return ResourceManager.GetString("TXT_MandantNr", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mann.
        /// </summary>
        public static string TXT_Mann {
            get {
                return ResourceManager.GetString("TXT_Mann", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Zeitpunkt Mann ab.
        /// </summary>
        public static string TXT_MannAb {
            get {
                return ResourceManager.GetString("TXT_MannAb", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Zeitpunkt Mann bis.
        /// </summary>
        public static string TXT_MannBis {
            get {
                return ResourceManager.GetString("TXT_MannBis", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Manuell EIV.
        /// </summary>
        public static string TXT_Manuell_EIV {
            get {
                return ResourceManager.GetString("TXT_Manuell_EIV", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Manuelle Korrektur.
        /// </summary>
        public static string TXT_Manuelle_Korrektur {
            get {
                return ResourceManager.GetString("TXT_Manuelle_Korrektur", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Manuelle Prüfung Erreichbarkeit gestartet.
        /// </summary>
        public static string TXT_Manuelle_Pruefung_Erreichbarkeit_gestartet {
            get {
                return ResourceManager.GetString("TXT_Manuelle_Pruefung_Erreichbarkeit_gestartet", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Manuelle Prüfung Systemvoraussetzungen gestartet.
        /// </summary>
        public static string TXT_Manuelle_Pruefung_Systemvoraussetzungen_gestartet {
            get {
                return ResourceManager.GetString("TXT_Manuelle_Pruefung_Systemvoraussetzungen_gestartet", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to manuelle Weiterverarbeitung.
        /// </summary>
        public static string TXT_manuelle_Weiterverarbeitung {
            get {
                return ResourceManager.GetString("TXT_manuelle_Weiterverarbeitung", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Manueller Erfassung.
        /// </summary>
        public static string TXT_Manueller_Erfassung {
            get {
                return ResourceManager.GetString("TXT_Manueller_Erfassung", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Massenmuation Lohnabrechnungen ohne Zahlungsfreigabe.
        /// </summary>
        public static string TXT_Massenmuation_Lohnabrechnungen_ohne_Zahlungsfreigabe {
            get {
                return ResourceManager.GetString("TXT_Massenmuation_Lohnabrechnungen_ohne_Zahlungsfreigabe", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Max. Höhe Verwaltungskosten.
        /// </summary>
        public static string TXT_Max_Hoehe_Verwaltungskosten {
            get {
                return ResourceManager.GetString("TXT_Max_Hoehe_Verwaltungskosten", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Max. Lohn.
        /// </summary>
        public static string TXT_Max_Lohn {
            get {
                return ResourceManager.GetString("TXT_Max_Lohn", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Max. Lohn für Sicherheitsfonds.
        /// </summary>
        public static string TXT_Max_Lohn_Sicherheitsfonds {
            get {
                return ResourceManager.GetString("TXT_Max_Lohn_Sicherheitsfonds", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mehrere Mandanten.
        /// </summary>
        public static string TXT_Mehrere_Mandanten {
            get {
                return ResourceManager.GetString("TXT_Mehrere_Mandanten", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mehrfachzahlung.
        /// </summary>
        public static string TXT_Mehrfachzahlung {
            get {
                return ResourceManager.GetString("TXT_Mehrfachzahlung", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mehrfachzahlung erstellen.
        /// </summary>
        public static string TXT_Mehrfachzahlung_erstellen {
            get {
                return ResourceManager.GetString("TXT_Mehrfachzahlung_erstellen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Meldung.
        /// </summary>
        public static string TXT_Meldung {
            get {
                return ResourceManager.GetString("TXT_Meldung", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Meldung erstellen.
        /// </summary>
        public static string TXT_Meldung_erstellen {
            get {
                return ResourceManager.GetString("TXT_Meldung_erstellen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Meldungen.
        /// </summary>
        public static string TXT_Meldungen {
            get {
                return ResourceManager.GetString("TXT_Meldungen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Meldungen anzeigen.
        /// </summary>
        public static string TXT_Meldungen_anzeigen {
            get {
                return ResourceManager.GetString("TXT_Meldungen_anzeigen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Meldungsart.
        /// </summary>
        public static string TXT_Meldungsart {
            get {
                return ResourceManager.GetString("TXT_Meldungsart", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Meldungsliste.
        /// </summary>
        public static string TXT_Meldungsliste {
            get {
                return ResourceManager.GetString("TXT_Meldungsliste", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Meldungstyp.
        /// </summary>
        public static string TXT_Meldungstyp {
            get {
                return ResourceManager.GetString("TXT_Meldungstyp", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Menge Basis.
        /// </summary>
        public static string TXT_Menge_Basis {
            get {
                return ResourceManager.GetString("TXT_Menge_Basis", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mengeneinheit.
        /// </summary>
        public static string TXT_Mengeneinheit {
            get {
                return ResourceManager.GetString("TXT_Mengeneinheit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Min. versicherter Lohn.
        /// </summary>
        public static string TXT_Min_Versicherter_Lohn {
            get {
                return ResourceManager.GetString("TXT_Min_Versicherter_Lohn", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mindeststeuer.
        /// </summary>
        public static string TXT_Mindeststeuer {
            get {
                return ResourceManager.GetString("TXT_Mindeststeuer", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mindeststeuer für Tage.
        /// </summary>
        public static string TXT_Mindeststeuer_fuer_Tage {
            get {
                return ResourceManager.GetString("TXT_Mindeststeuer_fuer_Tage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mit Lohnlauf.
        /// </summary>
        public static string TXT_Mit_Lohnlauf {
            get {
                return ResourceManager.GetString("TXT_Mit_Lohnlauf", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mitarbeiter.
        /// </summary>
        public static string TXT_Mitarbeiter {
            get {
                return ResourceManager.GetString("TXT_Mitarbeiter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ändern.
        /// </summary>
        public static string TXT_Mitarbeiter_Aendern {
            get {
                return ResourceManager.GetString("TXT_Mitarbeiter_Aendern", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to anzeigen.
        /// </summary>
        public static string TXT_Mitarbeiter_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_Mitarbeiter_Anzeigen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Willkommen bei der Mitarbeiter-Lohnarten Zuteilung. Für die weitere Bearbeitung wählen Sie die gewünschte Lohnart (1. Liste) aus. Die Mitarbeiter, welche Sie bereits mit dieser Lohnart ausgewählt haben, sind in der 2. Liste ersichtlich. Die Auswahlmöglichkeiten in der 3. Liste sind dementsprechend Mitarbeiter, denen dieselbe Lohnart noch nicht zugeordnet ist..
        /// </summary>
        public static string TXT_Mitarbeiter_Lohnarten_Zuteilung_Information {
            get {
                return ResourceManager.GetString("TXT_Mitarbeiter_Lohnarten_Zuteilung_Information", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to MitarbeiterInnen mit Mehreren Beschäftigungsperioden in Abrechnungsperiode.
        /// </summary>
        public static string TXT_Mitarbeiter_mit_Mehreren_Beschaeftigungsperioden_in_Abrechnungsperiode {
            get {
                return ResourceManager.GetString("TXT_Mitarbeiter_mit_Mehreren_Beschaeftigungsperioden_in_Abrechnungsperiode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Neu erfassen.
        /// </summary>
        public static string TXT_Mitarbeiter_Neuerfassen {
            get {
                return ResourceManager.GetString("TXT_Mitarbeiter_Neuerfassen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to nicht zuteilbar.
        /// </summary>
        public static string TXT_Mitarbeiter_Nicht_Zuteilbar {
            get {
                return ResourceManager.GetString("TXT_Mitarbeiter_Nicht_Zuteilbar", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mitarbeiter-Selektion.
        /// </summary>
        public static string TXT_Mitarbeiter_Selektion {
            get {
                return ResourceManager.GetString("TXT_Mitarbeiter_Selektion", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Der Mitarbeiter wünscht die Kirchensteuer zu bezahlen.
        /// </summary>
        public static string TXT_Mitarbeiter_wuenscht_Kirchensteuer_zu_Bezahlen {
            get {
                return ResourceManager.GetString("TXT_Mitarbeiter_wuenscht_Kirchensteuer_zu_Bezahlen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mitarbeiterauswahl.
        /// </summary>
        public static string TXT_Mitarbeiterauswahl {
            get {
                return ResourceManager.GetString("TXT_Mitarbeiterauswahl", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mitarbeiterbeteiligung durch Kanton genehmigt.
        /// </summary>
        public static string TXT_Mitarbeiterbeteiligun_durch_Kanton_genehmig {
            get {
                return ResourceManager.GetString("TXT_Mitarbeiterbeteiligun_durch_Kanton_genehmig", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mitarbeiterbeteiligung.
        /// </summary>
        public static string TXT_Mitarbeiterbeteiligung {
            get {
                return ResourceManager.GetString("TXT_Mitarbeiterbeteiligung", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mitarbeiterbeteiligung durch Unternehmen ausgerichtet.
        /// </summary>
        public static string TXT_Mitarbeiterbeteiligung_Unternehmen {
            get {
                return ResourceManager.GetString("TXT_Mitarbeiterbeteiligung_Unternehmen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mitarbeiterbeteiligung über Drittunternehmen.
        /// </summary>
        public static string TXT_MitarbeiterbeteiligungDrittgesellschaft {
            get {
                return ResourceManager.GetString("TXT_MitarbeiterbeteiligungDrittgesellschaft", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mitarbeiterlimit erreicht.
        /// </summary>
        public static string TXT_Mitarbeiterlimit_erreicht {
            get {
                return ResourceManager.GetString("TXT_Mitarbeiterlimit_erreicht", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mitarbeiterliste.
        /// </summary>
        public static string TXT_Mitarbeiterliste {
            get {
                return ResourceManager.GetString("TXT_Mitarbeiterliste", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mitarbeiterlohn Basen.
        /// </summary>
        public static string TXT_Mitarbeiterlohn_Basen {
            get {
                return ResourceManager.GetString("TXT_Mitarbeiterlohn_Basen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mitarbeiter ohne Einkommen.
        /// </summary>
        public static string TXT_MitarbeiterOhneEinkommen {
            get {
                return ResourceManager.GetString("TXT_MitarbeiterOhneEinkommen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mitarbeiterselektion.
        /// </summary>
        public static string TXT_Mitarbeiterselektion {
            get {
                return ResourceManager.GetString("TXT_Mitarbeiterselektion", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mitarbeiterstamm.
        /// </summary>
        public static string TXT_Mitarbeiterstamm {
            get {
                return ResourceManager.GetString("TXT_Mitarbeiterstamm", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mitarbeiterstammblatt für.
        /// </summary>
        public static string TXT_Mitarbeiterstammblatt_fuer {
            get {
                return ResourceManager.GetString("TXT_Mitarbeiterstammblatt_fuer", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mitarbeitervalidierung.
        /// </summary>
        public static string TXT_Mitarbeitervalidierung {
            get {
                return ResourceManager.GetString("TXT_Mitarbeitervalidierung", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mitarbeiterverwaltung.
        /// </summary>
        public static string TXT_Mitarbeiterverwaltung_Titel {
            get {
                return ResourceManager.GetString("TXT_Mitarbeiterverwaltung_Titel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mitglieder-Nr..
        /// </summary>
        public static string TXT_MitgliederNummer {
            get {
                return ResourceManager.GetString("TXT_MitgliederNummer", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Empfänger.
        /// </summary>
        public static string TXT_Mitteilung_Empfaenger {
            get {
                return ResourceManager.GetString("TXT_Mitteilung_Empfaenger", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mitteilungstyp.
        /// </summary>
        public static string TXT_Mitteilungstyp {
            get {
                return ResourceManager.GetString("TXT_Mitteilungstyp", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mobile.
        /// </summary>
        public static string TXT_Mobile {
            get {
                return ResourceManager.GetString("TXT_Mobile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mobile Geschäft.
        /// </summary>
        public static string TXT_Mobile_Geschaeft {
            get {
                return ResourceManager.GetString("TXT_Mobile_Geschaeft", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mobile Privat.
        /// </summary>
        public static string TXT_Mobile_Privat {
            get {
                return ResourceManager.GetString("TXT_Mobile_Privat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Modul.
        /// </summary>
        public static string TXT_Modul {
            get {
                return ResourceManager.GetString("TXT_Modul", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to GalneLor: Modul Fibu im Einsatz.
        /// </summary>
        public static string TXT_Modul_Fibu_Einsatz {
            get {
                return ResourceManager.GetString("TXT_Modul_Fibu_Einsatz", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Das Modul Fibu ist nicht lizenziert.
        /// </summary>
        public static string TXT_Modul_Fibu_nicht_lizenziert {
            get {
                return ResourceManager.GetString("TXT_Modul_Fibu_nicht_lizenziert", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Modul Lohnbuchhaltung.
        /// </summary>
        public static string TXT_Modul_Lohn {
            get {
                return ResourceManager.GetString("TXT_Modul_Lohn", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to GalneLor: Modul Lohnbuchhaltung im Einsatz.
        /// </summary>
        public static string TXT_Modul_Lohn_Einsatz {
            get {
                return ResourceManager.GetString("TXT_Modul_Lohn_Einsatz", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Das Modul Lohnbuchhaltung ist nicht lizenziert.
        /// </summary>
        public static string TXT_Modul_Lohn_nicht_lizenziert {
            get {
                return ResourceManager.GetString("TXT_Modul_Lohn_nicht_lizenziert", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Modul Lohnbuchhaltung.
        /// </summary>
        public static string TXT_Modul_Lohnbuchhaltung {
            get {
                return ResourceManager.GetString("TXT_Modul_Lohnbuchhaltung", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Modul nicht lizenziert.
        /// </summary>
        public static string TXT_Modul_nicht_Lizenziert {
            get {
                return ResourceManager.GetString("TXT_Modul_nicht_Lizenziert", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Wählen Sie das Modul, das Sie registrieren oder testen wollen.
        /// </summary>
        public static string TXT_Module_lizenzieren_oder_testen {
            get {
                return ResourceManager.GetString("TXT_Module_lizenzieren_oder_testen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Modus.
        /// </summary>
        public static string TXT_Modus {
            get {
                return ResourceManager.GetString("TXT_Modus", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to mögliche Aktionen.
        /// </summary>
        public static string TXT_Moegliche_Aktionen {
            get {
                return ResourceManager.GetString("TXT_Moegliche_Aktionen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Monat.
        /// </summary>
        public static string TXT_Monat {
            get {
                return ResourceManager.GetString("TXT_Monat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Monate.
        /// </summary>
        public static string TXT_Monate {
            get {
                return ResourceManager.GetString("TXT_Monate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Monatlich.
        /// </summary>
        public static string TXT_Monatlich {
            get {
                return ResourceManager.GetString("TXT_Monatlich", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to MonatlicheLohnartenrekapitulation.
        /// </summary>
        public static string TXT_Monatliche_Lohnartenrekapitulation {
            get {
                return ResourceManager.GetString("TXT_Monatliche_Lohnartenrekapitulation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Monatlicher Beitrag.
        /// </summary>
        public static string TXT_Monatlicher_Beitrag {
            get {
                return ResourceManager.GetString("TXT_Monatlicher_Beitrag", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Monatsarbeitszeit.
        /// </summary>
        public static string TXT_Monatsarbeitszeit {
            get {
                return ResourceManager.GetString("TXT_Monatsarbeitszeit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Monatslohn.
        /// </summary>
        public static string TXT_Monatslohn {
            get {
                return ResourceManager.GetString("TXT_Monatslohn", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Monatsmeldung.
        /// </summary>
        public static string TXT_Monatsmeldung {
            get {
                return ResourceManager.GetString("TXT_Monatsmeldung", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Keine Übertragung Brirelio mit Speicehrung.
        /// </summary>
        public static string TXT_Monatsmeldung_Keine_Uebertragung_Brirelio_mit_Speicehrung {
            get {
                return ResourceManager.GetString("TXT_Monatsmeldung_Keine_Uebertragung_Brirelio_mit_Speicehrung", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Keine Übertragung Brirelio ohne Speicehrung.
        /// </summary>
        public static string TXT_Monatsmeldung_Keine_Uebertragung_Brirelio_ohne_Speicehrung {
            get {
                return ResourceManager.GetString("TXT_Monatsmeldung_Keine_Uebertragung_Brirelio_ohne_Speicehrung", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Monatsmeldung Übertragung Brirelio.
        /// </summary>
        public static string TXT_Monatsmeldung_Uebertragung_Brirelio {
            get {
                return ResourceManager.GetString("TXT_Monatsmeldung_Uebertragung_Brirelio", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Monitoring-ID.
        /// </summary>
        public static string TXT_Monitoring_ID {
            get {
                return ResourceManager.GetString("TXT_Monitoring_ID", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mutation.
        /// </summary>
        public static string TXT_Mutation {
            get {
                return ResourceManager.GetString("TXT_Mutation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mutation nach Austritt.
        /// </summary>
        public static string TXT_Mutation_nach_Austritt {
            get {
                return ResourceManager.GetString("TXT_Mutation_nach_Austritt", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mutation nach Austritt anmelden.
        /// </summary>
        public static string TXT_Mutation_nach_Austritt_Unternehmen {
            get {
                return ResourceManager.GetString("TXT_Mutation_nach_Austritt_Unternehmen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nach dem Austritt.
        /// </summary>
        public static string TXT_Nach_dem_Austritt {
            get {
                return ResourceManager.GetString("TXT_Nach_dem_Austritt", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nach Korrektur.
        /// </summary>
        public static string TXT_NachKorrektur {
            get {
                return ResourceManager.GetString("TXT_NachKorrektur", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nachzahlung.
        /// </summary>
        public static string TXT_Nachzahlung {
            get {
                return ResourceManager.GetString("TXT_Nachzahlung", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nächster Mitarbeiter.
        /// </summary>
        public static string TXT_Naechster_Mitarbeiter {
            get {
                return ResourceManager.GetString("TXT_Naechster_Mitarbeiter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string TXT_Name {
            get {
                return ResourceManager.GetString("TXT_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name Handelsregister.
        /// </summary>
        public static string TXT_Name_Handelsregister {
            get {
                return ResourceManager.GetString("TXT_Name_Handelsregister", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name, Vorname.
        /// </summary>
        public static string TXT_Name_Vorname {
            get {
                return ResourceManager.GetString("TXT_Name_Vorname", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nationalität.
        /// </summary>
        public static string TXT_Nationalitaet {
            get {
                return ResourceManager.GetString("TXT_Nationalitaet", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to NBUV Ansatz.
        /// </summary>
        public static string TXT_NBUVAnsatz {
            get {
                return ResourceManager.GetString("TXT_NBUVAnsatz", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to NBUV-Ansatz
        ///Total.
        /// </summary>
        public static string TXT_NBUVAnsatz_Total {
            get {
                return ResourceManager.GetString("TXT_NBUVAnsatz_Total", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to NBUV-Ansatz AG.
        /// </summary>
        public static string TXT_NBUVAnsatzAG {
            get {
                return ResourceManager.GetString("TXT_NBUVAnsatzAG", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to NBUV-Ansatz AN.
        /// </summary>
        public static string TXT_NBUVAnsatzAN {
            get {
                return ResourceManager.GetString("TXT_NBUVAnsatzAN", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nein.
        /// </summary>
        public static string TXT_Nein {
            get {
                return ResourceManager.GetString("TXT_Nein", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Netzwerklaufwerk.
        /// </summary>
        public static string TXT_Netzwerklaufwerk {
            get {
                return ResourceManager.GetString("TXT_Netzwerklaufwerk", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Neu.
        /// </summary>
        public static string TXT_Neu {
            get {
                return ResourceManager.GetString("TXT_Neu", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Neu Meldungen erstellen &amp; verwalten.
        /// </summary>
        public static string TXT_Neu_Meldungen_erstellen_verwalten {
            get {
                return ResourceManager.GetString("TXT_Neu_Meldungen_erstellen_verwalten", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Neu (Seite).
        /// </summary>
        public static string TXT_Neu_Seite {
            get {
                return ResourceManager.GetString("TXT_Neu_Seite", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Neue Fibu Kontenpläne verfügbar..
        /// </summary>
        public static string TXT_Neue_Fibu_Kontenplaene_verfuegbar {
            get {
                return ResourceManager.GetString("TXT_Neue_Fibu_Kontenplaene_verfuegbar", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Neue Lizenz bestellen.
        /// </summary>
        public static string TXT_Neue_Lizenz_betsellen {
            get {
                return ResourceManager.GetString("TXT_Neue_Lizenz_betsellen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Neue Werte.
        /// </summary>
        public static string TXT_Neue_Werte {
            get {
                return ResourceManager.GetString("TXT_Neue_Werte", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Neues Benutzerkonto anlegen.
        /// </summary>
        public static string TXT_Neues_Benutzerkonto_anlegen {
            get {
                return ResourceManager.GetString("TXT_Neues_Benutzerkonto_anlegen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Neues Kennwort.
        /// </summary>
        public static string TXT_NeuesKennwort {
            get {
                return ResourceManager.GetString("TXT_NeuesKennwort", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Neuster Logeintrag.
        /// </summary>
        public static string TXT_Neuster_Logeintrag {
            get {
                return ResourceManager.GetString("TXT_Neuster_Logeintrag", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nicht akzeptiert.
        /// </summary>
        public static string TXT_Nicht_akzeptiert {
            get {
                return ResourceManager.GetString("TXT_Nicht_akzeptiert", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to nicht definiert.
        /// </summary>
        public static string TXT_Nicht_definiert {
            get {
                return ResourceManager.GetString("TXT_Nicht_definiert", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to nicht mehrere QST-Korrekturen pro Monat und Mitarbeiter.
        /// </summary>
        public static string TXT_Nicht_mehrere_QSTKorrekturen_pro_Monat_und_Mitarbeiter {
            get {
                return ResourceManager.GetString("TXT_Nicht_mehrere_QSTKorrekturen_pro_Monat_und_Mitarbeiter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nicht Unterstützt.
        /// </summary>
        public static string TXT_Nicht_Unterstuetzt {
            get {
                return ResourceManager.GetString("TXT_Nicht_Unterstuetzt", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to nicht versichert.
        /// </summary>
        public static string TXT_Nicht_Versichert {
            get {
                return ResourceManager.GetString("TXT_Nicht_Versichert", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to nicht vorhanden.
        /// </summary>
        public static string TXT_nicht_vorhanden {
            get {
                return ResourceManager.GetString("TXT_nicht_vorhanden", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to nicht BVG unterstellt.
        /// </summary>
        public static string TXT_NichtBVGUnterstellt {
            get {
                return ResourceManager.GetString("TXT_NichtBVGUnterstellt", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to nicht im Bruttolohn berücksichtigen.
        /// </summary>
        public static string TXT_NichtInBruttolohn_Beruecksichtigen {
            get {
                return ResourceManager.GetString("TXT_NichtInBruttolohn_Beruecksichtigen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to nicht pflichtig.
        /// </summary>
        public static string TXT_NichtPflichtig {
            get {
                return ResourceManager.GetString("TXT_NichtPflichtig", resourceCulture);
            }
        }

        public static string TXT_NichtRegistriert {
            get {
                return ResourceManager.GetString("TXT_NichtRegistriert", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to November.
        /// </summary>
        public static string TXT_November {
            get {
                return ResourceManager.GetString("TXT_November", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nr..
        /// </summary>
        public static string TXT_Nr {
            get {
                return ResourceManager.GetString("TXT_Nr", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nr. (oder freie Bezeichnung).
        /// </summary>
        public static string TXT_Nr_oder_freie_Bezeichnung {
            get {
                return ResourceManager.GetString("TXT_Nr_oder_freie_Bezeichnung", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nummer.
        /// </summary>
        public static string TXT_Nummer {
            get {
                return ResourceManager.GetString("TXT_Nummer", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to unbekannt.
        /// </summary>
        public static string TXT_Nummer_Unbekannt {
            get {
                return ResourceManager.GetString("TXT_Nummer_Unbekannt", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nur aktuelle QST-Detail-Angabe.
        /// </summary>
        public static string TXT_Nur_aktuelle_QST_Detail_Angabe {
            get {
                return ResourceManager.GetString("TXT_Nur_aktuelle_QST_Detail_Angabe", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nur Auszahlungen.
        /// </summary>
        public static string TXT_Nur_Auszahlungen {
            get {
                return ResourceManager.GetString("TXT_Nur_Auszahlungen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nur bestimmte Lohnabrechnungen dieser Periode berücksichtigen.
        /// </summary>
        public static string TXT_Nur_bestimmte_Lohnabrechnungen_dieser_Periode_beruecksichtigen {
            get {
                return ResourceManager.GetString("TXT_Nur_bestimmte_Lohnabrechnungen_dieser_Periode_beruecksichtigen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nur ein Monat.
        /// </summary>
        public static string TXT_Nur_ein_Monat {
            get {
                return ResourceManager.GetString("TXT_Nur_ein_Monat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nur Firmentotal.
        /// </summary>
        public static string TXT_Nur_Firmentotal {
            get {
                return ResourceManager.GetString("TXT_Nur_Firmentotal", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nur Lohnarten.
        /// </summary>
        public static string TXT_Nur_Lohnarten {
            get {
                return ResourceManager.GetString("TXT_Nur_Lohnarten", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nur Lohndaten.
        /// </summary>
        public static string TXT_Nur_Lohndaten {
            get {
                return ResourceManager.GetString("TXT_Nur_Lohndaten", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Nutzungsrecht Computer aufgehoben.
        /// </summary>
        public static string TXT_Nutzungsrecht_Computer_aufgehoben {
            get {
                return ResourceManager.GetString("TXT_Nutzungsrecht_Computer_aufgehoben", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Obergrenze Einsatz.
        /// </summary>
        public static string TXT_Obergrenze_Einsatz {
            get {
                return ResourceManager.GetString("TXT_Obergrenze_Einsatz", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to oder.
        /// </summary>
        public static string TXT_oder {
            get {
                return ResourceManager.GetString("TXT_oder", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offen.
        /// </summary>
        public static string TXT_Offen {
            get {
                return ResourceManager.GetString("TXT_Offen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offene Vorschüsse.
        /// </summary>
        public static string TXT_Offene_Vorschuesse {
            get {
                return ResourceManager.GetString("TXT_Offene_Vorschuesse", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offene Vorschüsse / Ausstehende Auszahlung.
        /// </summary>
        public static string TXT_Offene_Vorschuesse_AusstehendeAuszahlung {
            get {
                return ResourceManager.GetString("TXT_Offene_Vorschuesse_AusstehendeAuszahlung", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offene Zahlungen. Auszahlung am.
        /// </summary>
        public static string TXT_Offene_Zahlungen_Auszahlung_am {
            get {
                return ResourceManager.GetString("TXT_Offene_Zahlungen_Auszahlung_am", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to OffeneVorschusse.
        /// </summary>
        public static string TXT_OffeneVorschuesse {
            get {
                return ResourceManager.GetString("TXT_OffeneVorschuesse", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to OffeneVorschuesseBeiLohnlaufAufnehmen.
        /// </summary>
        public static string TXT_OffeneVorschuesse_Lohnlauf_aufnehmen {
            get {
                return ResourceManager.GetString("TXT_OffeneVorschuesse_Lohnlauf_aufnehmen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pendente Lohnauszahlungen.
        /// </summary>
        public static string TXT_OffeneVorschuesse_Mitarbeiter {
            get {
                return ResourceManager.GetString("TXT_OffeneVorschuesse_Mitarbeiter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ohne Bezeichnung (z.B. Postfach).
        /// </summary>
        public static string TXT_Ohne_Bezeichnung_Postfach {
            get {
                return ResourceManager.GetString("TXT_Ohne_Bezeichnung_Postfach", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ohne Unterstützung.
        /// </summary>
        public static string TXT_Ohne_Unterstuetzung {
            get {
                return ResourceManager.GetString("TXT_Ohne_Unterstuetzung", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        public static string TXT_OK {
            get {
                return ResourceManager.GetString("TXT_OK", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Oktober.
        /// </summary>
        public static string TXT_Oktober {
            get {
                return ResourceManager.GetString("TXT_Oktober", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Operation wird nicht unterstützt.
        /// </summary>
        public static string TXT_Operation_wird_nicht_unterstuetzt {
            get {
                return ResourceManager.GetString("TXT_Operation_wird_nicht_unterstuetzt", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Optionen.
        /// </summary>
        public static string TXT_Optionen {
            get {
                return ResourceManager.GetString("TXT_Optionen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Optionen Stundenlohn.
        /// </summary>
        public static string TXT_Optionen_Stundenlohn {
            get {
                return ResourceManager.GetString("TXT_Optionen_Stundenlohn", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ort.
        /// </summary>
        public static string TXT_Ort {
            get {
                return ResourceManager.GetString("TXT_Ort", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Partner.
        /// </summary>
        public static string TXT_Partner {
            get {
                return ResourceManager.GetString("TXT_Partner", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Partneradresse.
        /// </summary>
        public static string TXT_Partneradresse {
            get {
                return ResourceManager.GetString("TXT_Partneradresse", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PartnerEinkommen.
        /// </summary>
        public static string TXT_PartnerEinkommen {
            get {
                return ResourceManager.GetString("TXT_PartnerEinkommen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PartnerEinkommenAngaben.
        /// </summary>
        public static string TXT_PartnerEinkommen_Angaben {
            get {
                return ResourceManager.GetString("TXT_PartnerEinkommen_Angaben", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PartnerGeburtsdatum.
        /// </summary>
        public static string TXT_PartnerGeburtsdatum {
            get {
                return ResourceManager.GetString("TXT_PartnerGeburtsdatum", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PartnerGeschlecht.
        /// </summary>
        public static string TXT_PartnerGeschlecht {
            get {
                return ResourceManager.GetString("TXT_PartnerGeschlecht", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PartnerName.
        /// </summary>
        public static string TXT_PartnerName {
            get {
                return ResourceManager.GetString("TXT_PartnerName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PartnerSozialversicherungsNr.
        /// </summary>
        public static string TXT_PartnerSozialversicherungsNr {
            get {
                return ResourceManager.GetString("TXT_PartnerSozialversicherungsNr", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PartnerStaatsangehoerigkeit.
        /// </summary>
        public static string TXT_PartnerStaatsangehoerigkeit {
            get {
                return ResourceManager.GetString("TXT_PartnerStaatsangehoerigkeit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PartnerVorname.
        /// </summary>
        public static string TXT_PartnerVorname {
            get {
                return ResourceManager.GetString("TXT_PartnerVorname", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PartnerWohnkanton.
        /// </summary>
        public static string TXT_PartnerWohnkanton {
            get {
                return ResourceManager.GetString("TXT_PartnerWohnkanton", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Passwort.
        /// </summary>
        public static string TXT_Passwort {
            get {
                return ResourceManager.GetString("TXT_Passwort", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Passwort anzeigen.
        /// </summary>
        public static string TXT_Passwort_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_Passwort_Anzeigen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Passwort vergessen?.
        /// </summary>
        public static string TXT_Passwort_vergessen {
            get {
                return ResourceManager.GetString("TXT_Passwort_vergessen", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Passwortschutz:.
        /// </summary>
        public static string TXT_Passwortschutz {
            get {
                return ResourceManager.GetString("TXT_Passwortschutz", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pendente QuellensteuerKorrektur ändern.
        /// </summary>
        public static string TXT_Pendente_QuellensteuerKorrektur_Aendern {
            get {
                return ResourceManager.GetString("TXT_Pendente_QuellensteuerKorrektur_Aendern", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pendente Aufgaben.
        /// </summary>
        public static string TXT_PendenteAufgaben {
            get {
                return ResourceManager.GetString("TXT_PendenteAufgaben", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pensum nicht bestimmbar.
        /// </summary>
        public static string TXT_Pensum_nicht_bestimmbar {
            get {
                return ResourceManager.GetString("TXT_Pensum_nicht_bestimmbar", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to per.
        /// </summary>
        public static string TXT_Per {
            get {
                return ResourceManager.GetString("TXT_Per", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to per e-Mail informieren.
        /// </summary>
        public static string TXT_PerEMailInformieren {
            get {
                return ResourceManager.GetString("TXT_PerEMailInformieren", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Periode.
        /// </summary>
        public static string TXT_Periode {
            get {
                return ResourceManager.GetString("TXT_Periode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Bitte erfassen sie zuerst die Mitarbeiter mit ihren Lohndaten.Periode liegt nicht elektronisch vor....
        /// </summary>
        public static string TXT_Periode_liegt_nicht_elektronisch_vor {
            get {
                return ResourceManager.GetString("TXT_Periode_liegt_nicht_elektronisch_vor", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Periode verwalten.
        /// </summary>
        public static string TXT_Periode_verwalten {
            get {
                return ResourceManager.GetString("TXT_Periode_verwalten", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Periodenverwaltung.
        /// </summary>
        public static string TXT_Periodenverwaltung {
            get {
                return ResourceManager.GetString("TXT_Periodenverwaltung", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Periodizität.
        /// </summary>
        public static string TXT_Periodizitaet {
            get {
                return ResourceManager.GetString("TXT_Periodizitaet", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Personendetails.
        /// </summary>
        public static string TXT_Peronendetails {
            get {
                return ResourceManager.GetString("TXT_Peronendetails", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pers.-Nr..
        /// </summary>
        public static string TXT_Pers_Nr {
            get {
                return ResourceManager.GetString("TXT_Pers_Nr", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Persönliche Daten.
        /// </summary>
        public static string TXT_PersoenlicheDaten {
            get {
                return ResourceManager.GetString("TXT_PersoenlicheDaten", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Persönliches Lohnkonto.
        /// </summary>
        public static string TXT_Persoenliches_Lohnkonto {
            get {
                return ResourceManager.GetString("TXT_Persoenliches_Lohnkonto", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Personaldetails.
        /// </summary>
        public static string TXT_Personaldetails {
            get {
                return ResourceManager.GetString("TXT_Personaldetails", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Personalien.
        /// </summary>
        public static string TXT_Personalien {
            get {
                return ResourceManager.GetString("TXT_Personalien", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Personal-Nr.
        /// </summary>
        public static string TXT_PersonalNr {
            get {
                return ResourceManager.GetString("TXT_PersonalNr", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Personalnummer.
        /// </summary>
        public static string TXT_Personalnummer {
            get {
                return ResourceManager.GetString("TXT_Personalnummer", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pflichtfeld.
        /// </summary>
        public static string TXT_Pflichtfeld {
            get {
                return ResourceManager.GetString("TXT_Pflichtfeld", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Platzhalter einfügen.
        /// </summary>
        public static string TXT_Platzhalter_einfuegen {
            get {
                return ResourceManager.GetString("TXT_Platzhalter_einfuegen", resourceCulture);
            }
        }
    }
}
