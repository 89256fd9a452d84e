/*
 * Entity Framework data-annotation models for a group of ASY tables, each mapped class bound to
 * the table named in its own TABELLENNAME constant, with every column name pinned by a Column
 * attribute. Properties marked NotMapped and XmlIgnore carry display values and related objects
 * that live neither in the table nor in XML output. The classes that implement IAOCloneable share
 * one pattern: Clone makes a shallow MemberwiseClone, and DeepClone hands the object to
 * AOUtilities.CloneObject. The ASYMOPlzDB, ASYMOStaatenDB and ASYMOUmwandlungPlzGemeindeDB classes
 * repeat the stored columns of their mapped counterparts as plain properties with no attributes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GalneLor.Model
{
    /// <summary>
    /// The Table attribute reads the TABELLENNAME constant below, so editing that constant changes
    /// the table this class maps to.
    /// </summary>
    [Table(TABELLENNAME)]
    public class ASYMOKunde
    {
        public const string TABELLENNAME = "ASYKunde";

        public ASYMOKunde()
        {

        }

        /// <summary>
        /// Both Key properties together form a composite key, and the Column Order values 0 and 1
        /// rank its two parts; neither number alone identifies a row.
        /// </summary>
        [Key]
        [Column("ASYKULizenzNr1", Order = 0, TypeName = "int")]
        public Int32 ASYKULizenzNr1 { get; set; }

        [Key]
        [Column("ASYKULizenzNr2", Order = 1, TypeName = "int")]
        public Int32 ASYKULizenzNr2 { get; set; }

        /// <summary>
        /// Not part of the key, so several rows may carry the same value here.
        /// </summary>
        [Column("ASYKUTreuhandNr", TypeName = "int")]
        public Int32 ASYKUTreuhandNr { get; set; }
    }

    [Table(TABELLENNAME)]
    public class ASYMOKundeLiz
    {
        public const string TABELLENNAME = "ASYKundeLiz";

        public ASYMOKundeLiz()
        {

        }

        /// <summary>
        /// Composite key built the same way as in ASYMOKunde, ranked by Column Order 0 and 1.
        /// </summary>
        [Key]
        [Column("ASYKLLizenzNr1", Order = 0, TypeName = "int")]
        public Int32 ASYKLLizenzNr1 { get; set; }

        [Key]
        [Column("ASYKLLizenzNr2", Order = 1, TypeName = "int")]
        public Int32 ASYKLLizenzNr2 { get; set; }

        /// <summary>
        /// A non-nullable DateTime, so a row built without setting it stores DateTime.MinValue.
        /// </summary>
        [Column("ASYKLDatum")]
        public DateTime ASYKLDatum { get; set; }

        [Column("ASYKLTreuhandNr", TypeName = "int")]
        public Int32 ASYKLTreuhandNr { get; set; }

        /// <summary>
        /// The constructor sets none of the string columns, so they stay null until assigned;
        /// MaxLength limits this one to 16 characters.
        /// </summary>
        [Column("ASYKLProdukteCode", TypeName = "nvarchar"), MaxLength(16)]
        public String ASYKLProdukteCode { get; set; }

        [Column("ASYKLName", TypeName = "nvarchar"), MaxLength(50)]
        public String ASYKLName { get; set; }

        [Column("ASYKLVorname", TypeName = "nvarchar"), MaxLength(50)]
        public String ASYKLVorname { get; set; }

        [Column("ASYKLStrasse", TypeName = "nvarchar"), MaxLength(50)]
        public String ASYKLStrasse { get; set; }

        [Column("ASYKLPlz", TypeName = "nvarchar"), MaxLength(16)]
        public String ASYKLPlz { get; set; }

        [Column("ASYKLOrt", TypeName = "nvarchar"), MaxLength(50)]
        public String ASYKLOrt { get; set; }

    }

    [Table(TABELLENNAME)]
    public class ASYMOLizenz
    {
        public const string TABELLENNAME = "ASYLizenz";

        public ASYMOLizenz()
        {
        }

        /// <summary>
        /// DatabaseGeneratedOption.None means the database creates no key value, so the caller must
        /// set ASYLIFeldNr before an insert, and two inserts with the same number collide.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("ASYLIFeldNr", TypeName = "int")]
        public Int32 ASYLIFeldNr { get; set; }

        /// <summary>
        /// Values longer than 25 characters exceed the declared MaxLength.
        /// </summary>
        [Column("ASYLIWert", TypeName = "nvarchar"), MaxLength(25)]
        public String ASYLIWert { get; set; }
    }

    [Table(TABELLENNAME)]
    public class ASYMOLogo
    {
        public const string TABELLENNAME = "ASYLogo";

        public ASYMOLogo()
        {
        }

        /// <summary>
        /// The logo number is one half of a composite key with the font size, so one logo number
        /// can hold a separate image for each font size; the database generates neither part.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("ASYLOLogoNr", Order = 0, TypeName = "int")]
        public Int32 ASYLOLogoNr { get; set; }

        [Key]
        [Column("ASYLOFontSize", Order = 1, TypeName = "int")]
        public Int32 ASYLOFontSize { get; set; }

        /// <summary>
        /// MaxLength with no number allows the largest length the provider supports, so the image
        /// bytes have no fixed upper bound here.
        /// </summary>
        [Column("ASYLOBild")]
        [DataType("blob")]
        [MaxLength]
        public Byte[] ASYLOBild { get; set; }
    }

    [Table(TABELLENNAME)]
    public class ASYMOParameter
    {
        public const string TABELLENNAME = "ASYParameter";

        /// <summary>
        /// These code strings are 6, 11 and 10 characters long, all within the 20-character
        /// MaxLength of ASYPACode, so they fit as values of that key column.
        /// </summary>
        public const string SYDATENBANKVERSION = "SYDBVE";
        public const string SYSDBVERAOK = "SYSDBVERAOK";
        public const string SYSDBVEPLZ = "SYSDBVEPLZ";

        /// <summary>
        /// Code and value start empty rather than null, and the creation and change dates start
        /// null, so a new parameter has no audit dates until they are assigned.
        /// </summary>
        public ASYMOParameter()
        {
            ASYPACode = String.Empty;
            ASYPAWert = String.Empty;

            AHIErsteller = String.Empty;
            AHIErstellDatum = null;
            AHIAenderer = String.Empty;
            AHIAenderungsDatum = null;
        }

        [Key]
        [Column("ASYPACode", TypeName = "nvarchar"), MaxLength(20)]
        public String ASYPACode { get; set; }

        [Column("ASYPAWert", TypeName = "nvarchar"), MaxLength(20)]
        public String ASYPAWert { get; set; }

        [Column("AHIErsteller", TypeName = "nvarchar"), MaxLength(20)]
        public String? AHIErsteller { get; set; }

        [Column("AHIErstellDatum")]
        public DateTime? AHIErstellDatum { get; set; }

        [Column("AHIAenderer", TypeName = "nvarchar"), MaxLength(20)]
        public String? AHIAenderer { get; set; }

        [Column("AHIAenderungsDatum")]
        public DateTime? AHIAenderungsDatum { get; set; }
    }

    [Table(TABELLENNAME)]
    public class ASYMOPartner
    {
        public const string TABELLENNAME = "ASYPartner";

        public ASYMOPartner()
        {

        }

        /// <summary>
        /// The database does not generate the partner number; the caller supplies it before an
        /// insert.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("ASYTRPartnerNr", TypeName = "int")]
        public Int32 ASYTRPartnerNr { get; set; }

        /// <summary>
        /// A non-nullable date, so an unset value is stored as DateTime.MinValue.
        /// </summary>
        [Column("ASYTRGueltigAbDatum")]
        public DateTime ASYTRGueltigAbDatum { get; set; }

        /// <summary>
        /// Here and in the three logo properties that follow, the property name differs from the
        /// stored column name; the Column string fixes the mapping, so a property can be renamed
        /// freely but the string must stay.
        /// </summary>
        [Column("ASYTRLogoNrVVAgro", TypeName = "int")]
        public Int32 ASYTRLogoNrVollVersAgro { get; set; }

        [Column("ASYTRLogoNrVVKMU", TypeName = "int")]
        public Int32 ASYTRLogoNrVollVersKMU { get; set; }

        [Column("ASYTRLogoNrAssAgro", TypeName = "int")]
        public Int32 ASYTRLogoNrAssistentAgro { get; set; }

        [Column("ASYTRLogoNrAssKMU", TypeName = "int")]
        public Int32 ASYTRLogoNrAssistentKMU { get; set; }

        /// <summary>
        /// These eight memo number columns are plain ints with no relation declared in this file,
        /// so nothing here checks them against ASYMOPartnerDetail rows.
        /// </summary>
        [Column("ASYTRAnzeigeMemoNrVVAgro", TypeName = "int")]
        public Int32 ASYTRAnzeigeMemoNrVVAgro { get; set; }

        [Column("ASYTRAnzeigeMemoNrVVKMU", TypeName = "int")]
        public Int32 ASYTRAnzeigeMemoNrVVKMU { get; set; }

        [Column("ASYTRAnzeigeMemoNrAssAgro", TypeName = "int")]
        public Int32 ASYTRAnzeigeMemoNrAssAgro { get; set; }

        [Column("ASYTRAnzeigeMemoNrAssKMU", TypeName = "int")]
        public Int32 ASYTRAnzeigeMemoNrAssKMU { get; set; }

        [Column("ASYTRKontaktMemoNr1Agro", TypeName = "int")]
        public Int32 ASYTRKontaktMemoNr1Agro { get; set; }

        [Column("ASYTRKontaktMemoNr1KMU", TypeName = "int")]
        public Int32 ASYTRKontaktMemoNr1KMU { get; set; }

        [Column("ASYTRKontaktMemoNr2Agro", TypeName = "int")]
        public Int32 ASYTRKontaktMemoNr2Agro { get; set; }

        [Column("ASYTRKontaktMemoNr2KMU", TypeName = "int")]
        public Int32 ASYTRKontaktMemoNr2KMU { get; set; }

        /// <summary>
        /// Left null by the constructor, unlike the int columns, which default to 0.
        /// </summary>
        [Column("ASYTRSetupCode", TypeName = "nvarchar"), MaxLength(20)]
        public String ASYTRSetupCode { get; set; }

    }

    /// <summary>
    /// Serializable, with a key the caller assigns, and a byte array holding the stored data for
    /// that key.
    /// </summary>
    [Serializable]
    [Table(TABELLENNAME)]
    public class ASYMOPartnerDetail : IAOCloneable
    {
        public const string TABELLENNAME = "ASYPartnerDetail";

        public ASYMOPartnerDetail()
        {
            ASYMEMemoNr = 0;
            // Data starts null, so code reading ASYMEDaten on a new instance must handle the
            // missing array.
            ASYMEDaten = null;
        }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("ASYMEMemoNr", TypeName = "int")]
        public Int32 ASYMEMemoNr { get; set; }

        /// <summary>
        /// DataType("blob") is a metadata hint only; unlike ASYLOBild, no MaxLength is declared
        /// here.
        /// </summary>
        [Column("ASYMEDaten")]
        [DataType("blob")]
        public Byte[] ASYMEDaten { get; set; }

        /// <summary>
        /// MemberwiseClone copies the fields one by one, so the clone shares the same ASYMEDaten
        /// array and writing into it changes both objects; the cast throws InvalidCastException
        /// when TItem is not a type this object can be cast to.
        /// </summary>
        public TItem Clone<TItem>()
        {
            return (TItem)this.MemberwiseClone();
        }

        /// <summary>
        /// The copy is made by AOUtilities.CloneObject, so how deep it reaches is decided there,
        /// not here.
        /// </summary>
        public TItem DeepClone<TItem>()
        {
            return AOUtilities.CloneObject<TItem>(this);
        }
    }

    [Serializable]
    [Table(TABELLENNAME)]
    public class ASYMOPlz : IAOCloneable
    {
        public const string TABELLENNAME = "ASYPlz";

        /// <summary>
        /// Every stored column starts at 0 or an empty string, and DisplayText starts empty;
        /// Gemeinde and Kanton are not set and stay null.
        /// </summary>
        public ASYMOPlz()
        {
            ASYPZONrp = 0;
            ASYPZPlzTyp = 0;
            ASYPZPlz = 0;
            ASYPZPlzZusatz = String.Empty;
            ASYPZOrt18 = String.Empty;
            ASYPZOrt27 = String.Empty;
            ASYPZKantonCD = String.Empty;
            ASYPZBFSNr = 0;
            DisplayText = String.Empty;
        }

        /// <summary>
        /// The caller assigns this key; the database generates none.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("ASYPZONrp", TypeName = "int")]
        public Int32 ASYPZONrp { get; set; }

        [Column("ASYPZPlzTyp", TypeName = "int")]
        public Int32 ASYPZPlzTyp { get; set; }

        [Column("ASYPZPlz", TypeName = "int")]
        public Int32 ASYPZPlz { get; set; }

        [Column("ASYPZPlzZusatz", TypeName = "nvarchar"), MaxLength(2)]
        public String ASYPZPlzZusatz { get; set; }

        [Column("ASYPZOrt18", TypeName = "nvarchar"), MaxLength(30)]
        public String ASYPZOrt18 { get; set; }

        [Column("ASYPZOrt27", TypeName = "nvarchar"), MaxLength(50)]
        public String ASYPZOrt27 { get; set; }

        [Column("ASYPZKantonCD", TypeName = "nvarchar"), MaxLength(2)]
        public String ASYPZKantonCD { get; set; }

        [Column("ASYPZBFSNr", TypeName = "int")]
        public Int32 ASYPZBFSNr { get; set; }

        /// <summary>
        /// Excluded from both the table and XML output, so it is lost on a database round trip and
        /// on XML serialization.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [NotMapped]
        public String DisplayText { get; set; }


        /// <summary>
        /// Marked NotMapped, so Entity Framework does not fill this related object from a query; it
        /// stays null unless code assigns it.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [NotMapped]
        public virtual ASYMOStrukGemeinde? Gemeinde { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        [NotMapped]
        public virtual ASYMOKantone? Kanton { get; set; }

        /// <summary>
        /// The shallow copy shares the Gemeinde and Kanton instances with the original.
        /// </summary>
        public TItem Clone<TItem>()
        {
            return (TItem)this.MemberwiseClone();
        }

        public TItem DeepClone<TItem>()
        {
            return AOUtilities.CloneObject<TItem>(this);
        }
    }

    /// <summary>
    /// Same stored columns and constructor defaults as ASYMOPlz, but without mapping attributes,
    /// DisplayText or related objects.
    /// </summary>
    public class ASYMOPlzDB
    {
        public ASYMOPlzDB()
        {
            ASYPZONrp = 0;
            ASYPZPlzTyp = 0;
            ASYPZPlz = 0;
            ASYPZPlzZusatz = String.Empty;
            ASYPZOrt18 = String.Empty;
            ASYPZOrt27 = String.Empty;
            ASYPZKantonCD = String.Empty;
            ASYPZBFSNr = 0;
        }

        public Int32 ASYPZONrp { get; set; }

        public Int32 ASYPZPlzTyp { get; set; }

        public Int32 ASYPZPlz { get; set; }

        public String ASYPZPlzZusatz { get; set; }

        public String ASYPZOrt18 { get; set; }

        public String ASYPZOrt27 { get; set; }

        public String ASYPZKantonCD { get; set; }

        public Int32 ASYPZBFSNr { get; set; }
    }

    [Table(TABELLENNAME)]
    public class ASYMORegAoKunde
    {
        public const string TABELLENNAME = "ASYRegAoKunde";

        public ASYMORegAoKunde()
        {

        }

        /// <summary>
        /// The caller assigns this id; the database generates none.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("ASYRKId", TypeName = "int")]
        public Int32 ASYRKId { get; set; }

        [Column("ASYRKLizenzNr", TypeName = "nvarchar"), MaxLength(8)]
        public String ASYRKLizenzNr { get; set; }

        [Column("ASYRKInstallationsNr", TypeName = "nvarchar"), MaxLength(8)]
        public String ASYRKInstallationsNr { get; set; }

        [Column("ASYRKProdukteCode", TypeName = "nvarchar"), MaxLength(16)]
        public String ASYRKProdukteCode { get; set; }

        /// <summary>
        /// A non-nullable date, so an unset value is stored as DateTime.MinValue.
        /// </summary>
        [Column("ASYRKDatum")]
        public DateTime ASYRKDatum { get; set; }



    }

    [Serializable]
    [Table(TABELLENNAME)]
    public class ASYMOStaaten : IAOCloneable
    {
        public const string TABELLENNAME = "ASYStaaten";

        /// <summary>
        /// Only the stored columns get empty defaults; ASYSTBezeichnung and DisplayText are not set
        /// and start null, unlike DisplayText in ASYMOPlz.
        /// </summary>
        public ASYMOStaaten()
        {
            ASYSTStaatCode = String.Empty;
            ASYSTBezeichnungDE = String.Empty;
            ASYSTBezeichnungFR = String.Empty;
            ASYSTBezeichnungIT = String.Empty;
            ASYSTBezeichnungEN = String.Empty;
        }

        /// <summary>
        /// A single-column string key limited to 2 characters, assigned by the caller.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("ASYSTStaatCode", Order = 1, TypeName = "nvarchar"), MaxLength(2)]
        public String ASYSTStaatCode { get; set; }

        [Column("ASYSTBezeichnungDE", TypeName = "nvarchar"), MaxLength(50)]
        public String ASYSTBezeichnungDE { get; set; }

        [Column("ASYSTBezeichnungFR", TypeName = "nvarchar"), MaxLength(50)]
        public String ASYSTBezeichnungFR { get; set; }

        [Column("ASYSTBezeichnungIT", TypeName = "nvarchar"), MaxLength(50)]
        public String ASYSTBezeichnungIT { get; set; }

        [Column("ASYSTBezeichnungEN", TypeName = "nvarchar"), MaxLength(50)]
        public String ASYSTBezeichnungEN { get; set; }

        /// <summary>
        /// Kept out of the table and XML output, so its value exists only in memory and must be
        /// filled in by code after loading.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [NotMapped]
        public String ASYSTBezeichnung { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        [NotMapped]
        public String DisplayText { get; set; }

        /// <summary>
        /// The shallow copy keeps the same string references, which cannot be changed in place, so
        /// the copy behaves as independent for every field here.
        /// </summary>
        public TItem Clone<TItem>()
        {
            return (TItem)this.MemberwiseClone();
        }

        public TItem DeepClone<TItem>()
        {
            return AOUtilities.CloneObject<TItem>(this);
        }
    }

    /// <summary>
    /// Mirrors the five stored ASYMOStaaten columns without attributes and without the two
    /// in-memory display properties.
    /// </summary>
    public class ASYMOStaatenDB
    {
        public ASYMOStaatenDB()
        {
            ASYSTStaatCode = String.Empty;
            ASYSTBezeichnungDE = String.Empty;
            ASYSTBezeichnungFR = String.Empty;
            ASYSTBezeichnungIT = String.Empty;
            ASYSTBezeichnungEN = String.Empty;

        }

        public String ASYSTStaatCode { get; set; }

        public String ASYSTBezeichnungDE { get; set; }

        public String ASYSTBezeichnungFR { get; set; }

        public String ASYSTBezeichnungIT { get; set; }

        public String ASYSTBezeichnungEN { get; set; }
    }

    /// <summary>
    /// Carries no Table or Key attribute, so it is a plain in-memory class; ASYMOPlz refers to it
    /// through its Gemeinde property.
    /// </summary>
    [Serializable]
    public class ASYMOStrukGemeinde : IAOCloneable
    {
        public ASYMOStrukGemeinde()
        {
            GemeindeNr = 0;
            GemeindeName = String.Empty;
            KantonCD = String.Empty;
            DisplayText = String.Empty;
        }

        public Int32 GemeindeNr { get; set; }

        public String GemeindeName { get; set; }

        public String KantonCD { get; set; }

        public String DisplayText { get; set; }

        public TItem Clone<TItem>()
        {
            return (TItem)this.MemberwiseClone();
        }

        public TItem DeepClone<TItem>()
        {
            return AOUtilities.CloneObject<TItem>(this);
        }
    }

    [Serializable]
    [Table(TABELLENNAME)]
    public class ASYMOUmwandlungPlzGemeinde : IAOCloneable
    {
        public const string TABELLENNAME = "ASYUmwandlungPlzGemeinde";

        /// <summary>
        /// The postcode and the percentage start null rather than 0, so "not set" can be told apart
        /// from zero; DisplayText is not set and starts null.
        /// </summary>
        public ASYMOUmwandlungPlzGemeinde()
        {
            ASYUMID = 0;
            ASYUMPlz = null;
            ASYUMPlzZusatz = String.Empty;
            ASYUMPlzNameK = String.Empty;
            ASYUMProzentInGDE = null;
            ASYUMKantonCD = String.Empty;
            ASYUMGemeindeNr = 0;
            ASYUMGemeindeNameK = String.Empty;
        }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("ASYUMID", TypeName = "int")]
        public Int32 ASYUMID { get; set; }

        /// <summary>
        /// Nullable in the table, so rows without a postcode are allowed, while ASYUMGemeindeNr
        /// below is required and defaults to 0.
        /// </summary>
        [Column("ASYUMPlz", TypeName = "int")]
        public Int32? ASYUMPlz { get; set; }

        [Column("ASYUMPlzZusatz", TypeName = "nvarchar"), MaxLength(2)]
        public String? ASYUMPlzZusatz { get; set; }

        [Column("ASYUMPlzNameK", TypeName = "nvarchar"), MaxLength(50)]
        public String? ASYUMPlzNameK { get; set; }

        /// <summary>
        /// A nullable double, so a missing share stays null instead of reading as 0.
        /// </summary>
        [Column("ASYUMProzentInGDE")]
        public Double? ASYUMProzentInGDE { get; set; }

        [Column("ASYUMKantonCD", TypeName = "nvarchar"), MaxLength(2)]
        public String? ASYUMKantonCD { get; set; }

        [Column("ASYUMGemeindeNr", TypeName = "int")]
        public Int32 ASYUMGemeindeNr { get; set; }

        [Column("ASYUMGemeindeNameK", TypeName = "nvarchar"), MaxLength(50)]
        public String? ASYUMGemeindeNameK { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        [NotMapped]
        public String DisplayText { get; set; }

        public TItem Clone<TItem>()
        {
            return (TItem)this.MemberwiseClone();
        }

        public TItem DeepClone<TItem>()
        {
            return AOUtilities.CloneObject<TItem>(this);
        }
    }

    /// <summary>
    /// Same columns and defaults as ASYMOUmwandlungPlzGemeinde, without attributes or DisplayText.
    /// </summary>
    public class ASYMOUmwandlungPlzGemeindeDB
    {
        public ASYMOUmwandlungPlzGemeindeDB()
        {
            ASYUMID = 0;
            ASYUMPlz = null;
            ASYUMPlzZusatz = String.Empty;
            ASYUMPlzNameK = String.Empty;
            ASYUMProzentInGDE = null;
            ASYUMKantonCD = String.Empty;
            ASYUMGemeindeNr = 0;
            ASYUMGemeindeNameK = String.Empty;
        }

        public Int32 ASYUMID { get; set; }

        public Int32? ASYUMPlz { get; set; }

        public String? ASYUMPlzZusatz { get; set; }

        public String? ASYUMPlzNameK { get; set; }

        public Double? ASYUMProzentInGDE { get; set; }

        public String? ASYUMKantonCD { get; set; }

        public Int32 ASYUMGemeindeNr { get; set; }

        public String? ASYUMGemeindeNameK { get; set; }
    }

    [Serializable]
    [Table(TABELLENNAME)]
    public class ASYMOVersicherung : IAOCloneable
    {
        public const string TABELLENNAME = "ASYVersicherung";

        /// <summary>
        /// Strings start empty, the postcode order number starts null, and all six flags start
        /// false, so a new record has no flag set until code sets it.
        /// </summary>
        public ASYMOVersicherung()
        {
            ASYVEVersicherungsID = 0;
            ASYVEVersicherungsNr = String.Empty;
            ASYVEName = String.Empty;
            ASYVEZusatz = String.Empty;
            ASYVEStrasse = String.Empty;
            ASYVEPostfach = String.Empty;
            ASYVELokalitaet = String.Empty;
            ASYVEPlz = String.Empty;
            ASYVEOrt = String.Empty;
            ASYVEOrdnungsNrPlz = null;
            ASYVELandCD = String.Empty;
            ASYVEAHV = false;
            ASYVEFAK = false;
            ASYVEUVG = false;
            ASYVEUVGZ = false;
            ASYVEKTG = false;
            ASYVEBVG = false;
        }

        /// <summary>
        /// The caller assigns this id before an insert; the database generates none.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("ASYVEVersicherungsID", TypeName = "int")]
        public Int32 ASYVEVersicherungsID { get; set; }

        [Column("ASYVEVersicherungsNr", TypeName = "nvarchar"), MaxLength(10)]
        public String ASYVEVersicherungsNr { get; set; }

        [Column("ASYVEName", TypeName = "nvarchar"), MaxLength(100)]
        public String ASYVEName { get; set; }

        [Column("ASYVEZusatz", TypeName = "nvarchar"), MaxLength(50)]
        public String ASYVEZusatz { get; set; }

        [Column("ASYVEStrasse", TypeName = "nvarchar"), MaxLength(50)]
        public String ASYVEStrasse { get; set; }

        [Column("ASYVEPostfach", TypeName = "nvarchar"), MaxLength(20)]
        public String ASYVEPostfach { get; set; }

        [Column("ASYVELokalitaet", TypeName = "nvarchar"), MaxLength(20)]
        public String ASYVELokalitaet { get; set; }

        /// <summary>
        /// The postcode is kept as a string of up to 16 characters here, while ASYMOPlz stores it
        /// as an int.
        /// </summary>
        [Column("ASYVEPlz", TypeName = "nvarchar"), MaxLength(16)]
        public String ASYVEPlz { get; set; }

        [Column("ASYVEOrt", TypeName = "nvarchar"), MaxLength(50)]
        public String ASYVEOrt { get; set; }

        [Column("ASYVEOrdnungsNrPlz", TypeName = "int")]
        public Int32? ASYVEOrdnungsNrPlz { get; set; } // s. auch ASYPZONrP

        [Column("ASYVELandCD", TypeName = "nvarchar"), MaxLength(2)]
        public String ASYVELandCD { get; set; }

        /// <summary>
        /// The six Boolean columns are independent of one another; any combination of them can be
        /// true at once.
        /// </summary>
        [Column("ASYVEAHV")]
        public Boolean ASYVEAHV { get; set; }

        [Column("ASYVEFAK")]
        public Boolean ASYVEFAK { get; set; }

        [Column("ASYVEUVG")]
        public Boolean ASYVEUVG { get; set; }

        [Column("ASYVEUVGZ")]
        public Boolean ASYVEUVGZ { get; set; }

        [Column("ASYVEKTG")]
        public Boolean ASYVEKTG { get; set; }

        [Column("ASYVEBVG")]
        public Boolean ASYVEBVG { get; set; }

        /// <summary>
        /// The shallow copy duplicates value fields and shares string references; since strings
        /// cannot be changed in place, the copy can be edited without touching the original.
        /// </summary>
        public TItem Clone<TItem>()
        {
            return (TItem)this.MemberwiseClone();
        }

        public TItem DeepClone<TItem>()
        {
            return AOUtilities.CloneObject<TItem>(this);
        }
    }
}
