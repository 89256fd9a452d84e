using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model {

    /// <summary>
    /// Meldungskopf für den Brirelio-Transmitter (Lohn-ELM)
    /// </summary>
    [Serializable]
    [Table(TABELLENNAME)]
    public class AMAMOLOTransmitterJobKopf : IAOCloneable {

        #region Members

        /// <summary>
        /// The table name is spelled without "MO" and differs from the class name, so renaming
        /// either side breaks the mapping of existing rows.
        /// </summary>
        public const string TABELLENNAME = "AMALOTransmitterJobKopf";

        #endregion // Members

        #region Constructor

        /// <summary>
        /// Enum-backed fields start at 0, the "NichtDefiniert" value, so an unset job never carries
        /// a valid procedure or operation type by accident.
        /// </summary>
        public AMAMOLOTransmitterJobKopf() {
            AMATKJobID = 0;
            AMAKJJahr = 0;
            // Null rather than 0 keeps "no period assigned" apart from a real period ID.
            AMATKPeriodeID = null;
            AMATKInterneBezeichnung = string.Empty;
            AMAMTKJobDatum = null;
            AMATKELMVersion = string.Empty;
            AMATKVorgangsTyp = 0;
            AMATKELMVerfahren = 0;
            // The three flags stay null until set, so "not yet known" differs from an explicit
            // false.
            AMATKTestMeldung = null;
            AMAMTKSubstitionJobID = null;
            AMATKValPlauPruefungOK = null;
            AMATKJobFinished = null;
            AMAMTKJobKey = string.Empty;
            AMAMTKDeclareID = string.Empty;
            AHIErsteller = string.Empty;
            AHIErstellDatum = null;
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = null;
        }

        #endregion // Constructor

        /// <summary>
        /// Jahr des Meldejobs (JJJJ)
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAKJJahr", Order = 1, TypeName = "int")]
        public int AMAKJJahr { get; set; }

        /// <summary>
        /// The key is the pair of year and job ID, not the job ID alone, so the same job ID may
        /// appear in different years.
        /// </summary>
        [XmlIgnore]
        [ForeignKey("AMAKJJahr")]
        public virtual AMAMOLOKalenderjahr Kalenderjahr { get; set; }

        /// <summary>
        /// ID des Meldejobs
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMATKJobID", Order = 2, TypeName = "int")]
        public int AMATKJobID { get; set; }

        /// <summary>
        /// ID der Meldeperiode
        /// </summary>
        [Column("AMATKPeriodeID", TypeName="int")]
        public int? AMATKPeriodeID { get; set; }

        /// <summary>
        /// Beliebige Bezeichnung für den Job
        /// </summary>
        [MaxLength(100)]
        [Column("AMATKInterneBezeichnung", TypeName = "nvarchar")]
        public string AMATKInterneBezeichnung { get; set; }

        /// <summary>
        /// Datum der Job-Ausführung (gesetzt beim Versand)
        /// </summary>
        [Column("AMAMTKJobDatum")]
        public DateTime? AMAMTKJobDatum { get; set; }

        /// <summary>
        /// ELM-Version der Daten im Job
        /// </summary>
        [MaxLength(20)]
        [Column("AMATKELMVersion", TypeName = "nvarchar")]
        public string AMATKELMVersion { get; set; }

        /// <summary>
        /// E0579 Vorgangstyp der Meldung
        /// </summary>
        /// <reference>eStandards-eCH-0108-PayrollDeliveryElement-4-0-2</reference>
        [Column("AMATKVorgangsTyp", TypeName = "int")]
        public int AMATKVorgangsTyp { get; set; }

        /// <summary>
        /// E0577 Meldeverfahren
        /// </summary>
        /// <reference>eStandards-eCH-0108-PayrollDeliveryElement-4-0-2</reference>
        [Column("AMATKELMVerfahren", TypeName = "int")]
        public int AMATKELMVerfahren { get; set; }

        /// <summary>
        /// E0567 Testmeldung
        /// </summary>
        /// <reference>eStandards-eCH-0108-PayrollDeliveryElement-4-0-2</reference>
        [Column("AMATKTestMeldung")]
        public bool? AMATKTestMeldung { get; set; }

        /// <summary>
        /// E0578 JobID zur Ersetzung (Pflicht bei 210 und 310)
        /// </summary>
        /// <reference>eStandards-eCH-0108-PayrollDeliveryElement-4-0-2</reference>
        [Column("AMAMTKSubstitionJobID", TypeName = "int")]
        public int? AMAMTKSubstitionJobID { get; set; }

        /// <summary>
        /// Plausibilisierungsprüfung OK
        /// </summary>
        /// <reference>eStandards-eCH-0108-PayrollDeliveryElement-4-0-2</reference>
        [Column("AMATKValPlauPruefungOK")]
        public bool? AMATKValPlauPruefungOK { get; set; }

        /// <summary>
        /// Job-Abschluss (alle Meldungen erfolgreich angekommen)
        /// </summary>
        [Column("AMATKJobFinished")]
        public bool? AMATKJobFinished { get; set; }

        /// <summary>
        /// Job-Key des Ausreichenden Uploads
        /// </summary>
        [MaxLength(50)]
        [Column("AMAMTKJobKey", TypeName = "nvarchar")]
        public string AMAMTKJobKey { get; set; }

        /// <summary>
        /// Transmitter Declare-ID
        /// </summary>
        [MaxLength(50)]
        [Column("AMAMTKDeclareID", TypeName = "nvarchar")]
        public string AMAMTKDeclareID { get; set; }

        /// <summary>
        /// Audit fields are capped at 20 characters, so longer user names fail on save.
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
        /// Excluded from XML, so a DeepClone built on XML serialization would leave this list unset
        /// in the copy.
        /// </summary>
        [XmlIgnore]
        public virtual List<AMAMOLOTransmitterJobDetail> ListJobDetail { get; set; }

        /// <summary>
        /// Excluded from XML like the detail list above.
        /// </summary>
        [XmlIgnore]
        public virtual List<AMAMOLOTransmitterJobInstitution> ListJobInstitution { get; set; }

        /// <summary>
        /// Erzeuge eine flache Kopie eines Objektes
        /// </summary>
        /// <typeparam name="TItem">Typ des zu kopierenden Objektes</typeparam>
        /// <returns>Kopie des Objektes</returns>
        public TItem Clone<TItem>() {
            // MemberwiseClone copies the references, so the clone shares the lists and the
            // Kalenderjahr with the source; changing them changes both.
            return (TItem)this.MemberwiseClone();
        }

        /// <summary>
        /// Erzeuge eine tiefe Kopie eines Objektes
        /// </summary>
        /// <typeparam name="TItem">Typ des zu kopierenden Objektes</typeparam>
        /// <returns>Kopie des Objektes</returns>
        public TItem DeepClone<TItem>() {
            // Unlike Clone, this returns an independent copy, subject to what
            // AOUtilities.CloneObject carries over for XmlIgnore members.
            return AOUtilities.CloneObject<TItem>(this);
        }

        #region ENUM

        #region E0577 Meldeverfahren

        /// <summary>
        /// Aufzählung mit den möglichen AMAMOEnumELMVerfahren ELM-Meldeverfahren.
        /// </summary>
        /// <reference>eStandards-eCH-0108-PayrollDeliveryElement-4-0-2</reference>
        public enum AMAMOEnumELMVerfahren {
            /// <summary>
            /// Wert nicht definiert
            /// </summary>
            NichtDefiniert = 0,
            /// <summary>
            /// PIV (Automatische Einzelabrechnung) (FO_AlleEinzelabrechnungen_SDL_V04_320100101)
            /// </summary>
            Automatisch_PIV = 1,
            /// <summary>
            /// EIV (Einkommensausweis V) (FO_AlleEinkommensausweiseV_SDL_V04_320100101)
            /// </summary>
            Manuell_EIV = 2,
            // Names the ELM screens read for the same two procedures.
            AutomatischPaarvergleich = Automatisch_PIV,
            ManuellesEinzelmeldungsverfahren = Manuell_EIV,
            eiv = Manuell_EIV,
        }

        #endregion // E0577 Meldeverfahren

        #region E0579 Vorgangstyp der Meldung

        /// <summary>
        /// Aufzählung mit den möglichen AMAMOEnumELMVorgangsTyp ELM-Vorgangstypen.
        /// </summary>
        /// <reference>eStandards-eCH-0108-PayrollDeliveryElement-4-0-2</reference>
        public enum AMAMOEnumELMVorgangsTyp {
            /// <summary>
            /// Wert nicht definiert
            /// </summary>
            NichtDefiniert = 0,
            /// <summary>
            /// Ping
            /// </summary>
            ManuellerPING = 100,
            /// <summary>
            /// Einkommensausweis V
            /// </summary>
            ManuellerIOP = 110,
            /// <summary>
            /// Jahresmeldung gemäss PIV
            /// </summary>
            Jahresmeldung = 200,
            /// <summary>
            /// Korrektur jahresmeldung gemäss PIV
            /// </summary>
            JahresmeldungErsatz = 210,
            /// <summary>
            /// Monatsmeldung gemäss PIV
            /// </summary>
            Monatsmeldung = 300,
            /// <summary>
            /// Korrektur monatsmeldung gemäss PIV
            /// </summary>
            MonatsmeldungErsatz = 310,
            // Names the ELM screens read for the same kinds of declaration.
            JahresMeldung_Lohn = Jahresmeldung,
            ErsatzJahresmeldung = JahresmeldungErsatz,
            ErsatzMonatsmeldung = MonatsmeldungErsatz,
            /// <summary>
            /// Annual criminal-record extract: a kind the screens ask for, which no job here
            /// creates (its own number, so it matches no stored job).
            /// </summary>
            JahresMeldung_Strafregisterutzug = 400,
        }

        #endregion // E0579 Vorgangstyp der Meldung

        #endregion // ENUM
    }
}
