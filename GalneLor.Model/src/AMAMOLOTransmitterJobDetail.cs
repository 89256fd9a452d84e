/*
 * Maps one row of the AMALOTransmitterJobDetail table, which records one request and response of a
 * transmitter job under a key of year, job and detail number. The row points up to its job header
 * through the first two key parts and may also point to one institution of the same job. It holds
 * the request and response texts and their IDs, start and end times, a function code, a processing
 * status and creation and change stamps. Clone and DeepClone return copies of the row.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model
{
    [Serializable]
    [Table(TABELLENNAME)]
    public class AMAMOLOTransmitterJobDetail : IAOCloneable
    {
        public const string TABELLENNAME = "AMALOTransmitterJobDetail";

        /// <summary>
        /// Strings start as empty strings, not null, so a row saved unchanged writes empty text
        /// rather than NULL into those columns. The database never generates the three key parts,
        /// so the caller must set them; two new details of one job left at 0 would clash on the
        /// key.
        /// </summary>
        public AMAMOLOTransmitterJobDetail()
        {
            this.AMAKJJahr = 0;
            this.AMATKJobID = 0;
            this.AMATDJobDetailID = 0;
            this.AMATIJobInstitutionID = null;
            this.TransmitterJobInstitution = null;
            this.AMATDJobStart = null;
            this.AMATDJobEnde = null;
            this.AMATDBrirelioFunktion = 0;
            this.AMATDRequestID = string.Empty;
            this.AMATDResponseID = string.Empty;
            this.AMATDRequest = null;
            this.AMATDResponse = null;
            this.AMATDRequestVerschluesselt = null;
            this.AMATDVerarbeitungsStatus = null;
            this.AHIErsteller = string.Empty;
            this.AHIErstellDatum = null;
            this.AHIAenderer = string.Empty;
            this.AHIAenderungsDatum = null;
        }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAKJJahr", Order = 1, TypeName = $"int")]
        public int AMAKJJahr { get; set; }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMATKJobID", Order = 2, TypeName = $"int")]
        public int AMATKJobID { get; set; }

        /// <summary>
        /// This link is joined on the first two key parts, so a detail belongs to the header of its
        /// own year and job. XmlIgnore keeps XmlSerializer from writing the header, so serialized
        /// output carries only the key values.
        /// </summary>
        [XmlIgnore]
        [ForeignKey(nameof(AMAKJJahr) + ", " + nameof(AMATKJobID))]
        public virtual AMAMOLOTransmitterJobKopf JobHeader { get; set; }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMATDJobDetailID", Order = 3, TypeName = $"int")]
        public int AMATDJobDetailID { get; set; }

        [Column("AMATIJobInstitutionID", TypeName = $"int")]
        public int? AMATIJobInstitutionID { get; set; }

        /// <summary>
        /// This reuses AMAKJJahr and AMATKJobID from the key, so the linked institution can only be
        /// one of the same job. While AMATIJobInstitutionID is null the composite key is
        /// incomplete, and the detail has no institution.
        /// </summary>
        [XmlIgnore]
        [ForeignKey(nameof(AMAKJJahr) + ", " + nameof(AMATKJobID) + ", " + nameof(AMATIJobInstitutionID))]
        public virtual AMAMOLOTransmitterJobInstitution TransmitterJobInstitution { get; set; }

        [Column("AMATDJobStart")]
        public DateTime? AMATDJobStart { get; set; }

        [Column("AMATDJobEnde")]
        public DateTime? AMATDJobEnde { get; set; }

        /// <summary>
        /// Holds an AMAMOEnumBrirelioFunktionsTyp value as a plain int; 0 (NichtDefiniert) is the
        /// default set by the constructor.
        /// </summary>
        [Column("AMATDBrirelioFunktion", TypeName = $"int")]
        public int AMATDBrirelioFunktion { get; set; }

        [MaxLength(50)]
        [Column("AMATDRequestID", TypeName = $"nvarchar")]
        public string AMATDRequestID { get; set; }

        [MaxLength(50)]
        [Column("AMATDResponseID", TypeName = $"nvarchar")]
        public string AMATDResponseID { get; set; }

        /// <summary>
        /// MaxLength with no number leaves the length open, so each request and response text is
        /// stored whole.
        /// </summary>
        [Column("AMATDRequest")]
        [DataType("blob")]
        [MaxLength]
        public string AMATDRequest { get; set; }

        [Column("AMATDResponse")]
        [DataType("blob")]
        [MaxLength]
        public string AMATDResponse { get; set; }

        [Column("AMATDRequestVerschluesselt")]
        [DataType("blob")]
        [MaxLength]
        public string AMATDRequestVerschluesselt { get; set; }

        [Column("AMATDVerarbeitungsStatus", TypeName = $"int")]
        public int? AMATDVerarbeitungsStatus { get; set; }

        [MaxLength(20)]
        [Column("AHIErsteller", TypeName = $"nvarchar")]
        public string AHIErsteller { get; set; }

        [Column("AHIErstellDatum")]
        public DateTime? AHIErstellDatum { get; set; }

        [MaxLength(20)]
        [Column("AHIAenderer", TypeName = $"nvarchar")]
        public string AHIAenderer { get; set; }

        [Column("AHIAenderungsDatum")]
        public DateTime? AHIAenderungsDatum { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy: scalars are copied, but JobHeader and
        /// TransmitterJobInstitution still point to the original's objects. The cast throws
        /// InvalidCastException when TItem does not fit, for example Clone&lt;string&gt;().
        /// </summary>
        public TItem Clone<TItem>()
        {
            return (TItem)this.MemberwiseClone();
        }

        /// <summary>
        /// This passes the object to AOUtilities.CloneObject and returns that result as TItem,
        /// instead of copying members here.
        /// </summary>
        public TItem DeepClone<TItem>()
        {
            return AOUtilities.CloneObject<TItem>(this);
        }

        public enum AMAMOEnumBrirelioFunktionsTyp
        {
            NichtDefiniert = 0,
            PING = 1,
            IOP = 2,
            DeclareSalary = 3,
            GetStatusFromDeclareSalary = 4,
            GetResultFromDeclareSalary = 5,
            // Names the ELM screens read for the same calls.
            Ping = PING, ping = PING,
            Interoperabilitaet = IOP, interoperabilitaet = IOP,
            Lohnmeldungsdatensatz = DeclareSalary, lohnmeldung = DeclareSalary,
            JahresLohnmeldungGetResultFromDeclareSalary = GetResultFromDeclareSalary,
        }
    }
}
