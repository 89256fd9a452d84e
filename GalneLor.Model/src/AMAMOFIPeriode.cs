using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model
{
    /// <summary>
    /// Class AMAMOFIPeriode for AMAFIPeriode<br/>
    /// Finanzamt - Periode<br/>
    /// </summary>
    [Serializable()]
    [Table(TABELLENNAME)]
    public class AMAMOFIPeriode:IAOCloneable
    {
        #region Constructors

        /// <summary>
        /// Default Constructor of the Class AMAMOPeriode
        /// </summary>
        public AMAMOFIPeriode()
        {
            // The period ID is assigned by the caller, and accounts refer to it as part of their
            // key. Changing it after accounts exist breaks those links.
            this.AMAPEPeriodeID = 0;
            // The name is limited to 100 characters.
            this.AMAPEBezeichnung = String.Empty;
            // Both bounds are nullable and nothing here checks that Von is not after Bis. An open
            // or reversed range is possible at this level.
            this.AMAPEDatumVon = null;
            this.AMAPEDatumBis = null;

            // Audit fields start empty and undated.
            this.AHIErsteller = string.Empty;
            this.AHIErstellDatum = null;
            this.AHIAenderer = string.Empty;
            this.AHIAenderungsDatum = null;
        }
        #endregion //Constructors

        #region table mapping

        /// <summary>
        /// Tablename
        /// </summary>
        public const string TABELLENNAME = "AMAFIPeriode";
        #endregion //table mapping

        #region Properties

        /// <summary>
        /// Column = AMAPEPeriodeID<br/>
        /// DB typ = int<br/>
        /// Primary Key<br/>
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAPEPeriodeID", Order = 1, TypeName = "int")]
        public int AMAPEPeriodeID { get; set; }

        /// <summary>
        /// Max.StringLength = 100<br/>
        /// Column = AMAPEBezeichnung<br/>
        /// DB typ = nvarchar<br/>
        /// </summary>
        [MaxLength(100)]
        [Column("AMAPEBezeichnung", TypeName = "nvarchar")]
        public string AMAPEBezeichnung { get; set; }

        /// <summary>
        /// Column = AMAPEDatumVon<br/>
        /// DB typ = datetime2<br/>
        /// Nullable property<br/>
        /// </summary>
        [Column("AMAPEDatumVon")]
        public DateTime? AMAPEDatumVon { get; set; }

        /// <summary>
        /// Column = AMAPEDatumBis<br/>
        /// DB typ = datetime2<br/>
        /// Nullable property<br/>
        /// </summary>
        [Column("AMAPEDatumBis")]
        public DateTime? AMAPEDatumBis { get; set; }

        /// <summary>
        /// Max.StringLength = 20<br/>
        /// Column = AHIErsteller<br/>
        /// DB typ = nvarchar<br/>
        /// </summary>
        [MaxLength(20)]
        [Column("AHIErsteller", TypeName = "nvarchar")]
        public string AHIErsteller { get; set; }
        /// <summary>
        /// Column = AHIErstellDatum<br/>
        /// DB typ = datetime2<br/>
        /// Nullable property<br/>
        /// </summary>
        [Column("AHIErstellDatum")]
        public DateTime? AHIErstellDatum { get; set; }
        /// <summary>
        /// Max.StringLength = 20<br/>
        /// Column = AHIAenderer<br/>
        /// DB typ = nvarchar<br/>
        /// </summary>
        [MaxLength(20)]
        [Column("AHIAenderer", TypeName = "nvarchar")]
        public string AHIAenderer { get; set; }
        /// <summary>
        /// Column = AHIAenderungsDatum<br/>
        /// DB typ = datetime2<br/>
        /// Nullable property<br/>
        /// </summary>
        [Column("AHIAenderungsDatum")]
        public DateTime? AHIAenderungsDatum { get; set; }

        #endregion //properties

        #region implements

        /// <summary>
        /// <para>Returns a shallow copy of the object</para>
        /// </summary>
        public TItem Clone<TItem>()
        {
            // The copy has the same AMAPEPeriodeID, so it must get a new ID before insert.
            return (TItem)this.MemberwiseClone();            
        }
        ///<summary>
        ///  Creates a deep copy of the object
        ///</summary>
        public TItem DeepClone<TItem>()
        {
            // The deep copy has no navigation properties to follow, because this class has none.
            return AOUtilities.CloneObject<TItem>(this);
        }

        #endregion implements
    }
}
