namespace Brirelio.Transmitter._20130514.Reference {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public partial class CustomerIdentificationType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private AHVAVSCustomerIdentificationType[] aHVAVSField;
        
        private GenericCustomerIdentificationMultiType[] uVGLAAField;
        
        private GenericCustomerIdentificationMultiType[] uVGZLAACField;
        
        private GenericCustomerIdentificationMultiType[] kTGAMCField;
        
        private BVGLPPCustomerIdentificationMultiType[] bVGLPPField;
        
        private FAKCAFCustomerIdentificationType[] fAKCAFField;
        
        private TaxAtSourceCustomerIdentificationType[] taxAtSourceField;

        [System.Xml.Serialization.XmlElementAttribute("AHV-AVS", Order=0)]
        public AHVAVSCustomerIdentificationType[] AHVAVS {
            get {
                return this.aHVAVSField;
            }
            set {
                this.aHVAVSField = value;
                this.RaisePropertyChanged("AHVAVS");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("UVG-LAA", Order=1)]
        public GenericCustomerIdentificationMultiType[] UVGLAA {
            get {
                return this.uVGLAAField;
            }
            set {
                this.uVGLAAField = value;
                this.RaisePropertyChanged("UVGLAA");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("UVGZ-LAAC", Order=2)]
        public GenericCustomerIdentificationMultiType[] UVGZLAAC {
            get {
                return this.uVGZLAACField;
            }
            set {
                this.uVGZLAACField = value;
                this.RaisePropertyChanged("UVGZLAAC");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("KTG-AMC", Order=3)]
        public GenericCustomerIdentificationMultiType[] KTGAMC {
            get {
                return this.kTGAMCField;
            }
            set {
                this.kTGAMCField = value;
                this.RaisePropertyChanged("KTGAMC");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP", Order=4)]
        public BVGLPPCustomerIdentificationMultiType[] BVGLPP {
            get {
                return this.bVGLPPField;
            }
            set {
                this.bVGLPPField = value;
                this.RaisePropertyChanged("BVGLPP");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("FAK-CAF", Order=5)]
        public FAKCAFCustomerIdentificationType[] FAKCAF {
            get {
                return this.fAKCAFField;
            }
            set {
                this.fAKCAFField = value;
                this.RaisePropertyChanged("FAKCAF");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TaxAtSource", Order=6)]
        public TaxAtSourceCustomerIdentificationType[] TaxAtSource {
            get {
                return this.taxAtSourceField;
            }
            set {
                this.taxAtSourceField = value;
                this.RaisePropertyChanged("TaxAtSource");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
