using System;
using System.Xml.Serialization;
using Brirelio.Transmitter._20200220.Reference;

namespace GalneLor.Lohn.Version_5_1
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.Xml.Serialization.XmlRootAttribute("CheckInteroperabilityResponse", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CheckInteroperabilityResponseType : EntityBase<CheckInteroperabilityResponseType>
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public UserAgentType UserAgent { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool UmlautStringIsCorrect { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool FirstOperandIsCorrect { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string UmlautString { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public decimal AdditionResult { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public decimal SubtractionResult { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public System.DateTime SystemDateTime { get; set; }
    }
}
