/*
 * Maps one row of the AMALOLohndatenBasenNachAustritt table. It uses the same five-part key shape
 * and the same Lohnart and Versicherung links as AMAMOLOLohndatenBasen. The row also carries a QST
 * entitlement type, stored as an int whose known values are named by the nested enum. Six amounts
 * (Basis, Lohn, periodic and aperiodic SB Lohn, Satzbestimmend Lohn, Abzug) each repeat in four
 * groups: VJ, LJ, Korrektur and Relevant. A Versicherung period with from and to dates, a day
 * count and an exception flag completes the row. Navigation properties are excluded from XML, and
 * Clone and DeepClone fulfil IAOCloneable.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;
using System;
using Microsoft.EntityFrameworkCore;

namespace GalneLor.Model
{
    [Serializable]
    [Table(TABELLENNAME)]
    public class AMAMOLOLohndatenBasenNachAustritt : IAOCloneable
    {
        public const string TABELLENNAME = "AMALOLohndatenBasenNachAustritt";

        /// <summary>
        /// Several names share the values 10 and 20. Enum.ToString or Enum.GetName on such a value
        /// may therefore return any of its names, so compare by numeric value and never by the name
        /// text.
        /// </summary>
        public enum AMAMOEnumQSTLeistungsanspruchNachAustrittTyp
        {
            /// <summary>
            /// Zero is a defined value, and it is different from a null in the nullable column that
            /// stores these numbers.
            /// </summary>
            NichtDefiniert = 0,

            LeistungsanspruchMitAustritt = 10,

            LeistungsanspruchNachAustritt = 20,

            // Names the payroll run reads for the same stored numbers (AMALMQSTLeistungsanspruch-
            // NachAustrittTyp, also compared as raw 10/20): 10 computes the deduction with the
            // previous year's entitlement, 20 without it and takes no extra deduction.
            None = NichtDefiniert,
            MitVorjahr = LeistungsanspruchMitAustritt,
            AbzugBerechnen = LeistungsanspruchMitAustritt,
            NachAustrittManuelleBerechnung1510 = LeistungsanspruchMitAustritt,
            OhneVorjahr = LeistungsanspruchNachAustritt,
            KeinAbzug = LeistungsanspruchNachAustritt,
            NachAustrittSummiert20Tage = LeistungsanspruchNachAustritt,
        }
 
        /// <summary>
        /// All key parts start at 0 and must be set before saving, because the database generates
        /// none of them. Every amount, the type, the period dates and the day count start null,
        /// meaning no value rather than 0. The exception flag starts false.
        /// </summary>
        public AMAMOLOLohndatenBasenNachAustritt()
        {
            AMAKJJahr = 0;
            AMAAPPeriodeID= 0;
            AMALKLaufNr = 0;
            AMAMIMitarbeiterID = 0;
            AMALNBasenLaufNr = 0;
            AMALALohnartNr = 0;
            AMAVEVersicherungID = null;
            AMAVEDVersicherungDetailID = null;
            AMALBUVGVersicherungsumfang = null;
            AMALBQSTLeistungsanspruchNachAustrittTyp = null;
            AMALNBetragBasisVJ = null;
            AMALNBetragLohnVJ = null;
            AMALNQSTSBLohnPeriodischVJ = null;
            AMALNQSTSBLohnAperiodischVJ = null;
            AMALNQSTSatzbestimmendLohnVJ = null;
            AMALNQSTAbzugVJ = null;
            AMALNBetragBasisLJ = null;
            AMALNBetragLohnLJ = null;
            AMALNQSTSBLohnPeriodsichLJ = null;
            AMALNQSTSBLohnAperiodsichLJ = null;
            AMALNQSTSatzbestimmendLohnLJ = null;
            AMALNQSTAbzugLJ = null;
            AMALNBetragBasisKorrektur = null;
            AMALNBetragLohnKorrektur = null;
            AMALNQSTSBLohnPeriodischKorrektur = null;
            AMALNQSTSBLohnAperiodischKorrektur = null;
            AMALNQSTSatzbestimmendLohnKorrektur = null;
            AMALNQSTAbzugKorrektur = null;
            AMALNBetragBasisRelevant = null;
            AMALNBetragLohnRelevant = null;
            AMALNQSTSBLohnPeriodischRelevant = null;
            AMALNQSTSBLohnAperiodischRelevant = null;
            AMALNQSTSatzbestimmendLohnRelevant = null;
            AMALNQSTAbzugRelevant = null;
            AMALNVersicherungsPeriodeVon = null;
            AMALNVersicherungsPeriodeBis = null;
            AMALNVersicherungsPeriodeTage = null;
            AMALNVersicherungsTageAusnahme = false;
            LohndatenMitarbeiter = null;
            Lohnart = null;
            Versicherung = null;
            VersicherungDetail = null;
            AHIErsteller = string.Empty;
            AHIErstellDatum = null;
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = null;
        }


        //Primary Key:  AMAKJJahr, AMAAPPeriodeID, AMALKLaufNr, AMAMIMitarbeiterID, AMALNBasenLaufNr

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAKJJahr", Order = 1, TypeName = "int")]
        public int AMAKJJahr {get; set;}

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAAPPeriodeID", Order = 2, TypeName = "int")]
        public int AMAAPPeriodeID {get; set;}

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMALKLaufNr", Order = 3, TypeName = "int")]
        public int AMALKLaufNr {get; set;}

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAMIMitarbeiterID", Order = 4, TypeName = "int")]
        public int AMAMIMitarbeiterID {get; set;}

        /// <summary>
        /// The first four key parts also form the required foreign key to the parent row.
        /// AMALNBasenLaufNr alone tells apart the rows under one parent.
        /// </summary>
        [XmlIgnore]
        [ForeignKey("AMAKJJahr, AMAAPPeriodeID, AMALKLaufNr, AMAMIMitarbeiterID")]
        public virtual AMAMOLOLohndatenMitarbeiter LohndatenMitarbeiter { get; set; }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMALNBasenLaufNr", Order = 5, TypeName = "int")]
        public int AMALNBasenLaufNr { get; set; }


        /// <summary>
        /// This is non-nullable, so every row names a Lohnart of the same AMAKJJahr.
        /// </summary>
        [Column("AMALALohnartNr", TypeName = "int")]
        public int AMALALohnartNr { get; set; }

        [XmlIgnore]
        [ForeignKey("AMAKJJahr, AMALALohnartNr")]
        public virtual AMAMOLOLohnart Lohnart { get; set; }


        /// <summary>
        /// Nullable, so a row may have no Versicherung. In that case VersicherungDetail cannot
        /// resolve either, because its key includes this ID.
        /// </summary>
        [Column("AMAVEVersicherungID", TypeName = "int")]
        public int? AMAVEVersicherungID { get; set; }

        [XmlIgnore]
        [ForeignKey("AMAKJJahr, AMAVEVersicherungID")]
        public virtual AMAMOLOVersicherung Versicherung { get; set; }

        [Column("AMAVEDVersicherungDetailID", TypeName = "int")]
        public int? AMAVEDVersicherungDetailID { get; set; }

        [XmlIgnore]
        [ForeignKey("AMAKJJahr, AMAVEVersicherungID, AMAVEDVersicherungDetailID")]
        public virtual AMAMOLOVersicherungDetail VersicherungDetail { get; set; }

        [Column("AMALBUVGVersicherungsumfang")]
        public int? AMALBUVGVersicherungsumfang { get; set; }

        /// <summary>
        /// This is a plain int? rather than the nested enum. A cast is needed to use the names, and
        /// the column accepts numbers other than 0, 10 and 20. Null means no type is stored, which
        /// is separate from NichtDefiniert (0).
        /// </summary>
        [Column("AMALBQSTLeistungsanspruchNachAustrittTyp", TypeName = "int")]
        public int? AMALBQSTLeistungsanspruchNachAustrittTyp { get; set; }

        /// <summary>
        /// This is the first of the VJ group. All 24 amount columns below are decimal(18,2), so
        /// they allow up to 16 digits before the point and two after, and they are nullable so that
        /// null stays distinct from 0.
        /// </summary>
        [Column("AMALNBetragBasisVJ")]
        [Precision(18, 2)]
        public decimal? AMALNBetragBasisVJ { get; set; }

        [Column("AMALNBetragLohnVJ")]
        [Precision(18, 2)]
        public decimal? AMALNBetragLohnVJ { get; set; }

        [Column("AMALNQSTSBLohnPeriodischVJ")]
        [Precision(18, 2)]
        public decimal? AMALNQSTSBLohnPeriodischVJ { get; set; }

        [Column("AMALNQSTSBLohnAperiodischVJ")]
        [Precision(18, 2)]
        public decimal? AMALNQSTSBLohnAperiodischVJ { get; set; }

        [Column("AMALNQSTSatzbestimmendLohnVJ")]
        [Precision(18, 2)]
        public decimal? AMALNQSTSatzbestimmendLohnVJ { get; set; }

        [Column("AMALNQSTAbzugVJ")]
        [Precision(18, 2)]
        public decimal? AMALNQSTAbzugVJ { get; set; }


        /// <summary>
        /// The LJ group repeats the same six amounts. Nothing in this class computes one group from
        /// another.
        /// </summary>
        [Column("AMALNBetragBasisLJ")]
        [Precision(18, 2)]
        public decimal? AMALNBetragBasisLJ { get; set; }

        [Column("AMALNBetragLohnLJ")]
        [Precision(18, 2)]
        public decimal? AMALNBetragLohnLJ { get; set; }

        /// <summary>
        /// Column names are matched exactly as written. The two LJ SB Lohn columns are spelled
        /// Periodsich, and renaming them requires the same change in the table.
        /// </summary>
        [Column("AMALNQSTSBLohnPeriodsichLJ")]
        [Precision(18, 2)]
        public decimal? AMALNQSTSBLohnPeriodsichLJ { get; set; }

        [Column("AMALNQSTSBLohnAperiodsichLJ")]
        [Precision(18, 2)]
        public decimal? AMALNQSTSBLohnAperiodsichLJ { get; set; }

        [Column("AMALNQSTSatzbestimmendLohnLJ")]
        [Precision(18, 2)]
        public decimal? AMALNQSTSatzbestimmendLohnLJ { get; set; }

        [Column("AMALNQSTAbzugLJ")]
        [Precision(18, 2)]
        public decimal? AMALNQSTAbzugLJ { get; set; }

        /// <summary>
        /// The Korrektur group holds the same six amounts as VJ and LJ, each stored independently.
        /// </summary>
        [Column("AMALNBetragBasisKorrektur")]
        [Precision(18, 2)]
        public decimal? AMALNBetragBasisKorrektur { get; set; }

        [Column("AMALNBetragLohnKorrektur")]
        [Precision(18, 2)]
        public decimal? AMALNBetragLohnKorrektur { get; set; }

        [Column("AMALNQSTSBLohnPeriodischKorrektur")]
        [Precision(18, 2)]
        public decimal? AMALNQSTSBLohnPeriodischKorrektur { get; set; }

        [Column("AMALNQSTSBLohnAperiodischKorrektur")]
        [Precision(18, 2)]
        public decimal? AMALNQSTSBLohnAperiodischKorrektur { get; set; }

        [Column("AMALNQSTSatzbestimmendLohnKorrektur")]
        [Precision(18, 2)]
        public decimal? AMALNQSTSatzbestimmendLohnKorrektur { get; set; }

        [Column("AMALNQSTAbzugKorrektur")]
        [Precision(18, 2)]
        public decimal? AMALNQSTAbzugKorrektur { get; set; }


        /// <summary>
        /// The Relevant group is stored as its own columns. This class does not derive it from the
        /// VJ, LJ or Korrektur values.
        /// </summary>
        [Column("AMALNBetragBasisRelevant")]
        [Precision(18, 2)]
        public decimal? AMALNBetragBasisRelevant { get; set; }

        [Column("AMALNBetragLohnRelevant")]
        [Precision(18, 2)]
        public decimal? AMALNBetragLohnRelevant { get; set; }

        [Column("AMALNQSTSBLohnPeriodischRelevant")]
        [Precision(18, 2)]
        public decimal? AMALNQSTSBLohnPeriodischRelevant { get; set; }

        [Column("AMALNQSTSBLohnAperiodischRelevant")]
        [Precision(18, 2)]
        public decimal? AMALNQSTSBLohnAperiodischRelevant { get; set; }

        [Column("AMALNQSTSatzbestimmendLohnRelevant")]
        [Precision(18, 2)]
        public decimal? AMALNQSTSatzbestimmendLohnRelevant { get; set; }

        [Column("AMALNQSTAbzugRelevant")]
        [Precision(18, 2)]
        public decimal? AMALNQSTAbzugRelevant { get; set; }


        /// <summary>
        /// Von and Bis are nullable dates. Nothing here derives AMALNVersicherungsPeriodeTage from
        /// them, so changing a date leaves the stored day count as it was.
        /// </summary>
        [Column("AMALNVersicherungsPeriodeVon")]
        public DateTime? AMALNVersicherungsPeriodeVon { get; set; }

        [Column("AMALNVersicherungsPeriodeBis")]
        public DateTime? AMALNVersicherungsPeriodeBis { get; set; }

        [Column("AMALNVersicherungsPeriodeTage")]
        public int? AMALNVersicherungsPeriodeTage { get; set; }

        /// <summary>
        /// This is the only non-key, non-nullable flag in the row, so it always stores true or
        /// false. The constructor starts it false.
        /// </summary>
        [Column("AMALNVersicherungsTageAusnahme")]
        public bool AMALNVersicherungsTageAusnahme { get; set; }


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

        /// <summary>
        /// MemberwiseClone copies every amount and date value, but it shares the four navigation
        /// references with the original. The cast throws InvalidCastException if TItem is not
        /// compatible with this type.
        /// </summary>
        public TItem Clone<TItem>()
        {
            return (TItem) MemberwiseClone();
        }

        public TItem DeepClone<TItem>()
        {
            return AOUtilities.CloneObject<TItem>(this);
        }
    }
}
