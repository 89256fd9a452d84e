using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model
{
    #region Table

    /// <summary>
    /// Stellt die Tabelle für das System-Objekt 'Kantone' dar.
    /// </summary>
    [Serializable()]
    [Table(ASYMOKantone.TABELLENNAME)]
    public class ASYMOKantone : IAOCloneable
    {
        #region Tabelle

        /// <summary>
        /// Name der Datenbanktabelle.       
        /// </summary>
        public const string TABELLENNAME = "ASYKantone";

        #endregion

        #region Konstruktor

        /// <summary>
        /// Initializes a new instance of the <see cref="ASYMOKantone"/> class.
        /// </summary>
        public ASYMOKantone()
        {
            // The two-character canton code is the key and is not generated, so it has to be set
            // before saving.
            ASYKAKantonCode = string.Empty;
            // The four language names all start empty; ASYKABezeichnung is an unmapped field for
            // whichever name the caller puts there and is never filled here.
            ASYKABezeichnungDE = string.Empty;
            ASYKABezeichnungFR = string.Empty;
            ASYKABezeichnungIT = string.Empty;
            ASYKABezeichnungEN = string.Empty;
        }

        #endregion

        #region Enum

        /// <summary>
        /// Enum AmaMOEnumQSTBerechnungsModellTyp.
        /// </summary>
        public enum AMAMOEnumQSTBerechnungsModellTyp
        {
            /// <summary>
            /// NichtDefiniert.
            /// </summary>
            NichtDefiniert = 0,
            /// <summary>
            /// Monatsmodell.
            /// </summary>
            Monatsmodell = 10,
            /// <summary>
            /// Jahresmodell.
            /// </summary>
            Jahresmodell = 20,
        }

        #endregion

        #region Spalten

        /// <summary>
        /// KantonCode, Primary-Key.      
        /// nvarchar(2) 
        /// </summary>  
        [Key]        
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [MaxLength(2)]
        [Column("ASYKAKantonCode", TypeName = "nvarchar", Order = 1)]
        public string ASYKAKantonCode { get; set; }

        /// <summary>
        /// Bezeichnung DEUTSCH.      
        /// nvarchar(50) 
        /// </summary> 
        [MaxLength(50)]
        [Column("ASYKABezeichnungDE", TypeName = "nvarchar")]
        public string ASYKABezeichnungDE { get; set; }
       
        /// <summary>
        /// Bezeichnung FRANZÖSISCH.      
        /// nvarchar(50) 
        /// </summary>
        [MaxLength(50)]
        [Column("ASYKABezeichnungFR", TypeName = "nvarchar")]
        public string ASYKABezeichnungFR { get; set; }

        /// <summary>
        /// Bezeichnung ITALIENISCH.      
        /// nvarchar(50) 
        /// </summary>
        [MaxLength(50)]
        [Column("ASYKABezeichnungIT", TypeName = "nvarchar")]
        public string ASYKABezeichnungIT { get; set; }

        /// <summary>
        /// Bezeichnung ENGLISCH.      
        /// nvarchar(50) 
        /// </summary>
        [MaxLength(50)]
        [Column("ASYKABezeichnungEN", TypeName = "nvarchar")]
        public string ASYKABezeichnungEN { get; set; }

        #endregion

        #region Konstruktor (Nicht gemappt)

        /// <summary>
        /// Bezeichnung.
        /// </summary>
        [XmlIgnore]
        [NotMapped]
        public string? ASYKABezeichnung { get; set; }

        /// <summary>
        /// DisplayText.
        /// </summary>
        [XmlIgnore]
        [NotMapped]
        public string DisplayText { get; set; }

        /// <summary>
        /// QSTBerechnungsmodell.
        /// </summary>
        [XmlIgnore]
        [NotMapped]
        public int QSTBerechnungsmodell { get; set; }
        #endregion    

        #region Methoden

        /// <summary>
        /// Clone.
        /// </summary>
        /// <typeparam name="TItem"></typeparam>
        /// <returns></returns>
        public TItem Clone<TItem>()
        {
            // Shallow copy; the unmapped text fields and QSTBerechnungsmodell are copied along
            // with the mapped columns.
            return (TItem)MemberwiseClone();
        }

        /// <summary>
        /// DeepClone.
        /// </summary>
        /// <typeparam name="TItem"></typeparam>
        /// <returns></returns>
        public TItem DeepClone<TItem>()
        {
            // Deep copy through AOUtilities.CloneObject.
            return AOUtilities.CloneObject<TItem>(this);
        }

        #endregion
    }

    #endregion
}
