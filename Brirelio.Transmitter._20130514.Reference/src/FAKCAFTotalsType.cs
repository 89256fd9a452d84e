namespace Brirelio.Transmitter._20130514.Reference {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="FAK-CAF-TotalsType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public partial class FAKCAFTotalsType : FAKCAFTotalsConsumerType {
        
        private string institutionIDRefField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string institutionIDRef {
            get {
                return this.institutionIDRefField;
            }
            set {
                this.institutionIDRefField = value;
                this.RaisePropertyChanged("institutionIDRef");
            }
        }
    }
}
