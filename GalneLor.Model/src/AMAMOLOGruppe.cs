/*
 * Maps one row of the AMALOGruppe table, with an int key, a description of up to 100 characters
 * and four AHI fields. The constructor starts every property at 0, empty or null. The object can
 * be copied shallowly with Clone or through AOUtilities with DeepClone.
 */
using GalneLor.Model;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GalneLor.Model
{
    [Serializable()]
    [Table(AMAMOLOGruppe.TABELLENNAME)]
    public class AMAMOLOGruppe : IAOCloneable
    {

        #region		Tabellenspezifisch
        public const string TABELLENNAME = "AMALOGruppe";
        #endregion

        #region		Konstruktoren
        public AMAMOLOGruppe()
        {
            AMAGRGruppeID = 0;
            AMAGRBezeichnung = string.Empty;
            AHIErsteller = string.Empty;
            AHIErstellDatum = null;
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = null;
        }
        #endregion

        #region		Properties
        /// <summary>
        /// The database does not generate this key, so the caller must supply it before saving.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAGRGruppeID", TypeName = "int", Order = 1)]
        public int AMAGRGruppeID { get; set; }


        [MaxLength(100)]
        [Column("AMAGRBezeichnung", TypeName = "nvarchar")]
        public string AMAGRBezeichnung { get; set; }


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
        /// Every property is an int, a string or a nullable date, so the shallow copy shares no
        /// mutable object with the original.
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
