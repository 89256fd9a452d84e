/*
 * Entity class for a currency keyed by its three-character ISO code. It holds names in German,
 * French, Italian and English, plus two unmapped display texts. Clone and DeepClone give shallow
 * and deep copies.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model
{
    /// <summary>
    /// Stellt die Tabelle für das System-Objekt 'Währung' dar (Schlüssel: ISO-Code).
    /// </summary>
    [Serializable()]
    [Table(ASYMOWaehrung.TABELLENNAME)]
    public class ASYMOWaehrung : IAOCloneable
    {
        public const string TABELLENNAME = "ASYWaehrung";

        /// <summary>
        /// The key and the names start as empty strings, so a new currency has no null text among
        /// them.
        /// </summary>
        public ASYMOWaehrung()
        {
            ASYWRISOCode = string.Empty;
            ASYWRBezeichnungDE = string.Empty;
            ASYWRBezeichnungFR = string.Empty;
            ASYWRBezeichnungIT = string.Empty;
            ASYWRBezeichnungEN = string.Empty;
        }

        /// <summary>
        /// ISO-Code der Währung (z.B. CHF), Primary-Key.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [MaxLength(3)]
        [Column("ASYWRISOCode", TypeName = "nvarchar", Order = 1)]
        public string ASYWRISOCode { get; set; }

        /// <summary>
        /// Each language name holds at most 50 characters.
        /// </summary>
        [MaxLength(50)]
        [Column("ASYWRBezeichnungDE", TypeName = "nvarchar")]
        public string ASYWRBezeichnungDE { get; set; }

        [MaxLength(50)]
        [Column("ASYWRBezeichnungFR", TypeName = "nvarchar")]
        public string ASYWRBezeichnungFR { get; set; }

        [MaxLength(50)]
        [Column("ASYWRBezeichnungIT", TypeName = "nvarchar")]
        public string ASYWRBezeichnungIT { get; set; }

        [MaxLength(50)]
        [Column("ASYWRBezeichnungEN", TypeName = "nvarchar")]
        public string ASYWRBezeichnungEN { get; set; }

        /// <summary>
        /// Bezeichnung in der Sprache des Benutzers (von ASYDBWaehrung gesetzt).
        /// </summary>
        [XmlIgnore]
        [NotMapped]
        public string ASYWRBezeichnung { get; set; }

        /// <summary>
        /// Anzeige "ISO-Code - Bezeichnung".
        /// </summary>
        [XmlIgnore]
        [NotMapped]
        public string DisplayText { get; set; }

        /// <summary>
        /// Shallow copy; every member is a string, which cannot be changed in place, so the copy
        /// acts as a full one.
        /// </summary>
        public TItem Clone<TItem>()
        {
            return (TItem)MemberwiseClone();
        }

        /// <summary>
        /// Deep copy through AOUtilities.CloneObject, which takes strings over as they are, so the
        /// result here matches Clone.
        /// </summary>
        public TItem DeepClone<TItem>()
        {
            return AOUtilities.CloneObject<TItem>(this);
        }
    }
}
