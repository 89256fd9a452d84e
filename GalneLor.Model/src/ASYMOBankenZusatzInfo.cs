using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GalneLor.Model
{
    /// <summary>
    /// Stellt die Tabelle für das System-Objekt 'BankenZusatzInfo' dar.
    /// </summary>
    [Serializable()]
    [Table(ASYMOBankenZusatzInfo.TABELLENNAME)]
    public class ASYMOBankenZusatzInfo : IAOCloneable
    {
        #region Tabelle

        /// <summary>
        /// Name der Datenbanktabelle.       
        /// </summary>
        public const string TABELLENNAME = "ASYBankenZuastzInfo";

        #endregion

        #region Konstruktor

        /// <summary>
        /// Initializes a new instance of the <see cref="ASYMOBankenZusatzInfo"/> class.
        /// </summary>
        public ASYMOBankenZusatzInfo()
        {
            // The key is not database-generated; zero is only a default until the caller assigns a
            // value.
            ASYBZHauptsitz = 0;
            ASYBZName = string.Empty;
            ASYBZProg = 0;
            ASYBZFunk = 0;
            ASYBZLogoNr = 0;
            // ASYBZBrand maps to the column ASYBBrand, not ASYBZBrand; the property name and the
            // column name differ, so a raw SQL query has to use the column name.
            ASYBZBrand = string.Empty;
            // The two URL fields start empty rather than null and hold up to 150 characters each.
            ASYBUrl = string.Empty;
            ASYBUrlBrowser = string.Empty;

        }

        #endregion

        #region Spalten

        /// <summary>
        /// BZHauptsitz, Primary-Key.      
        /// int     
        /// </summary>       
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("ASYBZHauptsitz", TypeName = "int")]
        public int ASYBZHauptsitz { get; set; }

        /// <summary>
        /// BZName.      
        /// nvarchar(15) 
        /// </summary>
        [MaxLength(15)]
        [Column("ASYBZName", TypeName = "nvarchar")]
        public string ASYBZName { get; set; }

        /// <summary>
        /// BZProg.      
        /// int     
        /// </summary>
        [Column("ASYBZProg", TypeName = "int")]
        public int ASYBZProg { get; set; }

        /// <summary>
        /// BZFunk.      
        /// int     
        /// </summary>
        [Column("ASYBZFunk", TypeName = "int")]
        public int ASYBZFunk { get; set; }

        /// <summary>
        /// BZLogoNr.      
        /// int     
        /// </summary>
        [Column("ASYBZLogoNr", TypeName = "int")]
        public int ASYBZLogoNr { get; set; }

        /// <summary>
        /// BZBrand.      
        /// nvarchar(50) 
        /// </summary>
        [MaxLength(50)]
        [Column("ASYBBrand", TypeName = "nvarchar")]
        public string ASYBZBrand { get; set; }

        /// <summary>
        /// BUrl.      
        /// nvarchar(150) 
        /// </summary>
        [MaxLength(150)]
        [Column("ASYBUrl", TypeName = "nvarchar")]
        public string ASYBUrl { get; set; }

        /// <summary>
        /// BUrlBrowser.      
        /// nvarchar(150) 
        /// </summary>
        [MaxLength(150)]
        [Column("ASYBUrlBrowser", TypeName = "nvarchar")]
        public string ASYBUrlBrowser { get; set; }
        #endregion

        #region Methoden

        /// <summary>
        /// Clone.
        /// </summary>
        /// <typeparam name="TItem"></typeparam>
        /// <returns></returns>
        public TItem Clone<TItem>()
        {
            // Shallow copy; all members are strings or ints, so the copy cannot change the source
            // through them.
            return (TItem)MemberwiseClone();
        }

        /// <summary>
        /// DeepClone.
        /// </summary>
        /// <typeparam name="TItem"></typeparam>
        /// <returns></returns>
        public TItem DeepClone<TItem>()
        {
            // Deep copy through AOUtilities.CloneObject; for this all-value type the result
            // matches Clone.
            return AOUtilities.CloneObject<TItem>(this);
        }

        #endregion

    }
}
