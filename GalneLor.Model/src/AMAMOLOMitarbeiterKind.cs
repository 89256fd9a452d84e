/*
 * Records one child of an employee, keyed by employee and child number, with personal data, the
 * family relation, and the periods and amounts for child and education allowances. Sex, relation
 * and allowance modes are int columns that are read through the nested enums. The constructor sets
 * defaults for a new child. The non-mapped properties carry lookup objects and display text that
 * are neither stored nor XML-serialized. Cloning works as in the payout entity: shallow by
 * MemberwiseClone, deep through the shared utility.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using System.Xml.Serialization;

namespace GalneLor.Model {
	[Serializable]
	[Table(AMAMOLOMitarbeiterKind.TABELLENNAME)]
	public class AMAMOLOMitarbeiterKind : IAOCloneable {
		public const string TABELLENNAME = "AMALOMitarbeiterKind";

		#region Enums
		public enum AMAMOEnumGeschlecht { NichtDefiniert, Maennlich, Weiblich }
		/// <summary>
		/// Combined list used by the constructor for AMAMKFamilienstatus: female relations take 1
		/// to 5 and male ones 6 to 10.
		/// </summary>
		public enum AMAMOEnumFamilienstatus { NichtDefiniert, Mutter, Stiefmutter, Pflegemutter, Schwester, Grossmutter, Vater, Stiefvater, Pflegevater, Bruder, Grossvater }
		/// <summary>
		/// The per-sex lists restart at 1, so their numbers do not match the combined enum: Vater
		/// is 6 there but 1 here, and casting 1 back to AMAMOEnumFamilienstatus gives Mutter.
		/// Converting between them has to go by name, not by number.
		/// </summary>
		public enum AMAMOEnumFamilienstatusMaennlich { NichtDefiniert, Vater, Stiefvater, Pflegevater, Bruder, Grossvater }
		public enum AMAMOEnumFamilienstatusWeiblich { NichtDefiniert, Mutter, Stiefmutter, Pflegemutter, Schwester, Grossmutter }
		/// <summary>
		/// VolleZulage=1, FixerBetrag=2; the constructor picks VolleZulage for both the child and
		/// the education allowance.
		/// </summary>
		public enum AMAMOEnumKinderZulagenModus { NichtDefiniert, VolleZulage, FixerBetrag }
		#endregion

		/// <summary>
		/// A new child starts with unknown sex and relation, full allowances with value 0.00 and no
		/// processing block.
		/// </summary>
		public AMAMOLOMitarbeiterKind() {
			this.AMAMIMitarbeiterID = 0;
			this.AMAMKKindID = 0;
			this.AMAMKName = string.Empty;
			this.AMAMKVorname = string.Empty;
			this.AMAMKGeschlecht = (int)AMAMOEnumGeschlecht.NichtDefiniert;
			// The birth date and all allowance start and end dates begin as null, meaning not yet
			// set.
			this.AMAMKGeburtsdatum = null;
			// AMAMKStaatsangehoerigkeitCD is not assigned in this constructor, so a new child
			// holds null there while the other text fields start empty.
			this.AMAMKSozialversicherungsNr = string.Empty;
			this.AMAMKVersicherungsNrUnbekannt = false;
			this.AMAMKWohnkantonCD = string.Empty;
			this.AMAMKFamilienstatus = (int)AMAMOEnumFamilienstatus.NichtDefiniert;
			this.AMAMKZulageModus = (int)AMAMOEnumKinderZulagenModus.VolleZulage;
			this.AMAMKZulageModusAusbildung = (int)AMAMOEnumKinderZulagenModus.VolleZulage;
			this.AMAMKZulageWert = 0.00M;
			this.AMAMKZulageWertAusbildung = 0.00M;
			this.AMAMKVerarbeitungssperre = false;
			this.AMAMKKinderZulagenStart = null;
			this.AMAMKKinderZulagenEnde = null;
			this.AMAMKAusbildungsZulagenStart = null;
			this.AMAMKAusbildungsZulagenEnde = null;
			this.AHIErsteller = string.Empty;
			this.AHIErstellDatum = null;
			this.AHIAenderer = string.Empty;
			this.AHIAenderungsDatum = null;
		}

		#region Felder (gemappt)

		/// <summary>
		/// Owning employee's ID, first key part; the caller assigns it because the database does
		/// not generate it.
		/// </summary>
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		[Column("AMAMIMitarbeiterID", TypeName = "int", Order = 1)]
		public int AMAMIMitarbeiterID { get; set; }

		[XmlIgnore]
		[ForeignKey(nameof(AMAMIMitarbeiterID))]
		public virtual AMAMOLOMitarbeiter Mitarbeiter { get; set; }

		/// <summary>
		/// Second key part, not generated: it must be unique within one employee, and the
		/// constructor leaves it at 0.
		/// </summary>
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		[Column("AMAMKKindID", TypeName = "int", Order = 2)]
		public int AMAMKKindID { get; set; }

		[MaxLength(50)]
		[Column("AMAMKName", TypeName = "nvarchar")]
		public string AMAMKName { get; set; }

		[MaxLength(50)]
		[Column("AMAMKVorname", TypeName = "nvarchar")]
		public string AMAMKVorname { get; set; }

		[Column("AMAMKGeburtsdatum")]
		public DateTime? AMAMKGeburtsdatum { get; set; }

		[Column("AMAMKGeschlecht", TypeName = "int")]
		public int AMAMKGeschlecht { get; set; }

		/// <summary>
		/// Limited to two characters, like the canton code below.
		/// </summary>
		[MaxLength(2)]
		[Column("AMAMKStaatsangehoerigkeitCD", TypeName = "nvarchar")]
		public string AMAMKStaatsangehoerigkeitCD { get; set; }

		[MaxLength(20)]
		[Column("AMAMKSozialversicherungsNr", TypeName = "nvarchar")]
		public string AMAMKSozialversicherungsNr { get; set; }

		[Column("AMAMKVersicherungsNrUnbekannt")]
		public bool AMAMKVersicherungsNrUnbekannt { get; set; }

		[MaxLength(2)]
		[Column("AMAMKWohnkantonCD", TypeName = "nvarchar")]
		public string AMAMKWohnkantonCD { get; set; }

		[Column("AMAMKFamilienstatus", TypeName = "int")]
		public int AMAMKFamilienstatus { get; set; }

		[Column("AMAMKVerarbeitungssperre")]
		public bool AMAMKVerarbeitungssperre { get; set; }

		[Column("AMAMKKinderZulagenStart")]
		public DateTime? AMAMKKinderZulagenStart { get; set; }

		[Column("AMAMKKinderZulagenEnde")]
		public DateTime? AMAMKKinderZulagenEnde { get; set; }

		[Column("AMAMKAusbildungsZulagenStart")]
		public DateTime? AMAMKAusbildungsZulagenStart { get; set; }

		[Column("AMAMKAusbildungsZulagenEnde")]
		public DateTime? AMAMKAusbildungsZulagenEnde { get; set; }

		/// <summary>
		/// The child allowance mode and amount cannot be null, but the education pair can. Rows
		/// read back may therefore hold null there, even though the constructor sets VolleZulage
		/// and 0.00.
		/// </summary>
		[Column("AMAMKZulageModus", TypeName = "int")]
		public int AMAMKZulageModus { get; set; }

		/// <summary>
		/// Precision(18, 2) keeps two decimals, with up to 16 digits before the point.
		/// </summary>
		[Column("AMAMKZulageWert")]
		[Precision(18, 2)]
		public decimal AMAMKZulageWert { get; set; }

		[Column("AMAMKZulageModusAusbildung", TypeName = "int")]
		public int? AMAMKZulageModusAusbildung { get; set; }

		[Column("AMAMKZulageWertAusbildung")]
		[Precision(18, 2)]
		public decimal? AMAMKZulageWertAusbildung { get; set; }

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
		/// Not mapped: EF neither loads nor saves these lookup objects, and the constructor leaves
		/// them null until other code assigns them.
		/// </summary>
		[XmlIgnore]
		[NotMapped]
		public virtual ASYMOStaaten ASYMOStaat { get; set; }

		[XmlIgnore]
		[NotMapped]
		public virtual ASYMOKantone ASYMOWohnkanton { get; set; }

		[XmlIgnore]
		[NotMapped]
		public virtual AMAMOLOMitarbeiterQSTKind MitarbeiterQSTKind { get; set; }

		/// <summary>
		/// Text for the two allowance modes; not stored, and null until set, since the constructor
		/// does not touch it.
		/// </summary>
		[XmlIgnore]
		[NotMapped]
		public virtual string MitarbeiterKindModusKinderZulage { get; set; }

		[XmlIgnore]
		[NotMapped]
		public virtual string MitarbeiterKindModusAusbildungsZulage { get; set; }

		#endregion

		#region Interface IAOCloneable
		/// <summary>
		/// Shallow copy: strings and the Mitarbeiter and lookup references are shared with the
		/// original. An incompatible TItem makes the cast throw InvalidCastException.
		/// </summary>
		public TItem Clone<TItem>() => (TItem)MemberwiseClone();
		public TItem DeepClone<TItem>() => AOUtilities.CloneObject<TItem>(this);
		#endregion
	}
}
