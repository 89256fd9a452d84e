/*
 * Maps one Quellensteuer tariff row to the AAPLOQuellensteuerTarife table, keyed by year, canton
 * code and a row ID. Each row holds an income band, a step, a tax amount or percentage, and
 * several one-character codes. Money columns use the Entity Framework Core Precision attribute;
 * the percentage is a double without it. The class implements IAOCloneable with a shallow Clone
 * and a DeepClone that passes the work to AOUtilities.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace GalneLor.Model
{
    [Serializable]
    [Table(TABELLENNAME)]
    public class AAPMOQuellensteuerTarife : IAOCloneable
    {
        public AAPMOQuellensteuerTarife()
        {
            AAPKJJahr = 0;
            AAPQTID = 0;
            AAPQTKantonCD = string.Empty;
            AAPQTCode = string.Empty;
            AAPQTTarifgruppe = string.Empty;
            AAPQTKinderabzug = string.Empty;
            AAPQTKirchensteuer = string.Empty;
            AAPQTGueltigAb = null;
            AAPQTSteuerbaresEinkommenAb = 0;
            AAPQTSteuerbaresEinkommenBis = 0;
            AAPQTTarifSchritt = 0;
            AAPQTCodeGeschlecht = string.Empty;
            AAPQTAnzahlKinder = 0;
            AAPQTSteuerBetrag = null;
            AAPQTSteuerProzent = null;
            AAPQTCodeStatus = string.Empty;
        }

        public const string TABELLENNAME = "AAPLOQuellensteuerTarife";

        /// <summary>
        /// A three-part key in the order year, canton code, ID. The database generates none of the
        /// parts, so the caller supplies all three.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AAPKJJahr", Order = 1, TypeName = "int")]
        public int AAPKJJahr { get; set; }

        [Key]
        [MaxLength(2)]
        [Column("AAPQTKantonCD", Order = 2, TypeName = "nvarchar")]
        public string AAPQTKantonCD { get; set; }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AAPQTID", Order = 3, TypeName = "int")]
        public int AAPQTID { get; set; }

        [MaxLength(10)]
        [Column("AAPQTCode", TypeName = "nvarchar")]
        public string AAPQTCode { get; set; }

        [MaxLength(1)]
        [Column("AAPQTTarifgruppe", TypeName = "nvarchar")]
        public string AAPQTTarifgruppe { get; set; }

        [MaxLength(1)]
        [Column("AAPQTKinderabzug", TypeName = "nvarchar")]
        public string AAPQTKinderabzug { get; set; }

        [MaxLength(1)]
        [Column("AAPQTKirchensteuer", TypeName = "nvarchar")]
        public string AAPQTKirchensteuer { get; set; }

        [Column("AAPQTGueltigAb")]
        public DateTime? AAPQTGueltigAb { get; set; }

        /// <summary>
        /// Precision(18, 2) allows up to 16 digits before the decimal point and 2 after it, for
        /// example 85000.50.
        /// </summary>
        [Column("AAPQTSteuerbaresEinkommenAb")]
        [Precision(18, 2)]
        public decimal AAPQTSteuerbaresEinkommenAb { get; set; }

        [Column("AAPQTSteuerbaresEinkommenBis")]
        [Precision(18, 2)]
        public decimal AAPQTSteuerbaresEinkommenBis { get; set; }

        [Column("AAPQTTarifSchritt")]
        [Precision(18, 2)]
        public decimal AAPQTTarifSchritt { get; set; }

        [MaxLength(1)]
        [Column("AAPQTCodeGeschlecht", TypeName = "nvarchar")]
        public string AAPQTCodeGeschlecht { get; set; }

        [Column("AAPQTAnzahlKinder", TypeName = "int")]
        public int AAPQTAnzahlKinder { get; set; }

        /// <summary>
        /// The amount and the percentage are both nullable and both start null, so a row can carry
        /// either one, both or neither.
        /// </summary>
        [Column("AAPQTSteuerBetrag")]
        [Precision(18, 2)]
        public decimal? AAPQTSteuerBetrag { get; set; }

        [Column("AAPQTSteuerProzent")]
        public double? AAPQTSteuerProzent { get; set; }

        [MaxLength(3)]
        [Column("AAPQTCodeStatus", TypeName = "nvarchar")]
        public string AAPQTCodeStatus { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy. Every property here is a value type, a nullable
        /// value or a string, so changing a property on the copy leaves the original untouched. The
        /// cast throws InvalidCastException when TItem is neither this type nor one it derives from
        /// or implements, for example Clone&lt;string&gt;().
        /// </summary>
        public TItem Clone<TItem>()
        {
            return (TItem)MemberwiseClone();
        }

        public TItem DeepClone<TItem>()
        {
            return AOUtilities.CloneObject<TItem>(this);
        }

    }
}
