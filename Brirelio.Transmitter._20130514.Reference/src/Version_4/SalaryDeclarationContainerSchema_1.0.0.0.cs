using System.CodeDom.Compiler;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace GalneLor.Lohn.Version_4
{
    [GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [Serializable()]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    [XmlRoot("DeclareSalary", Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", IsNullable = false)]
    [DesignerCategory("code")]
    public class SalaryDeclarationRequestType : EntityBase<SalaryDeclarationRequestType>
    {
        [XmlElement(Order = 0)]
        public RequestContextType RequestContext { get; set; }

        [XmlElement(Order = 1)]
        public JobType Job { get; set; }

        [XmlElement(Order = 2)]
        public SubstitutionType Substitution { get; set; }

        [XmlElement(Order = 3)]
        public SalaryDeclarationType SalaryDeclaration { get; set; }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    public class RequestContextType : EntityBase<RequestContextType>
    {

        [XmlElement(Order = 0)]
        public UserAgentType UserAgent { get; set; }

        [XmlElement(Order = 1)]
        public CompanyNameType CompanyName { get; set; }

        [XmlElement(Order = 2)]
        public DateTime TransmissionDate { get; set; }

        [XmlElement(Order = 3)]
        public string RequestID { get; set; }

        [XmlElement(Order = 4)]
        public LanguageCodeType LanguageCode { get; set; }

        [XmlElement(Order = 5)]
        public EmptyType TestCase { get; set; }

        [XmlElement(Order = 6)]
        public string MonitoringID { get; set; }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    public class UserAgentType : EntityBase<UserAgentType>
    {

        [XmlElement(Order = 0)]
        public string Producer { get; set; }

        [XmlElement(Order = 1)]
        public string Name { get; set; }

        [XmlElement(Order = 2)]
        public string Version { get; set; }

        [XmlElement(Order = 3)]
        public string Certificate { get; set; }

        [XmlElement("ELM-SalaryStandardVersion", Order = 4)]
        public decimal ELMSalaryStandardVersion { get; set; }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class CompanyNameType : EntityBase<CompanyNameType>
    {

        [XmlElement("HR-RC-Name", Order = 0)]
        public string HRRCName { get; set; }

        [XmlElement("ComplementaryLine", Order = 1)]
        public string[] ComplementaryLine { get; set; }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    public class EmptyType : EntityBase<EmptyType>
    {
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    public class JobType : EntityBase<JobType>
    {

        [XmlElement(Order = 0)]
        public AddresseeType Addressees { get; set; }

        [XmlElement(Order = 1)]
        public UserNotificationType EndUserNotification { get; set; }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    public class AddresseeType : EntityBase<AddresseeType>
    {

        [XmlElement("AHV-AVS", Order = 0)]
        public ControlsMultiType[] AHVAVS { get; set; }

        [XmlElement("UVG-LAA", Order = 1)]
        public ControlsMultiType[] UVGLAA { get; set; }

        [XmlElement("UVGZ-LAAC", Order = 2)]
        public ControlsMultiType[] UVGZLAAC { get; set; }

        [XmlElement("KTG-AMC", Order = 3)]
        public ControlsMultiType[] KTGAMC { get; set; }

        [XmlElement("BVG-LPP", Order = 4)]
        public ControlsMultiType[] BVGLPP { get; set; }

        [XmlElement("FAK-CAF", Order = 5)]
        public ControlsMultiType[] FAKCAF { get; set; }

        [XmlElement(Order = 6)]
        public ControlsType Tax { get; set; }

        [XmlElement(Order = 7)]
        public ControlsType Statistic { get; set; }

        [XmlElement("TaxAtSource", Order = 8)]
        public ControlsMultiType[] TaxAtSource { get; set; }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [Serializable()]
    [XmlInclude(typeof(ControlsMultiType))]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    public class ControlsType : EntityBase<ControlsType>
    {
        [XmlElement(Order = 0)]
        public bool ProcessByDistributor { get; set; }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    public class ControlsMultiType : ControlsType
    {

        [XmlAttribute()]
        public string institutionIDRef { get; set; }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    public class UserNotificationType : EntityBase<UserNotificationType>
    {

        [XmlElement(Order = 0)]
        public string Name { get; set; }

        [XmlElement(Order = 1)]
        public string EmailAddress { get; set; }

        [XmlElement(Order = 2)]
        public string PhoneNumber { get; set; }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    public class SubstitutionType : EntityBase<SubstitutionType>
    {

        [XmlElement(Order = 0)]
        public string PredecessorDeclarationIDWithAcceptedState { get; set; }
    }
}
