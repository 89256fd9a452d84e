/*
 * Maps one row of the AMALOAufgabe table: an int key, two int type codes, an optional
 * AMAMOLOMitarbeiter, an activity text, a due date, a done flag and four AHI fields. The
 * Mitarbeiter navigation property is tied to AMAMIMitarbeiterID, so the ID and the linked object
 * together decide which AMAMOLOMitarbeiter row the entry points to. The nested enums name int
 * values, but both type properties are stored as plain ints.
 */
using GalneLor.Model;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GalneLor.Model
{
    [Serializable()]
    [Table(AMAMOLOAufgabe.TABELLENNAME)]
    public class AMAMOLOAufgabe : IAOCloneable
    {

        #region		Tabellenspezifisch
        public const string TABELLENNAME = "AMALOAufgabe";
        #endregion

        #region		Konstruktoren
        public AMAMOLOAufgabe()
        {
            AMAAUAufgabeID = 0;
            // Both type codes start at 0 and are plain ints. Nothing in this class checks them
            // against the nested enums.
            AMAAUAufgabeZuordnungsTyp = 0;
            AMAMIMitarbeiterID = null;
            AMAAUFaelligAm = null;
            AMAAUAufgabeTyp = 0;
            AMAAUAktivitaet = string.Empty;
            AMAAUAufgabeErledigt = false;
            Mitarbeiter = null;
            AHIErsteller = string.Empty;
            AHIErstellDatum = null;
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = null;
        }
        #endregion

        #region		Properties
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAAUAufgabeID", TypeName = "int", Order = 1)]
        public int AMAAUAufgabeID { get; set; }


        [Column("AMAAUAufgabeZuordnungsTyp", TypeName = "int")]
        public int AMAAUAufgabeZuordnungsTyp { get; set; }


        /// <summary>
        /// This ID is nullable, so an entry can exist without any AMAMOLOMitarbeiter. When it is
        /// null, the Mitarbeiter reference stays empty.
        /// </summary>
        [Column("AMAMIMitarbeiterID", TypeName = "int")]
        public int? AMAMIMitarbeiterID { get; set; }

        /// <summary>
        /// XmlIgnore keeps the XML serializer from writing the linked object, so XML output carries
        /// only AMAMIMitarbeiterID.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [ForeignKey("AMAMIMitarbeiterID")]
        public virtual AMAMOLOMitarbeiter Mitarbeiter { get; set; }

        /// <summary>
        /// This text allows at most 255 characters, while the AHI strings allow only 20.
        /// </summary>
        [MaxLength(255)]
        [Column("AMAAUAktivitaet", TypeName = "nvarchar")]
        public string AMAAUAktivitaet { get; set; }


        [Column("AMAAUFaelligAm")]
        public DateTime? AMAAUFaelligAm { get; set; }


        [Column("AMAAUAufgabeTyp", TypeName = "int")]
        public int AMAAUAufgabeTyp { get; set; }


        [Column("AMAAUAufgabeErledigt")]
        public bool AMAAUAufgabeErledigt { get; set; }


        [MaxLength(20)]
        [Column("AHIErsteller", TypeName = "nvarchar")]
        public string AHIErsteller { get; set; }


        [Column("AHIErstellDatum")]
        public DateTime? AHIErstellDatum { get; set; }


        [MaxLength(20)]
        [Column("AHIAenderer", TypeName = "nvarchar")]
        public string AHIAenderer { get; set; }


        [Column("AHIAenderungsDatum")]
        public DateTime? AHIAenderungsDatum { get; set; }


        #endregion

        #region		Methoden
        /// <summary>
        /// The shallow copy shares the Mitarbeiter reference with the original, so a change to that
        /// linked object shows through both.
        /// </summary>
        public TItem Clone<TItem>()
        {
            return (TItem)MemberwiseClone();
        }

        public TItem DeepClone<TItem>()
        {
            return AOUtilities.CloneObject<TItem>(this);
        }
        #endregion

        #region Enumerationen

        /// <summary>
        /// Aufgabe-Typ
        /// </summary>
        public enum AMAMOEnumAufgabeTyp
        {
            NichtDefiniert = 0,
            Lohnverarbeitung = 10,
            Allgemein = 20
        }

        /// <summary>
        /// Zuordnungs-Typ
        /// </summary>
        public enum AMAMOEnumAufgabeZuordnungsTyp
        {
            NichtDefiniert = 0,
            Unternehmen = 10,
            Mitarbeiter = 20
        }
        #endregion

    }
}
