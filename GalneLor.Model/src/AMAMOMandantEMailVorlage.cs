using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model
{
    /// <summary>
    /// Class AMAMOMandantEMailVorlage<br/>
    /// Mandannt - EMail Vorlagen<br/>
    /// </summary>
    [Serializable()]
    [Table(TABELLENNAME)]
    public class AMAMOMandantEMailVorlage:IAOCloneable
    {
        /// <summary>
        /// These values are stored in AMAMEVVorlagenTyp as int. LOLohnabrechnung is 6000, so new
        /// members must keep explicit values rather than rely on sequence numbering.
        /// </summary>
        public enum AMAMOMandantEMailVorlagenTyp
        {
            /// <summary>nichtdefiniert</summary>
            NichtDefiniert = 0,
            /// <summary>LOLohnabrechnung</summary>
            LOLohnabrechnung = 6000,
        }

        #region Constructors

        /// <summary>
        /// Default Constructor of the Class AMAMOMandantEMailVorlage
        /// </summary>
        public AMAMOMandantEMailVorlage()
        {
            // The key is assigned by the caller. Two unsaved templates both start with ID 0 and
            // would collide.
            this.AMAMVEVorlageID = 0;
            this.AMAMEVBezeichnung = string.Empty;
            // Initialised to 0, not null, although the column is nullable. Queries for "no module"
            // must handle both 0 and null.
            this.AMAMEVModulID = 0;
            // 0 matches NichtDefiniert, so a new template has an explicitly undefined type rather
            // than null.
            this.AMAMEVVorlagenTyp = 0;
            // Whether a template is the default is a plain bit per row. Nothing here stops several
            // templates being marked default at once.
            this.AMAAUVDefaultAktiv = false;
            // The CC and BCC fields are single strings of at most 100 characters each. Any list of
            // several addresses has to fit within that limit.
            this.AMAMEVKopieEMailAdresseCC = String.Empty;
            this.AMAMEVBlindKopieEMailAdresseBCC = String.Empty;
            this.AMAMEVBetreffzeile = String.Empty;
            // The mail text is mapped with MaxLength and no length limit, so it is the only text
            // field with no size cap.
            this.AMAMEVMailText = String.Empty;
            // The attachment name is limited to 100 characters like the other text fields.
            this.AMAMEVBezeichnungAnhang = String.Empty;

            // Sender and report start as null, meaning none is chosen. The sender ID is not
            // declared as a foreign key here, so nothing in this class checks that it refers to an
            // existing row.
            this.AMAMEVAbsenderID = null;
            // A null report ID means the template has no report assigned.
            this.AMAMEVReportID = null;
        }
        #endregion //Constructors

        #region table mapping

        /// <summary>
        /// Tablename
        /// </summary>
        public const string TABELLENNAME = "AMAALMandantEMailVorlage";
        #endregion //table mapping

        #region Properties

        /// <summary>
        /// Column = AMAMVEVorlageID<br/>
        /// DB typ = int<br/>
        /// Primary Key<br/>
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAMVEVorlageID", Order = 1, TypeName = "int")]
        public int AMAMVEVorlageID { get; set; }

        /// <summary>
        /// Max.StringLength = 100<br/>
        /// Column = AMAMEVBezeichnung<br/>
        /// DB typ = nvarchar<br/>
        /// </summary>
        [MaxLength(100)]
        [Column("AMAMEVBezeichnung", TypeName = "nvarchar")]
        public string AMAMEVBezeichnung { get; set; }

        /// <summary>
        /// Column = AMAMEVModulID<br/>
        /// DB typ = int<br/>
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAMEVModulID", TypeName = "int")]
        public int? AMAMEVModulID { get; set; }

        /// <summary>
        /// Column = AMAMEVVorlagenTyp<br/>
        /// DB typ = int<br/>
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAMEVVorlagenTyp", TypeName = "int")]
        public int? AMAMEVVorlagenTyp { get; set; }

        /// <summary>
        /// Column = AMAAUVDefaultAktiv<br/>
        /// DB typ = bit<br/>
        /// </summary>
        [Column("AMAAUVDefaultAktiv")]
        public bool AMAAUVDefaultAktiv { get; set; }

        /// <summary>
        /// Max.StringLength = 100<br/>
        /// Column = AMAMEVKopieEMailAdresseCC<br/>
        /// DB typ = nvarchar<br/>
        /// </summary>
        [MaxLength(100)]
        [Column("AMAMEVKopieEMailAdresseCC", TypeName = "nvarchar")]
        public string AMAMEVKopieEMailAdresseCC { get; set; }

        /// <summary>
        /// Max.StringLength = 100<br/>
        /// Column = AMAMEVBlindKopieEMailAdresseBCC<br/>
        /// DB typ = nvarchar<br/>
        /// </summary>
        [MaxLength(100)]
        [Column("AMAMEVBlindKopieEMailAdresseBCC", TypeName = "nvarchar")]
        public string AMAMEVBlindKopieEMailAdresseBCC { get; set; }

        /// <summary>
        /// Max.StringLength = 100<br/>
        /// Column = AMAMEVBetreffzeile<br/>
        /// DB typ = nvarchar<br/>
        /// </summary>
        [MaxLength(100)]
        [Column("AMAMEVBetreffzeile", TypeName = "nvarchar")]
        public string AMAMEVBetreffzeile { get; set; }

        /// <summary>
        /// Column = AMAMEVMailText<br/>
        /// DB typ = blob<br/>
        /// </summary>
        [Column("AMAMEVMailText")]
        [DataType("blob")]
        [MaxLength]
        public string AMAMEVMailText { get; set; }

        /// <summary>
        /// Max.StringLength = 100<br/>
        /// Column = AMAMEVBezeichnungAnhang<br/>
        /// DB typ = nvarchar<br/>
        /// </summary>
        [MaxLength(100)]
        [Column("AMAMEVBezeichnungAnhang", TypeName = "nvarchar")]
        public string AMAMEVBezeichnungAnhang { get; set; }

        /// <summary>
        /// Column = AMAMEVAbsenderID<br/>
        /// DB typ = int<br/>
        /// </summary>
        [Column("AMAMEVAbsenderID", TypeName = "int")]
        public int? AMAMEVAbsenderID { get; set; }

        /// <summary>
        /// Column = AMAMEVReportID<br/>
        /// DB typ = int<br/>
        /// </summary>
        [Column("AMAMEVReportID", TypeName = "int")]
        public int? AMAMEVReportID { get; set; }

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
        /// Property = DisplayTextAbsenderEmailAdresse<br/>
        /// not Mapped<br/>
        /// </summary>
        [XmlIgnore]
        [NotMapped()]
        public virtual string DisplayTextAbsenderEmailAdresse { get; set; }



        #endregion //properties

        #region implements

        /// <summary>
        /// <para>Returns a shallow copy of the object</para>
        /// </summary>
        public TItem Clone<TItem>()
        {
            // The shallow copy keeps AMAMVEVorlageID and the unmapped display text. Reset the ID
            // before saving the copy as a new template.
            return (TItem)this.MemberwiseClone();            
        }
        ///<summary>
        ///  Creates a deep copy of the object
        ///</summary>
        public TItem DeepClone<TItem>()
        {
            // The unmapped DisplayTextAbsenderEmailAdresse is part of the copy given to
            // AOUtilities. Whether it survives depends on how that method serializes; XmlIgnore
            // only affects XML serialization.
            return AOUtilities.CloneObject<TItem>(this);
        }

        #endregion implements
    }
}
