using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using System.Xml.Serialization;

namespace GalneLor.Model;

/// <summary>
/// Abrechnungsperioden
/// </summary>
[Serializable]
[Table(TABELLENNAME)]
public class AMAMOLOAbrechnungsPeriode : IAOCloneable {

    /// <summary>
    /// Tabellenname
    /// </summary>
    public const string TABELLENNAME = "AMALOAbrechnungsPeriode";

    /// <summary>
    /// Perioden Enumeration
    /// </summary>
    public enum AMAMOEnumPeriode
    {
        /// <summary>
        /// These values are persisted as period IDs. 1 to 12 are the months, 13 is the thirteenth
        /// monthly wage, and the special runs sit at 100 and 101, leaving room above 13.
        /// </summary>
        NichtDefiniert = 0,
        Januar = 1,
        Februar = 2,
        Maerz = 3,
        April = 4,
        Mai = 5,
        Juni = 6,
        Juli = 7,
        August = 8,
        September = 9,
        Oktober = 10,
        November = 11,
        Dezember = 12,
        Monatslohn13 = 13,
        Speziallauf1 = 100,
        Speziallauf2 = 101
    }

    /// <summary>
    /// Konstruktor
    /// </summary>
    public AMAMOLOAbrechnungsPeriode()
    {
        // AMAKJJahr is the first key column and the foreign key to AMAMOLOKalenderjahr, so the
        // year must exist before a period for it is saved.
        AMAKJJahr = 0;
        AMAAPBezeichnungDE = string.Empty;
        AMAAPBezeichnungFR = string.Empty;
        AMAAPBezeichnungIT = string.Empty;
        AMAAPBezeichnungEN = string.Empty;
        // The status uses the calendar year's status enum, so both tables share the same stored
        // numbers. A new period starts as NichtDefiniert, while a new year starts as Offen.
        AMAAPStatus = (int)AMAMOLOKalenderjahr.AMAMOEnumGJStatus.NichtDefiniert;
        // Both validity dates stay null until set. Nothing here checks that Von is not after Bis.
        AMAAPDatumVon = default;
        AMAAPDatumBis = default;
        // This is not mapped, so every load resets the flag to false until the caller sets it.
        LAinAbrechungsperiodeVorhanden = false;
        AHIErsteller = string.Empty;
        AHIErstellDatum = default;
        AHIAenderer = string.Empty;
        AHIAenderungsDatum = default;
    }


    /// <summary>
    /// Kalenderjahr
    /// Primärschlüssel
    /// fremd
    /// </summary>
    [Key]
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    [Column("AMAKJJahr", Order = 1, TypeName = "int")]
    public int AMAKJJahr { get; set; }

    /// <summary>
    /// Kalenderjahr
    /// </summary>
    [XmlIgnore]
    [ForeignKey("AMAKJJahr")]
    public virtual AMAMOLOKalenderjahr Kalenderjahr { get; set; }

    /// <summary>
    /// PeriodenID
    /// Primärschlüssel
    /// </summary>
    [Key]
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    [Column("AMAAPPeriodeID", Order = 2, TypeName = "int")]
    public int AMAAPPeriodeID { get; set; }

    /// <summary>
    /// Bezeichnung DE für die Abrechnungsperiode
    /// </summary>
    [MaxLength(80)]
    [Column("AMAAPBezeichnungDE", TypeName = "nvarchar")]
    public string AMAAPBezeichnungDE { get; set; }

    /// <summary>
    /// Bezeichnung FR für die Abrechnungsperiode
    /// </summary>
    [MaxLength(80)]
    [Column("AMAAPBezeichnungFR", TypeName = "nvarchar")]
    public string AMAAPBezeichnungFR { get; set; }

    /// <summary>
    /// Bezeichnung IT für die Abrechnungsperiode
    /// </summary>
    [MaxLength(80)]
    [Column("AMAAPBezeichnungIT", TypeName = "nvarchar")]
    public string AMAAPBezeichnungIT { get; set; }

    /// <summary>
    /// Bezeichnung EN für die Abrechnungsperiode
    /// </summary>
    [MaxLength(80)]
    [Column("AMAAPBezeichnungEN", TypeName = "nvarchar")]
    public string AMAAPBezeichnungEN { get; set; }


    /// <summary>
    /// Status der Abrechnungsperiode
    /// </summary>
    [Column("AMAAPStatus", TypeName = "int")]
    public int AMAAPStatus { get; set; }

    /// <summary>
    /// Datum gültig von
    /// </summary>
    [Column("AMAAPDatumVon")]
    public DateTime? AMAAPDatumVon { get; set; }

    /// <summary>
    /// Datum gültig bis
    /// </summary>
    [Column("AMAAPDatumBis")]
    public DateTime? AMAAPDatumBis { get; set; }


    /// <summary>
    /// Ersteller
    /// </summary>
    [MaxLength(20)]
    [Column("AHIErsteller", TypeName = "nvarchar")]
    public string AHIErsteller { get; set; }

    /// <summary>
    /// Erstelldatum
    /// </summary>
    [Column("AHIErstellDatum")]
    public DateTime? AHIErstellDatum { get; set; }

    /// <summary>
    /// Änderer
    /// </summary>
    [MaxLength(20)]
    [Column("AHIAenderer", TypeName = "nvarchar")]
    public string AHIAenderer { get; set; }

    /// <summary>
    /// Änderuingsdatum
    /// </summary>
    [Column("AHIAenderungsDatum")]
    public DateTime? AHIAenderungsDatum { get; set; }

    /// <summary>
    /// These display fields are neither saved nor XML-serialized and must be filled after loading.
    /// </summary>
    [XmlIgnore]
    [NotMapped]
    public string Bezeichnung { get; set; }

    [XmlIgnore]
    [NotMapped]
    public string Displaytext { get; set; }

    [XmlIgnore]
    [NotMapped]
    public string Displaytext1 { get; set; }

    /// <summary>
    /// In der Abrechnungsperiode werden die Mitarbeiter gepflegt.
    /// </summary>
    [XmlIgnore]
    [NotMapped]
    public bool LAinAbrechungsperiodeVorhanden { get; set; }

    /// <summary>
    /// Jahr/Periode als Zahl
    /// </summary>
    [XmlIgnore]
    [NotMapped]
    public int JahrMonatID { get; set; }

    /// <summary>
    /// This is a shallow copy, so the copy shares the Kalenderjahr navigation with the original.
    /// </summary>
    public TItem? Clone<TItem>() => (TItem)MemberwiseClone();

    public TItem? DeepClone<TItem>() => AOUtilities.CloneObject<TItem>(this);
}
