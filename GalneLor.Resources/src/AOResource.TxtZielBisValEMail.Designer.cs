namespace GalneLor.Resources.Resources {
    public partial class AOResource {

        public static string TXT_Ziel {
            get {
                return ResourceManager.GetString("TXT_Ziel", resourceCulture);
            }
        }

        public static string TXT_Zielsystem {
            get {
                return ResourceManager.GetString("TXT_Zielsystem", resourceCulture);
            }
        }

        public static string TXT_Zivilstand {
            get {
                return ResourceManager.GetString("TXT_Zivilstand", resourceCulture);
            }
        }

        public static string TXT_Zivilstandstan_gueltig_ab {
            get {
                return ResourceManager.GetString("TXT_Zivilstandstan_gueltig_ab", resourceCulture);
            }
        }

        public static string TXT_ZoomfaktorInProzent {
            get {
                return ResourceManager.GetString("TXT_ZoomfaktorInProzent", resourceCulture);
            }
        }

        public static string TXT_Zu_korrigierende_Periode {
            get {
                return ResourceManager.GetString("TXT_Zu_korrigierende_Periode", resourceCulture);
            }
        }

        public static string TXT_Zu_verwendende_Werte_Lohnlauf {
            get {
                return ResourceManager.GetString("TXT_Zu_verwendende_Werte_Lohnlauf", resourceCulture);
            }
        }

        public static string TXT_ZuBelastendesKonto {
            get {
                return ResourceManager.GetString("TXT_ZuBelastendesKonto", resourceCulture);
            }
        }

        public static string TXT_ZuerstArbeitsort_Erfassen {
            get {
                return ResourceManager.GetString("TXT_ZuerstArbeitsort_Erfassen", resourceCulture);
            }
        }

        public static string TXT_Zugeteilte_Lohnarten {
            get {
                return ResourceManager.GetString("TXT_Zugeteilte_Lohnarten", resourceCulture);
            }
        }

        public static string TXT_Zugeteilte_Lohnarten_Vorgabewerte_fuer_Lohnabrechnungen {
            get {
                return ResourceManager.GetString("TXT_Zugeteilte_Lohnarten_Vorgabewerte_fuer_Lohnabrechnungen", resourceCulture);
            }
        }

        public static string TXT_Zugewiesen_am {
            get {
                return ResourceManager.GetString("TXT_Zugewiesen_am", resourceCulture);
            }
        }

        public static string TXT_Zulagenart {
            get {
                return ResourceManager.GetString("TXT_Zulagenart", resourceCulture);
            }
        }

        public static string TXT_ZulagenNachAnzahlKinder {
            get {
                return ResourceManager.GetString("TXT_ZulagenNachAnzahlKinder", resourceCulture);
            }
        }

        public static string TXT_ZulagenProKind {
            get {
                return ResourceManager.GetString("TXT_ZulagenProKind", resourceCulture);
            }
        }

        public static string TXT_Zuletzt_Bearbeitet {
            get {
                return ResourceManager.GetString("TXT_Zuletzt_Bearbeitet", resourceCulture);
            }
        }

        public static string TXT_zum_Kurs {
            get {
                return ResourceManager.GetString("TXT_zum_Kurs", resourceCulture);
            }
        }

        public static string TXT_Zurueck {
            get {
                return ResourceManager.GetString("TXT_Zurueck", resourceCulture);
            }
        }

        public static string TXT_zurueckgewiesen {
            get {
                return ResourceManager.GetString("TXT_zurueckgewiesen", resourceCulture);
            }
        }

        public static string TXT_ZurueckZumCenter {
            get {
                return ResourceManager.GetString("TXT_ZurueckZumCenter", resourceCulture);
            }
        }

        public static string TXT_zusaetzlich {
            get {
                return ResourceManager.GetString("TXT_zusaetzlich", resourceCulture);
            }
        }

        public static string TXT_Zusaetzliche_Anhaenge {
            get {
                return ResourceManager.GetString("TXT_Zusaetzliche_Anhaenge", resourceCulture);
            }
        }

        public static string TXT_Zusaetzliches_Pensum_weiteren_AG_Bruttoeinkommen {
            get {
                return ResourceManager.GetString("TXT_Zusaetzliches_Pensum_weiteren_AG_Bruttoeinkommen", resourceCulture);
            }
        }

        public static string TXT_Zusaetzliches_Pensum_weiteren_AG_unbekannt {
            get {
                return ResourceManager.GetString("TXT_Zusaetzliches_Pensum_weiteren_AG_unbekannt", resourceCulture);
            }
        }

        public static string TXT_Zusammenfassung {
            get {
                return ResourceManager.GetString("TXT_Zusammenfassung", resourceCulture);
            }
        }

        public static string TXT_Zusammenfassung_Betriebsteile {
            get {
                return ResourceManager.GetString("TXT_Zusammenfassung_Betriebsteile", resourceCulture);
            }
        }

        public static string TXT_Zusammenfassung_gemaess_Selektion {
            get {
                return ResourceManager.GetString("TXT_Zusammenfassung_gemaess_Selektion", resourceCulture);
            }
        }

        public static string TXT_Zusammengefasst_je_Buchungsdatum_Fibu_Konto_Waehrung {
            get {
                return ResourceManager.GetString("TXT_Zusammengefasst_je_Buchungsdatum_Fibu_Konto_Waehrung", resourceCulture);
            }
        }

        public static string TXT_Zusammengefasst_je_Fibu_Konto {
            get {
                return ResourceManager.GetString("TXT_Zusammengefasst_je_Fibu_Konto", resourceCulture);
            }
        }

        public static string TXT_Zusammengefasst_je_Lohnart {
            get {
                return ResourceManager.GetString("TXT_Zusammengefasst_je_Lohnart", resourceCulture);
            }
        }

        public static string TXT_Zusammengefasst_je_Mitarbeiter_Buchungsdatum_Fibu_Konto_Waehrung {
            get {
                return ResourceManager.GetString("TXT_Zusammengefasst_je_Mitarbeiter_Buchungsdatum_Fibu_Konto_Waehrung", resourceCulture);
            }
        }

        public static string TXT_Zusammengefasst_nachBelastungskonto {
            get {
                return ResourceManager.GetString("TXT_Zusammengefasst_nachBelastungskonto", resourceCulture);
            }
        }

        public static string TXT_Zusatz {
            get {
                return ResourceManager.GetString("TXT_Zusatz", resourceCulture);
            }
        }

        public static string TXT_Zusatz_Angaben {
            get {
                return ResourceManager.GetString("TXT_Zusatz_Angaben", resourceCulture);
            }
        }

        public static string TXT_Zusatzangaben_QST_pflichtige_Person {
            get {
                return ResourceManager.GetString("TXT_Zusatzangaben_QST_pflichtige_Person", resourceCulture);
            }
        }

        public static string TXT_Zusatzzeile {
            get {
                return ResourceManager.GetString("TXT_Zusatzzeile", resourceCulture);
            }
        }

        public static string TXT_Zuschlag_Anteil13Monatslohn {
            get {
                return ResourceManager.GetString("TXT_Zuschlag_Anteil13Monatslohn", resourceCulture);
            }
        }

        public static string TXT_Zuschlag_Feiertagsentschaedigung {
            get {
                return ResourceManager.GetString("TXT_Zuschlag_Feiertagsentschaedigung", resourceCulture);
            }
        }

        public static string TXT_Zuschlag_Ferienentschaedigung {
            get {
                return ResourceManager.GetString("TXT_Zuschlag_Ferienentschaedigung", resourceCulture);
            }
        }

        public static string TXT_Zustaendige_QST_Gemeinde {
            get {
                return ResourceManager.GetString("TXT_Zustaendige_QST_Gemeinde", resourceCulture);
            }
        }

        public static string TXT_ZustaendigeQST_Gemeinde {
            get {
                return ResourceManager.GetString("TXT_ZustaendigeQST_Gemeinde", resourceCulture);
            }
        }

        public static string TXT_Zuteilung_Lohnzifferausweis {
            get {
                return ResourceManager.GetString("TXT_Zuteilung_Lohnzifferausweis", resourceCulture);
            }
        }

        public static string VAL_AbPeriode_Groesser_BisPeriode {
            get {
                return ResourceManager.GetString("VAL_AbPeriode_Groesser_BisPeriode", resourceCulture);
            }
        }

        public static string VAL_AbrechnungsDatum_Muss {
            get {
                return ResourceManager.GetString("VAL_AbrechnungsDatum_Muss", resourceCulture);
            }
        }

        public static string VAL_AbrechnungsPeriode_Muss {
            get {
                return ResourceManager.GetString("VAL_AbrechnungsPeriode_Muss", resourceCulture);
            }
        }

        public static string VAL_Abteilung_loeschen {
            get {
                return ResourceManager.GetString("VAL_Abteilung_loeschen", resourceCulture);
            }
        }

        public static string VAL_AHVALVAlter_FrauAb_Muss {
            get {
                return ResourceManager.GetString("VAL_AHVALVAlter_FrauAb_Muss", resourceCulture);
            }
        }

        public static string VAL_AHVALVAlter_FrauBis_Muss {
            get {
                return ResourceManager.GetString("VAL_AHVALVAlter_FrauBis_Muss", resourceCulture);
            }
        }

        public static string VAL_AHVALVAlter_MannAb_Muss {
            get {
                return ResourceManager.GetString("VAL_AHVALVAlter_MannAb_Muss", resourceCulture);
            }
        }

        public static string VAL_AHVALVAlter_MannBis_Muss {
            get {
                return ResourceManager.GetString("VAL_AHVALVAlter_MannBis_Muss", resourceCulture);
            }
        }

        public static string VAL_AHVFreibetrag_Muss {
            get {
                return ResourceManager.GetString("VAL_AHVFreibetrag_Muss", resourceCulture);
            }
        }

        public static string VAL_Aktivitaet_Muss {
            get {
                return ResourceManager.GetString("VAL_Aktivitaet_Muss", resourceCulture);
            }
        }

        public static string VAL_Alter_Bis_Groesser_Alter_Von {
            get {
                return ResourceManager.GetString("VAL_Alter_Bis_Groesser_Alter_Von", resourceCulture);
            }
        }

        public static string VAL_Alter_Bis_Groesser_Null {
            get {
                return ResourceManager.GetString("VAL_Alter_Bis_Groesser_Null", resourceCulture);
            }
        }

        public static string VAL_Alter_Von_Groesser_Null {
            get {
                return ResourceManager.GetString("VAL_Alter_Von_Groesser_Null", resourceCulture);
            }
        }

        public static string VAL_Alter_Von_Kleiner_Alter_Bis {
            get {
                return ResourceManager.GetString("VAL_Alter_Von_Kleiner_Alter_Bis", resourceCulture);
            }
        }

        public static string VAL_AlterBis_Anderen_Bereich {
            get {
                return ResourceManager.GetString("VAL_AlterBis_Anderen_Bereich", resourceCulture);
            }
        }

        public static string VAL_AlterVon_Anderen_Bereich {
            get {
                return ResourceManager.GetString("VAL_AlterVon_Anderen_Bereich", resourceCulture);
            }
        }

        public static string VAL_Anmeldename_Muss {
            get {
                return ResourceManager.GetString("VAL_Anmeldename_Muss", resourceCulture);
            }
        }

        public static string VAL_Anmeldename_NichtEindeutig {
            get {
                return ResourceManager.GetString("VAL_Anmeldename_NichtEindeutig", resourceCulture);
            }
        }

        public static string VAL_Anrede_Muss {
            get {
                return ResourceManager.GetString("VAL_Anrede_Muss", resourceCulture);
            }
        }

        public static string VAL_Anzahl_Bis_Groesser_Anzahl_Von {
            get {
                return ResourceManager.GetString("VAL_Anzahl_Bis_Groesser_Anzahl_Von", resourceCulture);
            }
        }

        public static string VAL_Anzahl_Bis_Groesser_Null {
            get {
                return ResourceManager.GetString("VAL_Anzahl_Bis_Groesser_Null", resourceCulture);
            }
        }

        public static string VAL_Anzahl_Jahre_Groesser_Null {
            get {
                return ResourceManager.GetString("VAL_Anzahl_Jahre_Groesser_Null", resourceCulture);
            }
        }

        public static string VAL_Anzahl_Von_Groesser_Null {
            get {
                return ResourceManager.GetString("VAL_Anzahl_Von_Groesser_Null", resourceCulture);
            }
        }

        public static string VAL_Anzahl_Von_Kleiner_Anzahl_Bis {
            get {
                return ResourceManager.GetString("VAL_Anzahl_Von_Kleiner_Anzahl_Bis", resourceCulture);
            }
        }

        public static string VAL_AnzahlEffTage_muss {
            get {
                return ResourceManager.GetString("VAL_AnzahlEffTage_muss", resourceCulture);
            }
        }

        public static string VAL_AnzahlKinder_GroesserNull {
            get {
                return ResourceManager.GetString("VAL_AnzahlKinder_GroesserNull", resourceCulture);
            }
        }

        public static string VAL_AnzahlMaxTage_muss {
            get {
                return ResourceManager.GetString("VAL_AnzahlMaxTage_muss", resourceCulture);
            }
        }

        public static string VAL_AnzhalEffTage_Nicht_Groesser_Max {
            get {
                return ResourceManager.GetString("VAL_AnzhalEffTage_Nicht_Groesser_Max", resourceCulture);
            }
        }

        public static string VAL_AnzhalMaxTage_NichtKleiner_Eff {
            get {
                return ResourceManager.GetString("VAL_AnzhalMaxTage_NichtKleiner_Eff", resourceCulture);
            }
        }

        public static string VAL_Arbeitsort_Interne_Bezeichnung_Muss {
            get {
                return ResourceManager.GetString("VAL_Arbeitsort_Interne_Bezeichnung_Muss", resourceCulture);
            }
        }

        public static string VAL_Arbeitsort_Muss {
            get {
                return ResourceManager.GetString("VAL_Arbeitsort_Muss", resourceCulture);
            }
        }

        public static string VAL_Arbeitsstaette_Detail_Hinzufuegen {
            get {
                return ResourceManager.GetString("VAL_Arbeitsstaette_Detail_Hinzufuegen", resourceCulture);
            }
        }

        public static string VAL_Arbeitstaette_loeschen {
            get {
                return ResourceManager.GetString("VAL_Arbeitstaette_loeschen", resourceCulture);
            }
        }

        public static string VAL_Arbeitstaette_loeschen_Lohnabrechnung {
            get {
                return ResourceManager.GetString("VAL_Arbeitstaette_loeschen_Lohnabrechnung", resourceCulture);
            }
        }

        public static string VAL_ArbeitstaetteDetail_loeschen {
            get {
                return ResourceManager.GetString("VAL_ArbeitstaetteDetail_loeschen", resourceCulture);
            }
        }

        public static string VAL_ArbeitstaetteDetail_loeschen_Lohnabrechnung {
            get {
                return ResourceManager.GetString("VAL_ArbeitstaetteDetail_loeschen_Lohnabrechnung", resourceCulture);
            }
        }

        public static string VAL_Arbeitszeit_Stunden_oder_Lektionen {
            get {
                return ResourceManager.GetString("VAL_Arbeitszeit_Stunden_oder_Lektionen", resourceCulture);
            }
        }

        public static string VAL_Arbeitszeit_Stunden_UndOder_Lektionen_Muss {
            get {
                return ResourceManager.GetString("VAL_Arbeitszeit_Stunden_UndOder_Lektionen_Muss", resourceCulture);
            }
        }

        public static string VAL_Aufenthaltskategorie_Muss {
            get {
                return ResourceManager.GetString("VAL_Aufenthaltskategorie_Muss", resourceCulture);
            }
        }

        public static string VAL_Aufenthaltsstatus_Muss {
            get {
                return ResourceManager.GetString("VAL_Aufenthaltsstatus_Muss", resourceCulture);
            }
        }

        public static string VAL_AusbildungsVonDatumGroesserKinderBisDatum {
            get {
                return ResourceManager.GetString("VAL_AusbildungsVonDatumGroesserKinderBisDatum", resourceCulture);
            }
        }

        public static string VAL_AusbildungszulagenAbDatumKleinerBisDatum {
            get {
                return ResourceManager.GetString("VAL_AusbildungszulagenAbDatumKleinerBisDatum", resourceCulture);
            }
        }

        public static string VAL_AusbildungszulagenAbDatumMuss {
            get {
                return ResourceManager.GetString("VAL_AusbildungszulagenAbDatumMuss", resourceCulture);
            }
        }

        public static string VAL_AusbildungszulagenBisDatumGroesserVonDatum {
            get {
                return ResourceManager.GetString("VAL_AusbildungszulagenBisDatumGroesserVonDatum", resourceCulture);
            }
        }

        public static string VAL_AusbildungszulagenBisDatumMuss {
            get {
                return ResourceManager.GetString("VAL_AusbildungszulagenBisDatumMuss", resourceCulture);
            }
        }

        public static string VAL_AustrittBisDatumGroesserVonDatum {
            get {
                return ResourceManager.GetString("VAL_AustrittBisDatumGroesserVonDatum", resourceCulture);
            }
        }

        public static string VAL_AustrittBisDatumKleinerPeriodenVon {
            get {
                return ResourceManager.GetString("VAL_AustrittBisDatumKleinerPeriodenVon", resourceCulture);
            }
        }

        public static string VAL_AustrittDatuBisMuss {
            get {
                return ResourceManager.GetString("VAL_AustrittDatuBisMuss", resourceCulture);
            }
        }

        public static string VAL_AustrittDatuVonMuss {
            get {
                return ResourceManager.GetString("VAL_AustrittDatuVonMuss", resourceCulture);
            }
        }

        public static string VAL_Austrittsdatum_Muss {
            get {
                return ResourceManager.GetString("VAL_Austrittsdatum_Muss", resourceCulture);
            }
        }

        public static string VAL_AustrittVonDatumKleinerBisDatum {
            get {
                return ResourceManager.GetString("VAL_AustrittVonDatumKleinerBisDatum", resourceCulture);
            }
        }

        public static string VAL_AuszahlungsDatum_Groesser_LetzteAuszahlung {
            get {
                return ResourceManager.GetString("VAL_AuszahlungsDatum_Groesser_LetzteAuszahlung", resourceCulture);
            }
        }

        public static string VAL_AuszahlungsDatum_Muss {
            get {
                return ResourceManager.GetString("VAL_AuszahlungsDatum_Muss", resourceCulture);
            }
        }

        public static string VAL_Avisierungssteuerung_Muss {
            get {
                return ResourceManager.GetString("VAL_Avisierungssteuerung_Muss", resourceCulture);
            }
        }

        public static string VAL_Basisart_Muss {
            get {
                return ResourceManager.GetString("VAL_Basisart_Muss", resourceCulture);
            }
        }

        public static string VAL_BedingungRz52_Muss {
            get {
                return ResourceManager.GetString("VAL_BedingungRz52_Muss", resourceCulture);
            }
        }

        public static string VAL_Belastungskonto_Muss {
            get {
                return ResourceManager.GetString("VAL_Belastungskonto_Muss", resourceCulture);
            }
        }

        public static string VAL_Belegdatum_Muss {
            get {
                return ResourceManager.GetString("VAL_Belegdatum_Muss", resourceCulture);
            }
        }

        public static string VAL_BelegNr_Muss {
            get {
                return ResourceManager.GetString("VAL_BelegNr_Muss", resourceCulture);
            }
        }

        public static string VAL_Benutzername_Muss {
            get {
                return ResourceManager.GetString("VAL_Benutzername_Muss", resourceCulture);
            }
        }

        public static string VAL_Beschaeftigungsgrad_GueltigerWertg {
            get {
                return ResourceManager.GetString("VAL_Beschaeftigungsgrad_GueltigerWertg", resourceCulture);
            }
        }

        public static string VAL_Beschaftigung_BisDatum_Kleiner_VonDatum {
            get {
                return ResourceManager.GetString("VAL_Beschaftigung_BisDatum_Kleiner_VonDatum", resourceCulture);
            }
        }

        public static string VAL_Beschaftigung_BisDatum_Muss {
            get {
                return ResourceManager.GetString("VAL_Beschaftigung_BisDatum_Muss", resourceCulture);
            }
        }

        public static string VAL_Beschaftigung_VonDatum_Muss {
            get {
                return ResourceManager.GetString("VAL_Beschaftigung_VonDatum_Muss", resourceCulture);
            }
        }

        public static string VAL_BeschreibungVersicherungsloesung_Muss {
            get {
                return ResourceManager.GetString("VAL_BeschreibungVersicherungsloesung_Muss", resourceCulture);
            }
        }

        public static string VAL_Betrag_Groesser_Null {
            get {
                return ResourceManager.GetString("VAL_Betrag_Groesser_Null", resourceCulture);
            }
        }

        public static string VAL_Betrag_Muss {
            get {
                return ResourceManager.GetString("VAL_Betrag_Muss", resourceCulture);
            }
        }

        public static string VAL_BetragAb_Kleiner_BetragBis {
            get {
                return ResourceManager.GetString("VAL_BetragAb_Kleiner_BetragBis", resourceCulture);
            }
        }

        public static string VAL_BetragFW_Muss {
            get {
                return ResourceManager.GetString("VAL_BetragFW_Muss", resourceCulture);
            }
        }

        public static string VAL_Betriebsteil_BereitsVorhanden {
            get {
                return ResourceManager.GetString("VAL_Betriebsteil_BereitsVorhanden", resourceCulture);
            }
        }

        public static string VAL_Betriebsteil_Muss {
            get {
                return ResourceManager.GetString("VAL_Betriebsteil_Muss", resourceCulture);
            }
        }

        public static string VAL_Bezeichnung_Muss {
            get {
                return ResourceManager.GetString("VAL_Bezeichnung_Muss", resourceCulture);
            }
        }

        public static string VAl_Buchungsbeleg_Erstellen_Auszahlungen_Fibu_Konto_Nicht_Gefunden {
            get {
                return ResourceManager.GetString("VAl_Buchungsbeleg_Erstellen_Auszahlungen_Fibu_Konto_Nicht_Gefunden", resourceCulture);
            }
        }

        public static string VAl_Buchungsbeleg_Erstellen_Lohndaten_Fibu_Konto_Nicht_Gefunden {
            get {
                return ResourceManager.GetString("VAl_Buchungsbeleg_Erstellen_Lohndaten_Fibu_Konto_Nicht_Gefunden", resourceCulture);
            }
        }

        public static string VAL_Buchungsbeleg_Fibu_Konto {
            get {
                return ResourceManager.GetString("VAL_Buchungsbeleg_Fibu_Konto", resourceCulture);
            }
        }

        public static string VAL_Buchungsbeleg_Fibu_Konto_Leer {
            get {
                return ResourceManager.GetString("VAL_Buchungsbeleg_Fibu_Konto_Leer", resourceCulture);
            }
        }

        public static string VAL_BuchungsbelegDrucken_Auszahlung_Inhalt_Detaillierungsgrad_Muss {
            get {
                return ResourceManager.GetString("VAL_BuchungsbelegDrucken_Auszahlung_Inhalt_Detaillierungsgrad_Muss", resourceCulture);
            }
        }

        public static string VAL_Buchungstext_Muss {
            get {
                return ResourceManager.GetString("VAL_Buchungstext_Muss", resourceCulture);
            }
        }

        public static string VAL_BUR_NichtGueltig {
            get {
                return ResourceManager.GetString("VAL_BUR_NichtGueltig", resourceCulture);
            }
        }

        public static string VAL_BVG_MaxLohn_Groesser_MinVersicherterLohn {
            get {
                return ResourceManager.GetString("VAL_BVG_MaxLohn_Groesser_MinVersicherterLohn", resourceCulture);
            }
        }

        public static string VAL_BVGArbeitnehmer_Anteil_Minimum {
            get {
                return ResourceManager.GetString("VAL_BVGArbeitnehmer_Anteil_Minimum", resourceCulture);
            }
        }

        public static string VAL_BVGBerechnungsmethode_Muss {
            get {
                return ResourceManager.GetString("VAL_BVGBerechnungsmethode_Muss", resourceCulture);
            }
        }

        public static string VAL_BVGProRataMethode_Muss {
            get {
                return ResourceManager.GetString("VAL_BVGProRataMethode_Muss", resourceCulture);
            }
        }

        public static string VAL_Code_Muss {
            get {
                return ResourceManager.GetString("VAL_Code_Muss", resourceCulture);
            }
        }

        public static string VAL_CodeOderBeschreibungVorsorgeloesung_Muss {
            get {
                return ResourceManager.GetString("VAL_CodeOderBeschreibungVorsorgeloesung_Muss", resourceCulture);
            }
        }

        public static string VAL_DanbankServer_Muss {
            get {
                return ResourceManager.GetString("VAL_DanbankServer_Muss", resourceCulture);
            }
        }

        public static string VAL_DanbankServerPort_Muss {
            get {
                return ResourceManager.GetString("VAL_DanbankServerPort_Muss", resourceCulture);
            }
        }

        public static string VAL_DanbankUser_Muss {
            get {
                return ResourceManager.GetString("VAL_DanbankUser_Muss", resourceCulture);
            }
        }

        public static string VAL_Datei_nicht_Vorhanden {
            get {
                return ResourceManager.GetString("VAL_Datei_nicht_Vorhanden", resourceCulture);
            }
        }

        public static string VAL_Dateiname_Anhang_Muss {
            get {
                return ResourceManager.GetString("VAL_Dateiname_Anhang_Muss", resourceCulture);
            }
        }

        public static string VAL_Dateiname_Muss {
            get {
                return ResourceManager.GetString("VAL_Dateiname_Muss", resourceCulture);
            }
        }

        public static string VAL_Dateiname_Ungueltiges_Zeichen {
            get {
                return ResourceManager.GetString("VAL_Dateiname_Ungueltiges_Zeichen", resourceCulture);
            }
        }

        public static string VAL_Datensicherung_Keine_Gueltige_SicherungsDatei {
            get {
                return ResourceManager.GetString("VAL_Datensicherung_Keine_Gueltige_SicherungsDatei", resourceCulture);
            }
        }

        public static string VAL_Datensicherung_SicherungsArt_ungueltig {
            get {
                return ResourceManager.GetString("VAL_Datensicherung_SicherungsArt_ungueltig", resourceCulture);
            }
        }

        public static string VAL_DatumGoesserAls {
            get {
                return ResourceManager.GetString("VAL_DatumGoesserAls", resourceCulture);
            }
        }

        public static string VAL_Declare_ID_Muss {
            get {
                return ResourceManager.GetString("VAL_Declare_ID_Muss", resourceCulture);
            }
        }

        public static string VAL_Differnz_VonAlterZulage2_Minus_BisAlterZulag1 {
            get {
                return ResourceManager.GetString("VAL_Differnz_VonAlterZulage2_Minus_BisAlterZulag1", resourceCulture);
            }
        }

        public static string VAL_EinAustritt_Austritt_groesser_letzter_Eintritt {
            get {
                return ResourceManager.GetString("VAL_EinAustritt_Austritt_groesser_letzter_Eintritt", resourceCulture);
            }
        }

        public static string VAL_EinAustritt_Austritt_in_bestehender_Beschaeftigung {
            get {
                return ResourceManager.GetString("VAL_EinAustritt_Austritt_in_bestehender_Beschaeftigung", resourceCulture);
            }
        }

        public static string VAL_EinAustritt_Austritt_kleiner_neuerer_Eintritt {
            get {
                return ResourceManager.GetString("VAL_EinAustritt_Austritt_kleiner_neuerer_Eintritt", resourceCulture);
            }
        }

        public static string VAL_EinAustritt_Eintritt_groesser_letzter_Austritt {
            get {
                return ResourceManager.GetString("VAL_EinAustritt_Eintritt_groesser_letzter_Austritt", resourceCulture);
            }
        }

        public static string VAL_EinAustritt_Eintritt_grosser_letzter_Austritt {
            get {
                return ResourceManager.GetString("VAL_EinAustritt_Eintritt_grosser_letzter_Austritt", resourceCulture);
            }
        }

        public static string VAL_EinAustritt_Eintritt_kleiner_neuerer_Austritt {
            get {
                return ResourceManager.GetString("VAL_EinAustritt_Eintritt_kleiner_neuerer_Austritt", resourceCulture);
            }
        }

        public static string VAL_EinAustritt_Eintritt_kleiner_neuerer_Eintritt {
            get {
                return ResourceManager.GetString("VAL_EinAustritt_Eintritt_kleiner_neuerer_Eintritt", resourceCulture);
            }
        }

        public static string VAL_EinAustritt_InLohnabrechnnung_loeschen {
            get {
                return ResourceManager.GetString("VAL_EinAustritt_InLohnabrechnnung_loeschen", resourceCulture);
            }
        }

        public static string VAL_EinAustritt_Lohnabrechnug_vorhanden {
            get {
                return ResourceManager.GetString("VAL_EinAustritt_Lohnabrechnug_vorhanden", resourceCulture);
            }
        }

        public static string VAL_EinAustritt_mit_neueren_Eintritt {
            get {
                return ResourceManager.GetString("VAL_EinAustritt_mit_neueren_Eintritt", resourceCulture);
            }
        }

        public static string VAL_Eintritt_Erst_Nach_Austritt {
            get {
                return ResourceManager.GetString("VAL_Eintritt_Erst_Nach_Austritt", resourceCulture);
            }
        }

        public static string VAL_Eintrittsdatum_Muss {
            get {
                return ResourceManager.GetString("VAL_Eintrittsdatum_Muss", resourceCulture);
            }
        }

        public static string VAL_Eintrittsdatum_Vor_Austrittsdatum {
            get {
                return ResourceManager.GetString("VAL_Eintrittsdatum_Vor_Austrittsdatum", resourceCulture);
            }
        }

        public static string VAL_ELMEinstellungen_ClientCertificate_Muss {
            get {
                return ResourceManager.GetString("VAL_ELMEinstellungen_ClientCertificate_Muss", resourceCulture);
            }
        }

        public static string VAL_ELMEinstellungen_EIV__LogMessageMuss {
            get {
                return ResourceManager.GetString("VAL_ELMEinstellungen_EIV__LogMessageMuss", resourceCulture);
            }
        }

        public static string VAL_ELMEinstellungen_MonitoringID_Muss {
            get {
                return ResourceManager.GetString("VAL_ELMEinstellungen_MonitoringID_Muss", resourceCulture);
            }
        }

        public static string VAL_ELMEinstellungen_PfadDateinameXML_Muss {
            get {
                return ResourceManager.GetString("VAL_ELMEinstellungen_PfadDateinameXML_Muss", resourceCulture);
            }
        }

        public static string VAL_ELMEinstellungen_ServiceCertificate_Muss {
            get {
                return ResourceManager.GetString("VAL_ELMEinstellungen_ServiceCertificate_Muss", resourceCulture);
            }
        }

        public static string VAL_ELMEinstellungen_URL_Muss {
            get {
                return ResourceManager.GetString("VAL_ELMEinstellungen_URL_Muss", resourceCulture);
            }
        }

        public static string VAL_EMail_Absender_Muss {
            get {
                return ResourceManager.GetString("VAL_EMail_Absender_Muss", resourceCulture);
            }
        }

        public static string VAL_EMail_Absender_nicht_akzeptiert {
            get {
                return ResourceManager.GetString("VAL_EMail_Absender_nicht_akzeptiert", resourceCulture);
            }
        }

        public static string VAL_EMail_Empfaenger_nicht_akzeptiert {
            get {
                return ResourceManager.GetString("VAL_EMail_Empfaenger_nicht_akzeptiert", resourceCulture);
            }
        }

        public static string VAL_EMail_Fehler_bei_der_Authentifizieren {
            get {
                return ResourceManager.GetString("VAL_EMail_Fehler_bei_der_Authentifizieren", resourceCulture);
            }
        }

        public static string VAL_EMail_Fehler_beim_Senden_der_Nachricht {
            get {
                return ResourceManager.GetString("VAL_EMail_Fehler_beim_Senden_der_Nachricht", resourceCulture);
            }
        }
    }
}
