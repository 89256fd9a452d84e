using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GalneLor.Model
{
    /// <summary>
    /// Klasse für AAPSicherheitsGruppe - Sicherheitsgruppe.<br/> 
    /// </summary>
    [Serializable()]
    [Table(TABELLENNAME)]
    public class AAPMOSicherheitsGruppe
    {
        #region constructors
        /// <summary>
        /// Leerer Kostruktor für ein neues Objekt.
        /// </summary>
        public AAPMOSicherheitsGruppe()
        {
            // properties standard values
            this.AAPSGSicherheitsGrID = 0;
            // The name is limited to 100 characters by MaxLength.
            this.AAPSGBezeichnung = string.Empty;
            // New groups start active. Set this to false to deactivate a group without deleting
            // its permission rows.
            this.AAPSGStatus = true;
            // New groups are never admin by default. The admin flag has to be granted explicitly.
            this.AAPSGAdmin = false;

            // Audit fields start empty. The name columns are limited to 20 characters.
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
        public const string TABELLENNAME = "AAPSicherheitsGruppe";

        #endregion tablemapping
        #region properties
        /// <summary>
        /// Spaltenname = AAPSGSicherheitsGrID<br/>
        /// Datenbanktyp = int<br/>
        /// Primärschlüssel<br/>
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AAPSGSicherheitsGrID", TypeName = "int")]
        public int AAPSGSicherheitsGrID { get; set; }
        /// <summary>
        /// Spaltenname = AAPSGBezeichnung<br/>
        /// Datenbanktyp = nvarchar<br/>
        /// </summary>
        [MaxLength(100)]
        [Column("AAPSGBezeichnung", TypeName = "nvarchar")]
        public string AAPSGBezeichnung { get; set; }
        /// <summary>
        /// A bool maps to a SQL bit column. There is no null state, so every group is either active
        /// or inactive.
        /// </summary>
        [Column("AAPSGStatus")]
        public bool AAPSGStatus { get; set; }
        /// <summary>
        /// Spaltenname = AAPSGAdmin<br/>
        /// Datenbanktyp = bit<br/>
        /// </summary>
        [Column("AAPSGAdmin")]
        public bool AAPSGAdmin { get; set; }
        /// <summary>
        /// Max.StringLength = 20<br/>
        /// Spaltenname = AHIErsteller<br/>
        /// Datenbanktyp = nvarchar<br/>
        /// </summary>
        [MaxLength(20)]
        [Column("AHIErsteller", TypeName = "nvarchar")]
        public string AHIErsteller { get; set; }
        /// <summary>
        /// Spaltenname = AHIErstellDatum<br/>
        /// Datenbanktyp = datetime2<br/>
        /// Eigenschaft nullable<br/>
        /// </summary>
        [Column("AHIErstellDatum")]
        public DateTime? AHIErstellDatum { get; set; }
        /// <summary>
        /// Max.StringLength = 20<br/>
        /// Spaltenname = AHIAenderer<br/>
        /// Datenbanktyp = nvarchar<br/>
        /// </summary>
        [MaxLength(20)]
        [Column("AHIAenderer", TypeName = "nvarchar")]
        public string AHIAenderer { get; set; }
        /// <summary>
        /// Spaltenname = AHIAenderungsDatum<br/>
        /// Datenbanktyp = datetime2<br/>
        /// Eigenschaft nullable<br/>
        /// </summary>
        [Column("AHIAenderungsDatum")]
        public DateTime? AHIAenderungsDatum { get; set; }
        #endregion properties
    }
}
