/*
 * Maps one row of the AMALOTransmitterJobInstQSTResultPers table, a per-person result entry. It
 * holds the person's number, insurance number, name, sex, birth date and civil status, plus the
 * QST canton and commune number, the current year and month, a correction type and count, and a
 * done status. A single id set by the caller identifies the row, and three nullable columns may
 * tie it to a job detail. Clone and DeepClone return copies, and the nested enums list the numeric
 * codes for the display filter, correction type, processing status and civil status.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model
{
    [Serializable]
    [Table(TABELLENNAME)]
    public class AMAMOLOTransmitterJobInstQSTResultPers
    {
        public const string TABELLENNAME = "AMALOTransmitterJobInstQSTResultPers";

        /// <summary>
        /// The three link columns start as null, so a new row is tied to no job detail until all
        /// three are set. AMATRPAnzahlKorrekturen is nullable but starts at 0, not null.
        /// </summary>
        public AMAMOLOTransmitterJobInstQSTResultPers()
        {
            AMATRPID = 0;
            AMAKJJahr = null;
            AMATKJobID = null;
            AMATDJobDetailID = null;
            AMATRPKorrekturTyp = 0;
            AMATRPStatusErledigt = 0;
            AMATRPQSTKanton = string.Empty;
            AMATRPQSTGemeindeNr = null;
            AMATRPAktuellesJahr = null;
            AMATRPAktuellerMonat = null;
            AMATRPAktuellerMonatBestaetigt = null;
            AMATRPAnzahlKorrekturen = 0;
            AMATRPXMLEmployeeNumber = string.Empty;
            AMATRPSozialversicherungsNr = string.Empty;
            AMATRPVersicherungsNrUnbekannt = false;
            AMATRPPersonalNummer = string.Empty;
            AMAMIMitarbeiterID = null;
            AMATRPName = string.Empty;
            AMATRPVorname = string.Empty;
            AMATRPGeschlecht = string.Empty;
            AMATRPGeburtsdatum = null;
            AMATRPZivilstand = null;
            AMATRPZivilstandGueltigAb = null;
            AHIErsteller = string.Empty;
            AHIErstellDatum = null;
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = null;
        }

        /// <summary>
        /// The database does not generate this single key, so the caller must give each row a
        /// distinct id before insert; the constructor leaves it at 0.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMATRPID", Order = 1, TypeName = $"int")]
        public int AMATRPID { get; set; }

        [Column("AMAKJJahr", TypeName = $"int")]
        public int? AMAKJJahr { get; set; }

        [Column("AMATKJobID", TypeName = $"int")]
        public int? AMATKJobID { get; set; }

        [Column("AMATDJobDetailID", TypeName = $"int")]
        public int? AMATDJobDetailID { get; set; }

        /// <summary>
        /// The foreign key spans three nullable columns; if any of them is null the key is
        /// incomplete and no detail is linked. XmlIgnore leaves the detail out of XML output.
        /// </summary>
        [XmlIgnore]
        [ForeignKey(nameof(AMAKJJahr) + ", " + nameof(AMATKJobID) + ", " + nameof(AMATDJobDetailID))]
        public virtual AMAMOLOTransmitterJobDetail TransmitterJobDetail { get; set; }

        /// <summary>
        /// Both columns are plain ints with no enum type attached, so any integer can be stored.
        /// </summary>
        [Column("AMATRPKorrekturTyp", TypeName = $"int")]
        public int AMATRPKorrekturTyp { get; set; }

        [Column("AMATRPStatusErledigt", TypeName = $"int")]
        public int AMATRPStatusErledigt { get; set; }

        /// <summary>
        /// This allows at most two characters, the same width as AMATIKanton in the institution
        /// table.
        /// </summary>
        [MaxLength(2)]
        [Column("AMATRPQSTKanton", TypeName = $"nvarchar")]
        public string AMATRPQSTKanton { get; set; }

        [Column("AMATRPQSTGemeindeNr", TypeName = $"int")]
        public int? AMATRPQSTGemeindeNr { get; set; }

        [Column("AMATRPAktuellesJahr", TypeName = $"int")]
        public int? AMATRPAktuellesJahr { get; set; }

        [Column("AMATRPAktuellerMonat", TypeName = $"int")]
        public int? AMATRPAktuellerMonat { get; set; }

        /// <summary>
        /// This is nullable, so it has three states: null when not set, true, or false.
        /// </summary>
        [Column("AMATRPAktuellerMonatBestaetigt")]
        public bool? AMATRPAktuellerMonatBestaetigt { get; set; }

        [Column("AMATRPAnzahlKorrekturen", TypeName = $"int")]
        public int? AMATRPAnzahlKorrekturen { get; set; }

        [MaxLength(50)]
        [Column("AMATRPXMLEmployeeNumber", TypeName = $"nvarchar")]
        public string AMATRPXMLEmployeeNumber { get; set; }

        [MaxLength(20)]
        [Column("AMATRPSozialversicherungsNr", TypeName = $"nvarchar")]
        public string AMATRPSozialversicherungsNr { get; set; }

        /// <summary>
        /// Unlike the flag above this is not nullable and starts as false.
        /// </summary>
        [Column("AMATRPVersicherungsNrUnbekannt")]
        public bool AMATRPVersicherungsNrUnbekannt { get; set; }

        [MaxLength(30)]
        [Column("AMATRPPersonalNummer", TypeName = $"nvarchar")]
        public string AMATRPPersonalNummer { get; set; }

        [Column("AMAMIMitarbeiterID", TypeName = $"int")]
        public int? AMAMIMitarbeiterID { get; set; }

        [MaxLength(50)]
        [Column("AMATRPName", TypeName = $"nvarchar")]
        public string AMATRPName { get; set; }

        [MaxLength(50)]
        [Column("AMATRPVorname", TypeName = $"nvarchar")]
        public string AMATRPVorname { get; set; }

        /// <summary>
        /// This allows one character at most; the empty string set by the constructor means unset.
        /// </summary>
        [MaxLength(1)]
        [Column("AMATRPGeschlecht", TypeName = $"nvarchar")]
        public string AMATRPGeschlecht { get; set; }

        [Column("AMATRPGeburtsdatum")]
        public DateTime? AMATRPGeburtsdatum { get; set; }

        [Column("AMATRPZivilstand", TypeName = $"int")]
        public int? AMATRPZivilstand { get; set; }

        [Column("AMATRPZivilstandGueltigAb")]
        public DateTime? AMATRPZivilstandGueltigAb { get; set; }

        [MaxLength(20)]
        [Column("AHIErsteller", TypeName = $"nvarchar")]
        public string AHIErsteller { get; set; }

        [Column("AHIErstellDatum")]
        public DateTime? AHIErstellDatum { get; set; }

        [MaxLength(20)]
        [Column("AHIAenderer", TypeName = $"nvarchar")]
        public string AHIAenderer { get; set; }

        [Column("AHIAenderungsDatum")]
        public DateTime? AHIAenderungsDatum { get; set; }

        /// <summary>
        /// This makes a shallow copy, so TransmitterJobDetail stays shared with the original; the
        /// cast throws if TItem does not fit.
        /// </summary>
        public TItem Clone<TItem>()
        {
            return (TItem)this.MemberwiseClone();
        }

        public TItem DeepClone<TItem>()
        {
            return AOUtilities.CloneObject<TItem>(this);
        }

        /// <summary>
        /// The values run from 0 to 3 without gaps.
        /// </summary>
        public enum AMAMOEnumELMAnzeigefilter
        {
            NichtDefiniert = 0,
            NurUnerledigte = 1,
            AlleImKalenderjahr = 2,
            Alle = 3
        }

        /// <summary>
        /// The values step by 10, so code that writes these as ints must use 10 and 20, not 1 and
        /// 2.
        /// </summary>
        public enum AMAMOEnumTrasmitterQSTKorrekturTyp
        {
            NichtDefiniert = 0,
            KorrekturMitStorno = 10,
            KorrekturMitTarifmitteilung = 20
        }

        /// <summary>
        /// This follows the same ten-step spacing: 10 for not done, 20 for done automatically, 30
        /// for done by hand.
        /// </summary>
        public enum AMAMOEnumTrasmitterQSTVerarbeitungsstatus
        {
            NichtDefiniert = 0,
            NichtErledigt = 10,
            AutoErledigt = 20,
            ManuellErledigt = 30
        }

        /// <summary>
        /// AMATRPZivilstand: the civil status of the reply is taken as the one the AHV holds (tariff use allowed).
        /// </summary>
        public enum AMAMOEnumZivilstand
        {
            NichtDefiniert = 0,
            wieAHV = 10
        }
    }
}
