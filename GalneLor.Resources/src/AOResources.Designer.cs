namespace GalneLor.Resources.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class AOResource {
        public static string COM_QSTEMA_Austritt_AustrittUnternehmen {
            get {
                return ResourceManager.GetString("COM_QSTEMA_Austritt_AustrittUnternehmen", resourceCulture);
            }
        }
        public static string COM_QSTEMA_Austritt_Einbuergerung {
            get {
                return ResourceManager.GetString("COM_QSTEMA_Austritt_Einbuergerung", resourceCulture);
            }
        }
        public static string COM_QSTEMA_Austritt_Kantonswechsel {
            get {
                return ResourceManager.GetString("COM_QSTEMA_Austritt_Kantonswechsel", resourceCulture);
            }
        }
        public static string COM_QSTEMA_Austritt_NiederlassungC {
            get {
                return ResourceManager.GetString("COM_QSTEMA_Austritt_NiederlassungC", resourceCulture);
            }
        }
        public static string COM_QSTEMA_Austritt_TemporaereAnstellung {
            get {
                return ResourceManager.GetString("COM_QSTEMA_Austritt_TemporaereAnstellung", resourceCulture);
            }
        }
        public static string COM_QSTEMA_Eintritt_Andere {
            get {
                return ResourceManager.GetString("COM_QSTEMA_Eintritt_Andere", resourceCulture);
            }
        }
        public static string COM_QSTEMA_Eintritt_EintrittUnternehmen {
            get {
                return ResourceManager.GetString("COM_QSTEMA_Eintritt_EintrittUnternehmen", resourceCulture);
            }
        }
        public static string COM_QSTEMA_Eintritt_Kantonswechsel {
            get {
                return ResourceManager.GetString("COM_QSTEMA_Eintritt_Kantonswechsel", resourceCulture);
            }
        }
        public static string COM_QSTEMA_Mutation_Andere {
            get {
                return ResourceManager.GetString("COM_QSTEMA_Mutation_Andere", resourceCulture);
            }
        }
        public static string COM_QSTEMA_Mutation_ArbeitPartner {
            get {
                return ResourceManager.GetString("COM_QSTEMA_Mutation_ArbeitPartner", resourceCulture);
            }
        }
        public static string COM_QSTEMA_Mutation_ArbeitPartnerItalien {
            get {
                return ResourceManager.GetString("COM_QSTEMA_Mutation_ArbeitPartnerItalien", resourceCulture);
            }
        }
        public static string COM_QSTEMA_Mutation_Beschaeftigungsgrad {
            get {
                return ResourceManager.GetString("COM_QSTEMA_Mutation_Beschaeftigungsgrad", resourceCulture);
            }
        }
        public static string COM_QSTEMA_Mutation_Kinderabzug {
            get {
                return ResourceManager.GetString("COM_QSTEMA_Mutation_Kinderabzug", resourceCulture);
            }
        }
        public static string COM_QSTEMA_Mutation_Kirchensteuer {
            get {
                return ResourceManager.GetString("COM_QSTEMA_Mutation_Kirchensteuer", resourceCulture);
            }
        }
        public static string COM_QSTEMA_Mutation_Nebenerwerb {
            get {
                return ResourceManager.GetString("COM_QSTEMA_Mutation_Nebenerwerb", resourceCulture);
            }
        }
        public static string COM_QSTEMA_Mutation_Wohnadresse {
            get {
                return ResourceManager.GetString("COM_QSTEMA_Mutation_Wohnadresse", resourceCulture);
            }
        }
        public static string COM_QSTEMA_Mutation_Zivilstandes {
            get {
                return ResourceManager.GetString("COM_QSTEMA_Mutation_Zivilstandes", resourceCulture);
            }
        }
        public static string COM_QSTKategorie_GeldwertLeistungWohnsitzAusland {
            get {
                return ResourceManager.GetString("COM_QSTKategorie_GeldwertLeistungWohnsitzAusland", resourceCulture);
            }
        }
        public static string COM_QSTKategorie_Sondervereinbarung {
            get {
                return ResourceManager.GetString("COM_QSTKategorie_Sondervereinbarung", resourceCulture);
            }
        }
        public static string COM_QSTKategorie_VRHonorarWohnsitzAusland {
            get {
                return ResourceManager.GetString("COM_QSTKategorie_VRHonorarWohnsitzAusland", resourceCulture);
            }
        }
        public static string COM_QSTProRataMethodenTyp_EffektiveKalenderTage {
            get {
                return ResourceManager.GetString("COM_QSTProRataMethodenTyp_EffektiveKalenderTage", resourceCulture);
            }
        }
        public static string COM_QSTProRataMethodenTyp_Fix30Mit31 {
            get {
                return ResourceManager.GetString("COM_QSTProRataMethodenTyp_Fix30Mit31", resourceCulture);
            }
        }
        public static string COM_QSTProRataMethodenTyp_Fix30Ohne31 {
            get {
                return ResourceManager.GetString("COM_QSTProRataMethodenTyp_Fix30Ohne31", resourceCulture);
            }
        }
        public static string COM_QSTSatzErmittlungsTyp_AutoTarifTabelle {
            get {
                return ResourceManager.GetString("COM_QSTSatzErmittlungsTyp_AutoTarifTabelle", resourceCulture);
            }
        }
        public static string COM_QSTSatzErmittlungsTyp_ManuelleErfassung {
            get {
                return ResourceManager.GetString("COM_QSTSatzErmittlungsTyp_ManuelleErfassung", resourceCulture);
            }
        }
        public static string COM_QSTSteuersatzBestimmungTyp_Code_Auto {
            get {
                return ResourceManager.GetString("COM_QSTSteuersatzBestimmungTyp_Code_Auto", resourceCulture);
            }
        }
        public static string COM_QSTSteuersatzBestimmungTyp_Code_Manuell {
            get {
                return ResourceManager.GetString("COM_QSTSteuersatzBestimmungTyp_Code_Manuell", resourceCulture);
            }
        }
        public static string COM_QSTSteuersatzBestimmungTyp_Offene_Kategorie {
            get {
                return ResourceManager.GetString("COM_QSTSteuersatzBestimmungTyp_Offene_Kategorie", resourceCulture);
            }
        }
        public static string COM_QSTSteuersatzBestimmungTyp_OhneQSTAbzug {
            get {
                return ResourceManager.GetString("COM_QSTSteuersatzBestimmungTyp_OhneQSTAbzug", resourceCulture);
            }
        }
        public static string COM_QSTSteuersatzBestimmungTyp_Vordef_Beteiligungen {
            get {
                return ResourceManager.GetString("COM_QSTSteuersatzBestimmungTyp_Vordef_Beteiligungen", resourceCulture);
            }
        }
        public static string COM_QSTSteuersatzBestimmungTyp_Vordef_Sondervereinbarung {
            get {
                return ResourceManager.GetString("COM_QSTSteuersatzBestimmungTyp_Vordef_Sondervereinbarung", resourceCulture);
            }
        }
        public static string COM_QSTSteuersatzBestimmungTyp_Vordef_VRHonorar {
            get {
                return ResourceManager.GetString("COM_QSTSteuersatzBestimmungTyp_Vordef_VRHonorar", resourceCulture);
            }
        }
        public static string COM_Rente_KeineRente {
            get {
                return ResourceManager.GetString("COM_Rente_KeineRente", resourceCulture);
            }
        }
        public static string COM_Rente_Rente {
            get {
                return ResourceManager.GetString("COM_Rente_Rente", resourceCulture);
            }
        }
        public static string COM_ReportTypLohn_Buchungsbeleg {
            get {
                return ResourceManager.GetString("COM_ReportTypLohn_Buchungsbeleg", resourceCulture);
            }
        }
        public static string COM_ReportTypLohn_Lohnabrechnung {
            get {
                return ResourceManager.GetString("COM_ReportTypLohn_Lohnabrechnung", resourceCulture);
            }
        }
        public static string COM_ReportTypLohn_LohnartenRekap {
            get {
                return ResourceManager.GetString("COM_ReportTypLohn_LohnartenRekap", resourceCulture);
            }
        }
        public static string COM_ReportTypLohn_Lohnartenstamm {
            get {
                return ResourceManager.GetString("COM_ReportTypLohn_Lohnartenstamm", resourceCulture);
            }
        }
        public static string COM_ReportTypLohn_Mitarbeiterliste {
            get {
                return ResourceManager.GetString("COM_ReportTypLohn_Mitarbeiterliste", resourceCulture);
            }
        }
        public static string COM_ReportTypLohn_MitarbeiterLohnkonto {
            get {
                return ResourceManager.GetString("COM_ReportTypLohn_MitarbeiterLohnkonto", resourceCulture);
            }
        }
        public static string COM_ReportTypLohn_Mitarbeiterstammblatt {
            get {
                return ResourceManager.GetString("COM_ReportTypLohn_Mitarbeiterstammblatt", resourceCulture);
            }
        }
        public static string COM_ReportTypLohn_MitarbeiterstammblattLeer {
            get {
                return ResourceManager.GetString("COM_ReportTypLohn_MitarbeiterstammblattLeer", resourceCulture);
            }
        }
        public static string COM_ReportTypLohn_MitarbeiterVorschussBarQuittung {
            get {
                return ResourceManager.GetString("COM_ReportTypLohn_MitarbeiterVorschussBarQuittung", resourceCulture);
            }
        }
        public static string COM_ReportTypLohn_Unternehmensdaten {
            get {
                return ResourceManager.GetString("COM_ReportTypLohn_Unternehmensdaten", resourceCulture);
            }
        }
        public static string COM_ReportTypLohn_Zahlungsauftrag {
            get {
                return ResourceManager.GetString("COM_ReportTypLohn_Zahlungsauftrag", resourceCulture);
            }
        }
        public static string COM_Rz52Eingehalten_Eingehalten {
            get {
                return ResourceManager.GetString("COM_Rz52Eingehalten_Eingehalten", resourceCulture);
            }
        }
        public static string COM_Rz52Eingehalten_NichtEingehalten {
            get {
                return ResourceManager.GetString("COM_Rz52Eingehalten_NichtEingehalten", resourceCulture);
            }
        }
        public static string COM_Sprache_Deutsch {
            get {
                return ResourceManager.GetString("COM_Sprache_Deutsch", resourceCulture);
            }
        }
        public static string COM_Sprache_Englisch {
            get {
                return ResourceManager.GetString("COM_Sprache_Englisch", resourceCulture);
            }
        }
        public static string COM_Sprache_Franzoesisch {
            get {
                return ResourceManager.GetString("COM_Sprache_Franzoesisch", resourceCulture);
            }
        }
        public static string COM_Sprache_Italienisch {
            get {
                return ResourceManager.GetString("COM_Sprache_Italienisch", resourceCulture);
            }
        }
        public static string COM_StdLohn_Berechungsformel_Methode01 {
            get {
                return ResourceManager.GetString("COM_StdLohn_Berechungsformel_Methode01", resourceCulture);
            }
        }
        public static string COM_StdLohn_Berechungsformel_Methode02 {
            get {
                return ResourceManager.GetString("COM_StdLohn_Berechungsformel_Methode02", resourceCulture);
            }
        }
        public static string COM_StdLohn_Berechungsformel_Methode03 {
            get {
                return ResourceManager.GetString("COM_StdLohn_Berechungsformel_Methode03", resourceCulture);
            }
        }
        public static string COM_SteuerverwaltungGenehmigung_Keine {
            get {
                return ResourceManager.GetString("COM_SteuerverwaltungGenehmigung_Keine", resourceCulture);
            }
        }
        public static string COM_SteuerverwaltungGenehmigung_Teilweise {
            get {
                return ResourceManager.GetString("COM_SteuerverwaltungGenehmigung_Teilweise", resourceCulture);
            }
        }
        public static string COM_SteuerverwaltungGenehmigung_Unternehmen {
            get {
                return ResourceManager.GetString("COM_SteuerverwaltungGenehmigung_Unternehmen", resourceCulture);
            }
        }
        public static string COM_Uebermittlungsart_Automatisch_PIV {
            get {
                return ResourceManager.GetString("COM_Uebermittlungsart_Automatisch_PIV", resourceCulture);
            }
        }
        public static string COM_Uebermittlungsart_Manuell_EIV {
            get {
                return ResourceManager.GetString("COM_Uebermittlungsart_Manuell_EIV", resourceCulture);
            }
        }
        public static string COM_UnternehmenDarstellung_NachnameVorname {
            get {
                return ResourceManager.GetString("COM_UnternehmenDarstellung_NachnameVorname", resourceCulture);
            }
        }
        public static string COM_UnternehmenDarstellung_VornameNachname {
            get {
                return ResourceManager.GetString("COM_UnternehmenDarstellung_VornameNachname", resourceCulture);
            }
        }
        public static string COM_UnternehmenFibuVerknuepfung_Keine {
            get {
                return ResourceManager.GetString("COM_UnternehmenFibuVerknuepfung_Keine", resourceCulture);
            }
        }
        public static string COM_UnternehmenFibuVerknuepfung_ZuGalneLorFinanz {
            get {
                return ResourceManager.GetString("COM_UnternehmenFibuVerknuepfung_ZuGalneLorFinanz", resourceCulture);
            }
        }
        public static string COM_UnternehmenFibuVerknuepfung_ZuDritte {
            get {
                return ResourceManager.GetString("COM_UnternehmenFibuVerknuepfung_ZuDritte", resourceCulture);
            }
        }
        public static string COM_UnternehmenRundung_01Rappen {
            get {
                return ResourceManager.GetString("COM_UnternehmenRundung_01Rappen", resourceCulture);
            }
        }
        public static string COM_UnternehmenRundung_05Rappen {
            get {
                return ResourceManager.GetString("COM_UnternehmenRundung_05Rappen", resourceCulture);
            }
        }
        public static string COM_UnternehmenStandardSortierung_NameVorname {
            get {
                return ResourceManager.GetString("COM_UnternehmenStandardSortierung_NameVorname", resourceCulture);
            }
        }
        public static string COM_UnternehmenStandardSortierung_PersonalNr {
            get {
                return ResourceManager.GetString("COM_UnternehmenStandardSortierung_PersonalNr", resourceCulture);
            }
        }
        public static string COM_UVG {
            get {
                return ResourceManager.GetString("COM_UVG", resourceCulture);
            }
        }
        public static string COM_UVGVersicherungsumfang_BUVNBUVmitNBUVAbzug {
            get {
                return ResourceManager.GetString("COM_UVGVersicherungsumfang_BUVNBUVmitNBUVAbzug", resourceCulture);
            }
        }
        public static string COM_UVGVersicherungsumfang_BUVNBUVohneNBUVAbzug {
            get {
                return ResourceManager.GetString("COM_UVGVersicherungsumfang_BUVNBUVohneNBUVAbzug", resourceCulture);
            }
        }
        public static string COM_UVGVersicherungsumfang_NichtUVGVersichert {
            get {
                return ResourceManager.GetString("COM_UVGVersicherungsumfang_NichtUVGVersichert", resourceCulture);
            }
        }
        public static string COM_UVGVersicherungsumfang_NurBUVVersichert {
            get {
                return ResourceManager.GetString("COM_UVGVersicherungsumfang_NurBUVVersichert", resourceCulture);
            }
        }
        public static string COM_UVGVersicherungsumfangDRUCK_NichtUVGVersichert {
            get {
                return ResourceManager.GetString("COM_UVGVersicherungsumfangDRUCK_NichtUVGVersichert", resourceCulture);
            }
        }
        public static string COM_UVGVersicherungsumfangDRUCK_NurBUVVersichert {
            get {
                return ResourceManager.GetString("COM_UVGVersicherungsumfangDRUCK_NurBUVVersichert", resourceCulture);
            }
        }
        public static string COM_UVGZKTGBeitragsart_AbgerechneterLohn {
            get {
                return ResourceManager.GetString("COM_UVGZKTGBeitragsart_AbgerechneterLohn", resourceCulture);
            }
        }
        public static string COM_UVGZKTGBeitragsart_FixeLohnsumme {
            get {
                return ResourceManager.GetString("COM_UVGZKTGBeitragsart_FixeLohnsumme", resourceCulture);
            }
        }
        public static string COM_UVGZKTGBeitragsart_NichtVersichert {
            get {
                return ResourceManager.GetString("COM_UVGZKTGBeitragsart_NichtVersichert", resourceCulture);
            }
        }
        public static string COM_Verarbeitungsstatus_Definitiv {
            get {
                return ResourceManager.GetString("COM_Verarbeitungsstatus_Definitiv", resourceCulture);
            }
        }
        public static string COM_Verarbeitungsstatus_InVerarbeitung {
            get {
                return ResourceManager.GetString("COM_Verarbeitungsstatus_InVerarbeitung", resourceCulture);
            }
        }
        public static string COM_Verarbeitungsstatus_KontrolleAusstehend {
            get {
                return ResourceManager.GetString("COM_Verarbeitungsstatus_KontrolleAusstehend", resourceCulture);
            }
        }
        public static string COM_Verarbeitungsstatus_KontrolliertZahlungsfreigabe {
            get {
                return ResourceManager.GetString("COM_Verarbeitungsstatus_KontrolliertZahlungsfreigabe", resourceCulture);
            }
        }
        public static string COM_Verarbeitungsstatus_Verbucht {
            get {
                return ResourceManager.GetString("COM_Verarbeitungsstatus_Verbucht", resourceCulture);
            }
        }
        public static string COM_Verteilmodus_FixerBetrag {
            get {
                return ResourceManager.GetString("COM_Verteilmodus_FixerBetrag", resourceCulture);
            }
        }
        public static string COM_Verteilmodus_Prozent {
            get {
                return ResourceManager.GetString("COM_Verteilmodus_Prozent", resourceCulture);
            }
        }
        public static string COM_Verteilmodus_Rest {
            get {
                return ResourceManager.GetString("COM_Verteilmodus_Rest", resourceCulture);
            }
        }
        public static string COM_VerwandschaftgradInhaber_Adoptivkind {
            get {
                return ResourceManager.GetString("COM_VerwandschaftgradInhaber_Adoptivkind", resourceCulture);
            }
        }
        public static string COM_VerwandschaftgradInhaber_Blutsverwandt {
            get {
                return ResourceManager.GetString("COM_VerwandschaftgradInhaber_Blutsverwandt", resourceCulture);
            }
        }
        public static string COM_VerwandschaftgradInhaber_Ehefrau {
            get {
                return ResourceManager.GetString("COM_VerwandschaftgradInhaber_Ehefrau", resourceCulture);
            }
        }
        public static string COM_VerwandschaftgradInhaber_Ehemann {
            get {
                return ResourceManager.GetString("COM_VerwandschaftgradInhaber_Ehemann", resourceCulture);
            }
        }
        public static string COM_VerwandschaftgradInhaber_Geschwister {
            get {
                return ResourceManager.GetString("COM_VerwandschaftgradInhaber_Geschwister", resourceCulture);
            }
        }
        public static string COM_VerwandschaftgradInhaber_NichtVerwandt {
            get {
                return ResourceManager.GetString("COM_VerwandschaftgradInhaber_NichtVerwandt", resourceCulture);
            }
        }
        public static string COM_VerwandschaftgradInhaber_Pflegekind {
            get {
                return ResourceManager.GetString("COM_VerwandschaftgradInhaber_Pflegekind", resourceCulture);
            }
        }
        public static string COM_VerwandschaftgradInhaber_Unbekannt {
            get {
                return ResourceManager.GetString("COM_VerwandschaftgradInhaber_Unbekannt", resourceCulture);
            }
        }
        public static string COM_VoerfassungImportValidierung_Alle {
            get {
                return ResourceManager.GetString("COM_VoerfassungImportValidierung_Alle", resourceCulture);
            }
        }
        public static string COM_VoerfassungImportValidierung_Fehlerhafte {
            get {
                return ResourceManager.GetString("COM_VoerfassungImportValidierung_Fehlerhafte", resourceCulture);
            }
        }
        public static string COM_VoerfassungImportValidierung_MitWarnungen {
            get {
                return ResourceManager.GetString("COM_VoerfassungImportValidierung_MitWarnungen", resourceCulture);
            }
        }
        public static string COM_VoerfassungImportValidierung_OhneFehler {
            get {
                return ResourceManager.GetString("COM_VoerfassungImportValidierung_OhneFehler", resourceCulture);
            }
        }
        public static string COM_VorrschussStatus_AusserordRueckzahlung_Avisierung_ausstehend {
            get {
                return ResourceManager.GetString("COM_VorrschussStatus_AusserordRueckzahlung_Avisierung_ausstehend", resourceCulture);
            }
        }
        public static string COM_VorrschussStatus_AusserordRueckzahlung_ImLohnlauf {
            get {
                return ResourceManager.GetString("COM_VorrschussStatus_AusserordRueckzahlung_ImLohnlauf", resourceCulture);
            }
        }
        public static string COM_VorrschussStatus_Rueckzahlung_ImLohnlauf {
            get {
                return ResourceManager.GetString("COM_VorrschussStatus_Rueckzahlung_ImLohnlauf", resourceCulture);
            }
        }
        public static string COM_VorrschussStatus_Rueckzahlung_Verrechnung_austehend {
            get {
                return ResourceManager.GetString("COM_VorrschussStatus_Rueckzahlung_Verrechnung_austehend", resourceCulture);
            }
        }
        public static string COM_VorrschussStatus_Saldokorrektur_Avisierung_ausstehend {
            get {
                return ResourceManager.GetString("COM_VorrschussStatus_Saldokorrektur_Avisierung_ausstehend", resourceCulture);
            }
        }
        public static string COM_VorrschussStatus_Saldokorrektur_ImLohnlauf {
            get {
                return ResourceManager.GetString("COM_VorrschussStatus_Saldokorrektur_ImLohnlauf", resourceCulture);
            }
        }
        public static string COM_VorrschussStatus_Vorschuss_Auszahlung_austehend {
            get {
                return ResourceManager.GetString("COM_VorrschussStatus_Vorschuss_Auszahlung_austehend", resourceCulture);
            }
        }
        public static string COM_VorrschussStatus_Vorschuss_Auszahlung_bestaetigt {
            get {
                return ResourceManager.GetString("COM_VorrschussStatus_Vorschuss_Auszahlung_bestaetigt", resourceCulture);
            }
        }
        public static string COM_VorrschussStatus_Vorschuss_Auszahlung_ImLohnlauf {
            get {
                return ResourceManager.GetString("COM_VorrschussStatus_Vorschuss_Auszahlung_ImLohnlauf", resourceCulture);
            }
        }
        public static string COM_VorrschussTyp_AusserordentlicheRueckzahlung {
            get {
                return ResourceManager.GetString("COM_VorrschussTyp_AusserordentlicheRueckzahlung", resourceCulture);
            }
        }
        public static string COM_VorrschussTyp_Rueckzahlung {
            get {
                return ResourceManager.GetString("COM_VorrschussTyp_Rueckzahlung", resourceCulture);
            }
        }
        public static string COM_VorrschussTyp_Saldokorrektur {
            get {
                return ResourceManager.GetString("COM_VorrschussTyp_Saldokorrektur", resourceCulture);
            }
        }
        public static string COM_VorrschussTyp_Vorschuss {
            get {
                return ResourceManager.GetString("COM_VorrschussTyp_Vorschuss", resourceCulture);
            }
        }
        public static string COM_Weiblich {
            get {
                return ResourceManager.GetString("COM_Weiblich", resourceCulture);
            }
        }
        public static string COM_WeiterAGErsatzeinkuenfteTYP_BeschaeftigungsgradBekannt {
            get {
                return ResourceManager.GetString("COM_WeiterAGErsatzeinkuenfteTYP_BeschaeftigungsgradBekannt", resourceCulture);
            }
        }
        public static string COM_WeiterAGErsatzeinkuenfteTYP_BruttolohnsummeBekannt {
            get {
                return ResourceManager.GetString("COM_WeiterAGErsatzeinkuenfteTYP_BruttolohnsummeBekannt", resourceCulture);
            }
        }
        public static string COM_WeiterAGErsatzeinkuenfteTYP_PensumNichtBekannt {
            get {
                return ResourceManager.GetString("COM_WeiterAGErsatzeinkuenfteTYP_PensumNichtBekannt", resourceCulture);
            }
        }
        public static string COM_WeitereBeschaeftigung_AndereBeschaeftigungAusland {
            get {
                return ResourceManager.GetString("COM_WeitereBeschaeftigung_AndereBeschaeftigungAusland", resourceCulture);
            }
        }
        public static string COM_WeitereBeschaeftigung_AndereBeschaeftigungSchweiz {
            get {
                return ResourceManager.GetString("COM_WeitereBeschaeftigung_AndereBeschaeftigungSchweiz", resourceCulture);
            }
        }
        public static string COM_WeitereBeschaeftigung_AndereBeschaeftigungSchweizAusland {
            get {
                return ResourceManager.GetString("COM_WeitereBeschaeftigung_AndereBeschaeftigungSchweizAusland", resourceCulture);
            }
        }
        public static string COM_Zahlungsauftrag_Avisierungssteuerung_EinzelKeineAnzeige {
            get {
                return ResourceManager.GetString("COM_Zahlungsauftrag_Avisierungssteuerung_EinzelKeineAnzeige", resourceCulture);
            }
        }
        public static string COM_Zahlungsauftrag_Avisierungssteuerung_EinzelMitAnzeige {
            get {
                return ResourceManager.GetString("COM_Zahlungsauftrag_Avisierungssteuerung_EinzelMitAnzeige", resourceCulture);
            }
        }
        public static string COM_Zahlungsauftrag_Avisierungssteuerung_SammelKeineAnzeige {
            get {
                return ResourceManager.GetString("COM_Zahlungsauftrag_Avisierungssteuerung_SammelKeineAnzeige", resourceCulture);
            }
        }
        public static string COM_Zahlungsauftrag_Avisierungssteuerung_SammelMitDetails {
            get {
                return ResourceManager.GetString("COM_Zahlungsauftrag_Avisierungssteuerung_SammelMitDetails", resourceCulture);
            }
        }
        public static string COM_Zahlungsauftrag_Avisierungssteuerung_SammelOhneDetails {
            get {
                return ResourceManager.GetString("COM_Zahlungsauftrag_Avisierungssteuerung_SammelOhneDetails", resourceCulture);
            }
        }
        public static string COM_Zahlungsauftrag_Avisierungssteuerung_VorgabenEinstellungenFinanzinstituts {
            get {
                return ResourceManager.GetString("COM_Zahlungsauftrag_Avisierungssteuerung_VorgabenEinstellungenFinanzinstituts", resourceCulture);
            }
        }
        public static string COM_Zahlungsauftrag_Sort_Betrag {
            get {
                return ResourceManager.GetString("COM_Zahlungsauftrag_Sort_Betrag", resourceCulture);
            }
        }
        public static string COM_Zahlungsauftrag_Sort_NameBeguenstigten {
            get {
                return ResourceManager.GetString("COM_Zahlungsauftrag_Sort_NameBeguenstigten", resourceCulture);
            }
        }
        public static string COM_Zahlungsauftrag_Sort_Personalnummer {
            get {
                return ResourceManager.GetString("COM_Zahlungsauftrag_Sort_Personalnummer", resourceCulture);
            }
        }
        public static string COM_Zivilstand_DurchTodAufgeloestePartnerschaft {
            get {
                return ResourceManager.GetString("COM_Zivilstand_DurchTodAufgeloestePartnerschaft", resourceCulture);
            }
        }
        public static string COM_Zivilstand_DurchVerschollenAufgeloestePartnerschaft {
            get {
                return ResourceManager.GetString("COM_Zivilstand_DurchVerschollenAufgeloestePartnerschaft", resourceCulture);
            }
        }
        public static string COM_Zivilstand_EingetragenePartnerschaft {
            get {
                return ResourceManager.GetString("COM_Zivilstand_EingetragenePartnerschaft", resourceCulture);
            }
        }
        public static string COM_Zivilstand_GerichtlichAufgeloestePartnerschaft {
            get {
                return ResourceManager.GetString("COM_Zivilstand_GerichtlichAufgeloestePartnerschaft", resourceCulture);
            }
        }
        public static string COM_Zivilstand_Geschieden {
            get {
                return ResourceManager.GetString("COM_Zivilstand_Geschieden", resourceCulture);
            }
        }
        public static string COM_Zivilstand_Getrennt {
            get {
                return ResourceManager.GetString("COM_Zivilstand_Getrennt", resourceCulture);
            }
        }
        public static string COM_Zivilstand_Ledig {
            get {
                return ResourceManager.GetString("COM_Zivilstand_Ledig", resourceCulture);
            }
        }
        public static string COM_Zivilstand_Unbekannt {
            get {
                return ResourceManager.GetString("COM_Zivilstand_Unbekannt", resourceCulture);
            }
        }
        public static string COM_Zivilstand_Verheiratet {
            get {
                return ResourceManager.GetString("COM_Zivilstand_Verheiratet", resourceCulture);
            }
        }
        public static string COM_Zivilstand_Verwitwet {
            get {
                return ResourceManager.GetString("COM_Zivilstand_Verwitwet", resourceCulture);
            }
        }
        public static string COM_Zusatztext_Lohnzeile_NichtVerwaltbar {
            get {
                return ResourceManager.GetString("COM_Zusatztext_Lohnzeile_NichtVerwaltbar", resourceCulture);
            }
        }
        public static string COM_Zusatztext_Lohnzeile_Verwaltbar_Hinter {
            get {
                return ResourceManager.GetString("COM_Zusatztext_Lohnzeile_Verwaltbar_Hinter", resourceCulture);
            }
        }
        public static string COM_Zusatztext_Lohnzeile_Verwaltbar_Legende {
            get {
                return ResourceManager.GetString("COM_Zusatztext_Lohnzeile_Verwaltbar_Legende", resourceCulture);
            }
        }
        public static string COM_Zusatztext_Lohnzeile_Verwaltbar_Unterhalb {
            get {
                return ResourceManager.GetString("COM_Zusatztext_Lohnzeile_Verwaltbar_Unterhalb", resourceCulture);
            }
        }
        public static string DAT_ELM_Archiv_EIV {
            get {
                return ResourceManager.GetString("DAT_ELM_Archiv_EIV", resourceCulture);
            }
        }
        public static string DAT_ELM_Archiv_PIV {
            get {
                return ResourceManager.GetString("DAT_ELM_Archiv_PIV", resourceCulture);
            }
        }
        public static string DAT_ELM_EIV {
            get {
                return ResourceManager.GetString("DAT_ELM_EIV", resourceCulture);
            }
        }
        public static string DAT_unverschluesselt {
            get {
                return ResourceManager.GetString("DAT_unverschluesselt", resourceCulture);
            }
        }
        public static string DAT_verschluesselt {
            get {
                return ResourceManager.GetString("DAT_verschluesselt", resourceCulture);
            }
        }
        public static string HEL_Helptext_test {
            get {
                return ResourceManager.GetString("HEL_Helptext_test", resourceCulture);
            }
        }
        public static string HLP_Arbeitsstaette_BUR_Nummer {
            get {
                return ResourceManager.GetString("HLP_Arbeitsstaette_BUR_Nummer", resourceCulture);
            }
        }
        public static string HLP_Austrittsdatum_nicht_mutierbar {
            get {
                return ResourceManager.GetString("HLP_Austrittsdatum_nicht_mutierbar", resourceCulture);
            }
        }
        public static string HLP_BVGBerechnungsformel_FixerBeitrag_ProRata {
            get {
                return ResourceManager.GetString("HLP_BVGBerechnungsformel_FixerBeitrag_ProRata", resourceCulture);
            }
        }
        public static string HLP_BVGBerechnungsformel_FixerBeitrag_ProRata_Titel {
            get {
                return ResourceManager.GetString("HLP_BVGBerechnungsformel_FixerBeitrag_ProRata_Titel", resourceCulture);
            }
        }
        public static string HLP_Doppelte_SozialversicherungsNummer {
            get {
                return ResourceManager.GetString("HLP_Doppelte_SozialversicherungsNummer", resourceCulture);
            }
        }
    }
}
