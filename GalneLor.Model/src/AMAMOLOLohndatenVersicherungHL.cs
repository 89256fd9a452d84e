/*
 * Maps one row of the AMALOLohndatenVersicherungHL table, linking one wage type in one employee's
 * pay-run record to insurance settings. The key has five columns: year, period, run number,
 * employee and wage-type number. These key columns also make up the foreign keys to the employee
 * record and to the wage type. The insurance and insurance-detail links reuse AMAKJJahr together
 * with nullable ids, so either link is absent while its id is null. Clone and DeepClone implement
 * IAOCloneable.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;


namespace GalneLor.Model
{
    [SerializableAttribute()]
    [System.ComponentModel.DataAnnotations.Schema.Table("AMALOLohndatenVersicherungHL")]
    public class AMAMOLOLohndatenVersicherungHL : IAOCloneable
    {
        public const string TABELLENNAME = "AMALOLohndatenVersicherungHL";


        /// <summary>
        /// Keys and AMALHVersicherungsArt start at 0. Insurance ids, limits and day counts start as
        /// null, which means no insurance is linked until they are set.
        /// </summary>
        public AMAMOLOLohndatenVersicherungHL()
        {
            AMAKJJahr = 0;
            AMAAPPeriodeID = 0;
            AMALKLaufNr = 0;
            AMAMIMitarbeiterID = 0;
            AMALALohnartNr = 0;
            AMAVEVersicherungID = default(System.Nullable<System.Int32>);
            AMAVEDVersicherungDetailID = default(System.Nullable<System.Int32>);
            AMALHUVGVersicherungsumfang = default(System.Nullable<System.Int32>);
            AMALHVersicherungsArt = 0;
            AMALHUntereGrenze = default(System.Nullable<decimal>);
            AMALHHoechstlohn = default(System.Nullable<decimal>);
            AMALHVersicherungsTage = default(System.Nullable<System.Int32>);
            LohndatenMitarbeiter = null;
            Lohnart = null;
            Versicherung = null;
            VersicherungDetail = null;
            AHIErsteller = string.Empty;
            AHIErstellDatum = default(System.Nullable<System.DateTime>);
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = default(System.Nullable<System.DateTime>);
        }

        #region "Feldeigenschaften"

        [Key()]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [System.ComponentModel.DataAnnotations.Schema.Column("AMAKJJahr", Order = 1, TypeName = "int")]
        public int AMAKJJahr { get; set; }

        [Key()]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [System.ComponentModel.DataAnnotations.Schema.Column("AMAAPPeriodeID", Order = 2, TypeName = "int")]
        public int AMAAPPeriodeID { get; set; }

        [Key()]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [System.ComponentModel.DataAnnotations.Schema.Column("AMALKLaufNr", Order = 3, TypeName = "int")]
        public int AMALKLaufNr { get; set; }

        [Key()]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [System.ComponentModel.DataAnnotations.Schema.Column("AMAMIMitarbeiterID", Order = 4, TypeName = "int")]
        public int AMAMIMitarbeiterID { get; set; }

        #region Lohndatenmitarbeiter Class
        [XmlIgnore]
        [ForeignKey("AMAKJJahr, AMAAPPeriodeID, AMALKLaufNr, AMAMIMitarbeiterID")]
        public virtual AMAMOLOLohndatenMitarbeiter LohndatenMitarbeiter { get; set; }
        #endregion

        /// <summary>
        /// Fifth key part, shared with the Lohnart foreign key, so each wage type has at most one
        /// row per employee record.
        /// </summary>
        [Key()]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [System.ComponentModel.DataAnnotations.Schema.Column("AMALALohnartNr", Order = 5, TypeName = "int")]
        public int AMALALohnartNr { get; set; }

        #region Lohnart Class
        [XmlIgnore]
        [ForeignKey("AMAKJJahr, AMALALohnartNr")]
        public virtual AMAMOLOLohnart Lohnart { get; set; }
        #endregion

        [System.ComponentModel.DataAnnotations.Schema.Column("AMAVEVersicherungID", TypeName = "int")]
        public System.Nullable<int> AMAVEVersicherungID { get; set; }

        #region Versicherung Class
        [XmlIgnore]
        [ForeignKey("AMAKJJahr, AMAVEVersicherungID")]
        public virtual AMAMOLOVersicherung Versicherung { get; set; }
        #endregion

        [System.ComponentModel.DataAnnotations.Schema.Column("AMAVEDVersicherungDetailID", TypeName = "int")]
        public System.Nullable<int> AMAVEDVersicherungDetailID { get; set; }

        #region VersicherungDetail Class
        [XmlIgnore]
        [ForeignKey("AMAKJJahr, AMAVEVersicherungID, AMAVEDVersicherungDetailID")]
        public virtual AMAMOLOVersicherungDetail VersicherungDetail { get; set; }
        #endregion

        /// <summary>
        /// Non-nullable, so every row has an insurance kind, 0 after construction.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column("AMALHVersicherungsArt", TypeName = "int")]
        public int AMALHVersicherungsArt { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALHUVGVersicherungsumfang")]
        public System.Nullable<int> AMALHUVGVersicherungsumfang { get; set; }

        /// <summary>
        /// Lower limit and maximum wage with two decimals; null means no limit is stored.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column("AMALHUntereGrenze")]
        [Precision(18, 2)]
        public System.Nullable<decimal> AMALHUntereGrenze { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALHHoechstlohn")]
        [Precision(18, 2)]
        public System.Nullable<decimal> AMALHHoechstlohn { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALHVersicherungsTage")]
        public System.Nullable<int> AMALHVersicherungsTage { get; set; }

        [MaxLength(20)]
        [System.ComponentModel.DataAnnotations.Schema.Column("AHIErsteller", TypeName = "nvarchar")]
        public string AHIErsteller { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AHIErstellDatum")]
        public System.Nullable<System.DateTime> AHIErstellDatum { get; set; }

        [MaxLength(20)]
        [System.ComponentModel.DataAnnotations.Schema.Column("AHIAenderer", TypeName = "nvarchar")]
        public string AHIAenderer { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AHIAenderungsDatum")]
        public System.Nullable<System.DateTime> AHIAenderungsDatum { get; set; }

        #endregion

        #region "Methods"

        /// <summary>
        /// MemberwiseClone makes a shallow copy. The copy shares the navigation objects with the
        /// original, so changing a related object through one is seen through the other. If TItem
        /// is not a type this object can be cast to, the cast throws InvalidCastException.
        /// </summary>
        public TItem Clone<TItem>()
        {
            return (TItem)this.MemberwiseClone();
        }

        /// <summary>
        /// Klont auch die Untereigenschaften.
        /// </summary>
        public TItem DeepClone<TItem>()
        {
            // The copy is made by AOUtilities.CloneObject; use Clone when shared related objects
            // are acceptable.
            return AOUtilities.CloneObject<TItem>(this);
        }
        #endregion
    }
}
