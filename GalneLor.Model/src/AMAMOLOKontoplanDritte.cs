using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using System.Xml.Serialization;

namespace GalneLor.Model;

/// <summary>
/// Kontoplan Dritte
/// Pro Kalenderjahr eine separate Kontokorrent-Liste
/// </summary>
[Serializable]
[Table(TABELLENNAME)]
public class AMAMOLOKontoplanDritte {

    /// <summary>
    /// Tabellenname
    /// </summary>
    public const string TABELLENNAME = "AMALOKontoplanDritte";


    /// <summary>
    /// Konstruktor
    /// </summary>
    public AMAMOLOKontoplanDritte()
    {
        // This is the first key column and the foreign key to the year. Each year keeps its own
        // account list, so the same account number may appear in different years.
        AMAKJJahr = 0;
        // This is the second key column and must be unique within one year. It holds at most 20
        // characters.
        AMAKPDKontoNr = string.Empty;
        AMAKPDBezeichnung = string.Empty;
        AHIErsteller = string.Empty;
        AHIErstellDatum = default;
        AHIAenderer = string.Empty;
        AHIAenderungsDatum = default;
    }

    /// <summary>
    /// Kalenderjahr
    /// Primärschlüssel PS1
    /// Fremdschlüssel
    /// </summary>
    [Key]
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    [Column("AMAKJJahr", Order = 1, TypeName = "int")]
    public int AMAKJJahr { get; set; }

    /// <summary>
    /// The navigation is resolved from AMAKJJahr and ignored in XML, so it is not serialized with
    /// the record.
    /// </summary>
    [XmlIgnore]
    [ForeignKey("AMAKJJahr")]
    public virtual AMAMOLOKalenderjahr Kalenderjahr { get; set; }





    /// <summary>
    /// Kontonummer des Kontoplanes Dritte
    /// Primärschlüssel PS2
    /// </summary>
    [Key]
    [MaxLength(20)]
    [Column("AMAKPDKontoNr", Order = 2, TypeName = "nvarchar")]
    public string AMAKPDKontoNr { get; set; }

    /// <summary>
    /// Bezeichnung des Kontos (Kontokorrent) im Kontoplan Dritte
    /// </summary>
    [MaxLength(150)]
    [Column("AMAKPDBezeichnung", TypeName = "nvarchar")]
    public string AMAKPDBezeichnung { get; set; }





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
    /// This class does not declare IAOCloneable, so these methods are reachable only through the
    /// concrete type. The shallow copy shares Kalenderjahr.
    /// </summary>
    public TItem? Clone<TItem>() => (TItem)MemberwiseClone();

    public TItem? DeepClone<TItem>() => AOUtilities.CloneObject<TItem>(this);
}
