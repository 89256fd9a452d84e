using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model
{
    /// <summary>
    /// Class AMAMOFIKontoplan for AMAFIKontoplan<br/>
    /// Finanzamt - Kontenplan<br/>
    /// </summary>
    [Serializable()]
    [Table(TABELLENNAME)]
    public class AMAMOFIKontoplan:IAOCloneable
    {
        /// <summary>
        /// These enums give the codes stored in the int? columns below. Each has an explicit value,
        /// and 0 means NichtDefiniert where such a member exists.
        /// </summary>
        public enum AMAMOFIEnumKontoStatus
        {
            /// <summary>nichtdefiniert</summary>
            NichtDefiniert = 0,
            /// <summary>Status01</summary>
            Status01 = 1,
        }

        /// <summary>
        /// Geldkonto is 11, not 1. The stored value must match the number here, not the member's
        /// position in the list.
        /// </summary>
        public enum AMAMOFIEnumKontoTyp
        {
            /// <summary>nichtdefiniert</summary>
            NichtDefiniert = 0,
            /// <summary>Geldkonto</summary>
            Geldkonto = 11,
        }

        /// <summary>
        /// Satz codes 10 and 11 are stored in AMAKPMwStSatzCode. The percentage is not stored in
        /// this table.
        /// </summary>
        public enum AMAMOFIEnumMwStSatzCode
        {
            /// <summary>nichtdefiniert</summary>
            NichtDefiniert = 0,
            /// <summary>Normalsatz (MwSt19%)</summary>
            Normalsatz = 10,
            /// <summary>ReduzierterSatz (MwSt7%)</summary>
            ReduzierterSatz = 11,
        }

		/// <summary>
		/// Betrieb is 0 here, so with this enum, 0 means a real choice, not "undefined". A null
		/// AMAKPBuchungskreis is the only way to express "not set".
		/// </summary>
		public enum AMAMOFIEnumBuchungskreis
        {
            /// <summary>betrieb</summary>
            Betrieb = 0,
            /// <summary>betriebsfremd</summary>
            Betriebsfremd = 1,
        }

        /// <summary>
        /// 0 means the account is used in all modules. The constructor stores 0, so new accounts
        /// default to all modules.
        /// </summary>
        public enum AMAMOFIEnumBebuStatus
        {
            /// <summary>KontoInAllenModulen</summary>
            KontoInAllenModulen = 0,
            /// <summary>KontoNurInModulBebu</summary>
            KontoNurInModulBebu = 1,
        }

        #region Constructors

        /// <summary>
        /// Default Constructor of the Class AMAMOKontoplan
        /// </summary>
        public AMAMOFIKontoplan()
        {
            // PeriodeID has no DatabaseGenerated option, unlike the other keys. Convention may
            // treat a single int key as generated, but this key is part of a composite key, so the
            // caller must supply it.
            this.AMAPEPeriodeID = 0;
            // The account number is the second key part and is not generated. The same number may
            // occur once per period.
            this.AMAKPKontoNr = String.Empty;
            // Stores 0, which is NichtDefiniert, rather than null.
            this.AMAKPKontoTyp = 0;
            // Sub-types start as null. The two states null and 0 must be told apart when reading.
            this.AMAKPKontoTypSubTyp1 = null;
            this.AMAKPKontoTypSubTyp2 = null;
            // 0 is NichtDefiniert for the status.
            this.AMAKPStatus = 0;
            this.AMAKPBezeichnung = string.Empty;
            // The currency code allows at most 3 characters.
            this.AMAKPWrgISOCode = string.Empty;
            this.AMAKPMwStCodeSaldosatz = null;
            // These linked account numbers are plain strings with no foreign key declared here.
            // Nothing in this class checks that they exist in the same period.
            this.AMAKPSpiegelKontoNr = string.Empty;
            this.AMAKPWertberichtigungKontoNr = string.Empty;
            this.AMAKPGewinnKontoNr = string.Empty;
            this.AMAKPVerlustKontoNr = string.Empty;
            // Null means no VAT rate is set. 10 and 11 are the defined codes.
            this.AMAKPMwStSatzCode = null;
            this.AMAKPMwStDetailCode = null;
            // Null is the only "not set" value, because 0 already means Betrieb.
            this.AMAKPBuchungskreis = null;
            // Stored as float in the database, so values are approximate binary fractions. Do not
            // compare them for exact equality.
            this.AMAKPMwStKuerzungVorsteuer = null;
            this.AMAKPMwStGeschaeftsanteil = null;
			// 0 means KontoInAllenModulen, so new accounts are visible everywhere unless they are
			// changed.
			this.AMAKPBebuStatus = 0;

			// Audit fields start empty and undated.
			this.AHIErsteller = string.Empty;
            this.AHIErstellDatum = null;
            this.AHIAenderer = string.Empty;
            this.AHIAenderungsDatum = null;
        }
        #endregion //Constructors

        #region table mapping

        /// <summary>
        /// Tablename
        /// </summary>
        public const string TABELLENNAME = "AMAFIKontoplan";
        #endregion //table mapping

        #region Properties

        /// <summary>
        /// Column = AMAPEPeriodeID<br/>
        /// DB typ = int<br/>
        /// Primary Key<br/>
        /// </summary>
        [Key]
        [Column("AMAPEPeriodeID", Order = 1, TypeName = "int")]
        public int AMAPEPeriodeID { get; set; }
        /// <summary>
        /// The period relation uses the first key part, so an account row cannot exist without a
        /// matching AMAFIPeriode row.
        /// </summary>
        [ForeignKey("AMAPEPeriodeID")]
        [XmlIgnore]
        public virtual AMAMOFIPeriode Periode { get; set; } = null;

        /// <summary>
        /// Max.StringLength = 20<br/>
        /// Column = AMAKPKontoNr<br/>
        /// DB typ = nvarchar<br/>
        /// Primary Key<br/>
        /// </summary>
        [Key]
        [MaxLength(20)]
        [Column("AMAKPKontoNr", Order = 2, TypeName = "nvarchar")]
        public string AMAKPKontoNr { get; set; }

        /// <summary>
        /// Column = AMAKPKontoTyp<br/>
        /// DB typ = int<br/>
        /// </summary>
        [Column("AMAKPKontoTyp", TypeName = "int")]
        public int? AMAKPKontoTyp { get; set; }

        /// <summary>
        /// Column = AMAKPKontoTypSubTyp1<br/>
        /// DB typ = int<br/>
        /// </summary>
        [Column("AMAKPKontoTypSubTyp1", TypeName = "int")]
        public int? AMAKPKontoTypSubTyp1 { get; set; }

        /// <summary>
        /// Column = AMAKPKontoTypSubTyp2<br/>
        /// DB typ = int<br/>
        /// </summary>
        [Column("AMAKPKontoTypSubTyp2", TypeName = "int")]
        public int? AMAKPKontoTypSubTyp2 { get; set; }

        /// <summary>
        /// Column = AMAKPStatus<br/>
        /// DB typ = int<br/>
        /// </summary>
        [Column("AMAKPStatus", TypeName = "int")]
        public int? AMAKPStatus { get; set; }

        /// <summary>
        /// Max.StringLength = 150<br/>
        /// Column = AMAKPBezeichnung<br/>
        /// DB typ = nvarchar<br/>
        /// </summary>
        [MaxLength(150)]
        [Column("AMAKPBezeichnung", TypeName = "nvarchar")]
        public string AMAKPBezeichnung { get; set; }

        /// <summary>
        /// Max.StringLength = 3<br/>
        /// Column = AMAKPWrgISOCode<br/>
        /// DB typ = nvarchar<br/>
        /// </summary>
        [MaxLength(3)]
        [Column("AMAKPWrgISOCode", TypeName = "nvarchar")]
        public string AMAKPWrgISOCode { get; set; }

        /// <summary>
        /// Column = AMAKPMwStCodeSaldosatz<br/>
        /// DB typ = int<br/>
        /// </summary>
        [Column("AMAKPMwStCodeSaldosatz", TypeName = "int")]
        public int? AMAKPMwStCodeSaldosatz { get; set; }

        /// <summary>
        /// Max.StringLength = 20<br/>
        /// Column = AMAKPSpiegelKontoNr<br/>
        /// DB typ = nvarchar<br/>
        /// </summary>
        [MaxLength(20)]
        [Column("AMAKPSpiegelKontoNr", TypeName = "nvarchar")]
        public string AMAKPSpiegelKontoNr { get; set; }

        /// <summary>
        /// Max.StringLength = 20<br/>
        /// Column = AMAKPWertberichtigungKontoNr<br/>
        /// DB typ = nvarchar<br/>
        /// </summary>
        [MaxLength(20)]
        [Column("AMAKPWertberichtigungKontoNr", TypeName = "nvarchar")]
        public string AMAKPWertberichtigungKontoNr { get; set; }

        /// <summary>
        /// Max.StringLength = 20<br/>
        /// Column = AMAKPGewinnKontoNr<br/>
        /// DB typ = nvarchar<br/>
        /// </summary>
        [MaxLength(20)]
        [Column("AMAKPGewinnKontoNr", TypeName = "nvarchar")]
        public string AMAKPGewinnKontoNr { get; set; }

        /// <summary>
        /// Max.StringLength = 20<br/>
        /// Column = AMAKPVerlustKontoNr<br/>
        /// DB typ = nvarchar<br/>
        /// </summary>
        [MaxLength(20)]
        [Column("AMAKPVerlustKontoNr", TypeName = "nvarchar")]
        public string AMAKPVerlustKontoNr { get; set; }

        /// <summary>
        /// Column = AMAKPMwStSatzCode<br/>
        /// DB typ = int<br/>
        /// </summary>
        [Column("AMAKPMwStSatzCode", TypeName = "int")]
        public int? AMAKPMwStSatzCode { get; set; }

        /// <summary>
        /// Column = AMAKPMwStDetailCode<br/>
        /// DB typ = int<br/>
        /// </summary>
        [Column("AMAKPMwStDetailCode", TypeName = "int")]
        public int? AMAKPMwStDetailCode { get; set; }

        /// <summary>
        /// Column = AMAKPBuchungskreis<br/>
        /// DB typ = int<br/>
        /// </summary>
        [Column("AMAKPBuchungskreis", TypeName = "int")]
        public int? AMAKPBuchungskreis { get; set; }

        /// <summary>
        /// Column = AMAKPMwStKuerzungVorsteuer<br/>
        /// DB typ = float<br/>
        /// </summary>
        [Column("AMAKPMwStKuerzungVorsteuer")]
        public double? AMAKPMwStKuerzungVorsteuer { get; set; }

        /// <summary>
        /// Column = AMAKPMwStGeschaeftsanteil<br/>
        /// DB typ = float<br/>
        /// </summary>
        [Column("AMAKPMwStGeschaeftsanteil")]
        public double? AMAKPMwStGeschaeftsanteil { get; set; }

        /// <summary>
        /// Column = AMAKPBebuStatus<br/>
        /// DB typ = int<br/>
        /// </summary>
        [Column("AMAKPBebuStatus", TypeName = "int")]
        public int? AMAKPBebuStatus { get; set; }

        /// <summary>
        /// Max.StringLength = 20<br/>
        /// Column = AHIErsteller<br/>
        /// DB typ = nvarchar<br/>
        /// </summary>
        [MaxLength(20)]
        [Column("AHIErsteller", TypeName = "nvarchar")]
        public string AHIErsteller { get; set; }
        /// <summary>
        /// Column = AHIErstellDatum<br/>
        /// DB typ = datetime2<br/>
        /// Nullable property<br/>
        /// </summary>
        [Column("AHIErstellDatum")]
        public DateTime? AHIErstellDatum { get; set; }
        /// <summary>
        /// Max.StringLength = 20<br/>
        /// Column = AHIAenderer<br/>
        /// DB typ = nvarchar<br/>
        /// </summary>
        [MaxLength(20)]
        [Column("AHIAenderer", TypeName = "nvarchar")]
        public string AHIAenderer { get; set; }
        /// <summary>
        /// Column = AHIAenderungsDatum<br/>
        /// DB typ = datetime2<br/>
        /// Nullable property<br/>
        /// </summary>
        [Column("AHIAenderungsDatum")]
        public DateTime? AHIAenderungsDatum { get; set; }

        /// <summary>
        /// Property = DisplayText<br/>
        /// not Mapped<br/>
        /// </summary>
        [XmlIgnore]
        [NotMapped()]
        public string DisplayText { get; set; }



        #endregion //properties

        #region implements

        /// <summary>
        /// <para>Returns a shallow copy of the object</para>
        /// </summary>
        public TItem Clone<TItem>()
        {
            // The shallow copy keeps both key parts and the Periode reference. Change the period
            // or account number before saving it as a new row.
            return (TItem)this.MemberwiseClone();            
        }
        ///<summary>
        ///  Creates a deep copy of the object
        ///</summary>
        public TItem DeepClone<TItem>()
        {
            // Periode is marked XmlIgnore. Whether the deep copy drops it depends on how
            // AOUtilities.CloneObject copies the object.
            return AOUtilities.CloneObject<TItem>(this);
        }

        #endregion implements
    }
}
