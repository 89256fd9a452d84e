/*
 * Holds one pre-entry record per year and Lohnart number, mapped by Entity Framework to the
 * AMALOMandantVorerfassungLA table with an optional base quantity, an optional rate and the shared
 * audit fields. The two key columns also serve as the foreign key to AMAMOLOLohnart, so the
 * navigation resolves to the Lohnart with the same year and number.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace GalneLor.Model
{
    [Serializable]
    [Table("AMALOMandantVorerfassungLA")]
    public class AMAMOLOMandantVorerfassungLA : IAOCloneable
    {
        public const string TABELLENNAME = "AMALOMandantVorerfassungLA";

        /// <summary>
        /// Key parts start at 0 and amounts at null; since neither key column is
        /// database-generated, the caller must set year and number before the row is saved.
        /// </summary>
        public AMAMOLOMandantVorerfassungLA()
        {
            this.AMAKJJahr = 0;
            this.AMALALohnartNr = 0;
            this.AMAULMengeBasis = null;
            this.AMAULAnsatz = null;
            this.Lohnart = null;
            this.AHIErsteller = string.Empty;
            this.AHIErstellDatum = null;
            this.AHIAenderer = string.Empty;
            this.AHIAenderungsDatum = null;
        }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAKJJahr", TypeName = "int", Order = 1)]
        public int AMAKJJahr { get; set; }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMALALohnartNr", TypeName = "int", Order = 2)]
        public int AMALALohnartNr { get; set; }

        /// <summary>
        /// Both key columns double as the composite foreign key, year first and number second, so
        /// changing either key also changes which Lohnart is referenced.
        /// </summary>
        [XmlIgnore]
        [ForeignKey("AMAKJJahr, AMALALohnartNr")]
        public virtual AMAMOLOLohnart Lohnart { get; set; }

        [Column("AMAULMengeBasis")]
        [Precision(18, 2)]
        public decimal? AMAULMengeBasis { get; set; }

        /// <summary>
        /// The rate keeps five decimal places, while the base quantity keeps two.
        /// </summary>
        [Column("AMAULAnsatz")]
        [Precision(18, 5)]
        public decimal? AMAULAnsatz { get; set; }

        #region InternalAllgemein

        /// <summary>Name des Erfassenden</summary>
        [MaxLength(20)]
        [Column("AHIErsteller", TypeName = "nvarchar")]
        public string AHIErsteller { get; set; }
        /// <summary>Erfassungsdatum</summary>
        [Column("AHIErstellDatum")]
        public DateTime? AHIErstellDatum { get; set; }
        /// <summary>Letzter Änderungsbenutzer</summary>
        [MaxLength(20)]
        [Column("AHIAenderer", TypeName = "nvarchar")]
        public string AHIAenderer { get; set; }
        /// <summary>letztes Änderungsdatum</summary>
        [Column("AHIAenderungsDatum")]
        public DateTime? AHIAenderungsDatum { get; set; }

        #endregion
        /// <summary>
        /// MemberwiseClone copies field by field, so the copy shares the same Lohnart instance, and
        /// the cast throws if T is not a compatible type.
        /// </summary>
        public T Clone<T>()
        {
            return (T)this.MemberwiseClone();
        }
        /// <summary>Tiefenklonen des Datensatzes/Objektes</summary>
        public T DeepClone<T>()
        {
            return AOUtilities.CloneObject<T>(this);
        }
    }
}
