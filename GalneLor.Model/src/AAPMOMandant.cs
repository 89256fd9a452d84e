/*
 * Defines how a Mandant record is stored in the AAPMandant table, plus an attribute-free twin
 * class with the same columns. AAPMOMandant carries data-annotation attributes that fix the table,
 * key, column names, SQL types and string lengths. It also has two navigation properties that are
 * kept out of both the mapping and XML output. AAPMOMandantDB repeats every mapped property and
 * constructor default, but has no attributes or navigation properties. Both constructors start a
 * record as an active Agro Mandant with all three module flags on.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model
{
    /// <summary>
    /// The Table attribute takes its name from TABELLENNAME, so renaming the table means changing
    /// only that constant.
    /// </summary>
    [Serializable]
    [Table(AAPMOMandant.TABELLENNAME)]
    public class AAPMOMandant
    {
        /// <summary>
        /// Gives strings empty values rather than null, so string columns read as empty. Only the
        /// PLZ order number, the country object and the two audit dates start null. The ID stays 0
        /// until the caller sets one, because the database does not generate it. The UID numbers
        /// start at 0, not null.
        /// </summary>
        public AAPMOMandant()
        {
            AAPMAMandantID = 0;
            // The type is stored as a plain nullable int, so the enum value is cast; a new record
            // gets 1 (Agro).
            AAPMAMandantTyp = (int)AMAMOEnumMandantTyp.Agro;
            AAPMAFirmenname = string.Empty;
            AAPMAFirmennameZusatz1 = string.Empty;
            AAPMAName = string.Empty;
            AAPMAVorname = string.Empty;
            AAPMAZusatz = string.Empty;
            AAPMAStrasse = string.Empty;
            AAPMAPostfach = string.Empty;
            AAPMALokalitaet = string.Empty;
            AAPMAPlz = string.Empty;
            AAPMAOrt = string.Empty;
            AAPMAOrdnungsNrPlz = null;
            AAPMALandCD = string.Empty;
            ASYMOAdresseStaat = null;
            AAPMAUIDEHRAPraefix = string.Empty;
            AAPMAUIDEHRA = 0;
            AAPMAUIDBFSPraefix = string.Empty;
            AAPMAUIDBFS = 0;
            AAPMAUIDBFSUnbekannt = false;
            AAPMATelefon1 = string.Empty;
            AAPMATelefon2 = string.Empty;
            AAPMAFax = string.Empty;
            AAPMAEMail = string.Empty;
            AAPMAStatus = true;
            AAPMAHofKunde = false;
            AAPMASachbearbeiter = string.Empty;
            AAPMAText1 = string.Empty;
            AAPMAText2 = string.Empty;
            AAPMAModulLohnAktiv = true;
            AAPMAModulFibuAktiv = true;
            AAPMAModulFakturaAktiv = true;
            AHIErsteller = string.Empty;
            AHIErstellDatum = null;
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = null;
        }
        public const string TABELLENNAME = "AAPMandant";

        /// <summary>
        /// Values for AAPMAMandantTyp. The property holds the underlying int, so an int outside 0
        /// to 2 can still be stored and cast back to this enum without error.
        /// </summary>
        public enum AMAMOEnumMandantTyp
        {
            NichtDefiniert = 0,
            Agro = 1,
            KMU = 2
        }

        /// <summary>
        /// The database does not assign this key. The caller must set a unique value before insert,
        /// or every new record keeps the constructor's 0 and a second insert collides.
        /// </summary>
        [Key]
        [Display(Name = "Mandant-ID")]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AAPMAMandantID", TypeName = "int")]
        public int AAPMAMandantID { get; set; }

        [Column("AAPMAMandantTyp", TypeName = "int")]
        public int? AAPMAMandantTyp { get; set; }

        /// <summary>
        /// MaxLength here and below sets the limit that validation and the schema use; for example,
        /// an 81-character company name fails validation.
        /// </summary>
        [MaxLength(80)]
        [Column("AAPMAFirmenname", TypeName = "nvarchar")]
        public string AAPMAFirmenname { get; set; }

        [MaxLength(80)]
        [Column("AAPMAFirmennameZusatz1", TypeName = "nvarchar")]
        public string AAPMAFirmennameZusatz1 { get; set; }

        [MaxLength(50)]
        [Column("AAPMAName", TypeName = "nvarchar")]
        public string AAPMAName { get; set; }

        [MaxLength(50)]
        [Column("AAPMAVorname", TypeName = "nvarchar")]
        public string AAPMAVorname { get; set; }

        [MaxLength(50)]
        [Column("AAPMAZusatz", TypeName = "nvarchar")]
        public string AAPMAZusatz { get; set; }

        [MaxLength(50)]
        [Column("AAPMAStrasse", TypeName = "nvarchar")]
        public string AAPMAStrasse { get; set; }

        [MaxLength(20)]
        [Column("AAPMAPostfach", TypeName = "nvarchar")]
        public string AAPMAPostfach { get; set; }

        [MaxLength(20)]
        [Column("AAPMALokalitaet", TypeName = "nvarchar")]
        public string AAPMALokalitaet { get; set; }

        [MaxLength(16)]
        [Column("AAPMAPlz", TypeName = "nvarchar")]
        public string AAPMAPlz { get; set; }

        [MaxLength(50)]
        [Column("AAPMAOrt", TypeName = "nvarchar")]
        public string AAPMAOrt { get; set; }

        /// <summary>
        /// Unlike the other numeric columns, this starts null, so a missing value is null rather
        /// than 0.
        /// </summary>
        [Column("AAPMAOrdnungsNrPlz", TypeName = "int")]
        public int? AAPMAOrdnungsNrPlz { get; set; }

        [MaxLength(2)]
        [Column("AAPMALandCD", TypeName = "nvarchar")]
        public string AAPMALandCD { get; set; }

        /// <summary>
        /// NotMapped keeps this object out of the table and XmlIgnore keeps it out of XML output.
        /// It exists only while code that sets it keeps hold of the instance. The same holds for
        /// the country object below.
        /// </summary>
        [XmlIgnore]
        [NotMapped]
        public virtual ASYMOPlz? ASYMOAdressePlz { get; set; }

        [XmlIgnore]
        [NotMapped]
        public virtual ASYMOStaaten? ASYMOAdresseStaat { get; set; }

        [MaxLength(2)]
        [Column("AAPMAUIDEHRAPraefix", TypeName = "nvarchar")]
        public string AAPMAUIDEHRAPraefix { get; set; }

        /// <summary>
        /// No TypeName is given, so the provider picks the SQL type for a long. It is the only
        /// 64-bit number here; AAPMAUIDBFS is an int.
        /// </summary>
        [Column("AAPMAUIDEHRA")]
        public long? AAPMAUIDEHRA { get; set; }

        [MaxLength(3)]
        [Column("AAPMAUIDBFSPraefix", TypeName = "nvarchar")]
        public string AAPMAUIDBFSPraefix { get; set; }

        [Column("AAPMAUIDBFS", TypeName = "int")]
        public int? AAPMAUIDBFS { get; set; }

        [Column("AAPMAUIDBFSUnbekannt")]
        public bool? AAPMAUIDBFSUnbekannt { get; set; }

        [MaxLength(15)]
        [Column("AAPMATelefon1", TypeName = "nvarchar")]
        public string AAPMATelefon1 { get; set; }

        [MaxLength(15)]
        [Column("AAPMATelefon2", TypeName = "nvarchar")]
        public string AAPMATelefon2 { get; set; }

        [MaxLength(15)]
        [Column("AAPMAFax", TypeName = "nvarchar")]
        public string AAPMAFax { get; set; }

        [MaxLength(65)]
        [Column("AAPMAEMail", TypeName = "nvarchar")]
        public string AAPMAEMail { get; set; }

        /// <summary>
        /// Nullable bools here and below allow three states. The constructor sets every one of
        /// them, so null appears only when it is set explicitly or read back from the database.
        /// </summary>
        [Column("AAPMAStatus")]
        public bool? AAPMAStatus { get; set; }

        [Column("AAPMAHofKunde")]
        public bool? AAPMAHofKunde { get; set; }

        [MaxLength(50)]
        [Column("AAPMASachbearbeiter", TypeName = "nvarchar")]
        public string AAPMASachbearbeiter { get; set; }

        [MaxLength(50)]
        [Column("AAPMAText1", TypeName = "nvarchar")]
        public string AAPMAText1 { get; set; }

        [MaxLength(50)]
        [Column("AAPMAText2", TypeName = "nvarchar")]
        public string AAPMAText2 { get; set; }

        /// <summary>
        /// The three module flags start true, so a new Mandant has Lohn, Fibu and Faktura active
        /// unless code switches them off.
        /// </summary>
        [Column("AAPMAModulLohnAktiv")]
        public bool? AAPMAModulLohnAktiv { get; set; }

        [Column("AAPMAModulFibuAktiv")]
        public bool? AAPMAModulFibuAktiv { get; set; }

        [Column("AAPMAModulFakturaAktiv")]
        public bool? AAPMAModulFakturaAktiv { get; set; }

        /// <summary>
        /// Audit columns: two names of up to 20 characters and two dates. The dates start null, and
        /// nothing in this class fills any of the four.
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
    }

    /// <summary>
    /// Has the same columns and constructor defaults as AAPMOMandant, but no table name, key
    /// marking, length limits or navigation properties. The two classes match field for field only
    /// as long as both are changed together.
    /// </summary>
    public class AAPMOMandantDB
    {
        public AAPMOMandantDB()
        {
            AAPMAMandantID = 0;
            AAPMAMandantTyp = (int)AAPMOMandant.AMAMOEnumMandantTyp.Agro;
            AAPMAFirmenname = string.Empty;
            AAPMAFirmennameZusatz1 = string.Empty;
            AAPMAName = string.Empty;
            AAPMAVorname = string.Empty;
            AAPMAZusatz = string.Empty;
            AAPMAStrasse = string.Empty;
            AAPMAPostfach = string.Empty;
            AAPMALokalitaet = string.Empty;
            AAPMAPlz = string.Empty;
            AAPMAOrt = string.Empty;
            AAPMAOrdnungsNrPlz = null;
            AAPMALandCD = string.Empty;
            AAPMAUIDEHRAPraefix = string.Empty;
            AAPMAUIDEHRA = 0;
            AAPMAUIDBFSPraefix = string.Empty;
            AAPMAUIDBFS = 0;
            AAPMAUIDBFSUnbekannt = false;
            AAPMATelefon1 = string.Empty;
            AAPMATelefon2 = string.Empty;
            AAPMAFax = string.Empty;
            AAPMAEMail = string.Empty;
            AAPMAStatus = true;
            AAPMAHofKunde = false;
            AAPMASachbearbeiter = string.Empty;
            AAPMAText1 = string.Empty;
            AAPMAText2 = string.Empty;
            AAPMAModulLohnAktiv = true;
            AAPMAModulFibuAktiv = true;
            AAPMAModulFakturaAktiv = true;
            AHIErsteller = string.Empty;
            AHIErstellDatum = null;
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = null;
        }
        public int AAPMAMandantID { get; set; }
        public int? AAPMAMandantTyp { get; set; }
        public string AAPMAFirmenname { get; set; }
        public string AAPMAFirmennameZusatz1 { get; set; }
        public string AAPMAName { get; set; }
        public string AAPMAVorname { get; set; }
        public string AAPMAZusatz { get; set; }
        public string AAPMAStrasse { get; set; }
        public string AAPMAPostfach { get; set; }
        public string AAPMALokalitaet { get; set; }
        public string AAPMAPlz { get; set; }
        public string AAPMAOrt { get; set; }
        public int? AAPMAOrdnungsNrPlz { get; set; }
        public string AAPMALandCD { get; set; }
        public string AAPMAUIDEHRAPraefix { get; set; }
        public long? AAPMAUIDEHRA { get; set; }
        public string AAPMAUIDBFSPraefix { get; set; }
        public int? AAPMAUIDBFS { get; set; }
        public bool? AAPMAUIDBFSUnbekannt { get; set; }
        public string AAPMATelefon1 { get; set; }
        public string AAPMATelefon2 { get; set; }
        public string AAPMAFax { get; set; }
        public string AAPMAEMail { get; set; }
        public bool? AAPMAStatus { get; set; }
        public bool? AAPMAHofKunde { get; set; }
        public string AAPMASachbearbeiter { get; set; }
        public string AAPMAText1 { get; set; }
        public string AAPMAText2 { get; set; }
        public bool? AAPMAModulLohnAktiv { get; set; }
        public bool? AAPMAModulFibuAktiv { get; set; }
        public bool? AAPMAModulFakturaAktiv { get; set; }
        public string AHIErsteller { get; set; }
        public DateTime? AHIErstellDatum { get; set; }
        public string AHIAenderer { get; set; }
        public DateTime? AHIAenderungsDatum { get; set; }
    }
}
