namespace GalneLor.Resources.Resources {
    
    
    public partial class AOResource {
        
        public static string TXT_Versand_Lohnabrechnung_zulassen {
            get {
                return ResourceManager.GetString("TXT_Versand_Lohnabrechnung_zulassen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verschiedenes ähnelt.
        /// </summary>
        public static string TXT_Verschiedene {
            get {
                return ResourceManager.GetString("TXT_Verschiedene", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verschluesselt ähnelt.
        /// </summary>
        public static string TXT_Verschluesselt {
            get {
                return ResourceManager.GetString("TXT_Verschluesselt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Versicherer ähnelt.
        /// </summary>
        public static string TXT_Versicherer {
            get {
                return ResourceManager.GetString("TXT_Versicherer", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Versicherernummer ähnelt.
        /// </summary>
        public static string TXT_VersichererNummer {
            get {
                return ResourceManager.GetString("TXT_VersichererNummer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Versicherung ähnelt.
        /// </summary>
        public static string TXT_Versicherung {
            get {
                return ResourceManager.GetString("TXT_Versicherung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Versicherungen ähnelt.
        /// </summary>
        public static string TXT_Versicherungen {
            get {
                return ResourceManager.GetString("TXT_Versicherungen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Versicherung BVG ändern ähnelt.
        /// </summary>
        public static string TXT_VersicherungsDetailBVG_Aendern {
            get {
                return ResourceManager.GetString("TXT_VersicherungsDetailBVG_Aendern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Versicherung BVG anzeigen ähnelt.
        /// </summary>
        public static string TXT_VersicherungsDetailBVG_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_VersicherungsDetailBVG_Anzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Versicherung BVG erfassen ähnelt.
        /// </summary>
        public static string TXT_VersicherungsDetailBVG_Erfassen {
            get {
                return ResourceManager.GetString("TXT_VersicherungsDetailBVG_Erfassen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Versicherung BVG ändern ähnelt.
        /// </summary>
        public static string TXT_VersicherungsDetailDetailBVG_Aendern {
            get {
                return ResourceManager.GetString("TXT_VersicherungsDetailDetailBVG_Aendern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Versicherung BVG anzeigen ähnelt.
        /// </summary>
        public static string TXT_VersicherungsDetailDetailBVG_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_VersicherungsDetailDetailBVG_Anzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Versicherung BVG erfassen ähnelt.
        /// </summary>
        public static string TXT_VersicherungsDetailDetailBVG_Erfassen {
            get {
                return ResourceManager.GetString("TXT_VersicherungsDetailDetailBVG_Erfassen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Versicherung KTG ändern ähnelt.
        /// </summary>
        public static string TXT_VersicherungsDetailKTG_Aendern {
            get {
                return ResourceManager.GetString("TXT_VersicherungsDetailKTG_Aendern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Versicherung KTG anzeigen ähnelt.
        /// </summary>
        public static string TXT_VersicherungsDetailKTG_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_VersicherungsDetailKTG_Anzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Versicherung KTG erfassen ähnelt.
        /// </summary>
        public static string TXT_VersicherungsDetailKTG_Erfassen {
            get {
                return ResourceManager.GetString("TXT_VersicherungsDetailKTG_Erfassen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Versicherung UVG ändern ähnelt.
        /// </summary>
        public static string TXT_VersicherungsDetailUVG_Aendern {
            get {
                return ResourceManager.GetString("TXT_VersicherungsDetailUVG_Aendern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Versicherung UVG anzeigen ähnelt.
        /// </summary>
        public static string TXT_VersicherungsDetailUVG_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_VersicherungsDetailUVG_Anzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Versicherung UVG erfassen ähnelt.
        /// </summary>
        public static string TXT_VersicherungsDetailUVG_Erfassen {
            get {
                return ResourceManager.GetString("TXT_VersicherungsDetailUVG_Erfassen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Versicherung UVGZ ändern ähnelt.
        /// </summary>
        public static string TXT_VersicherungsDetailUVGZ_Aendern {
            get {
                return ResourceManager.GetString("TXT_VersicherungsDetailUVGZ_Aendern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Versicherung UVGZ anzeigen ähnelt.
        /// </summary>
        public static string TXT_VersicherungsDetailUVGZ_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_VersicherungsDetailUVGZ_Anzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Versicherung UVGZ erfassen ähnelt.
        /// </summary>
        public static string TXT_VersicherungsDetailUVGZ_Erfassen {
            get {
                return ResourceManager.GetString("TXT_VersicherungsDetailUVGZ_Erfassen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Versicherungsloesung ähnelt.
        /// </summary>
        public static string TXT_Versicherungsloesung {
            get {
                return ResourceManager.GetString("TXT_Versicherungsloesung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Versicherungsnachweis ähnelt.
        /// </summary>
        public static string TXT_Versicherungsnachweis {
            get {
                return ResourceManager.GetString("TXT_Versicherungsnachweis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Versicherungstage ähnelt.
        /// </summary>
        public static string TXT_Versicherungstage {
            get {
                return ResourceManager.GetString("TXT_Versicherungstage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Versicherungsumfang ähnelt.
        /// </summary>
        public static string TXT_Versicherungsumfang {
            get {
                return ResourceManager.GetString("TXT_Versicherungsumfang", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Version ähnelt.
        /// </summary>
        public static string TXT_Version {
            get {
                return ResourceManager.GetString("TXT_Version", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verteilmodus ähnelt.
        /// </summary>
        public static string TXT_Verteilmodus {
            get {
                return ResourceManager.GetString("TXT_Verteilmodus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Subnummer (Vertragsnummer, wie sie von Ihnen vorgegeben wurde) ähnelt.
        /// </summary>
        public static string TXT_Vertrag_Subnummer {
            get {
                return ResourceManager.GetString("TXT_Vertrag_Subnummer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vertragsnummer ähnelt.
        /// </summary>
        public static string TXT_VertragsNummer {
            get {
                return ResourceManager.GetString("TXT_VertragsNummer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die verwalten ähnelt.
        /// </summary>
        public static string TXT_verwalten {
            get {
                return ResourceManager.GetString("TXT_verwalten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwaltung: Abrechnungsperioden ähnelt.
        /// </summary>
        public static string TXT_Verwaltung_Abrechnungsperioden {
            get {
                return ResourceManager.GetString("TXT_Verwaltung_Abrechnungsperioden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwaltung: Auszahlungen ähnelt.
        /// </summary>
        public static string TXT_Verwaltung_Auszahlungen {
            get {
                return ResourceManager.GetString("TXT_Verwaltung_Auszahlungen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwaltung: Buchungsbelege ähnelt.
        /// </summary>
        public static string TXT_Verwaltung_Buchungsbelege {
            get {
                return ResourceManager.GetString("TXT_Verwaltung_Buchungsbelege", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwaltung: Kalenderjahre / Abrechnungsperioden ähnelt.
        /// </summary>
        public static string TXT_Verwaltung_Kalenderjahre_Abrechnungsperioden {
            get {
                return ResourceManager.GetString("TXT_Verwaltung_Kalenderjahre_Abrechnungsperioden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwaltung: Kontenplan / Dritte ähnelt.
        /// </summary>
        public static string TXT_Verwaltung_Kontenplan_Dritte {
            get {
                return ResourceManager.GetString("TXT_Verwaltung_Kontenplan_Dritte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwaltung: Lohnarten ähnelt.
        /// </summary>
        public static string TXT_Verwaltung_Lohnarten {
            get {
                return ResourceManager.GetString("TXT_Verwaltung_Lohnarten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwaltung: Lohnverarbeitungen ähnelt.
        /// </summary>
        public static string TXT_Verwaltung_Lohnverarbeitungen {
            get {
                return ResourceManager.GetString("TXT_Verwaltung_Lohnverarbeitungen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwaltung: Mitarbeiter ähnelt.
        /// </summary>
        public static string TXT_Verwaltung_Mitarbeiter {
            get {
                return ResourceManager.GetString("TXT_Verwaltung_Mitarbeiter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwaltung: Quellensteuerkorrekturen ähnelt.
        /// </summary>
        public static string TXT_Verwaltung_Quellensteuerkorrekturen {
            get {
                return ResourceManager.GetString("TXT_Verwaltung_Quellensteuerkorrekturen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwaltung: Quellensteuertarife ähnelt.
        /// </summary>
        public static string TXT_Verwaltung_Quellensteuertarife {
            get {
                return ResourceManager.GetString("TXT_Verwaltung_Quellensteuertarife", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwaltung: Unternehmensdaten ähnelt.
        /// </summary>
        public static string TXT_Verwaltung_Unternehmensdaten {
            get {
                return ResourceManager.GetString("TXT_Verwaltung_Unternehmensdaten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwaltung: Versicherungen ähnelt.
        /// </summary>
        public static string TXT_Verwaltung_Versicherungen {
            get {
                return ResourceManager.GetString("TXT_Verwaltung_Versicherungen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwaltung: Weitere ähnelt.
        /// </summary>
        public static string TXT_Verwaltung_Weitere {
            get {
                return ResourceManager.GetString("TXT_Verwaltung_Weitere", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwaltungskosten ähnelt.
        /// </summary>
        public static string TXT_Verwaltungskosten {
            get {
                return ResourceManager.GetString("TXT_Verwaltungskosten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verwandschaftsgrad = Inhaber ähnelt.
        /// </summary>
        public static string TXT_Verwandschaftsgrad_Inhaber {
            get {
                return ResourceManager.GetString("TXT_Verwandschaftsgrad_Inhaber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verzeichnis ähnelt.
        /// </summary>
        public static string TXT_Verzeichnis {
            get {
                return ResourceManager.GetString("TXT_Verzeichnis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verzicht auf AHV Freibetrag ähnelt.
        /// </summary>
        public static string TXT_Verzicht_auf_AHV_Freibetrag {
            get {
                return ResourceManager.GetString("TXT_Verzicht_auf_AHV_Freibetrag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die AHV-freie Personen ähnelt.
        /// </summary>
        public static string TXT_Viewgen_AHV_FreiePersonen {
            get {
                return ResourceManager.GetString("TXT_Viewgen_AHV_FreiePersonen", resourceCulture);
            }
        }
        
        public static string TXT_Viewgen_AHV_Lohnbescheinigung {
            get {
                return ResourceManager.GetString("TXT_Viewgen_AHV_Lohnbescheinigung", resourceCulture);
            }
        }
        
        public static string TXT_Viewgen_Bfs {
            get {
                return ResourceManager.GetString("TXT_Viewgen_Bfs", resourceCulture);
            }
        }
        
        public static string TXT_Viewgen_FAK_Detail_Abrechnung {
            get {
                return ResourceManager.GetString("TXT_Viewgen_FAK_Detail_Abrechnung", resourceCulture);
            }
        }
        
        public static string TXT_Viewgen_KTG_Abrechnung {
            get {
                return ResourceManager.GetString("TXT_Viewgen_KTG_Abrechnung", resourceCulture);
            }
        }
        
        public static string TXT_Viewgen_Lohnausweis {
            get {
                return ResourceManager.GetString("TXT_Viewgen_Lohnausweis", resourceCulture);
            }
        }
        
        public static string TXT_Viewgen_Quellensteuer {
            get {
                return ResourceManager.GetString("TXT_Viewgen_Quellensteuer", resourceCulture);
            }
        }
        
        public static string TXT_Viewgen_UVG_Abrechnung {
            get {
                return ResourceManager.GetString("TXT_Viewgen_UVG_Abrechnung", resourceCulture);
            }
        }
        
        public static string TXT_Viewgen_UVGZ_Abrechnung {
            get {
                return ResourceManager.GetString("TXT_Viewgen_UVGZ_Abrechnung", resourceCulture);
            }
        }
        
        public static string TXT_vom {
            get {
                return ResourceManager.GetString("TXT_vom", resourceCulture);
            }
        }
        
        public static string TXT_Vom_Kanton_angewandtes_Modell {
            get {
                return ResourceManager.GetString("TXT_Vom_Kanton_angewandtes_Modell", resourceCulture);
            }
        }
        
        public static string TXT_Vom_Nettolohn_abziehen {
            get {
                return ResourceManager.GetString("TXT_Vom_Nettolohn_abziehen", resourceCulture);
            }
        }
        
        public static string TXT_Vom_Nettolohn_abziehen_im_Monat {
            get {
                return ResourceManager.GetString("TXT_Vom_Nettolohn_abziehen_im_Monat", resourceCulture);
            }
        }
        
        public static string TXT_Von {
            get {
                return ResourceManager.GetString("TXT_Von", resourceCulture);
            }
        }
        
        public static string TXT_Von_Bis_Monat {
            get {
                return ResourceManager.GetString("TXT_Von_Bis_Monat", resourceCulture);
            }
        }
        
        public static string TXT_Von_Gross {
            get {
                return ResourceManager.GetString("TXT_Von_Gross", resourceCulture);
            }
        }
        
        public static string TXT_Von_Total {
            get {
                return ResourceManager.GetString("TXT_Von_Total", resourceCulture);
            }
        }
        
        public static string TXT_VonFAKBefreitePerson {
            get {
                return ResourceManager.GetString("TXT_VonFAKBefreitePerson", resourceCulture);
            }
        }
        
        public static string TXT_Voraussichtliches_Auszahlungsdatum {
            get {
                return ResourceManager.GetString("TXT_Voraussichtliches_Auszahlungsdatum", resourceCulture);
            }
        }
        
        public static string TXT_Vordefinierter_Textbaustein_QST_pflichtiges_Personal {
            get {
                return ResourceManager.GetString("TXT_Vordefinierter_Textbaustein_QST_pflichtiges_Personal", resourceCulture);
            }
        }
        
        public static string TXT_Vorerfassung {
            get {
                return ResourceManager.GetString("TXT_Vorerfassung", resourceCulture);
            }
        }
        
        public static string TXT_Vorerfassung_Einlesen_Abbruch_falsche_Datei {
            get {
                return ResourceManager.GetString("TXT_Vorerfassung_Einlesen_Abbruch_falsche_Datei", resourceCulture);
            }
        }
        
        public static string TXT_Vorerfassung_Einlesen_Abbruch_Parameter {
            get {
                return ResourceManager.GetString("TXT_Vorerfassung_Einlesen_Abbruch_Parameter", resourceCulture);
            }
        }
        
        public static string TXT_Vorerfassung_Einlesen_Abbruch_Transaktionen {
            get {
                return ResourceManager.GetString("TXT_Vorerfassung_Einlesen_Abbruch_Transaktionen", resourceCulture);
            }
        }
        
        public static string TXT_Vorerfassung_Einlesen_in_DB_Abbruch {
            get {
                return ResourceManager.GetString("TXT_Vorerfassung_Einlesen_in_DB_Abbruch", resourceCulture);
            }
        }
        
        public static string TXT_Vorerfassung_Import_erfolgreich {
            get {
                return ResourceManager.GetString("TXT_Vorerfassung_Import_erfolgreich", resourceCulture);
            }
        }
        
        public static string TXT_Vorerfassung_Lohnarten {
            get {
                return ResourceManager.GetString("TXT_Vorerfassung_Lohnarten", resourceCulture);
            }
        }
        
        public static string TXT_Vorerfassung_Mitarbeiter {
            get {
                return ResourceManager.GetString("TXT_Vorerfassung_Mitarbeiter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Variable Lohndaten ähnelt.
        /// </summary>
        public static string TXT_Vorerfassung_variable_Lohndaten {
            get {
                return ResourceManager.GetString("TXT_Vorerfassung_variable_Lohndaten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unternehmenweite Vorerfassungslohnarten anzeigen ähnelt.
        /// </summary>
        public static string TXT_Vorerfassungslohnarten_StufeUnternehmen_anzeigen {
            get {
                return ResourceManager.GetString("TXT_Vorerfassungslohnarten_StufeUnternehmen_anzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unternehmenweite Vorerfassungslohnarten verwalten ähnelt.
        /// </summary>
        public static string TXT_Vorerfassungslohnarten_StufeUnternehmen_verwalten {
            get {
                return ResourceManager.GetString("TXT_Vorerfassungslohnarten_StufeUnternehmen_verwalten", resourceCulture);
            }
        }
        
        public static string TXT_Vorgabewert_monatliche_Lohnabrechung {
            get {
                return ResourceManager.GetString("TXT_Vorgabewert_monatliche_Lohnabrechung", resourceCulture);
            }
        }
        
        public static string TXT_Vorgabewert_QST_Abzug {
            get {
                return ResourceManager.GetString("TXT_Vorgabewert_QST_Abzug", resourceCulture);
            }
        }
        
        public static string TXT_Vorgang {
            get {
                return ResourceManager.GetString("TXT_Vorgang", resourceCulture);
            }
        }
        
        public static string TXT_vorhanden {
            get {
                return ResourceManager.GetString("TXT_vorhanden", resourceCulture);
            }
        }
        
        public static string TXT_Vorheriger_Mitarbeiter {
            get {
                return ResourceManager.GetString("TXT_Vorheriger_Mitarbeiter", resourceCulture);
            }
        }
        
        public static string TXT_Vorjahr {
            get {
                return ResourceManager.GetString("TXT_Vorjahr", resourceCulture);
            }
        }
        
        public static string TXT_VorKorrektur {
            get {
                return ResourceManager.GetString("TXT_VorKorrektur", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorlage ähnelt.
        /// </summary>
        public static string TXT_Vorlage {
            get {
                return ResourceManager.GetString("TXT_Vorlage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorlage ignorieren ähnelt.
        /// </summary>
        public static string TXT_Vorlage_ignorieren {
            get {
                return ResourceManager.GetString("TXT_Vorlage_ignorieren", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorlagentyp ähnelt.
        /// </summary>
        public static string TXT_Vorlagentyp {
            get {
                return ResourceManager.GetString("TXT_Vorlagentyp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorname ähnelt.
        /// </summary>
        public static string TXT_Vorname {
            get {
                return ResourceManager.GetString("TXT_Vorname", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorschuess ähnelt.
        /// </summary>
        public static string TXT_Vorschuess {
            get {
                return ResourceManager.GetString("TXT_Vorschuess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorschüsse ähnelt.
        /// </summary>
        public static string TXT_Vorschuesse {
            get {
                return ResourceManager.GetString("TXT_Vorschuesse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorschuss ausbezahlt am ähnelt.
        /// </summary>
        public static string TXT_Vorschus_ausbezahlt_am {
            get {
                return ResourceManager.GetString("TXT_Vorschus_ausbezahlt_am", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorschuss ändern ähnelt.
        /// </summary>
        public static string TXT_Vorschuss_Aendern {
            get {
                return ResourceManager.GetString("TXT_Vorschuss_Aendern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorschuss anzeigen ähnelt.
        /// </summary>
        public static string TXT_Vorschuss_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_Vorschuss_Anzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorschuss: Detail-Lohnart ähnelt.
        /// </summary>
        public static string TXT_Vorschuss_Detail_Lohnart {
            get {
                return ResourceManager.GetString("TXT_Vorschuss_Detail_Lohnart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorschuss in Bar - Quittung ähnelt.
        /// </summary>
        public static string TXT_Vorschuss_in_Bar_Quittung {
            get {
                return ResourceManager.GetString("TXT_Vorschuss_in_Bar_Quittung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorschuss neu erfassen ähnelt.
        /// </summary>
        public static string TXT_Vorschuss_Neuerfassen {
            get {
                return ResourceManager.GetString("TXT_Vorschuss_Neuerfassen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorsorgeloesung ähnelt.
        /// </summary>
        public static string TXT_Vorsorgeloesung {
            get {
                return ResourceManager.GetString("TXT_Vorsorgeloesung", resourceCulture);
            }
        }
        
        public static string TXT_Vorzeichen_QST_Abzug {
            get {
                return ResourceManager.GetString("TXT_Vorzeichen_QST_Abzug", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Währung ähnelt.
        /// </summary>
        public static string TXT_Waehrung {
            get {
                return ResourceManager.GetString("TXT_Waehrung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Umrechnungs-Kurs ähnelt.
        /// </summary>
        public static string TXT_Waehrung_UmrechnungsKurs {
            get {
                return ResourceManager.GetString("TXT_Waehrung_UmrechnungsKurs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Warnung ähnelt.
        /// </summary>
        public static string TXT_Warnung {
            get {
                return ResourceManager.GetString("TXT_Warnung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Es handelt sich um die 64-Bit-Version ähnelt.
        /// </summary>
        public static string TXT_Warnung_64Bit_Version_Text {
            get {
                return ResourceManager.GetString("TXT_Warnung_64Bit_Version_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Warnung ähnelt.
        /// </summary>
        public static string TXT_Warnung_64Bit_Version_Titel {
            get {
                return ResourceManager.GetString("TXT_Warnung_64Bit_Version_Titel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Warnungsmeldungen anzeigen ähnelt.
        /// </summary>
        public static string TXT_Warnung_Meldungen_anzeigen {
            get {
                return ResourceManager.GetString("TXT_Warnung_Meldungen_anzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Was ähnelt.
        /// </summary>
        public static string TXT_Was {
            get {
                return ResourceManager.GetString("TXT_Was", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Was sichern ähnelt.
        /// </summary>
        public static string TXT_Was_sichern {
            get {
                return ResourceManager.GetString("TXT_Was_sichern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Was Soll gesichert werden ähnelt.
        /// </summary>
        public static string TXT_Was_Soll_gesichert_werden {
            get {
                return ResourceManager.GetString("TXT_Was_Soll_gesichert_werden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Was Soll zurueckgeholt werden ähnelt.
        /// </summary>
        public static string TXT_Was_Soll_zurueckgeholt_werden {
            get {
                return ResourceManager.GetString("TXT_Was_Soll_zurueckgeholt_werden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wechseldatenträger ähnelt.
        /// </summary>
        public static string TXT_Wechseldatentraeger {
            get {
                return ResourceManager.GetString("TXT_Wechseldatentraeger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die weiblich ähnelt.
        /// </summary>
        public static string TXT_weiblich {
            get {
                return ResourceManager.GetString("TXT_weiblich", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weitere ähnelt.
        /// </summary>
        public static string TXT_Weitere {
            get {
                return ResourceManager.GetString("TXT_Weitere", resourceCulture);
            }
        }
        
        public static string TXT_Weitere_Beschaeftigung {
            get {
                return ResourceManager.GetString("TXT_Weitere_Beschaeftigung", resourceCulture);
            }
        }
        
        public static string TXT_Weitere_Erwerbstaetigkeiten_Ersatzeinkuenfte {
            get {
                return ResourceManager.GetString("TXT_Weitere_Erwerbstaetigkeiten_Ersatzeinkuenfte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weitere Module lizenzieren / Benutzerkonto ähnelt.
        /// </summary>
        public static string TXT_Weitere_Module_lizenzieren_Benutzerkonto {
            get {
                return ResourceManager.GetString("TXT_Weitere_Module_lizenzieren_Benutzerkonto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weitere Stammdaten ähnelt.
        /// </summary>
        public static string TXT_Weitere_Stammdaten {
            get {
                return ResourceManager.GetString("TXT_Weitere_Stammdaten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weitere Arbeitgeber / Ersatzeinkünfte ähnelt.
        /// </summary>
        public static string TXT_WeitereAG_Ersatzeinkuenfte {
            get {
                return ResourceManager.GetString("TXT_WeitereAG_Ersatzeinkuenfte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weitere Beschäftigung ähnelt.
        /// </summary>
        public static string TXT_WeitereBeschaeftigung {
            get {
                return ResourceManager.GetString("TXT_WeitereBeschaeftigung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weiterer Empfänger ähnelt.
        /// </summary>
        public static string TXT_WeitereEmpfaenger {
            get {
                return ResourceManager.GetString("TXT_WeitereEmpfaenger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weiter Gehaltsnebenleistungen ähnelt.
        /// </summary>
        public static string TXT_WeiterGehaltsnebenleistungen {
            get {
                return ResourceManager.GetString("TXT_WeiterGehaltsnebenleistungen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Welche Daten Personalstammblatt &quot;Leer&quot; drucken ähnelt.
        /// </summary>
        public static string TXT_Welche_Daten_Personalstammblatt_Leer_drucken {
            get {
                return ResourceManager.GetString("TXT_Welche_Daten_Personalstammblatt_Leer_drucken", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Welche Daten sollen übertragen werden ähnelt.
        /// </summary>
        public static string TXT_Welche_Daten_sollen_uebertragen_werden {
            get {
                return ResourceManager.GetString("TXT_Welche_Daten_sollen_uebertragen_werden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Welche Mitarbeiter / Welcher Lohnlauf ähnelt.
        /// </summary>
        public static string TXT_Welche_Mitarbeiter_Lohnlauf {
            get {
                return ResourceManager.GetString("TXT_Welche_Mitarbeiter_Lohnlauf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Welche Module testen ähnelt.
        /// </summary>
        public static string TXT_Welche_Module_testen {
            get {
                return ResourceManager.GetString("TXT_Welche_Module_testen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Welche Report soll verwendet werden ähnelt.
        /// </summary>
        public static string TXT_Welche_Report_soll_verwendet_werden {
            get {
                return ResourceManager.GetString("TXT_Welche_Report_soll_verwendet_werden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Welche Empfängerdaten übermitteln ähnelt.
        /// </summary>
        public static string TXT_WelcheEmpfaengerDaten_Uebermitteln {
            get {
                return ResourceManager.GetString("TXT_WelcheEmpfaengerDaten_Uebermitteln", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Welchen Monat zu melden ähnelt.
        /// </summary>
        public static string TXT_Welchen_Monat_melden {
            get {
                return ResourceManager.GetString("TXT_Welchen_Monat_melden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wert ähnelt.
        /// </summary>
        public static string TXT_Wert {
            get {
                return ResourceManager.GetString("TXT_Wert", resourceCulture);
            }
        }

        public static string TXT_Werte_AustrittsMonat {
            get {
                return ResourceManager.GetString("TXT_Werte_AustrittsMonat", resourceCulture);
            }
        }

        public static string TXT_Werte_Versicherung {
            get {
                return ResourceManager.GetString("TXT_Werte_Versicherung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Werte Vorjahr ähnelt.
        /// </summary>
        public static string TXT_Werte_Vorjahr {
            get {
                return ResourceManager.GetString("TXT_Werte_Vorjahr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Widerrufen - Zahlungsfreigabe nicht möglich ähnelt.
        /// </summary>
        public static string TXT_Widerrufen_Zahlungsfreigabe_nicht_moeglich {
            get {
                return ResourceManager.GetString("TXT_Widerrufen_Zahlungsfreigabe_nicht_moeglich", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorerfassung importieren ähnelt.
        /// </summary>
        public static string TXT_Window_Titel_Vorerfassung_importieren {
            get {
                return ResourceManager.GetString("TXT_Window_Titel_Vorerfassung_importieren", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wir bauen die bestehende Datenbank jetzt um. ähnelt.
        /// </summary>
        public static string TXT_Wir_bauen_bestehende_Datenbank_um {
            get {
                return ResourceManager.GetString("TXT_Wir_bauen_bestehende_Datenbank_um", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wir erstellen jetzt eine neue Datenbank ähnelt.
        /// </summary>
        public static string TXT_Wir_erstellen_neuen_Datenbank {
            get {
                return ResourceManager.GetString("TXT_Wir_erstellen_neuen_Datenbank", resourceCulture);
            }
        }

        public static string TXT_Wizard_ELMErstellen_Daten {
            get {
                return ResourceManager.GetString("TXT_Wizard_ELMErstellen_Daten", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Datenaufbereitung ähnelt.
        /// </summary>
        public static string TXT_Wizard_ELMErstellen_Datenaufbereitung {
            get {
                return ResourceManager.GetString("TXT_Wizard_ELMErstellen_Datenaufbereitung", resourceCulture);
            }
        }
        
        public static string TXT_Wizard_ELMErstellen_EMAAHV {
            get {
                return ResourceManager.GetString("TXT_Wizard_ELMErstellen_EMAAHV", resourceCulture);
            }
        }
        
        public static string TXT_Wizard_ELMErstellen_EMAQST {
            get {
                return ResourceManager.GetString("TXT_Wizard_ELMErstellen_EMAQST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Empfänger ähnelt.
        /// </summary>
        public static string TXT_Wizard_ELMErstellen_Empfaenger {
            get {
                return ResourceManager.GetString("TXT_Wizard_ELMErstellen_Empfaenger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Übermittlung ähnelt.
        /// </summary>
        public static string TXT_Wizard_ELMErstellen_Uebermittlung {
            get {
                return ResourceManager.GetString("TXT_Wizard_ELMErstellen_Uebermittlung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Validierung ähnelt.
        /// </summary>
        public static string TXT_Wizard_ELMErstellen_Validierung {
            get {
                return ResourceManager.GetString("TXT_Wizard_ELMErstellen_Validierung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wizard: Mitarbeiter - Quellensteuerangaben ähnelt.
        /// </summary>
        public static string TXT_Wizard_MitarbeiterQSTAngaben_Titel {
            get {
                return ResourceManager.GetString("TXT_Wizard_MitarbeiterQSTAngaben_Titel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wochen ähnelt.
        /// </summary>
        public static string TXT_Wochen {
            get {
                return ResourceManager.GetString("TXT_Wochen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wochenarbeitszeit ähnelt.
        /// </summary>
        public static string TXT_Wochenarbeitszeit {
            get {
                return ResourceManager.GetString("TXT_Wochenarbeitszeit", resourceCulture);
            }
        }
        
        public static string TXT_WochenaufenthaltAdresse {
            get {
                return ResourceManager.GetString("TXT_WochenaufenthaltAdresse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wochenaufenthalter: Adresse in der Schweiz ähnelt.
        /// </summary>
        public static string TXT_Wochenaufenthalter_AdresseInDerSchweiz {
            get {
                return ResourceManager.GetString("TXT_Wochenaufenthalter_AdresseInDerSchweiz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Woechentliche Arbeitszeit ähnelt.
        /// </summary>
        public static string TXT_Woechentliche_Arbeitszeit {
            get {
                return ResourceManager.GetString("TXT_Woechentliche_Arbeitszeit", resourceCulture);
            }
        }

        public static string TXT_Woechentliche_Arbeitszeiten {
            get {
                return ResourceManager.GetString("TXT_Woechentliche_Arbeitszeiten", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wohnkanton ähnelt.
        /// </summary>
        public static string TXT_Wohnkanton {
            get {
                return ResourceManager.GetString("TXT_Wohnkanton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wohnkanton aus &quot;Ausländer-Personalien&quot; ähnelt.
        /// </summary>
        public static string TXT_Wohnkanton_EX_Ausland {
            get {
                return ResourceManager.GetString("TXT_Wohnkanton_EX_Ausland", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wohnsitz ähnelt.
        /// </summary>
        public static string TXT_Wohnsitz {
            get {
                return ResourceManager.GetString("TXT_Wohnsitz", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wohnsitz und Gemeinde ähnelt.
        /// </summary>
        public static string TXT_Wohnsitz_und_Gemeinde {
            get {
                return ResourceManager.GetString("TXT_Wohnsitz_und_Gemeinde", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wohnsitzgemeinde ähnelt.
        /// </summary>
        public static string TXT_Wohnsitzgemeinde {
            get {
                return ResourceManager.GetString("TXT_Wohnsitzgemeinde", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wollen Sie wirklich fortfahren ähnelt.
        /// </summary>
        public static string TXT_Wollen_Sie_wirklich_fortfahren {
            get {
                return ResourceManager.GetString("TXT_Wollen_Sie_wirklich_fortfahren", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahladresse unbestimmt ähnelt.
        /// </summary>
        public static string TXT_Zahladresse_unbestimmt {
            get {
                return ResourceManager.GetString("TXT_Zahladresse_unbestimmt", resourceCulture);
            }
        }
        
        public static string TXT_Zahlstelle {
            get {
                return ResourceManager.GetString("TXT_Zahlstelle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlungen als &quot;vertrauliche Daten&quot; kennzeichnen ähnelt.
        /// </summary>
        public static string TXT_Zahlungen_als_Vertrauchliche_Daten_kennzeichnen {
            get {
                return ResourceManager.GetString("TXT_Zahlungen_als_Vertrauchliche_Daten_kennzeichnen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlungen für Zahlungsauftrag ähnelt.
        /// </summary>
        public static string TXT_Zahlungen_fuer_Zahlungsauftrag {
            get {
                return ResourceManager.GetString("TXT_Zahlungen_fuer_Zahlungsauftrag", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlungsauftrag ähnelt.
        /// </summary>
        public static string TXT_Zahlungsauftrag {
            get {
                return ResourceManager.GetString("TXT_Zahlungsauftrag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlungsauftrag ändern ähnelt.
        /// </summary>
        public static string TXT_Zahlungsauftrag_Aendern {
            get {
                return ResourceManager.GetString("TXT_Zahlungsauftrag_Aendern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlungsauftrag anzeigen ähnelt.
        /// </summary>
        public static string TXT_Zahlungsauftrag_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_Zahlungsauftrag_Anzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlungsauftrag drucken ähnelt.
        /// </summary>
        public static string TXT_Zahlungsauftrag_drucken {
            get {
                return ResourceManager.GetString("TXT_Zahlungsauftrag_drucken", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlungsauftrag erstellen ähnelt.
        /// </summary>
        public static string TXT_Zahlungsauftrag_Erstellen {
            get {
                return ResourceManager.GetString("TXT_Zahlungsauftrag_Erstellen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlungsauftrag Pfad ähnelt.
        /// </summary>
        public static string TXT_Zahlungsauftrag_Pfad {
            get {
                return ResourceManager.GetString("TXT_Zahlungsauftrag_Pfad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlungsauftrag Sortierung ähnelt.
        /// </summary>
        public static string TXT_Zahlungsauftrag_Sortierung {
            get {
                return ResourceManager.GetString("TXT_Zahlungsauftrag_Sortierung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlungsauftrag überweisen ähnelt.
        /// </summary>
        public static string TXT_Zahlungsauftrag_ueberweisen {
            get {
                return ResourceManager.GetString("TXT_Zahlungsauftrag_ueberweisen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlungsauftrag - Auszahlungsdaten können nicht übermittelt werden. Es ist mehr als ein Auszahlungsdatum im Verband ähnelt.
        /// </summary>
        public static string TXT_Zahlungsauftrag_unterschiedliche_Auszahlungsdaten {
            get {
                return ResourceManager.GetString("TXT_Zahlungsauftrag_unterschiedliche_Auszahlungsdaten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlungsfreigabe ähnelt.
        /// </summary>
        public static string TXT_Zahlungsfreigabe {
            get {
                return ResourceManager.GetString("TXT_Zahlungsfreigabe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlungsnachweis je Mitarbeiter ähnelt.
        /// </summary>
        public static string TXT_Zahlungsnachweis_je_Mitarbeiter {
            get {
                return ResourceManager.GetString("TXT_Zahlungsnachweis_je_Mitarbeiter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlweg ähnelt.
        /// </summary>
        public static string TXT_Zahlweg {
            get {
                return ResourceManager.GetString("TXT_Zahlweg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zahlweg anpassen ähnelt.
        /// </summary>
        public static string TXT_Zahlweg_anpassen {
            get {
                return ResourceManager.GetString("TXT_Zahlweg_anpassen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeitpunkt der Registrierung ähnelt.
        /// </summary>
        public static string TXT_Zeitpunkt_der_Registrierung {
            get {
                return ResourceManager.GetString("TXT_Zeitpunkt_der_Registrierung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zeitpunkt des Anspruchs ähnelt.
        /// </summary>
        public static string TXT_Zeitpunkt_des_Anspruchs {
            get {
                return ResourceManager.GetString("TXT_Zeitpunkt_des_Anspruchs", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zertifikat ähnelt.
        /// </summary>
        public static string TXT_Zertifikat {
            get {
                return ResourceManager.GetString("TXT_Zertifikat", resourceCulture);
            }
        }
    }
}
