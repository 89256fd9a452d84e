/*
 * Describes one wage type of one calendar year as an Entity Framework entity, stored in the table
 * named by TABELLENNAME and keyed by year plus wage type number. Its stored properties hold plain
 * int, bool, double, string and date values. The nested enums give names to numeric codes, and
 * several of them carry Description texts as well, such as certificate box numbers and statistics
 * letters. The constructor gives most stored columns a starting value, and two navigation
 * properties link the row to its calendar year and to its per-language rows. Clone and DeepClone
 * produce copies of an instance.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model;

/// <summary>
/// [Table] takes the constant, so the mapped table name and TABELLENNAME cannot drift apart.
/// [Serializable] and the [XmlIgnore] marks further down together decide what the serializers
/// include.
/// </summary>
[Table(TABELLENNAME)]
[Serializable]
public class AMAMOLOLohnart : IAOCloneable
{
    /// <summary>
    /// Differs from the class name; the [Table] attribute on the class is what makes Entity
    /// Framework use this name. As a const it can also be read wherever the table name is needed as
    /// text.
    /// </summary>
    public const string TABELLENNAME = "AMALOLohnart";

    /// <summary>
    /// Groups are numbered in steps of ten (10 gross wage, 20 deductions, 30 other allowances, 40
    /// helper lines). 0 matches the starting value the constructor stores in AMALALohnartTyp.
    /// </summary>
    public enum AMAMOEnumLohnartTyp
    {
        NichtDefiniert = 0,
        Bruttolohn = 10,
        Abzuege = 20,
        SonstigeZulagen = 30,
        Hilfszeilen = 40,

        // Further names the payroll and upgrade code read for the same groups (same numbers; the
        // upgrade code names 10 the repetitive, 30 the individual and 40 the gross-correction group).
        RepetetiverWert = Bruttolohn,
        IndividuellerWert = SonstigeZulagen,
        KorrekturBruttolohn = Hilfszeilen,
        /// <summary>
        /// Four names share 20 with Abzuege. A switch can therefore hold a case label for only one
        /// of them, because equal constant labels do not compile. Enum.ToString on 20 may return
        /// any of the five names.
        /// </summary>
        AutomatikLohnart = Abzuege,
        AutomatischGenerierterLohn = Abzuege,
        AbzugStellvertretenderKTG = Abzuege,
        Sozialversicherung = Abzuege,
        LohnartAusSpeziellenBasen = Hilfszeilen,
        KostenNetto = Hilfszeilen,
    }

    /// <summary>
    /// Calculation types run from 1 to 14 without gaps. 0 is the value the constructor stores in
    /// AMALABerechnungsTyp.
    /// </summary>
    public enum AMAMOEnumLohnartBerechnungsTyp
    {
        NichtDefiniert = 0,
        FixerBetrag = 1,
        MengeAnsatz = 2,
        Prozent = 3,
        AutomatischHilfslohnart = 4,
        FAKZulage = 5,
        AutoGenVersicherungQST = 6,
        AutoAusgleichGeldwerterLeistungen = 7,
        Vorschuss = 8,
        Totale = 9,
        Basen = 10,
        IndividuellOhneVerknuepfung = 11,
        QSTManuell = 12,
        QSTKorrektur = 13,
        QSTKirchensteuer = 14,

        // Further names read for the same types (the upgrade code names 1 the repetitive monthly
        // value and 3 the individual value).
        RepetetiverMonatlicherWert = FixerBetrag,
        IndividuellerWert = Prozent,
        /// <summary>
        /// Automatisch and BerechnungstypAutoGeneriert both equal 6, like AutoGenVersicherungQST,
        /// so a comparison against any of the three matches the same value.
        /// </summary>
        Automatisch = AutoGenVersicherungQST,
        BerechnungstypAutoGeneriert = AutoGenVersicherungQST,
    }

    /// <summary>
    /// Only two distinct values exist here, 1 and 2. AusUren and StundenlohnAutomatisch are second
    /// names for them, not further subtypes.
    /// </summary>
    public enum AMAMOEnumLohnartBerechnungsMengeAnsatzSubTyp
    {
        NichtDefiniert = 0,
        Offen_Frei = 1,
        Stundenlohn = 2,
        AusUren = Offen_Frei,
        StundenlohnAutomatisch = Stundenlohn,
    }

    /// <summary>
    /// Values rise in steps of ten. 20 and 30 carry only numbered names.
    /// </summary>
    public enum AMAMOEnumLohnartBerechnungsProzentGeschaeftsfall
    {
        NichtDefiniert = 0,
        Beschaeftigungsgrad = 10,
        Geschaeftsfall20 = 20,
        Geschaeftsfall30 = 30,
        /// <summary>Net wage as the reference of a net percentage (payroll line display); its own number.</summary>
        Nettolohn = 40,
    }

    /// <summary>
    /// AnderenLohnart (3) has no alias. The two aliases below fold onto 1 and 2.
    /// </summary>
    public enum AMAMOEnumLohnartBerechnungsProzentSubTyp
    {
        NichtDefiniert = 0,
        IndivProzentBasiswert = 1,
        VordefinierterWert = 2,
        AnderenLohnart = 3,
        // The wage-type screen offers 1 (percent of a wage type) and 2 (fixed value).
        Lohnart = IndivProzentBasiswert,
        FixerWert = VordefinierterWert,
    }

    /// <summary>
    /// Deduction subtypes run from 1 to 9. BVGAnteil, BVGAGAnteil and BVGUVGNBUVAN all equal 7,
    /// like BVG, so code comparing against them cannot tell the three apart, nor tell them from
    /// BVG.
    /// </summary>
    public enum AMAMOEnumLohnartBerechnungsAutoGenSubTyp
    {
        NichtDefiniert = 0,
        AHV = 1,
        ALV = 2,
        ALVZ = 3,
        BUV = 4,
        UVGZ = 5,
        KTG = 6,
        BVG = 7,
        QST = 8,
        FAK = 9,
        BVGAnteil = BVG,
        BVGAGAnteil = BVG,
        BVGUVGNBUVAN = BVG,
        // Names the wage-type detail screen reads for the same deductions.
        AHVALVAbzug = AHV,
        /// <summary>
        /// UVGAbzug equals BUV (4), while UVGZusatzAbzug equals UVGZ (5). No member is named UVG on
        /// its own.
        /// </summary>
        UVGAbzug = BUV,
        UVGZusatzAbzug = UVGZ,
        KTGAbzug = KTG,
        BVGAbzug = BVG,
        QSTAbzug = QST,
        /// <summary>
        /// Holiday subtype the screen checks for; the subtype list (IDs 1 to 9) does not offer it,
        /// so no wage type carries it (its own number).
        /// </summary>
        Ferien = 10,
    }

    public enum AMAMOEnumLohnartBerechnungsFAKZulageSubTyp
    {
        NichtDefiniert = 0,
        Wiederkehrend = 1,
        Einmalig = 2,
    }

    /// <summary>
    /// Values 1 to 3 each carry a second name (Stundenlohn, Nachzahlung, LGVerdienst). The values 1
    /// to 3 themselves are unchanged by those names.
    /// </summary>
    public enum AMAMOEnumLohnartBerechnungsAutomatischSubTyp
    {
        NichtDefiniert = 0,
        ZuschlaegeStundenlohn = 1,
        NettoBruttoAufrechnung = 2,
        Monatslohn13 = 3,
        Stundenlohn = ZuschlaegeStundenlohn,
        Nachzahlung = NettoBruttoAufrechnung,
        LGVerdienst = Monatslohn13,
        // The automatic withholding-tax allowance the payroll data screen locks unless entered by
        // hand; appended, no stored value had it.
        ZulageQuellensteuer = 4,
    }

    public enum AMAMOEnumLohnartBerechnungsStundenlohnTyp
    {
        NichtDefiniert = 0,
        Ferienentschaedigung = 1,
        Feiertagentschaedigung = 2,
        Anteil13Monatslohn = 3,
        /// <summary>
        /// These second names differ from the first only in spelling (Ferienentschaedingung beside
        /// Ferienentschaedigung, both 1). Either spelling compiles to the same value.
        /// </summary>
        Ferienentschaedingung = Ferienentschaedigung,
        Feiertagsentschaedigung = Feiertagentschaedigung,
        AnteilMonatslohn13 = Anteil13Monatslohn,
    }

    /// <summary>
    /// Six of the seven subtypes have a wage-type-number column of similar name further down
    /// (BasisLANr, LohnLANr, NichtPflichtigLANr, QSTSatzEinkommenLANr, QSTSBPeriodischLANr,
    /// QSTSBAperiodischLANr). QSTKorrektur (5) has no such column.
    /// </summary>
    public enum AMAMOEnumLohnartBerechnungsBasenSubTyp
    {
        NichtDefiniert = 0,
        Basis = 1,
        Lohn = 2,
        NichtPflichtig = 3,
        QSTSatzbestimmendesEinkommen = 4,
        QSTKorrektur = 5,
        QSTSatzbestimmendesEinkommenPeriodisch = 6,
        QSTSatzbestimmendesEinkommenAperiodisch = 7,
    }

    /// <summary>
    /// Numbered 1 to 6 with no aliases, so each value here has exactly one name, and ToString is
    /// unambiguous.
    /// </summary>
    public enum AMAMOEnumLohnartBerechnungsTotaleSubTyp
    {
        NichtDefiniert = 0,
        Bruttolohn = 1,
        Nettolohn = 2,
        Auszahlung = 3,
        // Totals of the deductions that the payroll overview places in their own columns
        // (social insurance status, BVG, withholding tax); appended, no stored value had them.
        Status = 4,
        BVG = 5,
        QST = 6,
    }

    public enum AMAMOEnumBerechnungsIndividuellSubTyp
    {
        NichtDefiniert = 0,
        FixerBetrag = 1,
        MengeMalAnsatz = 2,
        InProzent = 3,
    }

    public enum AMAMOEnumBerechIndivAnsatzTyp
    {
        NichtDefiniert = 0,
        IndividuellerProzentWert = 1,
        FixerProzentWert = 2,
        ProzentWertVordefinierteProgrammvarable = 3,
    }

    public enum AMAMOEnumBerechIndivMengeBasisTyp
    {
        NichtDefiniert = 0,
        IndividuellerBasiswert = 1,
        GlobaleLohnbasis = 2,
    }

    /// <summary>
    /// Numbers 1 to 6 run parallel to the first six members of
    /// AMAMOEnumLohnartBerechnungsAutoGenSubTyp (AHV 1 through KTG 6). UVGLohn sits at 4, where
    /// that enum has BUV.
    /// </summary>
    public enum AMAMOEnumGlobaleLohnbasisTyp
    {
        NichtDefiniert = 0,
        AHVLohn = 1,
        ALVLohn = 2,
        ALVZLohn = 3,
        UVGLohn = 4,
        UVGZLohn = 5,
        KTGLohn = 6,
    }

    /// <summary>
    /// 1 means no pro-rata calculation. 2 and 3 differ in the day count they name: a fixed 30 days
    /// versus actual calendar days.
    /// </summary>
    public enum AMAMOEnumLAProRataMethode
    {
        NichtDefiniert = 0,
        KeineProRataBerechnung = 1,
        ProRata30Tage = 2,
        ProRataEffektiveKalenderTage = 3,
    }

    public enum AMAMOEnumLohnartPlusMinusTyp
    {
        NichtDefiniert = 0,
        Zunahme = 1,
        Abnahme = 2,
    }

    /// <summary>
    /// Monatlich is a second name for Immer (1). 2, defined months, sits beside the twelve
    /// per-month flag columns declared further down.
    /// </summary>
    public enum AMAMOEnumLohnartPeriodizitaet
    {
        NichtDefiniert = 0,
        Immer = 1,
        DefinierteMonate = 2,
        Monatlich = Immer,
    }

    /// <summary>
    /// Periodic codes start at 100 and aperiodic codes at 300. Each replacement-income variant is
    /// its base plus 10, so 100 becomes 110 and 300 becomes 310. The constructor stores
    /// NichtDefiniert (0) through an int cast.
    /// </summary>
    public enum AMAMOEnumLohnartQSTSatzbestimmungsTyp
    {
        NichtDefiniert = 0,
        Periodisch = 100,
        PeriodischErsatzeinkuenfte = 110,
        Aperiodisch = 300,
        AperiodischErsatzeinkuenfte = 310
    }

    /// <summary>
    /// Steps of ten for current month, current year and previous year. The constructor likewise
    /// stores NichtDefiniert (0) through an int cast.
    /// </summary>
    public enum AMAMOEnumLohnartQSTAusscheidungAuslandtageTyp
    {
        NichtDefiniert = 0,
        AktuellerMonat = 10,
        AktuellesJahr = 20,
        Vorjahr = 30,
    }

    public enum AMAMOEnumLohnartBVGPflichtigTyp
    {
        NichtDefiniert = 0,
        Rueckwirkend = 1,
        Voraussichtlich = 2,
    }

    public enum AMAMOEnumLohnartAuszahlungsrelevant
    {
        NichtDefiniert = 0,
        Ja = 1,
        Nein = 2,
    }

    /// <summary>
    /// BruttoLohnkomponenteErsatzOderNebeneinkunft is a second name for Brutto (1), not a third
    /// component.
    /// </summary>
    public enum AMAMOEnumLohnartBruttoNettoLohnkomponente
    {
        NichtDefiniert = 0,
        Brutto = 1,
        Netto = 2,
        BruttoLohnkomponenteErsatzOderNebeneinkunft = Brutto,
    }

    public enum AMAMOEnumLohnartLohnausweisZiffer15AusgabeArt
    {
        NichtDefiniert = 0,
        TextUndBetrag = 1,
        NurText = 2,
    }

    /// <summary>
    /// Values write the dotted box number as digits without dots: box 2.1 is 21, 10.2 is 102,
    /// 13.1.1 is 1311 and 13.3 is 133. Description keeps the dotted form. No two boxes end up on
    /// the same number this way, so 1 and 101 stay apart.
    /// </summary>
    public enum AMAMOEnumLohnausweisZiffer
    {
        [Description("")]
        NichtDefiniert = 0,
        [Description("1")]
        LohnausweisZiffer_1_Lohn = 1,
        [Description("2.1")]
        LohnausweisZiffer_2_1_Verpflegung = 21,
        [Description("2.2")]
        LohnausweisZiffer_2_2_PrivatanteilGeschaeftswagen = 22,
        [Description("2.3")]
        LohnausweisZiffer_2_3_Andere = 23,
        [Description("3")]
        LohnausweisZiffer_3_UnregelmaessigeLeistungen = 3,
        [Description("4")]
        LohnausweisZiffer_4_Kapitalleistungen = 4,
        [Description("5")]
        LohnausweisZiffer_5_Beteiligungsrechte = 5,
        [Description("6")]
        LohnausweisZiffer_6_Verwaltungsradentschaedigungen = 6,
        [Description("7")]
        LohnausweisZiffer_7_AndereLeistungen = 7,
        [Description("8")]
        LohnausweisZiffer_8_BruttolohnTotal = 8,
        [Description("9")]
        LohnausweisZiffer_9_BeitraegeVersicherungen = 9,
        [Description("10.1")]
        LohnausweisZiffer_10_1_OrdentlicheBeitraege = 101,
        [Description("10.2")]
        LohnausweisZiffer_10_2_BeiträgeEinkauf = 102,
        [Description("11")]
        LohnausweisZiffer_11_Nettolohn = 11,
        [Description("12")]
        LohnausweisZiffer_12_QSTAbzug = 12,
        [Description("13.1.1")]
        LohnausweisZiffer_13_1_1_Reisen = 1311,
        [Description("13.1.2")]
        LohnausweisZiffer_13_1_2_Uebrige = 1312,
        [Description("13.2.1")]
        LohnausweisZiffer_13_2_1_Repraesentation = 1321,
        [Description("13.2.2")]
        LohnausweisZiffer_13_2_2_Auto = 1322,
        [Description("13.2.3")]
        LohnausweisZiffer_13_2_3_Uebrige = 1323,
        [Description("13.3")]
        LohnausweisZiffer_13_3_Weiterbildung = 133,
        [Description("14")]
        LohnausweisZiffer_14_WeitereGehaltsnebenleistungen = 14,
        [Description("15")]
        LohnausweisZiffer_15_Bemerkungen = 15,
        // Names the certificate export (ELM 5.1) reads for the same boxes; each alias carries the
        // box's Description too, since AOUTools.EnumToDescription looks the name up by value.
        [Description("1")]
        Ziffer01 = LohnausweisZiffer_1_Lohn,
        [Description("2.1")]
        Ziffer21 = LohnausweisZiffer_2_1_Verpflegung,
        [Description("2.2")]
        Ziffer22 = LohnausweisZiffer_2_2_PrivatanteilGeschaeftswagen,
        [Description("2.3")]
        Ziffer23 = LohnausweisZiffer_2_3_Andere,
        [Description("3")]
        Ziffer03 = LohnausweisZiffer_3_UnregelmaessigeLeistungen,
        [Description("4")]
        Ziffer04 = LohnausweisZiffer_4_Kapitalleistungen,
        [Description("5")]
        Ziffer05 = LohnausweisZiffer_5_Beteiligungsrechte,
        [Description("6")]
        Ziffer06 = LohnausweisZiffer_6_Verwaltungsradentschaedigungen,
        [Description("7")]
        Ziffer07 = LohnausweisZiffer_7_AndereLeistungen,
        [Description("9")]
        Ziffer09 = LohnausweisZiffer_9_BeitraegeVersicherungen,
        [Description("10.1")]
        Ziffer101 = LohnausweisZiffer_10_1_OrdentlicheBeitraege,
        [Description("10.2")]
        Ziffer102 = LohnausweisZiffer_10_2_BeiträgeEinkauf,
        [Description("12")]
        Ziffer12 = LohnausweisZiffer_12_QSTAbzug,
        [Description("13.1.1")]
        Ziffer1311 = LohnausweisZiffer_13_1_1_Reisen,
        [Description("13.1.2")]
        Ziffer1312 = LohnausweisZiffer_13_1_2_Uebrige,
        [Description("13.2.1")]
        Ziffer1321 = LohnausweisZiffer_13_2_1_Repraesentation,
        [Description("13.2.2")]
        Ziffer1322 = LohnausweisZiffer_13_2_2_Auto,
        [Description("13.2.3")]
        Ziffer1323 = LohnausweisZiffer_13_2_3_Uebrige,
        [Description("13.3")]
        Ziffer133 = LohnausweisZiffer_13_3_Weiterbildung,
        // "No box chosen": the wage type stores an empty box code (the entity's default).
        [Description("")]
        OhneAuswahl = NichtDefiniert,
    }

    /// <summary>
    /// Codes 1 to 15 each carry a one- or two-character letter in Description. The numbering
    /// belongs to this enum alone: Y is 9 here but 6 in AMAMOEnumStatistikOktober, K is 10 against
    /// 7, and M is 14 against 8. Converting between the two enums therefore has to go through
    /// Description or name, not through the number.
    /// </summary>
    public enum AMAMOEnumStatistikJahr
    {
        NichtDefiniert = 0,

        [Description("F1")]
        F1_AnzahlGearbeitetStunden = 1,
        [Description("F2")]
        F2_AnzahlGearbeitetLektionen = 2,
        [Description("I")]
        I_BruttolohnStatistik = 3,
        [Description("L")]
        L_ObligatorischeSozialabgaben = 4,
        [Description("J")]
        J_Zulagen = 5,
        [Description("P")]
        P_Ueberstunden = 6,
        [Description("O")]
        O_13Monatslohn = 7,
        [Description("Q")]
        Q_UnregelmaessigeLeistungen = 8,
        [Description("Y")]
        Y_Drittleistungen = 9,
        [Description("K")]
        K_Familienzulagen = 10,
        [Description("R")]
        R_Gehaltsnebenleistungen = 11,
        [Description("S")]
        S_KapitalleistungenVorsorge = 12,
        [Description("T")]
        T_AndereLeistungen = 13,
        [Description("M")]
        M_OrdentlicheBeitraegeBVG = 14,
        [Description("Z")]
        Z_EinkaufBVG = 15,

        // Names the ELM 4.0 statistics export reads, matched by the element each sum fills; same code letter.
        [Description("I")]
        BruttolohnDpFrTotal = I_BruttolohnStatistik,
        [Description("L")]
        Sozialversicherung = L_ObligatorischeSozialabgaben,
        [Description("J")]
        AusbezahlteSpesen = J_Zulagen,
        [Description("P")]
        Ueberstunden = P_Ueberstunden,
        [Description("O")]
        EChartaMonatslohn = O_13Monatslohn,
        [Description("Q")]
        SporadischeLeistungen = Q_UnregelmaessigeLeistungen,
        [Description("Y")]
        Auslagenersatz = Y_Drittleistungen,
        [Description("K")]
        FamilienEinkommenzulage = K_Familienzulagen,
        [Description("R")]
        Arbeitgeberleistungen = R_Gehaltsnebenleistungen,
        [Description("S")]
        BVGLPPKapitalleistung = S_KapitalleistungenVorsorge,
        [Description("T")]
        SonstigeBezueger = T_AndereLeistungen,
        [Description("M")]
        BVGLPPGesetzlicheBeitraege = M_OrdentlicheBeitraegeBVG,
        [Description("Z")]
        BVGLPPZusatzbeitraege = Z_EinkaufBVG,
    }

    /// <summary>
    /// Holds the subset F1, F2, I, L, J, Y, K and M of the yearly codes, renumbered 1 to 8 without
    /// gaps. Only F1 to J keep the same numbers as the yearly enum.
    /// </summary>
    public enum AMAMOEnumStatistikOktober
    {
        NichtDefiniert = 0,

        [Description("F1")]
        F1_AnzahlGearbeitetStunden = 1,
        [Description("F2")]
        F2_AnzahlGearbeitetLektionen = 2,
        [Description("I")]
        I_BruttolohnStatistik = 3,
        [Description("L")]
        L_ObligatorischeSozialabgaben = 4,
        [Description("J")]
        J_Zulagen = 5,
        [Description("Y")]
        Y_Drittleistungen = 6,
        [Description("K")]
        K_Familienzulagen = 7,
        [Description("M")]
        M_OrdentlicheBeitraegeBVG = 8,

        // Names the ELM 4.0 statistics export reads, matched by the element each sum fills; same code letter.
        [Description("I")]
        BruttolohnDaumen = I_BruttolohnStatistik,
        [Description("L")]
        Sozialversicherung = L_ObligatorischeSozialabgaben,
        [Description("J")]
        AusbezahlteSpesen = J_Zulagen,
        [Description("Y")]
        Auslagenersatz = Y_Drittleistungen,
        [Description("K")]
        FamilienEinkommenzulage = K_Familienzulagen,
        [Description("M")]
        BVGLPPBeitraege = M_OrdentlicheBeitraegeBVG,
    }

    /// <summary>
    /// Only the two work-time codes, F1 and F2, which keep the same numbers 1 and 2 as in the other
    /// two statistics enums.
    /// </summary>
    public enum AMAMOEnumStatistikArbeitszeit
    {
        NichtDefiniert = 0,

        [Description("F1")]
        F1_AnzahlGearbeitetStunden = 1,
        [Description("F2")]
        F2_AnzahlGearbeitetLektionen = 2,

        // Names the ELM 4.0 statistics export reads, matched by the element each sum fills; same code letter.
        [Description("F1")]
        Arbeitsstunden = F1_AnzahlGearbeitetStunden,
        [Description("F2")]
        Lektionenstunden = F2_AnzahlGearbeitetLektionen,
    }

    #region Constructor
    /// <summary>
    /// Non-nullable strings start empty, the two type codes start at 0 and AMALAStatus starts true.
    /// Most nullable code and flag columns start null. The four-language box 15 texts, its flag and
    /// kind, the navigation properties and DisplayText are not set, so they keep their default
    /// null.
    /// </summary>
    public AMAMOLOLohnart()
    {
        // Both key parts start at 0. Because neither is generated by the database, a caller must
        // assign year and number before saving; otherwise every such row carries the same key (0,
        // 0).
        AMAKJJahr = 0;
        AMALALohnartNr = 0;
        AMALABezeichnung = string.Empty;
        // 0 equals NichtDefiniert in both AMAMOEnumLohnartTyp and AMAMOEnumLohnartBerechnungsTyp.
        AMALALohnartTyp = 0;
        AMALABerechnungsTyp = 0;
        // The subtype columns start null instead of 0. A comparison with any NichtDefiniert member
        // (0) is false for them until a value is stored.
        AMALABerechnungsMengeAnsatzSubTyp = null;
        AMALABerechnungsProzentSubTyp = null;
        AMALABerechnungsAutoGenSubTyp = null;
        AMALABerechnungsFAKZulageSubTyp = null;
        AMALABerechnungsAutomatischSubTyp = null;
        AMALABerechnungsStundenlohnTyp = null;
        AMALABerechnungsBasenSubTyp = null;
        AMALABerechnungsTotaleSubTyp = null;
        AMALABerechnungsIndividuellSubTyp = null;
        AMALABerechIndivAnsatzTyp = null;
        AMALABerechIndivMengeBasisTyp = null;
        AMALAProRataMethodeTyp = null;

        // The only boolean column that is not nullable, and it starts true.
        AMALAStatus = true;
        AMALAFAKMitKindDetail = null;
        AMALABVGBeitragsArt = null;
        // These three nullable flags start false, whereas the other bool? columns start null.
        AMALANichtInBruttolohn = false;
        AMALAVorerfassung = false;
        AMALAFibuKeineAuswirkungAktiv = false;
        // The two account columns start null, while the booking text and the unit of quantity next
        // to them start empty even though they are string? too.
        AMALAFibuKonto = null;
        AMALAFibuKontoAG = null;
        AMALAFibuBuchungstext = string.Empty;
        AMALAMengeneinheit = string.Empty;
        AMALABerechnungsProzentReferenz = null;
        // The percentage value starts at 0, while its reference and the linked wage type number
        // start null.
        AMALABerechnungsProzentWert = 0;
        AMALABerechnungsProzentLANr = null;
        AMALABerechnungsBasisLANr = null;
        AMALABerechnungsLohnLANr = null;
        AMALABerechnungsNichtPflichtigLANr = null;
        AMALABerechnungsQSTSatzEinkommenLANr = null;
        AMALABerechnungsQSTSBPeriodischLANr = null;
        AMALABerechnungsQSTSBAperiodischLANr = null;
        // The two QST type columns are written through int casts of their enums' NichtDefiniert
        // member. They therefore start at 0, not null like the surrounding int? columns.
        AMALAQSTSatzbestimmungsTyp = (int)AMAMOEnumLohnartQSTSatzbestimmungsTyp.NichtDefiniert;
        AMALAQSTAusscheidungAuslandtageTyp = (int)AMAMOEnumLohnartQSTAusscheidungAuslandtageTyp.NichtDefiniert;
        AMALAPlusMinus = null;
        AMALAAHVALVPflichtig = null;
        AMALAUVGPflichtig = null;
        AMALAUVGZPflichtig = null;
        AMALAKTGPflichtig = null;
        AMALA13MonatslohnPflichtig = null;
        AMALABVGPflichtig = null;
        AMALABVGVorausRueck = null;
        AMALABVGFaktor = null;
        AMALAQSTPflichtig = null;
        AMALAQSTNichtInLohnbasis = null;
        AMALAQSTNichtStetigerLohnbestanteil = null;
        // AMALAQSTDetail is non-nullable and limited to one character by MaxLength. Empty is its
        // starting value.
        AMALAQSTDetail = string.Empty;
        AMALABruttoNettoLohnkomponente = null;
        AMALABruttoNettoLohnkomponenteLANr = null;
        AMALAPeriodizitaet = null;
        // All twelve month flags, January to December, start null.
        AMALAPeriodizitaetJan = null;
        AMALAPeriodizitaetFeb = null;
        AMALAPeriodizitaetMar = null;
        AMALAPeriodizitaetApr = null;
        AMALAPeriodizitaetMai = null;
        AMALAPeriodizitaetJun = null;
        AMALAPeriodizitaetJul = null;
        AMALAPeriodizitaetAug = null;
        AMALAPeriodizitaetSep = null;
        AMALAPeriodizitaetOkt = null;
        AMALAPeriodizitaetNov = null;
        AMALAPeriodizitaetDez = null;
        // The certificate box and the three statistics code columns start empty, not null.
        AMALALohnAusweis = string.Empty;
        AMALAStatistikJahr = string.Empty;
        AMALAStatistikOktober = string.Empty;
        AMALAStatistikArbeitszeit = string.Empty;
        AMALAAuszahlungsrelevant = null;
        AMALAAuszahlungsrelevantLANr = null;
        // Audit fields: creator and changer start empty, both dates start null. Nothing in this
        // class fills them later.
        AHIErsteller = string.Empty;
        AHIErstellDatum = null;
        AHIAenderer = string.Empty;
        AHIAenderungsDatum = null;
    }
    #endregion

    /// <summary>
    /// First part of the composite key (Order = 1). DatabaseGeneratedOption.None means the database
    /// assigns nothing, so the value set in code is the value stored.
    /// </summary>
    [Key]
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    [Column("AMAKJJahr", Order = 1, TypeName = "int")]
    public int AMAKJJahr { get; set; }

    /// <summary>
    /// Navigation to the calendar year, joined through AMAKJJahr. [XmlIgnore] keeps it out of XML
    /// output. Being virtual allows Entity Framework to use a lazy-loading proxy where that is
    /// enabled.
    /// </summary>
    [XmlIgnore]
    [ForeignKey(nameof(AMAKJJahr))]
    public virtual AMAMOLOKalenderjahr? Kalenderjahr { get; set; }

    /// <summary>
    /// Second key part. A wage type number is unique only together with the year, so the same
    /// number can exist once in each year.
    /// </summary>
    [Key]
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    [Column("AMALALohnartNr", Order = 2, TypeName = "int")]
    public int AMALALohnartNr { get; set; }

    /// <summary>
    /// Non-nullable in code and started empty by the constructor. MaxLength caps it at 80
    /// characters.
    /// </summary>
    [MaxLength(80)]
    [Column("AMALABezeichnung", TypeName = "nvarchar")]
    public string AMALABezeichnung { get; set; }

    /// <summary>
    /// A plain int with no enum type, so any integer can be stored. The nested enums must be cast
    /// both to write and to compare it.
    /// </summary>
    [Column("AMALALohnartTyp", TypeName = "int")]
    public int AMALALohnartTyp { get; set; }

    [Column("AMALABerechnungsTyp", TypeName = "int")]
    public int AMALABerechnungsTyp { get; set; }

    /// <summary>
    /// The subtype columns that follow are all int?, each with TypeName int, and all start null.
    /// </summary>
    [Column("AMALABerechnungsMengeAnsatzSubTyp", TypeName = "int")]
    public int? AMALABerechnungsMengeAnsatzSubTyp { get; set; }

    [Column("AMALABerechnungsProzentSubTyp", TypeName = "int")]
    public int? AMALABerechnungsProzentSubTyp { get; set; }

    [Column("AMALABerechnungsAutoGenSubTyp", TypeName = "int")]
    public int? AMALABerechnungsAutoGenSubTyp { get; set; }

    [Column("AMALABerechnungsFAKZulageSubTyp", TypeName = "int")]
    public int? AMALABerechnungsFAKZulageSubTyp { get; set; }

    [Column("AMALABerechnungsAutomatischSubTyp", TypeName = "int")]
    public int? AMALABerechnungsAutomatischSubTyp { get; set; }

    [Column("AMALABerechnungsStundenlohnTyp", TypeName = "int")]
    public int? AMALABerechnungsStundenlohnTyp { get; set; }

    [Column("AMALABerechnungsBasenSubTyp", TypeName = "int")]
    public int? AMALABerechnungsBasenSubTyp { get; set; }

    [Column("AMALABerechnungsTotaleSubTyp", TypeName = "int")]
    public int? AMALABerechnungsTotaleSubTyp { get; set; }

    [Column("AMALABerechnungsIndividuellSubTyp", TypeName = "int")]
    public int? AMALABerechnungsIndividuellSubTyp { get; set; }

    [Column("AMALABerechIndivAnsatzTyp", TypeName = "int")]
    public int? AMALABerechIndivAnsatzTyp { get; set; }

    [Column("AMALABerechIndivMengeBasisTyp", TypeName = "int")]
    public int? AMALABerechIndivMengeBasisTyp { get; set; }

    [Column("AMALAProRataMethodeTyp", TypeName = "int")]
    public int? AMALAProRataMethodeTyp { get; set; }


    [Column("AMALAStatus")]
    public bool AMALAStatus { get; set; }

    [Column("AMALANichtInBruttolohn")]
    public bool? AMALANichtInBruttolohn { get; set; }

    [Column("AMALAVorerfassung")]
    public bool? AMALAVorerfassung { get; set; }

    [Column("AMALAFAKMitKindDetail")]
    public bool? AMALAFAKMitKindDetail { get; set; }

    [Column("AMALABVGBeitragsArt", TypeName = "int")]
    public int? AMALABVGBeitragsArt { get; set; }

    [Column("AMALAFibuKeineAuswirkungAktiv")]
    public bool? AMALAFibuKeineAuswirkungAktiv { get; set; }

    /// <summary>
    /// Account columns are capped at 20 characters. AMALAFibuKontoAG is a second account column
    /// with the same limit.
    /// </summary>
    [MaxLength(20)]
    [Column("AMALAFibuKonto", TypeName = "nvarchar")]
    public string? AMALAFibuKonto { get; set; }

    [MaxLength(20)]
    [Column("AMALAFibuKontoAG", TypeName = "nvarchar")]
    public string? AMALAFibuKontoAG { get; set; }

    [MaxLength(80)]
    [Column("AMALAFibuBuchungstext", TypeName = "nvarchar")]
    public string? AMALAFibuBuchungstext { get; set; }

    [MaxLength(20)]
    [Column("AMALAMengeneinheit", TypeName = "nvarchar")]
    public string? AMALAMengeneinheit { get; set; }

    [Column("AMALABerechnungsProzentReferenz", TypeName = "int")]
    public int? AMALABerechnungsProzentReferenz { get; set; }

    /// <summary>
    /// The only double column. It is nullable, though the constructor starts it at 0.
    /// </summary>
    [Column("AMALABerechnungsProzentWert")]
    public double? AMALABerechnungsProzentWert { get; set; }

    /// <summary>
    /// Columns ending in LANr hold wage type numbers as plain int. No navigation property is
    /// declared for any of them here.
    /// </summary>
    [Column("AMALABerechnungsProzentLANr", TypeName = "int")]
    public int? AMALABerechnungsProzentLANr { get; set; }

    [Column("AMALABerechnungsBasisLANr", TypeName = "int")]
    public int? AMALABerechnungsBasisLANr { get; set; }

    [Column("AMALABerechnungsLohnLANr", TypeName = "int")]
    public int? AMALABerechnungsLohnLANr { get; set; }

    [Column("AMALABerechnungsNichtPflichtigLANr", TypeName = "int")]
    public int? AMALABerechnungsNichtPflichtigLANr { get; set; }

    [Column("AMALABerechnungsQSTSatzEinkommenLANr", TypeName = "int")]
    public int? AMALABerechnungsQSTSatzEinkommenLANr { get; set; }

    [Column("AMALABerechnungsQSTSBPeriodischLANr", TypeName = "int")]
    public int? AMALABerechnungsQSTSBPeriodischLANr { get; set; }

    [Column("AMALABerechnungsQSTSBAperiodischLANr", TypeName = "int")]
    public int? AMALABerechnungsQSTSBAperiodischLANr { get; set; }

    [Column("AMALAQSTSatzbestimmungsTyp", TypeName = "int")]
    public int? AMALAQSTSatzbestimmungsTyp { get; set; }

    [Column("AMALAQSTAusscheidungAuslandtageTyp", TypeName = "int")]
    public int? AMALAQSTAusscheidungAuslandtageTyp { get; set; }

    [Column("AMALAPlusMinus", TypeName = "int")]
    public int? AMALAPlusMinus { get; set; }

    /// <summary>
    /// The liability flags below are all bool? and start null. Reading .Value on one that was never
    /// set throws InvalidOperationException.
    /// </summary>
    [Column("AMALAAHVALVPflichtig")]
    public bool? AMALAAHVALVPflichtig { get; set; }

    [Column("AMALAUVGPflichtig")]
    public bool? AMALAUVGPflichtig { get; set; }

    [Column("AMALAUVGZPflichtig")]
    public bool? AMALAUVGZPflichtig { get; set; }

    [Column("AMALAKTGPflichtig")]
    public bool? AMALAKTGPflichtig { get; set; }

    [Column("AMALA13MonatslohnPflichtig")]
    public bool? AMALA13MonatslohnPflichtig { get; set; }

    [Column("AMALABVGPflichtig")]
    public bool? AMALABVGPflichtig { get; set; }

    [Column("AMALABVGVorausRueck")]
    public int? AMALABVGVorausRueck { get; set; }

    [Column("AMALABVGFaktor", TypeName = "int")]
    public int? AMALABVGFaktor { get; set; }

    [Column("AMALAQSTPflichtig")]
    public bool? AMALAQSTPflichtig { get; set; }

    [Column("AMALAQSTNichtInLohnbasis")]
    public bool? AMALAQSTNichtInLohnbasis { get; set; }

    [Column("AMALAQSTNichtStetigerLohnbestanteil")]
    public bool? AMALAQSTNichtStetigerLohnbestanteil { get; set; }

    [MaxLength(1)]
    [Column("AMALAQSTDetail", TypeName = "nvarchar")]
    public string AMALAQSTDetail { get; set; }

    [Column("AMALABruttoNettoLohnkomponente", TypeName = "int")]
    public int? AMALABruttoNettoLohnkomponente { get; set; }

    [Column("AMALABruttoNettoLohnkomponenteLANr", TypeName = "int")]
    public int? AMALABruttoNettoLohnkomponenteLANr { get; set; }

    /// <summary>
    /// A periodicity code followed by one flag per month, January to December.
    /// </summary>
    [Column("AMALAPeriodizitaet", TypeName = "int")]
    public int? AMALAPeriodizitaet { get; set; }

    [Column("AMALAPeriodizitaetJan")]
    public bool? AMALAPeriodizitaetJan { get; set; }

    [Column("AMALAPeriodizitaetFeb")]
    public bool? AMALAPeriodizitaetFeb { get; set; }

    [Column("AMALAPeriodizitaetMar")]
    public bool? AMALAPeriodizitaetMar { get; set; }

    [Column("AMALAPeriodizitaetApr")]
    public bool? AMALAPeriodizitaetApr { get; set; }

    [Column("AMALAPeriodizitaetMai")]
    public bool? AMALAPeriodizitaetMai { get; set; }

    [Column("AMALAPeriodizitaetJun")]
    public bool? AMALAPeriodizitaetJun { get; set; }

    [Column("AMALAPeriodizitaetJul")]
    public bool? AMALAPeriodizitaetJul { get; set; }

    [Column("AMALAPeriodizitaetAug")]
    public bool? AMALAPeriodizitaetAug { get; set; }

    [Column("AMALAPeriodizitaetSep")]
    public bool? AMALAPeriodizitaetSep { get; set; }

    [Column("AMALAPeriodizitaetOkt")]
    public bool? AMALAPeriodizitaetOkt { get; set; }

    [Column("AMALAPeriodizitaetNov")]
    public bool? AMALAPeriodizitaetNov { get; set; }

    [Column("AMALAPeriodizitaetDez")]
    public bool? AMALAPeriodizitaetDez { get; set; }

    /// <summary>
    /// Certificate box code, up to 10 characters. The longest Description in
    /// AMAMOEnumLohnausweisZiffer, 13.1.1, needs 6.
    /// </summary>
    [MaxLength(10)]
    [Column("AMALALohnAusweis", TypeName = "nvarchar")]
    public string? AMALALohnAusweis { get; set; }

    /// <summary>
    /// Box 15 settings: an active flag, an output kind and four texts (DE, FR, IT, EN) of up to 80
    /// characters each. The constructor sets none of these, so all start null.
    /// </summary>
    [Column("AMALALohnAusweisZiffer15Aktiv")]
    public bool? AMALALohnAusweisZiffer15Aktiv { get; set; }

    [Column("AMALALohnAusweisZiffer15Art")]
    public int? AMALALohnAusweisZiffer15Art { get; set; }

    [MaxLength(80)]
    [Column("AMALALohnAusweisZiffer15BezDE", TypeName = "nvarchar")]
    public string? AMALALohnAusweisZiffer15BezDE { get; set; }

    [MaxLength(80)]
    [Column("AMALALohnAusweisZiffer15BezFR", TypeName = "nvarchar")]
    public string? AMALALohnAusweisZiffer15BezFR { get; set; }

    [MaxLength(80)]
    [Column("AMALALohnAusweisZiffer15BezIT", TypeName = "nvarchar")]
    public string? AMALALohnAusweisZiffer15BezIT { get; set; }

    [MaxLength(80)]
    [Column("AMALALohnAusweisZiffer15BezEN", TypeName = "nvarchar")]
    public string? AMALALohnAusweisZiffer15BezEN { get; set; }

    /// <summary>
    /// Statistics codes are stored as text of up to 10 characters, starting empty. The letter codes
    /// in the statistics enums' Description attributes are at most two characters.
    /// </summary>
    [MaxLength(10)]
    [Column("AMALAStatistikJahr", TypeName = "nvarchar")]
    public string? AMALAStatistikJahr { get; set; }

    [MaxLength(10)]
    [Column("AMALAStatistikOktober", TypeName = "nvarchar")]
    public string? AMALAStatistikOktober { get; set; }

    [MaxLength(10)]
    [Column("AMALAStatistikArbeitszeit", TypeName = "nvarchar")]
    public string? AMALAStatistikArbeitszeit { get; set; }

    /// <summary>
    /// A nullable int code, with no TypeName given, beside a linked wage type number.
    /// </summary>
    [Column("AMALAAuszahlungsrelevant")]
    public int? AMALAAuszahlungsrelevant { get; set; }

    [Column("AMALAAuszahlungsrelevantLANr", TypeName = "int")]
    public int? AMALAAuszahlungsrelevantLANr { get; set; }

    [MaxLength(20)]
    [Column("AHIErsteller", TypeName = "nvarchar")]
    public string? AHIErsteller { get; set; }

    [Column("AHIErstellDatum")]
    public DateTime? AHIErstellDatum { get; set; }

    [MaxLength(20)]
    [Column("AHIAenderer", TypeName = "nvarchar")]
    public string? AHIAenderer { get; set; }

    [Column("AHIAenderungsDatum")]
    public DateTime? AHIAenderungsDatum { get; set; }

    /// <summary>
    /// Neither mapped to a column nor written to XML. No code in this class fills it.
    /// </summary>
    [XmlIgnore]
    [NotMapped]
    public string? DisplayText { get; set; }

    /// <summary>
    /// Per-language rows of this wage type. It is left out of XML, it is virtual like Kalenderjahr,
    /// and it starts null rather than as an empty list.
    /// </summary>
    [XmlIgnore]
    public virtual List<AMAMOLOLohnartSprache>? LohnartSprache { get; set; }

    /// <summary>
    /// Shallow copy via MemberwiseClone. Scalar values are copied, but the copy shares the
    /// Kalenderjahr object and the same LohnartSprache list with the original, so adding to that
    /// list through one instance shows in the other. TItem must be a type this object can be cast
    /// to, or the cast throws InvalidCastException.
    /// </summary>
    public TItem Clone<TItem>()
    {
        return (TItem)MemberwiseClone();
    }

    /// <summary>
    /// The copying is handed to AOUtilities.CloneObject with this instance. How deep the copy goes,
    /// including what happens to the navigation properties, is decided there.
    /// </summary>
    public TItem DeepClone<TItem>()
    {
        return AOUtilities.CloneObject<TItem>(this);
    }
}
