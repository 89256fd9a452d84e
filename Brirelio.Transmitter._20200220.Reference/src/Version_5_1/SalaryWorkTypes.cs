// Person salary and work types of the 20200220 salary declaration (Version_5_1) that the other files lack: written from the
// 20130514 classes (Brirelio.Transmitter._20130514.Reference) and the members the ELM 5.0 XML builder (GalneLor.Lohn ELM/V5_1) fills: the working time with its
// steady choice, the AHV salary with the degree of relationship, the FAK salary with its family income supplement
// per child and the workplace canton of the 20200220 enum; the period, social insurance number, declaration category
// and the UVG, UVGZ and KTG salaries, in the 20200220 namespace.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
namespace GalneLor.Lohn.Version_5_1;

/// <summary>
/// Work relationship of a person: the working time choice, then the entry date, then the withdrawal
/// date. Every serialized member carries an Order, so the elements are always written in that
/// sequence.
/// </summary>
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
[DesignerCategory("code")]
public class WorkType : EntityBase<WorkType> {
    [XmlElement(Order=0)]
    public WorkTypeWorkingTime WorkingTime { get; set; }
    /// <summary>
    /// Written as an xs:date, so any time part is dropped. It has no Specified flag, so it is
    /// always emitted, and an unset value appears as 0001-01-01.
    /// </summary>
    [XmlElement(DataType="date", Order=1)]
    public DateTime EntryDate { get; set; }
    [XmlElement(DataType="date", Order=2)]
    public DateTime WithdrawalDate { get; set; }
    /// <summary>
    /// Must be set true for WithdrawalDate to be written. Left false, the element is omitted on
    /// output, and the flag stays false after reading a document without it.
    /// </summary>
    [XmlIgnore]
    public bool WithdrawalDateSpecified { get; set; }
}
/// <summary>
/// Wrapper with no schema type name of its own; its single Item decides between an irregular and a
/// steady working time.
/// </summary>
[XmlType(AnonymousType=true, Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
[DesignerCategory("code")]
public class WorkTypeWorkingTime : EntityBase<WorkTypeWorkingTime> {
    /// <summary>
    /// The element name follows the runtime type of Item: an EmptyType instance writes an empty
    /// Irregular element, and a WorkTypeWorkingTimeSteady writes Steady with its hours. A value of
    /// any other type makes serialization throw, and null writes neither element.
    /// </summary>
    [XmlElement("Irregular", typeof(EmptyType), Order=0)]
    [XmlElement("Steady", typeof(WorkTypeWorkingTimeSteady), Order=0)]
    public object Item { get; set; }
}
/// <summary>
/// Steady working time; its child elements are qualified by the Common namespace rather than the
/// SalaryDeclaration namespace around it.
/// </summary>
[XmlType(AnonymousType=true, Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
[Serializable]
[DesignerCategory("code")]
public class WorkTypeWorkingTimeSteady : EntityBase<WorkTypeWorkingTimeSteady> {
    /// <summary>
    /// WeeklyHours and WeeklyLessons are both decimal, so the runtime type cannot pick between them
    /// and ItemElementName decides. For example, Item = 42m is written as WeeklyHours or
    /// WeeklyLessons purely according to that enum value. A WeeklyHoursAndLessonsType instance
    /// still needs the matching enum value set.
    /// </summary>
    [XmlElement("WeeklyHours", typeof(decimal), Order=0)]
    [XmlElement("WeeklyHoursAndLessons", typeof(WeeklyHoursAndLessonsType), Order=0)]
    [XmlElement("WeeklyLessons", typeof(decimal), Order=0)]
    [XmlChoiceIdentifier("ItemElementName")]
    public object Item { get; set; }
    /// <summary>
    /// XmlIgnore overrides the XmlElement attribute, so this is not written as an element. The
    /// serializer reads it to name Item when writing and sets it when reading.
    /// </summary>
    [XmlElement(Order=1)]
    [XmlIgnore]
    public ItemChoiceType1 ItemElementName { get; set; }
    /// <summary>
    /// Always written after the hours choice, even when zero.
    /// </summary>
    [XmlElement(Order=2)]
    public decimal ActivityRate { get; set; }
}
/// <summary>
/// AHV salary of one accounting period for one institution. AHV-AVS-Income and ALV-AC-Income have
/// no Specified flag and are always written. AHV-AVS-Open, ALVZ-ACS-Income, ALV-AC-Open and
/// DegreeOfRelationship appear only when their flags are true.
/// </summary>
[XmlType("AHV-AVS-SalaryType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
[DesignerCategory("code")]
public class AHVAVSSalaryType : EntityBase<AHVAVSSalaryType> {
    /// <summary>
    /// Typed as the AHV subclass, so the element uses that schema type while its content is the
    /// general entry, mutation and withdrawal structure.
    /// </summary>
    [XmlElement(Order=0)]
    public AHVAVSDeclarationCategoryType DeclarationCategory { get; set; }
    [XmlElement(Order=1)]
    public TimePeriodType AccountingTime { get; set; }
    [XmlElement("AHV-AVS-Income", Order=2)]
    public decimal AHVAVSIncome { get; set; }
    [XmlElement("AHV-AVS-Open", Order=3)]
    public decimal AHVAVSOpen { get; set; }
    [XmlIgnore]
    public bool AHVAVSOpenSpecified { get; set; }
    [XmlElement("ALV-AC-Income", Order=4)]
    public decimal ALVACIncome { get; set; }
    [XmlElement("ALVZ-ACS-Income", Order=5)]
    public decimal ALVZACSIncome { get; set; }
    [XmlIgnore]
    public bool ALVZACSIncomeSpecified { get; set; }
    [XmlElement("ALV-AC-Open", Order=6)]
    public decimal ALVACOpen { get; set; }
    [XmlIgnore]
    public bool ALVACOpenSpecified { get; set; }
    /// <summary>
    /// An enum, so an unset value is its default; the flag below keeps the element out unless it is
    /// set true.
    /// </summary>
    [XmlElement(Order=7)]
    public DegreeOfRelationshipType DegreeOfRelationship { get; set; }
    [XmlIgnore]
    public bool DegreeOfRelationshipSpecified { get; set; }
    /// <summary>
    /// Plain string attribute, omitted when null; unlike the FAK class, it is not declared as
    /// IDREF.
    /// </summary>
    [XmlAttribute]
    public string institutionIDRef { get; set; }
}
/// <summary>
/// FAK salary: the period, contributory salary, family income supplement and workplace canton,
/// written in that order.
/// </summary>
[XmlType("FAK-CAF-SalaryType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
[DesignerCategory("code")]
public class FAKCAFSalaryType : EntityBase<FAKCAFSalaryType> {
    [XmlElement("FAK-CAF-Period", Order=0)]
    public TimePeriodType FAKCAFPeriod { get; set; }
    [XmlElement("FAK-CAF-ContributorySalary", Order=1)]
    public decimal FAKCAFContributorySalary { get; set; }
    [XmlElement("FAK-CAF-FamilyIncomeSupplement", Order=2)]
    public FAKCAFFamilyIncomeSupplementType FAKCAFFamilyIncomeSupplement { get; set; }
    [XmlElement("FAK-CAF-WorkplaceCanton", Order=3)]
    public CantonAddressType FAKCAFWorkplaceCanton { get; set; }
    /// <summary>
    /// Declared as IDREF, so its value is meant to match an ID attribute elsewhere in the same
    /// document.
    /// </summary>
    [XmlAttribute(DataType="IDREF")]
    public string institutionIDRef { get; set; }
}
/// <summary>
/// Holds either a per-person total or a detail breakdown, chosen by the runtime type of Item.
/// </summary>
[XmlType("FAK-CAF-FamilyIncomeSupplementType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
[DesignerCategory("code")]
public class FAKCAFFamilyIncomeSupplementType : EntityBase<FAKCAFFamilyIncomeSupplementType> {
    /// <summary>
    /// A decimal writes FAK-CAF-FamilyIncomeSupplementPerPerson, and a
    /// FAKCAFFamilyIncomeSupplementDetailType writes the detail element. The two types differ, so
    /// no choice identifier is needed.
    /// </summary>
    [XmlElement("FAK-CAF-FamilyIncomeSupplementDetail", typeof(FAKCAFFamilyIncomeSupplementDetailType), Order=0)]
    [XmlElement("FAK-CAF-FamilyIncomeSupplementPerPerson", typeof(decimal), Order=0)]
    public object Item { get; set; }
}
[XmlType("FAK-CAF-FamilyIncomeSupplementDetailType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
[DesignerCategory("code")]
public class FAKCAFFamilyIncomeSupplementDetailType : EntityBase<FAKCAFFamilyIncomeSupplementDetailType> {
    /// <summary>
    /// Written only while FamilyIncomeSupplementRepetitiveSpecified is true.
    /// </summary>
    [XmlElement(Order=0)]
    public decimal FamilyIncomeSupplementRepetitive { get; set; }
    [XmlIgnore]
    public bool FamilyIncomeSupplementRepetitiveSpecified { get; set; }
    /// <summary>
    /// Each list entry becomes its own FamilyIncomePerChild element with no wrapper element; a null
    /// or empty list writes none.
    /// </summary>
    [XmlElement("FamilyIncomePerChild", Order=1)]
    public List<FamilyIncomePerChildType> FamilyIncomePerChildren { get; set; }
}
/// <summary>
/// One child's family income entry. The string and period members are omitted when null, and
/// FamilyIncome is always written. Sex, DateOfBirth and FamilyIncomeSupplementSingular are written
/// only when their Specified flags are true.
/// </summary>
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
[DesignerCategory("code")]
public class FamilyIncomePerChildType : EntityBase<FamilyIncomePerChildType> {
    [XmlElement(Order=0)]
    public string Lastname { get; set; }
    [XmlElement(Order=1)]
    public string Firstname { get; set; }
    [XmlElement(Order=2)]
    public SexType Sex { get; set; }
    [XmlIgnore]
    public bool SexSpecified { get; set; }
    [XmlElement(DataType="date", Order=3)]
    public DateTime DateOfBirth { get; set; }
    [XmlIgnore]
    public bool DateOfBirthSpecified { get; set; }
    /// <summary>
    /// Plain string here, not the NMTOKEN choice used in SocialInsuranceIdentificationType.
    /// </summary>
    [XmlElement("SV-AS-Number", Order=4)]
    public string SVASNumber { get; set; }
    [XmlElement(Order=5)]
    public TimePeriodType FamilyIncomePerChildPeriod { get; set; }
    [XmlElement(Order=6)]
    public decimal FamilyIncome { get; set; }
    [XmlElement(Order=7)]
    public decimal FamilyIncomeSupplementSingular { get; set; }
    [XmlIgnore]
    public bool FamilyIncomeSupplementSingularSpecified { get; set; }
}
/// <summary>
/// Date range whose lower-case property names become the element names from and until. Both are
/// always written as xs:date, so a period needs both dates set.
/// </summary>
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
[DesignerCategory("code")]
public class TimePeriodType : EntityBase<TimePeriodType> {
    [XmlElement(DataType="date", Order=0)]
    public DateTime from { get; set; }
    [XmlElement(DataType="date", Order=1)]
    public DateTime until { get; set; }
}
/// <summary>
/// Either a social insurance number or an empty unknown element, chosen by whether Item is a string
/// or an EmptyType.
/// </summary>
[XmlType("Social-InsuranceIdentificationType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
[DesignerCategory("code")]
public class SocialInsuranceIdentificationType : EntityBase<SocialInsuranceIdentificationType> {
    [XmlElement("SV-AS-Number", typeof(string), DataType="NMTOKEN", Order=0)]
    [XmlElement("unknown", typeof(EmptyType), Order=0)]
    public object Item { get; set; }
}
/// <summary>
/// Adds no members; it differs from its base only in its schema type name. The XmlInclude on the
/// base lets it stand where the base type is declared.
/// </summary>
[XmlType("AHV-AVS-DeclarationCategoryType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
[DesignerCategory("code")]
public class AHVAVSDeclarationCategoryType : DeclarationCategoryGeneralType {
}
/// <summary>
/// Declaration category history: at most one entry, any number of mutations and at most one
/// withdrawal. Each is typed as the detail base, so a derived instance is written with an xsi:type
/// naming its subclass.
/// </summary>
[XmlInclude(typeof(AHVAVSDeclarationCategoryType))]
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
[DesignerCategory("code")]
public class DeclarationCategoryGeneralType : EntityBase<DeclarationCategoryGeneralType> {
    [XmlElement(Order=0)]
    public DeclarationCategoryDetailBaseType Entry { get; set; }
    /// <summary>
    /// Each array item becomes a separate Mutation element; a null array writes none.
    /// </summary>
    [XmlElement("Mutation", Order=1)]
    public DeclarationCategoryDetailBaseType[] Mutation { get; set; }
    [XmlElement(Order=2)]
    public DeclarationCategoryDetailBaseType Withdrawal { get; set; }
}
/// <summary>
/// Base for the three detail kinds; the XmlInclude attributes let the serializer accept those
/// subclasses wherever this type is declared.
/// </summary>
[XmlInclude(typeof(DeclarationCategoryDetailWithdrawalType))]
[XmlInclude(typeof(DeclarationCategoryDetailMutationType))]
[XmlInclude(typeof(DeclarationCategoryDetailEntryType))]
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
[DesignerCategory("code")]
public class DeclarationCategoryDetailBaseType : EntityBase<DeclarationCategoryDetailBaseType> {
    [XmlElement(DataType="date", Order=0)]
    public DateTime ValidAsOf { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
[DesignerCategory("code")]
public class DeclarationCategoryDetailWithdrawalType : DeclarationCategoryDetailBaseType {
    /// <summary>
    /// Members of a derived class are written after those of the base, so Reason follows ValidAsOf
    /// even though its Order is 0.
    /// </summary>
    [XmlElement(Order=0)]
    public DeclarationCategoryReasonWithdrawalType Reason { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
[DesignerCategory("code")]
public class DeclarationCategoryDetailMutationType : DeclarationCategoryDetailBaseType {
    [XmlElement(Order=0)]
    public DeclarationCategoryReasonMutationType Reason { get; set; }
}
[XmlType(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
[DesignerCategory("code")]
public class DeclarationCategoryDetailEntryType : DeclarationCategoryDetailBaseType {
    [XmlElement(Order=0)]
    public DeclarationCategoryReasonEntryType Reason { get; set; }
}
/// <summary>
/// UVG salary of one accounting period: code, gross salary, base salary and contributory salary.
/// None of these has a Specified flag, so all are always written.
/// </summary>
[XmlType("UVG-LAA-SalaryType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
[DesignerCategory("code")]
public class UVGLAASalaryType : EntityBase<UVGLAASalaryType> {
    [XmlElement(Order=0)]
    public TimePeriodType AccountingTime { get; set; }
    /// <summary>
    /// NMTOKEN content, so the code must be a single token without spaces.
    /// </summary>
    [XmlElement("UVG-LAA-Code", DataType="NMTOKEN", Order=1)]
    public string UVGLAACode { get; set; }
    [XmlElement("UVG-LAA-GrossSalary", Order=2)]
    public decimal UVGLAAGrossSalary { get; set; }
    [XmlElement("UVG-LAA-BaseSalary", Order=3)]
    public decimal UVGLAABaseSalary { get; set; }
    [XmlElement("UVG-LAA-ContributorySalary", Order=4)]
    public decimal UVGLAAContributorySalary { get; set; }
    [XmlAttribute]
    public string institutionIDRef { get; set; }
}
/// <summary>
/// Same layout as the UVG class, minus the gross salary.
/// </summary>
[XmlType("UVGZ-LAAC-SalaryType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
[DesignerCategory("code")]
public class UVGZLAACSalaryType : EntityBase<UVGZLAACSalaryType> {
    [XmlElement(Order=0)]
    public TimePeriodType AccountingTime { get; set; }
    [XmlElement("UVGZ-LAAC-Code", DataType="NMTOKEN", Order=1)]
    public string UVGZLAACCode { get; set; }
    [XmlElement("UVGZ-LAAC-BaseSalary", Order=2)]
    public decimal UVGZLAACBaseSalary { get; set; }
    [XmlElement("UVGZ-LAAC-ContributorySalary", Order=3)]
    public decimal UVGZLAACContributorySalary { get; set; }
    [XmlAttribute]
    public string institutionIDRef { get; set; }
}
/// <summary>
/// KTG salary, carrying the AHV salary it refers to alongside its own contributory salary.
/// </summary>
[XmlType("KTG-AMC-SalaryType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[Serializable]
[DesignerCategory("code")]
public class KTGAMCSalaryType : EntityBase<KTGAMCSalaryType> {
    [XmlElement(Order=0)]
    public TimePeriodType AccountingTime { get; set; }
    [XmlElement("KTG-AMC-Code", DataType="NMTOKEN", Order=1)]
    public string KTGAMCCode { get; set; }
    [XmlElement("Reference-AHV-AVS-Salary", Order=2)]
    public decimal ReferenceAHVAVSSalary { get; set; }
    [XmlElement("KTG-AMC-ContributorySalary", Order=3)]
    public decimal KTGAMCContributorySalary { get; set; }
    [XmlAttribute]
    public string institutionIDRef { get; set; }
}
