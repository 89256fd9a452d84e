/*
 * Maps one employee's payslip in a payroll run to a database row. The year, period and run number
 * tie it to the run header, and the employee id completes the four-part key. Alongside the status
 * fields, the row stores its own copy of employee data: name, address, insurance, AHV/ALV and
 * withholding-tax settings. These are columns of this table, apart from the employee row that
 * Mitarbeiter points to. Status, type, marking and AHV/ALV liability are held as nullable ints,
 * and the nested enums give those numbers names, several of them aliases of one value.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model
{
 /// <summary>
 /// Every navigation property below carries XmlIgnore, so XML output holds only the flat columns
 /// and the key ids, not the related objects.
 /// </summary>
 [Serializable]
 [Table(TABELLENNAME)]
 public class AMAMOLOLohndatenMitarbeiter : IAOCloneable
 {
  /// <summary>
  /// The table name has a different prefix from the class name, so raw SQL or any lookup by table
  /// name must use this constant, not the class name.
  /// </summary>
  public const string TABELLENNAME = "AMALOLohndatenMitarbeiter";

  #region ####################################################           Enumerations

  /// <summary>
  /// Held as a number in the int? column AMALMLohnabrechnungTyp. 0 means not defined, and the
  /// constructor starts a new row there rather than at null.
  /// </summary>
  public enum AMAMOEnumLohnabrechnungTyp
  {
   NichtDefiniert = 0,

   Einfachzahlung = 1,

   Mehrfachzahlung = 2,
  }

  /// <summary>
  /// Kept as int? in AMALMLohnabrechnungStatus and compared after a cast. Aliases share one number,
  /// so a row read back as 10 equals NichtAbgerechnet, NeuVerarbeitet, Generiert and
  /// KontrolleAusstehend alike. ToString on that value may return any of those names, and a switch
  /// cannot list two aliases as separate case labels, because the compiler rejects duplicate
  /// constants.
  /// </summary>
  public enum AMAMOEnumLohnabrechnungStatus
  {
   NichtDefiniert = 0,

   KontrolleAusstehend = 10,

   KontrolliertZahlungsfreigabe = 20,

   // Names the payroll code reads. A payslip and its payouts go from control pending (new,
   // generated, not yet settled) to controlled and released; the payout of the run then counts
   // no payout pending control.
   NichtAbgerechnet = KontrolleAusstehend,
   NeuVerarbeitet = KontrolleAusstehend,
   Generiert = KontrolleAusstehend,
   KontrolleAusgabstet = KontrolliertZahlungsfreigabe,
   Verarbeitet = KontrolliertZahlungsfreigabe,
   ZahlungKontrolliert = KontrolliertZahlungsfreigabe,
   // Run states written under these names into AMALKVerarbeitungsStatus: the numbers of
   // AMAMOLOLohndatenKopf.AMAMOEnumVerarbeitungsStatus (30 released/settled, 40 booked).
   Bezahlt = 30,
   /// <summary>
   /// Bezahlt and Ausbezahlt have their own numbers, so unlike the aliases above they never equal
   /// KontrolliertZahlungsfreigabe. A payslip stored at 30 or 40 is not found by a test for 20.
   /// </summary>
   Ausbezahlt = 40,
  }

  /// <summary>
  /// Stored in AMALMLohnabrechnungKennzeichnung. Only two numbers exist: 0 for the normal state and
  /// 10 for a temporarily added payslip, so a reset to ZustellungNotwendig writes 0.
  /// </summary>
  public enum AMAMOEnumLohnabrechnungKennzeichnung
  {
   NichtDefiniert = 0,

   TempHinzugefuegt = 10,
   // Name the run wizard resets the added payslips to after an extension: the normal state.
   ZustellungNotwendig = NichtDefiniert,
  }

  /// <summary>
  /// Stored in AMALMAHVPflichtigkeit, which the constructor sets to 0 (NichtDefiniert). Each of the
  /// numbers 1 to 4 carries both an AHV name and an ALV name, so one stored value is read under two
  /// meanings. For example, 3 is at once Retenbezueger, AbzugTeilAbRente, Teilweisebefreit and AHV.
  /// </summary>
  public enum AALEnumAHVALVPflichtig
  {
   NichtDefiniert = 0,

   Pflichtig = 1,

   Jugendlich = 2,

   Retenbezueger = 3,

   Sonderfall = 4,

   /// <summary>Name under which the code reads the undefined state.</summary>
   ENUMAHVALVPFLICHTIG_UNDEFINIERT = NichtDefiniert,

   // Names the AHV calculation reads (full deduction; youth: no contribution; pensioner: deduction
   // above the allowance; special case: no deduction) and the ALV calculation reads (liable; not
   // liable; pensioner: exempt; special case: no deduction).
   AbzugVoll = Pflichtig,
   AbzugTeil = Jugendlich,
   AbzugTeilAbRente = Retenbezueger,
   AbzugNichtPflichtig = Sonderfall,
   /// <summary>
   /// NichtPflichtig is 2 like AbzugTeil, so a switch on this enum can hold only one of them as a
   /// label, and that case runs for both meanings.
   /// </summary>
   NichtPflichtig = Jugendlich,
   Teilweisebefreit = Retenbezueger,
   OhneAbzug = Sonderfall,
   // Name the wage-after-exit page reads: liable for AHV only (a pensioner: AHV above the allowance, no ALV).
   AHV = Retenbezueger,
   // Read only by the employee validation's check 11030 (from 2024, no special case, no pensioner payslip in the
   // year); no liability the calculation computes carries it. Joined to Pflichtig, that check refused every
   // employee liable as usual, so no payroll run could pass the validation.
   AHV_ALV = 5,
  }

  #endregion

  /// <summary>
  /// Gives a new row a known starting state: texts become string.Empty instead of null, nullable
  /// numbers and dates become null, plain ints and bools become 0 or false, and references become
  /// null. Members this constructor does not name, such as AMALMAnrede, MitarbeiterQST and
  /// QSTGemeinde, keep the same language defaults.
  /// </summary>
  public AMAMOLOLohndatenMitarbeiter()
  {
   AMAKJJahr = default;
   AMAAPPeriodeID = default;
   AMALKLaufNr = default;

   AMAMIMitarbeiterID = default;

   AMALMAbrechnungsdatum = default;
   AMALMAuszahlungsdatum = default;
   AMALMHinweisLohnabrechnung = string.Empty;
   // Type, status and marking start at 0, the NichtDefiniert member of each enum, not at null, so
   // .Value on a fresh object returns a value instead of throwing.
   AMALMLohnabrechnungTyp = 0;
   AMALMLohnabrechnungStatus = 0;
   AMALMLohnabrechnungKennzeichnung = 0;

   AMALMPersonalnummer = default;
   AMALMName = string.Empty;
   AMALMVorname = string.Empty;
   AMALMZusatz = string.Empty;
   AMALMStrasse = string.Empty;
   AMALMPostfach = string.Empty;
   AMALMLokalitaet = string.Empty;
   AMALMPlz = string.Empty;
   AMALMOrt = string.Empty;
   AMALMOrdnungsNrPlz = default;
   AMALMLandCD = string.Empty;
   AMALMGemeindeNr = default;
   AMALMGeschlecht = default;
   AMALMGeburtsdatum = default;
   AMALMAbteilungID = default;

   Abteilung = default;

   AMALMGruppeID = default;

   Gruppe = default;

   AMALMSprachCode = default;

   Sprache = default;

   AMALMHeimatort = string.Empty;
   AMALMStaatsangehoerigkeitCD = string.Empty;
   AMALMAufenthaltsKategorie = default;
   AMALMWohnkantonCD = string.Empty;
   AMALMSozialversicherungsNr = string.Empty;
   AMALMVersicherungsNrUnbekannt = default;
   AMALMZivilstand = default;
   AMALMZivilstandGueltigAb = default;
   AMALMArtDerLohnzahlung = default;
   AMALMArtDerAuszahlung = default;
   AMALMFreierText01 = string.Empty;
   AMALMFreierText02 = string.Empty;
   AMALMEinAustrittID = default;
   AMALMEintritt = default;
   AMALMAustritt = default;
   AMALMPeriodenFremd = default;
   AMALMVorschussSaldo = default;
   AMALMQSTPlichtig = default;
   AMALMQSTAnzahlEffArbeitstage = default;
   AMALMQSTAnzahlMaxArbeitstage = default;
   // Starts at 0 rather than null, unlike the other QST numbers around it, which default to null.
   AMALMQSTLetzterSatzInProzent = 0d;
   AMALMQSTLeistungsanspruchNachAustrittTyp = default;
   AMAMQQSTID = default;

   // A nullable flag started at false, so HasValue is already true on a new row.
   AMALMAHVFreibetragVerzicht = false;
   AMALMAHVSonderfall = default;
   AMALMALVSonderfall = default;
   AMALMFAKBefreitePerson = default;
   AMALMUVGVersicherungsumfang = default;
   AMALMNichtBVGUnterstellt = default;
   AMALMAHVPflichtigkeit = 0;
   AMALMBeschaeftigungsGrad = default;
   AMALMArbeitsstaetteID = default;
   AMALMArbeitsstaetteDetailID = default;

   MandantArbeitsstaetteDetail = default;

   LohndatenKopf = default;
   Mitarbeiter = default;

   // The four audit fields start empty or null, and nothing in this class fills them.
   AHIErsteller = string.Empty;
   AHIErstellDatum = default;
   AHIAenderer = string.Empty;
   AHIAenderungsDatum = default;
  }

  #region ####################################################           Properties (EF)

  #region ##########         AMAKJJahr, , AMAAPPeriodeID, , AMALKLaufNr, ,  LohndatenKopf
  /// <summary>
  /// Year, period and run number, at key orders 1 to 3, name the run; with the employee id at order
  /// 4 they allow one row per employee per run. DatabaseGeneratedOption.None means the caller
  /// supplies every key value, and an unset 0 is saved as it stands.
  /// </summary>
  [Key]
  [DatabaseGenerated(DatabaseGeneratedOption.None)]
  [Column(nameof(AMAKJJahr), TypeName = "int", Order = 1)]
  public int AMAKJJahr { get; set; }

  [Key]
  [DatabaseGenerated(DatabaseGeneratedOption.None)]
  [Column(nameof(AMAAPPeriodeID), TypeName = "int", Order = 2)]
  public int AMAAPPeriodeID { get; set; }

  [Key]
  [DatabaseGenerated(DatabaseGeneratedOption.None)]
  [Column(nameof(AMALKLaufNr), TypeName = "int", Order = 3)]
  public int AMALKLaufNr { get; set; }

  /// <summary>
  /// The three column names must stay in the order of the header's key, because EF pairs
  /// foreign-key columns with the principal key by position. Reordering them would join the wrong
  /// columns.
  /// </summary>
  [XmlIgnore]
  [ForeignKey(nameof(AMAKJJahr) + ", " + nameof(AMAAPPeriodeID) + ", " + nameof(AMALKLaufNr))]
  public virtual AMAMOLOLohndatenKopf LohndatenKopf { get; set; }
  #endregion

  #region ##########         AMAMIMitarbeiterID, ,  Mitarbeiter

  /// <summary>
  /// Besides closing the primary key, this id also opens the two-column foreign key to
  /// MitarbeiterQST.
  /// </summary>
  [Key]
  [DatabaseGenerated(DatabaseGeneratedOption.None)]
  [Column(nameof(AMAMIMitarbeiterID), TypeName = "int", Order = 4)]
  public int AMAMIMitarbeiterID { get; set; }

  /// <summary>
  /// Reference to the employee row; the copied fields further down are separate columns, so loading
  /// or changing this object leaves them as they are.
  /// </summary>
  [XmlIgnore]
  [ForeignKey(nameof(AMAMIMitarbeiterID))]
  public virtual AMAMOLOMitarbeiter Mitarbeiter { get; set; }
  #endregion

  #region ##########         AMALMLohnabrechnungTyp; AMALMLohnabrechnungStatus, AMALMLohnabrechnungKennzeichnung
  /// <summary>
  /// Each of these three columns holds a number from the matching nested enum; storage still allows
  /// null even though the constructor writes 0.
  /// </summary>
  [Column(nameof(AMALMLohnabrechnungTyp), TypeName = "int")]
  public int? AMALMLohnabrechnungTyp { get; set; }

  [Column(nameof(AMALMLohnabrechnungStatus), TypeName = "int")]
  public int? AMALMLohnabrechnungStatus { get; set; }

  [Column(nameof(AMALMLohnabrechnungKennzeichnung), TypeName = "int")]
  public int? AMALMLohnabrechnungKennzeichnung { get; set; }

  [Column(nameof(AMALMAbrechnungsdatum))]
  public DateTime? AMALMAbrechnungsdatum { get; set; }

  [Column(nameof(AMALMAuszahlungsdatum))]
  public DateTime? AMALMAuszahlungsdatum { get; set; }

  /// <summary>
  /// MaxLength with no length leaves the note unbounded, up to the largest text type the database
  /// provider offers.
  /// </summary>
  [DataType("blob")]
  [Column(nameof(AMALMHinweisLohnabrechnung))]
  [MaxLength()]
  public string AMALMHinweisLohnabrechnung { get; set; }
  #endregion

  #region ##########         Mitarbeiter

  /// <summary>
  /// Column(TypeName = "int")
  /// </summary>
  [Column(nameof(AMALMPersonalnummer), TypeName = "int")]
  public int AMALMPersonalnummer { get; set; }

  /// <summary>
  /// Column(TypeName = "int")
  /// </summary>
  [Column(nameof(AMALMAnrede), TypeName = "int")]
  public int AMALMAnrede { get; set; }

  /// <summary>
  /// Column(TypeName = "nvarchar")
  /// </summary>
  [MaxLength(50)]
  [Column(nameof(AMALMName), TypeName = "nvarchar")]
  public string AMALMName { get; set; }

  /// <summary>
  /// Column(TypeName = "nvarchar")
  /// </summary>
  [MaxLength(50)]
  [Column(nameof(AMALMVorname), TypeName = "nvarchar")]
  public string AMALMVorname { get; set; }

  /// <summary>
  /// Column(TypeName = "nvarchar")
  /// </summary>
  [MaxLength(50)]
  [Column(nameof(AMALMZusatz), TypeName = "nvarchar")]
  public string AMALMZusatz { get; set; }

  /// <summary>
  /// Column(TypeName = "nvarchar")
  /// </summary>
  [MaxLength(50)]
  [Column(nameof(AMALMStrasse), TypeName = "nvarchar")]
  public string AMALMStrasse { get; set; }

  /// <summary>
  /// Column(TypeName = "nvarchar")
  /// </summary>
  [MaxLength(20)]
  [Column(nameof(AMALMPostfach), TypeName = "nvarchar")]
  public string AMALMPostfach { get; set; }

  /// <summary>
  /// Column(TypeName = "nvarchar")
  /// </summary>
  [MaxLength(20)]
  [Column(nameof(AMALMLokalitaet), TypeName = "nvarchar")]
  public string AMALMLokalitaet { get; set; }

  /// <summary>
  /// Column(TypeName = "nvarchar")
  /// </summary>
  [MaxLength(16)]
  [Column(nameof(AMALMPlz), TypeName = "nvarchar")]
  public string AMALMPlz { get; set; }

  /// <summary>
  /// Column(TypeName = "nvarchar")
  /// </summary>
  [MaxLength(50)]
  [Column(nameof(AMALMOrt), TypeName = "nvarchar")]
  public string AMALMOrt { get; set; }

  /// <summary>
  /// Column(TypeName = "int")
  /// </summary>
  [Column(nameof(AMALMOrdnungsNrPlz), TypeName = "int")]
  public int? AMALMOrdnungsNrPlz { get; set; }

  /// <summary>
  /// Column(TypeName = "nvarchar")
  /// </summary>
  [MaxLength(2)]
  [Column(nameof(AMALMLandCD), TypeName = "nvarchar")]
  public string AMALMLandCD { get; set; }

  /// <summary>
  /// Column(TypeName = "int")
  /// </summary>
  [Column(nameof(AMALMGemeindeNr), TypeName = "int")]
  public int? AMALMGemeindeNr { get; set; }

  /// <summary>
  /// Column(TypeName = "int")
  /// </summary>
  [Column(nameof(AMALMGeschlecht), TypeName = "int")]
  public int AMALMGeschlecht { get; set; }

  [Column(nameof(AMALMGeburtsdatum))]
  public DateTime? AMALMGeburtsdatum { get; set; }

  /// <summary>
  /// Column(TypeName = "int")
  /// </summary>
  [Column(nameof(AMALMAbteilungID), TypeName = "int")]
  public int? AMALMAbteilungID { get; set; }

  /// <summary>
  /// Department, group and language each follow one pattern: the nullable id beside the reference
  /// is its foreign key, so a null id means no related row.
  /// </summary>
  [XmlIgnore]
  [ForeignKey(nameof(AMALMAbteilungID))]
  public virtual AMAMOLOAbteilung Abteilung { get; set; }

  /// <summary>
  /// Column(TypeName = "int")
  /// </summary>
  [Column(nameof(AMALMGruppeID), TypeName = "int")]
  public int? AMALMGruppeID { get; set; }

  [XmlIgnore]
  [ForeignKey(nameof(AMALMGruppeID))]
  public virtual AMAMOLOGruppe Gruppe { get; set; }

  /// <summary>
  /// Column(TypeName = "nvarchar")
  /// </summary>
  [MaxLength(2)]
  [Column(nameof(AMALMSprachCode), TypeName = "nvarchar")]
  public string AMALMSprachCode { get; set; }

  /// <summary>
  /// The language key is a two-character code, so this reference joins on text, not on a number.
  /// </summary>
  [XmlIgnore]
  [ForeignKey(nameof(AMALMSprachCode))]
  public virtual AMAMOLOSprache Sprache { get; set; }

  /// <summary>
  /// Column(TypeName = "nvarchar")
  /// </summary>
  [MaxLength(50)]
  [Column(nameof(AMALMHeimatort), TypeName = "nvarchar")]
  public string AMALMHeimatort { get; set; }

  /// <summary>
  /// Column(TypeName = "nvarchar")
  /// </summary>
  [MaxLength(2)]
  [Column(nameof(AMALMStaatsangehoerigkeitCD), TypeName = "nvarchar")]
  public string AMALMStaatsangehoerigkeitCD { get; set; }

  /// <summary>
  /// Column(TypeName = "int")
  /// </summary>
  [Column(nameof(AMALMAufenthaltsKategorie), TypeName = "int")]
  public int? AMALMAufenthaltsKategorie { get; set; }

  /// <summary>
  /// Column(TypeName = "nvarchar")
  /// </summary>
  [MaxLength(2)]
  [Column(nameof(AMALMWohnkantonCD), TypeName = "nvarchar")]
  public string AMALMWohnkantonCD { get; set; }

  /// <summary>
  /// Column(TypeName = "nvarchar")
  /// </summary>
  [MaxLength(20)]
  [Column(nameof(AMALMSozialversicherungsNr), TypeName = "nvarchar")]
  public string AMALMSozialversicherungsNr { get; set; }

  [Column(nameof(AMALMVersicherungsNrUnbekannt))]
  public bool AMALMVersicherungsNrUnbekannt { get; set; }

  /// <summary>
  /// Column(TypeName = "int")
  /// </summary>
  [Column(nameof(AMALMZivilstand), TypeName = "int")]
  public int AMALMZivilstand { get; set; }

  [Column(nameof(AMALMZivilstandGueltigAb))]
  public DateTime? AMALMZivilstandGueltigAb { get; set; }

  /// <summary>
  /// Column(TypeName = "int")
  /// </summary>
  [Column(nameof(AMALMArtDerLohnzahlung), TypeName = "int")]
  public int? AMALMArtDerLohnzahlung { get; set; }

  /// <summary>
  /// Column(TypeName = "int")
  /// </summary>
  [Column(nameof(AMALMArtDerAuszahlung), TypeName = "int")]
  public int? AMALMArtDerAuszahlung { get; set; }

  /// <summary>
  /// Column(TypeName = "nvarchar")
  /// </summary>
  [MaxLength(80)]
  [Column(nameof(AMALMFreierText01), TypeName = "nvarchar")]
  public string AMALMFreierText01 { get; set; }

  /// <summary>
  /// Column(TypeName = "nvarchar")
  /// </summary>
  [MaxLength(80)]
  [Column(nameof(AMALMFreierText02), TypeName = "nvarchar")]
  public string AMALMFreierText02 { get; set; }

  /// <summary>
  /// Column(TypeName = "int")
  /// </summary>
  [Column(nameof(AMALMEinAustrittID), TypeName = "int")]
  public int? AMALMEinAustrittID { get; set; }

  /// <summary>
  /// Entry and exit are both nullable, so a payslip may carry no entry date, no exit date, or
  /// neither.
  /// </summary>
  [Column(nameof(AMALMEintritt))]
  public DateTime? AMALMEintritt { get; set; }

  [Column(nameof(AMALMAustritt))]
  public DateTime? AMALMAustritt { get; set; }

  [Column(nameof(AMALMPeriodenFremd))]
  public bool AMALMPeriodenFremd { get; set; }
  #endregion

  #region ##########         AHV/ALV

  [Column(nameof(AMALMAHVFreibetragVerzicht))]
  public bool? AMALMAHVFreibetragVerzicht { get; set; }

  [Column(nameof(AMALMAHVSonderfall))]
  public bool AMALMAHVSonderfall { get; set; }

  [Column(nameof(AMALMALVSonderfall))]
  public bool AMALMALVSonderfall { get; set; }

  [Column(nameof(AMALMFAKBefreitePerson))]
  public bool AMALMFAKBefreitePerson { get; set; }

  [Column(nameof(AMALMUVGVersicherungsumfang))]
  public int AMALMUVGVersicherungsumfang { get; set; }

  [Column(nameof(AMALMNichtBVGUnterstellt))]
  public bool AMALMNichtBVGUnterstellt { get; set; }

  /// <summary>
  /// TypeName = "int"
  /// </summary>
  [Column(nameof(AMALMAHVPflichtigkeit), TypeName = "int")]
  public int? AMALMAHVPflichtigkeit { get; set; }

  /// <summary>
  /// Column(TypeName = "int")
  /// </summary>
  [Column(nameof(AMALMBeschaeftigungsGrad), TypeName = "int")]
  public int? AMALMBeschaeftigungsGrad { get; set; }

  /// <summary>
  /// Column(TypeName = "int")
  /// </summary>
  [Column(nameof(AMALMArbeitsstaetteID), TypeName = "int")]
  public int? AMALMArbeitsstaetteID { get; set; }

  /// <summary>
  /// Column(TypeName = "int")
  /// </summary>
  [Column(nameof(AMALMArbeitsstaetteDetailID), TypeName = "int")]
  public int? AMALMArbeitsstaetteDetailID { get; set; }

  /// <summary>
  /// Two-column foreign key: EF resolves the reference only when both AMALMArbeitsstaetteID and
  /// AMALMArbeitsstaetteDetailID are set. The names must stay in the target key's order.
  /// </summary>
  [XmlIgnore]
  [ForeignKey(nameof(AMALMArbeitsstaetteID) + ", " + nameof(AMALMArbeitsstaetteDetailID))]
  public virtual AMAMOLOMandantArbeitsstaetteDetail MandantArbeitsstaetteDetail { get; set; }
  #endregion

  #region ##########         Vorschuss

  /// <summary>
  /// Precision(18, 2) allows 16 digits before the point and two after, so a balance such as
  /// 1234.567 cannot be kept to three places.
  /// </summary>
  [Column(nameof(AMALMVorschussSaldo))]
  [Precision(18, 2)]
  public decimal? AMALMVorschussSaldo { get; set; }
  #endregion

  #region ##########         QST

  [Column(nameof(AMALMQSTPlichtig))]
  public bool AMALMQSTPlichtig { get; set; }

  /// <summary>
  /// Column(TypeName = "int")
  /// </summary>
  [Column(nameof(AMALMQSTAnzahlEffArbeitstage), TypeName = "int")]
  public int? AMALMQSTAnzahlEffArbeitstage { get; set; }

  /// <summary>
  /// Column(TypeName = "int")
  /// </summary>
  [Column(nameof(AMALMQSTAnzahlMaxArbeitstage), TypeName = "int")]
  public int? AMALMQSTAnzahlMaxArbeitstage { get; set; }

  /// <summary>
  /// Held as a double, so arithmetic on this rate is binary floating point, unlike the decimal
  /// advance balance above.
  /// </summary>
  [Column(nameof(AMALMQSTLetzterSatzInProzent))]
  public double? AMALMQSTLetzterSatzInProzent { get; set; }

  /// <summary>
  /// Column(TypeName = "int")
  /// </summary>
  [Column(nameof(AMALMQSTLeistungsanspruchNachAustrittTyp), TypeName = "int")]
  public int? AMALMQSTLeistungsanspruchNachAustrittTyp { get; set; }

  /// <summary>
  /// Column("AMAMQQSTID")
  /// </summary>
  [Column(nameof(AMAMQQSTID), TypeName = "int")]
  public int? AMAMQQSTID { get; set; }

  /// <summary>
  /// Shares AMAMIMitarbeiterID with the primary key, so the QST record is found by this employee
  /// plus AMAMQQSTID. A null AMAMQQSTID leaves the reference empty, and changing the employee id
  /// moves this reference too.
  /// </summary>
  [XmlIgnore]
  [ForeignKey(nameof(AMAMIMitarbeiterID) + ", " + nameof(AMAMQQSTID))]
  public virtual AMAMOLOMitarbeiterQST MitarbeiterQST { get; set; }
  #endregion

  /// <summary>
  /// Creator and changer entries are capped at 20 characters; the dates beside them stay null until
  /// code outside this class sets them.
  /// </summary>
  [MaxLength(20)]
  [Column(nameof(AHIErsteller), TypeName = "nvarchar")]
  public string AHIErsteller { get; set; }
  [Column(nameof(AHIErstellDatum))]
  public DateTime? AHIErstellDatum { get; set; }
  [MaxLength(20)]
  [Column(nameof(AHIAenderer), TypeName = "nvarchar")]
  public string AHIAenderer { get; set; }
  [Column(nameof(AHIAenderungsDatum))]
  public DateTime? AHIAenderungsDatum { get; set; }

  #endregion

  #region ####################################################           Properties (Transient)

  /// <summary>
  /// NotMapped means it is never read from or written to the table, and XmlIgnore keeps it out of
  /// XML. It is null on a new or freshly loaded object until code fills it.
  /// </summary>
  [XmlIgnore]
  [NotMapped]
  public virtual ASYMOStrukGemeinde QSTGemeinde { get; set; }

 #endregion

  #region ####################################################           Methods

  /// <summary>
  /// Shallow copy: value fields and keys are duplicated, but navigation objects such as
  /// LohndatenKopf are shared with the original. The cast throws InvalidCastException when TItem is
  /// not this class or one of its bases or interfaces. Because the keys match, EF Core will not
  /// track the copy and the original in the same context.
  /// </summary>
  public TItem Clone<TItem>() => (TItem)this.MemberwiseClone();
  /// <summary>
  /// Hands this object and the requested type to AOUtilities.CloneObject and returns its result
  /// unchanged.
  /// </summary>
  public TItem DeepClone<TItem>() => AOUtilities.CloneObject<TItem>(this);

  #endregion
 }
}
