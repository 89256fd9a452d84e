using System;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;
using Microsoft.EntityFrameworkCore;

namespace GalneLor.Model
{
    /// <summary>
    /// POCO class for database Table AMALOVersicherungFAKAnsatz 
    /// </summary>
    [Serializable()]
    [Table("AMALOVersicherungFAKAnsatz")]
    public class AMAMOLOVersicherungFAKAnsatz : IAOCloneable
    {

        #region UI-Enums

        /// <summary>
        /// Stored as an int in the *ZulageAnsatzArt columns. NichtDefiniert = 0,
        /// UnterscheidungNachAlter = 1, UnterscheidungNachAnzahlKinder = 2, and the order must stay
        /// stable for saved rows.
        /// </summary>
        public enum AMAMOEnumFAKAnsatzArt
        {
            NichtDefiniert,
            UnterscheidungNachAlter,
            UnterscheidungNachAnzahlKinder,
        }

        #endregion

        /// <summary>
        /// Must match the [Table] attribute on the class.
        /// </summary>
        public const string TABELLENNAME = "AMALOVersicherungFAKAnsatz";


        #region Constructors

        /// <summary>
        /// Initializes a new instance of the AMAMOLOVersicherungFAKAnsatz class with default Values.
        /// </summary>
        public AMAMOLOVersicherungFAKAnsatz()
        {
            // The key is year, insurance and canton code. Only the year is reset here;
            // AMAVEVersicherungID keeps the int default of 0, so the caller must set it
            // explicitly.
            this.AMAKJJahr = 0;
            // Canton code is a key column with MaxLength 2. An empty string is still a key value,
            // so a row saved without a canton collides with any other row that also has none.
            this.AMAFAKantonCD = string.Empty;


            // The canton object is [NotMapped] and is never loaded by EF. It starts empty and must
            // be filled by the caller if it is needed.
            this.ASYMOKanton = null;
            // Both contribution rates start at 0 rather than null, even though the columns are
            // nullable. A new row therefore reads as a 0 rate, not as "not set".
            this.AMAVEFBeitragAG = 0;
            this.AMAVEFBeitragAN = 0;
            this.AMAVEFBeitragANAktiv = false;
            this.AMAVEFBeitragANLANr = null;
            // 1 selects UnterscheidungNachAlter, so a new row defaults to brackets by age, not by
            // number of children.
            this.AMAVEFKinderZulageAnsatzArt = 1;
            this.AMAVEFKinderZulageAnzahlAktiv = false;
            // Bracket 1 is bounded by age and, where the count mode is active, by child count. All
            // bounds start at 0 and must be filled before the row is meaningful.
            this.AMAVEFKinderZulage1AlterVon = 0;
            this.AMAVEFKinderZulage1AlterBis = 0;
            this.AMAVEFKinderZulage1AnzahlBis = 0;
            // The amount starts at decimal 0. The amount column itself is decimal(18,2), so
            // values round to two places when stored.
            this.AMAVEFKinderZulage1Betrag = default(decimal);
            // Each amount links to its wage item number (LANr). Null means no wage item is
            // assigned yet.
            this.AMAVEFKinderZulage1LANr = null;
            // Bracket 2 starts inactive; its age bounds and amount take effect only once this flag
            // is set.
            this.AMAVEFKinderZulage2Aktiv = false;
            this.AMAVEFKinderZulage2AlterVon = 0;
            this.AMAVEFKinderZulage2AlterBis = 0;
            this.AMAVEFKinderZulage2Betrag = default(decimal);
            this.AMAVEFKinderZulage2LANr = null;
            // Education allowances have the same layout as child allowances and also default to
            // age-based brackets (1).
            this.AMAVEFAusbildungsZulageAnsatzArt = 1;
            this.AMAVEFAusbildungsZulageAnzahlAktiv = false;
            this.AMAVEFAusbildungsZulage1AlterVon = 0;
            this.AMAVEFAusbildungsZulage1AlterBis = 0;
            this.AMAVEFAusbildungsZulage1AnzahlBis = 0;
            this.AMAVEFAusbildungsZulage1Betrag = default(decimal);
            this.AMAVEFAusbildungsZulage1LANr = null;
            this.AMAVEFAusbildungsZulage2Aktiv = false;
            this.AMAVEFAusbildungsZulage2AlterVon = 0;
            this.AMAVEFAusbildungsZulage2AlterBis = 0;
            this.AMAVEFAusbildungsZulage2Betrag = default(decimal);
            this.AMAVEFAusbildungsZulage2LANr = null;

            // The audit fields start as empty strings rather than null. Their MaxLength of 20
            // applies when the row is saved.
            this.AHIErsteller = string.Empty;
            this.AHIErstellDatum = null;
            this.AHIAenderer = string.Empty;
            this.AHIAenderungsDatum = null; 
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
        [ForeignKey("AMAKJJahr, AMAVEVersicherungID")]
        public virtual AMAMOLOVersicherung Versicherung { get; set; }


        /// <summary>
        /// Ascii Chars [2]  AMAFAKantonCD [Key]
        /// <summary>
        [Key]
        [MaxLength(2)]
        [Column("AMAFAKantonCD", Order = 3, TypeName = "nvarchar")]
        public string AMAFAKantonCD { get; set; } 

        /// <summary>
        /// Double AMAVEFBeitragAG (nullable)
        /// <summary>
        [Column("AMAVEFBeitragAG")]
        public double? AMAVEFBeitragAG { get; set; }

        /// <summary>
        /// Double AMAVEFBeitragAN (nullable)
        /// <summary>
        [Column("AMAVEFBeitragAN")]
        public double? AMAVEFBeitragAN { get; set; }

        /// <summary>
        /// Bool  AMAVEFBeitragANAktiv 
        /// <summary>
        [Column("AMAVEFBeitragANAktiv")]
        public bool AMAVEFBeitragANAktiv { get; set; } 

        /// <summary>
        /// Int AMAVEFBeitragANLANr
        /// <summary>
        [Column("AMAVEFBeitragANLANr", TypeName = "int")]
        public int? AMAVEFBeitragANLANr { get; set; } 

        /// <summary>
        /// Int AMAVEFKinderZulageAnsatzArt (nullable)
        /// <summary>
        [Column("AMAVEFKinderZulageAnsatzArt", TypeName = "int")]
        public int? AMAVEFKinderZulageAnsatzArt { get; set; } 

        /// <summary>
        /// Bool AMAVEFKinderZulageAnzahlAktiv (nullable)
        /// <summary>
        [Column("AMAVEFKinderZulageAnzahlAktiv")]
        public bool? AMAVEFKinderZulageAnzahlAktiv { get; set; }

        /// <summary>
        /// Int AMAVEFKinderZulage1AlterVon (nullable)
        /// <summary>
        [Column("AMAVEFKinderZulage1AlterVon", TypeName = "int")]
        public int? AMAVEFKinderZulage1AlterVon { get; set; } 

        /// <summary>
        /// Int AMAVEFKinderZulage1AlterBis (nullable)
        /// <summary>
        [Column("AMAVEFKinderZulage1AlterBis", TypeName = "int")]
        public int? AMAVEFKinderZulage1AlterBis { get; set; } 

        /// <summary>
        /// Int AMAVEFKinderZulage1AnzahlBis (nullable)
        /// <summary>
        [Column("AMAVEFKinderZulage1AnzahlBis", TypeName = "int")]
        public int? AMAVEFKinderZulage1AnzahlBis { get; set; } 

        /// <summary>
        /// Decimal AMAVEFKinderZulage1Betrag (nullable)
        /// <summary>
        [Column("AMAVEFKinderZulage1Betrag")]
        [Precision(18, 2)]
        public decimal? AMAVEFKinderZulage1Betrag { get; set; }

        /// <summary>
        /// Int AMAVEFKinderZulage1LANr
        /// <summary>
        [Column("AMAVEFKinderZulage1LANr", TypeName = "int")]
        public int? AMAVEFKinderZulage1LANr { get; set; } 

        /// <summary>
        /// Bool AMAVEFKinderZulage2Aktiv (nullable)
        /// <summary>
        [Column("AMAVEFKinderZulage2Aktiv")]
        public bool? AMAVEFKinderZulage2Aktiv { get; set; }

        /// <summary>
        /// Int AMAVEFKinderZulage2AlterVon (nullable)
        /// <summary>
        [Column("AMAVEFKinderZulage2AlterVon", TypeName = "int")]
        public int? AMAVEFKinderZulage2AlterVon { get; set; } 

        /// <summary>
        /// Int AMAVEFKinderZulage2AlterBis (nullable)
        /// <summary>
        [Column("AMAVEFKinderZulage2AlterBis", TypeName = "int")]
        public int? AMAVEFKinderZulage2AlterBis { get; set; } 

        /// <summary>
        /// Decimal AMAVEFKinderZulage2Betrag (nullable)
        /// <summary>
        [Column("AMAVEFKinderZulage2Betrag")]
        [Precision(18, 2)]
        public decimal? AMAVEFKinderZulage2Betrag { get; set; }

        /// <summary>
        /// Int AMAVEFKinderZulage2LANr
        /// <summary>
        [Column("AMAVEFKinderZulage2LANr", TypeName = "int")]
        public int? AMAVEFKinderZulage2LANr { get; set; } 

        /// <summary>
        /// Int AMAVEFAusbildungsZulageAnsatzArt (nullable)
        /// <summary>
        [Column("AMAVEFAusbildungsZulageAnsatzArt", TypeName = "int")]
        public int? AMAVEFAusbildungsZulageAnsatzArt { get; set; } 

        /// <summary>
        /// Bool AMAVEFAusbildungsZulageAnzahlAktiv (nullable)
        /// <summary>
        [Column("AMAVEFAusbildungsZulageAnzahlAktiv")]
        public bool? AMAVEFAusbildungsZulageAnzahlAktiv { get; set; }

        /// <summary>
        /// Int AMAVEFAusbildungsZulage1AlterVon (nullable)
        /// <summary>
        [Column("AMAVEFAusbildungsZulage1AlterVon", TypeName = "int")]
        public int? AMAVEFAusbildungsZulage1AlterVon { get; set; } 

        /// <summary>
        /// Int AMAVEFAusbildungsZulage1AlterBis (nullable)
        /// <summary>
        [Column("AMAVEFAusbildungsZulage1AlterBis", TypeName = "int")]
        public int? AMAVEFAusbildungsZulage1AlterBis { get; set; } 

        /// <summary>
        /// Int AMAVEFAusbildungsZulage1AnzahlBis (nullable)
        /// <summary>
        [Column("AMAVEFAusbildungsZulage1AnzahlBis", TypeName = "int")]
        public int? AMAVEFAusbildungsZulage1AnzahlBis { get; set; } 

        /// <summary>
        /// Decimal AMAVEFAusbildungsZulage1Betrag (nullable)
        /// <summary>
        [Column("AMAVEFAusbildungsZulage1Betrag")]
        [Precision(18, 2)]
        public decimal? AMAVEFAusbildungsZulage1Betrag { get; set; }

        /// <summary>
        /// Int AMAVEFAusbildungsZulage1LANr
        /// <summary>
        [Column("AMAVEFAusbildungsZulage1LANr", TypeName = "int")]
        public int? AMAVEFAusbildungsZulage1LANr { get; set; } 

        /// <summary>
        /// Bool AMAVEFAusbildungsZulage2Aktiv (nullable)
        /// <summary>
        [Column("AMAVEFAusbildungsZulage2Aktiv")]
        public bool? AMAVEFAusbildungsZulage2Aktiv { get; set; }

        /// <summary>
        /// Int AMAVEFAusbildungsZulage2AlterVon (nullable)
        /// <summary>
        [Column("AMAVEFAusbildungsZulage2AlterVon", TypeName = "int")]
        public int? AMAVEFAusbildungsZulage2AlterVon { get; set; } 

        /// <summary>
        /// Int AMAVEFAusbildungsZulage2AlterBis (nullable)
        /// <summary>
        [Column("AMAVEFAusbildungsZulage2AlterBis", TypeName = "int")]
        public int? AMAVEFAusbildungsZulage2AlterBis { get; set; } 

        /// <summary>
        /// Decimal AMAVEFAusbildungsZulage2Betrag (nullable)
        /// <summary>
        [Column("AMAVEFAusbildungsZulage2Betrag")]
        [Precision(18, 2)]
        public decimal? AMAVEFAusbildungsZulage2Betrag { get; set; }

        /// <summary>
        /// Int AMAVEFAusbildungsZulage2LANr
        /// <summary>
        [Column("AMAVEFAusbildungsZulage2LANr", TypeName = "int")]
        public int? AMAVEFAusbildungsZulage2LANr { get; set; } 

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


        /// <summary>
        /// Table Foreign Properties 
        /// <summary>
        [XmlIgnore]
        [NotMapped]
        public virtual ASYMOKantone ASYMOKanton { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Gets a new instance of its self.
        /// </summary>
        /// <typeparam name="TItem"></typeparam>
        /// <see cref="DeepClone"></see>
        public TItem Clone<TItem>()
        {
            // Shallow copy. Versicherung and ASYMOKanton are shared with the original instance,
            // not duplicated.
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
            // Copies through the serializer, so it is costly. The [XmlIgnore] navigations may not
            // be carried into the copy.
            return AOUtilities.CloneObject<TItem>(this);
        }


        #endregion

    }

}
