/*
 * Entity for a stored report in the AMALOReport table, keyed by an ID the caller assigns. It holds
 * a type code from AMAMOEnumReportTyp, a name, two flags and the report definition as unbounded
 * text. The Report property holds an XtraReport object that is neither mapped to a column nor
 * written by XmlSerializer, so it lives only in memory. Clone gives a shallow copy; DeepClone
 * defers to AOUtilities.CloneObject.
 */
using System;
using System.Xml.Serialization;
using DevExpress.XtraReports.UI;


using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GalneLor.Model
{
    [Serializable()]
    [Table("AMALOReport")]
    public class AMAMOLOReport : IAOCloneable
    {
        public const string TABELLENNAME = "AMALOReport";

        #region Enums

        #region Berichte

        /// <summary>
        /// Liste der Berichte/ReportTypen
        /// Enumerationen für Felder in der Tabelle AMALOReport
        /// <para />
        /// ASY_AHI_SYSTEMNAME = &apos;AMALOReport&apos; (VARCHAR20)
        /// </summary>
        public enum AMAMOEnumReportTyp
        {
            /// <summary>
            /// The codes are not in numeric order (6150 and 6180 come before 6010), so listing by
            /// declaration and by value give different sequences. 0 is what the constructor puts in
            /// AMAREReportTyp.
            /// </summary>
            NichtDefiniert = 0,

            LOUnternehmensDaten = 6150,

            LOLohnartenstamm = 6180,

            /// <summary>
            /// Lohnbeleg
            /// </summary>
            LOLohnabrechung = 6010,

            LOMitarbeiterstammblatt = 6100,

            LOMitarbeiterstammblattLeer = 6102,

            LOMitarbeiterliste = 6105,

            LOMitarbeiterVorschussBarQuittung = 6130,

            /// <summary>
            /// Zeitraum
            ///  6200 Rekapitulation genommen
            /// </summary>
            LOLohnartenRekapitulation = 6200,

            LOMitarbeiterLohnkonto = 6210,

            LOLohnartenRekap = 6220,


            LOZahlungsauftrag = 6300,

            LOBuchungsbeleg = 6400,

            /// <summary>
            /// Transmitter-Übertragungsresultat
            /// </summary>
            LOTransmitterResult = 6500
        }

        #endregion


        #endregion


        public AMAMOLOReport()
        {
            AMAREReportID = 0;
            AMAREReportTyp = 0;
            AMAREBezeichnung = string.Empty;
            // Both flags start false, not null, even though their columns are nullable.
            AMAREVorgabeIgnorieren = false;
            AMAREDefaultReport = false;
            // The definition starts null, unlike the other strings, which start empty.
            AMAREReportDefintion = null;
            AHIErsteller = string.Empty;
            AHIErstellDatum = null;
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = null;
        }

        #region Properties

        /// <summary>
        /// The database does not generate this key, so the constructor's 0 must be replaced before
        /// a second new report is saved.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAREReportID", Order = 1, TypeName = "int")]
        public Int32 AMAREReportID { get; set; }

        [Column("AMAREReportTyp", TypeName = "int")]
        public Int32 AMAREReportTyp { get; set; }

        [MaxLength(80)]
        [Column("AMAREBezeichnung", TypeName = "nvarchar")]
        public String AMAREBezeichnung { get; set; }

        [Column("AMAREVorgabeIgnorieren")]
        public Boolean? AMAREVorgabeIgnorieren { get; set; }

        [Column("AMAREDefaultReport")]
        public Boolean? AMAREDefaultReport { get; set; }

        /// <summary>
        /// MaxLength with no argument sets no length limit, so the whole report definition can be
        /// kept as text.
        /// </summary>
        [DataType("blob")]
        [MaxLength()]
        [Column("AMAREReportDefintion")]
        public String AMAREReportDefintion { get; set; }

        [MaxLength(20)]
        [Column("AHIErsteller", TypeName = "nvarchar")]
        public String AHIErsteller { get; set; }

        [Column("AHIErstellDatum")]
        public DateTime? AHIErstellDatum { get; set; }

        [MaxLength(20)]
        [Column("AHIAenderer", TypeName = "nvarchar")]
        public String AHIAenderer { get; set; }

        [Column("AHIAenderungsDatum")]
        public DateTime? AHIAenderungsDatum { get; set; }

        /// <summary>
        /// Nothing in this class fills this property from AMAREReportDefintion, so it stays null
        /// until something assigns it.
        /// </summary>
        [XmlIgnore]
        [NotMapped]
        public virtual XtraReport Report { get; set; }
        #endregion

        #region Interface Implementations IAOCloneable

        #region Clone

        public TItem Clone<TItem>()
        {
            // The shallow copy shares the same XtraReport instance, so changes to one object's
            // report show in the other.
            return ((TItem)this.MemberwiseClone());
        }

        #endregion

        #region DeepClone

        public TItem DeepClone<TItem>()
        {
            // Whether the XtraReport in Report is copied depends on AOUtilities.CloneObject.
            return AOUtilities.CloneObject<TItem>(this);
        }

        #endregion

        #endregion
    }
}
