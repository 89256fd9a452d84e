using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;
using Microsoft.EntityFrameworkCore;

namespace GalneLor.Model {

    /// <summary>
    /// AMAMOLOMandantArbeitsstaetteDetail - Standort/Arbeitsstätte eines Arbeitsgebers im Mandanten (Details)
    /// </summary>
    [Serializable]
    [Table(TABELLENNAME)]
    public class AMAMOLOMandantArbeitsstaetteDetail : IAOCloneable {

        #region Members

        /// <summary>
        /// The table name omits "MO" from the class name.
        /// </summary>
        public const string TABELLENNAME = "AMALOMandantArbeitsstaetteDetail";

        #endregion

        #region Constructor

        /// <summary>
        /// Both key parts default to 0 and are assigned by the program, so the detail ID must be
        /// unique within each workplace.
        /// </summary>
        public AMAMOLOMandantArbeitsstaetteDetail() {
            AMAASArbeitsstaetteID = 0;
            AMAADDetailID = 0;
            AMAADArbeitsZeitProWoche = null;
            AMAADLektionenProWoche = null;
            AHIErsteller = string.Empty;
            AHIErstellDatum = null;
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = null;
        }

        #endregion

        /// <summary>
        /// Schlüsselfeld - Gesetzt von GalneLor
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAASArbeitsstaetteID", Order = 1, TypeName = "int")]
        public int AMAASArbeitsstaetteID { get; set; }

        /// <summary>
        /// A detail belongs to exactly one workplace through the first key part; the workplace's
        /// detail list is the other side of this link.
        /// </summary>
        [XmlIgnore]
        [ForeignKey("AMAASArbeitsstaetteID")]
        public virtual AMAMOLOMandantArbeitsstaette MandantArbeitsstaette { get; set; }

        /// <summary>
        /// Schlüsselfeld
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAADDetailID", Order = 2, TypeName = "int")]
        public int AMAADDetailID { get; set; }

        /// <summary>
        /// Arbeitszeit in Stunden pro Woche
        /// </summary>
        [Column("AMAADArbeitsZeitProWoche")]
        [Precision(18, 2)]
        public decimal? AMAADArbeitsZeitProWoche { get; set; }

        /// <summary>
        /// Anzahl Unterrichtslektionen pro Woche
        /// </summary>
        [Column("AMAADLektionenProWoche")]
        [Precision(18, 2)]
        public decimal? AMAADLektionenProWoche { get; set; }

        /// <summary>
        /// Audit user fields are capped at 20 characters.
        /// </summary>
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

        /// <summary>
        /// Anzeige für XAML-Comboboxen
        /// </summary>
        [XmlIgnore]
        [NotMapped]
        public string DisplayTextCombobox { get; set; }

        /// <summary>
        /// Key für XAML-Comboboxen
        /// </summary>
        [XmlIgnore]
        [NotMapped]
        public string ArbeitsstaetteDetailKeyCombobox { get; set; }

        /// <summary>
        /// Erzeuge eine flache Kopie eines Objektes
        /// </summary>
        /// <typeparam name="TItem">Typ des zu kopierenden Objektes</typeparam>
        /// <returns>Kopie des Objektes</returns>
        public TItem Clone<TItem>() {
            // The copy shares the MandantArbeitsstaette reference with the source.
            return (TItem)this.MemberwiseClone();
        }

        /// <summary>
        /// Erzeuge eine tiefe Kopie eines Objektes
        /// </summary>
        /// <typeparam name="TItem">Typ des zu kopierenden Objektes</typeparam>
        /// <returns>Kopie des Objektes</returns>
        public TItem DeepClone<TItem>() {
            // Deep copy; the XmlIgnore combobox and navigation members depend on how CloneObject
            // handles them.
            return AOUtilities.CloneObject<TItem>(this);
        }
    }
}
