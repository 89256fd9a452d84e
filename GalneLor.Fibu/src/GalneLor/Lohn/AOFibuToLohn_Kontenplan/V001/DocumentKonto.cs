// Header and account rows of the ledger-to-payroll chart of accounts, version 1: the "Kontenplan.xml"
// in a password zip "Kpl_*.zip" (AOFITools.GetKontenplanFromFibu), written from their use in the import.
// <Document><Header/><Kontenplan><Konto/>...</Kontenplan></Document>
namespace GalneLor.Lohn.AOFibuToLohn_Kontenplan.V001
{
    using System.Xml.Serialization;

    /// <summary>The bookkeeping period the chart of accounts belongs to.</summary>
    public class DocumentHeader
    {
        [XmlElement(Order = 0)]
        public int Version { get; set; }

        [XmlElement(Order = 1)]
        public DateTime ErstellDatum { get; set; }

        [XmlElement(Order = 2, DataType = "date")]
        public DateTime PeriodeVon { get; set; }

        [XmlElement(Order = 3, DataType = "date")]
        public DateTime PeriodeBis { get; set; }

        [XmlElement(Order = 4)]
        public string PeriodeBezeichnung { get; set; }
    }

    /// <summary>One account, in the field order of AMAMOFIKontoplan.</summary>
    public class DocumentKonto
    {
        [XmlElement(Order = 0)]
        public int KtoNr { get; set; }

        [XmlElement(Order = 1)]
        public int KtoTyp { get; set; }

        [XmlElement(Order = 2)]
        public int SubTyp1 { get; set; }

        [XmlElement(Order = 3)]
        public int SubTyp2 { get; set; }

        [XmlElement(Order = 4)]
        public int Status { get; set; }

        [XmlElement(Order = 5)]
        public string KtoName { get; set; }

        [XmlElement(Order = 6)]
        public string IsoWc { get; set; }

        [XmlElement(Order = 7)]
        public int MwCodeSs { get; set; }

        [XmlElement(Order = 8)]
        public int SpKto { get; set; }

        [XmlElement(Order = 9)]
        public int WbKto { get; set; }

        [XmlElement(Order = 10)]
        public int KtoGew { get; set; }

        [XmlElement(Order = 11)]
        public int KtoVer { get; set; }

        [XmlElement(Order = 12)]
        public int MwSatzCd { get; set; }

        [XmlElement(Order = 13)]
        public int MwCodeNs { get; set; }

        [XmlElement(Order = 14)]
        public int RechNr { get; set; }

        [XmlElement(Order = 15)]
        public decimal MwKv { get; set; }

        [XmlElement(Order = 16)]
        public decimal MwGa { get; set; }

        [XmlElement(Order = 17)]
        public int BStatus { get; set; }
    }
}
