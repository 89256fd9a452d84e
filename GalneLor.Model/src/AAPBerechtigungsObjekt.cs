/*
 * Maps rows of the AAPBerechtigungsObjekt table through data-annotation attributes. Each
 * permission object is identified by its module ID, module element ID and object ID together,
 * carries a label in four languages and may belong to an object group. The navigation properties
 * are filled from the key columns by the mapper and are hidden from XML serialization.
 * BerechtigungsObjektTreeView is a separate, unmapped holder that combines these IDs with a
 * security group ID, an activity code ID, a single label and an
 * AAPMOSicherheitsGrBerechtigungsObj. Its constructor starts every member at zero, empty or a
 * fresh object.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model
{
    /// <summary>
    /// Berechtigungsobjekttabelle AAPBerechtigungsObjekt
    /// </summary>
    [Serializable]
    [Table(AAPMOBerechtigungsObjekt.TABELLENNAME)]
    public class AAPMOBerechtigungsObjekt
    {
        /// <summary>
        /// Tabellenname
        /// </summary>
        public const string TABELLENNAME = "AAPBerechtigungsObjekt";

        /// <summary>
        /// Konstruktor
        /// </summary>
        public AAPMOBerechtigungsObjekt() { }

        #region Tabellenfelder

        /// <summary>
        /// AAPMOModulID
        /// </summary>
        [Key]
        [Column("AAPMOModulID", TypeName = "int", Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int AAPMOModulID
        {
            // This is the first part of the three-column composite key, and Order 1 to 3 fixes the
            // key's column order. DatabaseGeneratedOption.None means the caller supplies this
            // value before inserting; if it is left unset, 0 is stored.
            get;
            set;
        }

        /// <summary>
        /// AAPMEModulElementID
        /// </summary>
        [Key]
        [Column("AAPMEModulElementID", TypeName = "int", Order = 2)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int AAPMEModulElementID
        {
            get;
            set;
        }

        /// <summary>
        /// AAPMOModulElement
        /// </summary>
        [XmlIgnore]
        [ForeignKey("AAPMOModulID, AAPMEModulElementID")]
        public virtual AAPMOModulElement AAPMOModulElement
        {
            // The mapper resolves this from the module ID and module element ID named in the
            // ForeignKey string, listed in key order. XmlIgnore keeps XmlSerializer from following
            // the related element, and virtual lets a proxy-building mapper override the getter.
            get;
            set;
        }

        /// <summary>
        /// AAPBEBerechtigungsObjID
        /// </summary>
        [Key]
        [Column("AAPBEBerechtigungsObjID", TypeName = "int", Order = 3)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int AAPBEBerechtigungsObjID
        {
            // This is the third key part, so the same object ID can repeat under another module or
            // element; only all three columns together identify a row.
            get;
            set;
        }

        /// <summary>
        /// Bezeichnung DE
        /// </summary>
        [MaxLength(80)]
        [Column("AAPBOBezeichnungDE", TypeName = "nvarchar")]
        public string AAPBOBezeichnungDE
        {
            // MaxLength limits each of the four labels to 80 characters. The constructor sets none
            // of them, so a new instance holds null here.
            get;
            set;
        }

        /// <summary>
        /// Bezeichnung FR
        /// </summary>
        [MaxLength(80)]
        [Column("AAPBOBezeichnungFR", TypeName = "nvarchar")]
        public string AAPBOBezeichnungFR
        {
            get;
            set;
        }

        /// <summary>
        /// Bezeichnung IT
        /// </summary>
        [MaxLength(80)]
        [Column("AAPBOBezeichnungIT", TypeName = "nvarchar")]
        public string AAPBOBezeichnungIT
        {
            get;
            set;
        }

        /// <summary>
        /// Bezeichnung EN
        /// </summary>
        [MaxLength(80)]
        [Column("AAPBOBezeichnungEN", TypeName = "nvarchar")]
        public string AAPBOBezeichnungEN
        {
            get;
            set;
        }

        /// <summary>
        /// AAPBOGBerechtigungsObjGrID
        /// </summary>
        [Column("AAPBOGBerechtigungsObjGrID", TypeName = "int")]
        public int? AAPBOGBerechtigungsObjGrID
        {
            // The group ID is nullable, and null means the object is in no group; the group
            // navigation below then stays null as well.
            get;
            set;
        }

        /// <summary>
        /// AAPMOBerechtigungsObjektGruppe
        /// </summary>
        [XmlIgnore]
        [ForeignKey("AAPBOGBerechtigungsObjGrID")]
        public virtual AAPMOBerechtigungsObjektGruppe ACEBerechtigungsObjektGruppe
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
        public string AAPBOBezeichnung
        {
            // NotMapped and XmlIgnore keep this label out of both the table and the XML output.
            // After loading or deserializing, it is null until other code assigns it.
            get;
            set;
        }

        #endregion
    }

    /// <summary>
    /// Berechtigungsobjektklasse für TreeView
    /// </summary>
    public class BerechtigungsObjektTreeView
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public BerechtigungsObjektTreeView()
        {
            // All IDs start at 0, including the nullable group ID, which is therefore not null on
            // a new instance.
            KeyID = 0;
            ParentID = 0;
            SicherheitsGruppeID = 0;
            ModulID = 0;
            ModulEelementID = 0;
            BerechtigungsObjektGruppeID = 0;
            BerechtigungsObjektID = 0;
            Bezeichnung = string.Empty;
            AktivitaetsCodeID = 0;
            // A fresh, empty instance is created here, so SicherheitsGrBerechtigungsObj is not
            // null on a newly built node; callers can still assign null later.
            SicherheitsGrBerechtigungsObj = new AAPMOSicherheitsGrBerechtigungsObj();
        }

        /// <summary>
        /// KeyID
        /// </summary>
        public int KeyID
        {
            get;
            set;
        }

        /// <summary>
        /// ParentID
        /// </summary>
        public int ParentID
        {
            get;
            set;
        }

        /// <summary>
        /// SicherheitsGruppeID
        /// </summary>
        public int SicherheitsGruppeID
        {
            get;
            set;
        }

        /// <summary>
        /// ModulID
        /// </summary>
        public int ModulID
        {
            get;
            set;
        }

        /// <summary>
        /// ModulEelementID
        /// </summary>
        public int ModulEelementID
        {
            get;
            set;
        }

        /// <summary>
        /// BerechtigungsObjektGruppeID
        /// </summary>
        public int? BerechtigungsObjektGruppeID
        {
            get;
            set;
        }

        /// <summary>
        /// BerechtigungsObjektID
        /// </summary>
        public int BerechtigungsObjektID
        {
            get;
            set;
        }

        /// <summary>
        /// Bezeichnung
        /// </summary>
        public string Bezeichnung
        {
            get;
            set;
        }

        /// <summary>
        /// AktivitaetsCodeID
        /// </summary>
        public int AktivitaetsCodeID
        {
            get;
            set;
        }

        /// <summary>
        /// AAPMOSicherheitsGrBerechtigungsObj
        /// </summary>
        public AAPMOSicherheitsGrBerechtigungsObj SicherheitsGrBerechtigungsObj
        {
            get;
            set;
        }
    }
}
