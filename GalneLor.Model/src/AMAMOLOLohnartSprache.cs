/*
 * Maps one row of the AMALOLohnartSprache table, which holds a Bezeichnung of up to 100 characters
 * for one Lohnart in one language, plus creator and change audit columns. The row is identified by
 * year, Lohnart number and a two-character language code. Navigation properties built from those
 * key parts lead to the owning AMAMOLOLohnart and the AMAMOLOSprache, and both are kept out of XML
 * serialization. Clone and DeepClone fulfil IAOCloneable.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;
using System;

namespace GalneLor.Model
{
    [Serializable]
    [Table(TABELLENNAME)]
    public class AMAMOLOLohnartSprache : IAOCloneable
    {
        public const string TABELLENNAME = "AMALOLohnartSprache";

        /// <summary>
        /// Strings start empty, not null, and audit dates start null. AMAKJJahr keeps the int
        /// default of 0. No key part is generated by the database, so callers must set all three
        /// before saving.
        /// </summary>
        public AMAMOLOLohnartSprache()
        {
            AMALALohnartNr = 0;
            AMASPCode = string.Empty;
            AMALSBezeichnung = string.Empty;
            AHIErsteller = string.Empty;
            AHIErstellDatum = null;
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = null;
        }

        //Primary Key: AMAKJJahr, AMALALohnartNr, AMASPCode

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAKJJahr", Order = 1, TypeName = "int")]
        public int AMAKJJahr {get; set;}

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMALALohnartNr", Order = 2, TypeName = "int")]
        public int AMALALohnartNr {get; set;}

        /// <summary>
        /// The foreign key reuses AMAKJJahr, so the linked Lohnart is always the one from the same
        /// year as this row.
        /// </summary>
        [XmlIgnore]
        [ForeignKey("AMAKJJahr, AMALALohnartNr")]
        public virtual AMAMOLOLohnart Lohnart { get; set; }

        /// <summary>
        /// This one property is both the third key part and the foreign key for Sprache. It holds
        /// at most two characters.
        /// </summary>
        [Key]
        [MaxLength(2)]
        [Column("AMASPCode", Order = 3, TypeName = "nvarchar")]
        public string AMASPCode {get; set;}

        [XmlIgnore]
        [ForeignKey(nameof(AMASPCode))]
        public virtual AMAMOLOSprache Sprache { get; set; }

        [MaxLength(100)]
        [Column("AMALSBezeichnung", TypeName = "nvarchar")]
        public string AMALSBezeichnung {get; set;}


        [MaxLength(20)]
        [Column("AHIErsteller", TypeName = "nvarchar")]
        public string AHIErsteller {get; set;}

        [Column("AHIErstellDatum")]
        public DateTime? AHIErstellDatum {get; set;}

        [MaxLength(20)]
        [Column("AHIAenderer", TypeName = "nvarchar")]
        public string AHIAenderer {get; set;}

        [Column("AHIAenderungsDatum")]
        public DateTime? AHIAenderungsDatum {get; set;}

        /// <summary>
        /// MemberwiseClone makes a shallow copy, so the Lohnart and Sprache references are shared
        /// with the original rather than copied. The cast throws InvalidCastException if TItem is
        /// not a type this object converts to.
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
