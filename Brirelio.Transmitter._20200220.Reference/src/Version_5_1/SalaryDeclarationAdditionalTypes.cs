// Schema types of the 20200220 salary declaration that the other Version_5_1 files lack, written in the style of
// the Version_5_1 classes beside them; the result states follow AHVAVSMinimalResultStateType and the success-dialog
// types StatisticSuccessDialogType/TaxSuccessDialogType, the salary results AHVAVSSalaryResultType.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
namespace GalneLor.Lohn.Version_5_1;

/// <summary>
/// This is the base of the UVG-LAA processing, success and dialog types below. The serializer
/// writes base-class members before derived ones, so Institution always comes first, ahead of any
/// derived element with Order=0. The hyphenated XmlType name is the schema name; the class name
/// differs from it.
/// </summary>
[XmlType("UVG-LAA-MinimalResultStateType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class UVGLAAMinimalResultStateType : ResultStateBaseType {
    /// <summary>
    /// XmlElement has no name here, so the element is called Institution after the property. A null
    /// value writes no element.
    /// </summary>
    [XmlElement(Order=0)]
    public BaseCustomerIdentificationMultiConsumerType Institution { get; set; }
}
[XmlType("UVG-LAA-ProcessingType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class UVGLAAProcessingType : UVGLAAMinimalResultStateType {
    /// <summary>
    /// DataType date writes only the calendar day, such as 2020-02-20, and drops the time of day.
    /// Order=0 counts only among this class's own members, after the inherited Institution.
    /// </summary>
    [XmlElement(DataType="date", Order=0)]
    public DateTime ExpectedAvailability { get; set; }
    /// <summary>
    /// XmlSerializer links this flag to ExpectedAvailability by its name. While the flag is false,
    /// the element is left out on writing. Reading sets it to true only when the element was
    /// present, so code that fills the date must also set the flag.
    /// </summary>
    [XmlIgnore]
    public bool ExpectedAvailabilitySpecified { get; set; }
}
[XmlType("UVG-LAA-SuccessType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class UVGLAASuccessType : UVGLAAMinimalResultStateType {
    /// <summary>
    /// The element name is given explicitly because UVG-LAA-QuittanceWithoutCompletion cannot be a
    /// property name. A null quittance or a null CompletionAndResult leaves that element out.
    /// </summary>
    [XmlElement("UVG-LAA-QuittanceWithoutCompletion", Order=0)]
    public UVGLAATotalsConsumerType QuittanceWithoutCompletion { get; set; }
    [XmlElement(Order=1)]
    public CompletionAndResultType CompletionAndResult { get; set; }
}
[XmlType("UVG-LAA-SuccessDialogType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class UVGLAASuccessDialogType : UVGLAAMinimalResultStateType {
    /// <summary>
    /// XmlArray writes a DialogMessages wrapper with one DialogMessage item per entry. The items
    /// are in the common namespace, while the wrapper stays in the container namespace. A null list
    /// writes no wrapper, and an empty list writes an empty one.
    /// </summary>
    [XmlArray(Order=0)]
    [XmlArrayItem("DialogMessage", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
    public List<DialogMessageType> DialogMessages { get; set; }
}
/// <summary>
/// This follows the same four-type pattern as the UVG-LAA group, under UVGZ-LAAC names. Only the
/// XmlType names, the quittance element name and its totals type differ.
/// </summary>
[XmlType("UVGZ-LAAC-MinimalResultStateType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class UVGZLAACMinimalResultStateType : ResultStateBaseType {
    [XmlElement(Order=0)]
    public BaseCustomerIdentificationMultiConsumerType Institution { get; set; }
}
[XmlType("UVGZ-LAAC-ProcessingType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class UVGZLAACProcessingType : UVGZLAACMinimalResultStateType {
    [XmlElement(DataType="date", Order=0)]
    public DateTime ExpectedAvailability { get; set; }
    [XmlIgnore]
    public bool ExpectedAvailabilitySpecified { get; set; }
}
[XmlType("UVGZ-LAAC-SuccessType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class UVGZLAACSuccessType : UVGZLAACMinimalResultStateType {
    /// <summary>
    /// The hyphenated name maps the quittance element onto the property; a null value omits it.
    /// </summary>
    [XmlElement("UVGZ-LAAC-QuittanceWithoutCompletion", Order=0)]
    public UVGZLAACTotalsConsumerType QuittanceWithoutCompletion { get; set; }
    [XmlElement(Order=1)]
    public CompletionAndResultType CompletionAndResult { get; set; }
}
[XmlType("UVGZ-LAAC-SuccessDialogType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class UVGZLAACSuccessDialogType : UVGZLAACMinimalResultStateType {
    [XmlArray(Order=0)]
    [XmlArrayItem("DialogMessage", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
    public List<DialogMessageType> DialogMessages { get; set; }
}
/// <summary>
/// The KTG-AMC group repeats the pattern again, with KTG-AMC names and KTGAMCTotalsConsumerType for
/// the quittance.
/// </summary>
[XmlType("KTG-AMC-MinimalResultStateType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class KTGAMCMinimalResultStateType : ResultStateBaseType {
    [XmlElement(Order=0)]
    public BaseCustomerIdentificationMultiConsumerType Institution { get; set; }
}
[XmlType("KTG-AMC-ProcessingType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class KTGAMCProcessingType : KTGAMCMinimalResultStateType {
    [XmlElement(DataType="date", Order=0)]
    public DateTime ExpectedAvailability { get; set; }
    [XmlIgnore]
    public bool ExpectedAvailabilitySpecified { get; set; }
}
[XmlType("KTG-AMC-SuccessType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class KTGAMCSuccessType : KTGAMCMinimalResultStateType {
    [XmlElement("KTG-AMC-QuittanceWithoutCompletion", Order=0)]
    public KTGAMCTotalsConsumerType QuittanceWithoutCompletion { get; set; }
    [XmlElement(Order=1)]
    public CompletionAndResultType CompletionAndResult { get; set; }
}
[XmlType("KTG-AMC-SuccessDialogType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class KTGAMCSuccessDialogType : KTGAMCMinimalResultStateType {
    [XmlArray(Order=0)]
    [XmlArrayItem("DialogMessage", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
    public List<DialogMessageType> DialogMessages { get; set; }
}
/// <summary>
/// This enum steers KTGAMCSalaryResultType.Item. Its five names equal the five XmlElement names
/// there, so adding or renaming one side requires the same change on the other.
/// </summary>
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
public enum ItemChoiceType18 {
    CompletionReleaseIsMissing,
    Error,
    NotSupported,
    Processing,
    Success,
}
/// <summary>
/// Carries the warnings, the infos and one result state. Item holds the state object and
/// ItemElementName holds the element it is written as.
/// </summary>
[XmlType("KTG-AMC-SalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class KTGAMCSalaryResultType : EntityBase<KTGAMCSalaryResultType> {
    /// <summary>
    /// Both lists are wrapped, with Notification items in the common namespace. Warning comes
    /// before Info because of their Order values.
    /// </summary>
    [XmlArrayItem("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
    [XmlArray(Order=0)]
    public List<NotificationType> Warning { get; set; }
    [XmlArrayItem("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
    [XmlArray(Order=1)]
    public List<NotificationType> Info { get; set; }
    /// <summary>
    /// CompletionReleaseIsMissing and NotSupported both map to KTGAMCMinimalResultStateType, so the
    /// object's type alone cannot choose the element. XmlChoiceIdentifier makes the serializer take
    /// the name from ItemElementName. For example, such an object with NotSupported is written as a
    /// NotSupported element, and with CompletionReleaseIsMissing as a CompletionReleaseIsMissing
    /// element. When the chosen name's declared type does not fit Item, writing throws
    /// InvalidOperationException.
    /// </summary>
    [XmlElement("CompletionReleaseIsMissing", typeof(KTGAMCMinimalResultStateType), Order=2)]
    [XmlElement("Error", typeof(ErrorResponseType), Order=2)]
    [XmlElement("NotSupported", typeof(KTGAMCMinimalResultStateType), Order=2)]
    [XmlElement("Processing", typeof(KTGAMCProcessingType), Order=2)]
    [XmlElement("Success", typeof(KTGAMCSuccessType), Order=2)]
    [XmlChoiceIdentifier("ItemElementName")]
    public object Item { get; set; }
    /// <summary>
    /// XmlIgnore keeps this member out of the XML, so its Order has no effect. Reading sets it from
    /// the element that was found, and writing requires it to be set together with Item.
    /// </summary>
    [XmlElement(Order=3)]
    [XmlIgnore]
    public ItemChoiceType18 ItemElementName { get; set; }
}
/// <summary>
/// The BVG-LPP states identify the institution with the BVG-LPP multi-consumer type, not the base
/// multi-consumer type that the UVG, UVGZ and KTG groups use.
/// </summary>
[XmlType("BVG-LPP-MinimalResultStateType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class BVGLPPMinimalResultStateType : ResultStateBaseType {
    [XmlElement(Order=0)]
    public BVGLPPCustomerIdentificationMultiConsumerType Institution { get; set; }
}
[XmlType("BVG-LPP-ProcessingType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class BVGLPPProcessingType : BVGLPPMinimalResultStateType {
    [XmlElement(DataType="date", Order=0)]
    public DateTime ExpectedAvailability { get; set; }
    [XmlIgnore]
    public bool ExpectedAvailabilitySpecified { get; set; }
}
[XmlType("BVG-LPP-SuccessType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class BVGLPPSuccessType : BVGLPPMinimalResultStateType {
    /// <summary>
    /// The quittance here holds period totals, BVGLPPPeriodTotalsConsumerType, rather than a plain
    /// totals type.
    /// </summary>
    [XmlElement("BVG-LPP-QuittanceWithoutCompletion", Order=0)]
    public BVGLPPPeriodTotalsConsumerType QuittanceWithoutCompletion { get; set; }
    [XmlElement(Order=1)]
    public CompletionAndResultType CompletionAndResult { get; set; }
}
[XmlType("BVG-LPP-SuccessDialogType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class BVGLPPSuccessDialogType : BVGLPPMinimalResultStateType {
    [XmlArray(Order=0)]
    [XmlArrayItem("DialogMessage", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
    public List<DialogMessageType> DialogMessages { get; set; }
}
/// <summary>
/// This enum steers BVGLPPSalaryResultType.Item; its names must stay equal to the five element
/// names there.
/// </summary>
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
public enum ItemChoiceType19 {
    CompletionReleaseIsMissing,
    Error,
    NotSupported,
    Processing,
    Success,
}
[XmlType("BVG-LPP-SalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class BVGLPPSalaryResultType : EntityBase<BVGLPPSalaryResultType> {
    [XmlArrayItem("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
    [XmlArray(Order=0)]
    public List<NotificationType> Warning { get; set; }
    [XmlArrayItem("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
    [XmlArray(Order=1)]
    public List<NotificationType> Info { get; set; }
    /// <summary>
    /// This is the same five-way choice as the KTG-AMC result, with BVG-LPP state types. The two
    /// states that share BVGLPPMinimalResultStateType are told apart only by ItemElementName.
    /// </summary>
    [XmlElement("CompletionReleaseIsMissing", typeof(BVGLPPMinimalResultStateType), Order=2)]
    [XmlElement("Error", typeof(ErrorResponseType), Order=2)]
    [XmlElement("NotSupported", typeof(BVGLPPMinimalResultStateType), Order=2)]
    [XmlElement("Processing", typeof(BVGLPPProcessingType), Order=2)]
    [XmlElement("Success", typeof(BVGLPPSuccessType), Order=2)]
    [XmlChoiceIdentifier("ItemElementName")]
    public object Item { get; set; }
    [XmlElement(Order=3)]
    [XmlIgnore]
    public ItemChoiceType19 ItemElementName { get; set; }
}
/// <summary>
/// FAK-CAF states identify the institution with a single-consumer type,
/// FAKCAFCustomerIdentificationConsumerType, not a multi-consumer one.
/// </summary>
[XmlType("FAK-CAF-MinimalResultStateType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class FAKCAFMinimalResultStateType : ResultStateBaseType {
    [XmlElement(Order=0)]
    public FAKCAFCustomerIdentificationConsumerType Institution { get; set; }
}
[XmlType("FAK-CAF-ProcessingType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class FAKCAFProcessingType : FAKCAFMinimalResultStateType {
    [XmlElement(DataType="date", Order=0)]
    public DateTime ExpectedAvailability { get; set; }
    [XmlIgnore]
    public bool ExpectedAvailabilitySpecified { get; set; }
}
[XmlType("FAK-CAF-SuccessType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class FAKCAFSuccessType : FAKCAFMinimalResultStateType {
    [XmlElement("FAK-CAF-QuittanceWithoutCompletion", Order=0)]
    public FAKCAFTotalsConsumerType QuittanceWithoutCompletion { get; set; }
    [XmlElement(Order=1)]
    public CompletionAndResultType CompletionAndResult { get; set; }
}
[XmlType("FAK-CAF-SuccessDialogType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class FAKCAFSuccessDialogType : FAKCAFMinimalResultStateType {
    [XmlArray(Order=0)]
    [XmlArrayItem("DialogMessage", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
    public List<DialogMessageType> DialogMessages { get; set; }
}
/// <summary>
/// This enum steers FAKCAFSalaryResultType.Item below; its names match the XmlElement names of that
/// choice.
/// </summary>
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
public enum ItemChoiceType15 {
    CompletionReleaseIsMissing,
    Error,
    NotSupported,
    Processing,
    Success,
}
[XmlType("FAK-CAF-SalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class FAKCAFSalaryResultType : EntityBase<FAKCAFSalaryResultType> {
    [XmlArrayItem("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
    [XmlArray(Order=0)]
    public List<NotificationType> Warning { get; set; }
    [XmlArrayItem("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
    [XmlArray(Order=1)]
    public List<NotificationType> Info { get; set; }
    [XmlElement("CompletionReleaseIsMissing", typeof(FAKCAFMinimalResultStateType), Order=2)]
    [XmlElement("Error", typeof(ErrorResponseType), Order=2)]
    [XmlElement("NotSupported", typeof(FAKCAFMinimalResultStateType), Order=2)]
    [XmlElement("Processing", typeof(FAKCAFProcessingType), Order=2)]
    [XmlElement("Success", typeof(FAKCAFSuccessType), Order=2)]
    [XmlChoiceIdentifier("ItemElementName")]
    public object Item { get; set; }
    [XmlElement(Order=3)]
    [XmlIgnore]
    public ItemChoiceType15 ItemElementName { get; set; }
}
/// <summary>
/// It has the same members and element order as FAKCAFSuccessType, but its own schema type name.
/// XML typed as FAK-CAF-DeclareMonthTotalSuccessType therefore maps to this class.
/// </summary>
[XmlType("FAK-CAF-DeclareMonthTotalSuccessType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class FAKCAFDeclareMonthTotalSuccessType : FAKCAFMinimalResultStateType {
    [XmlElement("FAK-CAF-QuittanceWithoutCompletion", Order=0)]
    public FAKCAFTotalsConsumerType QuittanceWithoutCompletion { get; set; }
    [XmlElement(Order=1)]
    public CompletionAndResultType CompletionAndResult { get; set; }
}
/// <summary>
/// Members inherited from AHVAVSMinimalResultStateType are written before ExpectedAvailability.
/// </summary>
[XmlType("AHV-AVS-ProcessingType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class AHVAVSProcessingType : AHVAVSMinimalResultStateType {
    [XmlElement(DataType="date", Order=0)]
    public DateTime ExpectedAvailability { get; set; }
    [XmlIgnore]
    public bool ExpectedAvailabilitySpecified { get; set; }
}
[XmlType("AHV-AVS-SuccessType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class AHVAVSSuccessType : AHVAVSMinimalResultStateType {
    /// <summary>
    /// Unlike the other success types, the content is a list of mixed items without a choice
    /// identifier. Each element name has a distinct type, so each item's runtime type picks its
    /// element, and reading appends items in document order. For example, a DateTime item is
    /// written as ChangesConsideredUpTo, date only, and an AHVAVSPersonsType item as Staff. An item
    /// of an unlisted type makes writing throw.
    /// </summary>
    [XmlElement("AHV-AVS-QuittanceWithoutCompletion", typeof(AHVAVSTotalsConsumerType), Order=0)]
    [XmlElement("ChangesConsideredUpTo", typeof(DateTime), DataType="date", Order=0)]
    [XmlElement("CompletionAndResult", typeof(CompletionAndResultType), Order=0)]
    [XmlElement("Staff", typeof(AHVAVSPersonsType), Order=0)]
    [XmlElement("Summary", typeof(AHVAVSSummaryType), Order=0)]
    public List<object> Items { get; set; }
}
[XmlType("AHV-AVS-SuccessDialogType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class AHVAVSSuccessDialogType : AHVAVSMinimalResultStateType {
    [XmlArray(Order=0)]
    [XmlArrayItem("DialogMessage", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
    public List<DialogMessageType> DialogMessages { get; set; }
}
[XmlType("AHV-AVS-DeclareMonthTotalSuccessType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class AHVAVSDeclareMonthTotalSuccessType : AHVAVSMinimalResultStateType {
    /// <summary>
    /// Unlike AHVAVSSuccessType, the month-total success has two fixed elements, the quittance
    /// first and CompletionAndResult second.
    /// </summary>
    [XmlElement("AHV-AVS-QuittanceWithoutCompletion", Order=0)]
    public AHVAVSTotalsConsumerType QuittanceWithoutCompletion { get; set; }
    [XmlElement(Order=1)]
    public CompletionAndResultType CompletionAndResult { get; set; }
}
/// <summary>
/// It adds no members, so its content is laid out exactly like AHVAVSSalaryResultType. Only the
/// schema type name differs, which matters where a member is declared with this class.
/// </summary>
[XmlType("AHV-AVS-ReducedSalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class AHVAVSReducedSalaryResultType : AHVAVSSalaryResultType {
}
/// <summary>
/// It derives directly from ResultStateBaseType and has no institution. XmlType gives no name, so
/// the schema name is the class name.
/// </summary>
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class StatisticProcessingType : ResultStateBaseType {
    [XmlElement(DataType="date", Order=0)]
    public DateTime ExpectedAvailability { get; set; }
    [XmlIgnore]
    public bool ExpectedAvailabilitySpecified { get; set; }
}
/// <summary>
/// This enum steers StatisticSalaryResultType.Item; its names match the five element names there.
/// </summary>
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
public enum ItemChoiceType23 {
    CompletionReleaseIsMissing,
    Error,
    NotSupported,
    Processing,
    Success,
}
[XmlType("Statistic-SalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class StatisticSalaryResultType : EntityBase<StatisticSalaryResultType> {
    [XmlArrayItem("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
    [XmlArray(Order=0)]
    public List<NotificationType> Warning { get; set; }
    [XmlArrayItem("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
    [XmlArray(Order=1)]
    public List<NotificationType> Info { get; set; }
    /// <summary>
    /// Here CompletionReleaseIsMissing and NotSupported both use ResultStateBaseType itself. A
    /// plain ResultStateBaseType object is therefore written under whichever of the two names
    /// ItemElementName holds.
    /// </summary>
    [XmlElement("CompletionReleaseIsMissing", typeof(ResultStateBaseType), Order=2)]
    [XmlElement("Error", typeof(ErrorResponseType), Order=2)]
    [XmlElement("NotSupported", typeof(ResultStateBaseType), Order=2)]
    [XmlElement("Processing", typeof(StatisticProcessingType), Order=2)]
    [XmlElement("Success", typeof(StatisticSuccessType), Order=2)]
    [XmlChoiceIdentifier("ItemElementName")]
    public object Item { get; set; }
    [XmlElement(Order=3)]
    [XmlIgnore]
    public ItemChoiceType23 ItemElementName { get; set; }
}
/// <summary>
/// XmlType gives no names for the TaxAtSource types, so their schema type names are the class
/// names.
/// </summary>
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class TaxAtSourceMinimalResultStateType : ResultStateBaseType {
    [XmlElement(Order=0)]
    public TaxAtSourceCustomerIdentificationConsumerType Institution { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class TaxAtSourceProcessingType : TaxAtSourceMinimalResultStateType {
    [XmlElement(DataType="date", Order=0)]
    public DateTime ExpectedAvailability { get; set; }
    [XmlIgnore]
    public bool ExpectedAvailabilitySpecified { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class TaxAtSourceResultSuccessType : TaxAtSourceMinimalResultStateType {
    /// <summary>
    /// This uses the same typed-list scheme as AHVAVSSuccessType, with TaxAtSource staff and
    /// summary types. The quittance element is named TaxAtSourceQuittanceWithoutCompletion, without
    /// hyphens. The order of the written items follows the list, not the order of these attributes.
    /// </summary>
    [XmlElement("ChangesConsideredUpTo", typeof(DateTime), DataType="date", Order=0)]
    [XmlElement("TaxAtSourceQuittanceWithoutCompletion", typeof(TaxAtSourceTotalsConsumerType), Order=0)]
    [XmlElement("CompletionAndResult", typeof(CompletionAndResultType), Order=0)]
    [XmlElement("Staff", typeof(TaxAtSourcePersonsType), Order=0)]
    [XmlElement("Summary", typeof(TaxAtSourceSummaryType), Order=0)]
    public List<object> Items { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class TaxAtSourceSuccessDialogType : TaxAtSourceMinimalResultStateType {
    /// <summary>
    /// DialogMessage items go into the common namespace, as in the other dialog types.
    /// </summary>
    [XmlArray(Order=0)]
    [XmlArrayItem("DialogMessage", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
    public List<DialogMessageType> DialogMessages { get; set; }
}
/// <summary>
/// This serves as the minimal state of the Tax consumer. TaxProcessingType, TaxResultSuccessType
/// and TaxCrossborderResultSuccessType extend it, so each of them writes the Tax institution first.
/// </summary>
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class TaxNotSupportedType : ResultStateBaseType {
    [XmlElement(Order=0)]
    public TaxCustomerIdentificationConsumerType Institution { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class TaxProcessingType : TaxNotSupportedType {
    [XmlElement(DataType="date", Order=0)]
    public DateTime ExpectedAvailability { get; set; }
    [XmlIgnore]
    public bool ExpectedAvailabilitySpecified { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class TaxResultSuccessType : TaxNotSupportedType {
    /// <summary>
    /// The Tax success carries only CompletionAndResult after the inherited institution, and has no
    /// quittance.
    /// </summary>
    [XmlElement(Order=0)]
    public CompletionAndResultType CompletionAndResult { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class TaxCrossborderResultSuccessType : TaxNotSupportedType {
    /// <summary>
    /// The crossborder success has the same shape as TaxResultSuccessType and the same Tax
    /// institution type.
    /// </summary>
    [XmlElement(Order=0)]
    public CompletionAndResultType CompletionAndResult { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
[DesignerCategory("code")]
public class BVGLPPDeclarationCategoryDetailEntryType : EntityBase<BVGLPPDeclarationCategoryDetailEntryType> {
    /// <summary>
    /// ValidAsOf has no Specified flag, so it is always written; an unset value comes out as
    /// 0001-01-01.
    /// </summary>
    [XmlElement(DataType="date", Order=0)]
    public DateTime ValidAsOf { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
[DesignerCategory("code")]
public class BVGLPPDeclarationCategoryDetailMutationType : EntityBase<BVGLPPDeclarationCategoryDetailMutationType> {
    /// <summary>
    /// As in the entry type, the date is always written, date only.
    /// </summary>
    [XmlElement(DataType="date", Order=0)]
    public DateTime ValidAsOf { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
[DesignerCategory("code")]
public class BVGLPPDeclarationCategoryDetailWithdrawalType : EntityBase<BVGLPPDeclarationCategoryDetailWithdrawalType> {
    /// <summary>
    /// As in the entry type, the date is always written, date only.
    /// </summary>
    [XmlElement(DataType="date", Order=0)]
    public DateTime ValidAsOf { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class StatisticPersonType : EntityBase<StatisticPersonType> {
    /// <summary>
    /// A person is identified only by social insurance identification and employee number. A null
    /// EmployeeNumber writes no element.
    /// </summary>
    [XmlElement(Order=0)]
    public SocialInsuranceIdentificationType SocialInsuranceIdentification { get; set; }
    [XmlElement(Order=1)]
    public string EmployeeNumber { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
[DesignerCategory("code")]
public class ParticularsBaseType : EntityBase<ParticularsBaseType> {
    [XmlElement(Order=0)]
    public SocialInsuranceIdentificationType SocialInsuranceIdentification { get; set; }
    [XmlElement(Order=1)]
    public string EmployeeNumber { get; set; }
    [XmlElement(Order=2)]
    public string Lastname { get; set; }
    [XmlElement(Order=3)]
    public string Firstname { get; set; }
    /// <summary>
    /// Sex is an enum and DateOfBirth a DateTime, and neither has a Specified flag, so both are
    /// always written even when unset.
    /// </summary>
    [XmlElement(Order=4)]
    public SexType Sex { get; set; }
    [XmlElement(DataType="date", Order=5)]
    public DateTime DateOfBirth { get; set; }
    /// <summary>
    /// NMTOKEN types the text as a single token of name characters without spaces.
    /// </summary>
    [XmlElement(DataType="NMTOKEN", Order=6)]
    public string Nationality { get; set; }
    [XmlElement(Order=7)]
    public CivilStatusAndDateType CivilStatus { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
[Serializable]
[DesignerCategory("code")]
public class CivilStatusAndDateType : EntityBase<CivilStatusAndDateType> {
    /// <summary>
    /// Status is an enum and is always written. ValidAsOf is written only while ValidAsOfSpecified
    /// is true.
    /// </summary>
    [XmlElement(Order=0)]
    public CivilStatusType Status { get; set; }
    [XmlElement(DataType="date", Order=1)]
    public DateTime ValidAsOf { get; set; }
    [XmlIgnore]
    public bool ValidAsOfSpecified { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
[Serializable]
public enum QualityLevelType {
    /// <summary>
    /// The member names are written as they stand, in lower case. Reading any other text throws
    /// InvalidOperationException.
    /// </summary>
    validation,
    plausibilisation,
    acception,
    commentary,
}

// The GetResult success contents (staff with their results) and the reduced result types, as in the 20130514
// schema (Brirelio.Transmitter._20130514.Reference) under the 20200220 namespace: the members AOLOELMV5_1 reads.
[XmlType("AHV-AVS-PersonsType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class AHVAVSPersonsType : EntityBase<AHVAVSPersonsType> {
    /// <summary>
    /// XmlElement on a list writes one Person element per entry directly inside the containing
    /// element, such as Staff, with no wrapper.
    /// </summary>
    [XmlElement("Person", Order=0)]
    public List<AHVAVSPersonType> Person { get; set; }
}
[XmlType("AHV-AVS-SummaryType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class AHVAVSSummaryType : EntityBase<AHVAVSSummaryType> {
    /// <summary>
    /// This value is unsigned and has no Specified flag, so it is always written, as 0 when unset.
    /// A negative value in the XML fails to read.
    /// </summary>
    [XmlElement(Order=0)]
    public uint NumberOfPersonTags { get; set; }
}
/// <summary>
/// Declares no members of its own; only what its base supplies is written.
/// </summary>
[XmlType("AHV-AVS-ProofOfInsuranceType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class AHVAVSProofOfInsuranceType : EntityBase<AHVAVSProofOfInsuranceType> {
}
[XmlType("AHV-AVS-PersonType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class AHVAVSPersonType : EntityBase<AHVAVSPersonType> {
    [XmlElement(Order=0)]
    public SocialInsuranceIdentificationType SocialInsuranceIdentification { get; set; }
    [XmlElement(Order=1)]
    public string EmployeeNumber { get; set; }
    [XmlElement(Order=2)]
    public string Lastname { get; set; }
    [XmlElement(Order=3)]
    public string Firstname { get; set; }
    [XmlElement(Order=4)]
    public AHVAVSProofOfInsuranceType ProofOfInsurance { get; set; }
    /// <summary>
    /// XmlArrayItem names no namespace here, so the Notification items take the container
    /// namespace. In the salary result types, by contrast, the items are in the common namespace.
    /// </summary>
    [XmlArray(Order=5)]
    [XmlArrayItem("Notification", IsNullable=false)]
    public List<NotificationType> Warning { get; set; }
    [XmlArray(Order=6)]
    [XmlArrayItem("Notification", IsNullable=false)]
    public List<NotificationType> Info { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class TaxAtSourcePersonsType : EntityBase<TaxAtSourcePersonsType> {
    [XmlElement("Person", Order=0)]
    public List<TaxAtSourcePersonType> Person { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class TaxAtSourceSummaryType : EntityBase<TaxAtSourceSummaryType> {
    /// <summary>
    /// The count is held as text typed nonNegativeInteger, so it is not bounded by a .NET integer
    /// range.
    /// </summary>
    [XmlElement(DataType="nonNegativeInteger", Order=0)]
    public string NumberOfTaxAtSourceSalaryTags { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class TaxAtSourcePersonType : EntityBase<TaxAtSourcePersonType> {
    [XmlElement(Order=0)]
    public SocialInsuranceIdentificationType SocialInsuranceIdentification { get; set; }
    [XmlElement(Order=1)]
    public string EmployeeNumber { get; set; }
    [XmlElement(Order=2)]
    public string Lastname { get; set; }
    [XmlElement(Order=3)]
    public string Firstname { get; set; }
    /// <summary>
    /// Unlike ParticularsBaseType, Sex and DateOfBirth are optional here through their Specified
    /// flags. Leaving SexSpecified false omits Sex even when a value is set.
    /// </summary>
    [XmlElement(Order=4)]
    public SexType Sex { get; set; }
    [XmlIgnore]
    public bool SexSpecified { get; set; }
    [XmlElement(DataType="date", Order=5)]
    public DateTime DateOfBirth { get; set; }
    [XmlIgnore]
    public bool DateOfBirthSpecified { get; set; }
    [XmlElement(Order=6)]
    public CivilStatusAndDateType CivilStatus { get; set; }
    /// <summary>
    /// Each entry is written as a TaxAtSourceSalary element inside a TaxAtSourceSalaries wrapper.
    /// </summary>
    [XmlArray(Order=7)]
    [XmlArrayItem("TaxAtSourceSalary", IsNullable=false)]
    public List<TaxAtSourceSalaryConsumerType> TaxAtSourceSalaries { get; set; }
    [XmlArray(Order=8)]
    [XmlArrayItem("Notification", IsNullable=false)]
    public List<NotificationType> Warning { get; set; }
    [XmlArray(Order=9)]
    [XmlArrayItem("Notification", IsNullable=false)]
    public List<NotificationType> Info { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class TaxAtSourceSalaryConsumerType : EntityBase<TaxAtSourceSalaryConsumerType> {
    [XmlElement(Order=0)]
    public CantonAddressType TaxAtSourceCanton { get; set; }
    /// <summary>
    /// An int without a Specified flag: it is always written, as 0 when unset.
    /// </summary>
    [XmlElement(Order=1)]
    public int TaxAtSourceMunicipalityID { get; set; }
    /// <summary>
    /// gYearMonth text holds a year and a month, such as 2020-02.
    /// </summary>
    [XmlElement(DataType="gYearMonth", Order=2)]
    public string CurrentMonth { get; set; }
    /// <summary>
    /// A null reference leaves the CurrentConfirmed element out.
    /// </summary>
    [XmlElement(Order=3)]
    public EmptyType CurrentConfirmed { get; set; }
    /// <summary>
    /// One Correction element is written per entry, with no wrapper.
    /// </summary>
    [XmlElement("Correction", Order=4)]
    public List<CorrectionResultType> Correction { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class CorrectionResultType : EntityBase<CorrectionResultType> {
    /// <summary>
    /// The two element names have distinct types, so no choice identifier is needed. The runtime
    /// type of Item picks the element, and reading sets Item to the matching type.
    /// </summary>
    [XmlElement("AwaitCorrectionFromCompany", typeof(AwaitCorrectionFromCompanyType), Order=0)]
    [XmlElement("Reversal", typeof(ReversalResultType), Order=0)]
    public object Item { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class ReversalResultType : EntityBase<ReversalResultType> {
    [XmlElement(DataType="gYearMonth", Order=0)]
    public string Month { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class AwaitCorrectionFromCompanyType : EntityBase<AwaitCorrectionFromCompanyType> {
    /// <summary>
    /// This ValidAsOf is gYearMonth text, unlike the date-typed ValidAsOf of the BVG-LPP detail
    /// types.
    /// </summary>
    [XmlElement(DataType="gYearMonth", Order=0)]
    public string ValidAsOf { get; set; }
}
/// <summary>
/// Like the AHV-AVS reduced type, it adds no members, so it inherits the Item choice and its
/// identifier unchanged.
/// </summary>
[XmlType("KTG-AMC-ReducedSalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class KTGAMCReducedSalaryResultType : KTGAMCSalaryResultType {
}
/// <summary>
/// It adds no members; the BVG-LPP choice and its identifier are inherited as they are.
/// </summary>
[XmlType("BVG-LPP-ReducedSalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class BVGLPPReducedSalaryResultType : BVGLPPSalaryResultType {
}
/// <summary>
/// It adds no members; the FAK-CAF choice and its identifier are inherited as they are.
/// </summary>
[XmlType("FAK-CAF-ReducedSalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class FAKCAFReducedSalaryResultType : FAKCAFSalaryResultType {
}
/// <summary>
/// It adds no members; the Statistic choice, including the shared ResultStateBaseType states, is
/// inherited as it is.
/// </summary>
[XmlType("Statistic-ReducedSalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class StatisticReducedSalaryResultType : StatisticSalaryResultType {
}

// The codes of the person, contract and response that the 20200220 service types (Reference.cs) leave out, as in
// the 20130514 schema (Brirelio.Transmitter._20130514.Reference) under the 20200220 namespace.
[XmlType(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
[Serializable]
public enum LanguageCodeType {
    /// <summary>
    /// The values are written by member name. Because de has the value 0, an unset language writes
    /// de.
    /// </summary>
    de,
    fr,
    it,
    en,
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
public enum ResidenceCategoryType {
    /// <summary>
    /// XmlEnum gives the hyphenated schema values. For example, annualB is written as annual-B, and
    /// reading annual-B yields annualB. Members without XmlEnum, such as othersNotSwiss, use their
    /// own name.
    /// </summary>
    othersNotSwiss,
    [XmlEnum("shortTerm-L")] shortTermL,
    [XmlEnum("annual-B")] annualB,
    [XmlEnum("settled-C")] settledC,
    [XmlEnum("crossBorder-G")] crossBorderG,
    [XmlEnum("needForProtection-S")] needForProtectionS,
    [XmlEnum("asylumSeeker-N")] asylumSeekerN,
    [XmlEnum("ProvisionallyAdmittedForeigners-F")] ProvisionallyAdmittedForeignersF,
    [XmlEnum("ResidentForeignNationalWithGainfulEmployment-Ci")] ResidentForeignNationalWithGainfulEmploymentCi,
    NotificationProcedureForShorttermWork90Days,
    NotificationProcedureForShorttermWork120Days,
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
public enum PayAgreementType {
    /// <summary>
    /// The names are written as they stand, in mixed case. The default value 0 is CLAAssociation.
    /// </summary>
    CLAAssociation,
    CLABusinessOrGovernment,
    collectiveContractOutsideCLA,
    individualContract,
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
public enum PositionType {
    /// <summary>
    /// The default value 0 is highestCadre, so an unset position writes highestCadre.
    /// </summary>
    highestCadre,
    middleCadre,
    lowerCadre,
    lowestCadre,
    noCadre,
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
public enum ResponseCodeType {
    /// <summary>
    /// Only these two values can be read; any other response code text makes reading throw
    /// InvalidOperationException.
    /// </summary>
    success,
    acceptedWithWarning,
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
public enum Location2Type {
    /// <summary>
    /// This enum has the same two values as Location3Type but is a separate .NET type. A value of
    /// one is not assignable to the other without a cast.
    /// </summary>
    Switzerland,
    abroad,
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
public enum Location3Type {
    /// <summary>
    /// Same values as Location2Type. Switzerland is 0, so an unset location writes Switzerland.
    /// </summary>
    Switzerland,
    abroad,
}
