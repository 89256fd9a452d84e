/*
 * Maps one row of the AMALOAbteilung table to an object with an int key, a description of up to
 * 100 characters and four AHI fields. The constructor sets every property to 0, empty or null.
 * Clone copies the object shallowly, and DeepClone copies it through AOUtilities.
 */
using GalneLor.Model;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GalneLor.Model
{
    [Serializable()]
    [Table(AMAMOLOAbteilung.TABELLENNAME)]
    public class AMAMOLOAbteilung : IAOCloneable
    {

        #region		Tabellenspezifisch
        public const string TABELLENNAME = "AMALOAbteilung";
        #endregion

        #region		Konstruktoren
        public AMAMOLOAbteilung()
        {
            AMAABAbteilungID = 0;
            AMAABBezeichnung = string.Empty;
            AHIErsteller = string.Empty;
            AHIErstellDatum = null;
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = null;
        }
        #endregion

        #region		Properties
        /// <summary>
        /// The database does not generate this key, so the caller must set a unique value before
        /// saving. If two new objects keep the constructor's 0, they both carry the same key.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAABAbteilungID", TypeName = "int", Order = 1)]
        public int AMAABAbteilungID { get; set; }


        [MaxLength(100)]
        [Column("AMAABBezeichnung", TypeName = "nvarchar")]
        public string AMAABBezeichnung { get; set; }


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
        /// MemberwiseClone copies the fields into a new object. Casting the result to a TItem it
        /// does not fit, such as Clone&lt;string&gt;(), throws InvalidCastException.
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
