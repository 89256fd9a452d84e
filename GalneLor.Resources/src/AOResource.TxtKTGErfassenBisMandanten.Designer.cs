namespace GalneLor.Resources.Resources {
    
       public partial class AOResource {
       
              /// <summary>
              ///   Looks up a localized string similar to Erfassen.
              /// </summary>
              public static string TXT_KTG_Erfassen {
                     get {
                            return ResourceManager.GetString("TXT_KTG_Erfassen", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Gesamttotal.
              /// </summary>
              public static string TXT_KTG_Gesamttotal {
                     get {
                            return ResourceManager.GetString("TXT_KTG_Gesamttotal", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohntotal Versicherungskategorie.
              /// </summary>
              public static string TXT_KTG_Lohntotal_Versicherungskategorie {
                     get {
                            return ResourceManager.GetString("TXT_KTG_Lohntotal_Versicherungskategorie", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Versicherer.
              /// </summary>
              public static string TXT_KTG_Versicherer {
                     get {
                            return ResourceManager.GetString("TXT_KTG_Versicherer", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Versicherungslösungen.
              /// </summary>
              public static string TXT_KTG_Versicherungsloesungen {
                     get {
                            return ResourceManager.GetString("TXT_KTG_Versicherungsloesungen", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to KTG-Code.
              /// </summary>
              public static string TXT_KTGCode {
                     get {
                            return ResourceManager.GetString("TXT_KTGCode", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Kum..
              /// </summary>
              public static string TXT_Kum {
                     get {
                            return ResourceManager.GetString("TXT_Kum", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Kundennummer.
              /// </summary>
              public static string TXT_KundenNummer {
                     get {
                            return ResourceManager.GetString("TXT_KundenNummer", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Kurs.
              /// </summary>
              public static string TXT_Kurs {
                     get {
                            return ResourceManager.GetString("TXT_Kurs", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Land.
              /// </summary>
              public static string TXT_Land {
                     get {
                            return ResourceManager.GetString("TXT_Land", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Land/PLZ/Ort.
              /// </summary>
              public static string TXT_Land_Plz_Ort {
                     get {
                            return ResourceManager.GetString("TXT_Land_Plz_Ort", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Landwirtschaftlicher Angestellter.
              /// </summary>
              public static string TXT_LandwirtschaftlicherAngestellter {
                     get {
                            return ResourceManager.GetString("TXT_LandwirtschaftlicherAngestellter", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lauf-Nr.
              /// </summary>
              public static string TXT_LaufNr {
                     get {
                            return ResourceManager.GetString("TXT_LaufNr", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Laufwerk.
              /// </summary>
              public static string TXT_Laufwerk {
                     get {
                            return ResourceManager.GetString("TXT_Laufwerk", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Laufwerke aktualisieren.
              /// </summary>
              public static string TXT_Laufwerk_aktualisieren {
                     get {
                            return ResourceManager.GetString("TXT_Laufwerk_aktualisieren", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Leeres Personalstammblatt.
              /// </summary>
              public static string TXT_Leeres_Personalstammblatt {
                     get {
                            return ResourceManager.GetString("TXT_Leeres_Personalstammblatt", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Arbeitsnehmerbeiträge werden bezahlt:
              ///0 Arbeitnehmerbeiträge werden nicht bezahlt bzw die Lohnart hat keine Auswirkung auf den AHV-Lohn
              ///1 Arbeitnehmerbeiträge werden bezahlt
              ///2 Ist eine Zahlung, die den Nettolohn des Arbeitnehmers herabsetzt (z.B. Vorschuss, Spesenvorschuss)
              ///.
              /// </summary>
              public static string TXT_Legende_LohnartKennzeichen {
                     get {
                            return ResourceManager.GetString("TXT_Legende_LohnartKennzeichen", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Arbeitnehmerbeiträge werden bezahlt:
              ///0 Arbeitnehmerbeiträge werden nicht bezahlt bzw die Lohnart hat keine Auswirkung auf den AHV-Lohn
              ///1 Arbeitnehmerbeiträge werden bezahlt.
              /// </summary>
              public static string TXT_Legende_LohnartKennzeichen_Wert1 {
                     get {
                            return ResourceManager.GetString("TXT_Legende_LohnartKennzeichen_Wert1", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lektionen.
              /// </summary>
              public static string TXT_Lektionen {
                     get {
                            return ResourceManager.GetString("TXT_Lektionen", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lektionen pro Woche.
              /// </summary>
              public static string TXT_LektionenProWoche {
                     get {
                            return ResourceManager.GetString("TXT_LektionenProWoche", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Letzte Statusabfrage.
              /// </summary>
              public static string TXT_Letzte_Statusabfrage {
                     get {
                            return ResourceManager.GetString("TXT_Letzte_Statusabfrage", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Letzte Beschäftigungsperiode.
              /// </summary>
              public static string TXT_LetzteBeschaeftigungsperiode {
                     get {
                            return ResourceManager.GetString("TXT_LetzteBeschaeftigungsperiode", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Letzter Austritt.
              /// </summary>
              public static string TXT_LetzterAustritt {
                     get {
                            return ResourceManager.GetString("TXT_LetzterAustritt", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Letztmals verifiziert.
              /// </summary>
              public static string TXT_Letztmals_verifiziert {
                     get {
                            return ResourceManager.GetString("TXT_Letztmals_verifiziert", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Link zum Endempfänger.
              /// </summary>
              public static string TXT_Link_zum_Endempfaenger {
                     get {
                            return ResourceManager.GetString("TXT_Link_zum_Endempfaenger", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Linksbündig.
              /// </summary>
              public static string TXT_Linksbuendig {
                     get {
                            return ResourceManager.GetString("TXT_Linksbuendig", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Listen im PDF-Format angeschaut werden.
              /// </summary>
              public static string TXT_Listen_im_PDFFormat_Viewgen {
                     get {
                            return ResourceManager.GetString("TXT_Listen_im_PDFFormat_Viewgen", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lizenz.
              /// </summary>
              public static string TXT_Lizenz {
                     get {
                            return ResourceManager.GetString("TXT_Lizenz", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lizenz abgelaufen.
              /// </summary>
              public static string TXT_Lizenz_abgelaufen {
                     get {
                            return ResourceManager.GetString("TXT_Lizenz_abgelaufen", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Melden Sie sich als Administrator an und aktivieren Sie den Lizenzschlüssel..
              /// </summary>
              public static string TXT_Lizenz_aktivieren_Admin_Schritt1 {
                     get {
                            return ResourceManager.GetString("TXT_Lizenz_aktivieren_Admin_Schritt1", resourceCulture);
                     }
              }
       
              public static string TXT_Lizenz_aktivieren_Admin_Schritt2 {
                     get {
                            return ResourceManager.GetString("TXT_Lizenz_aktivieren_Admin_Schritt2", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lizenzierung auf folgendem Computer aktiviert.
              /// </summary>
              public static string TXT_Lizenz_auf_folgenden_Computer_aktiviert {
                     get {
                            return ResourceManager.GetString("TXT_Lizenz_auf_folgenden_Computer_aktiviert", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lizenz erfolgreich aktiviert.
              /// </summary>
              public static string TXT_Lizenz_erfolgreich_aktiviert {
                     get {
                            return ResourceManager.GetString("TXT_Lizenz_erfolgreich_aktiviert", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lizenz gültig.
              /// </summary>
              public static string TXT_Lizenz_gueltig {
                     get {
                            return ResourceManager.GetString("TXT_Lizenz_gueltig", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lizenz-ID.
              /// </summary>
              public static string TXT_Lizenz_ID {
                     get {
                            return ResourceManager.GetString("TXT_Lizenz_ID", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lizenz-Key.
              /// </summary>
              public static string TXT_Lizenz_Key {
                     get {
                            return ResourceManager.GetString("TXT_Lizenz_Key", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lizenzschlüssel in die Zwischenablage kopieren.
              /// </summary>
              public static string TXT_Lizenz_Key_Zwischenablage_kopieren {
                     get {
                            return ResourceManager.GetString("TXT_Lizenz_Key_Zwischenablage_kopieren", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lizenz suspendiert.
              /// </summary>
              public static string TXT_Lizenz_suspendiert {
                     get {
                            return ResourceManager.GetString("TXT_Lizenz_suspendiert", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lizenz übertragen.
              /// </summary>
              public static string TXT_Lizenz_uebertragen {
                     get {
                            return ResourceManager.GetString("TXT_Lizenz_uebertragen", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lizenzdetails.
              /// </summary>
              public static string TXT_Lizenzdetails {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzdetails", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lizenzen Ausprägung.
              /// </summary>
              public static string TXT_Lizenzen_Auspraegung {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzen_Auspraegung", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lizenzierte Module (Ausprägung).
              /// </summary>
              public static string TXT_Lizenzierte_Module_Auspraegung {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierte_Module_Auspraegung", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lizenzierung.
              /// </summary>
              public static string TXT_Lizenzierung {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierung", resourceCulture);
                     }
              }
       
              public static string TXT_Lizenzierung_AktiveLizenz_Vorhanden_AdminText {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierung_AktiveLizenz_Vorhanden_AdminText", resourceCulture);
                     }
              }
       
              public static string TXT_Lizenzierung_AktiveLizenz_Vorhanden_BenutzerText {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierung_AktiveLizenz_Vorhanden_BenutzerText", resourceCulture);
                     }
              }
       
              public static string TXT_Lizenzierung_AktiveLizenz_Vorhanden_Testphase {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierung_AktiveLizenz_Vorhanden_Testphase", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lizenz im Umfang Ihrer Eingabe Anzahl Mandanten {0} Anzahl Mitarbeiter {1}.
              /// </summary>
              public static string TXT_Lizenzierung_AktiveLizenz_Vorhanden_Text {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierung_AktiveLizenz_Vorhanden_Text", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Anzahl bestellte Lizenzen.
              /// </summary>
              public static string TXT_Lizenzierung_AuspraegungLohn_AnzahlBestellterLizenzen {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierung_AuspraegungLohn_AnzahlBestellterLizenzen", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Anzahl lizenzierter Mandanten.
              /// </summary>
              public static string TXT_Lizenzierung_AuspraegungLohn_AnzahlMandanten {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierung_AuspraegungLohn_AnzahlMandanten", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Anzahl lizenzierter Mitarbeiter.
              /// </summary>
              public static string TXT_Lizenzierung_AuspraegungLohn_AnzahlMitarbeiter {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierung_AuspraegungLohn_AnzahlMitarbeiter", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Benutzer-Lizenz aktiviert.
              /// </summary>
              public static string TXT_Lizenzierung_Benutzer_Lizenz_aktiviert {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierung_Benutzer_Lizenz_aktiviert", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Benutzer-Lizenzen aktiviert.
              /// </summary>
              public static string TXT_Lizenzierung_Benutzer_Lizenzen_aktiviert {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierung_Benutzer_Lizenzen_aktiviert", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Computer-Lizenz aktiviert.
              /// </summary>
              public static string TXT_lizenzierung_Computer_Lizenz_aktiviert {
                     get {
                            return ResourceManager.GetString("TXT_lizenzierung_Computer_Lizenz_aktiviert", resourceCulture);
                     }
              }
       
              public static string TXT_lizenzierung_Computer_Lizenzen_aktiviert {
                     get {
                            return ResourceManager.GetString("TXT_lizenzierung_Computer_Lizenzen_aktiviert", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to keine Ausprägung vorhanden.
              /// </summary>
              public static string TXT_Lizenzierung_keine_Auspraegung_vorhanden {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierung_keine_Auspraegung_vorhanden", resourceCulture);
                     }
              }
       
              public static string TXT_Lizenzierung_KeineLizenzVorhanden_AdminText {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierung_KeineLizenzVorhanden_AdminText", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Diese Arbeit ist nicht möglich. Wenden Sie sich an ihren administrativen Benutzer..
              /// </summary>
              public static string TXT_Lizenzierung_KeineLizenzVorhanden_BenutzerText {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierung_KeineLizenzVorhanden_BenutzerText", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Eine bestellte auf diesem Mandanten verfügbare Lizenz aktivieren.
              ///
              ///.
              /// </summary>
              public static string TXT_Lizenzierung_KeineLizenzVorhanden_Bestellung {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierung_KeineLizenzVorhanden_Bestellung", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Aktivieren Sie die Testphase und speichern Sie Ihre Eingaben. Wenn Sie nachträglich die Testphase aktivieren oder ändern ev. Umfang Anzahl Mandanten, Mitarbeiter), speichern Sie bitte wieder.
              ///
              ///.
              /// </summary>
              public static string TXT_Lizenzierung_KeineLizenzVorhanden_Testphase {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierung_KeineLizenzVorhanden_Testphase", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Testphase (Erlaubt die Erfassung und Nutzung von Mandaten/Mitarbeitern). Zu Beginn der Testphase am {0} Mandanten: {1} Mitarbeiter: {2} lizenziert.
              /// </summary>
              public static string TXT_Lizenzierung_KeineLizenzVorhanden_Text {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierung_KeineLizenzVorhanden_Text", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lizenzierte Module.
              /// </summary>
              public static string TXT_Lizenzierung_Lizenzierte_Module {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierung_Lizenzierte_Module", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lizenziertes Modul.
              /// </summary>
              public static string TXT_Lizenzierung_Lizenziertes_Modul {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierung_Lizenziertes_Modul", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lizenzierte produktive Nutzungslizenzen.
              /// </summary>
              public static string TXT_Lizenzierung_Produktive_Lizenzen {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierung_Produktive_Lizenzen", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lizenzierung Start Testphase.
              /// </summary>
              public static string TXT_Lizenzierung_Start_Testphase {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierung_Start_Testphase", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Die Testphase ist aktiv bis {0} (Testphase läuft noch), mindestens für {1} Mitarbeiter mit max. {2} Mandanten, aktivieren, Ihre Eingaben speichern, um die Testphase auf diesem Mandanten zu aktivieren..
              /// </summary>
              public static string TXT_Lizenzierung_Testlizenz_Vorhanden_AdminText {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierung_Testlizenz_Vorhanden_AdminText", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Die Testphase ist ab dem {0} aktiv. Bis zum Ende der Testphase können Sie für höchstens für {1} Mitarbeiter mit max. {2} Mandanten einen Lizenzschlüssel anfordern und aktivieren.
              ///Nach Ende der Testphase wird das System in den produktiven Lohnlauf ersatzlos gesperrt. Die Nutzung können Sie jederzeit kaufen..
              /// </summary>
              public static string TXT_Lizenzierung_Testlizenz_Vorhanden_BenutzerText {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierung_Testlizenz_Vorhanden_BenutzerText", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Dies ist nur eine Lizenzierung für die Testphasei. Kaufen Sie einen Lizenzschlüssel Ihrer Wahl auf (Anzahl Mitarbeiter/Mandanten), aktivieren Sie ihn und aktualisieren Sie die Ansicht. Wenn Sie die Eingabe der bestellten Lizenzen überschreiten werden Sie aufgefordert weitere kaufen..
              /// </summary>
              public static string TXT_Lizenzierung_Testlizenz_Vorhanden_Kaufen {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierung_Testlizenz_Vorhanden_Kaufen", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Testphase (nur ein Teil der Testmandanten und MA lizenziert) für {0} Mitarbeiter mit max. {1} Mandanten, aktivieren, Ihre Eingaben speichern, um die Testphase auf diesem Mandanten zu aktivieren..
              /// </summary>
              public static string TXT_Lizenzierung_Testlizenz_Vorhanden_Testphase {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierung_Testlizenz_Vorhanden_Testphase", resourceCulture);
                     }
              }
       
              public static string TXT_Lizenzierung_Testlizenz_Vorhanden_Text {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierung_Testlizenz_Vorhanden_Text", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Testlizenzen.
              /// </summary>
              public static string TXT_Lizenzierung_Testlizenzen {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierung_Testlizenzen", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Übersicht.
              /// </summary>
              public static string TXT_Lizenzierung_Uebersicht {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzierung_Uebersicht", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Der Lizenzschlüssel wurde bereits auf diesem Computer aktiviert.
              /// </summary>
              public static string TXT_Lizenzschluessel_auf_Computer_bereits_aktiviert {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzschluessel_auf_Computer_bereits_aktiviert", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Der Lizenzstatus wird automatisch aktualisiert..
              /// </summary>
              public static string TXT_Lizenzstatus_automatisch_aktualisiert {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzstatus_automatisch_aktualisiert", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Der Lizenzstatus kann nicht überprüft werden..
              /// </summary>
              public static string TXT_Lizenzstatus_kann_nicht_ueberprueft_werden {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzstatus_kann_nicht_ueberprueft_werden", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lizenztyp / Status.
              /// </summary>
              public static string TXT_Lizenztyp_Status {
                     get {
                            return ResourceManager.GetString("TXT_Lizenztyp_Status", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lizenzverwaltung.
              /// </summary>
              public static string TXT_Lizenzverwaltung {
                     get {
                            return ResourceManager.GetString("TXT_Lizenzverwaltung", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Log-Datei.
              /// </summary>
              public static string TXT_Log_Datei {
                     get {
                            return ResourceManager.GetString("TXT_Log_Datei", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Log-Datei einsehen.
              ///.
              /// </summary>
              public static string TXT_Log_Datei_einsehen {
                     get {
                            return ResourceManager.GetString("TXT_Log_Datei_einsehen", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Logfile.
              /// </summary>
              public static string TXT_Logfile {
                     get {
                            return ResourceManager.GetString("TXT_Logfile", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Logfile öffnen.
              /// </summary>
              public static string TXT_Logfile_oeffnen {
                     get {
                            return ResourceManager.GetString("TXT_Logfile_oeffnen", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Logfileverzeichnis öffnen.
              /// </summary>
              public static string TXT_Logfileverzeichnis_oeffnen {
                     get {
                            return ResourceManager.GetString("TXT_Logfileverzeichnis_oeffnen", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to E-Mail Angaben.
              /// </summary>
              public static string TXT_LohlaufDruckMailWizard_Header_EMail_Angaben {
                     get {
                            return ResourceManager.GetString("TXT_LohlaufDruckMailWizard_Header_EMail_Angaben", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Selektion.
              /// </summary>
              public static string TXT_LohlaufDruckMailWizard_Header_Selektion {
                     get {
                            return ResourceManager.GetString("TXT_LohlaufDruckMailWizard_Header_Selektion", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohn.
              /// </summary>
              public static string TXT_Lohn {
                     get {
                            return ResourceManager.GetString("TXT_Lohn", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohn ab.
              /// </summary>
              public static string TXT_LohnAb {
                     get {
                            return ResourceManager.GetString("TXT_LohnAb", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnabrechnung.
              /// </summary>
              public static string TXT_Lohnabrechnung {
                     get {
                            return ResourceManager.GetString("TXT_Lohnabrechnung", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Import nicht mehr mutierbar.
              /// </summary>
              public static string TXT_Lohnabrechnung_Nicht_Mutierbar {
                     get {
                            return ResourceManager.GetString("TXT_Lohnabrechnung_Nicht_Mutierbar", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Import nicht reaktivierbar.
              /// </summary>
              public static string TXT_Lohnabrechnung_Nicht_Zuruecksetzen {
                     get {
                            return ResourceManager.GetString("TXT_Lohnabrechnung_Nicht_Zuruecksetzen", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnabrechnungen drucken.
              /// </summary>
              public static string TXT_Lohnabrechnungen_drucken {
                     get {
                            return ResourceManager.GetString("TXT_Lohnabrechnungen_drucken", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnabrechnungen erstellen.
              /// </summary>
              public static string TXT_Lohnabrechnungen_Erstellen {
                     get {
                            return ResourceManager.GetString("TXT_Lohnabrechnungen_Erstellen", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnabrechnungen per E-Mail versenden.
              /// </summary>
              public static string TXT_Lohnabrechnungen_per_EMail_versenden {
                     get {
                            return ResourceManager.GetString("TXT_Lohnabrechnungen_per_EMail_versenden", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnabrechnungen vom.
              /// </summary>
              public static string TXT_Lohnabrechnungen_vom {
                     get {
                            return ResourceManager.GetString("TXT_Lohnabrechnungen_vom", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnart.
              /// </summary>
              public static string TXT_Lohnart {
                     get {
                            return ResourceManager.GetString("TXT_Lohnart", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnart aendern.
              /// </summary>
              public static string TXT_Lohnart_Aendern {
                     get {
                            return ResourceManager.GetString("TXT_Lohnart_Aendern", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnart anzeigen.
              /// </summary>
              public static string TXT_Lohnart_Anzeigen {
                     get {
                            return ResourceManager.GetString("TXT_Lohnart_Anzeigen", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnart erfassen.
              /// </summary>
              public static string TXT_Lohnart_Erfassen {
                     get {
                            return ResourceManager.GetString("TXT_Lohnart_Erfassen", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnart loeschen.
              /// </summary>
              public static string TXT_Lohnart_Loeschen {
                     get {
                            return ResourceManager.GetString("TXT_Lohnart_Loeschen", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnart wird nicht verbucht.
              /// </summary>
              public static string TXT_Lohnart_wird_nicht_verbucht {
                     get {
                            return ResourceManager.GetString("TXT_Lohnart_wird_nicht_verbucht", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnarten.
              /// </summary>
              public static string TXT_Lohnarten {
                     get {
                            return ResourceManager.GetString("TXT_Lohnarten", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnarten und Werte.
              /// </summary>
              public static string TXT_Lohnarten_und_Werte {
                     get {
                            return ResourceManager.GetString("TXT_Lohnarten_und_Werte", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnartenauswahl.
              /// </summary>
              public static string TXT_Lohnartenauswahl {
                     get {
                            return ResourceManager.GetString("TXT_Lohnartenauswahl", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnartenrekapitulation.
              /// </summary>
              public static string TXT_Lohnartenrekapitulation {
                     get {
                            return ResourceManager.GetString("TXT_Lohnartenrekapitulation", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnartenstamm.
              /// </summary>
              public static string TXT_Lohnartenstamm {
                     get {
                            return ResourceManager.GetString("TXT_Lohnartenstamm", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnartenzuteilung.
              /// </summary>
              public static string TXT_Lohnartenzuteilung {
                     get {
                            return ResourceManager.GetString("TXT_Lohnartenzuteilung", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnart-Nr. und/oder Buchungstext hinzufuegen.
              /// </summary>
              public static string TXT_LohnartNr_Buchungstext_hinzufuegen {
                     get {
                            return ResourceManager.GetString("TXT_LohnartNr_Buchungstext_hinzufuegen", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnausweis.
              /// </summary>
              public static string TXT_Lohnausweis {
                     get {
                            return ResourceManager.GetString("TXT_Lohnausweis", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnausweis drucken.
              /// </summary>
              public static string TXT_Lohnausweis_drucken {
                     get {
                            return ResourceManager.GetString("TXT_Lohnausweis_drucken", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnausweis Mitarbeiter einzeln.
              /// </summary>
              public static string TXT_Lohnausweis_Mitarbeiter_einzeln {
                     get {
                            return ResourceManager.GetString("TXT_Lohnausweis_Mitarbeiter_einzeln", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnausweise für.
              /// </summary>
              public static string TXT_Lohnausweise_fuer {
                     get {
                            return ResourceManager.GetString("TXT_Lohnausweise_fuer", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnausweise eines Jahres drucken.
              /// </summary>
              public static string TXT_Lohnausweise_Jahr_drucken {
                     get {
                            return ResourceManager.GetString("TXT_Lohnausweise_Jahr_drucken", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnauszahlung.
              /// </summary>
              public static string TXT_Lohnauszahlung {
                     get {
                            return ResourceManager.GetString("TXT_Lohnauszahlung", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnauszahlung in Bar-Quittung.
              /// </summary>
              public static string TXT_Lohnauszahlung_in_Bar_Quittung {
                     get {
                            return ResourceManager.GetString("TXT_Lohnauszahlung_in_Bar_Quittung", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohndaten.
              /// </summary>
              public static string TXT_Lohndaten {
                     get {
                            return ResourceManager.GetString("TXT_Lohndaten", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohndaten-Empfänger weitergeleitet nach.
              /// </summary>
              public static string TXT_Lohndaten_Empfaenger_Weitergeleitet {
                     get {
                            return ResourceManager.GetString("TXT_Lohndaten_Empfaenger_Weitergeleitet", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohndaten und Auszahlungen.
              /// </summary>
              public static string TXT_Lohndaten_und_Auszahlungen {
                     get {
                            return ResourceManager.GetString("TXT_Lohndaten_und_Auszahlungen", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohndetails.
              /// </summary>
              public static string TXT_Lohndetails {
                     get {
                            return ResourceManager.GetString("TXT_Lohndetails", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnform.
              /// </summary>
              public static string TXT_Lohnform {
                     get {
                            return ResourceManager.GetString("TXT_Lohnform", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnjahr.
              /// </summary>
              public static string TXT_Lohnjahr {
                     get {
                            return ResourceManager.GetString("TXT_Lohnjahr", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnkonti.
              /// </summary>
              public static string TXT_Lohnkonti {
                     get {
                            return ResourceManager.GetString("TXT_Lohnkonti", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnkonti aller Mitarbeiter.
              /// </summary>
              public static string TXT_Lohnkonti_aller_Mitarbeiter {
                     get {
                            return ResourceManager.GetString("TXT_Lohnkonti_aller_Mitarbeiter", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnkonti eines Mitarbeiters.
              /// </summary>
              public static string TXT_Lohnkonti_eines_Mitarbeiters {
                     get {
                            return ResourceManager.GetString("TXT_Lohnkonti_eines_Mitarbeiters", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnkonto.
              /// </summary>
              public static string TXT_Lohnkonto {
                     get {
                            return ResourceManager.GetString("TXT_Lohnkonto", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnkonto des Jahres.
              /// </summary>
              public static string TXT_Lohnkonto_des_Jahres {
                     get {
                            return ResourceManager.GetString("TXT_Lohnkonto_des_Jahres", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnlauf.
              /// </summary>
              public static string TXT_Lohnlauf {
                     get {
                            return ResourceManager.GetString("TXT_Lohnlauf", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnlauf Massenmutation.
              /// </summary>
              public static string TXT_Lohnlauf_Massenmutation {
                     get {
                            return ResourceManager.GetString("TXT_Lohnlauf_Massenmutation", resourceCulture);
                     }
              }
       
              public static string TXT_Lohnlauf_Mitarbeiterlohnadten_miteinbeziehen {
                     get {
                            return ResourceManager.GetString("TXT_Lohnlauf_Mitarbeiterlohnadten_miteinbeziehen", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnlauf-Nr..
              /// </summary>
              public static string TXT_Lohnlauf_Nr {
                     get {
                            return ResourceManager.GetString("TXT_Lohnlauf_Nr", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnlauf starten.
              /// </summary>
              public static string TXT_Lohnlauf_starten {
                     get {
                            return ResourceManager.GetString("TXT_Lohnlauf_starten", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnlauf-Assistent.
              /// </summary>
              public static string TXT_LohnlaufAssistent {
                     get {
                            return ResourceManager.GetString("TXT_LohnlaufAssistent", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnlauf-Typ.
              /// </summary>
              public static string TXT_LohnlaufTyp {
                     get {
                            return ResourceManager.GetString("TXT_LohnlaufTyp", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Berechnung.
              /// </summary>
              public static string TXT_LohnlaufWizard_Beschreibung_Berechnung {
                     get {
                            return ResourceManager.GetString("TXT_LohnlaufWizard_Beschreibung_Berechnung", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Beschäftigungsperiode.
              /// </summary>
              public static string TXT_LohnlaufWizard_Beschreibung_BeschaeftigungsPeriodeSelektion {
                     get {
                            return ResourceManager.GetString("TXT_LohnlaufWizard_Beschreibung_BeschaeftigungsPeriodeSelektion", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Fremdwährung.
              /// </summary>
              public static string TXT_LohnlaufWizard_Beschreibung_FremdwaehrungKurse {
                     get {
                            return ResourceManager.GetString("TXT_LohnlaufWizard_Beschreibung_FremdwaehrungKurse", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Übersicht Grundlagen.
              /// </summary>
              public static string TXT_LohnlaufWizard_Beschreibung_Grundlagen {
                     get {
                            return ResourceManager.GetString("TXT_LohnlaufWizard_Beschreibung_Grundlagen", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Mitarbeiter-Selektion.
              /// </summary>
              public static string TXT_LohnlaufWizard_Beschreibung_MitarbeiterSelektion {
                     get {
                            return ResourceManager.GetString("TXT_LohnlaufWizard_Beschreibung_MitarbeiterSelektion", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Nach Austritt.
              /// </summary>
              public static string TXT_LohnlaufWizard_Beschreibung_NachAustritt {
                     get {
                            return ResourceManager.GetString("TXT_LohnlaufWizard_Beschreibung_NachAustritt", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Übersicht offene Vorschüsse.
              /// </summary>
              public static string TXT_LohnlaufWizard_Beschreibung_OffeneVorschuesse {
                     get {
                            return ResourceManager.GetString("TXT_LohnlaufWizard_Beschreibung_OffeneVorschuesse", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Übersicht offene Termine.
              /// </summary>
              public static string TXT_LohnlaufWizard_Beschreibung_PendenteAufgaben {
                     get {
                            return ResourceManager.GetString("TXT_LohnlaufWizard_Beschreibung_PendenteAufgaben", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Quellensteuer.
              /// </summary>
              public static string TXT_LohnlaufWizard_Beschreibung_QST {
                     get {
                            return ResourceManager.GetString("TXT_LohnlaufWizard_Beschreibung_QST", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Quellensteuer Korrektur.
              /// </summary>
              public static string TXT_LohnlaufWizard_Beschreibung_QSTKorrektur {
                     get {
                            return ResourceManager.GetString("TXT_LohnlaufWizard_Beschreibung_QSTKorrektur", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Nachträglich QST-pflichtige Mitarbeiter.
              /// </summary>
              public static string TXT_LohnlaufWizard_Beschreibung_QSTPflichtigPersonNachAustritt {
                     get {
                            return ResourceManager.GetString("TXT_LohnlaufWizard_Beschreibung_QSTPflichtigPersonNachAustritt", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Übersicht der Lohnabrechnungen.
              /// </summary>
              public static string TXT_LohnlaufWizard_Beschreibung_UebersichtLohnabrechnungen {
                     get {
                            return ResourceManager.GetString("TXT_LohnlaufWizard_Beschreibung_UebersichtLohnabrechnungen", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Validierung.
              /// </summary>
              public static string TXT_LohnlaufWizard_Beschreibung_Validierung {
                     get {
                            return ResourceManager.GetString("TXT_LohnlaufWizard_Beschreibung_Validierung", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Zahlungsfreigabe.
              /// </summary>
              public static string TXT_LohnlaufWizard_Beschreibung_Zahlungsfreigabe {
                     get {
                            return ResourceManager.GetString("TXT_LohnlaufWizard_Beschreibung_Zahlungsfreigabe", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Nachträglich QST-pflichtige Mitarbeiter.
              /// </summary>
              public static string TXT_LohnlaufWizard_Titel_QSTPflichtigPersonNachAustritt {
                     get {
                            return ResourceManager.GetString("TXT_LohnlaufWizard_Titel_QSTPflichtigPersonNachAustritt", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnmeldung.
              /// </summary>
              public static string TXT_Lohnmeldung {
                     get {
                            return ResourceManager.GetString("TXT_Lohnmeldung", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnmeldung Quellensteuer.
              /// </summary>
              public static string TXT_Lohnmeldung_Quellensteuer {
                     get {
                            return ResourceManager.GetString("TXT_Lohnmeldung_Quellensteuer", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohn Sicherung.
              /// </summary>
              public static string TXT_LohnSicherung {
                     get {
                            return ResourceManager.GetString("TXT_LohnSicherung", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnstandard CH Version.
              /// </summary>
              public static string TXT_Lohnstandard_CH_Version {
                     get {
                            return ResourceManager.GetString("TXT_Lohnstandard_CH_Version", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnsumme Frauen.
              /// </summary>
              public static string TXT_Lohnsumme_Frauen {
                     get {
                            return ResourceManager.GetString("TXT_Lohnsumme_Frauen", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnsumme Männer.
              /// </summary>
              public static string TXT_Lohnsumme_Maenner {
                     get {
                            return ResourceManager.GetString("TXT_Lohnsumme_Maenner", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohntotal Kategorie Frauen.
              /// </summary>
              public static string TXT_Lohntotal_Kategorie_Frauen {
                     get {
                            return ResourceManager.GetString("TXT_Lohntotal_Kategorie_Frauen", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohntotal Kategorie Männer.
              /// </summary>
              public static string TXT_Lohntotal_Kategorie_Maenner {
                     get {
                            return ResourceManager.GetString("TXT_Lohntotal_Kategorie_Maenner", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohntotale.
              /// </summary>
              public static string TXT_Lohntotale {
                     get {
                            return ResourceManager.GetString("TXT_Lohntotale", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnverarbeitung.
              /// </summary>
              public static string TXT_Lohnverarbeitung {
                     get {
                            return ResourceManager.GetString("TXT_Lohnverarbeitung", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnverarbeitung starten.
              /// </summary>
              public static string TXT_Lohnverarbeitung_Starten {
                     get {
                            return ResourceManager.GetString("TXT_Lohnverarbeitung_Starten", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnverarbeitung Stellvertreter.
              /// </summary>
              public static string TXT_Lohnverarbeitung_Stellvertreter {
                     get {
                            return ResourceManager.GetString("TXT_Lohnverarbeitung_Stellvertreter", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnvereinvbarung.
              /// </summary>
              public static string TXT_Lohnvereinvbarung {
                     get {
                            return ResourceManager.GetString("TXT_Lohnvereinvbarung", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnzeile Text ändern.
              /// </summary>
              public static string TXT_Lohnzeile_Text_aendern {
                     get {
                            return ResourceManager.GetString("TXT_Lohnzeile_Text_aendern", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lohnzeile Text neu.
              /// </summary>
              public static string TXT_Lohnzeile_Text_neu {
                     get {
                            return ResourceManager.GetString("TXT_Lohnzeile_Text_neu", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Lokaler Datenträger.
              /// </summary>
              public static string TXT_Lokaler_Datenträeger {
                     get {
                            return ResourceManager.GetString("TXT_Lokaler_Datenträeger", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Männer.
              /// </summary>
              public static string TXT_Maenner {
                     get {
                            return ResourceManager.GetString("TXT_Maenner", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to männlich.
              /// </summary>
              public static string TXT_maennlich {
                     get {
                            return ResourceManager.GetString("TXT_maennlich", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to März.
              /// </summary>
              public static string TXT_Maerz {
                     get {
                            return ResourceManager.GetString("TXT_Maerz", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Mai.
              /// </summary>
              public static string TXT_Mai {
                     get {
                            return ResourceManager.GetString("TXT_Mai", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Mail Zentrale Konfiguration.
              /// </summary>
              public static string TXT_MailZentraleKonfiguration {
                     get {
                            return ResourceManager.GetString("TXT_MailZentraleKonfiguration", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Mandant.
              /// </summary>
              public static string TXT_Mandant {
                     get {
                            return ResourceManager.GetString("TXT_Mandant", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Mandant Testdaten erzeugen.
              /// </summary>
              public static string TXT_Mandant_Testdaten_erzeugen {
                     get {
                            return ResourceManager.GetString("TXT_Mandant_Testdaten_erzeugen", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Es werden unter Berücksichtigung aller aktiver Felder im Personalstamm, aller zu diesem Datum gültigen Lohnarten fiktive Testmitarbeiter erzeugt. Fremdwährungsarten/Fremdwährungswerte werden nicht erzeugt..
              /// </summary>
              public static string TXT_Mandant_Testdaten_erzeugen_Beschreibung {
                     get {
                            return ResourceManager.GetString("TXT_Mandant_Testdaten_erzeugen_Beschreibung", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Mandanten ändern.
              /// </summary>
              public static string TXT_Mandanten_Aendern {
                     get {
                            return ResourceManager.GetString("TXT_Mandanten_Aendern", resourceCulture);
                     }
              }
       
              /// <summary>
              ///   Looks up a localized string similar to Mandanten anzeigen.
              /// </summary>
              public static string TXT_Mandanten_Anzeigen {
                     get {
                            return ResourceManager.GetString("TXT_Mandanten_Anzeigen", resourceCulture);
                     }
              }
       }
}
