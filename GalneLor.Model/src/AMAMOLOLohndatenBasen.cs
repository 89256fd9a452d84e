/*
 * Maps one amount row of the AMALOLohndatenBasen table. The row hangs under the
 * AMAMOLOLohndatenMitarbeiter row that shares its first four key parts, and AMALBBasenLaufNr
 * numbers it within that parent. Besides the amount it carries a Lohnart number, an optional
 * Versicherung and Versicherung detail, an UVG scope, and a QST canton and code. Every relation is
 * resolved through a composite foreign key that starts with AMAKJJahr, so all linked rows belong
 * to the same year. Navigation properties are excluded from XML, and Clone and DeepClone fulfil
 * IAOCloneable.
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
    public class AMAMOLOLohndatenBasen : IAOCloneable
    {
        public const string TABELLENNAME = "AMALOLohndatenBasen";

        /// <summary>
        /// All five key parts start at 0 and none is generated by the database, so each must be set
        /// before saving. The optional IDs, codes and the amount start null. AMALBQSTCode is not
        /// assigned here and keeps the string default of null, unlike the audit strings, which
        /// start empty.
        /// </summary>
        public AMAMOLOLohndatenBasen()
        {
            AMAKJJahr = 0;
            AMAAPPeriodeID= 0;
            AMALKLaufNr = 0;
            AMAMIMitarbeiterID = 0;
            AMALBBasenLaufNr = 0;
            AMALALohnartNr = 0;
            AMAVEVersicherungID = null;
            AMAVEDVersicherungDetailID = null;
            AMALBUVGVersicherungsumfang = null;
            AMALQSTKantonCD = null;
            AMALBBetrag = null;
            LohndatenMitarbeiter = null;
            Lohnart = null;
            Versicherung = null;
            VersicherungDetail = null;
            AHIErsteller = string.Empty;
            AHIErstellDatum = null;
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = null;
        }


        //Primary Key:  AMAKJJahr, AMAAPPeriodeID, AMALKLaufNr, AMAMIMitarbeiterID, AMALBBasenLaufNr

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
        /// These four properties are non-nullable, so the relationship to the parent row is
        /// required. Rows under one parent differ only by AMALBBasenLaufNr.
        /// </summary>
        [XmlIgnore]
        [ForeignKey("AMAKJJahr, AMAAPPeriodeID, AMALKLaufNr, AMAMIMitarbeiterID")]
        public virtual AMAMOLOLohndatenMitarbeiter LohndatenMitarbeiter { get; set; }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMALBBasenLaufNr", Order = 5, TypeName = "int")]
        public int AMALBBasenLaufNr { get; set; }


        /// <summary>
        /// This is not nullable, unlike the Versicherung IDs. Every row therefore refers to a
        /// Lohnart, and if left at the constructor's 0 it points at Lohnart number 0 of that year.
        /// </summary>
        [Column("AMALALohnartNr", TypeName = "int")]
        public int AMALALohnartNr { get; set; }

        [XmlIgnore]
        [ForeignKey("AMAKJJahr, AMALALohnartNr")]
        public virtual AMAMOLOLohnart Lohnart { get; set; }


        /// <summary>
        /// Because this is nullable, the Versicherung link is optional. When it is null, neither
        /// Versicherung nor VersicherungDetail can resolve.
        /// </summary>
        [Column("AMAVEVersicherungID", TypeName = "int")]
        public int? AMAVEVersicherungID { get; set; }

        [XmlIgnore]
        [ForeignKey("AMAKJJahr, AMAVEVersicherungID")]
        public virtual AMAMOLOVersicherung Versicherung { get; set; }

        [Column("AMAVEDVersicherungDetailID", TypeName = "int")]
        public int? AMAVEDVersicherungDetailID { get; set; }

        /// <summary>
        /// The detail key repeats AMAVEVersicherungID, so a detail is found only within its own
        /// Versicherung and year. Setting the detail ID alone, without the Versicherung ID, gives
        /// no link.
        /// </summary>
        [XmlIgnore]
        [ForeignKey("AMAKJJahr, AMAVEVersicherungID, AMAVEDVersicherungDetailID")]
        public virtual AMAMOLOVersicherungDetail VersicherungDetail { get; set; }


        [Column("AMALBUVGVersicherungsumfang")]
        public int? AMALBUVGVersicherungsumfang { get; set; }

        [MaxLength(2)]
        [Column("AMALQSTKantonCD", TypeName = "nvarchar")]
        public string AMALQSTKantonCD { get; set; }

        [MaxLength(10)]
        [Column("AMALBQSTCode", TypeName = "nvarchar")]
        public string AMALBQSTCode { get; set; }

        /// <summary>
        /// Stored as decimal(18,2), which allows up to 16 digits before the point and two after,
        /// for example 1234567.89. Null stays distinct from 0.
        /// </summary>
        [Column("AMALBBetrag")]
        [Precision(18, 2)]
        public decimal? AMALBBetrag { get; set; }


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
        /// This is a shallow copy. LohndatenMitarbeiter, Lohnart, Versicherung and
        /// VersicherungDetail remain the same object instances as in the original.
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
