using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;
using GalneLor.Model;

namespace GalneLor.Model
{
    /// <summary>
    /// Grunddaten Mitarbeiter im Lohnjahr
    /// </summary>
    [Table(AMAMOLOMitarbeiterLohnjahr.TABELLENNAME)]
    [Serializable]
    public class AMAMOLOMitarbeiterLohnjahr 
    {
        /// <summary>
        /// Tabellenname in der Datenbank
        /// </summary>
        public const string TABELLENNAME = "AMALOMitarbeiterLohnjahr";

        /// <summary>
        /// Jahr
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAKJJahr", TypeName = "int", Order = 1)]
        public int AMAKJJahr { get; set; }

        /// <summary>
        /// Mitarbeiter ID
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAMIMitarbeiterID", TypeName = "int", Order = 2)]
        public int AMAMIMitarbeiterID { get; set; }

        /// <summary>
        /// Fremdschlüssel
        /// </summary>
        [ForeignKey("AMAMIMitarbeiterID")]
        [XmlIgnore]
        public virtual AMAMOLOMitarbeiter Mitarbeiter { get; set; }

        /// <summary>
        /// Freibetrag Verzicht auf AHV-Abzug
        /// </summary>
        [Column("AMAMLJAHVFreibetragVerzicht")]

        public bool AMAMLJAHVFreibetragVerzicht { get; set; }

        /// <summary>
        /// Sonderfall (Dekl. SAK A)
        /// </summary>
        [Column("AMAMLJAHVSonderfall")]
        public bool AMAMLJAHVSonderfall { get; set; }

        /// <summary>
        /// Sonderfall (Dekl. SAK A)
        /// </summary>
        [Column("AMAMLJALVSonderfall")]
        public bool AMAMLJALVSonderfall { get; set; }

        /// <summary>
        /// Befreite Person (Dekl FAK)
        /// </summary>
        [Column("AMAMLJFAKBefreitePerson")]
        public bool AMAMLJFAKBefreitePerson { get; set; }

        /// <summary>
        /// Ersteller
        /// </summary>
        [MaxLength(20)]
        [Column(TypeName = "nvarchar")]
        public string AHIErsteller { get; set; }

        /// <summary>
        /// Erstellungsdatum
        /// </summary>
        public DateTime? AHIErstellDatum { get; set; }

        /// <summary>
        /// Aenderer
        /// </summary>
        [MaxLength(20)]
        [Column(TypeName = "nvarchar")]
        public string AHIAenderer { get; set; }

        /// <summary>
        /// Aenderung
        /// </summary>
        public DateTime? AHIAenderungsDatum { get; set; }
    }
}
