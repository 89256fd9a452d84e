// The user agent of the 20200220 common schema that the Ping and CheckInteroperability messages carry,
// written with the fields GalneLor.Lohn's AOLOELMV5_1.GetUserAgent sets.
namespace Brirelio.Transmitter._20200220.Reference {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    public class UserAgentType {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Producer { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Version { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public decimal StandardVersion { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string Certificate { get; set; }
    }
}
