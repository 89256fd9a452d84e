namespace GalneLor.Lohn.Version_4 {
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class ParticularsType : EntityBase<ParticularsType> {
        [System.Xml.Serialization.XmlElementAttribute("Social-InsuranceIdentification", Order=0)]
        public SocialInsuranceIdentificationType SocialInsuranceIdentification { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string EmployeeNumber { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Lastname { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Firstname { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public SexType Sex { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=5)]
        public System.DateTime DateOfBirth { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string Nationality { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public CivilStatusAndDateType CivilStatus { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public EmptyType1 SingleParent { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public AddressType Address { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string EmailAddress { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string PhoneNumber { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public CantonAndEXType ResidenceCanton { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public int MunicipalityID { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MunicipalityIDSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public ResidenceCategoryType ResidenceCategory { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ResidenceCategorySpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public DegreeOfRelationshipType DegreeOfRelationship { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DegreeOfRelationshipSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public LanguageCodeType1 LanguageCode { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LanguageCodeSpecified { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(TypeName="Social-InsuranceIdentificationType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class SocialInsuranceIdentificationType : EntityBase<SocialInsuranceIdentificationType> {
        
        [System.Xml.Serialization.XmlElementAttribute("SV-AS-Number", typeof(string), DataType="NMTOKEN", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("unknown", typeof(EmptyType1), Order=0)]
        public object Item { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(TypeName="EmptyType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class EmptyType1 : EntityBase<EmptyType1> {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class CivilStatusAndDateType : EntityBase<CivilStatusAndDateType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public CivilStatusType Status { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
        public System.DateTime ValidAsOf { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValidAsOfSpecified { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class WorkType : EntityBase<WorkType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public WorkingTimeType WorkingTime { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=1)]
        public string ActivityRate { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=2)]
        public System.DateTime EntryDate { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=3)]
        public System.DateTime WithdrawalDate { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WithdrawalDateSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public EmptyType1 AgriculturalEmployee { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=5)]
        public string LeaveEntitlement { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class WorkingTimeType : EntityBase<WorkingTimeType> {
        
        [System.Xml.Serialization.XmlElementAttribute("WeeklyHours", typeof(decimal), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("WeeklyLessons", typeof(string), DataType="integer", Order=0)]
        public object Item { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(TypeName="AHV-AVS-SalaryType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class AHVAVSSalaryType : EntityBase<AHVAVSSalaryType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AHVAVSDeclarationCategoryType DeclarationCategory { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public TimePeriodType AccountingTime { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("AHV-AVS-Income", Order=2)]
        public decimal AHVAVSIncome { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("AHV-AVS-Open", Order=3)]
        public decimal AHVAVSOpen { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AHVAVSOpenSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("ALV-AC-Income", Order=4)]
        public decimal ALVACIncome { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("ALVZ-ACS-Income", Order=5)]
        public decimal ALVZACSIncome { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ALVZACSIncomeSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("ALV-AC-Open", Order=6)]
        public decimal ALVACOpen { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ALVACOpenSpecified { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string institutionIDRef { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(TypeName="AHV-AVS-DeclarationCategoryType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class AHVAVSDeclarationCategoryType : DeclarationCategoryGeneralType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AHVAVSDeclarationCategoryType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class DeclarationCategoryGeneralType : EntityBase<DeclarationCategoryGeneralType> {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DeclarationCategoryDetailBaseType Entry { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("Mutation", Order=1)]
        public DeclarationCategoryDetailBaseType[] Mutation { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public DeclarationCategoryDetailBaseType Withdrawal { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeclarationCategoryDetailWithdrawalType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeclarationCategoryDetailMutationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeclarationCategoryDetailEntryType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class DeclarationCategoryDetailBaseType : EntityBase<DeclarationCategoryDetailBaseType> {
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=0)]
        public System.DateTime ValidAsOf { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class DeclarationCategoryDetailWithdrawalType : DeclarationCategoryDetailBaseType {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DeclarationCategoryReasonWithdrawalType Reason { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class DeclarationCategoryDetailMutationType : DeclarationCategoryDetailBaseType {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DeclarationCategoryReasonMutationType Reason { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class DeclarationCategoryDetailEntryType : DeclarationCategoryDetailBaseType {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DeclarationCategoryReasonEntryType Reason { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class TimePeriodType : EntityBase<TimePeriodType> {
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=0)]
        public System.DateTime from { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
        public System.DateTime until { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(TypeName="UVG-LAA-SalaryType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class UVGLAASalaryType : EntityBase<UVGLAASalaryType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public TimePeriodType AccountingTime { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("UVG-LAA-Code", DataType="NMTOKEN", Order=1)]
        public string UVGLAACode { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("UVG-LAA-GrossSalary", Order=2)]
        public decimal UVGLAAGrossSalary { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("UVG-LAA-BaseSalary", Order=3)]
        public decimal UVGLAABaseSalary { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("UVG-LAA-ContributorySalary", Order=4)]
        public decimal UVGLAAContributorySalary { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string institutionIDRef { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(TypeName="UVGZ-LAAC-SalaryType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class UVGZLAACSalaryType : EntityBase<UVGZLAACSalaryType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public TimePeriodType AccountingTime { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("UVGZ-LAAC-Code", DataType="NMTOKEN", Order=1)]
        public string UVGZLAACCode { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("UVGZ-LAAC-BaseSalary", Order=2)]
        public decimal UVGZLAACBaseSalary { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("UVGZ-LAAC-ContributorySalary", Order=3)]
        public decimal UVGZLAACContributorySalary { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string institutionIDRef { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(TypeName="KTG-AMC-SalaryType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class KTGAMCSalaryType : EntityBase<KTGAMCSalaryType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public TimePeriodType AccountingTime { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("KTG-AMC-Code", DataType="NMTOKEN", Order=1)]
        public string KTGAMCCode { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("Reference-AHV-AVS-Salary", Order=2)]
        public decimal ReferenceAHVAVSSalary { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("KTG-AMC-ContributorySalary", Order=3)]
        public decimal KTGAMCContributorySalary { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string institutionIDRef { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(TypeName="BVG-LPP-SalariesType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class BVGLPPSalariesType : EntityBase<BVGLPPSalariesType> {
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-PeriodSalary", typeof(BVGLPPPeriodSalaryType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-Salary", typeof(BVGLPPSalaryType), Order=0)]
        public object[] Items { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(TypeName="BVG-LPP-PeriodSalaryType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class BVGLPPPeriodSalaryType : EntityBase<BVGLPPPeriodSalaryType> {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DeclarationCategoryGeneralType DeclarationCategory { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public TimePeriodType AccountingTime { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-Code", Order=2)]
        public string BVGLPPCode { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-PeriodBasis", typeof(decimal), Order=3)]
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-PeriodContributorySalary", typeof(decimal), Order=3)]
        [System.Xml.Serialization.XmlElementAttribute("EmployeePeriodContribution", typeof(decimal), Order=3)]
        [System.Xml.Serialization.XmlElementAttribute("EmployerPeriodContribution", typeof(decimal), Order=3)]
        [System.Xml.Serialization.XmlElementAttribute("ThirdPartyPeriodContribution", typeof(decimal), Order=3)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public decimal[] Items { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName", Order=4)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType[] ItemsElementName { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string institutionIDRef { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(TypeName="BVG-LPP-SalaryType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class BVGLPPSalaryType : EntityBase<BVGLPPSalaryType> {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DeclarationCategoryGeneralType DeclarationCategory { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-Code", Order=1)]
        public string BVGLPPCode { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-AnnualBasis", Order=2)]
        public decimal BVGLPPAnnualBasis { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string institutionIDRef { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(TypeName="FAK-CAF-SalaryType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class FAKCAFSalaryType : EntityBase<FAKCAFSalaryType> {
        [System.Xml.Serialization.XmlElementAttribute("FAK-CAF-Period", Order=0)]
        public TimePeriodType FAKCAFPeriod { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("FAK-CAF-ContributorySalary", Order=1)]
        public decimal FAKCAFContributorySalary { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("FAK-CAF-FamilyIncomeSupplement", Order=2)]
        public FAKCAFFamilyIncomeSupplementType FAKCAFFamilyIncomeSupplement { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("FAK-CAF-WorkplaceCanton", Order=3)]
        public CantonAndEXType FAKCAFWorkplaceCanton { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string institutionIDRef { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(TypeName="FAK-CAF-FamilyIncomeSupplementType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class FAKCAFFamilyIncomeSupplementType : EntityBase<FAKCAFFamilyIncomeSupplementType> {
        [System.Xml.Serialization.XmlElementAttribute("FAK-CAF-FamilyIncomeSupplementDetail", typeof(FAKCAFFamilyIncomeSupplementDetailType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("FAK-CAF-FamilyIncomeSupplementPerPerson", typeof(decimal), Order=0)]
        public object Item { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(TypeName="FAK-CAF-FamilyIncomeSupplementDetailType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class FAKCAFFamilyIncomeSupplementDetailType : EntityBase<FAKCAFFamilyIncomeSupplementDetailType> {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public decimal FamilyIncomeSupplementRepetitive { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FamilyIncomeSupplementRepetitiveSpecified { get; set; }

        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("FamilyIncomePerChild", IsNullable=false)]
        public FamilyIncomePerChildType[] FamilyIncomePerChildren { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class FamilyIncomePerChildType : EntityBase<FamilyIncomePerChildType> {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public TimePeriodType FamilyIncomePerChildPeriod { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Lastname { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Firstname { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public SexType Sex { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SexSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=4)]
        public System.DateTime DateOfBirth { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateOfBirthSpecified { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("SV-AS-Number", DataType="NMTOKEN", Order=5)]
        public string SVASNumber { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public FamilyStatusType FamilyStatus { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FamilyStatusSpecified { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public decimal FamilyIncome { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public decimal FamilyIncomeSupplementSingular { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FamilyIncomeSupplementSingularSpecified { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class TaxSalariesType : EntityBase<TaxSalariesType> {
        [System.Xml.Serialization.XmlElementAttribute("TaxAnnuity", Order=0)]
        public TaxAnnuityType[] TaxAnnuity { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("TaxSalary", Order=1)]
        public TaxSalaryType[] TaxSalary { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class TaxAnnuityType : EntityBase<TaxAnnuityType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public TimePeriodType Period { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public decimal Income { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public decimal GrossIncome { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public decimal NetIncome { get; set; }
    }
}
