/*
 * Entity class for one insurance of one employee in one payroll run. It is keyed by run (year,
 * period, run number), employee, insurance year and ID, and insurance detail ID. Navigations to
 * the run header, the employee's run row and the insurance are left out of XML. Clone gives a
 * shallow copy and DeepClone a deep one.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model
{
    /// <summary>
    /// Maps to table AMALOLohndatenMitarbeiterVersicherung. Each row copies one insurance
    /// assignment of an employee (AMAMOLOMitarbeiterVersicherung) into a payroll run. The
    /// insurance keeps its own year (AMAVEJahr), which can differ from the run year.
    /// </summary>
    [SerializableAttribute()]
    [Table("AMALOLohndatenMitarbeiterVersicherung")]
    public class AMAMOLOLohndatenMitarbeiterVersicherung : IAOCloneable
    {
        /// <summary>
        /// Matches the Table attribute on the class.
        /// </summary>
        public const string TABELLENNAME = "AMALOLohndatenMitarbeiterVersicherung";

        public AMAMOLOLohndatenMitarbeiterVersicherung()
        {
            AHIErsteller = string.Empty;
            AHIAenderer = string.Empty;
        }

        #region "Feldeigenschaften"

        /// <summary>
        /// The caller supplies all seven key parts, and the database generates none of them; Order
        /// sets their sequence in the composite key.
        /// </summary>
        [Key()]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAKJJahr", Order = 1, TypeName = "int")]
        public int AMAKJJahr { get; set; }

        [Key()]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAAPPeriodeID", Order = 2, TypeName = "int")]
        public int AMAAPPeriodeID { get; set; }

        [Key()]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMALKLaufNr", Order = 3, TypeName = "int")]
        public int AMALKLaufNr { get; set; }

        /// <summary>
        /// Navigations are left out of XML serialization; the run header is found through the first
        /// three key parts, the employee row through the first four.
        /// </summary>
        [XmlIgnore]
        [ForeignKey("AMAKJJahr, AMAAPPeriodeID, AMALKLaufNr")]
        public virtual AMAMOLOLohndatenKopf LohndatenKopf { get; set; }

        [Key()]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAMIMitarbeiterID", Order = 4, TypeName = "int")]
        public int AMAMIMitarbeiterID { get; set; }

        [XmlIgnore]
        [ForeignKey("AMAKJJahr, AMAAPPeriodeID, AMALKLaufNr, AMAMIMitarbeiterID")]
        public virtual AMAMOLOLohndatenMitarbeiter LohndatenMitarbeiter { get; set; }

        /// <summary>Year of the insurance (AMAMOLOVersicherung.AMAKJJahr).</summary>
        [Key()]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAVEJahr", Order = 5, TypeName = "int")]
        public int AMAVEJahr { get; set; }

        [Key()]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAVEVersicherungID", Order = 6, TypeName = "int")]
        public int AMAVEVersicherungID { get; set; }

        /// <summary>
        /// Joined on the insurance's own year AMAVEJahr, not on the run year AMAKJJahr.
        /// </summary>
        [XmlIgnore]
        [ForeignKey("AMAVEJahr, AMAVEVersicherungID")]
        public virtual AMAMOLOVersicherung Versicherung { get; set; }

        /// <summary>
        /// Part of the key, with no navigation in this class.
        /// </summary>
        [Key()]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAVEDVersicherungDetailID", Order = 7, TypeName = "int")]
        public int AMAVEDVersicherungDetailID { get; set; }

        /// <summary>Kind of insurance (AMAMOLOVersicherung.AMAMOEnumVersicherungsArt).</summary>
        [Column("AMALVVersicherungsArt", TypeName = "int")]
        public int AMALVVersicherungsArt { get; set; }

        /// <summary>
        /// Creator and changer hold at most 20 characters; the constructor starts them as empty
        /// strings, not null.
        /// </summary>
        [MaxLength(20)]
        [Column("AHIErsteller", TypeName = "nvarchar")]
        public string AHIErsteller { get; set; }

        [Column("AHIErstellDatum")]
        public Nullable<DateTime> AHIErstellDatum { get; set; }

        [MaxLength(20)]
        [Column("AHIAenderer", TypeName = "nvarchar")]
        public string AHIAenderer { get; set; }

        [Column("AHIAenderungsDatum")]
        public Nullable<DateTime> AHIAenderungsDatum { get; set; }

        #endregion

        #region "Methods"

        /// <summary>
        /// Shallow copy: navigations and other references stay shared with the original.
        /// </summary>
        public TItem Clone<TItem>()
        {
            return (TItem)this.MemberwiseClone();
        }

        /// <summary>
        /// Deep copy through AOUtilities.CloneObject, which also copies the XmlIgnore navigations
        /// and keeps shared objects shared within the copy.
        /// </summary>
        public TItem DeepClone<TItem>()
        {
            return AOUtilities.CloneObject<TItem>(this);
        }
        #endregion
    }
}
