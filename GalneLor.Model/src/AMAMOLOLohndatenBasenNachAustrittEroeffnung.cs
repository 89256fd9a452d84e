using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using System.Xml.Serialization;

namespace GalneLor.Model
{
	/// <summary>
	/// Entity for base amounts that are reopened for an employee after leaving. The row is keyed by
	/// year, employee and a sequence number, and EF Core builds the composite key in that column
	/// order.
	/// </summary>
	[System.Serializable]
	[Table(TABELLENNAME)]

	public class AMAMOLOLohndatenBasenNachAustrittEroeffnung : IAOCloneable
	{

		public const string TABELLENNAME = "AMALOLohndatenBasenNachAustrittEroeffnung";


		/// <summary>
		/// The key parts start at zero and the amounts start null, so the caller must set them
		/// before saving. The employee ID is not reset here and keeps its int default of zero.
		/// </summary>
		public AMAMOLOLohndatenBasenNachAustrittEroeffnung()
		{
			this.AMAKJJahr = 0;
			this.AMALALohnartNr = 0;
			this.AMAVEVersicherungID = null;
			this.AMAVEDVersicherungDetailID = null;
			this.AMALEUVGVersicherungsumfang = null;
			this.AMALEEroeffungsBetragBasis = null;
			this.AMALEEroeffungsBetragLohn = null;
		}

		
		/// <summary>
		/// Jahr der Kostenrechnung 
		/// </summary>
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		[Column("AMAKJJahr", TypeName="int", Order=1)]
		public int AMAKJJahr { get; set; }
				
		/// <summary>
		/// Eindeutige Mitarbeiter Identifikation 
		/// </summary>
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		[Column("AMAMIMitarbeiterID", TypeName="int", Order=2)]
		public int AMAMIMitarbeiterID { get; set; }


		/// <summary>
		/// The reference uses the employee ID on its own, not paired with the year. XmlIgnore keeps
		/// the navigation out of XML output, so serialized copies carry only the key values.
		/// </summary>
		[XmlIgnore]
		[ForeignKey("AMAMIMitarbeiterID")]
		public virtual AMAMOLOMitarbeiter Mitarbeiter
		{
			get;
			set;
		}

		/// <summary>
		/// Identifikation der Voreröffnungsbasis 
		/// </summary>
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.None)]
		[Column("AMALEBasenEroeffnungLaufNr", TypeName="int", Order=3)]
		public int AMALEBasenEroeffnungLaufNr { get; set; }
						
		
		/// <summary>
		/// Lohnart-Nr. vom Lohnausweis-Default/Hauptlohn definiert. ID wird - verdoppelt durch -99 (AS) oder -999 (AG) 
		/// </summary>
		[Column("AMALALohnartNr", TypeName="int")]
		public int AMALALohnartNr { get; set; }


		/// <summary>
		/// This composite key shares AMAKJJahr with the primary key. A wage type is therefore
		/// always looked up within the same year as this row.
		/// </summary>
		[XmlIgnore]
		[ForeignKey("AMAKJJahr, AMALALohnartNr")]
		public virtual AMAMOLOLohnart Lohnart
		{
			get;
			set;
		}


		/// <summary>
		/// Eindeutige Identifikation einer Versicherungsgesellschaft 
		/// </summary>
		[Column("AMAVEVersicherungID", TypeName="int")]
		public Nullable<int> AMAVEVersicherungID { get; set; }


		/// <summary>
		/// The insurance reference is optional because AMAVEVersicherungID is nullable. When it is
		/// null, EF Core treats the relation as absent.
		/// </summary>
		[XmlIgnore]
		[ForeignKey("AMAKJJahr, AMAVEVersicherungID")]
		public virtual AMAMOLOVersicherung Versicherung
		{
			get;
			set;
		}

		/// <summary>
		/// Detail zu einer Versicherung, eg EO, UVG 
		/// </summary>
		[Column("AMAVEDVersicherungDetailID", TypeName="int")]
		public Nullable<int> AMAVEDVersicherungDetailID { get; set; }

		/// <summary>
		/// The detail key extends the insurance key, so a detail ID only has meaning together with
		/// a matching insurance ID for the same year.
		/// </summary>
		[XmlIgnore]
		[ForeignKey("AMAKJJahr, AMAVEVersicherungID, AMAVEDVersicherungDetailID")]
		public virtual AMAMOLOVersicherungDetail VersicherungDetail
		{
			get;
			set;
		}

						

		/// <summary>
		/// Versicherungsumfang Lohnabzug/Abrechnung Lohnanteil vom Eroeffnnungsbetrag 
		/// </summary>
		[Column("AMALEUVGVersicherungsumfang")]
		public Nullable<int> AMALEUVGVersicherungsumfang { get; set; }
				

		/// <summary>
		/// angelegte/definitive Bemessungsbasis AHV, die am Monatsende/Austritt der Lohnart - wiedereröffnen wird  
		/// </summary>
		[Column("AMALEEroeffungsBetragBasis")]
		[Precision(18, 2)]
		public Nullable<decimal> AMALEEroeffungsBetragBasis { get; set; }
				

		/// <summary>
		/// Angelegte/definitive Bemessungsbasis CO der Lohnart - am Monatsende/Austritt der Lohnart - wiedereröffnen wird  
		/// </summary>
		[Column("AMALEEroeffungsBetragLohn")]
		[Precision(18, 2)]
		public Nullable<decimal> AMALEEroeffungsBetragLohn { get; set; }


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
		/// Shallow copy: navigation properties and strings are shared with the source object.
		/// Changing a related entity through the clone also changes it for the original.
		/// </summary>
		public TItem Clone<TItem>()
		{
			return (TItem)MemberwiseClone();
		}

		/// <summary>
		/// Deep copy goes through AOUtilities.CloneObject. Members marked XmlIgnore may be handled
		/// differently there than plain columns.
		/// </summary>
		public TItem DeepClone<TItem>()
		{
			return AOUtilities.CloneObject<TItem>(this);
		}

	}

}
