/*
 * Maps one row of the AMALOTransmitterJobInstitutionMeldung table, a message attached to one
 * institution of a transmitter job, with a type, source, quality level, code and description. Its
 * four-part key begins with the institution's three key parts, which also serve as the foreign
 * key. So a message id only has to be unique within its institution. Clone and DeepClone return
 * copies, and the nested enum numbers the sources.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model
{
    [Serializable]
    [Table(TABELLENNAME)]
    public class AMAMOLOTransmitterJobInstitutionMeldung : IAOCloneable
    {
        public const string TABELLENNAME = "AMALOTransmitterJobInstitutionMeldung";

        /// <summary>
        /// The database does not generate the four key parts, so the caller sets each one; two new
        /// messages of one institution left at 0 would share a key.
        /// </summary>
        public AMAMOLOTransmitterJobInstitutionMeldung()
        {
            this.AMAKJJahr = 0;
            this.AMATKJobID = 0;
            this.AMATIJobInstitutionID = 0;
            this.AMATKMMeldungID = 0;
            this.AMATKMMeldungsTyp = 0;
            this.AMATKMQuelle = 0;
            this.AMATKMQualitaetsStufe = string.Empty;
            this.AMATKMCode = string.Empty;
            this.AMATKMBeschreibung = string.Empty;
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

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMATIJobInstitutionID", Order = 3, TypeName = $"int")]
        public int AMATIJobInstitutionID { get; set; }

        /// <summary>
        /// The key columns are not nullable, so every message needs an institution row with the
        /// same year, job and institution number.
        /// </summary>
        [XmlIgnore]
        [ForeignKey(nameof(AMAKJJahr) + ", " + nameof(AMATKJobID) + ", " + nameof(AMATIJobInstitutionID))]
        public virtual AMAMOLOTransmitterJobInstitution JobInstitution { get; set; }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMATKMMeldungID", Order = 4, TypeName = $"int")]
        public int AMATKMMeldungID { get; set; }

        /// <summary>
        /// Type and source are plain ints that start at 0, and no enum type restricts what is
        /// stored in them.
        /// </summary>
        [Column("AMATKMMeldungsTyp", TypeName = $"int")]
        public int AMATKMMeldungsTyp { get; set; }

        [Column("AMATKMQuelle", TypeName = $"int")]
        public int AMATKMQuelle { get; set; }

        [MaxLength(30)]
        [Column("AMATKMQualitaetsStufe", TypeName = $"nvarchar")]
        public string AMATKMQualitaetsStufe { get; set; }

        [MaxLength(10)]
        [Column("AMATKMCode", TypeName = $"nvarchar")]
        public string AMATKMCode { get; set; }

        [MaxLength(250)]
        [Column("AMATKMBeschreibung", TypeName = $"nvarchar")]
        public string AMATKMBeschreibung { get; set; }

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
        /// This makes a shallow copy, so JobInstitution stays shared with the original; the cast
        /// throws if TItem does not fit.
        /// </summary>
        public TItem Clone<TItem>()
        {
            return (TItem)this.MemberwiseClone();
        }

        public TItem DeepClone<TItem>()
        {
            return AOUtilities.CloneObject<TItem>(this);
        }

        public enum AMAMOEnumTransmitterQuellenTyp
        {
            NichtDefiniert = 0,
            GetStatus = 1,
            GetResult = 2,
            // Names the ELM screens read: messages of a status answer (DeclareSalary/GetStatus) and
            // of a result answer or its fault (GetResult).
            Status = GetStatus, DeklareSalaryAntwort = GetStatus, IstNachricht = GetStatus,
            /// <summary>
            /// The aliases share 1 or 2, so parsing "Resultat" or "META" yields GetResult, while
            /// stored values remain 0, 1 or 2.
            /// </summary>
            Result = GetResult, ResoultAntwostOderFehler = GetResult, Resultat = GetResult,
            META = GetResult, AMA_EMO_ELMTransmitterMeldung_Transmitter = GetResult,
        }
    }
}
