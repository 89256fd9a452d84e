/*
 * Maps one row of the AMALOLohndatenQST table for Entity Framework Core, holding the figures of
 * one withholding-tax calculation step. The primary key has five int columns: year, period, run
 * number, employee, and AMALAQSTLaufNr. The first four point to the parent
 * AMAMOLOLohndatenMitarbeiter record, so one employee record in a pay run can own several rows
 * told apart by the fifth. The constructor sets keys to 0, text to empty strings and nearly all
 * figures to null, so a new instance has no values until the calculation fills them. Money amounts
 * keep two decimals, while rates, averaged hourly rates and the BG fields keep five.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;


namespace GalneLor.Model
{
    /// <summary>
    /// The Table attribute binds the class to a table whose name is repeated in TABELLENNAME.
    /// </summary>
    [SerializableAttribute()]
    [System.ComponentModel.DataAnnotations.Schema.Table("AMALOLohndatenQST")]
    public class AMAMOLOLohndatenQST
    {
        /// <summary>
        /// Matches the Table attribute string exactly; if one is renamed without the other, code
        /// that uses this constant will point at a different table from the one EF maps.
        /// </summary>
        public const string TABELLENNAME = "AMALOLohndatenQST";

        /// <summary>
        /// All five key parts start at 0. The database does not generate them
        /// (DatabaseGeneratedOption.None), so the caller must set them before saving. Two new rows
        /// left at 0 would share one key.
        /// </summary>
        public AMAMOLOLohndatenQST()
        {
            AMAKJJahr = 0;
            AMAAPPeriodeID = 0;
            AMALKLaufNr = 0;
            AMAMIMitarbeiterID = 0;

            AMALAQSTLaufNr = 0;
            // Set to 0 rather than null, although the column is nullable, so a new row stores 0
            // unless it is cleared on purpose.
            AMALAQSTBerechnungsModellTyp = 0;
            // Starts as 0, which is AMAMOEnumZeilenTyp.NichtDefiniert, until the calculation sets the
            // row kind.
            AMALAZeilenTyp = 0;
            AMALAQSTDatumVon = default(System.Nullable<System.DateTime>);
            AMALAQSTDatumBis = default(System.Nullable<System.DateTime>);
            AMALAQSTSVTage = default(System.Nullable<System.Int32>);
            AMALAQSTSVTageJahr = default(System.Nullable<System.Int32>);
            AMALAQSTSVTageVorJahr = default(System.Nullable<System.Int32>);
            AMALAQSTSVTageAustritt = default(System.Nullable<System.Int32>);
            // Both code fields start as empty strings rather than null, and are limited to 10 and
            // 2 characters.
            AMALAQSTCode = string.Empty;
            AMALAQSTKantonCD = string.Empty;
            // Every amount, rate and day count starts as null, so "not calculated" is kept apart
            // from a real 0.
            AMALAQSTBasis = default(System.Nullable<decimal>);
            AMALAQSTBetrag = default(System.Nullable<decimal>);
            AMALAQSTBetragTotal = default(System.Nullable<decimal>);
            AMALAQSTLohnKum = default(System.Nullable<decimal>);
            AMALAQSTSBLohnPeriodischVH = default(System.Nullable<decimal>);
            AMALAQSTSBLohnPeriodischVHKum = default(System.Nullable<decimal>);
            AMALAQSTSBLohnPeriodischKum = default(System.Nullable<decimal>);
            AMALAQSTSBLohnAperiodischKum = default(System.Nullable<decimal>);
            AMALAQSTSBLohnJahr = default(System.Nullable<decimal>);
            AMALAQSTAusgleich = default(System.Nullable<decimal>);
            AMALAQSTSatz = default(System.Nullable<decimal>);
            AMALAQSTMindeststeuerBetrag = default(System.Nullable<decimal>);

            AMALAQSTStundenansatz = default(System.Nullable<decimal>);
            AMALAQSTAnzahlStunden = default(System.Nullable<decimal>);
            AMALAQSTAnzahlStundenKum = default(System.Nullable<decimal>);
            AMALAQSTGemittelterStundenansatz = default(System.Nullable<decimal>);
            AMALAQSTStunden = default(System.Nullable<decimal>);

            AMALAQSTBGArbeitgeber = default(System.Nullable<decimal>);
            AMALAQSTBGWeitereArbeitgeber = default(System.Nullable<decimal>);
            AMALAQSTBGTotal = default(System.Nullable<decimal>);

            AMALAQSTLohnAktuellerMonatCHTage = default(System.Nullable<decimal>);
            AMALAQSTAktuellerMonatEffCHTage = default(System.Nullable<System.Int32>);
            AMALAQSTAktuellerMonatMaxCHTage = default(System.Nullable<System.Int32>);
            AMALAQSTLohnAktuellesJahrCHTage = default(System.Nullable<decimal>);
            AMALAQSTAktuellesJahrEffCHTage = default(System.Nullable<System.Int32>);
            AMALAQSTAktuellesJahrMaxCHTage = default(System.Nullable<System.Int32>);
            AMALAQSTLohnVorjahrCHTage = default(System.Nullable<decimal>);
            AMALAQSTVorjahrEffCHTage = default(System.Nullable<System.Int32>);
            AMALAQSTVorjahrMaxCHTage = default(System.Nullable<System.Int32>);

            // EF Core fills this on load from the four parent key columns. A new instance works
            // without it as long as those key values are set.
            LohndatenMitarbeiter = null;

            // Audit text starts empty and audit dates start as null, within the 20-character limit
            // of the name columns.
            AHIErsteller = string.Empty;
            AHIErstellDatum = default(System.Nullable<System.DateTime>);
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = default(System.Nullable<System.DateTime>);
        }

        /// <summary>
        /// Row kinds are spaced by 10. The last two names are aliases, so casting a stored 30 gives
        /// a value equal to both Nachzahlung and QSTSatzKorrektur. Comparisons by value treat them
        /// as the same, and ToString may return either name.
        /// </summary>
        public enum AMAMOEnumZeilenTyp
        {
            NichtDefiniert = 0,
            Normal = 10,
            Augleich = 20,
            Nachzahlung = 30,
            // Names the data upgrade reads: a withholding-tax run's rows written as plain
            // tariff-code rows (10) are moved to the correction row type (30) those runs write.
            TarifCodeSatz = Normal,
            QSTSatzKorrektur = Nachzahlung
        }
        #region "Feldeigenschaften"

        /// <summary>
        /// First of five key columns, numbered by Order 1 to 5.
        /// </summary>
        [Key()]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [System.ComponentModel.DataAnnotations.Schema.Column("AMAKJJahr", Order = 1, TypeName = "int")]
        public int AMAKJJahr { get; set; }

        [Key()]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [System.ComponentModel.DataAnnotations.Schema.Column("AMAAPPeriodeID", Order = 2, TypeName = "int")]
        public int AMAAPPeriodeID { get; set; }

        [Key()]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [System.ComponentModel.DataAnnotations.Schema.Column("AMALKLaufNr", Order = 3, TypeName = "int")]
        public int AMALKLaufNr { get; set; }

        [Key()]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [System.ComponentModel.DataAnnotations.Schema.Column("AMAMIMitarbeiterID", Order = 4, TypeName = "int")]
        public int AMAMIMitarbeiterID { get; set; }

        #region Lohndatenmitarbeiter Class
        /// <summary>
        /// The foreign key lists the parent's four key columns in key order. XmlIgnore stops XML
        /// serialization from following the link into the parent.
        /// </summary>
        [XmlIgnore]
        [ForeignKey("AMAKJJahr, AMAAPPeriodeID, AMALKLaufNr, AMAMIMitarbeiterID")]
        public virtual AMAMOLOLohndatenMitarbeiter LohndatenMitarbeiter { get; set; }
        #endregion

        /// <summary>
        /// Fifth key part. It numbers the several withholding-tax rows that one employee's pay-run
        /// record can have.
        /// </summary>
        [Key()]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTLaufNr", Order = 5, TypeName = "int")]
        public int AMALAQSTLaufNr { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTBerechnungsModellTyp")]
        public System.Nullable<int> AMALAQSTBerechnungsModellTyp { get; set; }

        /// <summary>
        /// Holds an AMAMOEnumZeilenTyp value stored as an int. It is not nullable, so every row has a
        /// row kind, even if that kind is only 0.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAZeilenTyp")]
        public int AMALAZeilenTyp { get; set; }

        /// <summary>
        /// Social-security day counts for the period, the year, the previous year and the leaving
        /// date. Null means none were recorded.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTSVTage")]
        public System.Nullable<int> AMALAQSTSVTage { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTSVTageJahr")]
        public System.Nullable<int> AMALAQSTSVTageJahr { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTSVTageVorJahr")]
        public System.Nullable<int> AMALAQSTSVTageVorJahr { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTSVTageAustritt")]
        public System.Nullable<int> AMALAQSTSVTageAustritt { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTDatumVon")]
        public System.Nullable<System.DateTime> AMALAQSTDatumVon { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTDatumBis")]
        public System.Nullable<System.DateTime> AMALAQSTDatumBis { get; set; }

        /// <summary>
        /// Two-character canton code stored as nvarchar; longer values go beyond the declared
        /// MaxLength.
        /// </summary>
        [MaxLength(2)]
        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTKantonCD", TypeName = "nvarchar")]
        public string AMALAQSTKantonCD { get; set; }

        [MaxLength(10)]
        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTCode", TypeName = "nvarchar")]
        public string AMALAQSTCode { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTBasis")]
        [Precision(18, 2)]
        public System.Nullable<decimal> AMALAQSTBasis { get; set; }

        /// <summary>
        /// Five decimal places, so a rate such as 7.12345 keeps all its digits, while the amounts
        /// around it keep two.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTSatz")]
        [Precision(18, 5)]
        public System.Nullable<decimal> AMALAQSTSatz { get; set; }

        /// <summary>
        /// Minimum-tax amount, kept apart from AMALAQSTBetrag, with the same two-decimal precision.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTMindeststeuerBetrag")]
        [Precision(18, 2)]
        public System.Nullable<decimal> AMALAQSTMindeststeuerBetrag { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTBetrag")]
        [Precision(18, 2)]
        public System.Nullable<decimal> AMALAQSTBetrag { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTBetragTotal")]
        [Precision(18, 2)]
        public System.Nullable<decimal> AMALAQSTBetragTotal { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTAusgleich")]
        [Precision(18, 2)]
        public System.Nullable<decimal> AMALAQSTAusgleich { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTLohnKum")]
        [Precision(18, 2)]
        public System.Nullable<decimal> AMALAQSTLohnKum { get; set; }

        /// <summary>
        /// Periodic and aperiodic wage sums that form the basis, each as a period value (VH) or a
        /// running total (Kum), plus a yearly figure.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTSBLohnPeriodischVH")]
        [Precision(18, 2)]
        public System.Nullable<decimal> AMALAQSTSBLohnPeriodischVH { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTSBLohnPeriodischVHKum")]
        [Precision(18, 2)]
        public System.Nullable<decimal> AMALAQSTSBLohnPeriodischVHKum { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTSBLohnPeriodischKum")]
        [Precision(18, 2)]
        public System.Nullable<decimal> AMALAQSTSBLohnPeriodischKum { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTSBLohnAperiodischKum")]
        [Precision(18, 2)]
        public System.Nullable<decimal> AMALAQSTSBLohnAperiodischKum { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTSBLohnJahr")]
        [Precision(18, 2)]
        public System.Nullable<decimal> AMALAQSTSBLohnJahr { get; set; }

        /// <summary>
        /// Hourly wage data. The rate and hour counts keep two decimals. The averaged rate below
        /// keeps five, so dividing a cumulative wage by cumulative hours loses less precision.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTStundenansatz")]
        [Precision(18, 2)]
        public System.Nullable<decimal> AMALAQSTStundenansatz { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTAnzahlStunden")]
        [Precision(18, 2)]
        public System.Nullable<decimal> AMALAQSTAnzahlStunden { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTAnzahlStundenKum")]
        [Precision(18, 2)]
        public System.Nullable<decimal> AMALAQSTAnzahlStundenKum { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTGemittelterStundenansatz")]
        [Precision(18, 5)]
        public System.Nullable<decimal> AMALAQSTGemittelterStundenansatz { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTStunden")]
        [Precision(18, 2)]
        public System.Nullable<decimal> AMALAQSTStunden { get; set; }

        /// <summary>
        /// Base figures for this employer, further employers and their total, all at five decimals.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTBGArbeitgeber")]
        [Precision(18, 5)]
        public System.Nullable<decimal> AMALAQSTBGArbeitgeber { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTBGWeitereArbeitgeber")]
        [Precision(18, 5)]
        public System.Nullable<decimal> AMALAQSTBGWeitereArbeitgeber { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTBGTotal")]
        [Precision(18, 5)]
        public System.Nullable<decimal> AMALAQSTBGTotal { get; set; }

        /// <summary>
        /// Three groups of CH-day fields: current month, current year and previous year. Each group
        /// holds a wage amount plus effective and maximum day counts as ints.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTLohnAktuellerMonatCHTage")]
        [Precision(18, 2)]
        public System.Nullable<decimal> AMALAQSTLohnAktuellerMonatCHTage { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTAktuellerMonatEffCHTage")]
        public System.Nullable<int> AMALAQSTAktuellerMonatEffCHTage { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTAktuellerMonatMaxCHTage")]
        public System.Nullable<int> AMALAQSTAktuellerMonatMaxCHTage { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTLohnAktuellesJahrCHTage")]
        [Precision(18, 2)]
        public System.Nullable<decimal> AMALAQSTLohnAktuellesJahrCHTage { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTAktuellesJahrEffCHTage")]
        public System.Nullable<int> AMALAQSTAktuellesJahrEffCHTage { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTAktuellesJahrMaxCHTage")]
        public System.Nullable<int> AMALAQSTAktuellesJahrMaxCHTage { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTLohnVorjahrCHTage")]
        [Precision(18, 2)]
        public System.Nullable<decimal> AMALAQSTLohnVorjahrCHTage { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTVorjahrEffCHTage")]
        public System.Nullable<int> AMALAQSTVorjahrEffCHTage { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AMALAQSTVorjahrMaxCHTage")]
        public System.Nullable<int> AMALAQSTVorjahrMaxCHTage { get; set; }

        /// <summary>
        /// Audit fields are filled by whatever code creates or changes the row; names are limited
        /// to 20 characters.
        /// </summary>
        [MaxLength(20)]
        [System.ComponentModel.DataAnnotations.Schema.Column("AHIErsteller", TypeName = "nvarchar")]
        public string AHIErsteller { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AHIErstellDatum")]
        public System.Nullable<System.DateTime> AHIErstellDatum { get; set; }

        [MaxLength(20)]
        [System.ComponentModel.DataAnnotations.Schema.Column("AHIAenderer", TypeName = "nvarchar")]
        public string AHIAenderer { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("AHIAenderungsDatum")]
        public System.Nullable<System.DateTime> AHIAenderungsDatum { get; set; }

        #endregion
    }
}
