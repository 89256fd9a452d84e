/*
 * Classes that XmlSerializer turns into a pain.001 credit transfer document and back, all in one
 * XML namespace. Document is the root, and under it sit a group header and a list of payment
 * blocks. Each payment block has the debtor, its account and bank, and a list of transactions to
 * creditors. The Order values set the element sequence, a property with a matching ...Specified
 * flag is written only while that flag is true, and a null reference property is left out.
 * Document.Serialize builds the text in a chosen encoding, SaveToFile writes it to disk and
 * Deserialize reads a stream back into the tree.
 */
#nullable enable
namespace GalneLor.Utilities.Pain_001.V03
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    // Message types of the Swiss customer credit transfer pain.001.001.03.ch.02 that the payment
    // order writer fills (root Document, group header, payment information, transactions) and the
    // parts the types of Pain.001.V03.cs refer to.

    internal static class Pain001
    {
        public const string Namespace = "http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd";
    }

    [XmlRoot("Document", Namespace = Pain001.Namespace, IsNullable = false)]
    [XmlType(Namespace = Pain001.Namespace)]
    public class Document
    {
        /// <summary>
        /// XmlSerializer needs Order on every element member of a type once one member has it;
        /// adding a property without Order there makes building the serializer fail.
        /// </summary>
        [XmlElement(Order = 0)]
        public CustomerCreditTransferInitiationV03CH CstmrCdtTrfInitn { get; set; } = null!;

        public virtual string Serialize(Encoding encoding)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Document));
            using MemoryStream stream = new MemoryStream();
            // The writer is closed at the end of this block, which flushes all output into the
            // stream before ToArray reads it; reading inside the block could give truncated XML.
            using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = encoding, Indent = true }))
            {
                serializer.Serialize(writer, this);
            }

            // The bytes are decoded with the same encoding. With Encoding.UTF8 the writer puts a
            // byte order mark first, which GetString keeps as U+FEFF, so it is trimmed and the
            // text starts with the XML declaration.
            return encoding.GetString(stream.ToArray()).TrimStart('\uFEFF');
        }

        public virtual string Serialize()
        {
            return Serialize(Encoding.UTF8);
        }

        public virtual void SaveToFile(string fileName)
        {
            SaveToFile(fileName, Encoding.UTF8);
        }

        public virtual void SaveToFile(string fileName, Encoding encoding)
        {
            // The text has no mark left, so the file gets at most the one preamble the encoding
            // itself writes; an existing file is overwritten.
            File.WriteAllText(fileName, Serialize(encoding), encoding);
        }

        public static Document? Deserialize(Stream s)
        {
            // Reads from the stream's current position; XML whose root is not Document in this
            // namespace makes XmlSerializer throw InvalidOperationException.
            return (Document?)new XmlSerializer(typeof(Document)).Deserialize(s);
        }
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class CustomerCreditTransferInitiationV03CH
    {
        [XmlElement(Order = 0)]
        public GroupHeader32CH GrpHdr { get; set; } = null!;

        /// <summary>
        /// A named XmlElement on a list writes each item as its own PmtInf element directly here,
        /// with no wrapper element; an empty list writes none.
        /// </summary>
        [XmlElement("PmtInf", Order = 1)]
        public List<PaymentInstructionInformation3CH> PmtInf { get; set; } = null!;
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class GroupHeader32CH
    {
        [XmlElement(Order = 0)]
        public string MsgId { get; set; } = null!;

        /// <summary>
        /// Written as xs:dateTime; the DateTime's Kind decides whether an offset, a Z or nothing
        /// follows the time.
        /// </summary>
        [XmlElement(Order = 1)]
        public DateTime CreDtTm { get; set; }

        /// <summary>
        /// Text, not a number: the caller formats the count, for example "3" for three
        /// transactions.
        /// </summary>
        [XmlElement(Order = 2)]
        public string NbOfTxs { get; set; } = null!;

        [XmlElement(Order = 3)]
        public decimal CtrlSum { get; set; }

        /// <summary>
        /// Stays false unless set, and while it is false CtrlSum is left out even when it holds a
        /// value; XmlIgnore keeps the flag itself out of the XML.
        /// </summary>
        [XmlIgnore]
        public bool CtrlSumSpecified { get; set; }

        [XmlElement(Order = 4)]
        public PartyIdentification32CH_NameAndId InitgPty { get; set; } = null!;
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class PartyIdentification32CH_NameAndId
    {
        [XmlElement(Order = 0)]
        public string? Nm { get; set; }

        [XmlElement(Order = 1)]
        public ContactDetails2CH? CtctDtls { get; set; }
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class PaymentInstructionInformation3CH
    {
        [XmlElement(Order = 0)]
        public string PmtInfId { get; set; } = null!;

        /// <summary>
        /// Written as the enum member's name, for example TRF.
        /// </summary>
        [XmlElement(Order = 1)]
        public PaymentMethod3Code PmtMtd { get; set; }

        [XmlElement(Order = 2)]
        public bool BtchBookg { get; set; }

        /// <summary>
        /// Same rule as CtrlSumSpecified: BtchBookg is written only while this is true.
        /// </summary>
        [XmlIgnore]
        public bool BtchBookgSpecified { get; set; }

        [XmlElement(Order = 3)]
        public PaymentTypeInformation19CH? PmtTpInf { get; set; }

        /// <summary>
        /// DataType "date" writes only yyyy-MM-dd, so the time part is dropped.
        /// </summary>
        [XmlElement(DataType = "date", Order = 4)]
        public DateTime ReqdExctnDt { get; set; }

        [XmlElement(Order = 5)]
        public PartyIdentification32CH Dbtr { get; set; } = null!;

        [XmlElement(Order = 6)]
        public CashAccount16CH_IdTpCcy DbtrAcct { get; set; } = null!;

        [XmlElement(Order = 7)]
        public BranchAndFinancialInstitutionIdentification4CH_BicOrClrId DbtrAgt { get; set; } = null!;

        [XmlElement(Order = 8)]
        public ChargeBearerType1Code ChrgBr { get; set; }

        /// <summary>
        /// Unless this flag is set, ChrgBr is omitted. A value type has no null that would leave it
        /// out otherwise, and its default is DEBT.
        /// </summary>
        [XmlIgnore]
        public bool ChrgBrSpecified { get; set; }

        /// <summary>
        /// One CdtTrfTxInf element per transaction, written in list order directly under the
        /// payment block.
        /// </summary>
        [XmlElement("CdtTrfTxInf", Order = 9)]
        public List<CreditTransferTransactionInformation10CH> CdtTrfTxInf { get; set; } = null!;
    }

    /// <summary>
    /// The member names are the XML text, so renaming one changes the output and makes reading
    /// files that hold the old name fail.
    /// </summary>
    [XmlType(Namespace = Pain001.Namespace)]
    public enum PaymentMethod3Code
    {
        CHK,
        TRF,
        TRA,
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public enum ChargeBearerType1Code
    {
        DEBT,
        CRED,
        SHAR,
        SLEV,
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class PaymentTypeInformation19CH
    {
        [XmlElement(Order = 0)]
        public ServiceLevel8Choice? SvcLvl { get; set; }

        [XmlElement(Order = 1)]
        public CategoryPurpose1CH_Code? CtgyPurp { get; set; }
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class ServiceLevel8Choice
    {
        /// <summary>
        /// The property is named Item but written as a Cd element.
        /// </summary>
        [XmlElement("Cd")]
        public string Item { get; set; } = null!;
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class CategoryPurpose1CH_Code
    {
        /// <summary>
        /// With no attribute the property is still written, as an element named after it.
        /// </summary>
        public string Cd { get; set; } = null!;
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class PartyIdentification32CH
    {
        [XmlElement(Order = 0)]
        public string? Nm { get; set; }

        [XmlElement(Order = 1)]
        public PostalAddress6CH? PstlAdr { get; set; }
    }

    /// <summary>
    /// Same elements as PartyIdentification32CH; the debtor uses that type and the creditor uses
    /// this one, as separate XML types.
    /// </summary>
    [XmlType(Namespace = Pain001.Namespace)]
    public class PartyIdentification32CH_Name
    {
        [XmlElement(Order = 0)]
        public string? Nm { get; set; }

        [XmlElement(Order = 1)]
        public PostalAddress6CH? PstlAdr { get; set; }
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class PostalAddress6CH
    {
        [XmlElement(Order = 0)]
        public string? Ctry { get; set; }

        /// <summary>
        /// Each address line becomes a separate AdrLine element.
        /// </summary>
        [XmlElement("AdrLine", Order = 1)]
        public List<string>? AdrLine { get; set; }
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class PostalAddress6
    {
        [XmlElement(Order = 0)]
        public string? StrtNm { get; set; }

        [XmlElement(Order = 1)]
        public string? BldgNb { get; set; }

        [XmlElement(Order = 2)]
        public string? PstCd { get; set; }

        [XmlElement(Order = 3)]
        public string? TwnNm { get; set; }

        [XmlElement(Order = 4)]
        public string? Ctry { get; set; }

        [XmlElement("AdrLine", Order = 5)]
        public List<string>? AdrLine { get; set; }
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class CashAccount16CH_IdTpCcy
    {
        [XmlElement(Order = 0)]
        public AccountIdentification4ChoiceCH Id { get; set; } = null!;

        [XmlElement(Order = 1)]
        public CashAccountType2? Tp { get; set; }

        [XmlElement(Order = 2)]
        public string? Ccy { get; set; }
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class CashAccount16CH_Id
    {
        [XmlElement(Order = 0)]
        public AccountIdentification4ChoiceCH Id { get; set; } = null!;
    }

    /// <summary>The account by IBAN (a string) or by another number (GenericAccountIdentification1CH).</summary>
    [XmlType(Namespace = Pain001.Namespace)]
    public class AccountIdentification4ChoiceCH
    {
        /// <summary>
        /// The runtime type of Item picks the element: a string is written as IBAN, a
        /// GenericAccountIdentification1CH as Othr, and any other type makes serialization throw.
        /// </summary>
        [XmlElement("IBAN", typeof(string))]
        [XmlElement("Othr", typeof(GenericAccountIdentification1CH))]
        public object Item { get; set; } = null!;
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class GenericAccountIdentification1CH
    {
        public string Id { get; set; } = null!;
    }

    /// <summary>Proprietary account type code (NOA, SIA, CND, CWD).</summary>
    [XmlType(Namespace = Pain001.Namespace)]
    public class CashAccountType2
    {
        [XmlElement("Prtry")]
        public string Item { get; set; } = null!;
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class BranchAndFinancialInstitutionIdentification4CH_BicOrClrId
    {
        public FinancialInstitutionIdentification7CH_BicOrClrId FinInstnId { get; set; } = null!;
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class FinancialInstitutionIdentification7CH_BicOrClrId
    {
        /// <summary>
        /// BIC and the clearing member are both optional here; each one that is set is written, BIC
        /// before ClrSysMmbId.
        /// </summary>
        [XmlElement(Order = 0)]
        public string? BIC { get; set; }

        [XmlElement(Order = 1)]
        public ClearingSystemMemberIdentification2? ClrSysMmbId { get; set; }
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class BranchAndFinancialInstitutionIdentification4CH
    {
        public FinancialInstitutionIdentification7CH FinInstnId { get; set; } = null!;
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class FinancialInstitutionIdentification7CH
    {
        [XmlElement(Order = 0)]
        public string? BIC { get; set; }

        [XmlElement(Order = 1)]
        public ClearingSystemMemberIdentification2? ClrSysMmbId { get; set; }

        [XmlElement(Order = 2)]
        public string? Nm { get; set; }

        [XmlElement(Order = 3)]
        public PostalAddress6CH? PstlAdr { get; set; }
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class ClearingSystemMemberIdentification2
    {
        [XmlElement(Order = 0)]
        public ClearingSystemIdentification2Choice? ClrSysId { get; set; }

        /// <summary>
        /// null! only silences the compiler's nullable warning; a null left here is simply omitted
        /// from the XML.
        /// </summary>
        [XmlElement(Order = 1)]
        public string MmbId { get; set; } = null!;
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class ClearingSystemIdentification2Choice
    {
        [XmlElement("Cd")]
        public string Item { get; set; } = null!;
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class BranchData2
    {
        [XmlElement(Order = 0)]
        public string? Id { get; set; }

        [XmlElement(Order = 1)]
        public string? Nm { get; set; }

        [XmlElement(Order = 2)]
        public PostalAddress6? PstlAdr { get; set; }
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class GenericFinancialIdentification1
    {
        [XmlElement(Order = 0)]
        public string Id { get; set; } = null!;

        [XmlElement(Order = 1)]
        public string? Issr { get; set; }
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class GenericPersonIdentification1
    {
        [XmlElement(Order = 0)]
        public string Id { get; set; } = null!;

        [XmlElement(Order = 1)]
        public string? Issr { get; set; }
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class DateAndPlaceOfBirth
    {
        [XmlElement(DataType = "date", Order = 0)]
        public DateTime BirthDt { get; set; }

        [XmlElement(Order = 1)]
        public string? PrvcOfBirth { get; set; }

        [XmlElement(Order = 2)]
        public string CityOfBirth { get; set; } = null!;

        [XmlElement(Order = 3)]
        public string CtryOfBirth { get; set; } = null!;
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class CreditTransferTransactionInformation10CH
    {
        [XmlElement(Order = 0)]
        public PaymentIdentification1 PmtId { get; set; } = null!;

        [XmlElement(Order = 1)]
        public AmountType3Choice Amt { get; set; } = null!;

        [XmlElement(Order = 2)]
        public ChargeBearerType1Code ChrgBr { get; set; }

        /// <summary>
        /// Transaction-level charge bearer flag, separate from the one on the payment block; ChrgBr
        /// here is written only while it is true.
        /// </summary>
        [XmlIgnore]
        public bool ChrgBrSpecified { get; set; }

        [XmlElement(Order = 3)]
        public BranchAndFinancialInstitutionIdentification4CH? CdtrAgt { get; set; }

        [XmlElement(Order = 4)]
        public PartyIdentification32CH_Name? Cdtr { get; set; }

        [XmlElement(Order = 5)]
        public CashAccount16CH_Id? CdtrAcct { get; set; }

        [XmlElement(Order = 6)]
        public RemittanceInformation5CH? RmtInf { get; set; }
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class PaymentIdentification1
    {
        [XmlElement(Order = 0)]
        public string? InstrId { get; set; }

        [XmlElement(Order = 1)]
        public string EndToEndId { get; set; } = null!;
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class AmountType3Choice
    {
        /// <summary>
        /// Only one choice is declared, so Item must hold an ActiveOrHistoricCurrencyAndAmount,
        /// written as InstdAmt; any other type makes serialization throw.
        /// </summary>
        [XmlElement("InstdAmt", typeof(ActiveOrHistoricCurrencyAndAmount))]
        public object Item { get; set; } = null!;
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class ActiveOrHistoricCurrencyAndAmount
    {
        /// <summary>
        /// Ccy is an attribute of the amount element, not a child.
        /// </summary>
        [XmlAttribute]
        public string Ccy { get; set; } = null!;

        /// <summary>
        /// The decimal is the element text in invariant format and keeps its scale: Ccy "CHF" with
        /// 150.50m gives &lt;InstdAmt Ccy="CHF"&gt;150.50&lt;/InstdAmt&gt;, while 150.5m gives
        /// 150.5, so round before assigning.
        /// </summary>
        [XmlText]
        public decimal Value { get; set; }
    }

    [XmlType(Namespace = Pain001.Namespace)]
    public class RemittanceInformation5CH
    {
        /// <summary>
        /// If RmtInf is set but Ustrd is null, an empty RmtInf element is written.
        /// </summary>
        public string? Ustrd { get; set; }
    }
}
