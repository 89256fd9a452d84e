/*
 * Maps one detail row of an insurance to the AMALOVersicherungDetail table for Entity Framework
 * Core. The row holds a wage band with employee and employer rates per sex, UVG rates and a code,
 * and BVG thresholds and method settings. It is keyed by the parent's year and insurance ID plus
 * its own detail ID; the first two also form the foreign key to AMAMOLOVersicherung, and the
 * database generates none of them. Method choices are stored as nullable ints read through the
 * nested enums, and BVG sub-rows hang off AMAMOListVersicherungDetailBVG.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using System.Xml.Serialization;
using Microsoft.EntityFrameworkCore;

namespace GalneLor.Model
{
	[Table("AMALOVersicherungDetail")]
	[Serializable]
	public class AMAMOLOVersicherungDetail : IAOCloneable
	{
		public const string TABELLENNAME = "AMALOVersicherungDetail";

		/// <summary>
		/// AMAVEDBVGBeitragsArt starts at 0 (NichtDefiniert), while the other BVG settings and the
		/// not-insured flag start as null, so a new row has an explicit undefined contribution
		/// kind. The wage band and the rates start at 0.
		/// </summary>
		public AMAMOLOVersicherungDetail()
		{
			AMAKJJahr = 0;
			AMAVEVersicherungID = 0;
			AMAVEDVersicherungDetailID = 0;
			AMAVEDUVGBetriebsteil = string.Empty;
			AMAVEDUVGBUVAnsatzAG = 0;
			AMAVEDUVGNBUVAnsatzAG = 0;
			AMAVEDUVGNBUVAnsatzAN = 0;
			AMAVEDCode = string.Empty;
			AMAVEDBeschreibung = string.Empty;
			AMAVEDNichtVersichert = null;
			AMAVEDLohnAb = 0;
			AMAVEDLohnBis = 0;
			AMAVEDBeitragANMann = 0;
			AMAVEDBeitragANFrau = 0;
			AMAVEDBeitragAGMann = 0;
			AMAVEDBeitragAGFrau = 0;
			AMAVEDLANr = null;
			AOSelektion = false;
			AMAVEDBVGBeitragsArt = 0;
			AMAVEDBVGEintrittsschwellePJ = null;
			AMAVEDBVGKoordinationsabzugPJ = null;
			AMAVEDBVGMinVersicherterLohnPJ = null;
			AMAVEDBVGMaxLohnPJ = null;
			AMAVEDBVGMaxLohnSicherheitsfondsPJ = null;
			AMAVEDBVGMaxVerwaltungskostenPJ = null;
			AMAVEDBVGAnteilANVomTotal = null;
			AMAVEDBVGBerechnungsmethode = null;
			AMAVEDBVGProRataMethode = null;
			AHIErsteller = string.Empty;
			AHIErstellDatum = null;
			AHIAenderer = string.Empty;
			AHIAenderungsDatum = null;
		}

		#region AMAMOLOVersicherung-Beziehung

		/// <summary>
		/// Parent insurance, joined on year and then insurance ID, in the same order as the
		/// parent's key columns.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		[ForeignKey("AMAKJJahr, AMAVEVersicherungID")]
		public virtual AMAMOLOVersicherung Versicherung { get; set; }

		[Column("AMAKJJahr", TypeName = "int", Order = 1), Key, DatabaseGenerated(DatabaseGeneratedOption.None)]
		public int AMAKJJahr { get; set; }

		[Column("AMAVEVersicherungID", TypeName = "int", Order = 2), Key, DatabaseGenerated(DatabaseGeneratedOption.None)]
		public int AMAVEVersicherungID { get; set; }

		#endregion

		/// <summary>
		/// Third key part, chosen by the caller; it only has to be unique within one insurance of
		/// one year.
		/// </summary>
		[Column("AMAVEDVersicherungDetailID", TypeName = "int", Order = 3), Key, DatabaseGenerated(DatabaseGeneratedOption.None)]
		public int AMAVEDVersicherungDetailID { get; set; }

		/// <summary>
		/// Holds at most one character.
		/// </summary>
		[Column("AMAVEDUVGBetriebsteil", TypeName = "nvarchar"), MaxLength(1)]
		public string AMAVEDUVGBetriebsteil { get; set; }

		[Column("AMAVEDUVGBUVAnsatzAG")]
		public double? AMAVEDUVGBUVAnsatzAG { get; set; }

		[Column("AMAVEDUVGNBUVAnsatzAG")]
		public double? AMAVEDUVGNBUVAnsatzAG { get; set; }

		[Column("AMAVEDUVGNBUVAnsatzAN")]
		public double? AMAVEDUVGNBUVAnsatzAN { get; set; }

		[Column("AMAVEDCode", TypeName = "nvarchar"), MaxLength(10)]
		public string AMAVEDCode { get; set; }

		[Column("AMAVEDBeschreibung", TypeName = "nvarchar"), MaxLength(100)]
		public string AMAVEDBeschreibung { get; set; }

		[System.Xml.Serialization.XmlIgnore]
		[NotMapped]
		public string DisplayText { get; set; }

		#region AMAMOEnumUVGZKTGBeitragsArt
		/// <summary>
		/// Values 0 to 3; 0 means no choice has been made.
		/// </summary>
		public enum AMAMOEnumUVGZKTGBeitragsArt
		{
			NichtDefiniert = 0,
			NichtVersichert = 1,
			AbgerechneterLohn = 2,
			FixeLohnsumme = 3
		}
		#endregion

		[Column("AMAVEDNichtVersichert")]
		public bool? AMAVEDNichtVersichert { get; set; }

		/// <summary>
		/// Band bounds as two-decimal amounts; both start at 0, so a new band runs from 0 to 0
		/// until they are set.
		/// </summary>
		[Column("AMAVEDLohnAb")]
		[Precision(18, 2)]
		public decimal? AMAVEDLohnAb { get; set; }

		[Column("AMAVEDLohnBis")]
		[Precision(18, 2)]
		public decimal? AMAVEDLohnBis { get; set; }

		/// <summary>
		/// Rates for each side and sex are kept separately as nullable doubles; null is kept apart
		/// from a rate of 0.
		/// </summary>
		[Column("AMAVEDBeitragANMann")]
		public double? AMAVEDBeitragANMann { get; set; }

		[Column("AMAVEDBeitragANFrau")]
		public double? AMAVEDBeitragANFrau { get; set; }

		[Column("AMAVEDBeitragAGMann")]
		public double? AMAVEDBeitragAGMann { get; set; }

		[Column("AMAVEDBeitragAGFrau")]
		public double? AMAVEDBeitragAGFrau { get; set; }

		[Column("AMAVEDLANr", TypeName = "int")]
		public int? AMAVEDLANr { get; set; }

		[System.Xml.Serialization.XmlIgnore]
		[NotMapped]
		public bool AOSelektion { get; set; }

		#region AMAMOEnumBVGBeitragsArt
		public enum AMAMOEnumBVGBeitragsArt
		{
			NichtDefiniert = 0,
			FixerBeitrag = 1,
			BerechneterBeitrag = 2
		}
		#endregion

		/// <summary>
		/// Nullable, so a stored null stays apart from 0 (NichtDefiniert); cast it to
		/// AMAMOEnumBVGBeitragsArt to read it.
		/// </summary>
		[Column("AMAVEDBVGBeitragsArt", TypeName = "int")]
		public int? AMAVEDBVGBeitragsArt { get; set; }

		[Column("AMAVEDBVGEintrittsschwellePJ")]
		[Precision(18, 2)]
		public decimal? AMAVEDBVGEintrittsschwellePJ { get; set; }

		[Column("AMAVEDBVGKoordinationsabzugPJ")]
		[Precision(18, 2)]
		public decimal? AMAVEDBVGKoordinationsabzugPJ { get; set; }

		[Column("AMAVEDBVGMinVersicherterLohnPJ")]
		[Precision(18, 2)]
		public decimal? AMAVEDBVGMinVersicherterLohnPJ { get; set; }

		[Column("AMAVEDBVGMaxLohnPJ")]
		[Precision(18, 2)]
		public decimal? AMAVEDBVGMaxLohnPJ { get; set; }

		[Column("AMAVEDBVGMaxLohnSicherheitsfondsPJ")]
		[Precision(18, 2)]
		public decimal? AMAVEDBVGMaxLohnSicherheitsfondsPJ { get; set; }

		[Column("AMAVEDBVGMaxVerwaltungskostenPJ")]
		[Precision(18, 2)]
		public decimal? AMAVEDBVGMaxVerwaltungskostenPJ { get; set; }

		[Column("AMAVEDBVGAnteilANVomTotal")]
		public double? AMAVEDBVGAnteilANVomTotal { get; set; }

		#region AMAMOEnumBVGBerechnungsmethode
		/// <summary>
		/// ProRata30Tage is 2 here but 1 in AMAMOEnumBVGProRataMethode, so never copy a value
		/// between the two columns by number: a stored 2 means ProRata30Tage here but
		/// ProRataEffektiveKalenderTage there.
		/// </summary>
		public enum AMAMOEnumBVGBerechnungsmethode
		{
			NichtDefiniert = 0,
			VollePraemieWennMindestaensHalberMonatAngestellt = 1,
			ProRata30Tage = 2,
			VollePraemie = 3,
			KeinePraemie = 4,
			ProRataEffektiveTage = 5
		}
		#endregion

		[Column("AMAVEDBVGBerechnungsmethode", TypeName = "int")]
		public int? AMAVEDBVGBerechnungsmethode { get; set; }

		#region AMAMOEnumBVGProRataMethode
		/// <summary>
		/// ProzentualeBerechnung shares the value 1 with ProRata30Tage, so the two compare equal
		/// and ToString on 1 may return either name.
		/// </summary>
		public enum AMAMOEnumBVGProRataMethode
		{
			NichtDefiniert = 0,
			ProRata30Tage = 1,
			ProRataEffektiveKalenderTage = 2,
			// Name the data upgrade gives the standard proportional (30-day) method.
			ProzentualeBerechnung = ProRata30Tage
		}
		#endregion

		[Column("AMAVEDBVGProRataMethode", TypeName = "int")]
		public int? AMAVEDBVGProRataMethode { get; set; }

		[Column("AHIErsteller", TypeName = "nvarchar"), MaxLength(20)]
		public string AHIErsteller { get; set; }

		[Column("AHIErstellDatum")]
		public DateTime? AHIErstellDatum { get; set; }

		[Column("AHIAenderer", TypeName = "nvarchar"), MaxLength(20)]
		public string AHIAenderer { get; set; }

		[Column("AHIAenderungsDatum")]
		public DateTime? AHIAenderungsDatum { get; set; }

		[System.Xml.Serialization.XmlIgnore]
		public virtual List<AMAMOLOVersicherungDetailBVG> AMAMOListVersicherungDetailBVG { get; set; }

		/// <summary>
		/// Not persisted; it stays null unless other code assigns an employee's insurance to it.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		[NotMapped]
		public AMAMOLOMitarbeiterVersicherung MitarbeiterVersicherung { get; set; }

		/// <summary>
		/// Shallow copy: the clone shares Versicherung, MitarbeiterVersicherung and the BVG list
		/// with the original, so changes made through the clone's list also show in the original.
		/// </summary>
		public TItem Clone<TItem>()
		{
			return (TItem)this.MemberwiseClone();
		}

		public TItem DeepClone<TItem>()
		{
			return AOUtilities.CloneObject<TItem>(this);
		}
	}
}
