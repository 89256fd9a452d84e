namespace Brirelio.Transmitter._20130514.Reference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class AddressExtensionType : AddressType {
        
        private CantonAddressType cantonField;

        private bool cantonFieldSpecified;

        private int municipalityIDField;

        private bool municipalityIDFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public CantonAddressType Canton {
            get {
                return this.cantonField;
            }
            set {
                this.cantonField = value;
                this.RaisePropertyChanged("Canton");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CantonSpecified {
            get {
                return this.cantonFieldSpecified;
            }
            set {
                this.cantonFieldSpecified = value;
                this.RaisePropertyChanged("CantonSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int MunicipalityID {
            get {
                return this.municipalityIDField;
            }
            set {
                this.municipalityIDField = value;
                this.RaisePropertyChanged("MunicipalityID");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MunicipalityIDSpecified {
            get {
                return this.municipalityIDFieldSpecified;
            }
            set {
                this.municipalityIDFieldSpecified = value;
                this.RaisePropertyChanged("MunicipalityIDSpecified");
            }
        }
    }
}
