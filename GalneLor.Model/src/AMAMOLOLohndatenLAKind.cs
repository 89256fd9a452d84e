using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using System.Xml.Serialization;

namespace GalneLor.Model
{
	/// <summary>
	/// Child allowance for one wage-type line. It is keyed by the five key parts of the line plus
	/// the child ID.
	/// </summary>
	[System.Serializable]
	[Table(TABELLENNAME)]

	public class AMAMOLOLohndatenLAKind : IAOCloneable
	{

		public const string TABELLENNAME = "AMALOLohndatenLAKind";


		/// <summary>
		/// The key parts start at zero and have to be set to an existing line and child before
		/// saving.
		/// </summary>
		public AMAMOLOLohndatenLAKind()
		{
			this.AMAKJJahr = 0;
			this.AMAAPPeriodeID = 0;
			this.AMALKLaufNr = 0;
			this.AMAMIMitarbeiterID = 0;
			this.AMALALohnartNr = 0;
			this.AMAMKKindID = 0;
			this.AMALKBetrag = null;
			this.AMALKZulagenStart = null;
			this.AMALKZulagenEnde = null;
			this.LohndatenLA = null;
			this.Kind = null;
			this.DisplayText = string.Empty;
		}
		

		/// <summary>
		/// Jahr der Kostenrechnung 
		/// </summary>
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		[Column("AMAKJJahr", TypeName="int", Order=1)]
		public int AMAKJJahr { get; set; }
		
		/// <summary>
		/// ID/Identifikation der Abrechnungsperiode 
		/// </summary>
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		[Column("AMAAPPeriodeID", TypeName="int", Order=2)]
		public int AMAAPPeriodeID { get; set; }
		
		/// <summary>
		/// Bezeichnet einen Lohnlauf innerhalb einer Applikationsperiode. Zu unterscheiden von der Abrechnungsperiode 
		/// </summary>
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		[Column("AMALKLaufNr", TypeName="int", Order=3)]
		public int AMALKLaufNr { get; set; }


		/// <summary>
		/// The header is reached through the first three key columns, so the row belongs to exactly
		/// one run.
		/// </summary>
		[XmlIgnore]
		[ForeignKey("AMAKJJahr, AMAAPPeriodeID, AMALKLaufNr")]
		public virtual AMAMOLOLohndatenKopf LohndatenKopf
		{
			get;
			set;
		}

		/// <summary>
		/// Eindeutige Mitarbeiter Identifikation 
		/// </summary>
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		[Column("AMAMIMitarbeiterID", TypeName="int", Order=4)]
		public int AMAMIMitarbeiterID { get; set; }


		/// <summary>
		/// The employee row of the run uses the first four key columns. This makes the row depend
		/// on an existing employee entry in the same run.
		/// </summary>
		[XmlIgnore]
		[ForeignKey("AMAKJJahr, AMAAPPeriodeID, AMALKLaufNr, AMAMIMitarbeiterID")]
		public virtual AMAMOLOLohndatenMitarbeiter LohndatenMitarbeiter
		{
			get;
			set;
		}

		/// <summary>
		/// Lohnart-Nr. vom Lohnausweis-Default/Hauptlohn definiert. ID wird - verdoppelt durch -99 (AS) oder -999 (AG) 
		/// </summary>
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		[Column("AMALALohnartNr", TypeName="int", Order=5)]
		public int AMALALohnartNr { get; set; }


		/// <summary>
		/// The full five-part key of the line is used, so the line must exist before this row is
		/// saved.
		/// </summary>
		[XmlIgnore]
		[ForeignKey("AMAKJJahr, AMAAPPeriodeID, AMALKLaufNr, AMAMIMitarbeiterID, AMALALohnartNr")]
		public virtual AMAMOLOLohndatenLA LohndatenLA
		{
			get;
			set;
		}

		/// <summary>
		/// Eindeutige ID des Kindes 
		/// </summary>
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		[Column("AMAMKKindID", TypeName="int", Order=6)]
		public int AMAMKKindID { get; set; }


		/// <summary>
		/// The child is looked up by employee and child ID without the year, so the child must
		/// belong to the same employee as this row.
		/// </summary>
		[XmlIgnore]
		[ForeignKey("AMAMIMitarbeiterID, AMAMKKindID")]
		public virtual AMAMOLOMitarbeiterKind Kind
		{
			get;
			set;
		}

						

		/// <summary>
		/// Berechneter oder manueller Zulagenbetrag in Lohnwährung bezogen auf die lohnrelavante Zulagenperiode 
		/// </summary>
		[Column("AMALKBetrag")]
		[Precision(18, 2)]
		public Nullable<decimal> AMALKBetrag { get; set; }
				

		/// <summary>
		/// Lohnzulageberechtigung von-Datum. Anfang der Lohnzulage-Berechtigung im Lohnmonat auf den die Lohnabrechnung ausgestellt wird 
		/// </summary>
		[Column("AMALKZulagenStart")]
		public Nullable<DateTime> AMALKZulagenStart { get; set; }
				

		/// <summary>
		/// Lohnzulageberechtigung bis-Datum. Ende der Lohnzulage-Berechtigung im Lohnmonat auf den die Lohnabrechnung ausgestellt wird 
		/// </summary>
		[Column("AMALKZulagenEnde")]
		public Nullable<DateTime> AMALKZulagenEnde { get; set; }


		[MaxLength(20)]
		[Column("AHIErsteller", TypeName = "nvarchar")]
		public string AHIErsteller
		{
			get;
			set;
		}

		[Column("AHIErstellDatum")]
		public Nullable<DateTime> AHIErstellDatum
		{
			get;
			set;
		}

		[MaxLength(20)]
		[Column("AHIAenderer", TypeName = "nvarchar")]
		public string AHIAenderer
		{
			get;
			set;
		}

		[Column("AHIAenderungsDatum")]
		public Nullable<DateTime> AHIAenderungsDatum
		{
			get;
			set;
		}

		/// <summary>
		/// The display text is not persisted and comes back empty after loading.
		/// </summary>
		[XmlIgnore]
		[NotMapped]
		public string DisplayText
		{
			get;
			set;
		}

		/// <summary>
		/// Shallow copy: the clone shares LohndatenLA, Kind and the other navigations with the
		/// source.
		/// </summary>
		public TItem Clone<TItem>()
		{
			return (TItem)MemberwiseClone();
		}

		public TItem DeepClone<TItem>()
		{
			return AOUtilities.CloneObject<TItem>(this);
		}

	}
}
