/*
 * Maps one row of the AMALOSprache table, keyed by a code of at most two characters, with a
 * description, the flag AMASPHauptSprache and four AHI fields. New objects start with empty
 * strings, false and null dates. They can be copied with Clone or DeepClone, like the other mapped
 * classes here.
 */
using GalneLor.Model;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GalneLor.Model
{
    [Serializable()]
    [Table(AMAMOLOSprache.TABELLENNAME)]
    public class AMAMOLOSprache : IAOCloneable
    {

        #region		Tabellenspezifisch
        public const string TABELLENNAME = "AMALOSprache";
        #endregion

        #region		Konstruktoren
        public AMAMOLOSprache()
        {
            AMASPCode = string.Empty;
            AMASPBezeichnung = string.Empty;
            AMASPHauptSprache = false;
            AHIErsteller = string.Empty;
            AHIErstellDatum = null;
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = null;
        }
        #endregion

        #region		Properties
        /// <summary>
        /// This string key is set by the caller rather than the database. Because of MaxLength(2),
        /// a three-character code does not fit the column.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [MaxLength(2)]
        [Column("AMASPCode", TypeName = "nvarchar", Order = 1)]
        public string AMASPCode { get; set; }


        [MaxLength(100)]
        [Column("AMASPBezeichnung", TypeName = "nvarchar")]
        public string AMASPBezeichnung { get; set; }


        /// <summary>
        /// The flag defaults to false, and nothing in this class keeps more than one row from
        /// setting it to true.
        /// </summary>
        [Column("AMASPHauptSprache")]
        public bool AMASPHauptSprache { get; set; }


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


        #endregion

        #region		Methoden
        /// <summary>
        /// Because the properties are strings, a bool and nullable dates, this shallow copy shares
        /// no mutable object with the original.
        /// </summary>
        public TItem Clone<TItem>()
        {
            return (TItem)MemberwiseClone();
        }

        public TItem DeepClone<TItem>()
        {
            return AOUtilities.CloneObject<TItem>(this);
        }
        #endregion

    }
}
