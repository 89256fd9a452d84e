using Microsoft.EntityFrameworkCore;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model
{
    /// <summary>
    /// Lohnartbezug für Lohnjahr und Mitarbeiter
    /// </summary>
    [Table(AMAMOLOMitarbeiterLA.TABELLENNAME)]
    [Serializable]
    public class AMAMOLOMitarbeiterLA : IAOCloneable
    {
        public const string TABELLENNAME = "AMALOMitarbeiterLA";

        /// <summary>
        /// Contructor
        /// </summary>
        public AMAMOLOMitarbeiterLA()
        {
            // Year, employee and wage type form the composite key and are not database-generated,
            // so the caller must set all three before saving; each such triple may occur only
            // once.
            this.AMAKJJahr = 0;
            this.AMAMIMitarbeiterID = 0;
            this.AMALALohnartNr = 0;
            // Quantity, rate and amount start as null rather than zero, so "not entered" stays
            // distinguishable from an explicit 0.
            this.AMAMLMengeBasis = null;
            this.AMAMLAnsatz = null;
            this.AMAMLBetrag = null;
            // DisplayBetrag is NotMapped and XmlIgnore, so a client-side display value is never
            // persisted or serialized and starts empty on every new instance.
            this.DisplayBetrag = null;

            // Navigation properties are XmlIgnore, so XML serialization carries only the key
            // values, not the related employee or wage type.
            this.Mitarbeiter = null;
            this.Lohnart = null;

            // Audit fields start empty; Ersteller and Aenderer are limited to 20 characters by
            // MaxLength.
            this.AHIErsteller = string.Empty;
            this.AHIErstellDatum = null;
            this.AHIAenderer = string.Empty;
            this.AHIAenderungsDatum = null;
        }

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
        /// Lohnart
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMALALohnartNr", TypeName = "int", Order = 3)]
        public int AMALALohnartNr { get; set; }

        /// <summary>
        /// Fremdschlüssel
        /// </summary>
        [ForeignKey("AMAKJJahr, AMALALohnartNr")]
        [XmlIgnore]
        public virtual AMAMOLOLohnart Lohnart { get; set; }

        /// <summary>
        /// Arbeitsmenge
        /// </summary>
        [Column("AMAMLMengeBasis")]
        [Precision(18, 2)]
        public Decimal? AMAMLMengeBasis { get; set; }

        /// <summary>
        /// Ansatz
        /// </summary>
        [Column("AMAMLAnsatz")]
        [Precision(18, 5)]
        public Decimal? AMAMLAnsatz { get; set; }

        /// <summary>
        /// Betrag
        /// </summary>
        [Column("AMAMLBetrag")]
        [Precision(18, 2)]
        public Decimal? AMAMLBetrag { get; set; }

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

        /// <summary>
        /// Im Client berechnete Werte, die nicht übernommen werden sollen
        /// </summary>
        [XmlIgnore]
        [NotMapped]
        public decimal? DisplayBetrag { get; set; }

        /// <summary>
        /// Clone the instance with MemberwiseClone
        /// </summary>
        /// <typeparam name="TItem">Type of Object</typeparam>
        /// <returns>Return a copy of this Object</returns>
        public TItem Clone<TItem>()
        {
            // Shallow copy: the Mitarbeiter and Lohnart navigation references are shared with the
            // source, so changing a related entity through the clone also changes it for the
            // original.
            return (TItem)MemberwiseClone();
        }

        /// <summary>
        /// Deep clone the instance
        /// </summary>
        /// <typeparam name="TItem">Type of Object</typeparam>
        /// <returns>Return a copy of this Object</returns>
        public TItem DeepClone<TItem>()
        {
            // Use this when the copy must not share navigation objects with the source; the copy
            // is produced by AOUtilities.CloneObject.
            return AOUtilities.CloneObject<TItem>(this);
        }
    }
}
