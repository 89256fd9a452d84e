using System.Xml.Serialization;

namespace GalneLor.Global.Lizenzierung.V01
{
    /// <summary>
    /// The local licence file of a machine (AALGlobal.GLAOLizenzierungXML), written and read
    /// encrypted with XmlSerializer by AOULizenzierungXML. It holds what the licence server
    /// last answered for this machine's fingerprint; every check reads it, none may pass without it.
    /// </summary>
    public class AgroLizenzierung
    {
        public AgroLizenzierungFingerPrintMaschine FingerPrintMaschine { get; set; }
    }

    /// <summary>The machine (fingerprint in value), its offline counter and its licences.</summary>
    public class AgroLizenzierungFingerPrintMaschine
    {
        /// <summary>Fingerprint of the machine the licences were validated for.</summary>
        [XmlAttribute]
        public string value { get; set; }

        public AgroLizenzierungFingerPrintMaschineOfflineModus OfflineModus { get; set; }

        [XmlElement("Lizenz")]
        public List<AgroLizenzierungFingerPrintMaschineLizenz> Lizenz { get; set; }
    }

    /// <summary>
    /// Starts without a server answer: counted against GLLizenzierungMaxAnzahlOfflineVersuche and,
    /// from StartOfflineModus, GLLizenzierungAnzahlMaxTageStartOffline days.
    /// </summary>
    public class AgroLizenzierungFingerPrintMaschineOfflineModus
    {
        public int AnzahlVersucheOffline { get; set; }

        public DateTime? StartOfflineModus { get; set; }

        public DateTime? LetzteUeberpruefung { get; set; }
    }

    /// <summary>
    /// One licence key as last validated. LizenzTyp: 10 trial, 20 active licence (EnumLizenzTyp).
    /// ValidierungsStatus is the server's validation code (VALID, EXPIRED, SUSPENDED ...).
    /// A licence carries the modules it covers; a module without licence is null.
    /// </summary>
    public class AgroLizenzierungFingerPrintMaschineLizenz
    {
        public AgroLizenzierungFingerPrintMaschineLizenz()
        {
            key = string.Empty;
            ValidierungsStatus = string.Empty;
            UserID = string.Empty;
            UserEMail = string.Empty;
        }

        public string key { get; set; }
        public string LizenzID { get; set; }
        public string LizenzName { get; set; }
        public int LizenzTyp { get; set; }
        public int ProgrammTyp { get; set; }
        public bool IstLizenzGueltig { get; set; }
        public string ValidierungsStatus { get; set; }
        public DateTime? AblaufDatum { get; set; }
        public DateTime? ErstellDatum { get; set; }
        public DateTime? AenderungsDatum { get; set; }
        public DateTime? LetzteUeberpruefung { get; set; }
        public string UserID { get; set; }
        public string UserEMail { get; set; }
        public string ProdCodeOld { get; set; }
        public string AdresseLizenznehmer { get; set; }
        public string AdresseAnsprechpartner { get; set; }

        public AgroLizenzierungFingerPrintMaschineLizenzModul ModulLohn { get; set; }
        public AgroLizenzierungFingerPrintMaschineLizenzModul ModulBuchhaltung { get; set; }
        public AgroLizenzierungFingerPrintMaschineLizenzModul ModulDebitoren { get; set; }
        public AgroLizenzierungFingerPrintMaschineLizenzModul ModulKreditoren { get; set; }
        public AgroLizenzierungFingerPrintMaschineLizenzModul ModulFakturierung { get; set; }
        public AgroLizenzierungFingerPrintMaschineLizenzModul ModulKontenabgleich { get; set; }
        public AgroLizenzierungFingerPrintMaschineLizenzModul ModulScan { get; set; }
    }

    /// <summary>A licensed module; Auspraegung is its extent as the server's JSON (e.g. number of employees).</summary>
    public class AgroLizenzierungFingerPrintMaschineLizenzModul
    {
        public string Auspraegung { get; set; }
    }

    /// <summary>Validation codes of the licence server that the program reacts to.</summary>
    public enum AALLizenzierungsValidierung
    {
        EXPIRED,
        SUSPENDED,
    }
}
