using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace GalneLor.Lohn.Version_5_1
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.Xml.Serialization.XmlRootAttribute("DeclareSalary", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SalaryDeclarationRequestType : EntityBase<SalaryDeclarationRequestType>
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public RequestContextType RequestContext { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public JobType Job { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public SubstitutionType Substitution { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public SalaryDeclarationType SalaryDeclaration { get; set; }

        // Declared once on the root, so the elements of the other namespaces carry a prefix and no xmlns of their own
        // (the Tax facade's canton filter reads <ResidenceCanton>..</ResidenceCanton> as text).
        [System.Xml.Serialization.XmlNamespaceDeclarationsAttribute()]
        public XmlSerializerNamespaces Xmlns { get; set; } = new XmlSerializerNamespaces(new[] {
            new System.Xml.XmlQualifiedName("sdc", "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer"),
            new System.Xml.XmlQualifiedName("sd", "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration"),
            new System.Xml.XmlQualifiedName("cmn", "http://www.brirelio.ch/schema/common/20200220/Common") });
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RequestContextType : EntityBase<RequestContextType>
    {
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common", Order=0)]
        public UserAgentType UserAgent { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common", Order=1)]
        public CompanyNameType CompanyName { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common", Order=2)]
        public System.DateTime TransmissionDate { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common", Order=3)]
        public string RequestID { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common", Order=4)]
        public LanguageCodeType LanguageCode { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common", Order=5)]
        public string MonitoringID { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public EmptyType TestCase { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CompanyNameType : EntityBase<CompanyNameType>
    {
        [System.Xml.Serialization.XmlElementAttribute("HR-RC-Name", Order=0)]
        public string HRRCName { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("ComplementaryLine", Order=1)]
        public List<string> ComplementaryLine { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class EmptyType : EntityBase<EmptyType>
    {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class JobType : EntityBase<JobType>
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AddresseeType Addressees { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public UserNotificationType EndUserNotification { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AddresseeType : EntityBase<AddresseeType>
    {
        [System.Xml.Serialization.XmlElementAttribute("AHV-AVS", Order=0)]
        public List<ControlsMultiType> AHVAVS { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("FAK-CAF", Order=1)]
        public List<ControlsMultiType> FAKCAF { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("UVG-LAA", Order=2)]
        public List<ControlsMultiType> UVGLAA { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("UVGZ-LAAC", Order=3)]
        public List<ControlsMultiType> UVGZLAAC { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("KTG-AMC", Order=4)]
        public List<ControlsMultiType> KTGAMC { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP", Order=5)]
        public List<ControlsMultiType> BVGLPP { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public ControlsType Tax { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("TaxAtSource", Order=7)]
        public List<ControlsMultiType> TaxAtSource { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("TaxCrossborder", Order=8)]
        public List<ControlsMultiType> TaxCrossborder { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public ControlsMultiType Statistic { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public ControlsType UnemploymentCertificates { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ControlsMultiType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ControlsType : EntityBase<ControlsType>
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool ProcessByDistributor { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ControlsMultiType : ControlsType
    {
        [System.Xml.Serialization.XmlAttributeAttribute]
        public string institutionIDRef { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UserNotificationType : EntityBase<UserNotificationType>
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string EmailAddress { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string PhoneNumber { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SubstitutionType : EntityBase<SubstitutionType>
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string PredecessorDeclarationIDWithAcceptedState { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SalaryDeclarationType : EntityBase<SalaryDeclarationType>
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public CompanyType Company { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public GeneralSalaryDeclarationDescriptionType GeneralSalaryDeclarationDescription { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute]
        public decimal schemaVersion { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CompanyType : EntityBase<CompanyType>
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public CompanyDescriptionType CompanyDescription { get; set; }

        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Person", IsNullable=false)]
        public List<PersonType> Staff { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public CustomerIdentificationType Institutions { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public SalaryTotalsType SalaryTotals { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public SalaryCountersType SalaryCounters { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CompanyDescriptionType : CompanyDescriptionBaseType
    {
        [System.Xml.Serialization.XmlElementAttribute("Workplace", Order=0)]
        public List<WorkplaceType> Workplace { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class WorkplaceType : EntityBase<WorkplaceType>
    {
        [System.Xml.Serialization.XmlElementAttribute("BUR-REE-Number", typeof(string), DataType="NMTOKEN", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("InHouseID", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute(nameof(ItemElementName))]
        public string Item { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public AddressExtensionType AddressExtended { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("CompanyWorkingTime", Order=3)]
        public List<CompanyWorkingTimeIDType> CompanyWorkingTime { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute]
        public string workplaceID { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddressExtensionType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AddressWorkplaceType : EntityBase<AddressWorkplaceType>
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ComplementaryLine { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Street { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Locality { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("ZIP-Code", Order=3)]
        public string ZIPCode { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string City { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string Country { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AddressExtensionType : AddressWorkplaceType
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public CantonAddressType Canton { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CantonSpecified { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int MunicipalityID { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MunicipalityIDSpecified { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CompanyWorkingTimeIDType : EntityBase<CompanyWorkingTimeIDType>
    {
        [System.Xml.Serialization.XmlElementAttribute("WeeklyHours", typeof(WeeklyHoursIDType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("WeeklyHoursAndLessons", typeof(WeeklyHoursAndLessonsIDType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("WeeklyLessons", typeof(WeeklyLessonsIDType), Order=0)]
        public object Item { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class WeeklyHoursIDType : EntityBase<WeeklyHoursIDType>
    {
        [System.Xml.Serialization.XmlAttributeAttribute]
        public string companyWeeklyHoursID { get; set; }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class WeeklyHoursAndLessonsIDType : WeeklyHoursAndLessonsType
    {
        [System.Xml.Serialization.XmlAttributeAttribute]
        public string companyWeeklyHoursAndLessonsID { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WeeklyHoursAndLessonsIDType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class WeeklyHoursAndLessonsType : EntityBase<WeeklyHoursAndLessonsType>
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public decimal WeeklyHours { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public decimal WeeklyLessons { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class WeeklyLessonsIDType : EntityBase<WeeklyLessonsIDType>
    {
        [System.Xml.Serialization.XmlAttributeAttribute]
        public string companyWeeklyLessonsID { get; set; }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CompanyDescriptionType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CompanyDescriptionBaseType : EntityBase<CompanyDescriptionBaseType>
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public CompanyNameType Name { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public CompanyOwnerType Owner { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public AddressType Address { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("UID-BFS", Order=3)]
        public UIDBFSUnknownType UIDBFS { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public DelegateType Delegate { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CompanyOwnerType : EntityBase<CompanyOwnerType>
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Firstname { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Lastname { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AddressType : EntityBase<AddressType>
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ComplementaryLine { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Street { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Postbox { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Locality { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("ZIP-Code", Order=4)]
        public string ZIPCode { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string City { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string Country { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="UID-BFS-UnknownType", Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UIDBFSUnknownType : EntityBase<UIDBFSUnknownType>
    {
        [System.Xml.Serialization.XmlElementAttribute("UID", typeof(string), DataType="NMTOKEN", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Unknown", typeof(EmptyType), Order=0)]
        public object Item { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DelegateType : EntityBase<DelegateType>
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public CompanyNameType Name { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public CompanyOwnerType Owner { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public AddressType Address { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("UID-BFS", DataType="NMTOKEN", Order=3)]
        public string UIDBFS { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PersonType : EntityBase<PersonType>
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ParticularsType Particulars { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public WorkType Work { get; set; }

        [System.Xml.Serialization.XmlArrayAttribute("AHV-AVS-Salaries", Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("AHV-AVS-Salary", IsNullable=false)]
        public List<AHVAVSSalaryType> AHVAVSSalaries { get; set; }

        [System.Xml.Serialization.XmlArrayAttribute("FAK-CAF-Salaries", Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("FAK-CAF-Salary", IsNullable=false)]
        public List<FAKCAFSalaryType> FAKCAFSalaries { get; set; }

        [System.Xml.Serialization.XmlArrayAttribute("UVG-LAA-Salaries", Order=4)]
        [System.Xml.Serialization.XmlArrayItemAttribute("UVG-LAA-Salary", IsNullable=false)]
        public List<UVGLAASalaryType> UVGLAASalaries { get; set; }

        [System.Xml.Serialization.XmlArrayAttribute("UVGZ-LAAC-Salaries", Order=5)]
        [System.Xml.Serialization.XmlArrayItemAttribute("UVGZ-LAAC-Salary", IsNullable=false)]
        public List<UVGZLAACSalaryType> UVGZLAACSalaries { get; set; }

        [System.Xml.Serialization.XmlArrayAttribute("KTG-AMC-Salaries", Order=6)]
        [System.Xml.Serialization.XmlArrayItemAttribute("KTG-AMC-Salary", IsNullable=false)]
        public List<KTGAMCSalaryType> KTGAMCSalaries { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-Salaries", Order=7)]
        public BVGLPPSalariesType BVGLPPSalaries { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public TaxSalariesType TaxSalaries { get; set; }

        [System.Xml.Serialization.XmlArrayAttribute(Order=9)]
        [System.Xml.Serialization.XmlArrayItemAttribute("TaxAtSourceSalary", IsNullable=false)]
        public List<TaxAtSourceSalaryType> TaxAtSourceSalaries { get; set; }

        [System.Xml.Serialization.XmlArrayAttribute(Order=10)]
        [System.Xml.Serialization.XmlArrayItemAttribute("TaxCrossborderSalary", IsNullable=false)]
        public List<TaxCrossborderSalaryType> TaxCrossborderSalaries { get; set; }

        [System.Xml.Serialization.XmlArrayAttribute(Order=11)]
        [System.Xml.Serialization.XmlArrayItemAttribute("StatisticSalary", IsNullable=false)]
        public List<StatisticSalaryType> StatisticSalaries { get; set; }

        [System.Xml.Serialization.XmlArrayAttribute(Order=12)]
        [System.Xml.Serialization.XmlArrayItemAttribute("UnemploymentCertificate", IsNullable=false)]
        public List<TaxSalaryType> UnemploymentCertificates { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ParticularsType : ParticularsBase2Type
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public LanguageCodeType LanguageCode { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ParticularsType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ParticularsBase2Type : ParticularsBaseType
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AddressType Address { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string EmailAddress { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string PhoneNumber { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string MobilePhoneNumber { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public CantonAndEXType ResidenceCanton { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int MunicipalityID { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MunicipalityIDSpecified { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public ResidenceCategoryType ResidenceCategory { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ResidenceCategorySpecified { get; set; }
    }
}
