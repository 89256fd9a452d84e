using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace GalneLor.Model
{
    /// <summary>
    /// The key is a text code of at most 20 characters, so each parameter occurs only once. The
    /// value is also limited to 20 characters, whatever it holds.
    /// </summary>
    [Table(TABELLENNAME)]
    public class AMAMOParameter
    {
        #region constructors
        /// <summary>
        /// Leerer Kostruktor für ein neues Objekt.
        /// </summary>
        public AMAMOParameter()
        {
            // properties standard values
            this.AMAPACode = string.Empty;
            // The value is stored as text. Counters such as the last Fibu IDs have to be parsed
            // and written back as strings of 20 characters or fewer.
            this.AMAPAWert = string.Empty;

            // Audit fields start empty and undated, as in the other entities.
            this.AHIErsteller = string.Empty;
            this.AHIErstellDatum = null;
            this.AHIAenderer = string.Empty;
            this.AHIAenderungsDatum = null;
        }
        #endregion constructors

        #region tablemapping
        /// <summary>
        /// Name der Tabelle in der Datenbank.
        /// </summary>
        public const string TABELLENNAME = "AMAALParameter";
        #endregion tablemapping

        #region codes
        /// <summary>
        /// Code für die Datenbankversion.
        /// </summary>
        public const string MADATENBANKVERSION = "MADBVE";
        /// <summary>
        /// Code für die letzte Fibu-Beleg-ID.
        /// </summary>
        public const string MALOLASTFIBUBELEGID = "MALOLASTFIBUBELEGID";
        /// <summary>
        /// Code für die letzte Fibu-Datei-ID.
        /// </summary>
        public const string MALOLASTFIBUFILEID = "MALOLASTFIBUFILEID";
        #endregion codes

        #region properties
        /// <summary>
        /// Max.StringLength = 20<br/>
        /// Spaltenname = AMAPACode<br/>
        /// DB Typ = nvarchar<br/>
        /// Primärschlüssel<br/>
        /// </summary>
        [Key]
        [MaxLength(20)]
        [Column("AMAPACode", TypeName = "nvarchar")]
        public string AMAPACode { get; set; }
        /// <summary>
        /// Max.StringLength = 20<br/>
        /// Spaltenname = AMAPAWert<br/>
        /// DB Typ = nvarchar<br/>
        /// </summary>
        [MaxLength(20)]
        [Column("AMAPAWert", TypeName = "nvarchar")]
        public string AMAPAWert { get; set; }
        /// <summary>
        /// Max.StringLength = 20<br/>
        /// Spaltenname = AHIErsteller<br/>
        /// DB Typ = nvarchar<br/>
        /// </summary>
        [MaxLength(20)]
        [Column("AHIErsteller", TypeName = "nvarchar")]
        public string AHIErsteller { get; set; }
        /// <summary>
        /// Spaltenname = AHIErstellDatum<br/>
        /// DB Typ = datetime2<br/>
        /// Eigenschaft nullable<br/>
        /// </summary>
        [Column("AHIErstellDatum")]
        public DateTime? AHIErstellDatum { get; set; }
        /// <summary>
        /// Max.StringLength = 20<br/>
        /// Spaltenname = AHIAenderer<br/>
        /// DB Typ = nvarchar<br/>
        /// </summary>
        [MaxLength(20)]
        [Column("AHIAenderer", TypeName = "nvarchar")]
        public string AHIAenderer { get; set; }
        /// <summary>
        /// Spaltenname = AHIAenderungsDatum<br/>
        /// DB Typ = datetime2<br/>
        /// Eigenschaft nullable<br/>
        /// </summary>
        [Column("AHIAenderungsDatum")]
        public DateTime? AHIAenderungsDatum { get; set; }
        #endregion properties
    }
}
