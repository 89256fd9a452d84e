/*
 * Maps rows of the AAPBenutzer table: login name, personal data, password, an active flag, a user
 * type stored as int and an optional security group, plus audit columns. Two enums describe the
 * type values: AAPMOBenutzerTyp covers 0 to 2, and BenutzerTypEnum reuses the Admin value and adds
 * Gast as 3. The constructor yields an active Normal user with empty strings and no group, and
 * Clone/DeepClone provide copies through IAOCloneable.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model
{
    /// <summary>
    /// Benutzertabelle AAPBenutzer
    /// </summary>
    [Serializable]
    [Table(AAPMOBenutzer.TABELLENNAME)]
    public class AAPMOBenutzer : IAOCloneable
    {
        /// <summary>
        /// Enumeration AAPMOBenutzerTyp
        /// </summary>
        public enum AAPMOBenutzerTyp
        {
            /// <summary>
            /// Normal
            /// </summary>
            Normal = 0,
            /// <summary>
            /// Superadmin
            /// </summary>
            Superadmin = 1,
            /// <summary>
            /// Admin
            /// </summary>
            Admin = 2
        }

        /// <summary>User types as the database layer reads them; Gast users are left out of the user list.</summary>
        public enum BenutzerTypEnum
        {
            /// <summary>
            /// Admin is taken from AAPMOBenutzerTyp, so both enums agree on 2. Gast = 3 has no
            /// named member in AAPMOBenutzerTyp, so (AAPMOBenutzerTyp)3 yields an unnamed value
            /// whose ToString() gives 3.
            /// </summary>
            Admin = AAPMOBenutzerTyp.Admin,
            Gast = 3,
        }

        #region Konstanten

        /// <summary>
        /// Tabellenname
        /// </summary>
        public const string TABELLENNAME = "AAPBenutzer";

        #endregion

        #region Konstruktor

        /// <summary>
        /// Konstruktor
        /// </summary>
        public AAPMOBenutzer()
        {
            // The key starts at 0 and is not generated by the database, so the caller supplies the
            // real value.
            AAPBEBenutzerID = 0;
            AAPBEBenutzer = string.Empty;
            AAPBEName = string.Empty;
            AAPBEVorname = string.Empty;
            AAPBEEMail = string.Empty;
            AAPBEAbteilung = string.Empty;
            AAPBEPasswort = string.Empty;
            // Status starts true, the only boolean defaulted to true in these model classes.
            AAPBEStatus = true;
            // The type is kept as an int, and this cast writes 0 for Normal; 1 or 2 would mark
            // Superadmin or Admin.
            AAPBEBenutzerTyp = (int)AAPMOBenutzer.AAPMOBenutzerTyp.Normal;
            // There is no security group yet: the ID and its navigation are both null, which keeps
            // the pair consistent.
            AAPSGSicherheitsGrID = null;
            AAPMOSicherheitsGruppe = null;
            AHIErsteller = string.Empty;
            AHIErstellDatum = null;
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = null;
        }

        #endregion

        #region Methoden (Public)

        /// <summary>
        /// Shallow Copy (eine Kopie des Objektes wird erstellt)
        /// </summary>
        public TItem Clone<TItem>()
        {
            // MemberwiseClone copies the AAPMOSicherheitsGruppe reference, so the original and the
            // clone share one group object, and changes to that group show in both. The cast
            // throws InvalidCastException if TItem is not compatible with AAPMOBenutzer.
            return (TItem)MemberwiseClone();
        }

        /// <summary>
        /// Deep Copy (eine Kopie des Objektes wird erstellt inkl. aller abhängigen Objekte)
        /// </summary>
        public TItem DeepClone<TItem>()
        {
            // AOUtilities.CloneObject decides how deep this copy goes; unlike with Clone, whether
            // the group object ends up shared depends on that helper.
            return AOUtilities.CloneObject<TItem>(this);
        }

        #endregion

        #region Tabellenfelder

        /// <summary>
        /// AAPBEBenutzerID
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AAPBEBenutzerID", TypeName = "int")]
        public int AAPBEBenutzerID
        {
            get;
            set;
        }

        /// <summary>
        /// AAPBEBenutzer
        /// </summary>
        [MaxLength(20)]
        [Column("AAPBEBenutzer", TypeName = "nvarchar")]
        public string AAPBEBenutzer
        {
            // The login name is limited to 20 characters, as are the audit user fields.
            get;
            set;
        }

        /// <summary>
        /// AAPBEName
        /// </summary>
        [MaxLength(50)]
        [Column("AAPBEName", TypeName = "nvarchar")]
        public string AAPBEName
        {
            get;
            set;
        }

        /// <summary>
        /// AAPBEVorname
        /// </summary>
        [MaxLength(50)]
        [Column("AAPBEVorname", TypeName = "nvarchar")]
        public string AAPBEVorname
        {
            get;
            set;
        }

        /// <summary>
        /// AAPBEPasswort
        /// </summary>
        [MaxLength(80)]
        [Column("AAPBEPasswort", TypeName = "nvarchar")]
        public string AAPBEPasswort
        {
            get;
            set;
        }

        /// <summary>
        /// AAPBEEMail
        /// </summary>
        [MaxLength(50)]
        [Column("AAPBEEMail", TypeName = "nvarchar")]
        public string AAPBEEMail
        {
            get;
            set;
        }

        /// <summary>
        /// AAPBEAbteilung
        /// </summary>
        [MaxLength(30)]
        [Column("AAPBEAbteilung", TypeName = "nvarchar")]
        public string AAPBEAbteilung
        {
            get;
            set;
        }

        /// <summary>
        /// AAPBEStatus
        /// </summary>
        [Column("AAPBEStatus")]
        public bool AAPBEStatus
        {
            get;
            set;
        }

        /// <summary>
        /// AAPBEBenutzerTyp
        /// </summary>
        [Column("AAPBEBenutzerTyp", TypeName = "int")]
        public int AAPBEBenutzerTyp
        {
            // Any int fits here; the values named in the enums above run from 0 to 3.
            get;
            set;
        }

        /// <summary>
        /// AAPSGSicherheitsGrID
        /// </summary>
        [Column("AAPSGSicherheitsGrID", TypeName = "int")]
        public int? AAPSGSicherheitsGrID
        {
            get;
            set;
        }

        /// <summary>
        /// AAPMOSicherheitsGruppe
        /// </summary>
        [XmlIgnore]
        [ForeignKey("AAPSGSicherheitsGrID")]
        public virtual AAPMOSicherheitsGruppe AAPMOSicherheitsGruppe
        {
            // The group is joined through AAPSGSicherheitsGrID. XmlIgnore keeps XmlSerializer from
            // writing the group, so only the ID survives an XML round trip.
            get;
            set;
        }

        /// <summary>
        /// AHIErsteller
        /// </summary>
        [MaxLength(20)]
        [Column("AHIErsteller", TypeName = "nvarchar")]
        public string AHIErsteller
        {
            get;
            set;
        }

        /// <summary>
        /// AHIErstellDatum
        /// </summary>
        [Column("AHIErstellDatum")]
        public DateTime? AHIErstellDatum
        {
            get;
            set;
        }

        /// <summary>
        /// AHIAenderer
        /// </summary>
        [MaxLength(20)]
        [Column("AHIAenderer", TypeName = "nvarchar")]
        public string AHIAenderer
        {
            get;
            set;
        }

        /// <summary>
        /// AHIAenderungsDatum
        /// </summary>
        [Column("AHIAenderungsDatum")]
        public DateTime? AHIAenderungsDatum
        {
            get;
            set;
        }

        #endregion
    }
}
