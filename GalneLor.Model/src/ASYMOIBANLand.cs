using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GalneLor.Model
{
    #region Table

    /// <summary>
    /// Stellt die Tabelle für das System-Objekt 'IBANLand' dar.
    /// </summary>
    [Serializable()]
    [Table(ASYMOIBANLand.TABELLENNAME)]
    public class ASYMOIBANLand : IAOCloneable
    {
        #region Tabelle

        /// <summary>
        /// Name der Datenbanktabelle.       
        /// </summary>
        public const string TABELLENNAME = "ASYIBANLand";

        #endregion

        #region Konstruktor

        /// <summary>
        /// Initializes a new instance of the <see cref="ASYMOIBANLand"/> class.
        /// </summary>
        public ASYMOIBANLand()
        {
            // The country code is the primary key and is not generated; an empty code is only a
            // default and has to be replaced before saving.
            ASYILLandCD = string.Empty;
            // Zero stands for a length not yet set and is not a real IBAN length, so a check
            // against it would fail every IBAN.
            ASYILIBANLaenge = 0;

        }

        #endregion

        #region Spalten

        /// <summary>
        /// ILLandCD, Primary-Key.      
        /// nvarchar(2) 
        /// </summary>  
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [MaxLength(2)]
        [Column("ASYILLandCD", TypeName = "nvarchar", Order = 1)]
        public string ASYILLandCD { get; set; }

        /// <summary>
        /// ILIBANLaenge.      
        /// int     
        /// </summary>
        [Column("ASYILIBANLaenge", TypeName = "int")]
        public int ASYILIBANLaenge { get; set; }
      
        #endregion

        #region Methoden

        /// <summary>
        /// Clone.
        /// </summary>
        /// <typeparam name="TItem"></typeparam>
        /// <returns></returns>
        public TItem Clone<TItem>()
        {
            // Shallow copy; both members are immutable, so the copy is independent of the source.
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
