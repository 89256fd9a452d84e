/*
 * Maps one insurance institution of one calendar year to the AMALOVersicherung table for Entity
 * Framework Core. It holds the institution's numbers, address and contact, plus its rates, yearly
 * wage caps and wage types for each kind, and links to the year, to its detail rows and to its FAK
 * rate rows. A row is identified by the year and the insurance ID together, and the database
 * generates neither, so both must be set before the entity is added. The kind is stored as a plain
 * int whose meaning comes from the nested enum. Clone gives a shallow copy, while DeepClone leaves
 * the copying to AOUtilities.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using System.Xml.Serialization;
using Microsoft.EntityFrameworkCore;

namespace GalneLor.Model
{
	[Table("AMALOVersicherung")]
	[Serializable]
	public class AMAMOLOVersicherung : IAOCloneable
	{
		/// <summary>
		/// Holds the same name as the Table attribute above, so the two must be changed together or
		/// code using the constant will name a table this entity is not mapped to.
		/// </summary>
		public const string TABELLENNAME = "AMALOVersicherung";

		/// <summary>
		/// Sets every mapped text column to an empty string and most numbers to 0, while optional
		/// flags, wage types, the postcode order number and the audit dates start as null. The key
		/// stays 0 and 0, and the two lists are not created, so they stay null until they are
		/// loaded or assigned.
		/// </summary>
		public AMAMOLOVersicherung()
		{
			AMAKJJahr = 0;
			AMAVEVersicherungID = 0;
			AMAVEVersicherungsArt = 0;
			AMAVEMitgliedNr = string.Empty;
			AMAVESubNr = string.Empty;
			AMAVEVersichererNr = string.Empty;
			AMAVEVertragsNr = string.Empty;
			AMAVEKundenNr = string.Empty;
			AMAVEName = string.Empty;
			AMAVEZusatz = string.Empty;
			AMAVEStrasse = string.Empty;
			AMAVEPostfach = string.Empty;
			AMAVELokalitaet = string.Empty;
			AMAVEPlz = string.Empty;
			AMAVEOrt = string.Empty;
			AMAVEOrdnungsNrPlz = null;
			AMAVELandCD = string.Empty;
			this.ASYMOAdresseStaat = null;
			AMAVESachbearbeiterName = string.Empty;
			AMAVESachbearbeiterEMail = string.Empty;
			AMAVESachbearbeiterTelefon = string.Empty;
			AMAVEAHVMannAlterAb = 0;
			AMAVEAHVMannAlterBis = 0;
			AMAVEAHVFrauAlterAb = 0;
			AMAVEAHVFrauAlterBis = 0;
			AMAVEAHVFreiBetragProJahr = 0;
			AMAVEAHVBeitragAG = 0;
			AMAVEAHVBeitragAN = 0;
			AMAVEAHVLANr = null;
			AMAVEFibuKonto1 = string.Empty;
			AMAVEALVBeitragAG = 0;
			AMAVEALVBeitragAN = 0;
			AMAVEALVHoechstLohnVonProJahr = 0;
			AMAVEALVHoechstLohnBisProJahr = 0;
			AMAVEALVLANr = null;
			AMAVEALVZBeitragAktiv = null;
			AMAVEALVZObergrenzeAktiv = null;
			AMAVEALVZBeitragAG = 0;
			AMAVEALVZBeitragAN = 0;
			AMAVEALVZHoechstLohnVonProJahr = 0;
			AMAVEALVZHoechstLohnBisProJahr = 0;
			AMAVEFibuKonto2 = string.Empty;
			AMAVEALVZLANr = null;
			AMAVEUVGHoechstLohnVonProJahr = 0;
			AMAVEUVGHoechstLohnBisProJahr = 0;
			AMAVEBuchungskreis = string.Empty;
			AMAVEFAKZulageProRataBerechnen = null;
			AOSelektion = false;
			AHIErsteller = string.Empty;
			AHIErstellDatum = null;
			AHIAenderer = string.Empty;
			AHIAenderungsDatum = null;
		}

		/// <summary>
		/// Calendar year this insurance belongs to, reached through AMAKJJahr; it is left out of
		/// XML so serializing an insurance does not pull in the related year.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		[ForeignKey("AMAKJJahr")]
		public virtual AMAMOLOKalenderjahr Kalenderjahr { get; set; }

		/// <summary>
		/// First half of the key; as it is also the Kalenderjahr foreign key, it ties the row to
		/// that year's calendar-year row.
		/// </summary>
		[Column("AMAKJJahr", TypeName = "int", Order = 1), Key, DatabaseGenerated(DatabaseGeneratedOption.None)]
		public int AMAKJJahr { get; set; }

		/// <summary>
		/// Second half of the key; the database does not generate it, so the caller picks an ID
		/// that is unique within the year, and the same ID in another year is a separate row.
		/// </summary>
		[Column("AMAVEVersicherungID", TypeName = "int", Order = 2), Key, DatabaseGenerated(DatabaseGeneratedOption.None)]
		public int AMAVEVersicherungID { get; set; }

		#region AMAMOEnumVersicherungsArt
		/// <summary>
		/// Kinds numbered 0 to 9, plus 10, with many alias names that share those numbers. When
		/// several names share a value, Enum.ToString and name-based serialization may return any
		/// of them, so compare kinds by number and not by name: (AMAMOEnumVersicherungsArt)1 equals
		/// AHVALV, AHV and Krankenkassen alike.
		/// </summary>
		public enum AMAMOEnumVersicherungsArt
		{
			NichtDefiniert = 0,
			AHVALV = 1,
			FAK = 2,
			UVG = 3,
            UVGZ = 4,
			KTG = 5,
			BVG = 6,
			TAX = 7,
			STATISTIC = 8,
            QST = 9,

            // Names the database layer reads for the same kinds (same numbers).
            Krankenkassen = AHVALV,
            Pensionskassen = FAK,
            Berufsgenossenschaft = UVG,
            BVK = UVGZ,
            SVA = KTG,
            Andere = BVG,

            // Further names the payroll code reads for the same kinds (same numbers).
            AMAMOEVVAHVErsatzordnung = AHVALV, AHV = AHVALV, AHV_ALV = AHVALV, AHV_IV_EO_ALV = AHVALV, AHVAVS = AHVALV,
            AhvAgAn = AHVALV, ALV = AHVALV, Institution = AHVALV, AMAMOEnumVersicherungArtAHVALV = AHVALV,
            EnumVersicherungsArt_AHV = AHVALV,
            // The AHV compensation office (Ausgleichskasse) also runs the state FAK: its AHV wage type
            // (AMAVEAHVLANr, kept only on AHV/ALV insurances) gives the FAK contributory salary.
            LAK = AHVALV, StaatlicheFAK = AHVALV,
            AMAMOEVVFamilienausgleichskasse = FAK, FAKCAF = FAK, FamilienAusgleichsKasse = FAK,
            AMAMOEnumVersicherungArtFAK = FAK, EnumVersicherungsArt_FAK = FAK,
            AMAMOEVVUnfallversicherung = UVG, UVGLAA = UVG, VERSicherungsArtUVG = UVG, EnumVersicherungsArt_UVG = UVG,
            AMAMOEVVUnfallversicherungZusaetzlich = UVGZ, UVG_Z = UVGZ, UVGZusatz = UVGZ, UVGZLAAC = UVGZ,
            VERSichungsArtUVGZ = UVGZ, EnumVersicherungsArt_UVGZ = UVGZ,
            AMAMOEVVKrankentaggeldversicherung = KTG, KTGAMC = KTG, VERSicherungsArtKTG = KTG, EnumVersicherungsArt_KTG = KTG,
            AMAMOEVVBeruflicheVorsorge = BVG, VERSicherungsArtBVG = BVG,
            KantonaleSteuerverwaltung = TAX, Kantonssteueramt = TAX,
            BundesStatistik = STATISTIC, BundesamtStatistik = STATISTIC, BFS = STATISTIC, Statistik = STATISTIC,
            EnumVersicherungsArt_Statistik = STATISTIC,
            // PFL institutions are named by their withholding-tax canton.
            KantonaleQuellensteuerVerwaltung = QST, QuellenSteuerKanton = QST, QSTKanton = QST, QSTSchweiz = QST,
            TaxAtSource = QST, TAXATSOURCE = QST, PFL = QST, EnumVersicherungsArt_QST = QST,
            // Names the wage-after-exit page reads for the supplementary insurances.
            ZVG_UVG = UVG, ZVG_UVGZ = UVGZ, ZVG_KTG = KTG,
            // 0 selects all kinds of the year (AMADBLOVersicherung.SelectAll).
            Alle = NichtDefiniert, NaN = NichtDefiniert, AMAMOEnumVersicherungArtNichtExistent = NichtDefiniert,
            // A criminal-record-extract institution: the ELM screens skip it in the result
            // queries; no insurance here is of this kind (its own number).
            StrafregisterAuszug = 10,
		}
		#endregion

		/// <summary>
		/// Stored as an int rather than the enum, so reading it needs a cast; an unnamed value such
		/// as 11 still casts without error and simply matches no member.
		/// </summary>
		[Column("AMAVEVersicherungsArt", TypeName = "int")]
		public int AMAVEVersicherungsArt { get; set; }

		[Column("AMAVEVersichererNr", TypeName = "nvarchar"), MaxLength(20)]
		public string AMAVEVersichererNr { get; set; }

		[Column("AMAVESubNr", TypeName = "nvarchar"), MaxLength(20)]
		public string AMAVESubNr { get; set; }

		[Column("AMAVEVertragsNr", TypeName = "nvarchar"), MaxLength(20)]
		public string AMAVEVertragsNr { get; set; }

		[Column("AMAVEMitgliedNr", TypeName = "nvarchar"), MaxLength(20)]
		public string AMAVEMitgliedNr { get; set; }

		[Column("AMAVEKundenNr", TypeName = "nvarchar"), MaxLength(20)]
		public string AMAVEKundenNr { get; set; }

		[Column("AMAVEName", TypeName = "nvarchar"), MaxLength(80)]
		public string AMAVEName { get; set; }

		[Column("AMAVEZusatz", TypeName = "nvarchar"), MaxLength(50)]
		public string AMAVEZusatz { get; set; }

		[Column("AMAVEStrasse", TypeName = "nvarchar"), MaxLength(50)]
		public string AMAVEStrasse { get; set; }

		[Column("AMAVEPostfach", TypeName = "nvarchar"), MaxLength(20)]
		public string AMAVEPostfach { get; set; }

		[Column("AMAVELokalitaet", TypeName = "nvarchar"), MaxLength(20)]
		public string AMAVELokalitaet { get; set; }

		[Column("AMAVEPlz", TypeName = "nvarchar"), MaxLength(16)]
		public string AMAVEPlz { get; set; }

		[Column("AMAVEOrt", TypeName = "nvarchar"), MaxLength(50)]
		public string AMAVEOrt { get; set; }

		/// <summary>
		/// Null when no postcode order number is known; the constructor starts it at null, unlike
		/// the 0 it uses for most other numbers.
		/// </summary>
		[Column("AMAVEOrdnungsNrPlz", TypeName = "int")]
		public int? AMAVEOrdnungsNrPlz { get; set; }

		[Column("AMAVELandCD", TypeName = "nvarchar"), MaxLength(2)]
		public string AMAVELandCD { get; set; }

		/// <summary>
		/// Not stored or loaded by EF, so it stays null until other code fills it, and anything set
		/// here is gone after the row is saved and read again.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		[NotMapped]
		public virtual ASYMOPlz ASYMOAdressePlz { get; set; }

		[Column("AMAVESachbearbeiterName", TypeName = "nvarchar"), MaxLength(50)]
		public string AMAVESachbearbeiterName { get; set; }

		[Column("AMAVESachbearbeiterTelefon", TypeName = "nvarchar"), MaxLength(50)]
		public string AMAVESachbearbeiterTelefon { get; set; }

		[Column("AMAVESachbearbeiterEMail", TypeName = "nvarchar"), MaxLength(50)]
		public string AMAVESachbearbeiterEMail { get; set; }

		/// <summary>
		/// Age bounds per sex, in whole years; they are not nullable, so an unset bound reads as 0
		/// rather than null.
		/// </summary>
		[Column("AMAVEAHVMannAlterAb", TypeName = "int")]
		public int AMAVEAHVMannAlterAb { get; set; }

		[Column("AMAVEAHVMannAlterBis", TypeName = "int")]
		public int AMAVEAHVMannAlterBis { get; set; }

		[Column("AMAVEAHVFrauAlterAb", TypeName = "int")]
		public int AMAVEAHVFrauAlterAb { get; set; }

		[Column("AMAVEAHVFrauAlterBis", TypeName = "int")]
		public int AMAVEAHVFrauAlterBis { get; set; }

		/// <summary>
		/// Yearly amounts below are decimals with two places (precision 18, scale 2), while
		/// contribution rates are doubles; C# will not mix decimal and double in arithmetic without
		/// an explicit conversion.
		/// </summary>
		[Column("AMAVEAHVFreiBetragProJahr")]
		[Precision(18, 2)]
		public decimal? AMAVEAHVFreiBetragProJahr { get; set; }

		[Column("AMAVEAHVBeitragAG")]
		public double? AMAVEAHVBeitragAG { get; set; }

		[Column("AMAVEAHVBeitragAN")]
		public double? AMAVEAHVBeitragAN { get; set; }

		[Column("AMAVEAHVLANr", TypeName = "int")]
		public int? AMAVEAHVLANr { get; set; }

		[Column("AMAVEFibuKonto1", TypeName = "nvarchar"), MaxLength(10)]
		public string AMAVEFibuKonto1 { get; set; }

		[Column("AMAVEALVBeitragAG")]
		public double? AMAVEALVBeitragAG { get; set; }

		[Column("AMAVEALVBeitragAN")]
		public double? AMAVEALVBeitragAN { get; set; }

		[Column("AMAVEALVHoechstLohnVonProJahr")]
		[Precision(18, 2)]
		public decimal? AMAVEALVHoechstLohnVonProJahr { get; set; }

		[Column("AMAVEALVHoechstLohnBisProJahr")]
		[Precision(18, 2)]
		public decimal? AMAVEALVHoechstLohnBisProJahr { get; set; }

		[Column("AMAVEALVLANr", TypeName = "int")]
		public int? AMAVEALVLANr { get; set; }

		/// <summary>
		/// Three-state flags: null is kept apart from false, so readers must choose how null
		/// counts, for example with ?? false.
		/// </summary>
		[Column("AMAVEALVZBeitragAktiv")]
		public bool? AMAVEALVZBeitragAktiv { get; set; }

		[Column("AMAVEALVZObergrenzeAktiv")]
		public bool? AMAVEALVZObergrenzeAktiv { get; set; }

		[Column("AMAVEALVZBeitragAG")]
		public double? AMAVEALVZBeitragAG { get; set; }

		[Column("AMAVEALVZBeitragAN")]
		public double? AMAVEALVZBeitragAN { get; set; }

		[Column("AMAVEALVZHoechstLohnVonProJahr")]
		[Precision(18, 2)]
		public decimal? AMAVEALVZHoechstLohnVonProJahr { get; set; }

		[Column("AMAVEALVZHoechstLohnBisProJahr")]
		[Precision(18, 2)]
		public decimal? AMAVEALVZHoechstLohnBisProJahr { get; set; }

		[Column("AMAVEALVZLANr", TypeName = "int")]
		public int? AMAVEALVZLANr { get; set; }

		[Column("AMAVEFibuKonto2", TypeName = "nvarchar"), MaxLength(10)]
		public string AMAVEFibuKonto2 { get; set; }

		[Column("AMAVEUVGHoechstLohnVonProJahr")]
		[Precision(18, 2)]
		public decimal? AMAVEUVGHoechstLohnVonProJahr { get; set; }

		[Column("AMAVEUVGHoechstLohnBisProJahr")]
		[Precision(18, 2)]
		public decimal? AMAVEUVGHoechstLohnBisProJahr { get; set; }

		[Column("AMAVEBuchungskreis", TypeName = "nvarchar"), MaxLength(20)]
		public string AMAVEBuchungskreis { get; set; }

		[Column("AMAVEFAKZulageProRataBerechnen")]
		public bool? AMAVEFAKZulageProRataBerechnen { get; set; }

		[System.Xml.Serialization.XmlIgnore]
		[NotMapped]
		public string DisplayText { get; set; }

		/// <summary>
		/// The country and canton are not persisted; only AMAVELandCD is stored, and the
		/// constructor clears just the country.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		[NotMapped]
		public virtual ASYMOStaaten ASYMOAdresseStaat { get; set; }

		[System.Xml.Serialization.XmlIgnore]
		[NotMapped]
		public virtual ASYMOKantone ASYMOKanton { get; set; }

		/// <summary>
		/// Detail rows joined back on year and insurance ID; they are left out of XML, as each
		/// detail also points back to this insurance.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public virtual List<AMAMOLOVersicherungDetail> AMAMOListVersicherungDetail { get; set; }

		[System.Xml.Serialization.XmlIgnore]
		public virtual List<AMAMOLOVersicherungFAKAnsatz> AMAMOListVersicherungFAKAnsatz { get; set; }

		[Column("AHIErsteller", TypeName = "nvarchar"), MaxLength(20)]
		public string AHIErsteller { get; set; }

		[Column("AHIErstellDatum")]
		public DateTime? AHIErstellDatum { get; set; }

		[Column("AHIAenderer", TypeName = "nvarchar"), MaxLength(20)]
		public string AHIAenderer { get; set; }

		[Column("AHIAenderungsDatum")]
		public DateTime? AHIAenderungsDatum { get; set; }

		/// <summary>
		/// Selection mark kept only in memory; it starts false and is never written to the table.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		[NotMapped]
		public bool AOSelektion { get; set; }

		/// <summary>
		/// MemberwiseClone copies one level deep, so the copy shares the year, the address objects
		/// and both lists with the original, and adding a detail to the copy's list also adds it to
		/// the original's. The cast throws InvalidCastException when TItem cannot hold this class.
		/// </summary>
		public TItem Clone<TItem>()
		{
			return (TItem)this.MemberwiseClone();
		}

		/// <summary>
		/// Unlike Clone, passes the copying to AOUtilities.CloneObject, with TItem as the result
		/// type.
		/// </summary>
		public TItem DeepClone<TItem>()
		{
			return AOUtilities.CloneObject<TItem>(this);
		}
	}
}
