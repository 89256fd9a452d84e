namespace GalneLor.Resources.Resources {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde automatisch von der StronglyTypedResourceBuilder-Klasse
    // mit Hilfe eines Tools wie ResGen oder Visual Studio generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public partial class AOResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AOResource() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GalneLor.Resources.Resources.AOResource", typeof(AOResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ACE_ApplikationsEinstellungen_Titel_Aendern {
            get {
                return ResourceManager.GetString("ACE_ApplikationsEinstellungen_Titel_Aendern", resourceCulture);
            }
        }
        
        public static string ACE_ApplikationsEinstellungen_Titel_Anzeigen {
            get {
                return ResourceManager.GetString("ACE_ApplikationsEinstellungen_Titel_Anzeigen", resourceCulture);
            }
        }
        
        public static string ACE_BenutzerDetail_Titel_Aendern {
            get {
                return ResourceManager.GetString("ACE_BenutzerDetail_Titel_Aendern", resourceCulture);
            }
        }
        
        public static string ACE_BenutzerDetail_Titel_Anzeigen {
            get {
                return ResourceManager.GetString("ACE_BenutzerDetail_Titel_Anzeigen", resourceCulture);
            }
        }
        
        public static string ACE_BenutzerDetail_Titel_Neu {
            get {
                return ResourceManager.GetString("ACE_BenutzerDetail_Titel_Neu", resourceCulture);
            }
        }
        
        public static string ACE_BenutzerEinstellungen_Titel_Aendern {
            get {
                return ResourceManager.GetString("ACE_BenutzerEinstellungen_Titel_Aendern", resourceCulture);
            }
        }
        
        public static string ACE_BenutzerEinstellungen_Titel_Anzeigen {
            get {
                return ResourceManager.GetString("ACE_BenutzerEinstellungen_Titel_Anzeigen", resourceCulture);
            }
        }
        
        public static string ACE_BenutzerPasswortAendern_Erfolgreich_Titel {
            get {
                return ResourceManager.GetString("ACE_BenutzerPasswortAendern_Erfolgreich_Titel", resourceCulture);
            }
        }
        
        public static string ACE_BenutzerPasswortAendern_Titel {
            get {
                return ResourceManager.GetString("ACE_BenutzerPasswortAendern_Titel", resourceCulture);
            }
        }
        
        public static string ACE_BenutzerVerwaltung_ButtonHeader_Benutzer {
            get {
                return ResourceManager.GetString("ACE_BenutzerVerwaltung_ButtonHeader_Benutzer", resourceCulture);
            }
        }
        
        public static string ACE_BenutzerVerwaltung_ButtonHeader_BenutzerPasswort {
            get {
                return ResourceManager.GetString("ACE_BenutzerVerwaltung_ButtonHeader_BenutzerPasswort", resourceCulture);
            }
        }
        
        public static string ACE_BenutzerVerwaltung_ButtonText_Benutzer {
            get {
                return ResourceManager.GetString("ACE_BenutzerVerwaltung_ButtonText_Benutzer", resourceCulture);
            }
        }
        
        public static string ACE_BenutzerVerwaltung_ButtonText_BenutzerPasswort {
            get {
                return ResourceManager.GetString("ACE_BenutzerVerwaltung_ButtonText_BenutzerPasswort", resourceCulture);
            }
        }
        
        public static string ACE_BenutzerVerwaltung_ButtonText_Berechtigung {
            get {
                return ResourceManager.GetString("ACE_BenutzerVerwaltung_ButtonText_Berechtigung", resourceCulture);
            }
        }
        
        public static string ACE_BenutzerVerwaltung_ButtonText_SicherheitsGruppe {
            get {
                return ResourceManager.GetString("ACE_BenutzerVerwaltung_ButtonText_SicherheitsGruppe", resourceCulture);
            }
        }
        
        public static string ACE_BenutzerVerwaltung_Titel {
            get {
                return ResourceManager.GetString("ACE_BenutzerVerwaltung_Titel", resourceCulture);
            }
        }
        
        public static string ACE_BerechtigungenVerwalten_Titel {
            get {
                return ResourceManager.GetString("ACE_BerechtigungenVerwalten_Titel", resourceCulture);
            }
        }
        
        public static string ACE_Center_Tile_Header_Benutzer {
            get {
                return ResourceManager.GetString("ACE_Center_Tile_Header_Benutzer", resourceCulture);
            }
        }
        
        public static string ACE_Center_Tile_Header_Datensicherung {
            get {
                return ResourceManager.GetString("ACE_Center_Tile_Header_Datensicherung", resourceCulture);
            }
        }
        
        public static string ACE_Center_Tile_Header_Datensicherung_zurueck {
            get {
                return ResourceManager.GetString("ACE_Center_Tile_Header_Datensicherung_zurueck", resourceCulture);
            }
        }
        
        public static string ACE_Center_Tile_Header_Exit {
            get {
                return ResourceManager.GetString("ACE_Center_Tile_Header_Exit", resourceCulture);
            }
        }
        
        public static string ACE_Center_Tile_Header_Konfiguration {
            get {
                return ResourceManager.GetString("ACE_Center_Tile_Header_Konfiguration", resourceCulture);
            }
        }
        
        public static string ACE_Center_Tile_Header_Lizenzierung {
            get {
                return ResourceManager.GetString("ACE_Center_Tile_Header_Lizenzierung", resourceCulture);
            }
        }
        
        public static string ACE_Center_Tile_Header_Mandant {
            get {
                return ResourceManager.GetString("ACE_Center_Tile_Header_Mandant", resourceCulture);
            }
        }
        
        public static string ACE_Center_Tile_Header_MandantDirektAufruf {
            get {
                return ResourceManager.GetString("ACE_Center_Tile_Header_MandantDirektAufruf", resourceCulture);
            }
        }
        
        public static string ACE_Center_Tile_Header_MandantLetzter {
            get {
                return ResourceManager.GetString("ACE_Center_Tile_Header_MandantLetzter", resourceCulture);
            }
        }
        
        public static string ACE_Center_Tile_Header_News {
            get {
                return ResourceManager.GetString("ACE_Center_Tile_Header_News", resourceCulture);
            }
        }
        
        public static string ACE_Center_Tile_Header_Update {
            get {
                return ResourceManager.GetString("ACE_Center_Tile_Header_Update", resourceCulture);
            }
        }
        
        public static string ACE_Center_TollTipText_Benutzer {
            get {
                return ResourceManager.GetString("ACE_Center_TollTipText_Benutzer", resourceCulture);
            }
        }
        
        public static string ACE_CenterMain_ContextMenuHeader_MandantDirektAufrufAktiv {
            get {
                return ResourceManager.GetString("ACE_CenterMain_ContextMenuHeader_MandantDirektAufrufAktiv", resourceCulture);
            }
        }
        
        public static string ACE_CenterMain_ContextMenuHeader_TileLayout_Zuruecksetzen {
            get {
                return ResourceManager.GetString("ACE_CenterMain_ContextMenuHeader_TileLayout_Zuruecksetzen", resourceCulture);
            }
        }
        
        public static string ACE_CenterMain_Titel {
            get {
                return ResourceManager.GetString("ACE_CenterMain_Titel", resourceCulture);
            }
        }
        
        public static string ACE_InitialisierungsWizard_FensterTitel {
            get {
                return ResourceManager.GetString("ACE_InitialisierungsWizard_FensterTitel", resourceCulture);
            }
        }
        
        public static string ACE_InitialisierungsWizard_SchrittSprache {
            get {
                return ResourceManager.GetString("ACE_InitialisierungsWizard_SchrittSprache", resourceCulture);
            }
        }
        
        public static string ACE_InitialisierungsWizard_SchrittSprache_Titel {
            get {
                return ResourceManager.GetString("ACE_InitialisierungsWizard_SchrittSprache_Titel", resourceCulture);
            }
        }
        
        public static string ACE_InitialisierungsWizard_SchrittZugriffsverwaltung {
            get {
                return ResourceManager.GetString("ACE_InitialisierungsWizard_SchrittZugriffsverwaltung", resourceCulture);
            }
        }
        
        public static string ACE_InitialisierungsWizard_SchrittZugriffsverwaltung_Label_Hilfetext_Benutzerverwaltung {
            get {
                return ResourceManager.GetString("ACE_InitialisierungsWizard_SchrittZugriffsverwaltung_Label_Hilfetext_Benutzerverwaltung", resourceCulture);
            }
        }
        
        public static string ACE_InitialisierungsWizard_SchrittZugriffsverwaltung_Label_Hilfetext_Kennwort {
            get {
                return ResourceManager.GetString("ACE_InitialisierungsWizard_SchrittZugriffsverwaltung_Label_Hilfetext_Kennwort", resourceCulture);
            }
        }
        
        public static string ACE_InitialisierungsWizard_SchrittZugriffsverwaltung_Label_ZugriffsArt {
            get {
                return ResourceManager.GetString("ACE_InitialisierungsWizard_SchrittZugriffsverwaltung_Label_ZugriffsArt", resourceCulture);
            }
        }
        
        public static string ACE_InitialisierungsWizard_SchrittZugriffsverwaltung_Titel {
            get {
                return ResourceManager.GetString("ACE_InitialisierungsWizard_SchrittZugriffsverwaltung_Titel", resourceCulture);
            }
        }
        
        public static string ACE_InitialisierungsWizard_SchrittZusammenfassung {
            get {
                return ResourceManager.GetString("ACE_InitialisierungsWizard_SchrittZusammenfassung", resourceCulture);
            }
        }
        
        public static string ACE_InitialisierungsWizard_SchrittZusammenfassung_Titel {
            get {
                return ResourceManager.GetString("ACE_InitialisierungsWizard_SchrittZusammenfassung_Titel", resourceCulture);
            }
        }
        
        public static string ACE_Konfiguration_ButtonHeader_ApplikationsEinstellungen {
            get {
                return ResourceManager.GetString("ACE_Konfiguration_ButtonHeader_ApplikationsEinstellungen", resourceCulture);
            }
        }
        
        public static string ACE_Konfiguration_ButtonHeader_BenutzerEinstellungen {
            get {
                return ResourceManager.GetString("ACE_Konfiguration_ButtonHeader_BenutzerEinstellungen", resourceCulture);
            }
        }
        
        public static string ACE_Konfiguration_ButtonText_ApplikationsEinstellungen {
            get {
                return ResourceManager.GetString("ACE_Konfiguration_ButtonText_ApplikationsEinstellungen", resourceCulture);
            }
        }
        
        public static string ACE_Konfiguration_ButtonText_BenutzerEinstellungen {
            get {
                return ResourceManager.GetString("ACE_Konfiguration_ButtonText_BenutzerEinstellungen", resourceCulture);
            }
        }
        
        public static string ACE_KonfigurationsVerwaltung_Titel {
            get {
                return ResourceManager.GetString("ACE_KonfigurationsVerwaltung_Titel", resourceCulture);
            }
        }
        
        public static string ACE_Login_Benutzerverwaltung_Titel {
            get {
                return ResourceManager.GetString("ACE_Login_Benutzerverwaltung_Titel", resourceCulture);
            }
        }
        
        public static string ACE_MandantDetail_Titel_Aendern {
            get {
                return ResourceManager.GetString("ACE_MandantDetail_Titel_Aendern", resourceCulture);
            }
        }
        
        public static string ACE_MandantDetail_Titel_Anzeigen {
            get {
                return ResourceManager.GetString("ACE_MandantDetail_Titel_Anzeigen", resourceCulture);
            }
        }
        
        public static string ACE_MandantDetail_Titel_Neu {
            get {
                return ResourceManager.GetString("ACE_MandantDetail_Titel_Neu", resourceCulture);
            }
        }
        
        public static string ACE_MandantDirektAufruf_Label_MandantID {
            get {
                return ResourceManager.GetString("ACE_MandantDirektAufruf_Label_MandantID", resourceCulture);
            }
        }
        
        public static string ACE_MandantenVerwaltung_Titel {
            get {
                return ResourceManager.GetString("ACE_MandantenVerwaltung_Titel", resourceCulture);
            }
        }
        
        public static string ACE_MandantLetzterLaden_ContextMenuHeader_MandantLetzter {
            get {
                return ResourceManager.GetString("ACE_MandantLetzterLaden_ContextMenuHeader_MandantLetzter", resourceCulture);
            }
        }
        
        public static string ACE_MandantLetzterLaden_ContextMenuHeader_MandantLetzter_AdresseAnzeigen {
            get {
                return ResourceManager.GetString("ACE_MandantLetzterLaden_ContextMenuHeader_MandantLetzter_AdresseAnzeigen", resourceCulture);
            }
        }
        
        public static string ACE_MandantLetzterLaden_ContextMenuHeader_MandantLetzter_AdresseNichtAnzeigen {
            get {
                return ResourceManager.GetString("ACE_MandantLetzterLaden_ContextMenuHeader_MandantLetzter_AdresseNichtAnzeigen", resourceCulture);
            }
        }
        
        public static string ACE_MandantLetzterLaden_ContextMenuHeader_MandantLetzter_HintAnzeigen {
            get {
                return ResourceManager.GetString("ACE_MandantLetzterLaden_ContextMenuHeader_MandantLetzter_HintAnzeigen", resourceCulture);
            }
        }
        
        public static string ACE_MandantMemo_Titel_Aendern {
            get {
                return ResourceManager.GetString("ACE_MandantMemo_Titel_Aendern", resourceCulture);
            }
        }
        
        public static string ACE_MandantMemo_Titel_Aneigen {
            get {
                return ResourceManager.GetString("ACE_MandantMemo_Titel_Aneigen", resourceCulture);
            }
        }
        
        public static string ACE_MandantMemoEditor_Text {
            get {
                return ResourceManager.GetString("ACE_MandantMemoEditor_Text", resourceCulture);
            }
        }
        
        public static string ACE_MenuBenutzer_Button_ApplikationBeenden {
            get {
                return ResourceManager.GetString("ACE_MenuBenutzer_Button_ApplikationBeenden", resourceCulture);
            }
        }
        
        public static string ACE_MenuBenutzer_Button_BenutzerAbmelden {
            get {
                return ResourceManager.GetString("ACE_MenuBenutzer_Button_BenutzerAbmelden", resourceCulture);
            }
        }
        
        public static string ACE_MenuBenutzer_Button_BenutzerWechseln {
            get {
                return ResourceManager.GetString("ACE_MenuBenutzer_Button_BenutzerWechseln", resourceCulture);
            }
        }
        
        public static string ACE_SicherheitsGruppeDetail_Titel_Aendern {
            get {
                return ResourceManager.GetString("ACE_SicherheitsGruppeDetail_Titel_Aendern", resourceCulture);
            }
        }
        
        public static string ACE_SicherheitsGruppeDetail_Titel_Anzeigen {
            get {
                return ResourceManager.GetString("ACE_SicherheitsGruppeDetail_Titel_Anzeigen", resourceCulture);
            }
        }
        
        public static string ACE_SicherheitsGruppeDetail_Titel_Neu {
            get {
                return ResourceManager.GetString("ACE_SicherheitsGruppeDetail_Titel_Neu", resourceCulture);
            }
        }
        
        public static string ACE_Splash_Info_Applikation_Starten {
            get {
                return ResourceManager.GetString("ACE_Splash_Info_Applikation_Starten", resourceCulture);
            }
        }
        
        public static string ACE_Splash_Info_ApplikationDB_Initalisierung {
            get {
                return ResourceManager.GetString("ACE_Splash_Info_ApplikationDB_Initalisierung", resourceCulture);
            }
        }
        
        public static string ACE_Splash_Info_ApplikationDB_Neuerstellung {
            get {
                return ResourceManager.GetString("ACE_Splash_Info_ApplikationDB_Neuerstellung", resourceCulture);
            }
        }
        
        public static string ACE_Splash_Info_ApplikationDB_OK {
            get {
                return ResourceManager.GetString("ACE_Splash_Info_ApplikationDB_OK", resourceCulture);
            }
        }
        
        public static string ACE_Splash_Info_ApplikationDB_Upgrade {
            get {
                return ResourceManager.GetString("ACE_Splash_Info_ApplikationDB_Upgrade", resourceCulture);
            }
        }
        
        public static string ACE_Splash_Info_Start_Applikation {
            get {
                return ResourceManager.GetString("ACE_Splash_Info_Start_Applikation", resourceCulture);
            }
        }
        
        public static string ACE_Splash_Info_SystemDB_Abgleichung {
            get {
                return ResourceManager.GetString("ACE_Splash_Info_SystemDB_Abgleichung", resourceCulture);
            }
        }
        
        public static string ACE_Splash_Info_SystemDB_Initalisierung {
            get {
                return ResourceManager.GetString("ACE_Splash_Info_SystemDB_Initalisierung", resourceCulture);
            }
        }
        
        public static string ACE_Splash_Info_SystemDB_Neuerstellung {
            get {
                return ResourceManager.GetString("ACE_Splash_Info_SystemDB_Neuerstellung", resourceCulture);
            }
        }
        
        public static string ACE_Splash_Info_SystemDB_OK {
            get {
                return ResourceManager.GetString("ACE_Splash_Info_SystemDB_OK", resourceCulture);
            }
        }
        
        public static string ACE_Splash_Info_SystemDB_Upgrade {
            get {
                return ResourceManager.GetString("ACE_Splash_Info_SystemDB_Upgrade", resourceCulture);
            }
        }
        
        public static string Bemerkung {
            get {
                return ResourceManager.GetString("Bemerkung", resourceCulture);
            }
        }
        
        public static string BUT_Abbruch {
            get {
                return ResourceManager.GetString("BUT_Abbruch", resourceCulture);
            }
        }
        
        public static string BUT_Abbruch_Shortcut {
            get {
                return ResourceManager.GetString("BUT_Abbruch_Shortcut", resourceCulture);
            }
        }
        
        public static string BUT_Aendern {
            get {
                return ResourceManager.GetString("BUT_Aendern", resourceCulture);
            }
        }
        
        public static string BUT_Aendern_Shortcut {
            get {
                return ResourceManager.GetString("BUT_Aendern_Shortcut", resourceCulture);
            }
        }
        
        public static string BUT_GalneLor_Fibu_Buchen {
            get {
                return ResourceManager.GetString("BUT_GalneLor_Fibu_Buchen", resourceCulture);
            }
        }
        
        public static string BUT_GalneLor_Fibu_Storno {
            get {
                return ResourceManager.GetString("BUT_GalneLor_Fibu_Storno", resourceCulture);
            }
        }
        
        public static string BUT_Aktualisieren_Shortcut {
            get {
                return ResourceManager.GetString("BUT_Aktualisieren_Shortcut", resourceCulture);
            }
        }
        
        public static string BUT_AlleEMAGruende_Validieren {
            get {
                return ResourceManager.GetString("BUT_AlleEMAGruende_Validieren", resourceCulture);
            }
        }
        
        public static string BUT_AlleLohnabrechnung_Drucken {
            get {
                return ResourceManager.GetString("BUT_AlleLohnabrechnung_Drucken", resourceCulture);
            }
        }
        
        public static string BUT_AlleLohnabrechnung_Drucken_Tooltip {
            get {
                return ResourceManager.GetString("BUT_AlleLohnabrechnung_Drucken_Tooltip", resourceCulture);
            }
        }
        
        public static string BUT_AlleLohnabrechungen_LetzteZahlungsfreigabe_wiederrufen {
            get {
                return ResourceManager.GetString("BUT_AlleLohnabrechungen_LetzteZahlungsfreigabe_wiederrufen", resourceCulture);
            }
        }
        
        public static string BUT_AlleLohnabrechungen_LetzteZahlungsfreigabe_wiederrufen_Tooltip {
            get {
                return ResourceManager.GetString("BUT_AlleLohnabrechungen_LetzteZahlungsfreigabe_wiederrufen_Tooltip", resourceCulture);
            }
        }
        
        public static string BUT_AlleMitarbeiter_Validieren {
            get {
                return ResourceManager.GetString("BUT_AlleMitarbeiter_Validieren", resourceCulture);
            }
        }
        
        public static string BUT_Als_Erledigt_Markiert {
            get {
                return ResourceManager.GetString("BUT_Als_Erledigt_Markiert", resourceCulture);
            }
        }
        
        public static string BUT_Als_Erledigt_Markiert_Shortcut {
            get {
                return ResourceManager.GetString("BUT_Als_Erledigt_Markiert_Shortcut", resourceCulture);
            }
        }
        
        public static string BUT_Anmelden {
            get {
                return ResourceManager.GetString("BUT_Anmelden", resourceCulture);
            }
        }
        
        public static string BUT_Anmeldung_abschliessen {
            get {
                return ResourceManager.GetString("BUT_Anmeldung_abschliessen", resourceCulture);
            }
        }
        
        public static string BUT_Antwort_anzeigen {
            get {
                return ResourceManager.GetString("BUT_Antwort_anzeigen", resourceCulture);
            }
        }
        
        public static string BUT_Anzeigen {
            get {
                return ResourceManager.GetString("BUT_Anzeigen", resourceCulture);
            }
        }
        
        public static string BUT_Anzeigen_Shortcut {
            get {
                return ResourceManager.GetString("BUT_Anzeigen_Shortcut", resourceCulture);
            }
        }
        
        public static string BUT_Auf_unerledigt_zurueckstzen {
            get {
                return ResourceManager.GetString("BUT_Auf_unerledigt_zurueckstzen", resourceCulture);
            }
        }
        
        public static string BUT_Aufgabe_Verschieben {
            get {
                return ResourceManager.GetString("BUT_Aufgabe_Verschieben", resourceCulture);
            }
        }
        
        public static string BUT_AuftragSpeichern_Unter {
            get {
                return ResourceManager.GetString("BUT_AuftragSpeichern_Unter", resourceCulture);
            }
        }
        
        public static string BUT_Ausfuehren {
            get {
                return ResourceManager.GetString("BUT_Ausfuehren", resourceCulture);
            }
        }
        
        public static string BUT_Austrittdatum_aendern {
            get {
                return ResourceManager.GetString("BUT_Austrittdatum_aendern", resourceCulture);
            }
        }
        
        public static string BUT_Austrittdatum_aendern_Shortcut {
            get {
                return ResourceManager.GetString("BUT_Austrittdatum_aendern_Shortcut", resourceCulture);
            }
        }
        
        public static string BUT_Austrittdatum_erfassen {
            get {
                return ResourceManager.GetString("BUT_Austrittdatum_erfassen", resourceCulture);
            }
        }
        
        public static string BUT_Austrittdatum_erfassen_Shortcut {
            get {
                return ResourceManager.GetString("BUT_Austrittdatum_erfassen_Shortcut", resourceCulture);
            }
        }
        
        public static string BUT_Auswahliste_Plz {
            get {
                return ResourceManager.GetString("BUT_Auswahliste_Plz", resourceCulture);
            }
        }
        
        public static string BUT_Auswahliste_Versicherungen {
            get {
                return ResourceManager.GetString("BUT_Auswahliste_Versicherungen", resourceCulture);
            }
        }
        
        public static string BUT_Auszahlung_Berechnen {
            get {
                return ResourceManager.GetString("BUT_Auszahlung_Berechnen", resourceCulture);
            }
        }
        
        public static string BUT_Auszahlung_Berechnen_Tooltip {
            get {
                return ResourceManager.GetString("BUT_Auszahlung_Berechnen_Tooltip", resourceCulture);
            }
        }
        
        public static string BUT_Auszahlung_Ignorieren {
            get {
                return ResourceManager.GetString("BUT_Auszahlung_Ignorieren", resourceCulture);
            }
        }
        
        public static string BUT_Auszahlung_Zurueck {
            get {
                return ResourceManager.GetString("BUT_Auszahlung_Zurueck", resourceCulture);
            }
        }
        
        public static string BUT_AusZahlungsauftrag_Loeschen {
            get {
                return ResourceManager.GetString("BUT_AusZahlungsauftrag_Loeschen", resourceCulture);
            }
        }
        
        public static string BUT_Barquittung_drucken {
            get {
                return ResourceManager.GetString("BUT_Barquittung_drucken", resourceCulture);
            }
        }
        
        public static string BUT_Bemerkung_anpassen {
            get {
                return ResourceManager.GetString("BUT_Bemerkung_anpassen", resourceCulture);
            }
        }
        
        public static string BUT_Bemerkung_anpassen_Shortcut {
            get {
                return ResourceManager.GetString("BUT_Bemerkung_anpassen_Shortcut", resourceCulture);
            }
        }
        
        public static string BUT_Berechtigung {
            get {
                return ResourceManager.GetString("BUT_Berechtigung", resourceCulture);
            }
        }
        
        public static string BUT_Berechtigung_AlleBerechtigt {
            get {
                return ResourceManager.GetString("BUT_Berechtigung_AlleBerechtigt", resourceCulture);
            }
        }
        
        public static string BUT_Berechtigung_AlleBerechtigt_ToolTip {
            get {
                return ResourceManager.GetString("BUT_Berechtigung_AlleBerechtigt_ToolTip", resourceCulture);
            }
        }
        
        public static string BUT_Berechtigung_AlleNichtBerechtigt {
            get {
                return ResourceManager.GetString("BUT_Berechtigung_AlleNichtBerechtigt", resourceCulture);
            }
        }
        
        public static string BUT_Berechtigung_AlleNichtBerechtigt_ToolTip {
            get {
                return ResourceManager.GetString("BUT_Berechtigung_AlleNichtBerechtigt_ToolTip", resourceCulture);
            }
        }
        
        public static string BUT_Berechtigung_AlleNurAnzeigen {
            get {
                return ResourceManager.GetString("BUT_Berechtigung_AlleNurAnzeigen", resourceCulture);
            }
        }
        
        public static string BUT_Berechtigung_AlleNurAnzeigen_ToolTip {
            get {
                return ResourceManager.GetString("BUT_Berechtigung_AlleNurAnzeigen_ToolTip", resourceCulture);
            }
        }
        
        public static string BUT_Bestehender_Text_ersetzen {
            get {
                return ResourceManager.GetString("BUT_Bestehender_Text_ersetzen", resourceCulture);
            }
        }
        
        public static string BUT_Betriebsstatus_abfragen {
            get {
                return ResourceManager.GetString("BUT_Betriebsstatus_abfragen", resourceCulture);
            }
        }
        
        public static string BUT_Browser_starten {
            get {
                return ResourceManager.GetString("BUT_Browser_starten", resourceCulture);
            }
        }
        
        public static string BUT_Buchen {
            get {
                return ResourceManager.GetString("BUT_Buchen", resourceCulture);
            }
        }
        
        public static string BUT_Buchung_anderweitig_ausgeloest {
            get {
                return ResourceManager.GetString("BUT_Buchung_anderweitig_ausgeloest", resourceCulture);
            }
        }
        
        public static string BUT_Buchungsbeleg_drucken {
            get {
                return ResourceManager.GetString("BUT_Buchungsbeleg_drucken", resourceCulture);
            }
        }
        
        public static string BUT_Buchungsbeleg_erstellen {
            get {
                return ResourceManager.GetString("BUT_Buchungsbeleg_erstellen", resourceCulture);
            }
        }
        
        public static string BUT_Computer_aktivieren {
            get {
                return ResourceManager.GetString("BUT_Computer_aktivieren", resourceCulture);
            }
        }
        
        public static string BUT_Computer_entfernen {
            get {
                return ResourceManager.GetString("BUT_Computer_entfernen", resourceCulture);
            }
        }
        
        public static string BUT_Computer_verwalten {
            get {
                return ResourceManager.GetString("BUT_Computer_verwalten", resourceCulture);
            }
        }
        
        public static string BUT_Daten_importieren {
            get {
                return ResourceManager.GetString("BUT_Daten_importieren", resourceCulture);
            }
        }
        
        public static string BUT_Daten_importieren_OK_und_Warnung {
            get {
                return ResourceManager.GetString("BUT_Daten_importieren_OK_und_Warnung", resourceCulture);
            }
        }
        
        public static string BUT_Daten_importieren_StatusOK {
            get {
                return ResourceManager.GetString("BUT_Daten_importieren_StatusOK", resourceCulture);
            }
        }
        
        public static string BUT_Daten_importieren_StatusWarnung {
            get {
                return ResourceManager.GetString("BUT_Daten_importieren_StatusWarnung", resourceCulture);
            }
        }
        
        public static string BUT_Daten_importieren_Warnung {
            get {
                return ResourceManager.GetString("BUT_Daten_importieren_Warnung", resourceCulture);
            }
        }
        
        public static string BUT_DatenbankEinstellungen {
            get {
                return ResourceManager.GetString("BUT_DatenbankEinstellungen", resourceCulture);
            }
        }
        
        public static string BUT_Default_Markierung_entfernen {
            get {
                return ResourceManager.GetString("BUT_Default_Markierung_entfernen", resourceCulture);
            }
        }
        
        public static string BUT_Default_Markierung_setzen {
            get {
                return ResourceManager.GetString("BUT_Default_Markierung_setzen", resourceCulture);
            }
        }
        
        public static string BUT_DetailAnzeigen {
            get {
                return ResourceManager.GetString("BUT_DetailAnzeigen", resourceCulture);
            }
        }
        
        public static string BUT_Details_anpassen {
            get {
                return ResourceManager.GetString("BUT_Details_anpassen", resourceCulture);
            }
        }
        
        public static string BUT_Druck_AHV_Verscherungsnachweis {
            get {
                return ResourceManager.GetString("BUT_Druck_AHV_Verscherungsnachweis", resourceCulture);
            }
        }
        
        public static string BUT_Druck_Antwort_KSTV {
            get {
                return ResourceManager.GetString("BUT_Druck_Antwort_KSTV", resourceCulture);
            }
        }
        
        public static string BUT_Drucken {
            get {
                return ResourceManager.GetString("BUT_Drucken", resourceCulture);
            }
        }
        
        public static string BUT_Durchsuchen {
            get {
                return ResourceManager.GetString("BUT_Durchsuchen", resourceCulture);
            }
        }
        
        public static string BUT_EINAustrittDatum_aendern {
            get {
                return ResourceManager.GetString("BUT_EINAustrittDatum_aendern", resourceCulture);
            }
        }
        
        public static string BUT_EINAustrittDatum_aendern_Shortcut {
            get {
                return ResourceManager.GetString("BUT_EINAustrittDatum_aendern_Shortcut", resourceCulture);
            }
        }
        
        public static string BUT_Eingaben_Zuruecksetzen {
            get {
                return ResourceManager.GetString("BUT_Eingaben_Zuruecksetzen", resourceCulture);
            }
        }
        
        public static string BUT_Einlesen {
            get {
                return ResourceManager.GetString("BUT_Einlesen", resourceCulture);
            }
        }
        
        public static string BUT_Einlesen_Shortcut {
            get {
                return ResourceManager.GetString("BUT_Einlesen_Shortcut", resourceCulture);
            }
        }
        
        public static string BUT_Endpoint_URL_anpassen {
            get {
                return ResourceManager.GetString("BUT_Endpoint_URL_anpassen", resourceCulture);
            }
        }
        
        public static string BUT_Entfernen {
            get {
                return ResourceManager.GetString("BUT_Entfernen", resourceCulture);
            }
        }
        
        public static string BUT_Entfernen_Shortcut {
            get {
                return ResourceManager.GetString("BUT_Entfernen_Shortcut", resourceCulture);
            }
        }
        
        public static string BUT_Erfassen {
            get {
                return ResourceManager.GetString("BUT_Erfassen", resourceCulture);
            }
        }
        
        public static string BUT_Erfassen_Shortcut {
            get {
                return ResourceManager.GetString("BUT_Erfassen_Shortcut", resourceCulture);
            }
        }
        
        public static string BUT_ErfassenesPasswort_Speichern {
            get {
                return ResourceManager.GetString("BUT_ErfassenesPasswort_Speichern", resourceCulture);
            }
        }
        
        public static string BUT_ErledigtSetzen {
            get {
                return ResourceManager.GetString("BUT_ErledigtSetzen", resourceCulture);
            }
        }
        
        public static string BUT_Erneute_Resultatsabfrage {
            get {
                return ResourceManager.GetString("BUT_Erneute_Resultatsabfrage", resourceCulture);
            }
        }
    }
}
