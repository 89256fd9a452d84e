using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model
{
    #region Table

    /// <summary>
    /// Stellt die Tabelle für das System-Objekt 'BCBankenstamm' dar.
    /// </summary>
    [Serializable()]
    [Table(ASYMOBCBankenstamm.TABELLENNAME)]
    public class ASYMOBCBankenstamm : IAOCloneable
    {
        #region Tabelle

        /// <summary>
        /// Name der Datenbanktabelle.       
        /// </summary>
        public const string TABELLENNAME = "ASYBCBankenstamm";

        #endregion

        #region Konstruktor

        /// <summary>
        /// Initializes a new instance of the <see cref="ASYMOBCBankenstamm"/> class.
        /// </summary>
        public ASYMOBCBankenstamm()
        {
            // The key ASYBCBID is not database-generated, so new rows need an ID set by the caller
            // before insert.
            ASYBCBID = 0;
            ASYBCBGruppe = 0;
            // ASYBCBBCNr is an int while ASYBCBBCNrNeu is a string of up to 5 characters, so
            // values passed between the two need a conversion.
            ASYBCBBCNr = 0;
            ASYBCBFilialID = string.Empty;
            ASYBCBBCNrNeu = string.Empty;
            ASYBCBSICNr = string.Empty;
            ASYBCBHauptsitz = 0;
            ASYBCBBCArt = string.Empty;

            // Null validity date means the row carries no start date.
            ASYBCGueltigAb = null;
            // The SIC, EuroSIC, language and type columns hold a single character each; longer
            // values break the MaxLength(1) rule.
            ASYBCBSIC = string.Empty;
            ASYBCBEuroSIC = string.Empty;
            ASYBCBSprache = string.Empty;
            ASYBCBKurzBez = string.Empty;
            ASYBCBName = string.Empty;
            ASYBCBStrasse = string.Empty;
            ASYBCBPostfach = string.Empty;
            ASYBCBPlz = string.Empty;
            ASYBCBOrt = string.Empty;
            ASYBCBTelefon = string.Empty;
            ASYBCBFax = string.Empty;
            ASYBCBVorwahl = string.Empty;
            // The country code holds at most 2 characters, the same length as the key of
            // ASYMOIBANLand.
            ASYBCBLandcode = string.Empty;
            ASYBCBPostkonto = string.Empty;
            // The SWIFT column holds up to 14 characters.
            ASYBCBSWIFT = string.Empty;
        }

        #endregion

        #region Spalten

        /// <summary>
        /// BCBID, Primary-Key.      
        /// int     
        /// </summary>       
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("ASYBCBID", TypeName = "int")]
        public int ASYBCBID { get; set; }

        /// <summary>
        /// BCBGruppe.      
        /// int     
        /// </summary>
        [Column("ASYBCBGruppe", TypeName = "int")]
        public int ASYBCBGruppe { get; set; }

        /// <summary>
        /// BCBBCNr.      
        /// int     
        /// </summary>
        [Column("ASYBCBBCNr", TypeName = "int")]
        public int ASYBCBBCNr { get; set; }

        /// <summary>
        /// BCBFilialID.      
        /// nvarchar(4) 
        /// </summary>
        [MaxLength(4)]
        [Column("ASYBCBFilialID", TypeName = "nvarchar")]
        public string ASYBCBFilialID { get; set; }

        /// <summary>
        /// BCBBCNrNeu.      
        /// nvarchar(5) 
        /// </summary>
        [MaxLength(5)]
        [Column("ASYBCBBCNrNeu", TypeName = "nvarchar")]
        public string ASYBCBBCNrNeu { get; set; }

        /// <summary>
        /// BCBSICNr.      
        /// nvarchar(6) 
        /// </summary>
        [MaxLength(6)]
        [Column("ASYBCBSICNr", TypeName = "nvarchar")]
        public string ASYBCBSICNr { get; set; }

        /// <summary>
        /// BCBHauptsitz.      
        /// int     
        /// </summary>
        [Column("ASYBCBHauptsitz", TypeName = "int")]
        public int ASYBCBHauptsitz { get; set; }

        /// <summary>
        /// BCBBCArt.      
        /// nvarchar(1) 
        /// </summary>
        [MaxLength(1)]
        [Column("ASYBCBBCArt", TypeName = "nvarchar")]
        public string ASYBCBBCArt { get; set; }

        /// <summary>
        /// BCGueltigAb.      
        /// datetime      
        /// </summary>
        [Column("ASYBCGueltigAb")]
        public DateTime? ASYBCGueltigAb { get; set; }

        /// <summary>
        /// BCBSIC.      
        /// nvarchar(1) 
        /// </summary>
        [MaxLength(1)]
        [Column("ASYBCBSIC", TypeName = "nvarchar")]
        public string ASYBCBSIC { get; set; }

        /// <summary>
        /// BCBEuroSIC.      
        /// nvarchar(1) 
        /// </summary>
        [MaxLength(1)]
        [Column("ASYBCBEuroSIC", TypeName = "nvarchar")]
        public string ASYBCBEuroSIC { get; set; }

        /// <summary>
        /// BCBSprache.      
        /// nvarchar(1) 
        /// </summary>
        [MaxLength(1)]
        [Column("ASYBCBSprache", TypeName = "nvarchar")]
        public string ASYBCBSprache { get; set; }

        /// <summary>
        /// BCBKurzBez.      
        /// nvarchar(15) 
        /// </summary>
        [MaxLength(15)]
        [Column("ASYBCBKurzBez", TypeName = "nvarchar")]
        public string ASYBCBKurzBez { get; set; }

        /// <summary>
        /// BCBName.      
        /// nvarchar(60) 
        /// </summary>
        [MaxLength(60)]
        [Column("ASYBCBName", TypeName = "nvarchar")]
        public string ASYBCBName { get; set; }

        /// <summary>
        /// BCBStrasse.      
        /// nvarchar(35) 
        /// </summary>
        [MaxLength(35)]
        [Column("ASYBCBStrasse", TypeName = "nvarchar")]
        public string ASYBCBStrasse { get; set; }

        /// <summary>
        /// BCBPostfach.      
        /// nvarchar(35) 
        /// </summary>
        [MaxLength(35)]
        [Column("ASYBCBPostfach", TypeName = "nvarchar")]
        public string ASYBCBPostfach { get; set; }

        /// <summary>
        /// BCBPlz.      
        /// nvarchar(10) 
        /// </summary>
        [MaxLength(10)]
        [Column("ASYBCBPlz", TypeName = "nvarchar")]
        public string ASYBCBPlz { get; set; }

        /// <summary>
        /// BCBOrt.      
        /// nvarchar(35) 
        /// </summary>
        [MaxLength(35)]
        [Column("ASYBCBOrt", TypeName = "nvarchar")]
        public string ASYBCBOrt { get; set; }

        /// <summary>
        /// BCBTelefon.      
        /// nvarchar(18) 
        /// </summary>
        [MaxLength(18)]
        [Column("ASYBCBTelefon", TypeName = "nvarchar")]
        public string ASYBCBTelefon { get; set; }

        /// <summary>
        /// BCBFax.      
        /// nvarchar(18) 
        /// </summary>
        [MaxLength(18)]
        [Column("ASYBCBFax", TypeName = "nvarchar")]
        public string ASYBCBFax { get; set; }

        /// <summary>
        /// BCBVorwahl.      
        /// nvarchar(5) 
        /// </summary>
        [MaxLength(5)]
        [Column("ASYBCBVorwahl", TypeName = "nvarchar")]
        public string ASYBCBVorwahl { get; set; }

        /// <summary>
        /// BCBLandcode.      
        /// nvarchar(2) 
        /// </summary>
        [MaxLength(2)]
        [Column("ASYBCBLandcode", TypeName = "nvarchar")]
        public string ASYBCBLandcode { get; set; }

        /// <summary>
        /// BCBPostkonto.      
        /// nvarchar(12) 
        /// </summary>
        [MaxLength(12)]
        [Column("ASYBCBPostkonto", TypeName = "nvarchar")]
        public string ASYBCBPostkonto { get; set; }

        /// <summary>
        /// BCBSWIFT.      
        /// nvarchar(14) 
        /// </summary>
        [MaxLength(14)]
        [Column("ASYBCBSWIFT", TypeName = "nvarchar")]
        public string ASYBCBSWIFT { get; set; }

        #endregion

        #region Konstruktor Listen

        /// <summary>
        /// DisplayText.
        /// </summary>
        [XmlIgnore]
        [NotMapped]
        public string DisplayText { get; set; }

        #endregion

        #region Methoden

        /// <summary>
        /// Clone.
        /// </summary>
        /// <typeparam name="TItem"></typeparam>
        /// <returns></returns>
        public TItem Clone<TItem>()
        {
            // Shallow copy; DisplayText is not mapped and is carried over together with the other
            // values.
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

    #region DB

    /// <summary>
    /// Stellt die Tabelle für das System-Objekt 'BCBankenstammDB' dar.
    /// </summary>
    public class ASYMOBCBankenstammDB
    {
        #region Konstruktor

        /// <summary>
        /// Initializes a new instance of the <see cref="ASYMOBCBankenstammDB"/> class.
        /// </summary>
        public ASYMOBCBankenstammDB()
        {
            // This unmapped twin repeats the defaults of ASYMOBCBankenstamm but carries no length,
            // key or column attributes, so nothing here enforces the database limits; fields added
            // to one class have to be added to the other by hand.
            ASYBCBID = 0;
            ASYBCBGruppe = 0;
            ASYBCBBCNr = 0;
            ASYBCBFilialID = string.Empty;
            ASYBCBBCNrNeu = string.Empty;
            ASYBCBSICNr = string.Empty;
            ASYBCBHauptsitz = 0;
            ASYBCBBCArt = string.Empty;

            ASYBCGueltigAb = null;
            ASYBCBSIC = string.Empty;
            ASYBCBEuroSIC = string.Empty;
            ASYBCBSprache = string.Empty;
            ASYBCBKurzBez = string.Empty;
            ASYBCBName = string.Empty;
            ASYBCBStrasse = string.Empty;
            ASYBCBPostfach = string.Empty;
            ASYBCBPlz = string.Empty;
            ASYBCBOrt = string.Empty;
            ASYBCBTelefon = string.Empty;
            ASYBCBFax = string.Empty;
            ASYBCBVorwahl = string.Empty;
            ASYBCBLandcode = string.Empty;
            ASYBCBPostkonto = string.Empty;
            ASYBCBSWIFT = string.Empty;
        }

        #endregion

        #region Spalten

        /// <summary>
        /// BCBID, Primary-Key.      
        /// int     
        /// </summary>       
        public int ASYBCBID { get; set; }

        /// <summary>
        /// BCBGruppe.      
        /// int     
        /// </summary>
        public int ASYBCBGruppe { get; set; }

        /// <summary>
        /// BCBBCNr.      
        /// int     
        /// </summary>
        public int ASYBCBBCNr { get; set; }

        /// <summary>
        /// BCBFilialID.      
        /// nvarchar(4) 
        /// </summary>
        public string ASYBCBFilialID { get; set; }

        /// <summary>
        /// BCBBCNrNeu.      
        /// nvarchar(5) 
        /// </summary>
        public string ASYBCBBCNrNeu { get; set; }

        /// <summary>
        /// BCBSICNr.      
        /// nvarchar(6) 
        /// </summary>
        public string ASYBCBSICNr { get; set; }

        /// <summary>
        /// BCBHauptsitz.      
        /// int     
        /// </summary>
        public int ASYBCBHauptsitz { get; set; }

        /// <summary>
        /// BCBBCArt.      
        /// nvarchar(1) 
        /// </summary>
        public string ASYBCBBCArt { get; set; }

        /// <summary>
        /// BCGueltigAb.      
        /// datetime      
        /// </summary>
        public DateTime? ASYBCGueltigAb { get; set; }

        /// <summary>
        /// BCBSIC.      
        /// nvarchar(1) 
        /// </summary>
        public string ASYBCBSIC { get; set; }

        /// <summary>
        /// BCBEuroSIC.      
        /// nvarchar(1) 
        /// </summary>
        public string ASYBCBEuroSIC { get; set; }

        /// <summary>
        /// BCBSprache.      
        /// nvarchar(1) 
        /// </summary>
        public string ASYBCBSprache { get; set; }

        /// <summary>
        /// BCBKurzBez.      
        /// nvarchar(15) 
        /// </summary>
        public string ASYBCBKurzBez { get; set; }

        /// <summary>
        /// BCBName.      
        /// nvarchar(60) 
        /// </summary>
        public string ASYBCBName { get; set; }

        /// <summary>
        /// BCBStrasse.      
        /// nvarchar(35) 
        /// </summary>
        public string ASYBCBStrasse { get; set; }

        /// <summary>
        /// BCBPostfach.      
        /// nvarchar(35) 
        /// </summary>
        public string ASYBCBPostfach { get; set; }

        /// <summary>
        /// BCBPlz.      
        /// nvarchar(10) 
        /// </summary>
        public string ASYBCBPlz { get; set; }

        /// <summary>
        /// BCBOrt.      
        /// nvarchar(35) 
        /// </summary>
        public string ASYBCBOrt { get; set; }

        /// <summary>
        /// BCBTelefon.      
        /// nvarchar(18) 
        /// </summary>
        public string ASYBCBTelefon { get; set; }

        /// <summary>
        /// BCBFax.      
        /// nvarchar(18) 
        /// </summary>
        public string ASYBCBFax { get; set; }

        /// <summary>
        /// BCBVorwahl.      
        /// nvarchar(5) 
        /// </summary>
        public string ASYBCBVorwahl { get; set; }

        /// <summary>
        /// BCBLandcode.      
        /// nvarchar(2) 
        /// </summary>
        public string ASYBCBLandcode { get; set; }

        /// <summary>
        /// BCBPostkonto.      
        /// nvarchar(12) 
        /// </summary>
        public string ASYBCBPostkonto { get; set; }

        /// <summary>
        /// BCBSWIFT.      
        /// nvarchar(14) 
        /// </summary>
        public string ASYBCBSWIFT { get; set; }

        #endregion

    }


    #endregion

}
