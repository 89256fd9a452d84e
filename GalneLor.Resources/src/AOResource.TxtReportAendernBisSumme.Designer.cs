namespace GalneLor.Resources.Resources {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen USW.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    public partial class AOResource {
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ändern ähnelt.
        /// </summary>
        public static string TXT_Report_Aendern {
            get {
                return ResourceManager.GetString("TXT_Report_Aendern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Anzeigen ähnelt.
        /// </summary>
        public static string TXT_Report_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_Report_Anzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Erfassen ähnelt.
        /// </summary>
        public static string TXT_Report_Erfassen {
            get {
                return ResourceManager.GetString("TXT_Report_Erfassen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die speichern ähnelt.
        /// </summary>
        public static string TXT_Report_speichern {
            get {
                return ResourceManager.GetString("TXT_Report_speichern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reportauswahl ähnelt.
        /// </summary>
        public static string TXT_Reportauswahl {
            get {
                return ResourceManager.GetString("TXT_Reportauswahl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reporttyp ähnelt.
        /// </summary>
        public static string TXT_Reporttyp {
            get {
                return ResourceManager.GetString("TXT_Reporttyp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reportverwaltung ähnelt.
        /// </summary>
        public static string TXT_ReportVerwaltung {
            get {
                return ResourceManager.GetString("TXT_ReportVerwaltung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Reportverwaltung ähnelt.
        /// </summary>
        public static string TXT_ReportVerwaltung_Titel {
            get {
                return ResourceManager.GetString("TXT_ReportVerwaltung_Titel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Request ID ähnelt.
        /// </summary>
        public static string TXT_Request_ID {
            get {
                return ResourceManager.GetString("TXT_Request_ID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Request Response ähnelt.
        /// </summary>
        public static string TXT_Request_Response {
            get {
                return ResourceManager.GetString("TXT_Request_Response", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Response ID ähnelt.
        /// </summary>
        public static string TXT_Response_ID {
            get {
                return ResourceManager.GetString("TXT_Response_ID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Restlaufzeit ähnelt.
        /// </summary>
        public static string TXT_Restlaufzeit {
            get {
                return ResourceManager.GetString("TXT_Restlaufzeit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Resultat ähnelt.
        /// </summary>
        public static string TXT_Resultat {
            get {
                return ResourceManager.GetString("TXT_Resultat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Resultat mit Personaldetails ähnelt.
        /// </summary>
        public static string TXT_Resultat_mit_Personaldetails {
            get {
                return ResourceManager.GetString("TXT_Resultat_mit_Personaldetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Resultat mit Personendetails erhalten ähnelt.
        /// </summary>
        public static string TXT_Resultat_mit_Personendetails_erhalten {
            get {
                return ResourceManager.GetString("TXT_Resultat_mit_Personendetails_erhalten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Resultatabfrage ähnelt.
        /// </summary>
        public static string TXT_Resultatabfrage {
            get {
                return ResourceManager.GetString("TXT_Resultatabfrage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Resultatsabfage ausstehend ähnelt.
        /// </summary>
        public static string TXT_Resultatsabfage_ausstehend {
            get {
                return ResourceManager.GetString("TXT_Resultatsabfage_ausstehend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Risiko ähnelt.
        /// </summary>
        public static string TXT_Risiko {
            get {
                return ResourceManager.GetString("TXT_Risiko", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Risiko (Tod/Invaliditaet) ähnelt.
        /// </summary>
        public static string TXT_Risiko_Tod_Invaliditaet {
            get {
                return ResourceManager.GetString("TXT_Risiko_Tod_Invaliditaet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rückzahlung Vorschüsse ähnelt.
        /// </summary>
        public static string TXT_Rueckz_Vorschuesse {
            get {
                return ResourceManager.GetString("TXT_Rueckz_Vorschuesse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rückzahlung Vorschuss ähnelt.
        /// </summary>
        public static string TXT_Rueckz_Vorschuss {
            get {
                return ResourceManager.GetString("TXT_Rueckz_Vorschuss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rückzahlung ähnelt.
        /// </summary>
        public static string TXT_Rueckzahlung {
            get {
                return ResourceManager.GetString("TXT_Rueckzahlung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rückzahlung erfolgt am ähnelt.
        /// </summary>
        public static string TXT_Rueckzahlung_erfolgt_am {
            get {
                return ResourceManager.GetString("TXT_Rueckzahlung_erfolgt_am", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rückzahlung erfolgt über ähnelt.
        /// </summary>
        public static string TXT_Rueckzahlung_erfolgt_ueber {
            get {
                return ResourceManager.GetString("TXT_Rueckzahlung_erfolgt_ueber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rückzahlungsart ähnelt.
        /// </summary>
        public static string TXT_Rueckzahlungsart {
            get {
                return ResourceManager.GetString("TXT_Rueckzahlungsart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die RückzahlungVorschuss bearbeiten ähnelt.
        /// </summary>
        public static string TXT_RueckzahlungVorschuss_Aendern {
            get {
                return ResourceManager.GetString("TXT_RueckzahlungVorschuss_Aendern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die RückzahlungVorschuss anzeigen ähnelt.
        /// </summary>
        public static string TXT_RueckzahlungVorschuss_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_RueckzahlungVorschuss_Anzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die RückzahlungVorschuss neu erfassen ähnelt.
        /// </summary>
        public static string TXT_RueckzahlungVorschuss_Neuerfassen {
            get {
                return ResourceManager.GetString("TXT_RueckzahlungVorschuss_Neuerfassen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rundung Auf ähnelt.
        /// </summary>
        public static string TXT_Rundung_Auf {
            get {
                return ResourceManager.GetString("TXT_Rundung_Auf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sachbearbeiter ähnelt.
        /// </summary>
        public static string TXT_Sachbearbeiter {
            get {
                return ResourceManager.GetString("TXT_Sachbearbeiter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Saldo zuGunsten: Arbeitgeber ähnelt.
        /// </summary>
        public static string TXT_Saldo_zuGunsten_Arbeitgeber {
            get {
                return ResourceManager.GetString("TXT_Saldo_zuGunsten_Arbeitgeber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Saldokorrektur bearbeiten ähnelt.
        /// </summary>
        public static string TXT_Saldokorrektur_Aendern {
            get {
                return ResourceManager.GetString("TXT_Saldokorrektur_Aendern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Saldokorrektur anzeigen ähnelt.
        /// </summary>
        public static string TXT_Saldokorrektur_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_Saldokorrektur_Anzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Saldokorrektur neu erfassen ähnelt.
        /// </summary>
        public static string TXT_Saldokorrektur_Neuerfassen {
            get {
                return ResourceManager.GetString("TXT_Saldokorrektur_Neuerfassen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Saldokorrektur per Datum ähnelt.
        /// </summary>
        public static string TXT_Saldokorrekturdatum {
            get {
                return ResourceManager.GetString("TXT_Saldokorrekturdatum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Saldokorrekturen ähnelt.
        /// </summary>
        public static string TXT_Saldokorrekturen {
            get {
                return ResourceManager.GetString("TXT_Saldokorrekturen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Saldo per Datum ähnelt.
        /// </summary>
        public static string TXT_SaldoPerDatum {
            get {
                return ResourceManager.GetString("TXT_SaldoPerDatum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Saldovortrag alt ähnelt.
        /// </summary>
        public static string TXT_SaldovortragAlt {
            get {
                return ResourceManager.GetString("TXT_SaldovortragAlt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Saldovortrag neu ähnelt.
        /// </summary>
        public static string TXT_SaldovortragNeu {
            get {
                return ResourceManager.GetString("TXT_SaldovortragNeu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sammelbuchung ähnelt.
        /// </summary>
        public static string TXT_Sammelbuchung {
            get {
                return ResourceManager.GetString("TXT_Sammelbuchung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Satz ähnelt.
        /// </summary>
        public static string TXT_Satz {
            get {
                return ResourceManager.GetString("TXT_Satz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Satzbestimmend aperiodisch ähnelt.
        /// </summary>
        public static string TXT_Satzbestimmend_aperiodisch {
            get {
                return ResourceManager.GetString("TXT_Satzbestimmend_aperiodisch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Satzbestimmend periodisch ähnelt.
        /// </summary>
        public static string TXT_Satzbestimmend_periodisch {
            get {
                return ResourceManager.GetString("TXT_Satzbestimmend_periodisch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Satzbestimmer Jahreslohn ähnelt.
        /// </summary>
        public static string TXT_Satzbestimmender_Jahreslohn {
            get {
                return ResourceManager.GetString("TXT_Satzbestimmender_Jahreslohn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Satzbestimmer Lohn ähnelt.
        /// </summary>
        public static string TXT_Satzbestimmender_Lohn {
            get {
                return ResourceManager.GetString("TXT_Satzbestimmender_Lohn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Satzbestimmender Monatslohn ähnelt.
        /// </summary>
        public static string TXT_Satzbestimmender_Monatslohn {
            get {
                return ResourceManager.GetString("TXT_Satzbestimmender_Monatslohn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Satzbestimmendes Einkommen ähnelt.
        /// </summary>
        public static string TXT_Satzbestimmendes_Einkommen {
            get {
                return ResourceManager.GetString("TXT_Satzbestimmendes_Einkommen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Satzbestimmung ähnelt.
        /// </summary>
        public static string TXT_Satzbestimmung {
            get {
                return ResourceManager.GetString("TXT_Satzbestimmung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Satzbestimmung Quellensteuer ähnelt.
        /// </summary>
        public static string TXT_Satzbestimmung_Quellensteuer {
            get {
                return ResourceManager.GetString("TXT_Satzbestimmung_Quellensteuer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Satzbestimmender Lohn aperiodisch ähnelt.
        /// </summary>
        public static string TXT_SB_Lohn_aperiodisch {
            get {
                return ResourceManager.GetString("TXT_SB_Lohn_aperiodisch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Satzbestimmender Lohn kumuliert ähnelt.
        /// </summary>
        public static string TXT_SB_Lohn_aperiodisch_kumuliert {
            get {
                return ResourceManager.GetString("TXT_SB_Lohn_aperiodisch_kumuliert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Satzbestimmender Lohn aperiodisch Monat: &apos;0&apos; ähnelt.
        /// </summary>
        public static string TXT_SB_Lohn_aperiodisch_Total_aktueller_Monat {
            get {
                return ResourceManager.GetString("TXT_SB_Lohn_aperiodisch_Total_aktueller_Monat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Satzbestimmender Lohn periodisch ähnelt.
        /// </summary>
        public static string TXT_SB_Lohn_periodisch {
            get {
                return ResourceManager.GetString("TXT_SB_Lohn_periodisch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Satzbestimmender Lohn periodisch kumuliert ähnelt.
        /// </summary>
        public static string TXT_SB_Lohn_periodisch_kumuliert {
            get {
                return ResourceManager.GetString("TXT_SB_Lohn_periodisch_kumuliert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Satzbestimmender Lohn periodisch Monat: &apos;0&apos; ähnelt.
        /// </summary>
        public static string TXT_SB_Lohn_periodisch_Total_aktueller_Monat {
            get {
                return ResourceManager.GetString("TXT_SB_Lohn_periodisch_Total_aktueller_Monat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Scan ähnelt.
        /// </summary>
        public static string TXT_Scan {
            get {
                return ResourceManager.GetString("TXT_Scan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schliessen ähnelt.
        /// </summary>
        public static string TXT_Schliessen {
            get {
                return ResourceManager.GetString("TXT_Schliessen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schlüssel ähnelt.
        /// </summary>
        public static string TXT_Schluessel {
            get {
                return ResourceManager.GetString("TXT_Schluessel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schriftart ähnelt.
        /// </summary>
        public static string TXT_Schriftart {
            get {
                return ResourceManager.GetString("TXT_Schriftart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Schritt ähnelt.
        /// </summary>
        public static string TXT_Schritt {
            get {
                return ResourceManager.GetString("TXT_Schritt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Selektieren: Verzeichnis ähnelt.
        /// </summary>
        public static string TXT_Selektieren_Verzeichnis {
            get {
                return ResourceManager.GetString("TXT_Selektieren_Verzeichnis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Selektion ähnelt.
        /// </summary>
        public static string TXT_Selektion {
            get {
                return ResourceManager.GetString("TXT_Selektion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Selektion Abrechnungsperiode ähnelt.
        /// </summary>
        public static string TXT_Selektion_Abrechnungsperiode {
            get {
                return ResourceManager.GetString("TXT_Selektion_Abrechnungsperiode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die September ähnelt.
        /// </summary>
        public static string TXT_September {
            get {
                return ResourceManager.GetString("TXT_September", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Serienmail ähnelt.
        /// </summary>
        public static string TXT_Serienmail_alle_selektierten_Mitarbeiter_versenden {
            get {
                return ResourceManager.GetString("TXT_Serienmail_alle_selektierten_Mitarbeiter_versenden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Seriennummer ähnelt.
        /// </summary>
        public static string TXT_Seriennummer {
            get {
                return ResourceManager.GetString("TXT_Seriennummer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Server ähnelt.
        /// </summary>
        public static string TXT_Server {
            get {
                return ResourceManager.GetString("TXT_Server", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Server erfordert Authentifizierung ähnelt.
        /// </summary>
        public static string TXT_Server_erfordert_Authentifizierung {
            get {
                return ResourceManager.GetString("TXT_Server_erfordert_Authentifizierung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Serverinformationen ähnelt.
        /// </summary>
        public static string TXT_Serverinformationen {
            get {
                return ResourceManager.GetString("TXT_Serverinformationen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Servername ähnelt.
        /// </summary>
        public static string TXT_Servername {
            get {
                return ResourceManager.GetString("TXT_Servername", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ServerPort ähnelt.
        /// </summary>
        public static string TXT_ServerPort {
            get {
                return ResourceManager.GetString("TXT_ServerPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Service Zertifikat ähnelt.
        /// </summary>
        public static string TXT_Service_Zertifikat {
            get {
                return ResourceManager.GetString("TXT_Service_Zertifikat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sichere Verbindung (SSL) ähnelt.
        /// </summary>
        public static string TXT_Sichere_Verbindung_SSL {
            get {
                return ResourceManager.GetString("TXT_Sichere_Verbindung_SSL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sicherheitsabfrage ähnelt.
        /// </summary>
        public static string TXT_Sicherheitsabfrage {
            get {
                return ResourceManager.GetString("TXT_Sicherheitsabfrage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sicherheitsfonds ähnelt.
        /// </summary>
        public static string TXT_Sicherheitsfonds {
            get {
                return ResourceManager.GetString("TXT_Sicherheitsfonds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sicherheitsgruppe ähnelt.
        /// </summary>
        public static string TXT_SicherheitsGruppe {
            get {
                return ResourceManager.GetString("TXT_SicherheitsGruppe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sicherheitsgruppe bearbeiten ähnelt.
        /// </summary>
        public static string TXT_SicherheitsGruppe_Aendern {
            get {
                return ResourceManager.GetString("TXT_SicherheitsGruppe_Aendern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sicherheitsgruppe anzeigen ähnelt.
        /// </summary>
        public static string TXT_SicherheitsGruppe_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_SicherheitsGruppe_Anzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sicherheitsgruppe löschen ähnelt.
        /// </summary>
        public static string TXT_SicherheitsGruppe_Loeschen {
            get {
                return ResourceManager.GetString("TXT_SicherheitsGruppe_Loeschen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sicherheitsgruppe neu erfassen ähnelt.
        /// </summary>
        public static string TXT_SicherheitsGruppe_Neuerfassen {
            get {
                return ResourceManager.GetString("TXT_SicherheitsGruppe_Neuerfassen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sicherung erstellen ähnelt.
        /// </summary>
        public static string TXT_Sicherung_erstellen {
            get {
                return ResourceManager.GetString("TXT_Sicherung_erstellen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sicherung Kalenderjahr erstellen ähnelt.
        /// </summary>
        public static string TXT_Sicherung_Kalenderjahr_erstellen {
            get {
                return ResourceManager.GetString("TXT_Sicherung_Kalenderjahr_erstellen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sicherung zurückholen ähnelt.
        /// </summary>
        public static string TXT_Sicherung_zurueckholen {
            get {
                return ResourceManager.GetString("TXT_Sicherung_zurueckholen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sicherungsart ähnelt.
        /// </summary>
        public static string TXT_Sicherungsart {
            get {
                return ResourceManager.GetString("TXT_Sicherungsart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sicherungsdatum ähnelt.
        /// </summary>
        public static string TXT_Sicherungsdatum {
            get {
                return ResourceManager.GetString("TXT_Sicherungsdatum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sicherungsdatum in den Dateiname integrieren ähnelt.
        /// </summary>
        public static string TXT_Sicherungsdatum_InDateiname_integrieren {
            get {
                return ResourceManager.GetString("TXT_Sicherungsdatum_InDateiname_integrieren", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sicht anhand ähnelt.
        /// </summary>
        public static string TXT_Sicht_anhand {
            get {
                return ResourceManager.GetString("TXT_Sicht_anhand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie haben Bereits ein Login erstellt! ähnelt.
        /// </summary>
        public static string TXT_Sie_haben_Bereits_ein_Login {
            get {
                return ResourceManager.GetString("TXT_Sie_haben_Bereits_ein_Login", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie können Datenaufbereitung starten ähnelt.
        /// </summary>
        public static string TXT_Sie_koennen_Datenaufbereitung_starten {
            get {
                return ResourceManager.GetString("TXT_Sie_koennen_Datenaufbereitung_starten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sie können Lohnverarbeitung starten ähnelt.
        /// </summary>
        public static string TXT_Sie_koennen_Lohnverarbeitung_starten {
            get {
                return ResourceManager.GetString("TXT_Sie_koennen_Lohnverarbeitung_starten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Soll der Betrag manuell erfassen? ähnelt.
        /// </summary>
        public static string TXT_Soll_der_Betrag_manuell_erfassen {
            get {
                return ResourceManager.GetString("TXT_Soll_der_Betrag_manuell_erfassen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Soll/Haben Spalten ähnelt.
        /// </summary>
        public static string TXT_Soll_Haben_Spalten {
            get {
                return ResourceManager.GetString("TXT_Soll_Haben_Spalten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sollkonto ähnelt.
        /// </summary>
        public static string TXT_Soll_Konto {
            get {
                return ResourceManager.GetString("TXT_Soll_Konto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sonstige Auszahlungen ähnelt.
        /// </summary>
        public static string TXT_Sonstige_Auszahlungen {
            get {
                return ResourceManager.GetString("TXT_Sonstige_Auszahlungen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sort ähnelt.
        /// </summary>
        public static string TXT_Sort {
            get {
                return ResourceManager.GetString("TXT_Sort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sortierung ähnelt.
        /// </summary>
        public static string TXT_Sortierung {
            get {
                return ResourceManager.GetString("TXT_Sortierung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die bspw. 756.XXXX.XXXX.XX ähnelt.
        /// </summary>
        public static string TXT_SozialversicherungsNr_Eingabeformat {
            get {
                return ResourceManager.GetString("TXT_SozialversicherungsNr_Eingabeformat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sozialversicherungsnr.: unbekannt ähnelt.
        /// </summary>
        public static string TXT_SozialversicherungsNr_Unbekannt {
            get {
                return ResourceManager.GetString("TXT_SozialversicherungsNr_Unbekannt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sozialversicherungsnummer ähnelt.
        /// </summary>
        public static string TXT_Sozialversicherungsnummer {
            get {
                return ResourceManager.GetString("TXT_Sozialversicherungsnummer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Spaltenanzeige ähnelt.
        /// </summary>
        public static string TXT_Spaltenanzeige {
            get {
                return ResourceManager.GetString("TXT_Spaltenanzeige", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sparen ähnelt.
        /// </summary>
        public static string TXT_Sparen {
            get {
                return ResourceManager.GetString("TXT_Sparen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Speichern als Datei ähnelt.
        /// </summary>
        public static string TXT_Speichern_als_Datei {
            get {
                return ResourceManager.GetString("TXT_Speichern_als_Datei", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Spesenreglement ähnelt.
        /// </summary>
        public static string TXT_Spesenreglement {
            get {
                return ResourceManager.GetString("TXT_Spesenreglement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Spesenreglement durch Kanton genehmigt ähnelt.
        /// </summary>
        public static string TXT_Spesenreglement_durch_Kanton_genehmigt {
            get {
                return ResourceManager.GetString("TXT_Spesenreglement_durch_Kanton_genehmigt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Spesenreglement Unternehmen ähnelt.
        /// </summary>
        public static string TXT_Spesenreglement_Unternehmen {
            get {
                return ResourceManager.GetString("TXT_Spesenreglement_Unternehmen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Spezialaktionen ähnelt.
        /// </summary>
        public static string TXT_Spezialaktionen {
            get {
                return ResourceManager.GetString("TXT_Spezialaktionen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Spezialfälle ähnelt.
        /// </summary>
        public static string TXT_Spezialfaelle {
            get {
                return ResourceManager.GetString("TXT_Spezialfaelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Speziallauf 1 ähnelt.
        /// </summary>
        public static string TXT_Speziallauf1 {
            get {
                return ResourceManager.GetString("TXT_Speziallauf1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Speziallauf 2 ähnelt.
        /// </summary>
        public static string TXT_Speziallauf2 {
            get {
                return ResourceManager.GetString("TXT_Speziallauf2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Spezialmeldung ähnelt.
        /// </summary>
        public static string TXT_Spezialmeldung {
            get {
                return ResourceManager.GetString("TXT_Spezialmeldung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Splittung ähnelt.
        /// </summary>
        public static string TXT_Splittung {
            get {
                return ResourceManager.GetString("TXT_Splittung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sprache ähnelt.
        /// </summary>
        public static string TXT_Sprache {
            get {
                return ResourceManager.GetString("TXT_Sprache", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sprache bearbeiten ähnelt.
        /// </summary>
        public static string TXT_Sprache_Aendern {
            get {
                return ResourceManager.GetString("TXT_Sprache_Aendern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sprache anzeigen ähnelt.
        /// </summary>
        public static string TXT_Sprache_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_Sprache_Anzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sprache erfassen ähnelt.
        /// </summary>
        public static string TXT_Sprache_Erfassen {
            get {
                return ResourceManager.GetString("TXT_Sprache_Erfassen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SSL-Nr. ähnelt.
        /// </summary>
        public static string TXT_SSL_Nummer {
            get {
                return ResourceManager.GetString("TXT_SSL_Nummer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die SSL-Arbeitgebernummer ähnelt.
        /// </summary>
        public static string TXT_SSL_Nummer_Arbeitgebernummer {
            get {
                return ResourceManager.GetString("TXT_SSL_Nummer_Arbeitgebernummer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die staatenlos ähnelt.
        /// </summary>
        public static string TXT_staatenlos {
            get {
                return ResourceManager.GetString("TXT_staatenlos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Staatsangehörigkeit ähnelt.
        /// </summary>
        public static string TXT_Staatsangehoerigkeit {
            get {
                return ResourceManager.GetString("TXT_Staatsangehoerigkeit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stammblatt ähnelt.
        /// </summary>
        public static string TXT_Stammblatt {
            get {
                return ResourceManager.GetString("TXT_Stammblatt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stammdaten ähnelt.
        /// </summary>
        public static string TXT_Stammdaten {
            get {
                return ResourceManager.GetString("TXT_Stammdaten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Standard ähnelt.
        /// </summary>
        public static string TXT_Standard {
            get {
                return ResourceManager.GetString("TXT_Standard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Standardbuchungsmethode Fibu-Belege ähnelt.
        /// </summary>
        public static string TXT_Standard_Buchungsmethode_Fibu_Belege {
            get {
                return ResourceManager.GetString("TXT_Standard_Buchungsmethode_Fibu_Belege", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Standard Report ähnelt.
        /// </summary>
        public static string TXT_Standard_Report {
            get {
                return ResourceManager.GetString("TXT_Standard_Report", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Standard Sortierreihenfolge Lohnverarbeitung ähnelt.
        /// </summary>
        public static string TXT_Standard_Sortierreihenfolge_Lohnverarbeitung {
            get {
                return ResourceManager.GetString("TXT_Standard_Sortierreihenfolge_Lohnverarbeitung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Standardtext QST Einsprachefrist ausgeben ähnelt.
        /// </summary>
        public static string TXT_Standardtext_QST_Einsprachefrist_ausgeben {
            get {
                return ResourceManager.GetString("TXT_Standardtext_QST_Einsprachefrist_ausgeben", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Standort-Parameter ähnelt.
        /// </summary>
        public static string TXT_StandortParameter {
            get {
                return ResourceManager.GetString("TXT_StandortParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Start ähnelt.
        /// </summary>
        public static string TXT_Start {
            get {
                return ResourceManager.GetString("TXT_Start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ungültige Zeichen: &apos; ähnelt.
        /// </summary>
        public static string TXT_Startparameter_ungueltige_Zeichen {
            get {
                return ResourceManager.GetString("TXT_Startparameter_ungueltige_Zeichen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Statistik ähnelt.
        /// </summary>
        public static string TXT_Statistik {
            get {
                return ResourceManager.GetString("TXT_Statistik", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Statistik BFS ähnelt.
        /// </summary>
        public static string TXT_Statistik_BFS {
            get {
                return ResourceManager.GetString("TXT_Statistik_BFS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Statistikjahr ähnelt.
        /// </summary>
        public static string TXT_Statistik_Jahr {
            get {
                return ResourceManager.GetString("TXT_Statistik_Jahr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Statistik Lohnstrukturerhebung ähnelt.
        /// </summary>
        public static string TXT_Statistik_Lohnstrukturerhebung {
            get {
                return ResourceManager.GetString("TXT_Statistik_Lohnstrukturerhebung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Statistik Oktober ähnelt.
        /// </summary>
        public static string TXT_Statistik_Oktober {
            get {
                return ResourceManager.GetString("TXT_Statistik_Oktober", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Status ähnelt.
        /// </summary>
        public static string TXT_Status {
            get {
                return ResourceManager.GetString("TXT_Status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lohnabrechnung erstellt ähnelt.
        /// </summary>
        public static string TXT_Status_Lohnabrechnung_01 {
            get {
                return ResourceManager.GetString("TXT_Status_Lohnabrechnung_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lohnabrechnung geändert ähnelt.
        /// </summary>
        public static string TXT_Status_Lohnabrechnung_02 {
            get {
                return ResourceManager.GetString("TXT_Status_Lohnabrechnung_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lohnabrechnung kontrolliert ähnelt.
        /// </summary>
        public static string TXT_Status_Lohnabrechnung_03 {
            get {
                return ResourceManager.GetString("TXT_Status_Lohnabrechnung_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lohnabrechnung verbucht ähnelt.
        /// </summary>
        public static string TXT_Status_Lohnabrechnung_04 {
            get {
                return ResourceManager.GetString("TXT_Status_Lohnabrechnung_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lohnabrechnung gezahlt ähnelt.
        /// </summary>
        public static string TXT_Status_Lohnabrechnung_05 {
            get {
                return ResourceManager.GetString("TXT_Status_Lohnabrechnung_05", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Lohnabrechnung kontrolliert &amp; verbucht ähnelt.
        /// </summary>
        public static string TXT_Status_Lohnabrechnung_06 {
            get {
                return ResourceManager.GetString("TXT_Status_Lohnabrechnung_06", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alle auf kontrolliert setzen ähnelt.
        /// </summary>
        public static string TXT_Status_Lohnabrechnung_AlleAufKontrolliert_setzen {
            get {
                return ResourceManager.GetString("TXT_Status_Lohnabrechnung_AlleAufKontrolliert_setzen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alle auf nicht kontrolliert setzen ähnelt.
        /// </summary>
        public static string TXT_Status_Lohnabrechnung_AlleAufNichtKontrolliert_setzen {
            get {
                return ResourceManager.GetString("TXT_Status_Lohnabrechnung_AlleAufNichtKontrolliert_setzen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Einfachzahlung: Zahlungsfreigabe ausstehend ähnelt.
        /// </summary>
        public static string TXT_Status_Lohnabrechnung_Einfachzahlung_Zahlungsfreigabe_ausstehend {
            get {
                return ResourceManager.GetString("TXT_Status_Lohnabrechnung_Einfachzahlung_Zahlungsfreigabe_ausstehend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Freigegebene Einfachzahlung ähnelt.
        /// </summary>
        public static string TXT_Status_Lohnabrechnung_Freigegebene_Einfachzahlung {
            get {
                return ResourceManager.GetString("TXT_Status_Lohnabrechnung_Freigegebene_Einfachzahlung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Freigegebene Mehrfachzahlung ähnelt.
        /// </summary>
        public static string TXT_Status_Lohnabrechnung_Freigegebene_Mehrfachzahlung {
            get {
                return ResourceManager.GetString("TXT_Status_Lohnabrechnung_Freigegebene_Mehrfachzahlung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mehrfachzahlung erstellt ähnelt.
        /// </summary>
        public static string TXT_Status_Lohnabrechnung_Mehrfachzahlung_01 {
            get {
                return ResourceManager.GetString("TXT_Status_Lohnabrechnung_Mehrfachzahlung_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mehrfachzahlung geändert ähnelt.
        /// </summary>
        public static string TXT_Status_Lohnabrechnung_Mehrfachzahlung_02 {
            get {
                return ResourceManager.GetString("TXT_Status_Lohnabrechnung_Mehrfachzahlung_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mehrfachzahlung kontrolliert ähnelt.
        /// </summary>
        public static string TXT_Status_Lohnabrechnung_Mehrfachzahlung_03 {
            get {
                return ResourceManager.GetString("TXT_Status_Lohnabrechnung_Mehrfachzahlung_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mehrfachzahlung verbucht ähnelt.
        /// </summary>
        public static string TXT_Status_Lohnabrechnung_Mehrfachzahlung_04 {
            get {
                return ResourceManager.GetString("TXT_Status_Lohnabrechnung_Mehrfachzahlung_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mehrfachzahlung gezahlt ähnelt.
        /// </summary>
        public static string TXT_Status_Lohnabrechnung_Mehrfachzahlung_05 {
            get {
                return ResourceManager.GetString("TXT_Status_Lohnabrechnung_Mehrfachzahlung_05", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mehrfachzahlung kontrolliert &amp; verbucht ähnelt.
        /// </summary>
        public static string TXT_Status_Lohnabrechnung_Mehrfachzahlung_06 {
            get {
                return ResourceManager.GetString("TXT_Status_Lohnabrechnung_Mehrfachzahlung_06", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mehrfachzahlung: Zahlungsfreigabe ausstehend ähnelt.
        /// </summary>
        public static string TXT_Status_Lohnabrechnung_Mehrfachzahlung_Zahlungsfreigabe_ausstehend {
            get {
                return ResourceManager.GetString("TXT_Status_Lohnabrechnung_Mehrfachzahlung_Zahlungsfreigabe_ausstehend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verbuchte Einfachzahlung ähnelt.
        /// </summary>
        public static string TXT_Status_Lohnabrechnung_Verbuchte_Einfachzahlung {
            get {
                return ResourceManager.GetString("TXT_Status_Lohnabrechnung_Verbuchte_Einfachzahlung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verbuchte Mehrfachzahlung ähnelt.
        /// </summary>
        public static string TXT_Status_Lohnabrechnung_Verbuchte_Mehrfachzahlung {
            get {
                return ResourceManager.GetString("TXT_Status_Lohnabrechnung_Verbuchte_Mehrfachzahlung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Status QST Kantons ähnelt.
        /// </summary>
        public static string TXT_Status_QST_Kantons {
            get {
                return ResourceManager.GetString("TXT_Status_QST_Kantons", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der Zahlungsauftrag kann noch zurückgesetzt werden ähnelt.
        /// </summary>
        public static string TXT_Status_Zahlungsauftrag_kann_zurueckgesetzt_werden {
            get {
                return ResourceManager.GetString("TXT_Status_Zahlungsauftrag_kann_zurueckgesetzt_werden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Statusabfrage ähnelt.
        /// </summary>
        public static string TXT_Statusabfrage {
            get {
                return ResourceManager.GetString("TXT_Statusabfrage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Statusabfrage gestartet ähnelt.
        /// </summary>
        public static string TXT_Statusabfrage_gestartet {
            get {
                return ResourceManager.GetString("TXT_Statusabfrage_gestartet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Statusmeldung ähnelt.
        /// </summary>
        public static string TXT_Statusmeldung {
            get {
                return ResourceManager.GetString("TXT_Statusmeldung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stellvertreter ähnelt.
        /// </summary>
        public static string TXT_Stellvertreter {
            get {
                return ResourceManager.GetString("TXT_Stellvertreter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stellvertreter Unternehmen ähnelt.
        /// </summary>
        public static string TXT_Stellvertreter_Unternehmen {
            get {
                return ResourceManager.GetString("TXT_Stellvertreter_Unternehmen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stellvertretung / Einsatz ähnelt.
        /// </summary>
        public static string TXT_StellvertretungEinsatz {
            get {
                return ResourceManager.GetString("TXT_StellvertretungEinsatz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Steuer in % ähnelt.
        /// </summary>
        public static string TXT_Steuer_Prozent {
            get {
                return ResourceManager.GetString("TXT_Steuer_Prozent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Storniert ähnelt.
        /// </summary>
        public static string TXT_Stoniert {
            get {
                return ResourceManager.GetString("TXT_Stoniert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Storniert ähnelt.
        /// </summary>
        public static string TXT_Storniert {
            get {
                return ResourceManager.GetString("TXT_Storniert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Storno ähnelt.
        /// </summary>
        public static string TXT_Storno {
            get {
                return ResourceManager.GetString("TXT_Storno", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stornobuchung ähnelt.
        /// </summary>
        public static string TXT_Stornobuchung {
            get {
                return ResourceManager.GetString("TXT_Stornobuchung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Strasse ähnelt.
        /// </summary>
        public static string TXT_Strasse {
            get {
                return ResourceManager.GetString("TXT_Strasse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gruppierung der Abschnitte expandieren (oder nicht) ähnelt.
        /// </summary>
        public static string TXT_Struktur_Expand {
            get {
                return ResourceManager.GetString("TXT_Struktur_Expand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stufe ähnelt.
        /// </summary>
        public static string TXT_Stufe {
            get {
                return ResourceManager.GetString("TXT_Stufe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stunden ähnelt.
        /// </summary>
        public static string TXT_Stunden {
            get {
                return ResourceManager.GetString("TXT_Stunden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stundenlohn ähnelt.
        /// </summary>
        public static string TXT_Stundenlohn {
            get {
                return ResourceManager.GetString("TXT_Stundenlohn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die regelmässig ausbezahlt ähnelt.
        /// </summary>
        public static string TXT_Stundenlohn_regelmässig_ausbezahlt {
            get {
                return ResourceManager.GetString("TXT_Stundenlohn_regelmässig_ausbezahlt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die unregelmässig ausbezahlt ähnelt.
        /// </summary>
        public static string TXT_Stundenlohn_unregelmässig_ausbezahlt {
            get {
                return ResourceManager.GetString("TXT_Stundenlohn_unregelmässig_ausbezahlt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stundenpensum in % ähnelt.
        /// </summary>
        public static string TXT_Stundenpensum_in_Prozent {
            get {
                return ResourceManager.GetString("TXT_Stundenpensum_in_Prozent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stunden pro Woche ähnelt.
        /// </summary>
        public static string TXT_StundenProWoche {
            get {
                return ResourceManager.GetString("TXT_StundenProWoche", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sub ähnelt.
        /// </summary>
        public static string TXT_SubNummer {
            get {
                return ResourceManager.GetString("TXT_SubNummer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Summe aller AHV-freien Löhne ähnelt.
        /// </summary>
        public static string TXT_Summe_aller_AHV_freien_Loehne {
            get {
                return ResourceManager.GetString("TXT_Summe_aller_AHV_freien_Loehne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Summe aller AHV-Löhne ähnelt.
        /// </summary>
        public static string TXT_Summe_aller_AHV_Loehne {
            get {
                return ResourceManager.GetString("TXT_Summe_aller_AHV_Loehne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Summe aller ALV-freien Löhne ähnelt.
        /// </summary>
        public static string TXT_Summe_aller_ALV_freien_Loehne {
            get {
                return ResourceManager.GetString("TXT_Summe_aller_ALV_freien_Loehne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Summe aller ALV-Löhne ähnelt.
        /// </summary>
        public static string TXT_Summe_aller_ALV_Loehne {
            get {
                return ResourceManager.GetString("TXT_Summe_aller_ALV_Loehne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Summe aller ALVZ-Löhne ähnelt.
        /// </summary>
        public static string TXT_Summe_aller_ALVZ_Loehne {
            get {
                return ResourceManager.GetString("TXT_Summe_aller_ALVZ_Loehne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Summe aller FLG-Löhne ähnelt.
        /// </summary>
        public static string TXT_Summe_aller_FLG_Loehne {
            get {
                return ResourceManager.GetString("TXT_Summe_aller_FLG_Loehne", resourceCulture);
            }
        }
    }
}
