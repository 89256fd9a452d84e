// Choice enums of the 20200220 schema types (Version_5_1): each lists the element names of the
// choice it identifies, read from the XmlElement attributes of that choice.
using System;
using System.Xml.Serialization;
namespace GalneLor.Lohn.Version_5_1;

/// <summary>
/// The member names are compared with the element names of the choice exactly as spelled. Renaming
/// a member therefore changes which element it selects and breaks both reading and writing of that
/// choice. IncludeInSchema=false keeps the enum out of a schema exported from these classes.
/// </summary>
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
public enum ItemChoiceType2 {
    Effective,
    Lump,
    Ruling,
}
/// <summary>
/// Each of these two-member enums pairs one specific market value element with MarketValueFormula.
/// The same name can appear in several enums because each enum is matched only against the choice
/// it steers.
/// </summary>
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
public enum ItemChoiceType3 {
    MarketValueAtAcquisitionDate,
    MarketValueFormula,
}
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
public enum ItemChoiceType4 {
    MarketValueAtEndOfPeriod,
    MarketValueFormula,
}
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
public enum ItemChoiceType5 {
    MarketValueAtTimeOfUnlockingOrRestitution,
    MarketValueFormula,
}
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
public enum ItemChoiceType6 {
    MarketValueAtTimeOfRealization,
    MarketValueFormula,
}
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
public enum ItemChoiceType7 {
    AdultChildAndHigherIncome,
    ShareCustodyAndHigherIncome,
    SoleCustody,
}
/// <summary>
/// Unlike its neighbours, this enum sits in the common namespace. Its three names still have to
/// equal the element names of its choice, letter for letter.
/// </summary>
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
[Serializable]
public enum ItemChoiceType8 {
    CategoryOpen,
    CategoryPredefined,
    TaxAtSourceCode,
}
/// <summary>
/// Four states here: Ignored is present, and CompletionReleaseIsMissing and NotSupported are
/// absent. Success is 3 here but 4 in the five-state enums, so converting between them by number
/// picks the wrong element; convert by name.
/// </summary>
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
public enum ItemChoiceType9 {
    Error,
    Ignored,
    Processing,
    Success,
}
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
public enum ItemsChoiceType {
    /// <summary>
    /// XmlEnum supplies the hyphenated element name, which cannot be a C# identifier.
    /// BVGLPPPeriodBasis stands for the element BVG-LPP-PeriodBasis, and only the XmlEnum text is
    /// compared with the XML.
    /// </summary>
    [XmlEnum("BVG-LPP-PeriodBasis")] BVGLPPPeriodBasis,
    [XmlEnum("BVG-LPP-PeriodContributorySalary")] BVGLPPPeriodContributorySalary,
    EmployeePeriodContribution,
    EmployerPeriodContribution,
    ThirdPartyPeriodContribution,
}
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
[Serializable]
public enum ItemChoiceType12 {
    RequestStoryID,
    ResponseStoryID,
}
/// <summary>
/// Member order fixes the numeric values, so Amount is 0. An identifier left at its default
/// therefore names the Amount element.
/// </summary>
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
[Serializable]
public enum ItemChoiceType13 {
    Amount,
    Boolean,
    Date,
    DateTime,
    Double,
    Integer,
    String,
    YesNoUnknown,
}
/// <summary>
/// These are the same five states as ItemChoiceType18, 19, 15 and 23, which steer the salary result
/// types. There, CompletionReleaseIsMissing and NotSupported share one .NET type, so only the enum
/// value tells the serializer which of the two elements to write.
/// </summary>
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
public enum ItemChoiceType14 {
    CompletionReleaseIsMissing,
    Error,
    NotSupported,
    Processing,
    Success,
}
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
public enum ItemChoiceType16 {
    CompletionReleaseIsMissing,
    Error,
    NotSupported,
    Processing,
    Success,
}
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
public enum ItemChoiceType17 {
    CompletionReleaseIsMissing,
    Error,
    NotSupported,
    Processing,
    Success,
}
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
public enum ItemChoiceType20 {
    CompletionReleaseIsMissing,
    Error,
    NotSupported,
    Processing,
    Success,
}
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
public enum ItemChoiceType21 {
    CompletionReleaseIsMissing,
    Error,
    NotSupported,
    Processing,
    Success,
}
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
public enum ItemChoiceType22 {
    CompletionReleaseIsMissing,
    Error,
    NotSupported,
    Processing,
    Success,
}
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
public enum ItemChoiceType24 {
    /// <summary>
    /// Each hyphenated name is mapped with XmlEnum; for example, AHVAVS is written and read as
    /// AHV-AVS. Statistic, the Tax names and UnemploymentCertificate need no mapping because their
    /// element names are valid identifiers. ItemChoiceType27 has the same members.
    /// </summary>
    [XmlEnum("AHV-AVS")] AHVAVS,
    [XmlEnum("BVG-LPP")] BVGLPP,
    [XmlEnum("FAK-CAF")] FAKCAF,
    [XmlEnum("KTG-AMC")] KTGAMC,
    Statistic,
    Tax,
    TaxAtSource,
    TaxCrossborder,
    [XmlEnum("UVG-LAA")] UVGLAA,
    [XmlEnum("UVGZ-LAAC")] UVGZLAAC,
    UnemploymentCertificate,
}
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
public enum ItemChoiceType25 {
    CompletionReleaseIsMissing,
    Error,
    NotSupported,
    Processing,
    Success,
}
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
public enum ItemChoiceType26 {
    CompletionReleaseIsMissing,
    Error,
    NotSupported,
    Processing,
    Success,
}
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[Serializable]
public enum ItemChoiceType27 {
    [XmlEnum("AHV-AVS")] AHVAVS,
    [XmlEnum("BVG-LPP")] BVGLPP,
    [XmlEnum("FAK-CAF")] FAKCAF,
    [XmlEnum("KTG-AMC")] KTGAMC,
    Statistic,
    Tax,
    TaxAtSource,
    TaxCrossborder,
    [XmlEnum("UVG-LAA")] UVGLAA,
    [XmlEnum("UVGZ-LAAC")] UVGZLAAC,
    UnemploymentCertificate,
}
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
public enum ItemsChoiceType1 {
    Name,
    NoneWithReason,
    /// <summary>
    /// UIDBFS is written and read as UID-BFS. The other three names match their elements as they
    /// stand.
    /// </summary>
    [XmlEnum("UID-BFS")] UIDBFS,
    ValidAsOf,
}
[XmlType(IncludeInSchema=false, Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
public enum ItemsChoiceType2 {
    /// <summary>
    /// The XmlEnum texts carry the hyphens of the total elements. For example,
    /// BVGLPPPeriodBasisTotal stands for BVG-LPP-PeriodBasisTotal.
    /// </summary>
    [XmlEnum("BVG-LPP-PeriodBasisTotal")] BVGLPPPeriodBasisTotal,
    [XmlEnum("BVG-LPP-PeriodContributorySalaryTotal")] BVGLPPPeriodContributorySalaryTotal,
    EmployeePeriodContributionTotal,
    EmployerPeriodContributionTotal,
    ThirdPartyPeriodContributionTotal,
}
