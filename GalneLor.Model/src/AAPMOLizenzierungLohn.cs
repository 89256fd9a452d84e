using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GalneLor.Model
{
    /// <summary>
    /// Lizenzierungstabelle AAPLizenzierungLohn des Loginmandanten
    /// </summary>
    [Serializable]
    [Table(AAPMOLizenzierungLohn.TABELLENNAME)]
    public class AAPMOLizenzierungLohn : IAOCloneable
    {
        #region Konstanten

        /// <summary>
        /// Tabellenname
        /// </summary>
        public const string TABELLENNAME = "AAPLizenzierungLohn";

        #endregion

        #region Konstruktor

        /// <summary>
        /// Konstruktor
        /// </summary>
        public AAPMOLizenzierungLohn()
        {
            // The ID is not database generated, so it must be assigned before inserting; 0 is only
            // the initial value.
            AAPLLID = 0;
            AAPLLMandantID = 0;
            // Year and period start at 0, which is not a real year or month; set both before
            // saving.
            AAPLLJahr = 0;
            // Holds the month as the period of the licence for the login client.
            AAPLLPeriodeID = 0;
        }

        #endregion

        #region Methoden (Public)

        /// <summary>
        /// Shallow Copy (eine Kopie des Objektes wird erstellt)
        /// </summary>
        public TItem Clone<TItem>()
        {
            // All fields are value types or strings, so this shallow copy already behaves like an
            // independent copy.
            return (TItem)MemberwiseClone();
        }

        /// <summary>
        /// Deep Copy (eine Kopie des Objektes wird erstellt inkl. aller abhängigen Objekte)
        /// </summary>
        public TItem DeepClone<TItem>()
        {
            return AOUtilities.CloneObject<TItem>(this);
        }

        #endregion

        #region Tabellenfelder

        /// <summary>
        /// AAPLLID
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AAPLLID", TypeName = "int")]
        public int AAPLLID
        {
            get;
            set;
        }

        /// <summary>
        /// Login-MandantID
        /// </summary>
        [Column("AAPLLMandantID", TypeName = "int")]
        public int AAPLLMandantID
        {
            get;
            set;
        }

        /// <summary>
        /// Jahr
        /// </summary>
        [Column("AAPLLJahr", TypeName = "int")]
        public int AAPLLJahr
        {
            get;
            set;
        }

        /// <summary>
        /// Monat (Periode)
        /// </summary>
        [Column("AAPLLPeriodeID", TypeName = "int")]
        public int AAPLLPeriodeID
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
            // The audit strings are not initialised in the constructor, so they stay null until
            // they are set.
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
