/*
 * Stores a message number in the AMALOValidierungCancel table, carrying only that number and the
 * shared audit fields for creator, creation date, last editor and change date. The number alone
 * forms the primary key and is not generated by the database. Clone and DeepClone provide shallow
 * and deep copies for the IAOCloneable contract.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GalneLor.Model
{
    [Serializable]
    [Table("AMALOValidierungCancel")]
    public class AMAMOLOValidierungCancel : IAOCloneable
    {
        public const string TABELLENNAME = "AMALOValidierungCancel";

        public AMAMOLOValidierungCancel()
        {
            //Default Konstruktor für AMAMOLOValidierungCancel  hier:

            this.AMAVCMeldungsNr = 0;
            this.AHIErsteller = string.Empty;
            this.AHIErstellDatum = null;
            this.AHIAenderer = string.Empty;//AMAMAMAAender
            this.AHIAenderungsDatum = null;//AMAMAMAAenderungsdatum

        }

        /// <summary>
        /// Because it is the sole key, each message number can be stored only once, and the caller
        /// must replace the default 0 set by the constructor.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAVCMeldungsNr", TypeName = "int", Order = 1)]
        public int AMAVCMeldungsNr { get; set; }

        #region InternalAllgemein

        /// <summary>Name des Erfassenden</summary>
        [MaxLength(20)]
        [Column("AHIErsteller", TypeName = "nvarchar")]
        public string AHIErsteller { get; set; }
        /// <summary>Erfassungsdatum</summary>
        [Column("AHIErstellDatum")]
        public DateTime? AHIErstellDatum { get; set; }
        /// <summary>Letzter Änderungsbenutzer</summary>
        [MaxLength(20)]
        [Column("AHIAenderer", TypeName = "nvarchar")]
        public string AHIAenderer { get; set; }
        /// <summary>letztes Änderungsdatum</summary>
        [Column("AHIAenderungsDatum")]
        public DateTime? AHIAenderungsDatum { get; set; }

        #endregion
        /// <summary>
        /// With only value-type and string fields, this shallow copy already yields an independent
        /// record; the cast throws if T is incompatible.
        /// </summary>
        public T Clone<T>()
        {
            return (T)this.MemberwiseClone();
        }
        /// <summary>Tiefenklonen des Datensatzes/Objektes</summary>
        public T DeepClone<T>()
        {
            return AOUtilities.CloneObject<T>(this);
        }
    }
}
