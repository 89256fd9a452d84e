/*
 * Maps one line of the AMALOBuchungsbelegDetail table, keyed by the AMAMOLOBuchungsbeleg ID
 * together with a line number. Each line carries two account strings, amounts with a rate and a
 * three-letter ISO code, a booking text, and optional links to an AMAMOLOMitarbeiter, an
 * AMAMOLOLohnart and an AMAMOLOLohndatenKopf. AMAKJJahr belongs to two composite foreign keys, so
 * one value feeds both the Lohnart and the LohndatenKopf link. AMAMOBuchungsbelegDetailDB repeats
 * the scalar properties and defaults, but without mapping attributes, navigation properties or
 * clone methods.
 */
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GalneLor.Model
{
    [Serializable()]
    [Table(AMAMOLOBuchungsbelegDetail.TABELLENNAME)]
    public class AMAMOLOBuchungsbelegDetail : IAOCloneable
    {

        #region		Tabellenspezifisch
        public const string TABELLENNAME = "AMALOBuchungsbelegDetail";
        #endregion

        #region		Konstruktoren
        public AMAMOLOBuchungsbelegDetail()
        {
            AMABBBelegID = 0; AMABBDID = 0;
            AMAMIMitarbeiterID = null;
            AMAKJJahr = null;
            AMALALohnartNr = null;
            AMALAFibuKontoSoll = string.Empty;
            AMALAFibuKontoHaben = string.Empty;
            AMABBDDurchlaufKontoSteuerung = 0;
            AMABBDBetrag = null;
            AMABBDKurs = null;
            AMABBDBetragFW = null;
            AMABBDKWrgISOCode = string.Empty;
            AMABBDBuchungstext = string.Empty;
            AMABBDBelegdatum = null;
            AMABBDTyp = 0;
            AMAAPPeriodeID = null;
            AMALKLaufNr = null;
            AHIErsteller = string.Empty;
            AHIErstellDatum = null;
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = null;
        }
        #endregion

        #region		Properties
        /// <summary>
        /// Together with AMABBDID, this property forms the two-part key, and the Order values 1 and
        /// 2 fix the column order. Unlike AMABBDID, it has no DatabaseGenerated attribute.
        /// </summary>
        [Key]

        [Column("AMABBBelegID", TypeName = "int", Order = 1)]
        public int AMABBBelegID { get; set; }

        /// <summary>
        /// This navigation reaches the parent through AMABBBelegID. Because that ID is a
        /// non-nullable int, every detail line refers to exactly one AMAMOLOBuchungsbeleg.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [ForeignKey("AMABBBelegID")]
        public virtual AMAMOLOBuchungsbeleg Buchungsbeleg { get; set; }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMABBDID", TypeName = "int", Order = 2)]
        public int AMABBDID { get; set; }


        [Column("AMAMIMitarbeiterID", TypeName = "int")]
        public int? AMAMIMitarbeiterID { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        [ForeignKey("AMAMIMitarbeiterID")]
        public virtual AMAMOLOMitarbeiter Mitarbeiter { get; set; }

        [Column("AMAKJJahr", TypeName = "int")]
        public int? AMAKJJahr { get; set; }


        [Column("AMALALohnartNr", TypeName = "int")]
        public int? AMALALohnartNr { get; set; }

        /// <summary>
        /// AMAKJJahr and AMALALohnartNr are matched in that order to the key of AMAMOLOLohnart. If
        /// either of them is null, the line has no Lohnart.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [ForeignKey("AMAKJJahr, AMALALohnartNr")]
        public virtual AMAMOLOLohnart Lohnart { get; set; }

        [MaxLength(20)]
        [Column("AMALAFibuKontoSoll", TypeName = "nvarchar")]
        public string AMALAFibuKontoSoll { get; set; }


        [MaxLength(20)]
        [Column("AMALAFibuKontoHaben", TypeName = "nvarchar")]
        public string AMALAFibuKontoHaben { get; set; }


        /// <summary>
        /// This is a plain int with default 0, and the class does not check it against
        /// AMAMOEnumDurchlaufkontoSteuerung.
        /// </summary>
        [Column("AMABBDDurchlaufKontoSteuerung", TypeName = "int")]
        public int AMABBDDurchlaufKontoSteuerung { get; set; }


        /// <summary>
        /// Precision(18, 2) allows 16 digits before the point and 2 after, for example 1234567.89.
        /// AMABBDBetragFW uses the same precision.
        /// </summary>
        [Column("AMABBDBetrag")]
        [Precision(18, 2)]
        public decimal? AMABBDBetrag { get; set; }


        /// <summary>
        /// Scale 5 keeps a rate such as 1.08235 exact and leaves 13 digits before the point.
        /// </summary>
        [Column("AMABBDKurs")]
        [Precision(18, 5)]
        public decimal? AMABBDKurs { get; set; }


        [Column("AMABBDBetragFW")]
        [Precision(18, 2)]
        public decimal? AMABBDBetragFW { get; set; }


        /// <summary>
        /// The column holds at most three characters, the length of an ISO 4217 code such as CHF.
        /// </summary>
        [MaxLength(3)]
        [Column("AMABBDKWrgISOCode", TypeName = "nvarchar")]
        public string AMABBDKWrgISOCode { get; set; }


        [MaxLength(80)]
        [Column("AMABBDBuchungstext", TypeName = "nvarchar")]
        public string AMABBDBuchungstext { get; set; }


        [Column("AMABBDBelegdatum")]
        public DateTime? AMABBDBelegdatum { get; set; }


        [Column("AMABBDTyp", TypeName = "int")]
        public int AMABBDTyp { get; set; }


        [Column("AMAAPPeriodeID", TypeName = "int")]
        public int? AMAAPPeriodeID { get; set; }


        [Column("AMALKLaufNr", TypeName = "int")]
        public int? AMALKLaufNr { get; set; }

        /// <summary>
        /// This three-part foreign key matches AMAKJJahr, AMAAPPeriodeID and AMALKLaufNr, in that
        /// order, to the key of AMAMOLOLohndatenKopf. AMAKJJahr is shared with the Lohnart key, so
        /// changing it moves both links at once. A null in any of the three parts leaves
        /// LohndatenKopf unset.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [ForeignKey("AMAKJJahr, AMAAPPeriodeID, AMALKLaufNr")]
        public virtual AMAMOLOLohndatenKopf LohndatenKopf { get; set; }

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


        #endregion

        #region		Methoden
        /// <summary>
        /// The shallow copy keeps the same Buchungsbeleg, Mitarbeiter, Lohnart and LohndatenKopf
        /// references as the original.
        /// </summary>
        public TItem Clone<TItem>()
        {
            return (TItem)MemberwiseClone();
        }

        public TItem DeepClone<TItem>()
        {
            return AOUtilities.CloneObject<TItem>(this);
        }
        #endregion

        #region Enumerationen

        /// <summary>
        /// Buchungsbeleg-Detail-Typ
        /// </summary>
        public enum AMAMOEnumBuchungsbelegDetailTyp
        {
            /// <summary>
            /// If these values are stored through the int AMABBDTyp, renumbering one would change
            /// the meaning of rows already saved with it.
            /// </summary>
            NichtDefiniert = 0,
            LohnabrechnungArbeitnehmer = 10,
            LohnabrechnungArbeitgeber = 20,
            LohnabrechnungAuszahlung = 30,
            VorschussAuszahlung = 40,
            VorschussAusserordentlicheRueckzahlung = 50
        }

        /// <summary>
        /// Buchungsbeleg-Detail-Durchlaufkonto-Steuerung
        /// </summary>
        public enum AMAMOEnumDurchlaufkontoSteuerung
        {
            NichtDefiniert = 0,
            Soll = 10,
            Haben = 20
        }

        /// <summary>
        /// Buchungsbeleg-Detail-Fibu-Buchungstext-Typ für Auszahlung an Mitarbeiter
        /// </summary>
        public enum AMAMOEnumFibuBuchungstextTypAuszahlungMitarbeiter
        {
            NichtDefiniert = 0,
            NameVornameFreierText = 10,
            FreierTextNameVorname = 20
        }

        /// <summary>
        /// Buchungsbeleg-Detail-Fibu-Buchungstext-Typ für Auszahlung gesamt
        /// </summary>
        public enum AMAMOEnumFibuBuchungstextTypAuszahlungen
        {
            NichtDefiniert = 0,
            NameVorname = 10,
            VornameName = 20
        }

        /// <summary>
        /// Buchungsbeleg-Detail-Fibu-Buchungstext-Typ für Lohndaten pro Lohnart
        /// </summary>
        public enum AMAMOEnumFibuBuchungstextTypLohndatenLohnart
        {
            NichtDefiniert = 0,
            Lohnart = 10,
            LohnartFreierText = 20,
            FreierTextLohnart = 30
        }

        /// <summary>
        /// Buchungsbeleg-Detail-Fibu-Buchungstext-Typ für Lohndaten pro Mitarbeiter und Lohnart
        /// </summary>
        public enum AMAMOEnumFibuBuchungstextTypLohndatenMitarbeiterLohnart
        {
            NichtDefiniert = 0,
            NameVornameLohnart = 10,
            LohnarNameVorname = 20,
            Lohnart = 30,
            NameVorname = 40
        }

        /// <summary>
        /// Buchungsbeleg-Detail-Fibu-Verdichtungs-Typ für Auszahlungen
        /// </summary>
        public enum AMAMOEnumFibuVerdichtungsTypAuszahlung
        {
            /// <summary>
            /// Both Verdichtungs enums use 10 for KeineVerdichtung and 20 for FibuKonto, so each of
            /// these ints selects the same-named choice in either enum.
            /// </summary>
            NichtDefiniert = 0,
            KeineVerdichtung = 10,
            FibuKonto = 20,
            Mitarbeiter = 30
        }

        /// <summary>
        /// Buchungsbeleg-Detail-Fibu-Verdichtungs-Typ für Lohndaten
        /// </summary>
        public enum AMAMOEnumFibuVerdichtungsTypLohndaten
        {
            NichtDefiniert = 0,
            KeineVerdichtung = 10,
            FibuKonto = 20,
            Lohnart = 30,
            MitarbeiterLohnart = 40
        }
        #endregion

    }

    /// <summary>
    /// Buchungsbeleg-Detail-Datenbank
    /// </summary>
    public class AMAMOBuchungsbelegDetailDB
    {
        #region		Konstruktoren
        /// <summary>
        /// The constructor sets the same defaults as the mapped class: IDs and type codes 0,
        /// optional numbers and dates null, and strings empty.
        /// </summary>
        public AMAMOBuchungsbelegDetailDB()
        {
            AMABBBelegID = 0; AMABBDID = 0;
            AMAMIMitarbeiterID = null;
            AMAKJJahr = null;
            AMALALohnartNr = null;
            AMALAFibuKontoSoll = string.Empty;
            AMALAFibuKontoHaben = string.Empty;
            AMABBDDurchlaufKontoSteuerung = 0;
            AMABBDBetrag = null;
            AMABBDKurs = null;
            AMABBDBetragFW = null;
            AMABBDKWrgISOCode = string.Empty;
            AMABBDBuchungstext = string.Empty;
            AMABBDBelegdatum = null;
            AMABBDTyp = 0;
            AMAAPPeriodeID = null;
            AMALKLaufNr = null;
            AHIErsteller = string.Empty;
            AHIErstellDatum = null;
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = null;
        }
        #endregion
        #region		Properties
        /// <summary>
        /// These properties match the mapped class by name and type but carry no key, length or
        /// precision attributes. For example, nothing here limits AMABBDBuchungstext to 80
        /// characters or AMABBDBetrag to two decimals.
        /// </summary>
        public int AMABBBelegID { get; set; }

        public int AMABBDID { get; set; }

        public int? AMAMIMitarbeiterID { get; set; }

        public int? AMAKJJahr { get; set; }

        public int? AMALALohnartNr { get; set; }

        public string AMALAFibuKontoSoll { get; set; }

        public string AMALAFibuKontoHaben { get; set; }

        public int AMABBDDurchlaufKontoSteuerung { get; set; }

        public decimal? AMABBDBetrag { get; set; }

        public decimal? AMABBDKurs { get; set; }

        public decimal? AMABBDBetragFW { get; set; }

        public string AMABBDKWrgISOCode { get; set; }

        public string AMABBDBuchungstext { get; set; }

        public DateTime? AMABBDBelegdatum { get; set; }

        public int AMABBDTyp { get; set; }

        public int? AMAAPPeriodeID { get; set; }

        public int? AMALKLaufNr { get; set; }

        public string AHIErsteller { get; set; }

        public DateTime? AHIErstellDatum { get; set; }

        public string AHIAenderer { get; set; }

        public DateTime? AHIAenderungsDatum { get; set; }

        #endregion
    }
}
