using System.CodeDom.Compiler;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace GalneLor.Lohn.Version_4
{
    [GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class SalaryDeclarationType : EntityBase<SalaryDeclarationType>
    {

        [XmlElement(Order = 0)]
        public CompanyType Company { get; set; }

        [XmlElement(Order = 1)]
        public GeneralSalaryDeclarationDescriptionType GeneralSalaryDeclarationDescription { get; set; }

        [XmlAttribute()]
        public decimal schemaVersion { get; set; }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class CompanyType : EntityBase<CompanyType>
    {

        [XmlElement(Order = 0)]
        public CompanyDescriptionType CompanyDescription { get; set; }

        [XmlArray(Order = 1)]
        [XmlArrayItem("Person", IsNullable = false)]
        public PersonType[] Staff { get; set; }

        [XmlElement(Order = 2)]
        public CustomerIdentificationType Institutions { get; set; }

        [XmlElement(Order = 3)]
        public SalaryTotalsType SalaryTotals { get; set; }

        [XmlElement(Order = 4)]
        public SalaryCountersType SalaryCounters { get; set; }

        [XmlElement(Order = 5)]
        public StatisticType Statistic { get; set; }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class CompanyDescriptionType : EntityBase<CompanyDescriptionType>
    {

        [XmlElement(Order = 0)]
        public CompanyNameType Name { get; set; }

        [XmlElement(Order = 1)]
        public CompanyOwnerType Owner { get; set; }

        [XmlElement(Order = 2)]
        public AddressType Address { get; set; }

        [XmlElement("UID-EHRA", DataType = "NMTOKEN", Order = 3)]
        public string UIDEHRA { get; set; }

        [XmlElement("UID-BFS", DataType = "NMTOKEN", Order = 4)]
        public string UIDBFS { get; set; }

        [XmlElement("Workplace", Order = 5)]
        public WorkplaceType[] Workplace { get; set; }

        [XmlElement(Order = 6)]
        public DelegateType Delegate { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class CompanyOwnerType : EntityBase<CompanyOwnerType>
    {

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string Firstname { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string Lastname { get; set; }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [XmlInclude(typeof(AddressExtensionType))]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class AddressType : EntityBase<AddressType>
    {

        [XmlElement(Order = 0)]
        public string ComplementaryLine { get; set; }

        [XmlElement(Order = 1)]
        public string Street { get; set; }

        [XmlElement(Order = 2)]
        public string Postbox { get; set; }

        [XmlElement(Order = 3)]
        public string Locality { get; set; }

        [XmlElement("ZIP-Code", Order = 4)]
        public string ZIPCode { get; set; }

        [XmlElement(Order = 5)]
        public string City { get; set; }

        [XmlElement(Order = 6)]
        public string Country { get; set; }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class AddressExtensionType : AddressType
    {

        [XmlElement(Order = 0)]
        public CantonAddressType Canton { get; set; }

        [XmlIgnore()]
        public bool CantonSpecified { get; set; }

        [XmlElement(Order = 1)]
        public int MunicipalityID { get; set; }

        [XmlIgnore()]
        public bool MunicipalityIDSpecified { get; set; }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class WorkplaceType : EntityBase<WorkplaceType>
    {

        [XmlElement("BUR-REE-Number", DataType = "NMTOKEN", Order = 0)]
        public string BURREENumber { get; set; }

        [XmlElement(Order = 1)]
        public string InHouseID { get; set; }

        [XmlElement(Order = 2)]
        public AddressExtensionType AddressExtended { get; set; }

        [XmlElement(Order = 3)]
        public CompanyWorkingTimeType CompanyWorkingTime { get; set; }

        [XmlAttribute()]
        public string workplaceID { get; set; }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class CompanyWorkingTimeType : EntityBase<CompanyWorkingTimeType>
    {

        [XmlElement("WeeklyHours", typeof(decimal), Order = 0)]
        [XmlElement("WeeklyHoursAndLessons", typeof(WeeklyHoursAndLessonsType), Order = 0)]
        [XmlElement("WeeklyLessons", typeof(string), DataType = "integer", Order = 0)]
        public object Item { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class WeeklyHoursAndLessonsType : EntityBase<WeeklyHoursAndLessonsType>
    {

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public decimal WeeklyHours { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer", Order = 1)]
        public string WeeklyLessons { get; set; }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class DelegateType : EntityBase<DelegateType>
    {

        [XmlElement(Order = 0)]
        public CompanyNameType Name { get; set; }

        [XmlElement(Order = 1)]
        public CompanyOwnerType Owner { get; set; }

        [XmlElement(Order = 2)]
        public AddressType Address { get; set; }

        [XmlElement("UID-EHRA", DataType = "NMTOKEN", Order = 3)]
        public string UIDEHRA { get; set; }

        [XmlElement("UID-BFS", DataType = "NMTOKEN", Order = 4)]
        public string UIDBFS { get; set; }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class PersonType : EntityBase<PersonType>
    {

        [XmlElement(Order = 0)]
        public ParticularsType Particulars { get; set; }

        [XmlElement(Order = 1)]
        public WorkType Work { get; set; }

        [XmlArray("AHV-AVS-Salaries", Order = 2)]
        [XmlArrayItem("AHV-AVS-Salary", IsNullable = false)]
        public AHVAVSSalaryType[] AHVAVSSalaries { get; set; }

        [XmlArray("UVG-LAA-Salaries", Order = 3)]
        [XmlArrayItem("UVG-LAA-Salary", IsNullable = false)]
        public UVGLAASalaryType[] UVGLAASalaries { get; set; }

        [XmlArray("UVGZ-LAAC-Salaries", Order = 4)]
        [XmlArrayItem("UVGZ-LAAC-Salary", IsNullable = false)]
        public UVGZLAACSalaryType[] UVGZLAACSalaries { get; set; }

        [XmlArray("KTG-AMC-Salaries", Order = 5)]
        [XmlArrayItem("KTG-AMC-Salary", IsNullable = false)]
        public KTGAMCSalaryType[] KTGAMCSalaries { get; set; }

        [XmlElement("BVG-LPP-Salaries", Order = 6)]
        public BVGLPPSalariesType BVGLPPSalaries { get; set; }

        [XmlArray("FAK-CAF-Salaries", Order = 7)]
        [XmlArrayItem("FAK-CAF-Salary", IsNullable = false)]
        public FAKCAFSalaryType[] FAKCAFSalaries { get; set; }

        [XmlElement(Order = 8)]
        public TaxSalariesType TaxSalaries { get; set; }

        [XmlArray(Order = 9)]
        [XmlArrayItem("StatisticSalary", IsNullable = false)]
        public StatisticSalaryType[] StatisticSalaries { get; set; }

        [XmlArray(Order = 10)]
        [XmlArrayItem("TaxAtSourceSalary", IsNullable = false)]
        public TaxAtSourceSalaryType[] TaxAtSourceSalaries { get; set; }
    }
}
