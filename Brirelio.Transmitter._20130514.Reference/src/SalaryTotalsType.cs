namespace Brirelio.Transmitter._20130514.Reference {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public partial class SalaryTotalsType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private AHVAVSTotalsType[] aHVAVSTotalsField;
        
        private UVGLAATotalsType[] uVGLAATotalsField;
        
        private UVGZLAACTotalsType[] uVGZLAACTotalsField;
        
        private KTGAMCTotalsType[] kTGAMCTotalsField;
        
        private BVGLPPPeriodTotalsType[] bVGLPPTotalsField;
        
        private FAKCAFTotalsType[] fAKCAFTotalsField;
        
        private TaxAtSourceTotalsType[] taxAtSourceTotalsField;

        [System.Xml.Serialization.XmlElementAttribute("AHV-AVS-Totals", Order=0)]
        public AHVAVSTotalsType[] AHVAVSTotals {
            get {
                return this.aHVAVSTotalsField;
            }
            set {
                this.aHVAVSTotalsField = value;
                this.RaisePropertyChanged("AHVAVSTotals");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("UVG-LAA-Totals", Order=1)]
        public UVGLAATotalsType[] UVGLAATotals {
            get {
                return this.uVGLAATotalsField;
            }
            set {
                this.uVGLAATotalsField = value;
                this.RaisePropertyChanged("UVGLAATotals");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("UVGZ-LAAC-Totals", Order=2)]
        public UVGZLAACTotalsType[] UVGZLAACTotals {
            get {
                return this.uVGZLAACTotalsField;
            }
            set {
                this.uVGZLAACTotalsField = value;
                this.RaisePropertyChanged("UVGZLAACTotals");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("KTG-AMC-Totals", Order=3)]
        public KTGAMCTotalsType[] KTGAMCTotals {
            get {
                return this.kTGAMCTotalsField;
            }
            set {
                this.kTGAMCTotalsField = value;
                this.RaisePropertyChanged("KTGAMCTotals");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-Totals", Order=4)]
        public BVGLPPPeriodTotalsType[] BVGLPPTotals {
            get {
                return this.bVGLPPTotalsField;
            }
            set {
                this.bVGLPPTotalsField = value;
                this.RaisePropertyChanged("BVGLPPTotals");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("FAK-CAF-Totals", Order=5)]
        public FAKCAFTotalsType[] FAKCAFTotals {
            get {
                return this.fAKCAFTotalsField;
            }
            set {
                this.fAKCAFTotalsField = value;
                this.RaisePropertyChanged("FAKCAFTotals");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TaxAtSourceTotals", Order=6)]
        public TaxAtSourceTotalsType[] TaxAtSourceTotals {
            get {
                return this.taxAtSourceTotalsField;
            }
            set {
                this.taxAtSourceTotalsField = value;
                this.RaisePropertyChanged("TaxAtSourceTotals");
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
