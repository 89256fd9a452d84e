using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model {

    /// <summary>
    /// Konfigurationsdatei für den Transmitter
    /// </summary>
    [Serializable]
    [Table(TABELLENNAME)]
    public class AMAMOLOTransmitterKonfiguration : IAOCloneable {

        #region Members

        /// <summary>
        /// The table name omits "MO" from the class name.
        /// </summary>
        public const string TABELLENNAME = "AMALOTransmitterKonfiguration";

        #endregion // Members

        #region Contructor

        /// <summary>
        /// Version ID 1 is the default key, so a new instance points to the first configuration row
        /// unless it is changed.
        /// </summary>
        public AMAMOLOTransmitterKonfiguration() {
            AMATKVersionID = 1;
            // 0 matches NichtDefiniert in AMAMOEnumELMZielsystem; valid targets are 10
            // (production), 20 (showcase), 30 and 40 (own URL).
            AMATDZielsystem = 0;
            AMATKEndpointUrl = string.Empty;
            AMATKMonitoringID = string.Empty;
            AHIErsteller = string.Empty;
            AHIErstellDatum = null;
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = null;
        }

        #endregion // Contructor

        /// <summary>
        /// Schlüssel
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMATKVersionID", Order = 1, TypeName = "int")]
        public int AMATKVersionID { get; set; }

        /// <summary>
        /// Zielsystem des Transmitters ( 10 Produktion, 20 Showcase)
        /// </summary>
        [Column("AMATDZielsystem", TypeName = "int")]
        public int AMATDZielsystem { get; set; }

        /// <summary>
        /// Endpoint-URL des Transmitter-Webservices
        /// </summary>
        [MaxLength(700)]
        [Column("AMATKEndpointUrl", TypeName = "nvarchar")]
        public string AMATKEndpointUrl { get; set; }

        /// <summary>
        /// Monitoring-ID für das Monitoring der Transmitter-Webservices
        /// </summary>
        [MaxLength(50)]
        [Column("AMATKMonitoringID", TypeName = "nvarchar")]
        public string AMATKMonitoringID { get; set; }

        /// <summary>
        /// Audit user fields are capped at 20 characters.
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

        /// <summary>
        /// Erzeuge eine flache Kopie eines Objektes
        /// </summary>
        /// <typeparam name="TItem">Typ des zu kopierenden Objektes</typeparam>
        /// <returns>Kopie des Objektes</returns>
        public TItem Clone<TItem>() {
            // Every member is a value or a string, so the shallow copy is already independent
            // apart from shared string instances.
            return (TItem)this.MemberwiseClone();
        }

        /// <summary>
        /// Erzeuge eine tiefe Kopie eines Objektes
        /// </summary>
        /// <typeparam name="TItem">Typ des zu kopierenden Objektes</typeparam>
        /// <returns>Kopie des Objektes</returns>
        public TItem DeepClone<TItem>() {
            // Deep copy through AOUtilities.
            return AOUtilities.CloneObject<TItem>(this);
        }

        #region ENUM

        #region ENUM E0565 ELM-Version

        /// <summary>
        /// Aufzählung mit den möglichen ELM-Versionen.
        /// </summary>
        /// <reference>eStandards-eCH-0108-PayrollDeliveryElement-4-0-2</reference>
        public enum AMAMOEnumELMVersion {
            /// <summary>
            /// Wert nicht definiert
            /// </summary>
            NichtDefiniert = 0,
            /// <summary>
            /// Version 4.0
            /// </summary>
            Version4_0 = 1
        }

        #endregion // ENUM E0565 ELM-Version

        #region ENUM Zielsystem

        /// <summary>
        /// Aufzählung mit den möglichen Transmitter-Zielsystemen.
        /// </summary>
        /// <reference>eStandards-eCH-0108-PayrollDeliveryElement-4-0-2</reference>
        public enum AMAMOEnumELMZielsystem {
            /// <summary>
            /// Wert nicht definiert
            /// </summary>
            NichtDefiniert = 0,
            /// <summary>
            /// Produktionssystem
            /// </summary>
            Produktion = 10,
            /// <summary>
            /// Testsystem
            /// </summary>
            Showcase = 20,
            /// <summary>Own URL with production certificates (AALELMKonfigurationZielSystem 30).</summary>
            IndividuellURLOffiziell = 30,
            /// <summary>Own URL with test certificates (AALELMKonfigurationZielSystem 40).</summary>
            IndividuellURLTest = 40,
            // The transfer screen's name for production.
            Produktiv = Produktion,
        }

        #endregion // ENUM Zielsystem

        #region ENUM Zertifikat-Typen

        /// <summary>
        /// Aufzählung mit den möglichen Zertifikat-Typen
        /// </summary>
        /// <reference>eStandards-eCH-0108-PayrollDeliveryElement-4-0-2</reference>
        public enum AMAMOEnumELMZertifikate {
            /// <summary>
            /// Wert nicht definiert
            /// </summary>
            NichtDefiniert = 0,
            /// <summary>
            /// Produktive Zertifikate (AM GM VS Organisationszertifikat)
            /// </summary>
            ProduktiveZertifikate = 30,
            /// <summary>
            /// Testzertifikate (Test_AMGMVS Organisationszertifikat)
            /// </summary>
            TestZertifikate = 40
        }

        #endregion // ENUM Zertifikat-Typen

        #endregion // ENUM
    }
}
