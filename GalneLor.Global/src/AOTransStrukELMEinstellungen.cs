using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace GalneLor.Global
{
    /// <summary>
    /// Übergabestruktur der Prozedur: ELMDataProvider.LoadELMConfig()
    /// Hält die aufgearbeitet Eingenstellungen für den ELM bereit
    /// </summary>
    public class AOTransStrukELMEinstellungen
    {
        /// <summary>
        /// The numeric values are part of the contract; keep 0 as the undefined state.
        /// </summary>
        public enum AALStrukELMVerfahren
        {
            /// <summary>Variable enthält Standard-VAlue</summary>
            NichtDefiniert = 0,
            /// <summary>
            /// Persönliche Anmeldung; Meldung an den ELM-Distributor
            /// </summary>
            PIV = 1,
            /// <summary>
            /// TExtdatei. automatische ELM-Anmeldung, nicht direkt an den ELM-Distributor
            /// </summary>
            EIV = 2,

            // Names the screens set. Those that reach the distributor (ping, IOP check,
            // declaration, status and result queries) are PIV; those that only build and sign the
            // request (previews, certificate print) are EIV.
            ELM = PIV,
            Lohn = PIV,
            Jahreslohnmeldungen = PIV,
            AAL_EMV_ELM50 = PIV,
            ELM_5_1 = PIV,
            Verfahren_51 = PIV,
            eiv = EIV,
            Auswertung = EIV,
            Produktion = EIV,
        }

        /// <summary>
        /// The constructor selects PIV, not NichtDefiniert, so unconfigured settings already name a
        /// procedure. Certificates and the stream start null and must be loaded.
        /// </summary>
        public AOTransStrukELMEinstellungen()
        {
            Zielsystem = 0;
            MonitoringID = null;
            // Defaults to 0, which is neither of the documented values 1 (federal) or 2
            // (cantonal); configuration has to set it.
            IOPOperand2 = 0M;
            URLDistributor = string.Empty;
            ELMVerfahren = AALStrukELMVerfahren.PIV;
            ClientCertification = null;
            ClientCertificationFile = string.Empty;
            // Password is kept as plain string in memory for opening the certificate file; empty
            // means no password.
            ClientCertificationPW = string.Empty;
            ServiceCertification = null;
            ServiceCertificationFile = string.Empty;
            XMLDateiPfadUndName = string.Empty;
            // When this stream is set it takes precedence over XMLDateiPfadUndName; null means the
            // file path is used.
            XMLStream = null;
        }

        public int Zielsystem { get; set; }
        /// <summary>
        /// Eindeutige IDentifizierung
        /// </summary>
        public string MonitoringID { get; set; }
        /// <summary>
        /// Nachkomma-Wert fürs Bundesgebiet = 1; kantonsebene = 2
        /// </summary>
        public decimal IOPOperand2 { get; set; }
        /// <summary>
        /// PIV, EIV
        /// </summary>
        public AALStrukELMVerfahren ELMVerfahren { get; set; }
        /// <summary>
        /// Adresse des Distributors
        /// </summary>
        public string URLDistributor { get; set; }
        /// <summary>
        /// Client-Zertifikat
        /// </summary>
        public X509Certificate2 ClientCertification { get; set; }
        /// <summary>
        /// Datei des Client-Zertifikats
        /// </summary>
        public string ClientCertificationFile { get; set; }
        /// <summary>
        /// Falls der Ausweis ein PW hat
        /// </summary>
        public string ClientCertificationPW { get; set; }
        /// <summary>
        /// Service-Zertifikat
        /// </summary>
        public X509Certificate2 ServiceCertification { get; set; }
        /// <summary>
        /// Datei des Service-Zertifikats
        /// </summary>
        public string ServiceCertificationFile { get; set; }
        /// <summary>
        /// Ablageort der Dateien AollgemeineINfos.Layout.PdfDa + "\\Auswertungen\\"
        /// </summary>
        public string XMLDateiPfadUndName { get; set; }
        /// <summary>
        /// Falls der Stream gebraucht wird, z.B. im Versand wird diese Variable eingehängt
        /// Die XMLDateiPfadUndName wird in diesem Fall nicht mehr verwendet
        /// </summary>
        public MemoryStream XMLStream { get; set; }
    }
}
