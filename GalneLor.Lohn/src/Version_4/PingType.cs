using System.CodeDom.Compiler;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace GalneLor.Lohn.Version_4
{

    [GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [Serializable()]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes")]
    [XmlRoot("Ping", Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", IsNullable = false)]
    [DesignerCategory("code")]
    public class PingType : EntityBase<PingType>
    {
        [XmlElement(Order = 0)]
        public System.DateTime SystemDateTime { get; set; }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [Serializable()]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes")]
    [XmlRoot("CheckInteroperability", Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", IsNullable = false)]
    [DesignerCategory("code")]
    public class CheckInteroperabilityType : EntityBase<CheckInteroperabilityType>
    {
        [XmlElement(Order = 0)]
        public string UmlautString { get; set; }

        [XmlElement(Order = 1)]
        public decimal FirstOperand { get; set; }

        [XmlElement(Order = 2)]
        public decimal SecondOperand { get; set; }

        [XmlElement(Order = 3)]
        public System.DateTime SystemDateTime { get; set; }

        [XmlElement(Order = 4)]
        public string MonitoringID { get; set; }
    }

    [GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [Serializable()]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes")]
    [XmlRoot("CheckInteroperabilityResponse", Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", IsNullable = false)]
    [DesignerCategory("code")]
    public class CheckInteroperabilityResponseType : EntityBase<CheckInteroperabilityResponseType>
    {
        [XmlElement(Order = 0)]
        public bool UmlautStringIsCorrect { get; set; }

        [XmlElement(Order = 1)]
        public bool FirstOperandIsCorrect { get; set; }

        [XmlElement(Order = 2)]
        public string UmlautString { get; set; }

        [XmlElement(Order = 3)]
        public decimal AdditionResult { get; set; }

        [XmlElement(Order = 4)]
        public decimal SubtractionResult { get; set; }

        [XmlElement(Order = 5)]
        public System.DateTime SystemDateTime { get; set; }
    }
}
