/*
 * Maps a QST-relevant child entry of an employee to table AMALOMitarbeiterQSTKind, keyed by
 * employee ID, QST ID and a running number. The employee ID takes part in all three foreign keys.
 * The employee, the employee's QST record and the linked child therefore always belong to the same
 * employee. Each row carries an optional Abzugsberechtigt date range and an ignore flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model
{
    [Serializable]
    [Table("AMALOMitarbeiterQSTKind")]
    public class AMAMOLOMitarbeiterQSTKind : IAOCloneable
    {
        public const string TABELLENNAME = "AMALOMitarbeiterQSTKind";



        /// <summary>
        /// Only keys and data fields are set here. The AHI audit fields are not assigned, so the
        /// two audit strings start null rather than empty as in the other entities.
        /// </summary>
        public AMAMOLOMitarbeiterQSTKind()
        {
            AMAMIMitarbeiterID = 0;
            // An int here, whereas AMAMOLOMandantQST keeps a column of the same name as a string
            // of up to 20 characters.
            AMAMQQSTID = 0;
            AMAMIQSTMitarbeiterKindLaufNr = 0;
            AMAMKKindID = default;
            AMAMIQSTKindAbzugsberechtigtIgnorieren = default;
            AMAMIQSTKindAbzugsberechtigtVon = default;
            AMAMIQSTKindAbzugsberechtigtBis = default;
        }



        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAMIMitarbeiterID", Order = 1, TypeName = "int")]
        public int AMAMIMitarbeiterID { get; set; }

        [XmlIgnore]
        [ForeignKey("AMAMIMitarbeiterID")]
        public virtual AMAMOLOMitarbeiter Mitarbeiter { get; set; }


        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAMQQSTID", Order = 2, TypeName = "int")]
        public int AMAMQQSTID { get; set; }

        [XmlIgnore]
        [ForeignKey("AMAMIMitarbeiterID, AMAMQQSTID")]
        public virtual AMAMOLOMitarbeiterQST MitarbeiterQST { get; set; }


        /// <summary>
        /// Third key part, not generated by the database. The caller picks a running number that is
        /// unique within the employee and QST ID, e.g. 1, 2 and 3 for three children.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAMIQSTMitarbeiterKindLaufNr", Order = 3, TypeName = "int")]
        public int AMAMIQSTMitarbeiterKindLaufNr { get; set; }


        [Column("AMAMKKindID", TypeName = "int")]
        public int? AMAMKKindID { get; set; }

        /// <summary>
        /// Composite foreign key on the employee ID and AMAMKKindID. When AMAMKKindID is null, no
        /// child is linked and Kind stays null.
        /// </summary>
        [XmlIgnore]
        [ForeignKey("AMAMIMitarbeiterID, AMAMKKindID")]
        public virtual AMAMOLOMitarbeiterKind Kind { get; set; }


        /// <summary>
        /// Nullable, so null is distinct from false. The constructor sets this flag and both dates
        /// to null.
        /// </summary>
        [Column("AMAMIQSTKindAbzugsberechtigtIgnorieren")]
        public bool? AMAMIQSTKindAbzugsberechtigtIgnorieren { get; set; }

        [Column("AMAMIQSTKindAbzugsberechtigtVon")]
        public DateTime? AMAMIQSTKindAbzugsberechtigtVon { get; set; }

        [Column("AMAMIQSTKindAbzugsberechtigtBis")]
        public DateTime? AMAMIQSTKindAbzugsberechtigtBis { get; set; }


        [MaxLength(20)]
        [Column("AHIErsteller", TypeName = "nvarchar")]
        public string AHIErsteller { get; set; }

        [Column("AHIErstellDatum")]
        public System.DateTime? AHIErstellDatum { get; set; }

        [MaxLength(20)]
        [Column("AHIAenderer", TypeName = "nvarchar")]
        public string AHIAenderer { get; set; }

        [Column("AHIAenderungsDatum")]
        public DateTime? AHIAenderungsDatum { get; set; }






        #region generische Methoden

        public TItem Clone<TItem>()
        {
            return (TItem)(MemberwiseClone());
        }

        public TItem DeepClone<TItem>()
        {
            return AOUtilities.CloneObject<TItem>(this);
        }



        #endregion
    }
}
