/*
 * Maps one insurance assignment of an employee per year to table AMALOMitarbeiterVersicherung,
 * keyed by year, employee, insurance ID and insurance detail ID. The year belongs both to the key
 * and to the foreign key to AMAMOLOVersicherung, so the linked insurance is always that of the
 * same year. Nullable decimal columns hold fixed amounts and BVG limits at two decimal places. A
 * not-mapped FixeLohnsummePM sits beside the stored AMAMVFixeLohnsummePJ.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model
{
    [Serializable]
    [Table("AMALOMitarbeiterVersicherung")]
    public class AMAMOLOMitarbeiterVersicherung : IAOCloneable
    {
        public const string TABELLENNAME = "AMALOMitarbeiterVersicherung";



        /// <summary>
        /// Keys and insurance type start at 0. Every amount, flag and date starts null as the
        /// default of its nullable type, and the audit names start empty. FixeLohnsummePM is not
        /// assigned, so it also starts null.
        /// </summary>
        public AMAMOLOMitarbeiterVersicherung()
        {
            AMAKJJahr = 0;
            AMAMIMitarbeiterID = 0;
            AMAVEVersicherungID = 0;
            AMAVEDVersicherungDetailID = 0;
            AMAMVVersicherungsArt = 0;
            AMAMVFixeLohnsummePJ = default;
            AMAMVBVGAusnahmeGrenzwerte = default;
            AMAMVBVGFixerBetragAN = default;
            AMAMVBVGFixerBetragAG = default;
            AMAMVBVGFixerBetragDritte = default;
            AMAMVBVGEintrittsschwellePJ = default;
            AMAMVBVGKoordinationsabzugPJ = default;
            AMAMVBVGMinVersicherterLohnPJ = default;
            AMAMVBVGMaxLohnPJ = default;
            AHIErsteller = string.Empty;
            AHIErstellDatum = default;
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = default;
        }



        /// <summary>
        /// First of four key parts, all supplied by the caller rather than generated. A constructor
        /// default of 0 stays the key value unless it is replaced.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAKJJahr", Order = 1, TypeName = "int")]
        public int AMAKJJahr { get; set; }


        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAMIMitarbeiterID", Order = 2, TypeName = "int")]
        public int AMAMIMitarbeiterID { get; set; }

        [XmlIgnore]
        [ForeignKey("AMAMIMitarbeiterID")]
        public virtual AMAMOLOMitarbeiter Mitarbeiter { get; set; }


        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAVEVersicherungID", Order = 3, TypeName = "int")]
        public int AMAVEVersicherungID { get; set; }

        /// <summary>
        /// Composite foreign key on year and insurance ID. It resolves only to an insurance row of
        /// the same year as this record.
        /// </summary>
        [XmlIgnore]
        [ForeignKey("AMAKJJahr, AMAVEVersicherungID")]
        public virtual AMAMOLOVersicherung Versicherung { get; set; }


        /// <summary>
        /// Fourth key part. It belongs to no foreign key in this class, so nothing here ties it to
        /// the insurance row.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAVEDVersicherungDetailID", Order = 4, TypeName = "int")]
        public int AMAVEDVersicherungDetailID { get; set; }


        /// <summary>
        /// A non-nullable int, so the constructor's 0 is stored when no type is set.
        /// </summary>
        [Column("AMAMVVersicherungsArt", TypeName = "int")]
        public int AMAMVVersicherungsArt { get; set; }


        /// <summary>
        /// Stored as decimal(18,2), which allows up to 16 digits before the point and 2 after. The
        /// same holds for every amount below.
        /// </summary>
        [Column("AMAMVFixeLohnsummePJ")]
        [Precision(18, 2)]
        public decimal? AMAMVFixeLohnsummePJ { get; set; }

        /// <summary>
        /// Nullable flag, so null and false are distinct stored states.
        /// </summary>
        [Column("AMAMVBVGAusnahmeGrenzwerte")]
        public bool? AMAMVBVGAusnahmeGrenzwerte { get; set; }

        [Column("AMAMVBVGFixerBetragAN")]
        [Precision(18, 2)]
        public decimal? AMAMVBVGFixerBetragAN { get; set; }

        [Column("AMAMVBVGFixerBetragAG")]
        [Precision(18, 2)]
        public decimal? AMAMVBVGFixerBetragAG { get; set; }

        [Column("AMAMVBVGFixerBetragDritte")]
        [Precision(18, 2)]
        public decimal? AMAMVBVGFixerBetragDritte { get; set; }

        [Column("AMAMVBVGEintrittsschwellePJ")]
        [Precision(18, 2)]
        public decimal? AMAMVBVGEintrittsschwellePJ { get; set; }

        [Column("AMAMVBVGKoordinationsabzugPJ")]
        [Precision(18, 2)]
        public decimal? AMAMVBVGKoordinationsabzugPJ { get; set; }

        [Column("AMAMVBVGMinVersicherterLohnPJ")]
        [Precision(18, 2)]
        public decimal? AMAMVBVGMinVersicherterLohnPJ { get; set; }

        [Column("AMAMVBVGMaxLohnPJ")]
        [Precision(18, 2)]
        public decimal? AMAMVBVGMaxLohnPJ { get; set; }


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



        #region virtuelle Felder

        /// <summary>
        /// Not mapped and not written to XML. Nothing in this class derives it from
        /// AMAMVFixeLohnsummePJ, so it stays null until a caller sets it.
        /// </summary>
        [XmlIgnore]
        [NotMapped]
        public virtual decimal? FixeLohnsummePM { get; set; }

        #endregion



        #region generische Methoden

        /// <summary>
        /// Shallow copy via MemberwiseClone, so the Mitarbeiter and Versicherung navigations are
        /// shared with the original. The cast throws InvalidCastException if TItem does not fit
        /// this type.
        /// </summary>
        public TItem Clone<TItem>()
        {
            return (TItem)(MemberwiseClone());
        }

        /// <summary>
        /// The copy comes from AOUtilities.CloneObject, given this instance, rather than from
        /// MemberwiseClone.
        /// </summary>
        public TItem DeepClone<TItem>()
        {
            return AOUtilities.CloneObject<TItem>(this);
        }



        #endregion
    }
}
