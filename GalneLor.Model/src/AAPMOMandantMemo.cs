/*
 * Maps one free-text remark per Mandant ID to the AAPMandantMemo table, with the same four audit
 * columns as the other tables. The constructor starts the ID at 0, the text and names empty, and
 * the dates null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model
{
    [Serializable]
    [Table(TABELLENNAME)]
    public class AAPMOMandantMemo
    {
        public AAPMOMandantMemo()
        {
            AAPMAMMandantID = 0;
            AAPMAMBemerkung = string.Empty;
            AHIErsteller = string.Empty;
            AHIErstellDatum = null;
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = null;
        }
        public const string TABELLENNAME = "AAPMandantMemo";

        /// <summary>
        /// The database does not generate this key, so the caller supplies the Mandant ID that the
        /// memo belongs to.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AAPMAMMandantID", TypeName = "int")]
        public int AAPMAMMandantID { get; set; }

        /// <summary>
        /// MaxLength with no number marks the text as unbounded, so a length limit does not cut
        /// long remarks short.
        /// </summary>
        [Column("AAPMAMBemerkung")]
        [DataType("blob")]
        [MaxLength]
        public string AAPMAMBemerkung { get; set; }

        [MaxLength(20)]
        [Column("AHIErsteller", TypeName = "nvarchar")]
        public string AHIErsteller { get; set; }

        [Column("AHIErstellDatum")]
        public DateTime? AHIErstellDatum { get; set; }

        [MaxLength(20)]
        [Column("AHIAenderer", TypeName = "nvarchar")]
        public string AHIAenderer { get; set; }

        [Column("AHIAenderungsDatum")]
        public DateTime? AHIAenderungsDatum { get; set; }
    }
}
