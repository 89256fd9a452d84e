namespace GalneLor.Resources.Resources {
    public partial class AOResource {
        
        public static string COM_LohnartBerechungsTotaleSubTyp_Auszahlung {
            get {
                return ResourceManager.GetString("COM_LohnartBerechungsTotaleSubTyp_Auszahlung", resourceCulture);
            }
        }
        
        public static string COM_LohnartBerechungsTotaleSubTyp_Bruttolohn {
            get {
                return ResourceManager.GetString("COM_LohnartBerechungsTotaleSubTyp_Bruttolohn", resourceCulture);
            }
        }
        
        public static string COM_LohnartBerechungsTotaleSubTyp_Nettolohn {
            get {
                return ResourceManager.GetString("COM_LohnartBerechungsTotaleSubTyp_Nettolohn", resourceCulture);
            }
        }
        
        public static string COM_LohnartBruttoNettoLohnkomponente_Brutto {
            get {
                return ResourceManager.GetString("COM_LohnartBruttoNettoLohnkomponente_Brutto", resourceCulture);
            }
        }
        
        public static string COM_LohnartBruttoNettoLohnkomponente_Netto {
            get {
                return ResourceManager.GetString("COM_LohnartBruttoNettoLohnkomponente_Netto", resourceCulture);
            }
        }
        
        public static string COM_LohnartBVGPflichtigTyp_Rueckwirkend {
            get {
                return ResourceManager.GetString("COM_LohnartBVGPflichtigTyp_Rueckwirkend", resourceCulture);
            }
        }
        
        public static string COM_LohnartBVGPflichtigTyp_Voraussichtlich {
            get {
                return ResourceManager.GetString("COM_LohnartBVGPflichtigTyp_Voraussichtlich", resourceCulture);
            }
        }
        
        public static string COM_LohnartLohnausweisZiffer15Art_NurText {
            get {
                return ResourceManager.GetString("COM_LohnartLohnausweisZiffer15Art_NurText", resourceCulture);
            }
        }
        
        public static string COM_LohnartLohnausweisZiffer15Art_TextUndBetrag {
            get {
                return ResourceManager.GetString("COM_LohnartLohnausweisZiffer15Art_TextUndBetrag", resourceCulture);
            }
        }
        
        public static string COM_LohnartPeriodizitaet_DefinierteMonate {
            get {
                return ResourceManager.GetString("COM_LohnartPeriodizitaet_DefinierteMonate", resourceCulture);
            }
        }
        
        public static string COM_LohnartPeriodizitaet_Immer {
            get {
                return ResourceManager.GetString("COM_LohnartPeriodizitaet_Immer", resourceCulture);
            }
        }
        
        public static string COM_LohnartPlusMinusTyp_Abnahme {
            get {
                return ResourceManager.GetString("COM_LohnartPlusMinusTyp_Abnahme", resourceCulture);
            }
        }
        
        public static string COM_LohnartPlusMinusTyp_Zunahme {
            get {
                return ResourceManager.GetString("COM_LohnartPlusMinusTyp_Zunahme", resourceCulture);
            }
        }
        
        public static string COM_LohnartQSTAusscheidungAuslandtageTyp_AktuellerMonat {
            get {
                return ResourceManager.GetString("COM_LohnartQSTAusscheidungAuslandtageTyp_AktuellerMonat", resourceCulture);
            }
        }
        
        public static string COM_LohnartQSTAusscheidungAuslandtageTyp_AktuellesJahr {
            get {
                return ResourceManager.GetString("COM_LohnartQSTAusscheidungAuslandtageTyp_AktuellesJahr", resourceCulture);
            }
        }
        
        public static string COM_LohnartQSTAusscheidungAuslandtageTyp_Vorjahr {
            get {
                return ResourceManager.GetString("COM_LohnartQSTAusscheidungAuslandtageTyp_Vorjahr", resourceCulture);
            }
        }
        
        public static string COM_LohnartQSTSatzbestimmungsTyp_Aperiodisch {
            get {
                return ResourceManager.GetString("COM_LohnartQSTSatzbestimmungsTyp_Aperiodisch", resourceCulture);
            }
        }
        
        public static string COM_LohnartQSTSatzbestimmungsTyp_Aperiodisch_Ersatzeinkuenfte {
            get {
                return ResourceManager.GetString("COM_LohnartQSTSatzbestimmungsTyp_Aperiodisch_Ersatzeinkuenfte", resourceCulture);
            }
        }
        
        public static string COM_LohnartQSTSatzbestimmungsTyp_Periodisch {
            get {
                return ResourceManager.GetString("COM_LohnartQSTSatzbestimmungsTyp_Periodisch", resourceCulture);
            }
        }
        
        public static string COM_LohnartQSTSatzbestimmungsTyp_Periodisch_Ersatzeinkuenfte {
            get {
                return ResourceManager.GetString("COM_LohnartQSTSatzbestimmungsTyp_Periodisch_Ersatzeinkuenfte", resourceCulture);
            }
        }
        
        public static string COM_LohnartStatistik_F1_AnzahlGearbeitetStunden {
            get {
                return ResourceManager.GetString("COM_LohnartStatistik_F1_AnzahlGearbeitetStunden", resourceCulture);
            }
        }
        
        public static string COM_LohnartStatistik_F2_AnzahlGearbeitetLektionen {
            get {
                return ResourceManager.GetString("COM_LohnartStatistik_F2_AnzahlGearbeitetLektionen", resourceCulture);
            }
        }
        
        public static string COM_LohnartStatistik_I_BruttolohnStatistik {
            get {
                return ResourceManager.GetString("COM_LohnartStatistik_I_BruttolohnStatistik", resourceCulture);
            }
        }
        
        public static string COM_LohnartStatistik_J_Zulagen {
            get {
                return ResourceManager.GetString("COM_LohnartStatistik_J_Zulagen", resourceCulture);
            }
        }
        
        public static string COM_LohnartStatistik_K_Familienzulagen {
            get {
                return ResourceManager.GetString("COM_LohnartStatistik_K_Familienzulagen", resourceCulture);
            }
        }
        
        public static string COM_LohnartStatistik_L_ObligatorischeSozialabgaben {
            get {
                return ResourceManager.GetString("COM_LohnartStatistik_L_ObligatorischeSozialabgaben", resourceCulture);
            }
        }
        
        public static string COM_LohnartStatistik_M_OrdentlicheBeitraegeBVG {
            get {
                return ResourceManager.GetString("COM_LohnartStatistik_M_OrdentlicheBeitraegeBVG", resourceCulture);
            }
        }
        
        public static string COM_LohnartStatistik_O_13Monatslohn {
            get {
                return ResourceManager.GetString("COM_LohnartStatistik_O_13Monatslohn", resourceCulture);
            }
        }
        
        public static string COM_LohnartStatistik_P_Ueberstunden {
            get {
                return ResourceManager.GetString("COM_LohnartStatistik_P_Ueberstunden", resourceCulture);
            }
        }
        
        public static string COM_LohnartStatistik_Q_UnregelmaessigeLeistungen {
            get {
                return ResourceManager.GetString("COM_LohnartStatistik_Q_UnregelmaessigeLeistungen", resourceCulture);
            }
        }
        
        public static string COM_LohnartStatistik_R_Gehaltsnebenleistungen {
            get {
                return ResourceManager.GetString("COM_LohnartStatistik_R_Gehaltsnebenleistungen", resourceCulture);
            }
        }
        
        public static string COM_LohnartStatistik_S_KapitalleistungenVorsorge {
            get {
                return ResourceManager.GetString("COM_LohnartStatistik_S_KapitalleistungenVorsorge", resourceCulture);
            }
        }
        
        public static string COM_LohnartStatistik_T_AndereLeistungen {
            get {
                return ResourceManager.GetString("COM_LohnartStatistik_T_AndereLeistungen", resourceCulture);
            }
        }
        
        public static string COM_LohnartStatistik_Y_Drittleistungen {
            get {
                return ResourceManager.GetString("COM_LohnartStatistik_Y_Drittleistungen", resourceCulture);
            }
        }
        
        public static string COM_LohnartStatistik_Z_EinkaufBVG {
            get {
                return ResourceManager.GetString("COM_LohnartStatistik_Z_EinkaufBVG", resourceCulture);
            }
        }
        
        public static string COM_LohnartTyp_Abzuege {
            get {
                return ResourceManager.GetString("COM_LohnartTyp_Abzuege", resourceCulture);
            }
        }
        
        public static string COM_LohnartTyp_Bruttolohn {
            get {
                return ResourceManager.GetString("COM_LohnartTyp_Bruttolohn", resourceCulture);
            }
        }
        
        public static string COM_LohnartTyp_Hilfszeilen {
            get {
                return ResourceManager.GetString("COM_LohnartTyp_Hilfszeilen", resourceCulture);
            }
        }
        
        public static string COM_LohnartTyp_SonstigeZulagen {
            get {
                return ResourceManager.GetString("COM_LohnartTyp_SonstigeZulagen", resourceCulture);
            }
        }
        
        public static string COM_LohnausweisRenten_Lohnausweis {
            get {
                return ResourceManager.GetString("COM_LohnausweisRenten_Lohnausweis", resourceCulture);
            }
        }
        
        public static string COM_LohnausweisRenten_Rentenbescheinigung {
            get {
                return ResourceManager.GetString("COM_LohnausweisRenten_Rentenbescheinigung", resourceCulture);
            }
        }
        
        public static string COM_LohnausweisZiffer_1_Lohn {
            get {
                return ResourceManager.GetString("COM_LohnausweisZiffer_1_Lohn", resourceCulture);
            }
        }
        
        public static string COM_LohnausweisZiffer_10_1_OrdentlicheBeitraege {
            get {
                return ResourceManager.GetString("COM_LohnausweisZiffer_10_1_OrdentlicheBeitraege", resourceCulture);
            }
        }
        
        public static string COM_LohnausweisZiffer_10_2_BeiträgeEinkauf {
            get {
                return ResourceManager.GetString("COM_LohnausweisZiffer_10_2_BeiträgeEinkauf", resourceCulture);
            }
        }
        
        public static string COM_LohnausweisZiffer_11_Nettolohn {
            get {
                return ResourceManager.GetString("COM_LohnausweisZiffer_11_Nettolohn", resourceCulture);
            }
        }
        
        public static string COM_LohnausweisZiffer_12_QSTAbzug {
            get {
                return ResourceManager.GetString("COM_LohnausweisZiffer_12_QSTAbzug", resourceCulture);
            }
        }
        
        public static string COM_LohnausweisZiffer_13_1_1_Reisen {
            get {
                return ResourceManager.GetString("COM_LohnausweisZiffer_13_1_1_Reisen", resourceCulture);
            }
        }
        
        public static string COM_LohnausweisZiffer_13_1_2_Uebrige {
            get {
                return ResourceManager.GetString("COM_LohnausweisZiffer_13_1_2_Uebrige", resourceCulture);
            }
        }
        
        public static string COM_LohnausweisZiffer_13_2_1_Repraesentation {
            get {
                return ResourceManager.GetString("COM_LohnausweisZiffer_13_2_1_Repraesentation", resourceCulture);
            }
        }
        
        public static string COM_LohnausweisZiffer_13_2_2_Auto {
            get {
                return ResourceManager.GetString("COM_LohnausweisZiffer_13_2_2_Auto", resourceCulture);
            }
        }
        
        public static string COM_LohnausweisZiffer_13_2_3_Uebrige {
            get {
                return ResourceManager.GetString("COM_LohnausweisZiffer_13_2_3_Uebrige", resourceCulture);
            }
        }
        
        public static string COM_LohnausweisZiffer_13_3_Weiterbildung {
            get {
                return ResourceManager.GetString("COM_LohnausweisZiffer_13_3_Weiterbildung", resourceCulture);
            }
        }
        
        public static string COM_LohnausweisZiffer_14_WeitereGehaltsnebenleistungen {
            get {
                return ResourceManager.GetString("COM_LohnausweisZiffer_14_WeitereGehaltsnebenleistungen", resourceCulture);
            }
        }
        
        public static string COM_LohnausweisZiffer_15_Bemerkungen {
            get {
                return ResourceManager.GetString("COM_LohnausweisZiffer_15_Bemerkungen", resourceCulture);
            }
        }
        
        public static string COM_LohnausweisZiffer_2_1_Verpflegung {
            get {
                return ResourceManager.GetString("COM_LohnausweisZiffer_2_1_Verpflegung", resourceCulture);
            }
        }
        
        public static string COM_LohnausweisZiffer_2_2_PrivatanteilGeschaeftswagen {
            get {
                return ResourceManager.GetString("COM_LohnausweisZiffer_2_2_PrivatanteilGeschaeftswagen", resourceCulture);
            }
        }
        
        public static string COM_LohnausweisZiffer_2_3_Andere {
            get {
                return ResourceManager.GetString("COM_LohnausweisZiffer_2_3_Andere", resourceCulture);
            }
        }
        
        public static string COM_LohnausweisZiffer_3_UnregelmaessigeLeistungen {
            get {
                return ResourceManager.GetString("COM_LohnausweisZiffer_3_UnregelmaessigeLeistungen", resourceCulture);
            }
        }
        
        public static string COM_LohnausweisZiffer_4_Kapitalleistungen {
            get {
                return ResourceManager.GetString("COM_LohnausweisZiffer_4_Kapitalleistungen", resourceCulture);
            }
        }
        
        public static string COM_LohnausweisZiffer_5_Beteiligungsrechte {
            get {
                return ResourceManager.GetString("COM_LohnausweisZiffer_5_Beteiligungsrechte", resourceCulture);
            }
        }
        
        public static string COM_LohnausweisZiffer_6_Verwaltungsradentschaedigungen {
            get {
                return ResourceManager.GetString("COM_LohnausweisZiffer_6_Verwaltungsradentschaedigungen", resourceCulture);
            }
        }
        
        public static string COM_LohnausweisZiffer_7_AndereLeistungen {
            get {
                return ResourceManager.GetString("COM_LohnausweisZiffer_7_AndereLeistungen", resourceCulture);
            }
        }
        
        public static string COM_LohnausweisZiffer_8_BruttolohnTotal {
            get {
                return ResourceManager.GetString("COM_LohnausweisZiffer_8_BruttolohnTotal", resourceCulture);
            }
        }
        
        public static string COM_LohnausweisZiffer_9_BeitraegeVersicherungen {
            get {
                return ResourceManager.GetString("COM_LohnausweisZiffer_9_BeitraegeVersicherungen", resourceCulture);
            }
        }
        
        public static string COM_LohndatenMitarbeiter_Status_KontrolleAusstehend {
            get {
                return ResourceManager.GetString("COM_LohndatenMitarbeiter_Status_KontrolleAusstehend", resourceCulture);
            }
        }
        
        public static string COM_LohndatenMitarbeiter_Status_Kontrolliert_Zahlungfreigabe {
            get {
                return ResourceManager.GetString("COM_LohndatenMitarbeiter_Status_Kontrolliert_Zahlungfreigabe", resourceCulture);
            }
        }
        
        public static string COM_LohndatenMitarbeiterAuszahlung_Status_Ausbezahlt {
            get {
                return ResourceManager.GetString("COM_LohndatenMitarbeiterAuszahlung_Status_Ausbezahlt", resourceCulture);
            }
        }
        
        public static string COM_LohnlaufTyp_LohnzahlungNachAustritt {
            get {
                return ResourceManager.GetString("COM_LohnlaufTyp_LohnzahlungNachAustritt", resourceCulture);
            }
        }
        
        public static string COM_LohnlaufTyp_Normal {
            get {
                return ResourceManager.GetString("COM_LohnlaufTyp_Normal", resourceCulture);
            }
        }
        
        public static string COM_Lohnvereinbarung_Einzelvertraege {
            get {
                return ResourceManager.GetString("COM_Lohnvereinbarung_Einzelvertraege", resourceCulture);
            }
        }
        
        public static string COM_Lohnvereinbarung_FirmenOderOeffentlicheVerwaltung {
            get {
                return ResourceManager.GetString("COM_Lohnvereinbarung_FirmenOderOeffentlicheVerwaltung", resourceCulture);
            }
        }
        
        public static string COM_Lohnvereinbarung_KollektiverLohnvereinbarung {
            get {
                return ResourceManager.GetString("COM_Lohnvereinbarung_KollektiverLohnvereinbarung", resourceCulture);
            }
        }
        
        public static string COM_Lohnvereinbarung_Verbandsvertrag {
            get {
                return ResourceManager.GetString("COM_Lohnvereinbarung_Verbandsvertrag", resourceCulture);
            }
        }
        
        public static string COM_Maennlich {
            get {
                return ResourceManager.GetString("COM_Maennlich", resourceCulture);
            }
        }
        
        public static string COM_MandantenTyp_Agro {
            get {
                return ResourceManager.GetString("COM_MandantenTyp_Agro", resourceCulture);
            }
        }
        
        public static string COM_MandantenTyp_KMU {
            get {
                return ResourceManager.GetString("COM_MandantenTyp_KMU", resourceCulture);
            }
        }
        
        public static string COM_MitarbeiterAuswahlStatus_Alle {
            get {
                return ResourceManager.GetString("COM_MitarbeiterAuswahlStatus_Alle", resourceCulture);
            }
        }
        
        public static string COM_MitarbeiterAuswahlStatus_AlleAktiven {
            get {
                return ResourceManager.GetString("COM_MitarbeiterAuswahlStatus_AlleAktiven", resourceCulture);
            }
        }
        
        public static string COM_MitarbeiterAuswahlStatus_AlleAktivenVonBis {
            get {
                return ResourceManager.GetString("COM_MitarbeiterAuswahlStatus_AlleAktivenVonBis", resourceCulture);
            }
        }
        
        public static string COM_MitarbeiterAuswahlStatus_EinzelneMitarbeiter {
            get {
                return ResourceManager.GetString("COM_MitarbeiterAuswahlStatus_EinzelneMitarbeiter", resourceCulture);
            }
        }
        
        public static string COM_MitarbeiterAuswahlStatus_NurEhemalige {
            get {
                return ResourceManager.GetString("COM_MitarbeiterAuswahlStatus_NurEhemalige", resourceCulture);
            }
        }
        
        public static string COM_NichtQSTPflichtigeMitarbeiter {
            get {
                return ResourceManager.GetString("COM_NichtQSTPflichtigeMitarbeiter", resourceCulture);
            }
        }
        
        public static string COM_NurArbeitnehmerBeitraege {
            get {
                return ResourceManager.GetString("COM_NurArbeitnehmerBeitraege", resourceCulture);
            }
        }
        
        public static string COM_NurQSTPflichtigeMitarbeiter {
            get {
                return ResourceManager.GetString("COM_NurQSTPflichtigeMitarbeiter", resourceCulture);
            }
        }
        
        public static string COM_PartnerEinkommen_LohnOderErstazeinkommen {
            get {
                return ResourceManager.GetString("COM_PartnerEinkommen_LohnOderErstazeinkommen", resourceCulture);
            }
        }
        
        public static string COM_PartnerEinkommen_LohnOderErstazeinkommenUndRente {
            get {
                return ResourceManager.GetString("COM_PartnerEinkommen_LohnOderErstazeinkommenUndRente", resourceCulture);
            }
        }
        
        public static string COM_PartnerEinkommen_Rente {
            get {
                return ResourceManager.GetString("COM_PartnerEinkommen_Rente", resourceCulture);
            }
        }
        
        public static string COM_QST_AuszahlungsTyp_Regelmaessig {
            get {
                return ResourceManager.GetString("COM_QST_AuszahlungsTyp_Regelmaessig", resourceCulture);
            }
        }
        
        public static string COM_QST_AuszahlungsTyp_Unregelmaessig {
            get {
                return ResourceManager.GetString("COM_QST_AuszahlungsTyp_Unregelmaessig", resourceCulture);
            }
        }
        
        public static string COM_QST_Korrektur_Init_Werte_ManuelleErfassung {
            get {
                return ResourceManager.GetString("COM_QST_Korrektur_Init_Werte_ManuelleErfassung", resourceCulture);
            }
        }
        
        public static string COM_QST_Korrektur_Init_Werte_QSTAngabe {
            get {
                return ResourceManager.GetString("COM_QST_Korrektur_Init_Werte_QSTAngabe", resourceCulture);
            }
        }
        
        public static string COM_QST_Korrektur_Meldungstyp_Bestaetigung {
            get {
                return ResourceManager.GetString("COM_QST_Korrektur_Meldungstyp_Bestaetigung", resourceCulture);
            }
        }
        
        public static string COM_QST_Korrektur_Meldungstyp_Korrekturmeldung {
            get {
                return ResourceManager.GetString("COM_QST_Korrektur_Meldungstyp_Korrekturmeldung", resourceCulture);
            }
        }
        
        public static string COM_QST_KorrekturyTyp_Automatisch {
            get {
                return ResourceManager.GetString("COM_QST_KorrekturyTyp_Automatisch", resourceCulture);
            }
        }
        
        public static string COM_QST_KorrekturyTyp_Manuell {
            get {
                return ResourceManager.GetString("COM_QST_KorrekturyTyp_Manuell", resourceCulture);
            }
        }
        
        public static string COM_QST_Tariffgruppe_A_Alleinstehende {
            get {
                return ResourceManager.GetString("COM_QST_Tariffgruppe_A_Alleinstehende", resourceCulture);
            }
        }
        
        public static string COM_QST_Tariffgruppe_B_AlleinverdienendeVerheiratet {
            get {
                return ResourceManager.GetString("COM_QST_Tariffgruppe_B_AlleinverdienendeVerheiratet", resourceCulture);
            }
        }
        
        public static string COM_QST_Tariffgruppe_B_AlleinverdienendeVerheiratet_Neu {
            get {
                return ResourceManager.GetString("COM_QST_Tariffgruppe_B_AlleinverdienendeVerheiratet_Neu", resourceCulture);
            }
        }
        
        public static string COM_QST_Tariffgruppe_C_Doppelverdienende {
            get {
                return ResourceManager.GetString("COM_QST_Tariffgruppe_C_Doppelverdienende", resourceCulture);
            }
        }
        
        public static string COM_QST_Tariffgruppe_C_DoppelverdienendeVerheiratet_Neu {
            get {
                return ResourceManager.GetString("COM_QST_Tariffgruppe_C_DoppelverdienendeVerheiratet_Neu", resourceCulture);
            }
        }
        
        public static string COM_QST_Tariffgruppe_D_Nebenerwerb {
            get {
                return ResourceManager.GetString("COM_QST_Tariffgruppe_D_Nebenerwerb", resourceCulture);
            }
        }
        
        public static string COM_QST_Tariffgruppe_F_GrenzgaengerItalien {
            get {
                return ResourceManager.GetString("COM_QST_Tariffgruppe_F_GrenzgaengerItalien", resourceCulture);
            }
        }
        
        public static string COM_QST_Tariffgruppe_F_GrenzgaengerItalien_Neu {
            get {
                return ResourceManager.GetString("COM_QST_Tariffgruppe_F_GrenzgaengerItalien_Neu", resourceCulture);
            }
        }
        
        public static string COM_QST_Tariffgruppe_H_AlleinstehendeMitKindern {
            get {
                return ResourceManager.GetString("COM_QST_Tariffgruppe_H_AlleinstehendeMitKindern", resourceCulture);
            }
        }
        
        public static string COM_QST_Tariffgruppe_H_AlleinstehendeMitKindern_Neu {
            get {
                return ResourceManager.GetString("COM_QST_Tariffgruppe_H_AlleinstehendeMitKindern_Neu", resourceCulture);
            }
        }
        
        public static string COM_QST_Tariffgruppe_L_GrenzgaengerDeutschlandAlleinstehende {
            get {
                return ResourceManager.GetString("COM_QST_Tariffgruppe_L_GrenzgaengerDeutschlandAlleinstehende", resourceCulture);
            }
        }
        
        public static string COM_QST_Tariffgruppe_L_GrenzgaengerDeutschlandAlleinstehende_Neu {
            get {
                return ResourceManager.GetString("COM_QST_Tariffgruppe_L_GrenzgaengerDeutschlandAlleinstehende_Neu", resourceCulture);
            }
        }
        
        public static string COM_QST_Tariffgruppe_M_GrenzgaengerDeutschlandVerheiratetAlleinverdienende {
            get {
                return ResourceManager.GetString("COM_QST_Tariffgruppe_M_GrenzgaengerDeutschlandVerheiratetAlleinverdienende", resourceCulture);
            }
        }
        
        public static string COM_QST_Tariffgruppe_M_GrenzgaengerDeutschlandVerheiratetAlleinverdienende_Neu {
            get {
                return ResourceManager.GetString("COM_QST_Tariffgruppe_M_GrenzgaengerDeutschlandVerheiratetAlleinverdienende_Neu", resourceCulture);
            }
        }
        
        public static string COM_QST_Tariffgruppe_N_GrenzgaengerDeutschlandDoppelverdienende {
            get {
                return ResourceManager.GetString("COM_QST_Tariffgruppe_N_GrenzgaengerDeutschlandDoppelverdienende", resourceCulture);
            }
        }
        
        public static string COM_QST_Tariffgruppe_N_GrenzgaengerDeutschlandDoppelverdienende_Neu {
            get {
                return ResourceManager.GetString("COM_QST_Tariffgruppe_N_GrenzgaengerDeutschlandDoppelverdienende_Neu", resourceCulture);
            }
        }
        
        public static string COM_QST_Tariffgruppe_O_GrenzgaengerDeutschlandMitNebenverdienst {
            get {
                return ResourceManager.GetString("COM_QST_Tariffgruppe_O_GrenzgaengerDeutschlandMitNebenverdienst", resourceCulture);
            }
        }
        
        public static string COM_QST_Tariffgruppe_P_GrenzgaengerDeutschlandMitKindern {
            get {
                return ResourceManager.GetString("COM_QST_Tariffgruppe_P_GrenzgaengerDeutschlandMitKindern", resourceCulture);
            }
        }
        
        public static string COM_QST_Tariffgruppe_P_GrenzgaengerDeutschlandMitKindern_Neu {
            get {
                return ResourceManager.GetString("COM_QST_Tariffgruppe_P_GrenzgaengerDeutschlandMitKindern_Neu", resourceCulture);
            }
        }
        
        public static string COM_QST_Tariffgruppe_R_GrenzgaengerItalienTI_AlleinstehendePerson {
            get {
                return ResourceManager.GetString("COM_QST_Tariffgruppe_R_GrenzgaengerItalienTI_AlleinstehendePerson", resourceCulture);
            }
        }
        
        public static string COM_QST_Tariffgruppe_R_TI_AlleinstehendePerson {
            get {
                return ResourceManager.GetString("COM_QST_Tariffgruppe_R_TI_AlleinstehendePerson", resourceCulture);
            }
        }
        
        public static string COM_QST_Tariffgruppe_S_GrenzgaengerItalienTI_AlleinverdienendeVerheiratetePerson {
            get {
                return ResourceManager.GetString("COM_QST_Tariffgruppe_S_GrenzgaengerItalienTI_AlleinverdienendeVerheiratetePerson", resourceCulture);
            }
        }
        
        public static string COM_QST_Tariffgruppe_S_TI_AlleinverdienendeVerheiratetePerson {
            get {
                return ResourceManager.GetString("COM_QST_Tariffgruppe_S_TI_AlleinverdienendeVerheiratetePerson", resourceCulture);
            }
        }
        
        public static string COM_QST_Tariffgruppe_T_GrenzgaengerItalienTI_DoppelverdienendeVerheiratetePerson {
            get {
                return ResourceManager.GetString("COM_QST_Tariffgruppe_T_GrenzgaengerItalienTI_DoppelverdienendeVerheiratetePerson", resourceCulture);
            }
        }
        
        public static string COM_QST_Tariffgruppe_T_TI_DoppelverdienendePerson {
            get {
                return ResourceManager.GetString("COM_QST_Tariffgruppe_T_TI_DoppelverdienendePerson", resourceCulture);
            }
        }
        
        public static string COM_QST_Tariffgruppe_U_GrenzgaengerItalienTI_AlleinstehendePersonMitKindern {
            get {
                return ResourceManager.GetString("COM_QST_Tariffgruppe_U_GrenzgaengerItalienTI_AlleinstehendePersonMitKindern", resourceCulture);
            }
        }
        
        public static string COM_QST_Tariffgruppe_U_TI_AlleinstehendePersonMitKindern {
            get {
                return ResourceManager.GetString("COM_QST_Tariffgruppe_U_TI_AlleinstehendePersonMitKindern", resourceCulture);
            }
        }
        
        public static string COM_QSTBerechnungsmodelTyp_Jahr {
            get {
                return ResourceManager.GetString("COM_QSTBerechnungsmodelTyp_Jahr", resourceCulture);
            }
        }
        
        public static string COM_QSTBerechnungsmodelTyp_Monat {
            get {
                return ResourceManager.GetString("COM_QSTBerechnungsmodelTyp_Monat", resourceCulture);
            }
        }
        
        public static string COM_QSTBezugsprovisionTyp_Elektronisch {
            get {
                return ResourceManager.GetString("COM_QSTBezugsprovisionTyp_Elektronisch", resourceCulture);
            }
        }
        
        public static string COM_QSTBezugsprovisionTyp_Papier {
            get {
                return ResourceManager.GetString("COM_QSTBezugsprovisionTyp_Papier", resourceCulture);
            }
        }
        
        public static string COM_QSTCodeKategorieTyp_Code {
            get {
                return ResourceManager.GetString("COM_QSTCodeKategorieTyp_Code", resourceCulture);
            }
        }
        
        public static string COM_QSTCodeKategorieTyp_Code_ManuelleErfassung {
            get {
                return ResourceManager.GetString("COM_QSTCodeKategorieTyp_Code_ManuelleErfassung", resourceCulture);
            }
        }
        
        public static string COM_QSTCodeKategorieTyp_Code_Tariftabelle {
            get {
                return ResourceManager.GetString("COM_QSTCodeKategorieTyp_Code_Tariftabelle", resourceCulture);
            }
        }
        
        public static string COM_QSTCodeKategorieTyp_OffeneKategorie {
            get {
                return ResourceManager.GetString("COM_QSTCodeKategorieTyp_OffeneKategorie", resourceCulture);
            }
        }
        
        public static string COM_QSTCodeKategorieTyp_VordefinierteKategorie {
            get {
                return ResourceManager.GetString("COM_QSTCodeKategorieTyp_VordefinierteKategorie", resourceCulture);
            }
        }
        
        public static string COM_QSTDetailCode_A_QSTLohn {
            get {
                return ResourceManager.GetString("COM_QSTDetailCode_A_QSTLohn", resourceCulture);
            }
        }
        
        public static string COM_QSTDetailCode_B_QSTBetrag {
            get {
                return ResourceManager.GetString("COM_QSTDetailCode_B_QSTBetrag", resourceCulture);
            }
        }
        
        public static string COM_QSTDetailCode_C_KirchensteuerGE {
            get {
                return ResourceManager.GetString("COM_QSTDetailCode_C_KirchensteuerGE", resourceCulture);
            }
        }
        
        public static string COM_QSTDetailCode_D_Abgangsentschaedigung {
            get {
                return ResourceManager.GetString("COM_QSTDetailCode_D_Abgangsentschaedigung", resourceCulture);
            }
        }
        
        public static string COM_QSTDetailCode_E_UnregelmaessigeLeistungen {
            get {
                return ResourceManager.GetString("COM_QSTDetailCode_E_UnregelmaessigeLeistungen", resourceCulture);
            }
        }
        
        public static string COM_QSTDetailCode_F_Beteiligungsrechte {
            get {
                return ResourceManager.GetString("COM_QSTDetailCode_F_Beteiligungsrechte", resourceCulture);
            }
        }
        
        public static string COM_QSTDetailCode_G_VREntschaedigungen {
            get {
                return ResourceManager.GetString("COM_QSTDetailCode_G_VREntschaedigungen", resourceCulture);
            }
        }
        
        public static string COM_QSTDetailCode_H_Familienzulagen {
            get {
                return ResourceManager.GetString("COM_QSTDetailCode_H_Familienzulagen", resourceCulture);
            }
        }
        
        public static string COM_QSTDetailCode_I_EffektiveSpesen {
            get {
                return ResourceManager.GetString("COM_QSTDetailCode_I_EffektiveSpesen", resourceCulture);
            }
        }
        
        public static string COM_QSTDetailCode_J_Pauschalspesen {
            get {
                return ResourceManager.GetString("COM_QSTDetailCode_J_Pauschalspesen", resourceCulture);
            }
        }
        
        public static string COM_QSTEMA_Austritt_Andere {
            get {
                return ResourceManager.GetString("COM_QSTEMA_Austritt_Andere", resourceCulture);
            }
        }
    }
}
