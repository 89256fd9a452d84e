// Schema types of the 20130514 salary declaration that the other Version_4 files lack, written in the style of
// the Version_4 classes beside them; the result types follow the AHV-AVS ones (AHVAVSSalaryResultType,
// AHVAVSMinimalResultStateType) and the names the callers use.
using System;
using System.ComponentModel;
using System.Xml.Serialization;
namespace GalneLor.Lohn.Version_4;

/// <summary>
/// Enum members without XmlEnum are written and read under their C# names, so renaming a member
/// changes the XML value. An XML value that no member maps to makes XmlSerializer throw while
/// reading.
/// </summary>
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
[Serializable]
public enum OtherActivitiesType {
    CH,
    abroad,
    abroadAndCH,
}
/// <summary>
/// Both person types below pair this with a SexSpecified flag, so the default M, value 0, is
/// written only when the flag is true.
/// </summary>
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
[Serializable]
public enum SexType {
    M,
    F,
}
/// <summary>
/// Same four codes as LanguageCodeType1, but in the container namespace. Both map to the schema
/// name LanguageCodeType, and only the CLR name differs so the two can live in one C# namespace.
/// </summary>
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
public enum LanguageCodeType {
    de,
    fr,
    it,
    en,
}
[XmlType("LanguageCodeType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
[Serializable]
public enum LanguageCodeType1 {
    de,
    fr,
    it,
    en,
}
/// <summary>
/// XmlEnum gives the schema values hyphens that identifiers can't hold. annualB is written as
/// "annual-B", and only "annual-B" is accepted when reading. othersNotSwiss and the last two
/// members have no mapping and keep their own names.
/// </summary>
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
[Serializable]
public enum ResidenceCategoryType {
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
/// <summary>
/// As with any enum, a non-nullable property of this type holds the first member, CLAAssociation,
/// until it is set.
/// </summary>
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
[Serializable]
public enum PayAgreementType {
    CLAAssociation,
    CLABusinessOrGovernment,
    collectiveContractOutsideCLA,
    individualContract,
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
[Serializable]
public enum PositionType {
    highestCadre,
    middleCadre,
    lowerCadre,
    lowestCadre,
    noCadre,
}
/// <summary>
/// Same members as QualityLevelType1, but in the SalaryDeclaration namespace. The two types don't
/// convert into each other without an explicit cast.
/// </summary>
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
[Serializable]
public enum QualityLevelType {
    Validity,
    Validation,
    Plausibility,
    Acceptance,
    Comment,
}
/// <summary>
/// XmlType keeps the schema name QualityLevelType in the container namespace, while the CLR name
/// gets a suffix to avoid the clash.
/// </summary>
[XmlType("QualityLevelType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
public enum QualityLevelType1 {
    Validity,
    Validation,
    Plausibility,
    Acceptance,
    Comment,
}
/// <summary>
/// Only two values. A property of this type reads success until it is set, because success is
/// member 0.
/// </summary>
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
public enum ResponseCodeType {
    success,
    acceptedWithWarning,
}
/// <summary>
/// Same members in the same order as Location3Type, but a separate type, so going from one to the
/// other needs a cast by numeric value or a lookup by name.
/// </summary>
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
[Serializable]
public enum Location2Type {
    Switzerland,
    abroad,
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
[Serializable]
public enum Location3Type {
    Switzerland,
    abroad,
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
[Serializable]
public enum OperationOwnershipRightType {
    allocation,
    exercise,
    sale,
    restrictionRelease,
}
/// <summary>
/// IncludeInSchema=false keeps this enum out of exported schemas, since it serves as a choice
/// identifier. Its XmlEnum names must match the XmlElement names of the Items member it tags,
/// hyphens included.
/// </summary>
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
[Serializable]
public enum ItemsChoiceType {
    [XmlEnum("BVG-LPP-PeriodBasis")] BVGLPPPeriodBasis,
    [XmlEnum("BVG-LPP-PeriodContributorySalary")] BVGLPPPeriodContributorySalary,
    EmployeePeriodContribution,
    EmployerPeriodContribution,
    ThirdPartyPeriodContribution,
}
/// <summary>
/// The totals counterpart of ItemsChoiceType, under the same rule: each name, e.g.
/// "BVG-LPP-PeriodBasisTotal", must equal an element name of the tagged choice.
/// </summary>
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
[Serializable]
public enum ItemsChoiceType1 {
    [XmlEnum("BVG-LPP-PeriodBasisTotal")] BVGLPPPeriodBasisTotal,
    [XmlEnum("BVG-LPP-PeriodContributorySalaryTotal")] BVGLPPPeriodContributorySalaryTotal,
    EmployeePeriodContributionTotal,
    EmployerPeriodContributionTotal,
    ThirdPartyPeriodContributionTotal,
}
/// <summary>
/// XmlInclude lets a property of this type carry UVGLAAReducedSalaryResultType, written with
/// xsi:type. Every member has an Order, as XmlSerializer demands once any member has one, so the
/// elements come Warning, Info, then the one Item.
/// </summary>
[XmlInclude(typeof(UVGLAAReducedSalaryResultType))]
[XmlType("UVG-LAA-SalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class UVGLAASalaryResultType:EntityBase<UVGLAASalaryResultType>{
    /// <summary>
    /// A wrapped list: a Warning element with Notification children. A null array writes no Warning
    /// element, and IsNullable=false keeps null entries from being written as nil elements.
    /// </summary>
    [XmlArrayItem("Notification", IsNullable=false)]
    [XmlArray(Order=0)]
    public NotificationType1[] Warning { get; set; }
    [XmlArrayItem("Notification", IsNullable=false)]
    [XmlArray(Order=1)]
    public NotificationType1[] Info { get; set; }
    /// <summary>
    /// Five element names map onto four types, and CompletionReleaseIsMissing and NotSupported
    /// share one type, so the type of Item can't tell them apart. Example: reading NotSupported
    /// gives a UVGLAAMinimalResultStateType with ItemElementName NotSupported, and writing needs
    /// that pair set the same way.
    /// </summary>
    [XmlElement("CompletionReleaseIsMissing", typeof(UVGLAAMinimalResultStateType), Order=2)]
    [XmlElement("Error", typeof(ErrorResponseType), Order=2)]
    [XmlElement("NotSupported", typeof(UVGLAAMinimalResultStateType), Order=2)]
    [XmlElement("Processing", typeof(UVGLAAProcessingType), Order=2)]
    [XmlElement("Success", typeof(UVGLAASuccessType), Order=2)]
    [XmlChoiceIdentifier("ItemElementName")]
    public object Item { get; set; }
    /// <summary>
    /// Filled when reading and read when writing through XmlChoiceIdentifier. XmlIgnore keeps it
    /// from being written as an element of its own. Its enum must contain the five element names
    /// used above.
    /// </summary>
    [XmlElement(Order=3)]
    [XmlIgnore]
    public ItemChoiceType5 ItemElementName { get; set; }
}
/// <summary>
/// XmlInclude lets the Item above, declared through this type, hold the Processing and Success
/// subclasses. XmlSerializer writes base members first and counts Order within each class, so
/// Institution comes before the subclasses' Order 0 elements.
/// </summary>
[XmlInclude(typeof(UVGLAASuccessType))]
[XmlInclude(typeof(UVGLAAProcessingType))]
[XmlType("UVG-LAA-MinimalResultStateType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class UVGLAAMinimalResultStateType:ResultStateBaseType{
    [XmlElement(Order=0)]
    public BaseCustomerIdentificationMultiConsumerType Institution { get; set; }
}
[XmlType("UVG-LAA-ProcessingType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class UVGLAAProcessingType:UVGLAAMinimalResultStateType{
    /// <summary>
    /// DataType date writes only the calendar day and drops any time of day. The element is written
    /// only when ExpectedAvailabilitySpecified is true, and reading sets that flag when the element
    /// is present.
    /// </summary>
    [XmlElement(DataType="date", Order=0)]
    public DateTime ExpectedAvailability { get; set; }
    [XmlIgnore]
    public bool ExpectedAvailabilitySpecified { get; set; }
}
[XmlType("UVG-LAA-SuccessType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class UVGLAASuccessType:UVGLAAMinimalResultStateType{
    /// <summary>
    /// The quittance element needs an explicit hyphenated name, because the property name can't
    /// contain the schema's hyphens.
    /// </summary>
    [XmlElement("UVG-LAA-QuittanceWithoutCompletion", Order=0)]
    public UVGLAATotalsConsumerType UVGLAAQuittanceWithoutCompletion { get; set; }
    [XmlElement(Order=1)]
    public CompletionAndResultType CompletionAndResult { get; set; }
}
/// <summary>
/// Tags UVGZLAACSalaryResultType.Item below. Each member name equals one of that choice's element
/// names, so renaming a member breaks reading and writing of that element.
/// </summary>
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
public enum ItemChoiceType6 {
    CompletionReleaseIsMissing,
    Error,
    NotSupported,
    Processing,
    Success,
}
/// <summary>
/// Same layout as the UVG-LAA result: two notification lists, then a five-way choice in which two
/// names share the minimal result state type.
/// </summary>
[XmlInclude(typeof(UVGZLAACReducedSalaryResultType))]
[XmlType("UVGZ-LAAC-SalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class UVGZLAACSalaryResultType:EntityBase<UVGZLAACSalaryResultType>{
    [XmlArrayItem("Notification", IsNullable=false)]
    [XmlArray(Order=0)]
    public NotificationType1[] Warning { get; set; }
    [XmlArrayItem("Notification", IsNullable=false)]
    [XmlArray(Order=1)]
    public NotificationType1[] Info { get; set; }
    [XmlElement("CompletionReleaseIsMissing", typeof(UVGZLAACMinimalResultStateType), Order=2)]
    [XmlElement("Error", typeof(ErrorResponseType), Order=2)]
    [XmlElement("NotSupported", typeof(UVGZLAACMinimalResultStateType), Order=2)]
    [XmlElement("Processing", typeof(UVGZLAACProcessingType), Order=2)]
    [XmlElement("Success", typeof(UVGZLAACSuccessType), Order=2)]
    [XmlChoiceIdentifier("ItemElementName")]
    public object Item { get; set; }
    /// <summary>
    /// Uses ItemChoiceType6, declared above, so this choice depends on that enum's member names.
    /// </summary>
    [XmlElement(Order=3)]
    [XmlIgnore]
    public ItemChoiceType6 ItemElementName { get; set; }
}
[XmlInclude(typeof(UVGZLAACSuccessType))]
[XmlInclude(typeof(UVGZLAACProcessingType))]
[XmlType("UVGZ-LAAC-MinimalResultStateType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class UVGZLAACMinimalResultStateType:ResultStateBaseType{
    [XmlElement(Order=0)]
    public BaseCustomerIdentificationMultiConsumerType Institution { get; set; }
}
[XmlType("UVGZ-LAAC-ProcessingType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class UVGZLAACProcessingType:UVGZLAACMinimalResultStateType{
    [XmlElement(DataType="date", Order=0)]
    public DateTime ExpectedAvailability { get; set; }
    [XmlIgnore]
    public bool ExpectedAvailabilitySpecified { get; set; }
}
[XmlType("UVGZ-LAAC-SuccessType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class UVGZLAACSuccessType:UVGZLAACMinimalResultStateType{
    [XmlElement("UVGZ-LAAC-QuittanceWithoutCompletion", Order=0)]
    public UVGZLAACTotalsConsumerType UVGZLAACQuittanceWithoutCompletion { get; set; }
    [XmlElement(Order=1)]
    public CompletionAndResultType CompletionAndResult { get; set; }
}
/// <summary>
/// Choice identifier of KTGAMCSalaryResultType.Item. The members mirror the five XmlElement names
/// there one for one.
/// </summary>
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
public enum ItemChoiceType7 {
    CompletionReleaseIsMissing,
    Error,
    NotSupported,
    Processing,
    Success,
}
[XmlInclude(typeof(KTGAMCReducedSalaryResultType))]
[XmlType("KTG-AMC-SalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class KTGAMCSalaryResultType:EntityBase<KTGAMCSalaryResultType>{
    [XmlArrayItem("Notification", IsNullable=false)]
    [XmlArray(Order=0)]
    public NotificationType1[] Warning { get; set; }
    [XmlArrayItem("Notification", IsNullable=false)]
    [XmlArray(Order=1)]
    public NotificationType1[] Info { get; set; }
    /// <summary>
    /// As in the other results, Error carries ErrorResponseType, and only its type sets it apart
    /// from the minimal states.
    /// </summary>
    [XmlElement("CompletionReleaseIsMissing", typeof(KTGAMCMinimalResultStateType), Order=2)]
    [XmlElement("Error", typeof(ErrorResponseType), Order=2)]
    [XmlElement("NotSupported", typeof(KTGAMCMinimalResultStateType), Order=2)]
    [XmlElement("Processing", typeof(KTGAMCProcessingType), Order=2)]
    [XmlElement("Success", typeof(KTGAMCSuccessType), Order=2)]
    [XmlChoiceIdentifier("ItemElementName")]
    public object Item { get; set; }
    [XmlElement(Order=3)]
    [XmlIgnore]
    public ItemChoiceType7 ItemElementName { get; set; }
}
[XmlInclude(typeof(KTGAMCSuccessType))]
[XmlInclude(typeof(KTGAMCProcessingType))]
[XmlType("KTG-AMC-MinimalResultStateType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class KTGAMCMinimalResultStateType:ResultStateBaseType{
    [XmlElement(Order=0)]
    public BaseCustomerIdentificationMultiConsumerType Institution { get; set; }
}
[XmlType("KTG-AMC-ProcessingType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class KTGAMCProcessingType:KTGAMCMinimalResultStateType{
    [XmlElement(DataType="date", Order=0)]
    public DateTime ExpectedAvailability { get; set; }
    [XmlIgnore]
    public bool ExpectedAvailabilitySpecified { get; set; }
}
[XmlType("KTG-AMC-SuccessType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class KTGAMCSuccessType:KTGAMCMinimalResultStateType{
    [XmlElement("KTG-AMC-QuittanceWithoutCompletion", Order=0)]
    public KTGAMCTotalsConsumerType KTGAMCQuittanceWithoutCompletion { get; set; }
    [XmlElement(Order=1)]
    public CompletionAndResultType CompletionAndResult { get; set; }
}
/// <summary>
/// Choice identifier of FAKCAFSalaryResultType.Item, not of the BVG-LPP result that follows, which
/// uses ItemChoiceType9.
/// </summary>
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
public enum ItemChoiceType8 {
    CompletionReleaseIsMissing,
    Error,
    NotSupported,
    Processing,
    Success,
}
/// <summary>
/// Same five-way layout, but its minimal state names the institution with a BVG-LPP specific
/// identification type.
/// </summary>
[XmlInclude(typeof(BVGLPPReducedSalaryResultType))]
[XmlType("BVG-LPP-SalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class BVGLPPSalaryResultType:EntityBase<BVGLPPSalaryResultType>{
    [XmlArrayItem("Notification", IsNullable=false)]
    [XmlArray(Order=0)]
    public NotificationType1[] Warning { get; set; }
    [XmlArrayItem("Notification", IsNullable=false)]
    [XmlArray(Order=1)]
    public NotificationType1[] Info { get; set; }
    [XmlElement("CompletionReleaseIsMissing", typeof(BVGLPPMinimalResultStateType), Order=2)]
    [XmlElement("Error", typeof(ErrorResponseType), Order=2)]
    [XmlElement("NotSupported", typeof(BVGLPPMinimalResultStateType), Order=2)]
    [XmlElement("Processing", typeof(BVGLPPProcessingType), Order=2)]
    [XmlElement("Success", typeof(BVGLPPSuccessType), Order=2)]
    [XmlChoiceIdentifier("ItemElementName")]
    public object Item { get; set; }
    [XmlElement(Order=3)]
    [XmlIgnore]
    public ItemChoiceType9 ItemElementName { get; set; }
}
[XmlInclude(typeof(BVGLPPSuccessType))]
[XmlInclude(typeof(BVGLPPProcessingType))]
[XmlType("BVG-LPP-MinimalResultStateType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class BVGLPPMinimalResultStateType:ResultStateBaseType{
    /// <summary>
    /// Unlike UVG-LAA, UVGZ-LAAC and KTG-AMC, which share
    /// BaseCustomerIdentificationMultiConsumerType, the institution here has its own type.
    /// </summary>
    [XmlElement(Order=0)]
    public BVGLPPCustomerIdentificationMultiConsumerType Institution { get; set; }
}
[XmlType("BVG-LPP-ProcessingType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class BVGLPPProcessingType:BVGLPPMinimalResultStateType{
    [XmlElement(DataType="date", Order=0)]
    public DateTime ExpectedAvailability { get; set; }
    [XmlIgnore]
    public bool ExpectedAvailabilitySpecified { get; set; }
}
[XmlType("BVG-LPP-SuccessType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class BVGLPPSuccessType:BVGLPPMinimalResultStateType{
    [XmlElement("BVG-LPP-QuittanceWithoutCompletion", Order=0)]
    public BVGLPPPeriodTotalsConsumerType BVGLPPQuittanceWithoutCompletion { get; set; }
    [XmlElement(Order=1)]
    public CompletionAndResultType CompletionAndResult { get; set; }
}
/// <summary>
/// Choice identifier of BVGLPPSalaryResultType.Item above. The enum's member names must equal the
/// element names of that choice.
/// </summary>
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
public enum ItemChoiceType9 {
    CompletionReleaseIsMissing,
    Error,
    NotSupported,
    Processing,
    Success,
}
[XmlInclude(typeof(FAKCAFReducedSalaryResultType))]
[XmlType("FAK-CAF-SalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class FAKCAFSalaryResultType:EntityBase<FAKCAFSalaryResultType>{
    [XmlArrayItem("Notification", IsNullable=false)]
    [XmlArray(Order=0)]
    public NotificationType1[] Warning { get; set; }
    [XmlArrayItem("Notification", IsNullable=false)]
    [XmlArray(Order=1)]
    public NotificationType1[] Info { get; set; }
    [XmlElement("CompletionReleaseIsMissing", typeof(FAKCAFMinimalResultStateType), Order=2)]
    [XmlElement("Error", typeof(ErrorResponseType), Order=2)]
    [XmlElement("NotSupported", typeof(FAKCAFMinimalResultStateType), Order=2)]
    [XmlElement("Processing", typeof(FAKCAFProcessingType), Order=2)]
    [XmlElement("Success", typeof(FAKCAFSuccessType), Order=2)]
    [XmlChoiceIdentifier("ItemElementName")]
    public object Item { get; set; }
    /// <summary>
    /// Uses ItemChoiceType8 (see its declaration) for the FAK-CAF choice.
    /// </summary>
    [XmlElement(Order=3)]
    [XmlIgnore]
    public ItemChoiceType8 ItemElementName { get; set; }
}
[XmlInclude(typeof(FAKCAFSuccessType))]
[XmlInclude(typeof(FAKCAFProcessingType))]
[XmlType("FAK-CAF-MinimalResultStateType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class FAKCAFMinimalResultStateType:ResultStateBaseType{
    /// <summary>
    /// Identified by FAKCAFCustomerIdentificationConsumerType, a single-consumer type, where the
    /// other institutions use multi-consumer types.
    /// </summary>
    [XmlElement(Order=0)]
    public FAKCAFCustomerIdentificationConsumerType Institution { get; set; }
}
[XmlType("FAK-CAF-ProcessingType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class FAKCAFProcessingType:FAKCAFMinimalResultStateType{
    [XmlElement(DataType="date", Order=0)]
    public DateTime ExpectedAvailability { get; set; }
    [XmlIgnore]
    public bool ExpectedAvailabilitySpecified { get; set; }
}
[XmlType("FAK-CAF-SuccessType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class FAKCAFSuccessType:FAKCAFMinimalResultStateType{
    /// <summary>
    /// Unlike the single quittance element of the other Success types, this is a wrapped list: one
    /// FAK-CAF-QuittanceWithoutCompletion element holding a Total-FAK-CAF-PerCanton entry per item.
    /// </summary>
    [XmlArray("FAK-CAF-QuittanceWithoutCompletion", Order=0)]
    [XmlArrayItem("Total-FAK-CAF-PerCanton", IsNullable=false)]
    public TotalFAKCAFPerCantonType[] FAKCAFQuittanceWithoutCompletion { get; set; }
    [XmlElement(Order=1)]
    public CompletionAndResultType CompletionAndResult { get; set; }
}
/// <summary>
/// Choice identifier of StatisticSalaryResultType.Item. Its members follow the same five names and
/// order as the other choice enums.
/// </summary>
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
public enum ItemChoiceType10 {
    CompletionReleaseIsMissing,
    Error,
    NotSupported,
    Processing,
    Success,
}
/// <summary>
/// The statistic result has no institution. The two minimal choices map to ResultStateBaseType
/// itself, and its Processing and Success types derive straight from that base.
/// </summary>
[XmlInclude(typeof(StatisticReducedSalaryResultType))]
[XmlType("Statistic-SalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class StatisticSalaryResultType:EntityBase<StatisticSalaryResultType>{
    [XmlArrayItem("Notification", IsNullable=false)]
    [XmlArray(Order=0)]
    public NotificationType1[] Warning { get; set; }
    [XmlArrayItem("Notification", IsNullable=false)]
    [XmlArray(Order=1)]
    public NotificationType1[] Info { get; set; }
    /// <summary>
    /// CompletionReleaseIsMissing and NotSupported both yield a plain ResultStateBaseType, so only
    /// ItemElementName says which of the two arrived.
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
    public ItemChoiceType10 ItemElementName { get; set; }
}
/// <summary>
/// Repeats the ExpectedAvailability and Specified pair of the other Processing types, without an
/// Institution in front of it.
/// </summary>
[XmlType("Statistic-ProcessingType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class StatisticProcessingType:ResultStateBaseType{
    [XmlElement(DataType="date", Order=0)]
    public DateTime ExpectedAvailability { get; set; }
    [XmlIgnore]
    public bool ExpectedAvailabilitySpecified { get; set; }
}
[XmlType("Statistic-SuccessType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class StatisticSuccessType:ResultStateBaseType{
    /// <summary>
    /// No name is given, so the element takes the property name
    /// StatisticQuittanceWithoutCompletion, unlike the hyphenated quittance names of the other
    /// Success types.
    /// </summary>
    [XmlElement(Order=0)]
    public StatisticQuittanceType StatisticQuittanceWithoutCompletion { get; set; }
    [XmlElement(Order=1)]
    public CompletionAndResultType CompletionAndResult { get; set; }
}
/// <summary>
/// Choice identifier of TaxAtSourceSalaryResultType.Item. The member names must match its element
/// names.
/// </summary>
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
public enum ItemChoiceType11 {
    CompletionReleaseIsMissing,
    Error,
    NotSupported,
    Processing,
    Success,
}
[XmlInclude(typeof(TaxAtSourceReducedSalaryResultType))]
[XmlType("TaxAtSource-SalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class TaxAtSourceSalaryResultType:EntityBase<TaxAtSourceSalaryResultType>{
    [XmlArrayItem("Notification", IsNullable=false)]
    [XmlArray(Order=0)]
    public NotificationType1[] Warning { get; set; }
    [XmlArrayItem("Notification", IsNullable=false)]
    [XmlArray(Order=1)]
    public NotificationType1[] Info { get; set; }
    /// <summary>
    /// Success maps to TaxAtSourceResultSuccessType, and Processing to a subclass of
    /// TaxAtSourceMinimalResultStateType.
    /// </summary>
    [XmlElement("CompletionReleaseIsMissing", typeof(TaxAtSourceMinimalResultStateType), Order=2)]
    [XmlElement("Error", typeof(ErrorResponseType), Order=2)]
    [XmlElement("NotSupported", typeof(TaxAtSourceMinimalResultStateType), Order=2)]
    [XmlElement("Processing", typeof(TaxAtSourceProcessingType), Order=2)]
    [XmlElement("Success", typeof(TaxAtSourceResultSuccessType), Order=2)]
    [XmlChoiceIdentifier("ItemElementName")]
    public object Item { get; set; }
    [XmlElement(Order=3)]
    [XmlIgnore]
    public ItemChoiceType11 ItemElementName { get; set; }
}
/// <summary>
/// Derives from TaxAtSourceMinimalResultStateType, so its base members are written before
/// ExpectedAvailability.
/// </summary>
[XmlType("TaxAtSource-ProcessingType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class TaxAtSourceProcessingType:TaxAtSourceMinimalResultStateType{
    [XmlElement(DataType="date", Order=0)]
    public DateTime ExpectedAvailability { get; set; }
    [XmlIgnore]
    public bool ExpectedAvailabilitySpecified { get; set; }
}
/// <summary>
/// Items is a repeatable choice without a choice identifier. The five names map to five distinct
/// types, so each entry's type picks its element. A DateTime entry is written as
/// ChangesConsideredUpTo, day only, and writing follows array order.
/// </summary>
[XmlType("AHV-AVS-SuccessType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class AHVAVSSuccessType:AHVAVSMinimalResultStateType{
    [XmlElement("AHV-AVS-QuittanceWithoutCompletion", typeof(AHVAVSTotalsConsumerType), Order=0)]
    [XmlElement("ChangesConsideredUpTo", typeof(DateTime), DataType="date", Order=0)]
    [XmlElement("CompletionAndResult", typeof(CompletionAndResultType), Order=0)]
    [XmlElement("Staff", typeof(AHVAVSPersonsType), Order=0)]
    [XmlElement("Summary", typeof(AHVAVSSummaryType), Order=0)]
    public object[] Items { get; set; }
}
/// <summary>
/// An empty subclass. On the wire it differs from its base only by the xsi:type name
/// AHV-AVS-ReducedSalaryResultType.
/// </summary>
[XmlType("AHV-AVS-ReducedSalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class AHVAVSReducedSalaryResultType:AHVAVSSalaryResultType{
}
/// <summary>
/// No name is given in XmlType, so the schema type name is the class name ReducedSalaryResultType.
/// </summary>
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class ReducedSalaryResultType:SalaryResultType{
}
/// <summary>
/// XmlElement without XmlArray: each entry becomes a Person element directly inside this type, with
/// no wrapper. A null array writes none.
/// </summary>
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class TaxAtSourcePersonsType:EntityBase<TaxAtSourcePersonsType>{
    [XmlElement("Person", Order=0)]
    public TaxAtSourcePersonType[] Person { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class TaxAtSourcePersonType:EntityBase<TaxAtSourcePersonType>{
    [XmlElement(Order=0)]
    public SocialInsuranceIdentificationType SocialInsuranceIdentification { get; set; }
    [XmlElement(Order=1)]
    public string EmployeeNumber { get; set; }
    [XmlElement(Order=2)]
    public string Lastname { get; set; }
    [XmlElement(Order=3)]
    public string Firstname { get; set; }
    /// <summary>
    /// Non-nullable, so its value is always M or F. SexSpecified decides whether the element is
    /// written at all.
    /// </summary>
    [XmlElement(Order=4)]
    public SexType Sex { get; set; }
    [XmlIgnore]
    public bool SexSpecified { get; set; }
    /// <summary>
    /// Written as a day without time, and only when DateOfBirthSpecified is true.
    /// </summary>
    [XmlElement(DataType="date", Order=5)]
    public DateTime DateOfBirth { get; set; }
    [XmlIgnore]
    public bool DateOfBirthSpecified { get; set; }
    [XmlElement(Order=6)]
    public CivilStatusAndDateType CivilStatus { get; set; }
    /// <summary>
    /// Wrapped as TaxAtSourceSalaries, with one TaxAtSourceSalary child per entry. Notifications
    /// here use NotificationType, not the NotificationType1 of the result types.
    /// </summary>
    [XmlArray(Order=7)]
    [XmlArrayItem("TaxAtSourceSalary", IsNullable=false)]
    public TaxAtSourceSalaryConsumerType[] TaxAtSourceSalaries { get; set; }
    /// <summary>
    /// Warning and Info follow as Order 8 and 9 and close the person's element sequence.
    /// </summary>
    [XmlArrayItem("Notification", IsNullable=false)]
    [XmlArray(Order=8)]
    public NotificationType[] Warning { get; set; }    [XmlArrayItem("Notification", IsNullable=false)]
    [XmlArray(Order=9)]
    public NotificationType[] Info { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class TaxAtSourceSummaryType:EntityBase<TaxAtSourceSummaryType>{
    [XmlElement("TaxAtSourceTotals", Order=0)]
    public TaxAtSourceTotalsConsumerType[] TaxAtSourceTotals { get; set; }
    /// <summary>
    /// DataType nonNegativeInteger on a string property: the count stays as text, so code that
    /// needs the number must parse it.
    /// </summary>
    [XmlElement(DataType="nonNegativeInteger", Order=1)]
    public string NumberOfTaxAtSourceSalaryTags { get; set; }
}
[XmlType("UVG-LAA-ReducedSalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class UVGLAAReducedSalaryResultType:UVGLAASalaryResultType{
}
[XmlType("UVGZ-LAAC-ReducedSalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class UVGZLAACReducedSalaryResultType:UVGZLAACSalaryResultType{
}
[XmlType("KTG-AMC-ReducedSalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class KTGAMCReducedSalaryResultType:KTGAMCSalaryResultType{
}
[XmlType("FAK-CAF-ReducedSalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class FAKCAFReducedSalaryResultType:FAKCAFSalaryResultType{
}
[XmlType("Statistic-ReducedSalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class StatisticReducedSalaryResultType:StatisticSalaryResultType{
}
[XmlType("TaxAtSource-ReducedSalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class TaxAtSourceReducedSalaryResultType:TaxAtSourceSalaryResultType{
}
/// <summary>
/// The quittance carries just one count.
/// </summary>
[XmlType("Statistic-QuittanceType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class StatisticQuittanceType:EntityBase<StatisticQuittanceType>{
    /// <summary>
    /// A uint with no Specified flag, so the element is always written, as 0 if never set.
    /// </summary>
    [XmlElement(Order=0)]
    public uint NumberOfPersonTags { get; set; }
}
[XmlType("AHV-AVS-PersonsType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class AHVAVSPersonsType:EntityBase<AHVAVSPersonsType>{
    [XmlElement("Person", Order=0)]
    public AHVAVSPersonType[] Person { get; set; }
}
[XmlType("AHV-AVS-SummaryType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class AHVAVSSummaryType:EntityBase<AHVAVSSummaryType>{
    /// <summary>
    /// Also always written, because there is no Specified flag. A summary built without a count
    /// sends 0.
    /// </summary>
    [XmlElement(Order=0)]
    public uint NumberOfPersonTags { get; set; }
}
/// <summary>
/// AHVAVSPersonType.Process has no Specified flag, so an unset process is sent as processed, member
/// 0.
/// </summary>
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
public enum ProcessType {
    processed,
    manual,
    reject,
}
/// <summary>
/// No members. When set it is written as an empty element, and null leaves it out.
/// </summary>
[XmlType("AHV-AVS-ProofOfInsuranceType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class AHVAVSProofOfInsuranceType:EntityBase<AHVAVSProofOfInsuranceType>{
}
[XmlType("AHV-AVS-PersonType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class AHVAVSPersonType:EntityBase<AHVAVSPersonType>{
    [XmlElement(Order=0)]
    public SocialInsuranceIdentificationType SocialInsuranceIdentification { get; set; }
    [XmlElement(Order=1)]
    public string EmployeeNumber { get; set; }
    [XmlElement(Order=2)]
    public string Lastname { get; set; }
    [XmlElement(Order=3)]
    public string Firstname { get; set; }
    [XmlElement(Order=4)]
    public SexType Sex { get; set; }
    [XmlIgnore]
    public bool SexSpecified { get; set; }
    [XmlElement(DataType="date", Order=5)]
    public DateTime DateOfBirth { get; set; }
    [XmlIgnore]
    public bool DateOfBirthSpecified { get; set; }
    /// <summary>
    /// NMTOKEN limits the text to name characters without spaces when written as schema data. The
    /// property itself accepts any string.
    /// </summary>
    [XmlElement(DataType="NMTOKEN", Order=6)]
    public string Nationality { get; set; }
    [XmlElement(Order=7)]
    public AHVAVSDeclarationCategoryType DeclarationCategory { get; set; }
    [XmlElement(Order=8)]
    public ProcessType Process { get; set; }
    /// <summary>
    /// The empty proof type, so only null or not null carries meaning here.
    /// </summary>
    [XmlElement(Order=9)]
    public AHVAVSProofOfInsuranceType ProofOfInsurance { get; set; }
    [XmlArrayItem("Notification", IsNullable=false)]
    [XmlArray(Order=10)]
    public NotificationType[] Warning { get; set; }
    [XmlArrayItem("Notification", IsNullable=false)]
    [XmlArray(Order=11)]
    public NotificationType[] Info { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class TaxAtSourceSalaryConsumerType:EntityBase<TaxAtSourceSalaryConsumerType>{
    /// <summary>
    /// Order 0 to 4 give the element sequence canton, municipality, month, confirmation,
    /// corrections.
    /// </summary>
    [XmlElement(Order=0)]
    public CantonAddressType TaxAtSourceCanton { get; set; }
    /// <summary>
    /// A plain int with no Specified flag, so it is always written, as 0 if unset.
    /// </summary>
    [XmlElement(Order=1)]
    public int TaxAtSourceMunicipalityID { get; set; }
    /// <summary>
    /// Year and month only, kept as gYearMonth text rather than a DateTime.
    /// </summary>
    [XmlElement(DataType="gYearMonth", Order=2)]
    public string CurrentMonth { get; set; }
    [XmlElement(Order=3)]
    public EmptyType1 CurrentConfirmed { get; set; }
    /// <summary>
    /// XmlElement on the array: repeated Correction elements in place, with no wrapper element.
    /// </summary>
    [XmlElement("Correction", Order=4)]
    public CorrectionResultType[] Correction { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class CorrectionResultType:EntityBase<CorrectionResultType>{
    /// <summary>
    /// Two element names with two distinct types, so the object's type alone picks the element, and
    /// no choice identifier is needed.
    /// </summary>
    [XmlElement("AwaitCorrectionFromCompany", typeof(AwaitCorrectionFromCompanyType), Order=0)]
    [XmlElement("Reversal", typeof(ReversalResultType), Order=0)]
    public object Item { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class ReversalResultType:EntityBase<ReversalResultType>{
    [XmlElement(DataType="gYearMonth", Order=0)]
    public string Month { get; set; }
    /// <summary>
    /// Old and New share one type, so only the element name tells the two values apart.
    /// </summary>
    [XmlElement(Order=1)]
    public TaxAtSourceOldNewResultType Old { get; set; }
    [XmlElement(Order=2)]
    public TaxAtSourceOldNewResultType New { get; set; }
    [XmlArrayItem("Notification", IsNullable=false)]
    [XmlArray(Order=3)]
    public NotificationType[] Comment { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class AwaitCorrectionFromCompanyType:EntityBase<AwaitCorrectionFromCompanyType>{
    /// <summary>
    /// Year-and-month text, the same form as ReversalResultType.Month.
    /// </summary>
    [XmlElement(DataType="gYearMonth", Order=0)]
    public string ValidAsOf { get; set; }
    [XmlElement(Order=1)]
    public TaxAtSourceCategoryType TaxAtSourceCategory { get; set; }
    [XmlArrayItem("Notification", IsNullable=false)]
    [XmlArray(Order=2)]
    public NotificationType[] Comment { get; set; }
}
/// <summary>
/// An empty subclass matched by XmlInclude on BVGLPPSalaryResultType, so a reply with this xsi:type
/// deserializes into it.
/// </summary>
[XmlType("BVG-LPP-ReducedSalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
[Serializable]
[DesignerCategory("code")]
public class BVGLPPReducedSalaryResultType:BVGLPPSalaryResultType{
}
