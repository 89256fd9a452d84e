/*
 * Holds the shape of the AAPApplKonfiguration table: switches for user management and password
 * protection, an administrator password, a certificate installation mode and mail server settings.
 * It also carries the same AHI audit columns as the other entities here. The constructor sets
 * every string to empty and every nullable value to null, so a new object has no null strings.
 * Clone and DeepClone implement IAOCloneable: Clone copies fields with MemberwiseClone, while
 * DeepClone hands the object to AOUtilities.CloneObject.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GalneLor.Model
{
    /// <summary>
    /// Klasse der Applikationskonfigurationstabelle AAPApplKonfiguration
    /// </summary>
    [Serializable]
    [Table(AAPMOApplKonfiguration.TABELLENNAME)]
    public class AAPMOApplKonfiguration : IAOCloneable
    {
        /// <summary>
        /// Enumeration AAPMOELMInstallZertifikateTyp
        /// </summary>
        public enum AAPMOELMInstallZertifikateTyp
        {
            /// <summary>
            /// Nicht definiert
            /// </summary>
            NichtDefiniert = 0,
            /// <summary>
            /// Aktueller Benutzer
            /// </summary>
            AktuelleBenutzer = 1,
            /// <summary>
            /// Lokaler Computer
            /// </summary>
            LokalerComputer = 2
        }

        #region Konstanten

        /// <summary>
        /// Tabellenname
        /// </summary>
        public const string TABELLENNAME = "AAPApplKonfiguration";

        #endregion

        #region Konstruktor

        /// <summary>
        /// Konstruktor
        /// </summary>
        public AAPMOApplKonfiguration()
        {
            AAPAKID = 0;
            AAPAKBenutzerVerwaltungAktiv = false;
            AAPAKPasswortSchutzAktiv = false;
            AAPAKPasswort = string.Empty;
            // 0 is NichtDefiniert in AAPMOELMInstallZertifikateTyp. The column keeps the enum as a
            // plain int, so callers cast; for example,
            // (int)AAPMOELMInstallZertifikateTyp.LokalerComputer writes 2.
            AAPAKELMInstallZertifikate = 0;
            AAPAKMailZentraleKonfigAktiv = false;
            AAPAKMailPostausgangsServer = string.Empty;
            // The port is null, not 0, because int? lets the column hold no port at all.
            AAPAKMailPort = null;
            AAPAKMailSSLAktiv = false;
            AAPAKMailAuthentifizierungAktiv = false;
            AAPAKMailBenutzername = string.Empty;
            AAPAKMailKennwort = string.Empty;
            AHIErsteller = string.Empty;
            // The audit dates start null, and nothing in this class fills the AHI fields
            // afterwards.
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
            // MemberwiseClone copies each field one level deep, and strings and DateTime values
            // are immutable, so the copy's fields change independently of the original's. The cast
            // throws InvalidCastException when TItem is neither this class, a base type nor an
            // interface it implements; Clone<string>() is one such case.
            return (TItem)MemberwiseClone();
        }

        /// <summary>
        /// Deep Copy (eine Kopie des Objektes wird erstellt inkl. aller abhängigen Objekte)
        /// </summary>
        public TItem DeepClone<TItem>()
        {
            // This method only delegates, so how deep the copy goes depends on
            // AOUtilities.CloneObject; as with Clone, TItem decides the type of the result.
            return AOUtilities.CloneObject<TItem>(this);
        }

        #endregion

        #region Tabellenfelder

        /// <summary>
        /// AAPAKID
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AAPAKID", TypeName = "int")]
        public int AAPAKID
        {
            // The key is supplied by the caller rather than generated by the database, and the
            // constructor leaves it at 0.
            get;
            set;
        }

        /// <summary>
        /// Benutzerverwaltung aktiv
        /// </summary>
        [Column("AAPAKBenutzerVerwaltungAktiv")]
        public bool AAPAKBenutzerVerwaltungAktiv
        {
            get;
            set;
        }

        /// <summary>
        /// Passwortschutz aktiv
        /// </summary>
        [Column("AAPAKPasswortSchutzAktiv")]
        public bool AAPAKPasswortSchutzAktiv
        {
            get;
            set;
        }

        /// <summary>
        /// Administratoren Passwort
        /// </summary>
        [MaxLength(80)]
        [Column("AAPAKPasswort", TypeName = "nvarchar")]
        public string AAPAKPasswort
        {
            get;
            set;
        }

        /// <summary>
        /// ELM Round-Trip Zertifikate AAPMOELMInstallZertifikateTyp
        /// </summary>
        [Column("AAPAKELMInstallZertifikate", TypeName = "int")]
        public int AAPAKELMInstallZertifikate
        {
            // Holds an AAPMOELMInstallZertifikateTyp value as int. That enum names 0, 1 and 2, but
            // the property itself accepts any int without a check.
            get;
            set;
        }

        /// <summary>
        /// Mail-Einstellungen zentral konfigurieren
        /// </summary>
        [Column("AAPAKMailZentraleKonfigAktiv")]
        public bool AAPAKMailZentraleKonfigAktiv
        {
            get;
            set;
        }

        /// <summary>
        /// Ausgangsserver
        /// </summary>
        [MaxLength(50)]
        [Column("AAPAKMailPostausgangsServer", TypeName = "nvarchar")]
        public string AAPAKMailPostausgangsServer
        {
            // The server name is capped at 50 characters, the same limit as the mail user name and
            // password.
            get;
            set;
        }

        /// <summary>
        /// Port
        /// </summary>
        [Column("AAPAKMailPort", TypeName = "int")]
        public int? AAPAKMailPort
        {
            // There is no range check, so any int, including 0 or a negative number, can be
            // assigned and stored.
            get;
            set;
        }

        /// <summary>
        /// Sichere Verbindung aktiv
        /// </summary>
        [Column("AAPAKMailSSLAktiv")]
        public bool AAPAKMailSSLAktiv
        {
            get;
            set;
        }

        /// <summary>
        /// Authentifizierung aktiv
        /// </summary>
        [Column("AAPAKMailAuthentifizierungAktiv")]
        public bool AAPAKMailAuthentifizierungAktiv
        {
            get;
            set;
        }

        /// <summary>
        /// Benutzername
        /// </summary>
        [MaxLength(50)]
        [Column("AAPAKMailBenutzername", TypeName = "nvarchar")]
        public string AAPAKMailBenutzername
        {
            get;
            set;
        }

        /// <summary>
        /// Kennwort
        /// </summary>
        [MaxLength(50)]
        [Column("AAPAKMailKennwort", TypeName = "nvarchar")]
        public string AAPAKMailKennwort
        {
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
            // The audit user fields allow 20 characters, fewer than the 50 allowed for the mail
            // user name.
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
