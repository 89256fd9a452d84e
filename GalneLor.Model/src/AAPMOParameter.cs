/*
 * Stores code/value pairs in the AAPParameter table, one row per code of up to 20 characters, with
 * the same audit columns as the other tables. The constructor starts the code and value empty.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model
{
    [Serializable]
    [Table(AAPMOParameter.TABELLENNAME)]
    public class AAPMOParameter
    {
        public AAPMOParameter()
        {
            AAPPACode = string.Empty;
            AAPPAWert = string.Empty;
            AHIErsteller = string.Empty;
            AHIErstellDatum = null;
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = null;
        }
        public const string TABELLENNAME = "AAPParameter";
        /// <summary>
        /// A predefined code for looking up one parameter row; at six characters it fits within the
        /// 20-character key.
        /// </summary>
        public const string APDATENBANKVERSION = "APDBVE";

        [Key]
        [MaxLength(20)]
        [Column("AAPPACode", TypeName = "nvarchar")]
        public string AAPPACode { get; set; }

        /// <summary>
        /// The value is text of at most 20 characters, so any value that is not text must be
        /// written as a string within that length.
        /// </summary>
        [MaxLength(20)]
        [Column("AAPPAWert", TypeName = "nvarchar")]
        public string AAPPAWert { get; set; }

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
