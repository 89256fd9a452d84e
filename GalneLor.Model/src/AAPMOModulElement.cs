/*
 * Maps one element of a module to the AAPModulElement table, keyed by the module ID together with
 * an element ID. It holds one label column for each of four languages, plus one unmapped label for
 * in-memory use. The navigation property reaches the module through the first key part. The empty
 * constructor leaves every string null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model
{
    [Serializable]
    [Table(AAPMOModulElement.TABELLENNAME)]
    public class AAPMOModulElement
    {
        public AAPMOModulElement()
        {
        }
        public const string TABELLENNAME = "AAPModulElement";

        /// <summary>
        /// First part of a two-part key. Order 1 and 2 set the order of the key columns, and the
        /// database generates neither part.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AAPMOModulID", Order = 1, TypeName = "int")]
        public int AAPMOModulID { get; set; }
        /// <summary>
        /// Resolved through the AAPMOModulID foreign key; XmlIgnore leaves it out of XML output.
        /// </summary>
        [XmlIgnore]
        [ForeignKey("AAPMOModulID")]
        public virtual AAPMOModul? AAPMOModul { get; set;}



        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AAPMEModulElementID", Order = 2, TypeName = "int")]
        public int AAPMEModulElementID { get; set; }

        /// <summary>
        /// Bezeichnung des Modulelements Deutsch
        /// </summary>
        [MaxLength(80)]
        [Column("AAPMEBezeichnungDE", TypeName = "nvarchar")]
        public string AAPMEBezeichnungDE { get; set; }

        /// <summary>
        /// Bezeichnung des Modulelements Französisch
        /// </summary>
        [MaxLength(80)]
        [Column("AAPMEBezeichnungFR", TypeName = "nvarchar")]
        public string AAPMEBezeichnungFR { get; set; }

        /// <summary>
        /// Bezeichnung des Modulelements Italienisch
        /// </summary>
        [MaxLength(80)]
        [Column("AAPMEBezeichnungIT", TypeName = "nvarchar")]
        public string AAPMEBezeichnungIT { get; set; }

        /// <summary>
        /// Bezeichnung des Modulelements Englisch
        /// </summary>
        [MaxLength(80)]
        [Column("AAPMEBezeichnungEN", TypeName = "nvarchar")]
        public string AAPMEBezeichnungEN { get; set; }

        /// <summary>
        /// Neither mapped nor XML-serialized, so it lives only in memory. This class never fills it
        /// from any of the four language columns.
        /// </summary>
        [XmlIgnore]
        [NotMapped]
        public string AAPMEBezeichnung { get; set; }
    }
} 
