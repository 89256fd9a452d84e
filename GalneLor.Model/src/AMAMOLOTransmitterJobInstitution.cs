/*
 * Maps one row of the AMALOTransmitterJobInstitution table, one institution within a transmitter
 * job, under a key of year, job and institution number. The row points up to the job header and
 * may point to an insurance of the same year. It holds release data (URL, key, password, end
 * date), document counts, the last status query time, the codes of the GetStatus and GetResult
 * steps, and the latest error texts. Job details and job messages reach a row here through these
 * three key parts. Clone and DeepClone return copies, and the nested enum defines the status codes
 * with their aliases.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace GalneLor.Model
{
    [Serializable]
    [Table(TABELLENNAME)]
    public class AMAMOLOTransmitterJobInstitution : IAOCloneable
    {
        public const string TABELLENNAME = "AMALOTransmitterJobInstitution";

        /// <summary>
        /// Both step status columns start at 0, which is NichtDefiniert in the nested enum, and the
        /// release flag starts as false. The three key parts start at 0 and must be set by the
        /// caller because the database does not generate them.
        /// </summary>
        public AMAMOLOTransmitterJobInstitution()
        {
            AMAKJJahr = 0;
            AMATKJobID = 0;
            AMATIJobInstitutionID = 0;
            AMAVEVersicherungID = null;
            AMATIVersicherungsArt = null;
            AMATIKanton = string.Empty;
            AMATIFreigabeURL = string.Empty;
            AMATIFreigabeKey = string.Empty;
            AMATIFreigabePasswort = string.Empty;
            AMATIFreigabeBisDatum = null;
            AMATIInstitutionMitFreigabe = false;
            AMATIAnzLohnausweis = null;
            AMATIAnzRentenbescheinigung = null;
            AMATILetzteStatusAbfrageDatum = null;
            AMATIGetStatusVerarbeitungsStatus = 0;
            AMATIGetResultVerarbeitungsStatus = 0;
            AMATIInVerarbeitungErwarteteVerfuegbarkeit = null;
            AMATIAHVVersicherungsnachweisVorhanden = null;
            AMATIFehlermeldung = string.Empty;
            AMATIFehlermeldungDetail = string.Empty;
            AMATIResponseFaultCode = string.Empty;
            AHIErsteller = string.Empty;
            AHIErstellDatum = null;
            AHIAenderer = string.Empty;
            AHIAenderungsDatum = null;
        }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAKJJahr", Order = 1, TypeName = $"int")]
        public int AMAKJJahr { get; set; }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMATKJobID", Order = 2, TypeName = $"int")]
        public int AMATKJobID { get; set; }

        /// <summary>
        /// This is joined on the first two key parts, so an institution belongs to the header of
        /// its own year and job. XmlIgnore keeps the header out of XML output.
        /// </summary>
        [XmlIgnore]
        [ForeignKey(nameof(AMAKJJahr) + ", " + nameof(AMATKJobID))]
        public virtual AMAMOLOTransmitterJobKopf JobHeader { get; set; }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMATIJobInstitutionID", Order = 3, TypeName = $"int")]
        public int AMATIJobInstitutionID { get; set; }

        [Column("AMAVEVersicherungID", TypeName = $"int")]
        public int? AMAVEVersicherungID { get; set; }

        /// <summary>
        /// This is joined on AMAKJJahr and AMAVEVersicherungID, so the insurance comes from the
        /// same year as the job. While AMAVEVersicherungID is null there is no insurance.
        /// </summary>
        [XmlIgnore]
        [ForeignKey(nameof(AMAKJJahr) + ", " + nameof(AMAVEVersicherungID))]
        public virtual AMAMOLOVersicherung Versicherung { get; set; }

        [Column("AMATIVersicherungsArt", TypeName = $"int")]
        public int? AMATIVersicherungsArt { get; set; }

        [MaxLength(2)]
        [Column("AMATIKanton", TypeName = $"nvarchar")]
        public string AMATIKanton { get; set; }

        [MaxLength(700)]
        [Column("AMATIFreigabeURL", TypeName = $"nvarchar")]
        public string AMATIFreigabeURL { get; set; }

        [MaxLength(1000)]
        [Column("AMATIFreigabeKey", TypeName = $"nvarchar")]
        public string AMATIFreigabeKey { get; set; }

        [MaxLength(1000)]
        [Column("AMATIFreigabePasswort", TypeName = $"nvarchar")]
        public string AMATIFreigabePasswort { get; set; }

        [Column("AMATIFreigabeBisDatum")]
        public DateTime? AMATIFreigabeBisDatum { get; set; }

        [Column("AMATIInstitutionMitFreigabe")]
        public bool AMATIInstitutionMitFreigabe { get; set; }

        /// <summary>
        /// These counts are nullable, so null means no count was stored, which is not the same as
        /// 0.
        /// </summary>
        [Column("AMATIAnzLohnausweis", TypeName = $"int")]
        public int? AMATIAnzLohnausweis { get; set; }

        [Column("AMATIAnzRentenbescheinigung", TypeName = $"int")]
        public int? AMATIAnzRentenbescheinigung { get; set; }

        [Column("AMATILetzteStatusAbfrageDatum")]
        public DateTime? AMATILetzteStatusAbfrageDatum { get; set; }

        /// <summary>
        /// This holds a value of the nested status enum as an int. For example, 40 casts to
        /// Processing and 999 casts to AufWeiterAbfragenVerzichten.
        /// </summary>
        [Column("AMATIGetStatusVerarbeitungsStatus", TypeName = $"int")]
        public int AMATIGetStatusVerarbeitungsStatus { get; set; }

        [Column("AMATIGetResultVerarbeitungsStatus", TypeName = $"int")]
        public int AMATIGetResultVerarbeitungsStatus { get; set; }

        [Column("AMATIInVerarbeitungErwarteteVerfuegbarkeit")]
        public DateTime? AMATIInVerarbeitungErwarteteVerfuegbarkeit { get; set; }

        [Column("AMATIAHVVersicherungsnachweisVorhanden")]
        public bool? AMATIAHVVersicherungsnachweisVorhanden { get; set; }

        /// <summary>
        /// The constructor sets these error texts to empty strings, so an empty string, not null,
        /// means no message was recorded.
        /// </summary>
        [MaxLength(250)]
        [Column("AMATIFehlermeldung", TypeName = $"nvarchar")]
        public string AMATIFehlermeldung { get; set; }

        [MaxLength(250)]
        [Column("AMATIFehlermeldungDetail", TypeName = $"nvarchar")]
        public string AMATIFehlermeldungDetail { get; set; }

        [MaxLength(50)]
        [Column("AMATIResponseFaultCode", TypeName = $"nvarchar")]
        public string AMATIResponseFaultCode { get; set; }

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

        public TItem Clone<TItem>()
        {
            return (TItem)this.MemberwiseClone();
        }

        public TItem DeepClone<TItem>()
        {
            return AOUtilities.CloneObject<TItem>(this);
        }

        /// <summary>
        /// The codes are spaced by 10, with 999 set apart. DataReceived and AttachmentRequest are
        /// listed after 999, but their values are explicit, so their position does not change them.
        /// </summary>
        public enum AMAMOEnumTrasmitterVerarbeitungsStatus
        {
            NichtDefiniert = 0,
            Success = 10,
            Error = 20,
            Ignored = 30,
            Processing = 40,
            NotSupported = 50,
            CompletionReleaseIsMissing = 60,
            Fault = 90,
            AufWeiterAbfragenVerzichten = 999,
            /// <summary>Result answer: data received, release or result query still open.</summary>
            DataReceived = 70,
            /// <summary>Status answer: the institution asks for attachments.</summary>
            AttachmentRequest = 80,

            // Names the ELM screens (4.0, 5.1 and the job list) read for GetStatus
            // (AMATIGetStatusVerarbeitungsStatus) and GetResult (AMATIGetResultVerarbeitungsStatus).
            OK = Success, AbgeschlossenOK = Success, Abgeschlossen = Success, RESPONSE = Success,
            /// <summary>
            /// Each alias stores its target's number, so Resultatvorhanden writes 10 just as
            /// Success does. ToString on 10 may return any of these names, so compare codes by
            /// value.
            /// </summary>
            Resultatvorhanden = Success, PROCESS_SUCCESS = Success,
            Fehler = Error, Fehlerantwortvorhanden = Error,
            Ignoriert = Ignored,
            InVerarbeitung = Processing, Inverarbeitung = Processing, NEED_DISPATCH = Processing,
            Nichtunterstuetzt = NotSupported,
            // Status OK, result not asked yet: a release may be required first.
            FreigabeErforderlich = CompletionReleaseIsMissing, NichtErfragt = CompletionReleaseIsMissing,
            /// <summary>
            /// INIT stores 60, the same as FreigabeErforderlich, so the two cannot be told apart
            /// once saved.
            /// </summary>
            INIT = CompletionReleaseIsMissing,
            Datenerhalten = DataReceived, ResponseStateErhalten = DataReceived,
            AnforderungAnhaenge = AttachmentRequest,
            SOAPFault = Fault, SoapFault = Fault, PROZESS_FEHLGESCHLAGEN = Fault,
            /// <summary>
            /// These three names all store 999, the highest code in the enum.
            /// </summary>
            Ausnahme = AufWeiterAbfragenVerzichten, WurdeverzichtetbeiResultabfrage = AufWeiterAbfragenVerzichten,
            KEINE_RESULTATSABFRAGEN = AufWeiterAbfragenVerzichten,
        }
    }
}
