using System;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;
using Microsoft.EntityFrameworkCore;

namespace GalneLor.Model
{
    /// <summary>
    /// POCO class for database Table AMALOVersicherungDetailBVG 
    /// </summary>
    [Serializable()]
    [Table("AMALOVersicherungDetailBVG")]
    public class AMAMOLOVersicherungDetailBVG : IAOCloneable
    {

        #region UI-Enums

        /// <summary>
        /// Stored as a plain int in AMAVDBVGBeitragsart, so each member's position is its database
        /// value. Reordering or inserting members changes the meaning of rows already saved.
        /// </summary>
        public enum AMAMOEnumBeitragsart
        {
            /// <summary>
            /// Value 0 is also what the constructor writes, so a new row starts with no
            /// contribution type chosen.
            /// </summary>
            NichtDefiniert,
            InProzent,
            FixerBetrag
        }

        /// <summary>
        /// Stored as a plain int in AMAVDBVGMannFrau. NichtDefiniert = 0, Mann = 1, Frau = 2, and
        /// this order must stay stable for saved rows.
        /// </summary>
        public enum AMAMOEnumMannOderFrau
        {
            NichtDefiniert,
            Mann,
            Frau
        }

        #endregion

        /// <summary>
        /// Must match the [Table] attribute on the class, so that code using the constant and the
        /// mapping both name the same table.
        /// </summary>
        public const string TABELLENNAME = "AMALOVersicherungDetailBVG";


        #region Constructors

        /// <summary>
        /// Initializes a new instance of the AMAMOLOVersicherungDetailBVG class with default Values.
        /// </summary>
        public AMAMOLOVersicherungDetailBVG()
        {
            // The four key columns use DatabaseGeneratedOption.None. The database never fills
            // them, so the caller must set all four before the row is inserted.
            this.AMAKJJahr = 0;
            this.AMAVEVersicherungID = 0;
            this.AMAVEDVersicherungDetailID = 0;
            this.AMAVEDVersicherungDetailBVGID = 0;

            // 0 here is NichtDefiniert in both enums, not Mann or InProzent.
            this.AMAVDBVGMannFrau = 0;
            this.AMAVDBVGBeitragsart = 0;
            // The age bounds start as null, meaning no bound is set. They are not 0, which would
            // be a real age.
            this.AMAVDBVGAlterVon = null;
            this.AMAVDBVGAlterBis = null;
            // Rates are double and the fixed amount is decimal(18,2). Each starts as null, so a
            // row that is never edited keeps no value in either form.
            this.AMAVDBVGSparen = null;
            this.AMAVDBVGRisiko = null;
            this.AMAVDBVGVerwaltungskosten = null;
            this.AMAVDBVGSicherheitsfonds = null;
            this.AMAVDBVGFixerBetrag = null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Int  AMAKJJahr [Key]
        /// <summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAKJJahr", Order = 1, TypeName = "int")]
        public int AMAKJJahr { get; set; } 


        /// <summary>
        /// Int  AMAVEVersicherungID [Key]
        /// <summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAVEVersicherungID", Order = 2, TypeName = "int")]
        public int AMAVEVersicherungID { get; set; } 

        /// <summary>
        /// Table Foreign Properties 
        /// <summary>
        [XmlIgnore]
        [ForeignKey("AMAKJJahr, AMAVEVersicherungID, AMAVEDVersicherungDetailID")]
        public virtual AMAMOLOVersicherungDetail VersicherungDetail { get; set; }


        /// <summary>
        /// Int  AMAVEDVersicherungDetailID [Key]
        /// <summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAVEDVersicherungDetailID", Order = 3, TypeName = "int")]
        public int AMAVEDVersicherungDetailID { get; set; } 


        /// <summary>
        /// Int  AMAVEDVersicherungDetailBVGID [Key]
        /// <summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAVEDVersicherungDetailBVGID", Order = 4, TypeName = "int")]
        public int AMAVEDVersicherungDetailBVGID { get; set; } 

        /// <summary>
        /// Int AMAVDBVGMannFrau
        /// <summary>
        [Column("AMAVDBVGMannFrau", TypeName = "int")]
        public int AMAVDBVGMannFrau { get; set; } 
        /// <summary>
        /// Int AMAVDBVGBeitragsart
        /// <summary>
        [Column("AMAVDBVGBeitragsart", TypeName = "int")]
        public int AMAVDBVGBeitragsart { get; set; } 

        /// <summary>
        /// Int AMAVDBVGAlterVon
        /// <summary>
        [Column("AMAVDBVGAlterVon", TypeName = "int")]
        public int? AMAVDBVGAlterVon { get; set; } 

        /// <summary>
        /// Int AMAVDBVGAlterBis
        /// <summary>
        [Column("AMAVDBVGAlterBis", TypeName = "int")]
        public int? AMAVDBVGAlterBis { get; set; } 

        /// <summary>
        /// Double AMAVDBVGSparen (nullable)
        /// <summary>
        [Column("AMAVDBVGSparen")]
        public double? AMAVDBVGSparen { get; set; }

        /// <summary>
        /// Double AMAVDBVGRisiko (nullable)
        /// <summary>
        [Column("AMAVDBVGRisiko")]
        public double? AMAVDBVGRisiko { get; set; }

        /// <summary>
        /// Double AMAVDBVGVerwaltungskosten (nullable)
        /// <summary>
        [Column("AMAVDBVGVerwaltungskosten")]
        public double? AMAVDBVGVerwaltungskosten { get; set; }

        /// <summary>
        /// Double AMAVDBVGSicherheitsfonds (nullable)
        /// <summary>
        [Column("AMAVDBVGSicherheitsfonds")]
        public double? AMAVDBVGSicherheitsfonds { get; set; }

        /// <summary>
        /// Decimal AMAVDBVGFixerBetrag (nullable)
        /// <summary>
        [Column("AMAVDBVGFixerBetrag")]
        [Precision(18, 2)]
        public decimal? AMAVDBVGFixerBetrag { get; set; }

        /// <summary>
        /// ASCII Chars [20] AHIErsteller (nullable)
        /// <summary>
        [Column("AHIErsteller", TypeName = "nvarchar")]
        [MaxLength(20)]
        public string AHIErsteller { get; set; }

        /// <summary>
        /// Date AHIErstellDatum 
        /// <summary>
        [Column("AHIErstellDatum")]
        public DateTime? AHIErstellDatum { get; set; }

        /// <summary>
        /// ASCII Chars [20] AHIAenderer (nullable)
        /// <summary>
        [Column("AHIAenderer", TypeName = "nvarchar")]
        [MaxLength(20)]
        public string AHIAenderer { get; set; }

        /// <summary>
        /// Date AHIAenderungsDatum 
        /// <summary>
        [Column("AHIAenderungsDatum")]
        public DateTime? AHIAenderungsDatum { get; set; }


        #endregion

        #region Methods

        /// <summary>
        /// Gets a new instance of its self.
        /// </summary>
        /// <typeparam name="TItem"></typeparam>
        /// <see cref="DeepClone"></see>
        public TItem Clone<TItem>()
        {
            // Shallow copy. The copy shares the VersicherungDetail instance with the original, so
            // changing that object through one also changes it for the other.
            return (TItem)this.MemberwiseClone();
        }

        /// <summary>
        /// Creates a deep, memeory independent clone of the instance.
        /// </summary>
        /// <typeparam name="TItem"></typeparam>
        /// <see cref="Clone"></see>
        /// <remarks> It's performacelimited by the current serializing method. Ok for seldom calls.
        /// </remarks>
        public TItem DeepClone<TItem>()
        {
            // Copies through the serializer, so the cost grows with the object graph; it is not
            // meant for tight loops. VersicherungDetail is [XmlIgnore], so it may be absent from
            // the copy if the serializer is XML-based.
            return AOUtilities.CloneObject<TItem>(this);
        }


        #endregion

    }

}
