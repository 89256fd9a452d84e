/*
 * Entity for one detail row of a QST correction, mapped to the AMALOQSTKorrekturDetail table and
 * identified by the pair AMAQKKorrekturID plus AMAQKDKorrekturDetailID. The nested enums supply
 * the coded values, while the code properties store them as plain nullable ints, so callers cast
 * between the two. Clone returns a shallow copy and DeepClone hands the whole object to
 * AOUtilities.CloneObject.
 */
using System;
using System.Xml.Serialization;

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GalneLor.Model
{
    /// <summary>
    /// XmlIgnore on the QSTKorrektur navigation keeps XML serialization of a detail from pulling in
    /// its parent correction.
    /// </summary>
    [Serializable]
    [Table("AMALOQSTKorrekturDetail")]
    public class AMAMOLOQSTKorrekturDetail : IAOCloneable
    {
        /// <summary>
        /// Holds the same text as the Table attribute, but the two are not linked, so renaming one
        /// alone leaves them out of step.
        /// </summary>
        public const string TABELLENNAME = "AMALOQSTKorrekturDetail";

        #region Enums

        /// <summary>
        /// Austritts-Grund
        /// ASY_AHI_SYSTEMNAME = &apos;AMALOQSTKorrekturDetail&apos; (VARCHAR20)
        /// </summary>
        public enum AMAMOEnumQSTAustrittsGrund
        {
            /// <summary>
            /// Zero is NichtDefiniert in every enum here, and it is also the value the constructor
            /// gives the int code properties.
            /// </summary>
            NichtDefiniert = 0,

            AustrittUnternehmen = 300,

            /// <summary>
            /// 5.153 AMAQKQSTAustrittGrund TINYINT(3); &amp;	AMAQKDAustrittsGrundManuell TINYINT(3)
            /// </summary>
            Einbuergerung = 305,
            NiederlassungC = 310,
            TemporaereAnstellung = 315,
            Kantonswechsel = 320,
            Andere = 325
        }

        /// <summary>
        /// Deklarationskategorie
        /// setzt sich aus AMAQKDMutationsTyp + Standard-Wert zusammen
        /// <para />
        /// ASY_AHI_SYSTEMNAME = &apos;AMALOQSTKorrekturDetail&apos; (VARCHAR20)
        /// </summary>
        public enum AMAMOEnumQSTDeklarationsKategorie
        {
            /// <summary>
            /// Each reason enum sits in the hundreds block of its category: EintrittsGrund 100–110
            /// under Eintritt, MutationsGrund 200–240 under Mutation, AustrittsGrund 300–325 under
            /// Austritt. For example, 315 / 100 = 3 points to Austritt.
            /// </summary>
            NichtDefiniert = 0,

            Eintritt = 100,

            Mutation = 200,

            Austritt = 300,

            /// <summary>
            /// No reason enum uses the 400 block, so this category has no matching reasons here.
            /// </summary>
            MutationNachAustritt = 400
        }

        /// <summary>
        /// Eintritts-Grund
        /// <para />
        /// ASY_AHI_SYSTEMNAME = &apos;AMALOQSTKorrekturDetail&apos; (VARCHAR20)
        /// </summary>
        public enum AMAMOEnumQSTEintrittsGrund
        {
            NichtDefiniert = 0,

            EintrittUnternehmen = 100,

            Kantonswechsel = 105,

            /// <summary>
            /// 1=Heimkehr aus Ausland;
            /// 2=Ende Nebenerwerb;
            /// 3=Beendigung des Praktikums,der Lehre,der Umschulung
            /// </summary>
            Andere = 110
        }

        /// <summary>
        /// Mutations-Grund
        /// ASY_AHI_SYSTEMNAME = &apos;AMALOQSTKorrekturDetail&apos; (VARCHAR20)
        /// </summary>
        public enum AMAMOEnumQSTMutationsGrund
        {
            NichtDefiniert = 0,

            Zivilstand = 200,

            /// <summary>
            /// auch für Partner/in Konkubinat
            /// </summary>
            ArbeitPartner = 205,

            Nebenerwerb = 210,

            ArbeitPartnerItalien = 215,

            Wohnadresse = 220,

            Kinderabzug = 225,

            /// <summary>
            /// Mutationsgrund Kirchensteuer
            /// </summary>
            Kirchensteuer = 230,

            Beschaeftigungsgrad = 235,

            /// <summary>
            /// sonstige Grunde
            /// </summary>
            Andere = 240
        }

        /// <summary>
        /// The non-zero values are tens, not hundreds, so they never collide with the category or
        /// reason codes.
        /// </summary>
        public enum AMAMOEnumQSTMutationsTyp
        {
            NichtDefiniert = 0,
            AusKorrektur = 10,
            AusStammdaten = 20,
        }

        #endregion


        public AMAMOLOQSTKorrekturDetail()
        {
            // Both key parts start at 0 and DatabaseGenerated is None, so the caller must assign
            // them; two new rows left at 0/0 would share one key.
            AMAQKKorrekturID = 0;
            AMAQKDKorrekturDetailID = 0;
            AMAQKDKorrekturJahr = null;
            AMAQKDKorrekturPeriodeID = null;
            // These columns are nullable but start at 0 rather than null, so a new row reads as
            // NichtDefiniert, not as empty.
            AMAQKDMutationsTyp = 0;
            AMAQKDDeklarationsKategorie = 0;
            AMAQKDKorrekturGrund = 0;
            AMAQKDGueltigAb = null;
            AHIErsteller = string.Empty;
            AHIErstellDatum = null;
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = null;
        }

        #region Properties

        /// <summary>
        /// First part of the composite key, and also the column the ForeignKey on QSTKorrektur
        /// binds to.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAQKKorrekturID", Order = 1, TypeName = "int")]
        public Int32 AMAQKKorrekturID { get; set; }

        [XmlIgnore]
        [ForeignKey("AMAQKKorrekturID")]
        public virtual AMAMOLOQSTKorrektur QSTKorrektur { get; set; }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAQKDKorrekturDetailID", Order = 2, TypeName = "int")]
        public Int32 AMAQKDKorrekturDetailID { get; set; }

        [Column("AMAQKDKorrekturJahr", TypeName = "int")]
        public Int32? AMAQKDKorrekturJahr { get; set; }

        [Column("AMAQKDKorrekturPeriodeID", TypeName = "int")]
        public Int32? AMAQKDKorrekturPeriodeID { get; set; }

        [Column("AMAQKDMutationsTyp")]
        public Int32? AMAQKDMutationsTyp { get; set; }

        [Column("AMAQKDDeklarationsKategorie")]
        public Int32? AMAQKDDeklarationsKategorie { get; set; }

        [Column("AMAQKDKorrekturGrund")]
        public Int32? AMAQKDKorrekturGrund { get; set; }

        [Column("AMAQKDGueltigAb")]
        public DateTime? AMAQKDGueltigAb { get; set; }

        /// <summary>
        /// Starts as an empty string rather than null; values longer than 20 characters break the
        /// MaxLength rule.
        /// </summary>
        [MaxLength(20)]
        [Column("AHIErsteller", TypeName = "nvarchar")]
        public String AHIErsteller { get; set; }

        [Column("AHIErstellDatum")]
        public DateTime? AHIErstellDatum { get; set; }

        [MaxLength(20)]
        [Column("AHIAenderer", TypeName = "nvarchar")]
        public String AHIAenderer { get; set; }

        [Column("AHIAenderungsDatum")]
        public DateTime? AHIAenderungsDatum { get; set; }
        #endregion

        #region Interface Implementations IAOCloneable

        #region Clone

        public TItem Clone<TItem>()
        {
            // MemberwiseClone copies fields shallowly, so the clone shares the same QSTKorrektur
            // instance. The cast throws InvalidCastException when TItem is not a type this object
            // can be cast to.
            return ((TItem)this.MemberwiseClone());
        }

        #endregion

        #region DeepClone

        public TItem DeepClone<TItem>()
        {
            // How deep the copy goes, including whether QSTKorrektur is copied, is decided
            // entirely by AOUtilities.CloneObject.
            return AOUtilities.CloneObject<TItem>(this);
        }

        #endregion

        #endregion
    }
}
