using System.Xml.Serialization;

// The booking file of the payroll-to-ledger interface, version 1: the "Lohn.xml" in
// "NNNNNN_Buchungen.zip" that AOLOTools.CreateLohnToFibuBuchung writes (written from its use).
// <Document><Header/><Lohndaten><Buchung/>...</Lohndaten><Auszahlung><Buchung/>...</Auszahlung>
// <Storno><Buchung/>...</Storno></Document>
namespace GalneLor.Lohn.AOLohnToFibu.Buchung.V001
{
    [XmlRoot("Document", IsNullable = false)]
    public class Document : EntityBase<Document>
    {
        [XmlElement(Order = 0)]
        public DocumentHeader Header { get; set; }

        /// <summary>Payroll postings (RecType "B").</summary>
        [XmlElement(Order = 1)]
        public DocumentLohndaten Lohndaten { get; set; }

        /// <summary>Payout postings (RecType "B").</summary>
        [XmlArray(Order = 2)]
        [XmlArrayItem("Buchung", IsNullable = false)]
        public List<DocumentBuchung> Auszahlung { get; set; }

        /// <summary>Voucher dates to reverse (RecType "S").</summary>
        [XmlArray(Order = 3)]
        [XmlArrayItem("Buchung", IsNullable = false)]
        public List<DocumentBuchung1> Storno { get; set; }
    }

    public class DocumentHeader
    {
        [XmlElement(Order = 0)]
        public int Version { get; set; }

        [XmlElement(Order = 1)]
        public DateTime ErstellDatum { get; set; }

        [XmlElement(Order = 2, DataType = "date")]
        public DateTime BelegDatum { get; set; }

        [XmlElement(Order = 3)]
        public string Beleg { get; set; }

        [XmlElement(Order = 4)]
        public int BelegID { get; set; }

        [XmlElement(Order = 5)]
        public int DurchlaufKonto { get; set; }

        [XmlElement(Order = 6)]
        public bool SammelBuchung { get; set; }

        /// <summary>"B" posting, "S" reversal.</summary>
        [XmlElement(Order = 7)]
        public string RecType { get; set; }
    }

    public class DocumentLohndaten
    {
        [XmlElement("Buchung", Order = 0)]
        public List<DocumentLohndatenBuchung> Buchung { get; set; }

        [XmlElement(Order = 1)]
        public decimal BetragTotalSoll { get; set; }

        [XmlElement(Order = 2)]
        public decimal BetragTotalHaben { get; set; }
    }

    /// <summary>One posting line; the optional values are written only when their Specified flag is set.</summary>
    public class DocumentLohndatenBuchung
    {
        [XmlElement(Order = 0, DataType = "date")]
        public DateTime Datum { get; set; }

        [XmlElement(Order = 1)]
        public int SollKonto { get; set; }

        [XmlElement(Order = 2)]
        public int HabenKonto { get; set; }

        [XmlElement(Order = 3)]
        public string Text { get; set; }

        [XmlElement(Order = 4)]
        public decimal Betrag { get; set; }

        [XmlElement(Order = 5)]
        public string Waehrung { get; set; }

        [XmlElement(Order = 6)]
        public decimal Kurs { get; set; }

        [XmlIgnore]
        public bool KursSpecified { get; set; }

        [XmlElement(Order = 7)]
        public decimal BetragFW { get; set; }

        [XmlIgnore]
        public bool BetragFWSpecified { get; set; }

        [XmlElement(Order = 8)]
        public int MwstCode { get; set; }

        [XmlIgnore]
        public bool MwstCodeSpecified { get; set; }

        [XmlElement(Order = 9)]
        public decimal MwstSatz { get; set; }

        [XmlIgnore]
        public bool MwstSatzSpecified { get; set; }
    }

    /// <summary>A payout posting line, laid out as a payroll posting line.</summary>
    public class DocumentBuchung : DocumentLohndatenBuchung
    {
    }

    /// <summary>A reversal: the voucher date whose postings are taken back.</summary>
    public class DocumentBuchung1
    {
        [XmlElement(Order = 0, DataType = "date")]
        public DateTime Datum { get; set; }
    }
}
