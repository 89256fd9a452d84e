namespace GalneLor.Model;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;

/// <summary>
/// Steuerdaten (Quellensteuer) zum Mitarbeiter und seiner Familie
/// </summary>
[System.Serializable]
[Table("AMALOMitarbeiterQST")]
public class AMAMOLOMitarbeiterQST : IAOCloneable
{
    /// <summary>
    /// Tariff groups used for withholding tax. Each member's Description holds the one-letter group
    /// code, and the class stores that letter, not the numeric value, in AMAMQSTarifgruppe
    /// (MaxLength 1). So any new member needs a Description of exactly one character. The numeric
    /// values are spaced by 10, and the letters are not contiguous (there are no E, G, I, J, K or Q
    /// members). Do not infer a letter from the numeric value.
    /// </summary>
    public enum AMAMOEnumQSTTarifgruppe
    {
        /// <summary>
        /// Zero is the default of an unassigned enum, so this member stands for "not chosen". It
        /// has no Description letter, so it has no tariff-group letter to store.
        /// </summary>
        NichtDefiniert = 0,
        /// <summary>
        /// Ledige Personen, verwitwet seit nicht mehr als 10 Jahren, in rechtlich ungetrennter Ehe Lebende, die
        /// a - weder im gleichen Haushalt zusammenleben
        /// b - noch
        /// für mehrere Personen im gleichen Haushalt aufkommen müssen
        /// </summary>
        [System.ComponentModel.Description("A")]
        A_Alleinstehende = 10,
        /// <summary>
        /// Die Ehegatten sind im gleichen Haushalt zusammen lebend und verdienen gemeinsam nicht mehr als das Doppelte des Grundbetrags
        /// </summary>
        [System.ComponentModel.Description("B")]
        B_AlleinverdienendeVerheiratet = 20,
        /// <summary>
        /// Die Ehegatten sind im gleichen Haushalt zusammen lebend und verdienen gemeinsam mehr als das Doppelte des Grundbetrags
        /// </summary>
        [System.ComponentModel.Description("C")]
        C_Doppelverdienende = 30,
        /// <summary>
        /// Steuerpflichtige, die neben einem Haupterwerb noch einen Nebenerwerb als Einkommen aus Wohnsitz-, Pensions- oder Erwerbstätigkeit erzielen
        /// </summary>
        [System.ComponentModel.Description("D")]
        D_Nebenerwerb = 40,
        /// <summary>
        /// Grenzgängerinnen und Grenzgänger, welche die Voraussetzungen für die Ansässigkeit im Kanton Tessin erfüllen und im GRrE quellensteuerpflichtig sind
        /// </summary>
        [System.ComponentModel.Description("F")]
        F_GrenzgaengerItalien = 50,
        /// <summary>
        /// Ledige, verwitwete und geschiedene Personen ohne Kinder sowie ellein lebende Ehegatten, die eine ordentliche Tarifperson nicht mitberücksichtigen kann, die aber für Kinder im gleichen Haushalt den Unterhalt bestreiten
        /// </summary>
        [System.ComponentModel.Description("H")]
        H_AlleinstehendeMitKindern = 60,
        /// <summary>
        /// Ledige Grenzgängerinnen und Grenzgänger aus Deutschland nach L-GRG 5.2 (ZwSta,,SBRf, Asprachtg
        /// </summary>
        [System.ComponentModel.Description("L")]
        L_GrenzgaengerDeutschlandAlleinstehende = 70,
        /// <summary>
        /// Getrennt lebende, verheiratete, aber nicht getrennt steuerpflichtige,
        /// in rechtlich ungetrennter Ehe lebende Grenzgängerinnen und Grenzgänger aus Deutschland
        /// nach L-GRG 5.2 , die ein Einkommen erzielen
        /// </summary>
        [System.ComponentModel.Description("M")]
        M_GrenzgaengerDeutschlandVerheiratetAlleinverdienende = 80,
        /// <summary>
        /// Verheiratete Grenzgängerinnen und Grenzgänger aus Deutschland in rechtlich
        /// ungetrennter Ehe und im gleichen Haustland lebend nach L-GRG 6, die die folgenden Einkünfte erzielen:
        ///   a - eine Person die gesamte Einkünfte erzielt
        ///   b - beide Ehegatten erhalten Einkünfte entweder beide aus unselbstädiger Tätigkeit, Rente (ohne Kapitalrenten), Joah
        /// </summary>
        [System.ComponentModel.Description("N")]
        N_GrenzgaengerDeutschlandDoppelverdienende = 90,
        /// <summary>
        /// (Doppelverdiener/ nur für Verheiratete) Grenzgängerin/Grenzgänger  aus Deutschland 
        /// in rechtlich ungetrennter Ehe und im gleichen Haustland lebend nach L-GRG 7.2, welche(r) 
        ///  a - mit den laufenden Einkünften der beiden Ehegatten  oder 
        ///  b - mit laufenden Einkünften von mindestens CHF 60.000
        ///      einer der beiden Ehegatten bzw. der Wohnsitzpartei 
        /// eine kumulierten Verdienste von mehr als CHF 120.000.00 erhält, wovon mindestens eine Person andere Einkünfte erzielt
        /// </summary>
        [System.ComponentModel.Description("O")]
        O_GrenzgaengerDeutschlandMitNebenverdienst = 100,
        /// <summary>
        /// Verheiratete Grenzgängerin/Grenzgänger aus Deutschland nach L-GRG 8, welche(r) Unterhaltsbeiträge für minderjährige Kinder leistet
        /// </summary>
        [System.ComponentModel.Description("P")]
        P_GrenzgaengerDeutschlandMitKindern = 110,
        /// <summary>
        /// Alleinstehende Grenzgängerin/Grenzgänger aus Italien nach BG-Lista 3, welche(r) im Tessin steuerpflichtig ist.
        /// </summary>
        [System.ComponentModel.Description("R")]
        R_TI_GrenzgaengerItalienAlleinstehendePerson = 120,
        /// <summary>
        /// Ein Ehepaar, das nur durch die Einkünfte der Ehegatten oder Partner von eingetragenen
        /// Partnerschaften lebt, erfüllt bei gleichwertigen Einkünften die Ansässigkeit im italienischen
        /// Grenzgebiet, sobald es mindestens 90°/ai seiner Einkünfte im Tessin erwirbt.
        /// Der oder die im Tessin ansässige Ehegatte oder Partner der eingetragenen Partnerschaft
        /// wird der ordinären Schweizer Tarifkategorie “einverdienende Ehe™ zugeordnet
        /// </summary>
        [System.ComponentModel.Description("S")]
        S_TI_GrenzgaengerItalienAlleinverdienendeVerheiratete = 130,
        /// <summary>
        /// Ein Ehepaar, das nur durch die Einkünfte der Ehegattor Partner von eingetragenen Partner-
        /// schaften lebt, erfüllt bei gleichwertigen Einkünften die Ansässigkeit im italienischen 
        /// Grenzgebiet, sobald es mindestens 90% seiner Einkünfte im Tessin erwirbt.
        /// Der oder die im Tessin ansässige Ehegatte oder Partner von eingetragenen Partner-
        /// schaften wird der ordinären Schweizer Tarifkategorie “doppeltverdienende Ehe” zugeordnet.
        /// </summary>
        [System.ComponentModel.Description("T")]
        T_TI_GrenzgaengerItalienDoppelverdienendePerson = 140,
        /// <summary>
        ///  Ein Ehepaar, das nur durch die Einkünfte der Ehegattor Partner von eingetragenen Partner-
        ///  schaften lebt kann wie folgt als Grenzgänger(in) besteuert werden:
        ///  Steuerpflichtige aus dem italienischen Grenzgebiet, die in rechtsgültiger Ehe leben, aber getrennt besteuert werden. Nach 
        ///  der Rechtsprechung des Bundesgerichts werden dem Ehegatten die Kinder voll angerechnet.
        ///  Diese Praxis wurde auf eingetragene Partnerschaften ausgedehnt.
        /// </summary>
        [System.ComponentModel.Description("U")]
        U_TI_GrenzgaengerItalienAlleinstehendeMitKindern = 150,
    }


    /// <summary>
    /// Kinds of information known about another employer. The numeric values 0, 10, 20 and 30 are
    /// the same as those listed for the int column AMAMQSTWeitereAGErsatzeinkuenfteTyp, which
    /// stores this choice as a plain int. Changing a value here changes how rows already saved are
    /// read.
    /// </summary>
    public enum AMAMOEnumWeitereAGErsatzeinkuenfteTyp
    {
        /// <summary>
        /// Zero matches the column's default of 0, so a new record starts as "not defined".
        /// </summary>
        NichtDefiniert = 0,
        /// <summary>
        /// Weiteres AG- Arbeitsverhältnis besteht, zusätzliches Pensum wird aber nicht bewilligt
        /// </summary>
        WeitereAGZusaetzlichesPensumNichtBekannt = 10,
        /// <summary>
        /// Beschäftigungsgrad aus Arbeitsverhältnis bekannt
        /// </summary>
        WeitereAGBeschaeftigungsgradBekannt = 20,
        /// <summary>
        /// Brutto-Lohnsumme zu einem weiteren Arbeitsverhältnis bekannt
        /// </summary>
        WeitereAGBruttolohnsummeBekannt = 30,
    }

    /// <summary>
    /// This must stay identical to the name in the Table attribute on the class. Code that refers
    /// to the table by this constant would otherwise target a different table than the one EF Core
    /// maps.
    /// </summary>
    public const string TABELLENNAME = "AMALOMitarbeiterQST";

    /// <summary>
    /// Referenz zur Id des Mitarbeiters
    /// </summary>
    [Key]
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    [Column("AMAMIMitarbeiterID", Order = 1, TypeName = "int")]
    public int AMAMIMitarbeiterID { get; set; }
    /// <summary>
    /// Navigation to the owning employee through AMAMIMitarbeiterID. XmlIgnore keeps it out of XML
    /// serialization, so a serialized record carries only the ID.
    /// </summary>
    [XmlIgnore]
    [ForeignKey("AMAMIMitarbeiterID")]
    public virtual AMAMOLOMitarbeiter? Mitarbeiter { get; set; }
    /// <summary>
    /// nur für die technische Identifizierung des Datensatzes notwendig
    /// </summary>
    [Key]
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    [Column("AMAMQQSTID", Order = 2, TypeName = "int")]
    public int AMAMQQSTID { get; set; } = 0;
    /// <summary>
    /// Jahr, welches die Monatswerte enthält
    /// </summary>
    [Column("AMAMQJJahr", TypeName = "int")]
    public int? AMAMQJJahr { get; set; } = 0;
    /// <summary>
    /// SV- Jahr des Jahres
    /// </summary>
    [Column("AMAMQPeriodeID", TypeName = "int")]
    public int? AMAMQPeriodeID { get; set; } = 0;
    /// <summary>
    /// QST Deklarations Kategorie
    /// </summary>
    [Column("AMAMQSTDeklarationsKategorie")]
    public int? AMAMQSTDeklarationsKategorie { get; set; } = 0;
    /// <summary>
    /// Code für Eintrittsgrund aus dem Lookup AGELKVDeklarationsInfos
    /// </summary>
    [Column("AMAMQSTEintrittsGrund")]
    public int? AMAMQSTEintrittsGrund { get; set; } = null;
    /// <summary>
    /// Code für Austrittsgrund aus dem Lookup AGELKVDeklarationsInfos
    /// </summary>
    [Column("AMAMQSTAustrittsGrund")]
    public int? AMAMQSTAustrittsGrund { get; set; } = null;
    /// <summary>
    /// Zivilstand - nur für Übersteuerung
    /// </summary>
    [Column("AMAMQSTZivilstand", TypeName = "int")]
    public int? AMAMQSTZivilstand { get; set; } = 0;
    /// <summary>
    /// Gültigkeit des selbst übesteurendes Zivilstand
    /// </summary>
    [Column("AMAMQSTZivilstandGueltigAb")]
    public DateTime? AMAMQSTZivilstandGueltigAb { get; set; } = null;
    /// <summary>
    /// Beschäftigungsgrad - nur für Übersteuerung
    /// </summary>
    [Column("AMAMQBeschaeftigungsGrad", TypeName = "int")]
    public int? AMAMQBeschaeftigungsGrad { get; set; } = null;
    /// <summary>
    /// Kirchenkonfession: Mitglied religiöser Gemeinschaft, Konfessionslos; Fehlender Wert bei fehlendem Eintrag
    /// </summary>
    [Column("AMAMQSTKonfession", TypeName = "int")]
    public int? AMAMQSTKonfession { get; set; } = 0;
    /// <summary>
    /// Kirchensteuerabzug aktiv/inaktiv
    /// </summary>
    [Column("AMAMQSTKirchensteuerAktiv")]
    public bool? AMAMQSTKirchensteuerAktiv { get; set; } = null;
    /// <summary>
    /// Haupterwerb (hauptsächliche Erwerbstätigkeit): Einkünfte aus nicht selbstständiger Erwerbstätigkeit; Einkünfte aus selbstständiger Erwerbstätigkeit; Fehlender Wert bei fehlendem Eintrag
    /// </summary>
    [Column("AMAMQSTBeschaeftigung", TypeName = "int")]
    public int? AMAMQSTBeschaeftigung { get; set; } = 0;
    /// <summary>
    /// Weitere Erwerbstätigkeit: Ja; Nein; Fehlender Wert bei fehlendem Eintrag, Weitere Erwerbstätigkeit: Ja; Nein; Fehlender Wert bei fehlendem Eintrag
    /// </summary>
    [Column("AMAMQSTWeitereBeschaeftigungJN")]
    public bool? AMAMQSTWeitereBeschaeftigungJN { get; set; } = false;
    /// <summary>
    /// Art der Beschäftigung: Einkünfte aus nicht selbstständiger Erwerbstätigkeit; Einkünfte aus selbstständiger Erwerbstätigkeit; Fehlender Wert bei fehlendem Eintrag
    /// </summary>
    [Column("AMAMQSTWeitereBeschaeftigung", TypeName = "int")]
    public int? AMAMQSTWeitereBeschaeftigung { get; set; } = 0;
    /// <summary>
    /// Weiteres Arbeitsverhältnis bekannt - zusätzliches Arbeitspensum: Bekannt ; Nicht bekannt ; Fehlender Wert bei fehlendem Eintrag, Weiteres Arbeitsverhältnis bekannt - zusätzliches Arbeitspensum: Bekannt; Nicht bekannt; Fehlender Wert bei fehlendem Eintrag
    /// </summary>
    [Column("AMAMQSTWeitereAGArbeitspensumNichtBestimmbar")]
    public bool? AMAMQSTWeitereAGArbeitspensumNichtBestimmbar { get; set; } = false;
    /// <summary>
    /// Weiteres AG- Arbeitsverhältnis:
    /// 0 - nicht definiert
    /// 10 - Weiteres AG- Arbeitsverhältnis besteht, zusätzliches Pensum wird aber nicht bewilligt
    /// 20 - Beschäftigungsgrad aus Arbeitsverhältnis bekannt
    /// 30 - Brutto-Lohnsumme zu einem weiteren Arbeitsverhältnis bekannt
    /// </summary>
    [Column("AMAMQSTWeitereAGErsatzeinkuenfteTyp", TypeName = "int")]
    public int? AMAMQSTWeitereAGErsatzeinkuenfteTyp { get; set; } = 0;
    /// <summary>
    /// Beschäftigungsgrad aus Weiterem Arbeitsverhältnis - Brutto-Lohnsumme zu einem weiteren Arbeitsverhältnis bekannt
    /// </summary>
    [Column("AMAMQSTWeitereAGTotalBeschGrad", TypeName = "int")]
    public int? AMAMQSTWeitereAGTotalBeschGrad { get; set; } = null;
    /// <summary>
    /// Nominallohn des weiteren Arbeitgebers, hochgerechnet auf ein monatliches 100%-Pensum gemäss den gemachten Angaben
    /// geht auf dem Lohnausweis nach Tarif bzw. der gemachten Lohnbestätigung nach Tarif hervor:          aber lediglich die Brutto-Summe
    /// Dezimalzahl 
    /// </summary>
    [Column("AMAMQSTWeitereAGTotalLohn")]
    [Precision(18, 2)]
    public decimal? AMAMQSTWeitereAGTotalLohn { get; set; } = null;
    /// <summary>
    /// Rente (in der Schweiz steuerbare Rente, die der ausländischen Quellensteuer unterworfen ist)
    /// </summary>
    [Column("AMAMQSTRente", TypeName = "int")]
    public int? AMAMQSTRente { get; set; } = 0;
    /// <summary>
    /// Konkubinatsverhältnis; Code siehe AGQSTKonkubinatsverhaeltnisse (Konkubinatsverhältnis)
    /// </summary>
    [Column("AMAMQSTKonkubinat", TypeName = "int")]
    public int? AMAMQSTKonkubinat { get; set; } = 0;
    /// <summary>
    /// Zugehöriger Arbeitsstaette
    /// WARNING - muss im Code gesetzt werden, kann nicht durch verwendeten Generator gesetzt werden !!!
    /// </summary>
    [Column("AMAMQArbeitsstaetteID", TypeName = "int")]
    public int? AMAMQArbeitsstaetteID { get; set; } = null;
    /// <summary>
    /// Zugehöriger Arbeitsstaettendetail
    /// WARNING - muss im Code gesetzt werden, kann nicht durch verwendeten Generator gesetzt werden !!!
    /// </summary>
    [Column("AMAMQArbeitsstaetteDetailID", TypeName = "int")]
    public int? AMAMQArbeitsstaetteDetailID { get; set; } = null;
    /// <summary>
    /// übersteuerte Arbeitszeit pro Woche
    /// </summary>
    [Column("AMAMQSTIndivArbeitsZeitProWoche")]
    [Precision(18, 2)]
    public decimal? AMAMQSTIndivArbeitsZeitProWoche { get; set; } = null;
    /// <summary>
    /// übersteuerte Lektionen pro Woche
    /// </summary>
    [Column("AMAMQSTIndivLektionenProWoche")]
    [Precision(18, 2)]
    public decimal? AMAMQSTIndivLektionenProWoche { get; set; } = null;
    /// <summary>
    /// AHV Ferientage pro Jahr
    /// </summary>
    [Column("AMAMQSTFerientagProJahr", TypeName = "int")]
    public int? AMAMQSTFerientagProJahr { get; set; } = null;
    /// <summary>
    /// Wohnsitzstatus; Wohnsitz/Aufenthalt in der Schweiz: Ja; Nein; Fehlender Wert bei fehlendem Eintrag
    /// </summary>
    [Column("AMAMQSTWohnsitzStatus", TypeName = "int")]
    public int? AMAMQSTWohnsitzStatus { get; set; } = 0;
    /// <summary>
    /// optional, wird als zusätzliche Zeilen auf der Adresse verwendet
    /// </summary>
    [MaxLength(50)]
    [Column("AMAMQSTWohnsitzZusatz", TypeName = "nvarchar")]
    public string AMAMQSTWohnsitzZusatz { get; set; } = string.Empty;
    /// <summary>
    /// Strasse und Hausnummer
    /// </summary>
    [MaxLength(50)]
    [Column("AMAMQSTWohnsitzStrasse", TypeName = "nvarchar")]
    public string AMAMQSTWohnsitzStrasse { get; set; } = string.Empty;
    /// <summary>
    /// mehrzeilige Postfachangaben bis max 20 char
    /// </summary>
    [MaxLength(20)]
    [Column("AMAMQSTWohnsitzPostfach", TypeName = "nvarchar")]
    public string AMAMQSTWohnsitzPostfach { get; set; } = string.Empty;
    /// <summary>
    /// Region, gilt pro Adresse, die einen PLZ/Ort haben !! wird JIT berechnet
    /// </summary>
    [MaxLength(20)]
    [Column("AMAMQSTWohnsitzLokalitaet", TypeName = "nvarchar")]
    public string AMAMQSTWohnsitzLokalitaet { get; set; } = string.Empty;
    /// <summary>
    /// PLZ
    /// </summary>
    [MaxLength(16)]
    [Column("AMAMQSTWohnsitzPlz", TypeName = "nvarchar")]
    public string AMAMQSTWohnsitzPlz { get; set; } = string.Empty;
    /// <summary>
    /// Ort
    /// </summary>
    [MaxLength(50)]
    [Column("AMAMQSTWohnsitzOrt", TypeName = "nvarchar")]
    public string AMAMQSTWohnsitzOrt { get; set; } = string.Empty;
    /// <summary>
    /// Ordnungsnummer PLZ, gilt pro Adresse, die einen PLZ/Ort haben !! wird JIT berechnet
    /// </summary>
    [Column("AMAMQSTWohnsitzOrdnungsNrPlz", TypeName = "int")]
    public int? AMAMQSTWohnsitzOrdnungsNrPlz { get; set; } = null;
    /// <summary>
    /// Landescode des Landes des Partners. Ref AGLandID und AGLandCode
    /// </summary>
    [MaxLength(2)]
    [Column("AMAMQSTWohnsitzLandCD", TypeName = "nvarchar")]
    public string AMAMQSTWohnsitzLandCD { get; set; } = string.Empty;
    /// <summary>
    /// Nr der Gemeinde für Quellensteuerzuteilung, wird JIT berechnet
    /// </summary>
    [Column("AMAMQSTWohnsitzGemeindeNr", TypeName = "int")]
    public int? AMAMQSTWohnsitzGemeindeNr { get; set; } = null;
    /// <summary>
    /// Kantonscode des Wohnsitzes, wird Kanton JIT berechnet
    /// </summary>
    [MaxLength(2)]
    [Column("AMAMQSTWohnsitzKantonCD", TypeName = "nvarchar")]
    public string AMAMQSTWohnsitzKantonCD { get; set; } = string.Empty;
    /// <summary>
    /// Wochenaufenthalteradresse
    /// optionale, zusätzliche Zeilen (5..7)
    /// </summary>
    [MaxLength(50)]
    [Column("AMAMQSTWochenAufAdrZusatz", TypeName = "nvarchar")]
    public string AMAMQSTWochenAufAdrZusatz { get; set; } = string.Empty;
    /// <summary>
    /// Street and house number of the weekly-stay address. The length limit of 50 is the same as
    /// for the residence street, so values can be copied between the two without truncation.
    /// </summary>
    [MaxLength(50)]
    [Column("AMAMQSTWochenAufAdrStrasse", TypeName = "nvarchar")]
    public string AMAMQSTWochenAufAdrStrasse { get; set; } = string.Empty;
    /// <summary>
    /// mehrzeilige Postfachangaben bis max 20 char
    /// </summary>
    [MaxLength(20)]
    [Column("AMAMQSTWochenAufAdrPostfach", TypeName = "nvarchar")]
    public string AMAMQSTWochenAufAdrPostfach { get; set; } = string.Empty;
    /// <summary>
    /// Region, gilt pro Adresse, die einen PLZ/Ort haben !! wird JIT berechnet
    /// </summary>
    [MaxLength(20)]
    [Column("AMAMQSTWochenAufAdrLokalitaet", TypeName = "nvarchar")]
    public string AMAMQSTWochenAufAdrLokalitaet { get; set; } = string.Empty;
    /// <summary>
    /// Postal code of the weekly-stay address. It is limited to 16 characters like the residence
    /// and partner postal codes, so values can move between them without truncation.
    /// </summary>
    [MaxLength(16)]
    [Column("AMAMQSTWochenAufAdrPlz", TypeName = "nvarchar")]
    public string AMAMQSTWochenAufAdrPlz { get; set; } = string.Empty;
    /// <summary>
    /// Place name of the weekly-stay address. It is limited to 50 characters like the residence and
    /// partner place names.
    /// </summary>
    [MaxLength(50)]
    [Column("AMAMQSTWochenAufAdrOrt", TypeName = "nvarchar")]
    public string AMAMQSTWochenAufAdrOrt { get; set; } = string.Empty;
    /// <summary>
    /// Ordnungsnummer PLZ, gilt pro Adresse, die einen PLZ/Ort haben !! wird JIT berechnet
    /// </summary>
    [Column("AMAMQSTWochenAufAdrOrdnungsNrPlz", TypeName = "int")]
    public int? AMAMQSTWochenAufAdrOrdnungsNrPlz { get; set; } = null;
    /// <summary>
    /// Landescode des Landes des Partners. Ref AGLandID und AGLandCode
    /// </summary>
    [MaxLength(2)]
    [Column("AMAMQSTWochenAufAdrLandCD", TypeName = "nvarchar")]
    public string AMAMQSTWochenAufAdrLandCD { get; set; } = string.Empty;

    /// <summary>
    /// Nr der Gemeinde für Quellensteuerzuteilung überschreiben (True), Daten aus den Adressen (False)
    /// </summary>
    [Column("AMAMQSTGemeindeUebersteuern")]
    public bool? AMAMQSTGemeindeUebersteuern { get; set; } = false;
    /// <summary>
    /// Nr der Gemeinde für Quellensteuerzuteilung, wird JIT berechnet
    /// </summary>
    [Column("AMAMQSTGemeindeNr", TypeName = "int")]
    public int? AMAMQSTGemeindeNr { get; set; } = null;
    /// <summary>
    /// Kantonscode des Wohnsitzes, wird Kanton JIT berechnet
    /// </summary>
    [MaxLength(2)]
    [Column("AMAMQSTKantonCD", TypeName = "nvarchar")]
    public string AMAMQSTKantonCD { get; set; } = string.Empty;
    /// <summary>
    /// Abrechung pro Summe der NG-Profile (1) oder Profil pro NG (0) 
    /// </summary>
    [Column("AMAMQSTAbrechnungsverfahren", TypeName = "int")]
    public int? AMAMQSTAbrechnungsverfahren { get; set; } = null;
    /// <summary>
    /// Die Quellensteuer wird durch den Abrechnungspflichtigen (monatliche Abrechnung) oder von ihm selbst (jährliche Veranlagung) erhoben und im Auftrag der zuständigen kantonalen Steuerbehörde abgeliefert; NULL Fehlender Wert bei fehlendem Eintrag
    /// </summary>
    [MaxLength(1)]
    [Column("AMAMQSTarifgruppe", TypeName = "nvarchar")]
    public string AMAMQSTarifgruppe { get; set; } = string.Empty;
    /// <summary>
    /// AGQSTTarifcodeProKanton.QSTTarifcode
    /// </summary>
    [MaxLength(10)]
    [Column("AMAMQSTCode", TypeName = "nvarchar")]
    public string AMAMQSTCode { get; set; } = string.Empty;
    /// <summary>
    /// ermittelter spezieller Tarifcode (A0 bis A5, F0, F6), gesetzz automatisch bei JIT Werten (Spezielle Quellensteuer-Tarifcodes verwenden): Es wird der Tarifcode des kantonalen Tarifs verwendet; Falsch
    /// </summary>
    [Column("AMAMQSTSpeziellQSTCode")]
    public bool? AMAMQSTSpeziellQSTCode { get; set; } = null;
    /// <summary>
    /// Vordefinierte Kategorie; Fehlender Wert bei fehlendem Eintrag
    /// </summary>
    [Column("AMAMQSTVordefinierteKategorie", TypeName = "int")]
    public int? AMAMQSTVordefinierteKategorie { get; set; } = null;
    /// <summary>
    /// Offen definierte Kategorie ; Fehlender Wert bei fehlendem Eintrag
    /// </summary>
    [MaxLength(50)]
    [Column("AMAMQSTOffeneKategorie", TypeName = "nvarchar")]
    public string AMAMQSTOffeneKategorie { get; set; } = string.Empty;
    /// <summary>
    /// Satzermittlungstyp; Fehlender Wert bei fehlendem Eintrag
    /// </summary>
    [Column("AMAMQSTSatzErmittlungsTyp", TypeName = "int")]
    public int? AMAMQSTSatzErmittlungsTyp { get; set; } = null;
    /// <summary>
    /// Satz (Rate) in Prozent; Fehlender Wert bei fehlendem Eintrag
    /// </summary>
    [Column("AMAMQSTSatzInProzent")]
    public double? AMAMQSTSatzInProzent { get; set; } = 0;
    /// <summary>
    /// Anzahl effektiver Arbeitstage; Fehlender Wert bei fehlendem Eintrag
    /// </summary>
    [Column("AMAMQSTAnzahlEffArbeitstage", TypeName = "int")]
    public int? AMAMQSTAnzahlEffArbeitstage { get; set; } = null;
    /// <summary>
    /// Anzahl maximaler Arbeitstage; Fehlender Wert bei fehlendem Eintrag
    /// </summary>
    [Column("AMAMQSTAnzahlMaxArbeitstage", TypeName = "int")]
    public int? AMAMQSTAnzahlMaxArbeitstage { get; set; } = null;
    /// <summary>
    /// Namen des Ehegatten oder des eingetragenen Partners
    /// </summary>
    [MaxLength(50)]
    [Column("AMAMQSTPartnerName", TypeName = "nvarchar")]
    public string AMAMQSTPartnerName { get; set; } = string.Empty;

    /// <summary>
    /// Vornamen des Ehegatten oder des eingetragenen Partners
    /// </summary>
    [MaxLength(50)]
    [Column("AMAMQSTPartnerVorname", TypeName = "nvarchar")]
    public string AMAMQSTPartnerVorname { get; set; } = string.Empty;
    /// <summary>
    /// Geburtsdatum des des Ehegatten oder des eingetragenen Partners
    /// </summary>
    [Column("AMAMQSTPartnerGeburtsdatum")]
    public DateTime? AMAMQSTPartnerGeburtsdatum { get; set; } = null;

    /// <summary>
    /// SV-Nr des Ehegatten oder des eingetragenen Partners unbekannt
    /// </summary>
    [Column("AMAMQSTPartnerSozVerNrUnbekannt")]
    public bool? AMAMQSTPartnerSozVerNrUnbekannt { get; set; } = false;

    /// <summary>
    /// AHV/AVS-Nummer (wird im Datenfluss verwendet (nicht im Formular)
    /// </summary>
    [MaxLength(20)]
    [Column("AMAMQSTPartnerSozialversicherungsNr", TypeName = "nvarchar")]
    public string AMAMQSTPartnerSozialversicherungsNr { get; set; } = string.Empty;
    /// <summary>
    /// Wohnsitz im gleichen Haushalt wie die steuerpflichtige Person
    /// </summary>
    [Column("AMAMQSTPartnerGleicheAdresse")]
    public bool? AMAMQSTPartnerGleicheAdresse { get; set; } = true;
    /// <summary>
    /// Strassenfinge: Zusatz zur Adresse (Stockwerk, Wohnungsnummer, c/o-Adresse, falls vorhanden)
    /// </summary>
    [MaxLength(50)]
    [Column("AMAMQSTPartnerZusatz", TypeName = "nvarchar")]
    public string AMAMQSTPartnerZusatz { get; set; } = string.Empty;
    /// <summary>
    /// Strassenfinge: Strasse und Hausnummer (inkl. Adresszusätze 1 und 2); Postfachangaben
    /// </summary>
    [MaxLength(50)]
    [Column("AMAMQSTPartnerStrasse", TypeName = "nvarchar")]
    public string AMAMQSTPartnerStrasse { get; set; } = string.Empty;
    /// <summary>
    /// mehrzeilige Postfachangaben bis max 20 char
    /// </summary>
    [MaxLength(20)]
    [Column("AMAMQSTPartnerPostfach", TypeName = "nvarchar")]
    public string AMAMQSTPartnerPostfach { get; set; } = string.Empty;

    /// <summary>
    /// Region, gilt pro Adresse, die einen PLZ/Ort haben !! wird JIT berechnet
    /// </summary>
    [MaxLength(20)]
    [Column("AMAMQSTPartnerLokalitaet", TypeName = "nvarchar")]
    public string AMAMQSTPartnerLokalitaet { get; set; } = string.Empty;
    /// <summary>
    /// PLZ
    /// </summary>
    [MaxLength(16)]
    [Column("AMAMQSTPartnerPlz", TypeName = "nvarchar")]
    public string AMAMQSTPartnerPlz { get; set; } = string.Empty;
    /// <summary>
    /// Ort
    /// </summary>
    [MaxLength(50)]
    [Column("AMAMQSTPartnerOrt", TypeName = "nvarchar")]
    public string AMAMQSTPartnerOrt { get; set; } = string.Empty;
    /// <summary>
    /// Ordnungsnummer PLZ, gilt pro Adresse, die einen PLZ/Ort haben !! wird JIT berechnet
    /// </summary>
    [Column("AMAMQSTPartnerOrdnungsNrPlz", TypeName = "int")]
    public int? AMAMQSTPartnerOrdnungsNrPlz { get; set; } = null;
    /// <summary>
    /// Landescode des Landes des Partners. Ref AGLandID und AGLandCode
    /// </summary>
    [MaxLength(2)]
    [Column("AMAMQSTPartnerLandCD", TypeName = "nvarchar")]
    public string AMAMQSTPartnerLandCD { get; set; } = string.Empty;

    /// <summary>
    /// Partner-income selection flag. It starts as false for a new record, and null is also allowed
    /// by the column.
    /// </summary>
    [Column("AMAMQSTPartnerEinkommenAuswahl")]
    public bool? AMAMQSTPartnerEinkommenAuswahl { get; set; } = false;
    /// <summary>
    /// Einkommensgrad:  Reales Einkommen, Fur steuerpflichtige ausländische Person wird kein reales Einkommen festgelegt
    /// </summary>
    [Column("AMAMQSTPartnerEinkommen", TypeName = "int")]
    public int? AMAMQSTPartnerEinkommen { get; set; } = 0;

    /// <summary>
    /// Beschäftigungsgrad: 10%, 20%, 30%, 40%, 50%, 60%, 70%, 80%, 90%
    /// </summary>
    [Column("AMAMQSTPartnerBeschaeftigung", TypeName = "int")]
    public int? AMAMQSTPartnerBeschaeftigung { get; set; } = 0;
    /// <summary>
    /// Kanton des Arbeitsorts
    /// </summary>
    [MaxLength(2)]
    [Column("AMAMQSTPartnerArbeitsortkantonCD", TypeName = "nvarchar")]
    public string AMAMQSTPartnerArbeitsortkantonCD { get; set; } = string.Empty;

    /// <summary>
    /// Landescode für den Arbeitsort im Kanton
    /// </summary>
    [MaxLength(2)]
    [Column("AMAMQSTPartnerArbeitsortLandCD", TypeName = "nvarchar")]
    public string AMAMQSTPartnerArbeitsortLandCD { get; set; } = string.Empty;

    /// <summary>
    /// Tätigkeit aufgenommen am
    /// </summary>
    [Column("AMAMQSTPartnerTaetigkeitBeginn")]
    public DateTime? AMAMQSTPartnerTaetigkeitBeginn { get; set; } = null;

    /// <summary>
    /// Tätigkeit beendet am
    /// </summary>
    [Column("AMAMQSTPartnerTaetigkeitEnde")]
    public DateTime? AMAMQSTPartnerTaetigkeitEnde { get; set; } = null;

    /// <summary>
    /// Eintrittsgrund einzeln melden
    /// </summary>
    [Column("AMAMQSTEMAEintrittsGrundMelden")]
    public bool? AMAMQSTEMAEintrittsGrundMelden { get; set; }
    /// <summary>
    /// Eintrittsgrund einzeln melden GültigAb
    /// </summary>
    [Column("AMAMQSTEMAEintrittsGrundGueltigAb")]
    public DateTime? AMAMQSTEMAEintrittsGrundGueltigAb { get; set; }
    /// <summary>
    /// Austrittsgrund einzeln melden
    /// </summary>
    [Column("AMAMQSTEMAAustrittsGrundMelden")]
    public bool? AMAMQSTEMAAustrittsGrundMelden { get; set; }
    /// <summary>
    /// Austrittsgrund einzeln melden GültigAb
    /// </summary>
    [Column("AMAMQSTEMAAustrittsGrundGueltigAb")]
    public DateTime? AMAMQSTEMAAustrittsGrundGueltigAb { get; set; }
    /// <summary>
    /// Mutation des Zivilstandes einzeln melden
    /// </summary>
    [Column("AMAMQSTEMAMutZivilstandMelden")]
    public bool? AMAMQSTEMAMutZivilstandMelden { get; set; }
    /// <summary>
    /// Mutation des Zivilstandes einzeln melden GültigAb
    /// </summary>
    [Column("AMAMQSTEMAMutZivilstandGueltigAb")]
    public DateTime? AMAMQSTEMAMutZivilstandGueltigAb { get; set; }
    /// <summary>
    /// Mutation des Erwerbs des Partners einzeln melden
    /// </summary>
    [Column("AMAMQSTEMAMutArbeitPartnerMelden")]
    public bool? AMAMQSTEMAMutArbeitPartnerMelden { get; set; }
    /// <summary>
    /// Mutation des Erwerbs des Partners einzeln melden GültigAb
    /// </summary>
    [Column("AMAMQSTEMAMutArbeitPartnerGueltigAb")]
    public DateTime? AMAMQSTEMAMutArbeitPartnerGueltigAb { get; set; }
    /// <summary>
    /// Mutation des Erwerbs des Nebenerwerbs einzeln melden
    /// </summary>
    [Column("AMAMQSTEMAMutNebenerwerbMelden")]
    public bool? AMAMQSTEMAMutNebenerwerbMelden { get; set; }
    /// <summary>
    /// Mutation des Erwerbs des Nebenerwerbs einzeln melden GültigAb
    /// </summary>
    [Column("AMAMQSTEMAMutNebenerwerbGueltigAb")]
    public DateTime? AMAMQSTEMAMutNebenerwerbGueltigAb { get; set; }
    /// <summary>
    /// Mutation der Erwerbssituation einzeln melden
    /// </summary>
    [Column("AMAMQSTEMAMutArbeitPartnerITMelden")]
    public bool? AMAMQSTEMAMutArbeitPartnerITMelden { get; set; }

    /// <summary>
    /// Mutation der Erwerbssituation einzeln melden GültigAb
    /// </summary>
    [Column("AMAMQSTEMAMutArbeitPartnerITGueltigAb")]
    public DateTime? AMAMQSTEMAMutArbeitPartnerITGueltigAb { get; set; }

    /// <summary>
    /// Mutation der Wohnadresse einzeln melden
    /// </summary>
    [Column("AMAMQSTEMAMutWohnadresseMelden")]
    public bool? AMAMQSTEMAMutWohnadresseMelden { get; set; }
    /// <summary>
    /// Mutation der Wohnadresse einzeln melden GültigAb
    /// </summary>
    [Column("AMAMQSTEMAMutWohnadresseGueltigAb")]
    public DateTime? AMAMQSTEMAMutWohnadresseGueltigAb { get; set; }
    /// <summary>
    /// Mutation des Kinderabzuges einzeln melden
    /// </summary>
    [Column("AMAMQSTEMAMutKinderabzugMelden")]
    public bool? AMAMQSTEMAMutKinderabzugMelden { get; set; }
    /// <summary>
    /// Mutation des Kinderabzuges einzeln melden GültigAb
    /// </summary>
    [Column("AMAMQSTEMAMutKinderabzugGueltigAb")]
    public DateTime? AMAMQSTEMAMutKinderabzugGueltigAb { get; set; }
    /// <summary>
    /// Mutation des Kirchensteuerabzugs einzeln melden
    /// </summary>
    [Column("AMAMQSTEMAMutKirchensteuerMelden")]
    public bool? AMAMQSTEMAMutKirchensteuerMelden { get; set; }
    /// <summary>
    /// Mutation des Kirchensteuerabzugs einzeln melden GültigAb
    /// </summary>
    [Column("AMAMQSTEMAMutKirchensteuerGueltigAb")]
    public DateTime? AMAMQSTEMAMutKirchensteuerGueltigAb { get; set; }
    /// <summary>
    /// Mutation des Beschäftigungsgrades einzeln melden
    /// </summary>
    [Column("AMAMQSTEMAMutBeschaeftigungsgradMelden")]
    public bool? AMAMQSTEMAMutBeschaeftigungsgradMelden { get; set; }
    /// <summary>
    /// Mutation des Beschäftigungsgrades einzeln melden GültigAb
    /// </summary>
    [Column("AMAMQSTEMAMutBeschaeftigungsgradGueltigAb")]
    public DateTime? AMAMQSTEMAMutBeschaeftigungsgradGueltigAb { get; set; }
    /// <summary>
    /// Mutation einer Ersatzeinkunft einzeln melden
    /// </summary>
    [Column("AMAMQSTEMAMutAndereMelden")]
    public bool? AMAMQSTEMAMutAndereMelden { get; set; }
    /// <summary>
    /// Mutation einer Ersatzeinkunft einzeln melden GültigAb
    /// </summary>
    [Column("AMAMQSTEMAMutAndereGueltigAb")]
    public DateTime? AMAMQSTEMAMutAndereGueltigAb { get; set; }

    /// <summary>
    /// Monatsmeldung (Abrechung) AMAMQQMonat.AMAMQJJahr
    /// </summary>
    [Column("AMAMQSTMonatsmeldungJahr", TypeName = "int")]
    public int? AMAMQSTMonatsmeldungJahr { get; set; } = null;
    /// <summary>
    /// Monatsmeldung (Abrechung) AMAMQQMonat.AMAMQQMonatID
    /// </summary>
    [Column("AMAMQSTMonatsmeldungJobID", TypeName = "int")]
    public int? AMAMQSTMonatsmeldungJobID { get; set; } = null;

    /// <summary>
    /// User who created the record. It is limited to 20 characters, so longer user names must be
    /// shortened before saving or the length validation fails.
    /// </summary>
    [MaxLength(20)]
    [Column("AHIErsteller", TypeName = "nvarchar")]
    public string AHIErsteller { get; set; } = string.Empty;

    /// <summary>
    /// Creation timestamp. It is null until set by code, because nothing in this class fills it.
    /// </summary>
    [Column("AHIErstellDatum")]
    public DateTime? AHIErstellDatum { get; set; } = null;

    /// <summary>
    /// User who last changed the record. It has the same 20-character limit as AHIErsteller.
    /// </summary>
    [MaxLength(20)]
    [Column("AHIAenderer", TypeName = "nvarchar")]
    public string AHIAenderer { get; set; } = string.Empty;

    /// <summary>
    /// Timestamp of the last change. It is null until set by code, because nothing in this class
    /// fills it.
    /// </summary>
    [Column("AHIAenderungsDatum")]
    public DateTime? AHIAenderungsDatum { get; set; } = null;

    /// <summary>
    /// Country of the partner address, kept only in memory. NotMapped means EF Core neither loads
    /// nor saves it, so it stays null unless code assigns it. XmlIgnore also leaves it out of XML
    /// output.
    /// </summary>
    [XmlIgnore]
    [NotMapped]
    public virtual ASYMOStaaten? ASYMOPartnerAdresseStaat { get; set; }

    /// <summary>
    /// Children belonging to this withholding-tax record. The list is null until EF Core loads it
    /// or code assigns it, so callers must handle null. XmlIgnore leaves it out of XML output.
    /// </summary>
    [XmlIgnore]
    public virtual List<AMAMOLOMitarbeiterQSTKind>? ListMitarbeiterQSTKind { get; set; }

    /// <summary>
    /// Shallow copy of the record. Value-type and string fields become independent. Reference
    /// members such as Mitarbeiter, ListMitarbeiterQSTKind and ASYMOPartnerAdresseStaat still point
    /// to the same objects as the source, so adding a child to the copy's list also changes the
    /// original.
    /// </summary>
    public TItem Clone<TItem>()
    {
        // The cast throws InvalidCastException if TItem is not this type or one of its base types
        // or interfaces. The copy also keeps both key values, so it must get a new AMAMQQSTID
        // before it is added as a separate row.
        return (TItem)this.MemberwiseClone();
    }

    /// <summary>
    /// Copy intended to be independent of the source, done by AOUtilities.CloneObject. Key values
    /// are part of the copied state, so they must be changed before the copy is saved as a new row.
    /// </summary>
    public TItem DeepClone<TItem>()
    {
        // TItem must be a type the helper can produce from this instance, otherwise the conversion
        // fails at run time.
        return AOUtilities.CloneObject<TItem>(this);
    }
}
