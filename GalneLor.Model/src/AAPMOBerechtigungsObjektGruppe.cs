/*
 * Maps rows of the AAPBerechtigungsObjektGruppe table: a group keyed by a caller-supplied ID, with
 * a label in four languages and one unmapped display label. Permission objects point to it through
 * their nullable AAPBOGBerechtigungsObjGrID.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model
{
    /// <summary>
    /// Berechtigungsobjektgruppentabelle AAPBerechtigungsObjektGruppe
    /// </summary>
    [Serializable]
    [Table(AAPMOBerechtigungsObjektGruppe.TABELLENNAME)]
    public class AAPMOBerechtigungsObjektGruppe
    {
        /// <summary>
        /// Tabellenname
        /// </summary>
        public const string TABELLENNAME = "AAPBerechtigungsObjektGruppe";

        /// <summary>
        /// Konstruktor
        /// </summary>
        public AAPMOBerechtigungsObjektGruppe() { }

        #region Tabellenfelder

        /// <summary>
        /// AAPBOGBerechtigungsObjGrID
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AAPBOGBerechtigungsObjGrID", TypeName = "int")]
        public int AAPBOGBerechtigungsObjGrID
        {
            // The database does not generate this ID, so the caller sets it before inserting;
            // AAPMOBerechtigungsObjekt uses this value in its optional group foreign key.
            get;
            set;
        }

        /// <summary>
        /// Bezeichnung DE
        /// </summary>
        [MaxLength(80)]
        [Column("AAPBOGBezeichnungDE", TypeName = "nvarchar")]
        public string AAPBOGBezeichnungDE
        {
            // The labels are capped at 80 characters and start null, since the constructor sets
            // nothing.
            get;
            set;
        }

        /// <summary>
        /// Bezeichnung FR
        /// </summary>
        [MaxLength(80)]
        [Column("AAPBOGBezeichnungFR", TypeName = "nvarchar")]
        public string AAPBOGBezeichnungFR
        {
            get;
            set;
        }

        /// <summary>
        /// Bezeichnung IT
        /// </summary>
        [MaxLength(80)]
        [Column("AAPBOGBezeichnungIT", TypeName = "nvarchar")]
        public string AAPBOGBezeichnungIT
        {
            get;
            set;
        }

        /// <summary>
        /// Bezeichnung EN
        /// </summary>
        [MaxLength(80)]
        [Column("AAPBOGBezeichnungEN", TypeName = "nvarchar")]
        public string AAPBOGBezeichnungEN
        {
            get;
            set;
        }

        #endregion

        #region Nicht-Tabellenfelder

        /// <summary>
        /// Bezeichnung
        /// </summary>
        [XmlIgnore]
        [NotMapped]
        public string AAPBOGBezeichnung
        {
            // This label is neither stored nor XML-serialized, so it is null after loading until
            // other code assigns it.
            get;
            set;
        }

        #endregion
    }
}
