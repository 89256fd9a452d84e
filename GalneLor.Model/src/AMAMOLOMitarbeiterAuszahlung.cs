/*
 * Describes one way an employee's pay is paid out, as a row keyed by employee and payout number.
 * Each row holds the payment method, the IBAN or account and bank details, a fee rule, an optional
 * beneficiary address and a distribution mode with its percentage or fixed amount. Enum-valued
 * fields are stored as plain int columns, so readers cast them back to the nested enums. The
 * constructor gives every new row a complete default set, and the two clone methods copy it either
 * shallowly or through the shared utility.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using System.Xml.Serialization;

namespace GalneLor.Model {
	[Serializable]
	[Table(AMAMOLOMitarbeiterAuszahlung.TABELLENNAME)]
	public class AMAMOLOMitarbeiterAuszahlung : IAOCloneable {
		/// <summary>
		/// Referenced by the Table attribute, so this constant alone decides which database table
		/// the entity maps to.
		/// </summary>
		public const string TABELLENNAME = "AMALOMitarbeiterAuszahlung";

		#region Enums
		/// <summary>
		/// Values 0 to 4 are the stored codes, and the screen names below are aliases sharing those
		/// numbers: Konto, SontigesAusland and Konto_mit_SWIFT_IBAN_USA all store 3, and ToString
		/// on 3 may return any one of those three names.
		/// </summary>
		public enum AMAMOEnumAuszahlungsTyp { NichtDefiniert, IBANInland, IBANAusland, SontigesAusland, Bar,
			// Name the payroll data screen reads for an account with number and BIC (other than by IBAN).
			Konto = SontigesAusland,
			// Names the payouts screen reads: IBAN in Switzerland, IBAN in a foreign currency, account with SWIFT (IBAN/USA), cash only.
			IBAN_In_CH = IBANInland, IBAN_In_fremde_Waehrung = IBANAusland, Konto_mit_SWIFT_IBAN_USA = SontigesAusland, NurBar = Bar,
			// A payment way kept for advances only (the payouts screen leaves its payouts out of the
			// finished list); appended after the stored values.
			Vorschuss = 5 }
		/// <summary>
		/// Stored in AMAMAGebuehrenRegelung; 0 means unset, and the constructor picks
		/// Gebuehrenteilung (1).
		/// </summary>
		public enum AMAMOEnumGebuehrenregelung { NichtDefiniert, Gebuehrenteilung, ZuLastenAuftraggeber, ZuLastenBeguenstigter }
		/// <summary>
		/// Prozent=1, FixerBetrag=2, Rest=3; a new payout takes Rest (3).
		/// </summary>
		public enum AMAMOEnumVerteilmodus { NichtDefiniert, Prozent, FixerBetrag, Rest }
		#endregion

		/// <summary>
		/// A new payout starts active as an inland IBAN payout with shared fees and the employee's
		/// own address. Enum defaults are cast to int because their columns are int.
		/// </summary>
		public AMAMOLOMitarbeiterAuszahlung() {
			this.AMAMIMitarbeiterID = 0;
			this.AMAMAAuszahlungsID = 0;
			this.AMAMASort = 0;
			this.AMAMAStatusAktiv = true;
			this.AMAMAAuszahlungsTyp = (int)AMAMOEnumAuszahlungsTyp.IBANInland;
			this.AMAMALandCD = string.Empty;
			this.AMAMAIBAN = string.Empty;
			this.AMAMAKontoNr = string.Empty;
			this.AMAMASWIFTAdresse = string.Empty;
			this.AMAMABankName = string.Empty;
			this.AMAMABankLandPlzOrt = string.Empty;
			this.AMAMAWrgISOCode = string.Empty;
			this.AMAMAGebuehrenRegelung = (int)AMAMOEnumGebuehrenregelung.Gebuehrenteilung;
			this.AMAMAAdresseVonMitarbeiter = true;
			this.AMAMABeguenstigteName = string.Empty;
			this.AMAMABeguenstigteZusatz = string.Empty;
			this.AMAMABeguenstigteStrasse = string.Empty;
			this.AMAMABeguenstigtePlz = string.Empty;
			this.AMAMABeguenstigteOrt = string.Empty;
			// Unlike the other nullable fields, which start as null, this number starts at 0.
			this.AMAMABeguenstigteOrdnungsNrPlz = 0;
			this.AMAMABeguenstigteLandCD = string.Empty;
			this.AMAMAMitteilungEmpfaenger = string.Empty;
			this.AMAMAHinweisLohnabrechung = string.Empty;
			// default on an int?, double?, decimal? or DateTime? is null, so a new payout has no
			// linked account, no percentage, no fixed amount and no audit dates.
			this.AMAFIKID = default;
			this.FinanzInstitutKonto = null;
			this.AMAMAQuittungszeile = false;
			this.AMAMAQuittungszeileText = string.Empty;
			this.AMAMAVerteilmodus = (int)AMAMOEnumVerteilmodus.Rest;
			this.AMAMAProzentWert = default;
			this.AMAMAFixerBetrag = default;
			this.AHIErsteller = string.Empty;
			this.AHIErstellDatum = default;
			this.AHIAenderer = string.Empty;
			this.AHIAenderungsDatum = default;
			this.DisplayText = string.Empty;
		}

		#region Felder (gemappt)

		/// <summary>
		/// First part of the two-column key. The database does not generate it, so the caller sets
		/// it to the owning employee's ID.
		/// </summary>
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		[Column("AMAMIMitarbeiterID", TypeName = "int", Order = 1)]
		public int AMAMIMitarbeiterID { get; set; }

		/// <summary>
		/// XmlIgnore keeps XML serialization from following this reference into the employee
		/// object; the link itself runs through AMAMIMitarbeiterID.
		/// </summary>
		[XmlIgnore]
		[ForeignKey(nameof(AMAMIMitarbeiterID))]
		public virtual AMAMOLOMitarbeiter Mitarbeiter { get; set; }

		/// <summary>
		/// Second key part, also not generated: the caller must pick a number that is unique within
		/// the employee before saving, because the constructor leaves it at 0.
		/// </summary>
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		[Column("AMAMAAuszahlungsID", TypeName = "int", Order = 2)]
		public int AMAMAAuszahlungsID { get; set; }

		[Column("AMAMASort", TypeName = "int")]
		public int AMAMASort { get; set; }

		[Column("AMAMAStatusAktiv")]
		public bool AMAMAStatusAktiv { get; set; }

		/// <summary>
		/// Holds an AMAMOEnumAuszahlungsTyp value as int; an alias and its base name write the same
		/// number here.
		/// </summary>
		[Column("AMAMAAuszahlungsTyp", TypeName = "int")]
		public int AMAMAAuszahlungsTyp { get; set; }

		[MaxLength(2)]
		[Column("AMAMALandCD", TypeName = "nvarchar")]
		public string AMAMALandCD { get; set; }

		[MaxLength(40)]
		[Column("AMAMAIBAN", TypeName = "nvarchar")]
		public string AMAMAIBAN { get; set; }

		[MaxLength(50)]
		[Column("AMAMAKontoNr", TypeName = "nvarchar")]
		public string AMAMAKontoNr { get; set; }

		[MaxLength(15)]
		[Column("AMAMASWIFTAdresse", TypeName = "nvarchar")]
		public string AMAMASWIFTAdresse { get; set; }

		[MaxLength(50)]
		[Column("AMAMABankName", TypeName = "nvarchar")]
		public string AMAMABankName { get; set; }

		[MaxLength(50)]
		[Column("AMAMABankLandPlzOrt", TypeName = "nvarchar")]
		public string AMAMABankLandPlzOrt { get; set; }

		[MaxLength(3)]
		[Column("AMAMAWrgISOCode", TypeName = "nvarchar")]
		public string AMAMAWrgISOCode { get; set; }

		[Column("AMAMAGebuehrenRegelung", TypeName = "int")]
		public int AMAMAGebuehrenRegelung { get; set; }

		[Column("AMAMAAdresseVonMitarbeiter")]
		public bool AMAMAAdresseVonMitarbeiter { get; set; }

		[MaxLength(50)]
		[Column("AMAMABeguenstigteName", TypeName = "nvarchar")]
		public string AMAMABeguenstigteName { get; set; }

		[MaxLength(50)]
		[Column("AMAMABeguenstigteZusatz", TypeName = "nvarchar")]
		public string AMAMABeguenstigteZusatz { get; set; }

		[MaxLength(50)]
		[Column("AMAMABeguenstigteStrasse", TypeName = "nvarchar")]
		public string AMAMABeguenstigteStrasse { get; set; }

		[MaxLength(16)]
		[Column("AMAMABeguenstigtePlz", TypeName = "nvarchar")]
		public string AMAMABeguenstigtePlz { get; set; }

		[MaxLength(50)]
		[Column("AMAMABeguenstigteOrt", TypeName = "nvarchar")]
		public string AMAMABeguenstigteOrt { get; set; }

		[Column("AMAMABeguenstigteOrdnungsNrPlz", TypeName = "int")]
		public int? AMAMABeguenstigteOrdnungsNrPlz { get; set; }

		[MaxLength(2)]
		[Column("AMAMABeguenstigteLandCD", TypeName = "nvarchar")]
		public string AMAMABeguenstigteLandCD { get; set; }

		[MaxLength(140)]
		[Column("AMAMAMitteilungEmpfaenger", TypeName = "nvarchar")]
		public string AMAMAMitteilungEmpfaenger { get; set; }

		[MaxLength(500)]
		[Column("AMAMAHinweisLohnabrechung", TypeName = "nvarchar")]
		public string AMAMAHinweisLohnabrechung { get; set; }

		[Column("AMAFIKID", TypeName = "int")]
		public int? AMAFIKID { get; set; }

		/// <summary>
		/// Optional bank account link: while AMAFIKID is null there is no related row to load.
		/// </summary>
		[XmlIgnore]
		[ForeignKey(nameof(AMAFIKID))]
		public virtual AMAMOLOFinanzInstitutKonto FinanzInstitutKonto { get; set; }

		[Column("AMAMAQuittungszeile")]
		public bool AMAMAQuittungszeile { get; set; }

		[MaxLength(500)]
		[Column("AMAMAQuittungszeileText", TypeName = "nvarchar")]
		public string AMAMAQuittungszeileText { get; set; }

		[Column("AMAMAVerteilmodus", TypeName = "int")]
		public int AMAMAVerteilmodus { get; set; }

		[Column("AMAMAProzentWert")]
		public double? AMAMAProzentWert { get; set; }

		/// <summary>
		/// Precision(18, 2) allows at most 16 digits before the point and 2 after it, for example
		/// 1234567.89.
		/// </summary>
		[Column("AMAMAFixerBetrag")]
		[Precision(18, 2)]
		public decimal? AMAMAFixerBetrag { get; set; }

		[MaxLength(20)]
		[Column("AHIErsteller", TypeName = "nvarchar")]
		public string AHIErsteller { get; set; }

		[Column("AHIErstellDatum")]
		public DateTime? AHIErstellDatum { get; set; }

		[MaxLength(20)]
		[Column("AHIAenderer", TypeName = "nvarchar")]
		public string AHIAenderer { get; set; }

		[Column("AHIAenderungsDatum")]
		public DateTime? AHIAenderungsDatum { get; set; }
		#endregion

		#region Felder (nicht gemappt)

		/// <summary>
		/// Neither stored nor XML-serialized; it starts empty and carries only what other code puts
		/// in.
		/// </summary>
		[XmlIgnore]
		[NotMapped]
		public virtual string DisplayText { get; set; }

		#endregion

		#region Interface IAOCloneable
		/// <summary>
		/// Shallow copy: the clone shares its strings and the Mitarbeiter and FinanzInstitutKonto
		/// references with the original. The cast throws InvalidCastException when TItem is not
		/// compatible with this class.
		/// </summary>
		public TItem Clone<TItem>() => (TItem)MemberwiseClone();
		/// <summary>
		/// The deep copy is left entirely to AOUtilities.CloneObject, which receives this instance.
		/// </summary>
		public TItem DeepClone<TItem>() => AOUtilities.CloneObject<TItem>(this);
		#endregion
	}
}
